/*
 * Reads and writes a column description made of name, type and mappingName child elements inside
 * an enclosing element that the caller supplies. The children may appear in any order and unknown
 * ones are skipped. If a child repeats, the last value read wins, and a child that is absent
 * leaves its property unchanged.
 */
namespace Almevan.Connectors.Mirth3
{
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class MetaDataColumn : IXmlSerializable
    {
        public const string XML_ELEMENT_NAME = "name";
        public const string XML_ELEMENT_TYPE = "type";
        public const string XML_ELEMENT_MAPPING_NAME = "mappingName";

        public string Name { get; set; }

        public string Type { get; set; }

        public string MappingName { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before the start tag is consumed, because a self-closing element has no
                // children and no end tag to read.
                bool isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace and comments, so the loop stops when the next
                    // real node is the parent's end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_NAME)
                        {
                            Name = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_TYPE)
                        {
                            Type = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_MAPPING_NAME)
                        {
                            MappingName = reader.ReadElementString();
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
        /// All three elements are written in a fixed order, whether or not a value was read for
        /// them.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString(XML_ELEMENT_NAME, Name);
            writer.WriteElementString(XML_ELEMENT_TYPE, Type);
            writer.WriteElementString(XML_ELEMENT_MAPPING_NAME, MappingName);
        }

        #endregion
    }
}
