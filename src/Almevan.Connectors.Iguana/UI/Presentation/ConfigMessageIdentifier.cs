using System.Collections.Generic;
using System.Xml.Serialization;

using Almevan.Connectors.HL7;


namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Model object that represents the message identifier segment of the XML message file used by Iguana
    /// </summary>
    [XmlRoot(ElementName = "identifier")]
    public class ConfigMessageIdentifier
    {
        /// <summary>
        /// Gets or sets the referenced segment of an identifier
        /// </summary>
        [XmlElement(ElementName = "segment_ref")]
        public string SegmentRef { get; set; }

         /// <summary>
        /// Gets or sets the value of an identifier
        /// </summary>
        [XmlElement(ElementName = "value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the node address of an identifier
        /// </summary>
        [XmlElement(ElementName = "node_address")]
        public NodeAddress NodeAddress { get; set; }

        /// <summary>
        /// Gets identifier via message model
        /// HL7 Specific!
        /// </summary>
        /// <param name="messageDefinition">Message definition</param>
        /// <returns>List of identifier models</returns>
        public static List<ConfigMessageIdentifier> GetFromMessageDefinition(BaseMessageDefinition messageDefinition)
        {
            List<ConfigMessageIdentifier> identifiers = new List<ConfigMessageIdentifier>();

            if (messageDefinition != null && (messageDefinition.SegmentReference != null) && (messageDefinition.SegmentReference.Name == "MSH"))
            {
                ConfigMessageIdentifier identifier = new ConfigMessageIdentifier();
                identifier.SegmentRef = "MSH";
                identifier.Value = messageDefinition.MsgType;
                identifier.NodeAddress = new NodeAddress();
                identifier.NodeAddress.Pairs.Add(new NodeAddressPair(8, 0));
                identifier.NodeAddress.Pairs.Add(new NodeAddressPair(0, 0));
                identifiers.Add(identifier);

                if (!string.IsNullOrEmpty(messageDefinition.EventType))
                {
                    identifier = new ConfigMessageIdentifier();
                    identifier.SegmentRef = "MSH";
                    identifier.Value = messageDefinition.EventType;
                    identifier.NodeAddress = new NodeAddress();
                    identifier.NodeAddress.Pairs.Add(new NodeAddressPair(8, 0));
                    identifier.NodeAddress.Pairs.Add(new NodeAddressPair(1, 0));
                    identifiers.Add(identifier);
                }
            }

            return identifiers;
        }
    }
}
