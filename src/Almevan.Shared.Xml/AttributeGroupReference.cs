/*
 * Refers to an attribute group by its Ref value, serialized as an element whose only data is the
 * Ref attribute. ReadXml reads Ref and then discards any child content, so the reader always ends
 * just past this element.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class AttributeGroupReference : IXmlSerializable
    {
        public const String XML_ATTRIBUTE_REF = "Ref";

        public AttributeGroupReference()
        {
        }

        /// <summary>
        /// A null copy leaves Ref null.
        /// </summary>
        public AttributeGroupReference(AttributeGroupReference copy)
        {
            if (copy != null)
            {
                Ref = copy.Ref;
            }
        }

        public String Ref { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                Ref = reader[XML_ATTRIBUTE_REF];

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // Every child element is skipped; the loop only serves to bring the reader to
                    // the end tag.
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
            // Ref is written even when null or empty.
            writer.WriteAttributeString(XML_ATTRIBUTE_REF, Ref);
        }
    }
}
