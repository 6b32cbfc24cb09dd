/*
 * Carries an Id and a Type and maps them to and from attributes of a single XML element, reading
 * past and discarding any nested content.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    public class DataTypeList : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_TYPE = "Type";

        /* Properties */
        public string Id { get; set; }
        public string Type { get; set; }

        /* Constructors */
        public DataTypeList()
        {
        }

        public DataTypeList(DataTypeList copy)
        {
            if (copy != null)
            {
                Id = copy.Id;
                Type = copy.Type;
            }
        }

        /* Implementation of IXmlSerializable */
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // An absent attribute reads back as null through the reader's indexer. Capturing
            // IsEmptyElement before ReadStartElement lets a self-closing tag finish without a
            // ReadEndElement call.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                Id = reader[XML_ATTRIBUTE_ID];
                Type = reader[XML_ATTRIBUTE_TYPE];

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
        /// Writes only the two attributes; the caller opens and closes the element itself.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type);
        }
    }
}
