/*
 * Describes a message type as XML attributes (name, description, structure, return type) and
 * builds a list of them from an HL7 specification. GetFromSpecification walks the specification's
 * Messages dictionary and adds one entry for each message the optional filter selects.
 */
namespace Almevan.Connectors.Ensemble
{
    using Almevan.Connectors.HL7;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class MessageType
    {
        #region Constructors

        #region MessageType

        public MessageType()
        {
        }

        #endregion

        #region MessageType

        public MessageType(string name, string structure, string returnType)
        {
            Name = name;
            Structure = structure;
            ReturnType = returnType;
        }

        #endregion

        #endregion

        #region Properties

        #region Name

        [XmlAttribute("name")]
        public string Name
        {
            get;
            set;
        }

        #endregion

        #region Description

        [XmlAttribute("description")]
        public string Description
        {
            get;
            set;
        }

        #endregion

        #region Structure

        [XmlAttribute("structure")]

        public string Structure
        {
            get;
            set;
        }

        #endregion

        #region ReturnType

        [XmlAttribute("returntype")]
        public string ReturnType
        {
            get;
            set;
        }

        #endregion		

        #endregion

        #region Methods

        #region GetFromSpecification

        public static List<MessageType> GetFromSpecification(BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            List<MessageType> messageTypes = new List<MessageType>();
            // A null specification or message dictionary yields an empty list, not null.
            if (specificationDefinition != null && specificationDefinition.Messages != null)
            {
                foreach (KeyValuePair<string, BaseMessageDefinition> kvpMessage in specificationDefinition.Messages)
                {
                    // A null filter selects every message. Otherwise the test uses the dictionary
                    // key, while the new entry takes its name from the message's MsgStructID, so
                    // the two can differ.
                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedMessageFilter(kvpMessage.Key))
                    {
                        // Name and Structure both get MsgStructID, ReturnType is empty and
                        // Description stays unset. Messages that share a structure produce
                        // separate entries with the same name.
                        messageTypes.Add(new MessageType(kvpMessage.Value.MsgStructID, kvpMessage.Value.MsgStructID, string.Empty));
                    }
                }
            }

            return messageTypes;
        }

        #endregion

        #endregion
    }
}
