/*
 * Holds one sample message text with an optional source and description, and converts it to and
 * from XML through IXmlSerializable. ReadXml takes Source from the element's attribute, then reads
 * Sample and Description child elements, and also accepts bare CDATA inside the element as the
 * sample text. WriteXml writes Source as an attribute and the two texts through writer extensions
 * from the Util namespace.
 */
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class SampleMessage : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_SOURCE = "Source";
        public const string XML_ELEMENT_SAMPLE = "Sample";
        public const string XML_ELEMENT_DESCRIPTION = "Description";

        public SampleMessage()
        {
        }

        public SampleMessage(string sample, string description)
        {
            Sample = sample;
            Description = description;
        }

        public string Source { get; set; }

        public string Sample { get; set; }

        public string Description { get; set; }

        public XmlSchema GetSchema()
        {
            return null; // No schema -> not recommended
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves past the start tag; a self-closing
                // element has no end tag, so ReadEndElement must not be called for it.
                var isEmpty = reader.IsEmptyElement;

                // Attributes are readable only while the reader is on the start tag; a missing
                // attribute yields null.
                Source = reader[XML_ATTRIBUTE_SOURCE];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element || reader.MoveToContent() == XmlNodeType.CDATA)
                    {
                        if (reader.Name == XML_ELEMENT_DESCRIPTION)
                        {
                            Description = reader.ReadElementString();
                        }
                        else if (reader.Name == XML_ELEMENT_SAMPLE)
                        {
                            Sample = reader.ReadElementString();
                        }
                        else if (reader.MoveToContent() == XmlNodeType.CDATA)
                        {
                            Sample = reader.Value;
                            reader.Read();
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
            writer.WriteAttributeString(XML_ATTRIBUTE_SOURCE, Source);
            writer.WriteCDATAElement(XML_ELEMENT_SAMPLE, Sample);

            // When Description is null or empty it is not written, so reading the result back
            // leaves Description null.
            if (!string.IsNullOrEmpty(Description))
            {
                writer.WriteCDATAElement(XML_ELEMENT_DESCRIPTION, Description);
            }
        }
    }
}
