/*
 * Reads and writes a composite data type made of seven string attributes plus a sequence of Field
 * children, each handled by DataTypeField. ReadXml parses the attributes, then walks the child
 * elements, delegating each Field to a new DataTypeField and skipping anything else. WriteXml
 * emits the attributes and hands Fields to XmlUtil under the Field element name. An absent
 * attribute reads as null, because the reader indexer returns null for a missing name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public class CompositeDataType : IXmlSerializable
    {
        private readonly string XML_ATTRIBUTE_NAME = "Name";
        private readonly string XML_ATTRIBUTE_SEPARATOR = "Separator";
        private readonly string XML_ATTRIBUTE_FIXED_WIDTH = "FixedWidth";
        private readonly string XML_ATTRIBUTE_NOTES = "Notes";
        private readonly string XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR = "FieldPresenceIndicator";
        private readonly string XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR_SEPARATOR = "FieldPresenceIndicatorSeparator";
        private readonly string XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR_STRING = "FieldPresenceIndicatorString";
        private readonly string XML_ELEMENT_FIELD = "Field";

        public string Name { get; set; }
        public string Separator { get; set; }
        public string FixedWidth { get; set; }
        public string Notes { get; set; }
        public string FieldPresenceIndicator { get; set; }
        public string FieldPresenceIndicatorSeparator { get; set; }
        public string FieldPresenceIndicatorString { get; set; }
        /// <summary>
        /// Stays null unless ReadXml finds at least one Field child. An empty or field-less element
        /// never assigns an empty list.
        /// </summary>
        public IEnumerable<DataTypeField> Fields { get; set; } = null;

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

            // Must be read before ReadStartElement. A self-closing element has no end tag, so the
            // early return below avoids calling ReadEndElement on it.
            bool isEmptyElement = reader.IsEmptyElement;

            Name = reader[XML_ATTRIBUTE_NAME];
            Separator = reader[XML_ATTRIBUTE_SEPARATOR];
            FixedWidth = reader[XML_ATTRIBUTE_FIXED_WIDTH];
            Notes = reader[XML_ATTRIBUTE_NOTES];
            FieldPresenceIndicator = reader[XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR];
            FieldPresenceIndicatorSeparator = reader[XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR_SEPARATOR];
            FieldPresenceIndicatorString = reader[XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR_STRING];

            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }

            // Collected locally so that Fields is replaced as a whole rather than appended to, and
            // only when something was found.
            var fields = new List<DataTypeField>();
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_FIELD)
                {
                    var item = new DataTypeField();
                    // DataTypeField.ReadXml consumes the whole Field element and leaves the reader
                    // on the next sibling, which is why the loop moves straight on.
                    item.ReadXml(reader);
                    fields.Add(item);
                    continue;
                }

                // Skip moves past an unknown element and all its descendants, so unrecognised
                // children are dropped without breaking the loop.
                reader.Skip();
            }

            if (fields.Any())
            {
                Fields = fields;
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // All attributes are written before any child element, because XmlWriter does not
            // accept attributes once element content has started.
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_SEPARATOR, Separator);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIXED_WIDTH, FixedWidth);
            writer.WriteAttributeString(XML_ATTRIBUTE_NOTES, Notes);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR, FieldPresenceIndicator);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR_SEPARATOR, FieldPresenceIndicatorSeparator);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR_STRING, FieldPresenceIndicatorString);
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_FIELD, Fields);
        }
        #endregion
    }
}
