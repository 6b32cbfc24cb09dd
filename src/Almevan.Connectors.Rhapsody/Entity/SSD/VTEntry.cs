/*
 * One value and its comment from a validation table, read from and written as two attributes of an
 * element that the caller opens; child elements are ignored on reading.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    /// <summary>
    /// Models one entry (a value and its comment) of a validation table of the SSD.
    /// </summary>
    public class VTEntry : IXmlSerializable
    {
        #region XML Attributes
        private const string XML_ATTRIBUTE_VALUE = "Value";

        private const string XML_ATTRIBUTE_COMMENT = "Comment";
        #endregion

        #region Public Properties
        public string Value { get; set; }

        public string Comment { get; set; }
        #endregion

        #region IXmlSerializable methods
        public XmlSchema GetSchema()
        { return null; }

        /// <summary>
        /// Attributes are read while the reader is still on the start tag, and ReadStartElement
        /// then moves past it. The empty-element check avoids calling ReadEndElement when there is
        /// no end tag to match.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            bool isEmptyElement = reader.IsEmptyElement;

            Value = reader[XML_ATTRIBUTE_VALUE];
            Comment = reader[XML_ATTRIBUTE_COMMENT];

            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }

            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Both attributes are written whatever their values, Value first; the caller supplies
            // the element name.
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value);
            writer.WriteAttributeString(XML_ATTRIBUTE_COMMENT, Comment);
        }
        #endregion
    }
}
