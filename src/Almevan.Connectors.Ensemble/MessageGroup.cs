			/*
			 * Lists the distinct message type codes of the selected messages as message group
			 * elements, each with the placeholder description "Description".
			 */
			using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Connectors.Ensemble;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Ensemble
{
	public class MessageGroup
	{
		public MessageGroup() { }

		public MessageGroup(string name, string description)
		{
			this.Name = name;
			this.Description = description;
		}

		[XmlAttribute("name")]
		public string Name { get; set; }

		[XmlAttribute("description")]
		public string Description { get; set; }

        public static List<MessageGroup> GetFromSpecification(BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            List<MessageGroup> groups = new List<MessageGroup>();
            if ((specificationDefinition != null) && (specificationDefinition.Messages != null))
            {
                List<string> messageGroupList = new List<string>();
                foreach (KeyValuePair<string, BaseMessageDefinition> message in specificationDefinition.Messages)
                {
                    // The filter is checked against the dictionary key, so an excluded message
                    // adds no group unless some selected message shares its type.
                    if ((simpleSpecificationFilter == null) || (simpleSpecificationFilter.ContainsSelectedMessageFilter(message.Key)))
                    {
                        // Only the first message of each MsgType adds a group, so "ADT_A01" and
                        // "ADT_A04" yield a single ADT group, in the order the model's dictionary
                        // enumerates.
                        if (!messageGroupList.Contains(message.Value.MsgType))
                        {
                            groups.Add(new MessageGroup(message.Value.MsgType, "Description"));
                            messageGroupList.Add(message.Value.MsgType);
                        }
                    }
                }
            }

            return groups;
        }
    }
}
