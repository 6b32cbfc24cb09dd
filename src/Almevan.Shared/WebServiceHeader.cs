/*
 * Represents one header entry that can be enabled, with a name, a value and a description,
 * serialized as four XML attributes. Copy and the copy constructor both go through CopyProperties,
 * so a copy gets the same four values; a null source leaves the defaults (disabled, null strings).
 */
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class WebServiceHeader : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_VALUE = "Value";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

        public WebServiceHeader()
        {
        }

        public WebServiceHeader(WebServiceHeader copy)
        {
            CopyProperties(copy);
        }

        public bool Enabled { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }

        public WebServiceHeader Copy()
        {
            return new WebServiceHeader(this);
        }

        private void CopyProperties(WebServiceHeader copy)
        {
            if (copy != null)
            {
                Enabled = copy.Enabled;
                Name = copy.Name;
                Value = copy.Value;
                Description = copy.Description;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before ReadStartElement advances the reader; an empty element has no end
                // tag to consume.
                bool isEmpty = reader.IsEmptyElement;

                // Enabled is written with bool.ToString and read back through TryParseBool; the
                // string attributes come back null when absent.
                Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                Name = reader[XML_ATTRIBUTE_NAME];
                Value = reader[XML_ATTRIBUTE_VALUE];
                Description = reader[XML_ATTRIBUTE_DESCRIPTION];
                
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Child elements are skipped so extra content does not stop reading.
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            // Only Value passes through SanitizeXmlString on write, and ReadXml applies no
            // matching step when reading it back.
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, XmlUtil.SanitizeXmlString(Value));
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
        }
    }
}
