/*
 * Records a recently used file name with the moment it was recorded, as ticks of local time,
 * serialized as a Timestamp attribute with the name as element text.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class RecentFile : IXmlSerializable
    {
        private const string XML_ATTRIBUTE_TIMESTAMP = "Timestamp";

        public RecentFile()
        {
        }

        public RecentFile(string filename)
        {
            Filename = filename;
            Timestamp = DateTime.Now.Ticks;
        }

        public long Timestamp { get; set; }
        public string Filename { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                // Read before ReadStartElement, since the attribute belongs to the start tag.
                Timestamp = FormatUtil.TryParseLong(reader[XML_ATTRIBUTE_TIMESTAMP]);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Reads the text content up to the next markup; any child elements after it
                    // are skipped.
                    Filename = reader.ReadContentAsString();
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
            // Ticks are written as a plain integer, which ReadXml parses back with TryParseLong.
            writer.WriteAttributeString(XML_ATTRIBUTE_TIMESTAMP, Timestamp.ToString());

            writer.WriteString(Filename);
        }
    }
}
