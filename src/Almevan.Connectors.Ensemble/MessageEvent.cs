/*
 * Builds event elements from the model's messages, one for each selected message that has an event
 * type. The description is the message type, a dash, then the event description, which is the
 * format Category.GetSpecificationDefinition parses on reading, keeping only the text after the
 * dash.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Ensemble
{
	public class MessageEvent
	{
		public MessageEvent() { }

		public MessageEvent(string name, string description)
		{
			this.Name = name;
			this.Description = description;
		}

		[XmlAttribute("name")]
		public string Name { get; set; }

		[XmlAttribute("description")]
		public string Description { get; set; }

        public static List<MessageEvent> GetFromSpecification(BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            List<MessageEvent> messageEvents = new List<MessageEvent>();
            if ((specificationDefinition != null) && (specificationDefinition.Messages != null))
            {
                // Messages are sorted by EventType so that events with the same code sit together.
                List<BaseMessageDefinition> messages = (specificationDefinition.Messages != null) && (specificationDefinition.Messages.Count > 0) ? specificationDefinition.Messages.OrderBy(m => m.Value.EventType).Select(m => m.Value).ToList<BaseMessageDefinition>() : new List<BaseMessageDefinition>();
                foreach (BaseMessageDefinition messageDefinition in messages)
                {
                    // The filter is checked against MsgStructID, not the dictionary key.
                    if ((simpleSpecificationFilter == null) || (simpleSpecificationFilter.ContainsSelectedMessageFilter(messageDefinition.MsgStructID)))
                    {
                        if (!string.IsNullOrEmpty(messageDefinition.EventType))
                        {
                            // There is no de-duplication: two message types sharing event A01 each
                            // add an A01 event, and on reading only the first description is kept.
                            // MsgType "ADT" with EventDesc "Admit" gives "ADT - Admit".
                            messageEvents.Add(new MessageEvent(messageDefinition.EventType, messageDefinition.MsgType + " - " + (!string.IsNullOrEmpty(messageDefinition.EventDesc) ? messageDefinition.EventDesc : "Description")));
                        }
                    }
                }
            }

            return messageEvents;
        }
    }
}
