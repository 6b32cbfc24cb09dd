/*
 * Reads and writes an Encodings element that holds one Encoding child as text; the caller opens
 * and closes the surrounding element when writing.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.ConformanceProfile
{
    /// <summary>
    /// Models the Encodings element of a conformance profile (the encoding the profile supports, e.g. ER7).
    /// </summary>
    public class Encodings : IXmlSerializable
    {
        #region XML Elements
        public const string XML_ELEMENT_ENCODING = "Encoding";
        #endregion

        public Encodings() { }

        public Encodings(string encoding)
        {
            Encoding = encoding;
        }

        #region Public Properties
        public string Encoding { get; set; }
        #endregion

        #region IXmlSerializable methods

        public XmlSchema GetSchema()
        { return null; }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            var isEmptyElement = reader.IsEmptyElement;

            // The element has no attributes to read, so the reader moves straight past the start
            // tag; a self-closing element returns with Encoding unchanged.
            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }

            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_ENCODING)
                {
                    // If several Encoding children appear, the last one wins; other children are
                    // skipped whole.
                    Encoding = reader.ReadElementString();
                }
                else
                {
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes the single Encoding child inside the element the caller has started.
            writer.WriteElementString(XML_ELEMENT_ENCODING, Encoding);
        }
        #endregion
    }
}
