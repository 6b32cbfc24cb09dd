/*
 * Reads and writes a connector property set made of class and version attributes plus one nested
 * responseConnectorProperties element. Type reports a fixed kind. On reading, the nested element
 * is handed to a freshly created ResponseConnectorProperties to parse, and any other child is
 * skipped. On writing, that element is delegated to XmlUtil.WriteXmlSerializable after the two
 * attributes.
 */
namespace Almevan.Connectors.Mirth3
{
    using Almevan.Shared.Util;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class VmReceiverProperties : IConnectorProperties
    {
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES = "responseConnectorProperties";

        #region IConnectorProperties Members

        /// <summary>
        /// Always VMRECEIVER, whatever was read from XML.
        /// </summary>
        public BaseDataflowSegmentItemType Type
        {
            get { return BaseDataflowSegmentItemType.VMRECEIVER; }
        }

        #endregion

        public string Class { get; set; }

        public string Version { get; set; }

        public ResponseConnectorProperties ResponseConnectorProperties { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if(reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Both attributes are read before ReadStartElement moves the reader past the start
                // tag; a missing attribute gives null.
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if(!isEmptyElement)
                {
                    while(reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // ResponseConnectorProperties
                        if(reader.LocalName == XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES)
                        {
                            // A new object is made for each occurrence, so if the element repeats
                            // only the last one is kept; if it never appears, the property keeps
                            // its prior value, which is null on a new instance.
                            ResponseConnectorProperties = new ResponseConnectorProperties();
                            // Called with the reader on the nested start tag; it has to consume
                            // that whole element, or the loop would see the same element again.
                            ResponseConnectorProperties.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes back the Class and Version values that were read, so they round-trip
            // unchanged.
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);

            XmlUtil.WriteXmlSerializable<ResponseConnectorProperties>(writer, XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES, ResponseConnectorProperties);
        }

        #endregion
    }
}
