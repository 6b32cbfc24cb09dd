/*
 * Converts an element with a single ExValue attribute to and from XML. Reading keeps that
 * attribute and skips any child elements. Writing emits only the attribute, so the caller must
 * write the element's start and end tags.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{
    public class DataValues : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_EX_VALUE = "ExValue";

        public string ExValue { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // The empty flag and the attribute are read before ReadStartElement, because that
                // call moves the reader off the start tag. A self-closing element such as <X
                // ExValue="a"/> has no end tag, so ReadEndElement runs only when the element was
                // not empty.
                bool isEmptyElement = reader.IsEmptyElement;
                ExValue = reader[XML_ATTRIBUTE_EX_VALUE];

                reader.ReadStartElement();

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

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_EX_VALUE, ExValue);
        }
    }
}
