/*
 * Reads and writes one serialization setting, stripNamespaces, along with class and version
 * attributes. ReadXml stores whatever attribute values it finds and parses the flag through
 * TryParseBool. WriteXml ignores the stored Class and Version and always writes the fixed class
 * name and the VERSION constant, so those two properties are not carried back out.
 */
namespace Almevan.Connectors.Mirth3
{
    using Almevan.Shared.Util;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class XMLSerializationProperties : ISerializationProperties
    {
        /// <summary>
        /// Written as the version attribute on every output, whatever Version holds.
        /// </summary>
        public const string VERSION = "3.0.1";

        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_STRIP_NAMESPACES = "stripNamespaces";

        /// <summary>
        /// The class attribute value that WriteXml always emits, in place of the Class property.
        /// </summary>
        public const string XML_CLASS_XML_SERIALIZATION_PROPERTIES = "com.mirth.connect.plugins.datatypes.xml.XMLSerializationProperties";

        public string Class { get; set; }

        public string Version { get; set; }

        public bool StripNamespaces { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before the start tag is consumed, because a self-closing element has no
                // end tag to read.
                bool isEmptyElement = reader.IsEmptyElement;

                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // StripNamespaces
                        if (reader.LocalName == XML_ELEMENT_STRIP_NAMESPACES)
                        {
                            // If stripNamespaces appears more than once, the last value read wins.
                            StripNamespaces = reader.ReadElementString().TryParseBool();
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
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, XML_CLASS_XML_SERIALIZATION_PROPERTIES);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);

            // Written as "True" or "False" by bool.ToString.
            writer.WriteElementString(XML_ELEMENT_STRIP_NAMESPACES, StripNamespaces.ToString());
        }

        #endregion
    }
}
