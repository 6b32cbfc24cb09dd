/*
 * Holds one message definition for an Iguana message file and converts it in both directions.
 * GetFromMessageDefinition and GetCatchAll build it from HL7 message structures or a segment-id
 * map, GetMessageDefinition turns it back into a BaseMessageDefinition, and ReadXml and WriteXml
 * move it to and from XML. The message grammar is a tree of ConfigMessageGrammar nodes whose
 * segment nodes point at segment ids through SegmentRef, so the segmentIds map passed in must use
 * the same numbering as the segment definitions. Nested grammar, identifier and table grammar
 * elements go through XmlSerializer, which calls each child type's own ReadXml or WriteXml.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;

using Almevan.Shared.Util;
using Almevan.Connectors.Iguana.UI.Presentation.Util;
using Almevan.Connectors.HL7;


namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Model object that represents the XML message file used by Iguana
    /// </summary>
    [XmlRoot(ElementName = "message")]
    public class ConfigMessage : IXmlSerializable
    {
        /// <summary>
        /// Backing field for Identifiers; the getter creates it on first use, so callers and
        /// WriteXml can iterate or add to it without a null check.
        /// </summary>
        private List<ConfigMessageIdentifier> _identifiers;
        
        /// <summary>
        /// Gets or sets the message name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Ignore Unknown Segments flag
        /// </summary>
        public bool IgnoreUnknownSegments { get; set; }

        /// <summary>
        /// Gets or sets the Ignore Segment Order flag
        /// </summary>
        public bool IgnoreSegmentOrder { get; set; }

        /// <summary>
        /// Gets or sets the Incoming Equation of a message
        /// </summary>
        public string InEquation { get; set; }

        /// <summary>
        /// Gets or sets the Outgoing Equation of a message
        /// </summary>
        public string OutEquation { get; set; }

        /// <summary>
        /// Gets or sets the Message Grammar of a message
        /// </summary>
        public ConfigMessageGrammar MessageGrammar { get; set; }

        /// <summary>
        /// Gets or sets the Table Grammar of a message
        /// </summary>
        public ConfigMessageTableGrammar TableGrammar { get; set; }

        /// <summary>
        /// Gets or sets the Identifiers of a message
        /// </summary>
        public List<ConfigMessageIdentifier> Identifiers 
        {
            get
            {
                if (_identifiers == null)
                {
                    _identifiers = new List<ConfigMessageIdentifier>();
                }

                return _identifiers;
            }
            set
            {
                _identifiers = value;
            }
        }

        /// <summary>
        /// Gets a message structure
        /// HL7 Specific!
        /// </summary>
        /// <returns>Message structure</returns>
        public BaseMessageDefinition GetMessageDefinition()
        {
            // Builds an HL7 structure from the name and the grammar. For Name "ADTA01" the steps
            // below give MsgType "ADT", EventType "A01", and both MsgStructID and TriggerEvent
            // "ADT_A01".
            BaseMessageDefinition messageDef = new BaseMessageDefinition();

            if (!string.IsNullOrEmpty(Name))
            {
                // A name of two characters or fewer is used whole as the message type, so "AD"
                // stays "AD"; a longer name keeps its first three characters.
                messageDef.MsgType = (Name.Length > 2) ? Name.Substring(0, 3) : Name;
                // Everything after the third character is the event. A name of exactly three
                // characters, such as "ADT", gets an empty event and MsgStructID "ADT".
                messageDef.EventType = (Name.Length > 3) ? Name.Substring(3, Name.Length - 3) : string.Empty;
                messageDef.MsgStructID = !string.IsNullOrEmpty(messageDef.EventType) ? messageDef.MsgType + "_" + messageDef.EventType : messageDef.MsgType;
                messageDef.TriggerEvent = messageDef.MsgStructID;
            }

            if (MessageGrammar != null)
            {                
                // GetPairs flattens the grammar's children into links. The first link becomes the
                // message's leading segment and the rest become the body, matching the order
                // GetFromMessageDefinition puts them in.
                List<BaseSegmentGroupOrSegmentLink> pairs = MessageGrammar.GetPairs();

                if (pairs.Count > 0)
                {
                    // If the first child is a group, its pair has no SegmentReference, and null is
                    // assigned here.
                    messageDef.SegmentReference = pairs[0].SegmentReference;
                }

                if (pairs.Count > 1)
                {
                    // With only one pair, SegmentGroupOrSegmentReferences is left untouched.
                    messageDef.SegmentGroupOrSegmentReferences = new List<BaseSegmentGroupOrSegmentLink>(pairs.GetRange(1, pairs.Count - 1));
                }
            }

            return messageDef;
        }

        /// <summary>
        /// Gets a message config model from message structure
        /// HL7 Specific!
        /// </summary>
        /// <param name="messageDefinition">Message structure</param>
        public static ConfigMessage GetFromMessageDefinition(BaseMessageDefinition messageDefinition, Dictionary<string, int> segmentIds)
        {
            // Inverse of GetMessageDefinition: the name is MsgType and EventType joined without a
            // separator, so "ADT" and "A01" give "ADTA01", which splits back the same way.
            ConfigMessage message = new ConfigMessage();

            message.Name = messageDefinition.MsgType + messageDefinition.EventType;
            message.IgnoreUnknownSegments = true;
            message.InEquation = string.Empty;
            message.OutEquation = string.Empty;
            
            // Shared id counter. The root grammar takes 0, and GetFromPairs numbers every nested
            // node from 1 upward through the ref parameter, so ids stay unique across the whole
            // tree.
            int id = 0;
            message.MessageGrammar = new ConfigMessageGrammar();
            message.MessageGrammar.Id = id++;
            message.MessageGrammar.Name = "Message";
            message.MessageGrammar.Type = MessageGrammarType.group;
            // The leading segment goes first, followed by the body links, so GetMessageDefinition
            // can later read pairs[0] back as the leading segment.
            List<BaseSegmentGroupOrSegmentLink> pairs = new List<BaseSegmentGroupOrSegmentLink>();
            if (messageDefinition.SegmentReference != null) 
            {
                pairs.Add(new BaseSegmentGroupOrSegmentLink { SegmentReference = messageDefinition.SegmentReference });
            }
            if (messageDefinition.SegmentGroupOrSegmentReferences != null)
            {
                pairs.AddRange(messageDefinition.SegmentGroupOrSegmentReferences);
            }
            message.MessageGrammar.MessageGrammars = ConfigMessageGrammar.GetFromPairs(pairs, segmentIds, ref id);

            message.Identifiers = ConfigMessageIdentifier.GetFromMessageDefinition(messageDefinition);
            
            // The table grammar is a single root entry named after the message. GrammarRootRef is
            // 0, the Id given to the root message grammar above, and GrammarFieldIndex is -1.
            message.TableGrammar = new ConfigMessageTableGrammar();
            message.TableGrammar.Name = message.Name;
            message.TableGrammar.Type = "group";
            message.TableGrammar.GrammarFieldIndex = -1;
            message.TableGrammar.GrammarRootRef = 0;            

            return message;
        }

        /// <summary>
        /// Builds a fallback message named "CatchAll" with ignore-unknown-segments on and no
        /// identifiers. Its grammar is a root group (Id 0) holding one MSH segment (Id 1). That
        /// child is added only when segmentIds has an "MSH" entry; otherwise the root group stays
        /// empty.
        /// </summary>
        public static ConfigMessage GetCatchAll(Dictionary<string, int> segmentIds)
        {
            ConfigMessage message = new ConfigMessage();

            message.Name = "CatchAll";
            message.IgnoreUnknownSegments = true;
            message.InEquation = string.Empty;
            message.OutEquation = string.Empty;

            int id = 0;
            message.MessageGrammar = new ConfigMessageGrammar();
            message.MessageGrammar.Id = id++;
            message.MessageGrammar.Name = "Message";
            message.MessageGrammar.Type = MessageGrammarType.group;
            if (segmentIds.ContainsKey("MSH"))
            {
                message.MessageGrammar.MessageGrammars = new List<ConfigMessageGrammar> { new ConfigMessageGrammar() };

                message.MessageGrammar.MessageGrammars[0].Id = id++;
                message.MessageGrammar.MessageGrammars[0].Name = "MSH";
                message.MessageGrammar.MessageGrammars[0].Type = MessageGrammarType.segment;
                message.MessageGrammar.MessageGrammars[0].SegmentRef = segmentIds["MSH"];
            }

            message.TableGrammar = new ConfigMessageTableGrammar();
            message.TableGrammar.Name = message.Name;
            message.TableGrammar.Type = "group";
            message.TableGrammar.GrammarFieldIndex = -1;
            message.TableGrammar.GrammarRootRef = 0;             

            return message;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader on the message start element and returns with it on that element's
        /// closing tag, which the caller consumes. Children may come in any order, and unknown ones
        /// are skipped together with their content.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // The name attribute has to be read while the reader is still on the start element.
            this.Name = reader["name"];

            if (!reader.IsEmptyElement)
            {
                // Read the virtual root
                reader.Read();

                // MoveToContent skips whitespace and comments, and the loop ends at the first
                // non-element node, normally this element's closing tag.
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if(reader.LocalName == "ignore_unknown_segments")
                    {
                        // ReadElementString returns the text and moves past the child's closing
                        // tag, so no extra Read is needed here.
                        this.IgnoreUnknownSegments = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if(reader.LocalName == "ignore_segment_order")
                    {
                        this.IgnoreSegmentOrder = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "in_equation")
                    {
                        this.InEquation = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "out_equation")
                    {
                        this.OutEquation = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "message_grammar")
                    {
                        // ConfigMessageGrammar.ReadXml returns with the reader on the child's
                        // closing tag, or on its start tag if the child is empty, so the Read
                        // below steps past it before the loop tests the next node.
                        XmlSerializer serializer = new XmlSerializer(typeof(ConfigMessageGrammar));
                        this.MessageGrammar = serializer.Deserialize(reader) as ConfigMessageGrammar;
                        reader.Read();
                    }
                    else if (reader.LocalName == "identifier")
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ConfigMessageIdentifier));
                        ConfigMessageIdentifier identifier = serializer.Deserialize(reader) as ConfigMessageIdentifier;
                        if (identifier != null) 
                        {
                            // Each identifier element is appended, so repeated elements accumulate
                            // rather than replace one another.
                            this.Identifiers.Add(identifier);
                        }
                    }
                    else if (reader.LocalName == "table_grammar")
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ConfigMessageTableGrammar));
                        this.TableGrammar = serializer.Deserialize(reader) as ConfigMessageTableGrammar;
                        reader.Read();
                    }
                    else
                    {
                        // Skip moves past the whole unknown element, including all of its
                        // children.
                        reader.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the name attribute first, because attributes must come before child content, then
        /// the fields ReadXml recognises. The equations go in CDATA sections so their text is not
        /// escaped. Grammar and table grammar are omitted when null, and each identifier is written
        /// as its own element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("name", this.Name);
            writer.WriteElementString("ignore_unknown_segments", WriterUtil.GetString(this.IgnoreUnknownSegments));
            writer.WriteElementString("ignore_segment_order", WriterUtil.GetString(this.IgnoreSegmentOrder));
            writer.WriteStartElement("in_equation");
            writer.WriteCData(this.InEquation);
            writer.WriteEndElement();
            writer.WriteStartElement("out_equation");
            writer.WriteCData(this.OutEquation);
            writer.WriteEndElement();

            XmlSerializer serializer = null;

            if (this.MessageGrammar != null)
            {                
                serializer = new XmlSerializer(typeof(ConfigMessageGrammar));
                serializer.Serialize(writer, this.MessageGrammar, XmlUtil.EmptySerializerNamespace);
            }

            serializer = new XmlSerializer(typeof(ConfigMessageIdentifier));
            foreach (ConfigMessageIdentifier identifier in this.Identifiers)
            {
                serializer.Serialize(writer, identifier, XmlUtil.EmptySerializerNamespace);
            }

            if (this.TableGrammar != null)
            {
                serializer = new XmlSerializer(typeof(ConfigMessageTableGrammar));
                serializer.Serialize(writer, this.TableGrammar, XmlUtil.EmptySerializerNamespace);
            }
        }

        #endregion
    }
}
