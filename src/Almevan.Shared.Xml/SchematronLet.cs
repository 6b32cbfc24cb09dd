/*
 * Holds a Name and a Value read from and written to attributes of a single XML element, skipping
 * any nested content on read, and offers a rewritten form of Value.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    public class SchematronLet : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_VALUE = "Value";
        
        /* Properties */
        public string Name { get; set; }

        public string Value { get; set; }

        public string GetNormalizedValue()
        {
            // Replaces each occurrence of "*:" with "xsi:", so "*:type" becomes "xsi:type"; a null
            // or empty Value yields an empty string, never null.
            if (!string.IsNullOrEmpty(Value))
            {
                return Value.Replace("*:", "xsi:");
            }
            return string.Empty;
        }

        /* Constructors */
        public SchematronLet()
        {
        }

        public SchematronLet(SchematronLet copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Value = copy.Value;
            }
        }

        /* Implementation of IXmlSerializable. */
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // A missing Name or Value attribute reads back as null, and GetNormalizedValue
                // then returns an empty string for it.
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                Name = reader[XML_ATTRIBUTE_NAME];
                Value = reader[XML_ATTRIBUTE_VALUE];

                // Read element start.
                reader.ReadStartElement();

                // Read content.
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only the two attributes; the caller opens and closes the enclosing element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value);
        }
    }
}
