			/*
			 * Converts between a category element of an XML schema export and the
			 * BaseSpecificationDefinition model, in both directions. GetSpecificationDefinition
			 * fills the model in a fixed order: code tables, then field types, then segments, then
			 * messages. It builds the messages from the message types, looking up their structures
			 * and event descriptions in two local dictionaries, and then links requests to
			 * responses in a second pass. GetFromSpecification goes the other way, handing the
			 * same model and filter to each element type's own static builder.
			 */
			using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Ensemble
{
	public class Category
	{
		public Category() { }

		public Category(string name, int std)
		{
			this.Name = name;
			this.Std = std;
		}

		public Category(string name, string baseSchema)
		{
			this.Name = name;
			this.Base = baseSchema;
		}

		[XmlAttribute("name")]
		public string Name { get; set; }

		[XmlAttribute("std")]
		public int Std { get; set; }

		[XmlAttribute("base")]
		public string Base { get; set; }

        /// <summary>
        /// Each list maps to repeated child elements placed directly inside the category, with no
        /// wrapping element; GetSpecificationDefinition checks every list for null and skips a
        /// missing one.
        /// </summary>
        [XmlElement("MessageGroup")]
		public List<MessageGroup> MessageGroups { get; set; }

        [XmlElement("MessageEvent")]
		public List<MessageEvent> MessageEvents { get; set; }

		[XmlElement("MessageType")]
		public List<MessageType> MessageTypes { get; set; }

		[XmlElement("MessageStructure")]
		public List<MessageStructure> MessageStructures { get; set; }

		[XmlElement("SegmentStructure")]
		public List<SegmentStructure> SegmentStructures { get; set; }

		[XmlElement("DataStructure")]
		public List<DataStructure> DataStructures { get; set; }

        [XmlElement("CodeTable")]
		public List<CodeTable> CodeTables { get; set; }

        public BaseSpecificationDefinition GetSpecificationDefinition()
        {
            BaseSpecificationDefinition specificationDefinition = new BaseSpecificationDefinition();
            specificationDefinition.Messages = new Dictionary<string, BaseMessageDefinition>();
            specificationDefinition.Segments = new Dictionary<string, BaseSegmentDefinition>();
            specificationDefinition.Fields = new Dictionary<string, BaseFieldDefinition>();
            specificationDefinition.TableLibrary = new BaseTableLibrary();

            //Table Entries
            if (this.CodeTables != null)
            {
                foreach (CodeTable codeTable in CodeTables)
                {
                    BaseTableMetadata baseTableMetadata = codeTable.GetTable();
                    specificationDefinition.AddTable(baseTableMetadata);
                }
            }

            //Field Entries
            if (this.DataStructures != null)
            {
                // The built-in ST string type goes in ahead of the composite types because
                // DataSubStructure.GetFieldLink falls back to "ST" for any component without a
                // datastruct, so those links need an ST entry; it is added only when the
                // DataStructures list is present.
                specificationDefinition.AddField(DataStructure.GetSTFieldDefinition());
                foreach (DataStructure dataStructure in this.DataStructures)
                {
                    specificationDefinition.AddField(dataStructure.GetFieldDefinition());
                }
            }

            //Segment Entries
            if (this.SegmentStructures != null)
            {
                foreach (SegmentStructure segmentStructure in this.SegmentStructures)
                {
                    specificationDefinition.AddSegment(segmentStructure.GetSegmentDefinition());
                }
            }

            //Message Event Type Entries
            Dictionary<string, string> eventTypeList = new Dictionary<string, string>();
            if (this.MessageEvents != null)
            {
                foreach (MessageEvent messageEvent in this.MessageEvents)
                {
                    // The first event with a given name wins and later ones are skipped; an event
                    // with no description is never recorded, so its messages get an empty
                    // EventDesc.
                    if (!eventTypeList.ContainsKey(messageEvent.Name))
                    {
                        //Structures with Event descriptions in the format 'ACKc00 - Patient Encounter Management'
                        string eventTypeDescription = messageEvent.Description;
                        if (!string.IsNullOrEmpty(eventTypeDescription))
                        {
                            // Keeps only the text after the first dash: in "ACKc00 - Patient
                            // Encounter Management" the dash is at 7, Substring gives "- Patient
                            // Encounter Management", and trimming spaces and dashes leaves
                            // "Patient Encounter Management"; a dash at position 0 or at the very
                            // end leaves the text unchanged.
                            int index = eventTypeDescription.IndexOf("-");
                            if ((index > 0) && (index < eventTypeDescription.Length - 1))
                            {
                                eventTypeDescription = eventTypeDescription.Substring(index).TrimStart(new char[] { ' ', '-' });
                            }

                            eventTypeList.Add(messageEvent.Name, eventTypeDescription);
                        }
                    }
                }
            }

            //Message Structure Entries
            Dictionary<string, BaseMessageDefinition> messageStructureList = new Dictionary<string, BaseMessageDefinition>();
            if (this.MessageStructures != null)
            {
                foreach (MessageStructure messageStructure in this.MessageStructures)
                {
                    // The first structure with a given name wins; later duplicates are dropped
                    // instead of reaching Dictionary.Add.
                    if (!messageStructureList.ContainsKey(messageStructure.Name))
                    {
                        messageStructureList.Add(messageStructure.Name, messageStructure.GetMessageDefinition());
                    }
                }
            }

            if (this.MessageTypes != null)
            {
                Dictionary<string, string> messageResponseTypeList = new Dictionary<string, string>();
                foreach (MessageType messageType in this.MessageTypes)
                {
                    // A message type becomes a message only if it is not "ACK_var", is not already
                    // in the model and names a structure found above; otherwise it is skipped
                    // together with its return type.
                    if ((messageType.Name != "ACK_var") && !specificationDefinition.ContainsMessage(messageType.Name) && messageStructureList.ContainsKey(messageType.Structure))
                    {
                        // Each message type gets its own definition object built from the
                        // structure, so types sharing one structure stay distinct; the MsgStructID
                        // taken from the structure is then replaced with the type's own name.
                        BaseMessageDefinition messageDefinition = new BaseMessageDefinition(messageStructureList[messageType.Structure]);
                        //Structures with Message Structure Name 'ACK_R01' where Msg Event is 'ACK_R01'
                        messageDefinition.MsgStructID = messageType.Name;
                        messageDefinition.TriggerEvent = messageType.Name;
                        string[] stringSeperators = new string[] { "_" };
                        // Splits the type name on underscores: "ADT_A01" gives MsgType "ADT" and
                        // EventType "A01", while "ACK" has no underscore, so its EventType is null
                        // and its EventDesc empty.
                        string[] nameTokens = messageType.Name.Split(stringSeperators, StringSplitOptions.None);
                        messageDefinition.MsgType = nameTokens[0];
                        messageDefinition.EventType = nameTokens.Length > 1 ? nameTokens[1] : null;
                        messageDefinition.EventDesc = ((messageDefinition.EventType != null) && eventTypeList.ContainsKey(messageDefinition.EventType)) ? eventTypeList[messageDefinition.EventType] : string.Empty;
                        
                        specificationDefinition.Messages.Add(messageType.Name, messageDefinition);

                        // An empty or "?" return type is not recorded, so that message falls
                        // through to the ACK default below.
                        if (!string.IsNullOrEmpty(messageType.ReturnType) && (messageType.ReturnType != "?"))
                        {
                            messageResponseTypeList.Add(messageType.Name, messageType.ReturnType);
                        }
                    }
                }

                // Runs only after every message type has been added, because a message's role
                // depends on whether any other message names it as its return type.
                foreach (KeyValuePair<string, BaseMessageDefinition> messageDefinition in specificationDefinition.Messages)
                {
                    // A message that another message returns, or the one named "ACK", is marked as
                    // a response and gets no Response of its own; the branches are exclusive, so a
                    // message that is returned and also has a return type only gets IsResponse.
                    if (messageResponseTypeList.ContainsValue(messageDefinition.Key) || (messageDefinition.Key == "ACK"))
                    {
                        messageDefinition.Value.IsResponse = true;
                    }
                    else if (messageResponseTypeList.ContainsKey(messageDefinition.Key))
                    {
                        // A return type containing "ACK", such as "ACK_A01", collapses to plain
                        // "ACK"; any other return type is used as it is.
                        messageDefinition.Value.Response = messageResponseTypeList[messageDefinition.Key].Contains("ACK") ? "ACK" : messageResponseTypeList[messageDefinition.Key];
                    }
                    else if (specificationDefinition.Messages.ContainsKey("ACK"))
                    {
                        // A message with no recorded return type defaults to "ACK" only when an
                        // ACK message exists; otherwise its Response is left unchanged.
                        messageDefinition.Value.Response = "ACK";
                    }
                }
            }

            return specificationDefinition;
        }

        /// <summary>
        /// Builds a category with std 0 and the given name; the CodeTable, DataStructure,
        /// MessageEvent and MessageGroup builders treat a null filter as selecting everything.
        /// </summary>
        public static Category GetFromSpecification(BaseSpecificationDefinition specificationDefinition, string name, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            return new Category(name, 0)
            {
                MessageGroups = MessageGroup.GetFromSpecification(specificationDefinition, simpleSpecificationFilter),
                MessageEvents = MessageEvent.GetFromSpecification(specificationDefinition, simpleSpecificationFilter),
                MessageTypes = MessageType.GetFromSpecification(specificationDefinition, simpleSpecificationFilter),
                MessageStructures = MessageStructure.GetFromSpecification(specificationDefinition, simpleSpecificationFilter),
                SegmentStructures = SegmentStructure.GetFromSpecification(specificationDefinition, simpleSpecificationFilter),
                DataStructures = DataStructure.GetFromSpecification(specificationDefinition, simpleSpecificationFilter),
                CodeTables = CodeTable.GetFromSpecification(specificationDefinition, simpleSpecificationFilter),
            };
        }
    }
}
