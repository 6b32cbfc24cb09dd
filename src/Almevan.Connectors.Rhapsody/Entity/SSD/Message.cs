/*
 * Represents one message definition: Name, Tag, TagIsEmpty and Notes attributes plus an ordered
 * list of Field children, each read and written through MessageField. ReadXml consumes the whole
 * element. WriteXml writes only attributes and children, leaving the enclosing element to the
 * caller.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public class Message : IXmlSerializable
    {
        private const string XML_ATTRIBUTE_NAME = "Name";
        private const string XML_ATTRIBUTE_TAG = "Tag";
        private const string XML_ATTRIBUTE_TAG_IS_EMPTY = "TagIsEmpty";
        private const string XML_ATTRIBUTE_NOTES = "Notes";
        private const string XML_ELEMENT_MESSAGE_FIELD = "Field";

        public string Name { get; set; }
        public string Tag { get; set; }
        public string TagIsEmpty { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// ReadXml appends to this list rather than replacing it, so reading into a reused instance
        /// keeps the earlier fields.
        /// </summary>
        public List<MessageField> MessageFields { get; set; } = new List<MessageField>();


        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element) return;

            // Recorded before ReadStartElement. A self-closing Message has no end tag, so
            // ReadEndElement is only called inside the non-empty branch.
            bool isEmptyElement = reader.IsEmptyElement;

            Name = reader[XML_ATTRIBUTE_NAME];
            Tag = reader[XML_ATTRIBUTE_TAG];
            TagIsEmpty = reader[XML_ATTRIBUTE_TAG_IS_EMPTY];
            Notes = reader[XML_ATTRIBUTE_NOTES];

            reader.ReadStartElement();

            if (!isEmptyElement)
            {
                // Each MessageField.ReadXml consumes its own element, so the loop next sees the
                // following sibling or the Message end tag.
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == XML_ELEMENT_MESSAGE_FIELD)
                    {
                        var item = new MessageField();
                        item.ReadXml(reader);
                        MessageFields.Add(item);
                    }
                    else reader.Skip();
                }

                reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_TAG, Tag);
            writer.WriteAttributeString(XML_ATTRIBUTE_TAG_IS_EMPTY, TagIsEmpty);
            writer.WriteAttributeString(XML_ATTRIBUTE_NOTES, Notes);

            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_MESSAGE_FIELD, MessageFields);
        }

        #endregion
    }
}
