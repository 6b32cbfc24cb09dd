/*
 * Maps one array type definition to and from XML. ReadXml takes the Name, Type and ArraySeparator
 * attributes plus an optional Description child, and WriteXml emits the same attributes followed
 * by Description through XmlUtil. On both sides the caller owns the enclosing element: ReadXml
 * consumes it whole, while WriteXml writes only its contents.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public class ArrayType : IXmlSerializable
    {
        private readonly string XML_ATTRIBUTE_NAME = "Name";
        private readonly string XML_ATTRIBUTE_TYPE  = "Type";
        private readonly string XML_ATTRIBUTE_ARRAY_SEPARATOR  = "ArraySeparator";
        private readonly string XML_ELEMENT_DESCRIPTION  = "Description";

        public string Name  { get; set; }
        public string Type  { get; set; }
        public string ArraySeparator  { get; set; }
        public string Description  { get; set; }

        #region IXmlSerializable
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            // Captured before ReadStartElement moves past the start tag. A self-closing element
            // has no end tag, so the early return below keeps ReadEndElement from running on it.
            var isEmptyElement = reader.IsEmptyElement;

            Name = reader[XML_ATTRIBUTE_NAME];
            Type = reader[XML_ATTRIBUTE_TYPE];
            ArraySeparator = reader[XML_ATTRIBUTE_ARRAY_SEPARATOR];

            reader.ReadStartElement();
            if(isEmptyElement)
            {
                return;
            }

            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                {
                    // ReadElementContentAsString leaves the reader past the Description end tag.
                    // Trim drops surrounding whitespace, so "  x  " reads back as "x".
                    Description = reader.ReadElementContentAsString().Trim();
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
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type);
            writer.WriteAttributeString(XML_ATTRIBUTE_ARRAY_SEPARATOR, ArraySeparator);

            XmlUtil.WriteCDATAElement(writer, XML_ELEMENT_DESCRIPTION, Description);
        }
        #endregion
    }
}
