/*
 * Maps an element holding Encoding child elements to and from a single Encoding string. Reading
 * walks the children, keeps the text of Encoding elements and skips any others. Writing emits one
 * Encoding child inside an element that the caller opens and closes.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{
    public class Encodings : IXmlSerializable
    {
        public const string XML_ELEMENT_ENCODING = "Encoding";

        public Encodings()
        {
        }

        public Encodings(string encoding)
        {
            Encoding = encoding;
        }

        public string Encoding { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each Encoding child overwrites the one before it, so for
                        // <Encodings><Encoding>ER7</Encoding><Encoding>XML</Encoding></Encodings>
                        // only "XML" is kept. ReadElementString also moves past the child's end
                        // tag, which lets the loop go on to the next sibling.
                        if (reader.LocalName == XML_ELEMENT_ENCODING)
                        {
                            Encoding = reader.ReadElementString();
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

        /// <summary>
        /// Only one Encoding element is written, because reading keeps a single value.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString(XML_ELEMENT_ENCODING, Encoding);
        }
    }
}
