/*
 * Holds a length and a usage value for a component and stores them as XML attributes through
 * IXmlSerializable. ReadXml takes both values from attributes of the current element, with
 * UsageType.O passed as the fallback to EnumUtil.TryParse, then consumes the element and skips its
 * child elements. WriteXml emits only the two attributes, so child content that was read is not
 * written back.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class ReverseEngineeringComponentProperty : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_LENGTH = "Length";
        public const string XML_ATTRIBUTE_USAGE = "Usage";

        public ReverseEngineeringComponentProperty()
        {
        }

        /// <summary>
        /// Copies both values from copy; a null copy leaves Length and Usage at their defaults.
        /// </summary>
        public ReverseEngineeringComponentProperty(ReverseEngineeringComponentProperty copy)
        {
            if (copy != null)
            {
                Length = copy.Length;
                Usage = copy.Usage;
            }
        }
        public int Length { get; set; }

        public UsageType Usage { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // IsEmptyElement has to be read before ReadStartElement moves the reader, because
                // a self-closing element has no end tag to consume.
                bool isEmpty = reader.IsEmptyElement;

                Length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);
                Usage = EnumUtil.TryParse(reader[XML_ATTRIBUTE_USAGE], UsageType.O);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // Child elements are skipped one at a time until the closing tag is reached,
                    // and ReadEndElement then consumes that tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // The enclosing element is written by the caller's serializer. Usage is written by its
            // enum name, which is the form ReadXml parses back.
            writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Length.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage.ToString());
        }
    }
}
