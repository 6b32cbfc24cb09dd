/*
 * Reads and writes a DataValues element and keeps only its ExValue attribute; child elements are
 * skipped on reading and never written.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.ConformanceProfile
{
    /// <summary>
    /// Models the DataValues element of a conformance profile field or component (its example value).
    /// </summary>
    public class DataValues : IXmlSerializable
    {
        #region XML Attributes
        public const string XML_ATTRIBUTE_EX_VALUE = "ExValue";
        #endregion

        #region Public Properties
        public string ExValue { get; set; }
        #endregion

        #region IXmlSerializable methods

        public XmlSchema GetSchema()
        { return null; }

        /// <summary>
        /// Leaves the reader past the element's end tag or its self-closing tag; a missing ExValue
        /// sets the property to null.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            var isEmptyElement = reader.IsEmptyElement;

            ExValue = reader[XML_ATTRIBUTE_EX_VALUE];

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
            // Writes only the attribute; the caller opens and closes the DataValues element.
            writer.WriteAttributeString(XML_ATTRIBUTE_EX_VALUE, ExValue);
        }
        #endregion
    }
}
