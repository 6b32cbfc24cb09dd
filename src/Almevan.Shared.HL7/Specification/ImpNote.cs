/*
 * Holds one implementation-note text and writes it to XML as a CDATA section, so markup characters
 * in the note are written without escaping. ReadXml takes the element's text, or steps over an
 * empty element. CDataContent exposes the same value as an XmlNode array for serializers that bind
 * nodes; when it is set, surrounding line breaks and tabs are trimmed.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7.Specification
{
    public class ImpNote : IXmlSerializable
    {
        #region Constructors

        public ImpNote()
        {
        }

        public ImpNote(string value) => Value = value;

        #endregion

        #region Properties

        public string Value { get; set; }

        public XmlNode[] CDataContent
        {
            get
            {
                var cDataDocument = new XmlDocument();
                return new XmlNode[] {cDataDocument.CreateCDataSection(Value)};
            }
            set
            {
                // A null array clears the value, an empty array leaves it unchanged, and otherwise
                // only the first node is used; e.g. "\r\nnote\t" becomes "note", while spaces are
                // kept.
                if (value == null)
                    Value = null;
                else if (value.Length != 0)
                    Value = value[0].Value?.Trim('\r', '\n', '\t');
            }
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // An element with content has its text read and its end tag consumed; an empty element
            // is only stepped over, so the reader ends past the element in both cases.
            if (reader.MoveToContent() == XmlNodeType.Element && !reader.IsEmptyElement)
            {
                Value = reader.ReadString();
                reader.ReadEndElement();
            }
            else if (reader.NodeType == XmlNodeType.Element)
            {
                reader.Read();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteCData(Value);
        }

        #endregion
    }
}
