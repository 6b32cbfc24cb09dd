/*
 * Models a whole SSD document as a root element holding header data, info item lists, and type,
 * table, segment and message collections. ReadXml walks the root's children and rebuilds six
 * collections from their wrapper elements through XmlUtil: validation tables, segments, primitive
 * types, messages, composites and array types. Every other child is skipped. WriteXml emits the
 * complete SSD element itself in a fixed child order, ending with an empty UserData element.
 * Header, MessageSet, the four info lists and the version stamp are written but not set by
 * ReadXml.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public class SSD : IXmlSerializable
    {
        private const string XML_ATTRIBUTE_STAMP = "Stamp";
        private const string XML_ELEMENT_SSD = "SSD";
        private const string XML_ELEMENT_VERSION = "Version";
        private const string XML_ELEMENT_HEADER = "Header";
        /// <summary>
        /// Item element name shared by all four info lists: MessageInfo, SegmentInfo, CompositeInfo
        /// and VTableInfo.
        /// </summary>
        private const string XML_ELEMENT_ITEM = "Item";
        private const string XML_ELEMENT_MESSAGE_INFO = "MessageInfo";
        private const string XML_ELEMENT_SEGMENT_INFO = "SegmentInfo";
        private const string XML_ELEMENT_COMPOSITE_INFO = "CompositeInfo";
        private const string XML_ELEMENT_VTABLE_INFO = "VTableInfo";
        private const string XML_ELEMENT_PRIMITIVE_TYPE = "PrimitiveType";
        private const string XML_ELEMENT_PRIMITIVE_TYPES = "PrimitiveTypes";
        private const string XML_ELEMENT_ARRAY_TYPE = "ArrayType";
        private const string XML_ELEMENT_ARRAY_TYPES = "ArrayTypes";
        private const string XML_ELEMENT_MESSAGE_SET = "MessageSet";
        private const string XML_ELEMENT_VALIDATION_TABLE = "ValidationTable";
        private const string XML_ELEMENT_VALIDATION_TABLES = "ValidationTables";
        private const string XML_ELEMENT_COMPOSITE = "Composite";
        private const string XML_ELEMENT_COMPOSITES = "Composites";
        private const string XML_ELEMENT_SEGMENT = "Segment";
        private const string XML_ELEMENT_SEGMENTS = "Segments";
        private const string XML_ELEMENT_MESSAGE = "Message";
        private const string XML_ELEMENT_MESSAGES = "Messages";
        private const string XML_ELEMENT_USER_DATA = "UserData";

        /// <summary>
        /// Written as the Stamp attribute of the Version element. ReadXml leaves it at this
        /// default, because Version falls into the skipped case.
        /// </summary>
        public string VersionStamp { get; set; } = "3.10.0.17600";
        public Header Header { get; set; }
        /// <summary>
        /// The collections start empty, so a document without a given wrapper element leaves the
        /// matching list empty rather than null.
        /// </summary>
        public List<Item> MessageInfoItems { get; set; } = new List<Item>();
        public List<Item> SegmentInfoItems { get; set; } = new List<Item>();
        public List<Item> CompositeInfoItems { get; set; } = new List<Item>();
        public List<Item> VTableInfoItems { get; set; } = new List<Item>();
        public List<PrimitiveDataType> PrimitiveDataTypes { get; set; } = new List<PrimitiveDataType>();
        public List<ArrayType> ArrayTypes { get; set; } = new List<ArrayType>();
        public MessageSet MessageSet { get; set; }
        public List<ValidationTable> ValidationTables { get; set; } = new List<ValidationTable>();
        public List<CompositeDataType> CompositeDataTypes { get; set; } = new List<CompositeDataType>();
        public List<Segment> Segments { get; set; } = new List<Segment>();
        public List<Message> Messages { get; set; } = new List<Message>();

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element) return;

            var isEmptyElement = reader.IsEmptyElement;

            // The root's name is not checked: whatever element the reader is on is treated as the
            // SSD root.
            reader.ReadStartElement();

            if (!isEmptyElement)
            {
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    // Wrappers may appear in any order. A wrapper that occurs twice replaces the
                    // list built from its first occurrence.
                    switch (reader.LocalName)
                    {
                        case XML_ELEMENT_VALIDATION_TABLES:
                            // The helper gets the reader on the wrapper and the name of the item
                            // elements inside it. ToList turns its result into the List the
                            // property holds.
                            ValidationTables = XmlUtil.ReadXmlSerializableEnumerable<ValidationTable>(reader, XML_ELEMENT_VALIDATION_TABLE).ToList();
                            break;
                        case XML_ELEMENT_SEGMENTS:
                            Segments = XmlUtil.ReadXmlSerializableEnumerable<Segment>(reader, XML_ELEMENT_SEGMENT).ToList();
                            break;
                        case XML_ELEMENT_PRIMITIVE_TYPES:
                            PrimitiveDataTypes = XmlUtil.ReadXmlSerializableEnumerable<PrimitiveDataType>(reader, XML_ELEMENT_PRIMITIVE_TYPE).ToList();
                            break;
                        case XML_ELEMENT_MESSAGES:
                            Messages = XmlUtil.ReadXmlSerializableEnumerable<Message>(reader, XML_ELEMENT_MESSAGE).ToList();
                            break;
                        case XML_ELEMENT_COMPOSITES:
                            CompositeDataTypes = XmlUtil.ReadXmlSerializableEnumerable<CompositeDataType>(reader, XML_ELEMENT_COMPOSITE).ToList();
                            break;
                        case XML_ELEMENT_ARRAY_TYPES:
                            ArrayTypes = XmlUtil.ReadXmlSerializableEnumerable<ArrayType>(reader, XML_ELEMENT_ARRAY_TYPE).ToList();
                            break;
                        default:
                            // Version, Header, MessageSet, the info lists, UserData and any
                            // unknown element are all discarded here along with their subtrees.
                            reader.Skip();
                            break;
                    }
                }
                // Kept inside the non-empty branch because a self-closing root has no end tag to
                // consume.
                reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Unlike the other entity types, this writes its own enclosing element. A caller that
            // had already opened an SSD element would get two nested SSD elements.
            writer.WriteStartElement(XML_ELEMENT_SSD);

            writer.WriteStartElement(XML_ELEMENT_VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_STAMP, VersionStamp);
            writer.WriteEndElement();

            // The sequence of calls below fixes the child order in the output, so reordering them
            // changes the document layout.
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_HEADER, Header);
            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_MESSAGE_INFO, XML_ELEMENT_ITEM, MessageInfoItems);
            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_SEGMENT_INFO, XML_ELEMENT_ITEM, SegmentInfoItems);
            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_COMPOSITE_INFO, XML_ELEMENT_ITEM, CompositeInfoItems);
            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_VTABLE_INFO, XML_ELEMENT_ITEM, VTableInfoItems);
            // The nested variant takes a wrapper element name and an item element name, here
            // PrimitiveTypes and PrimitiveType.
            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_PRIMITIVE_TYPES, XML_ELEMENT_PRIMITIVE_TYPE, PrimitiveDataTypes);
            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_ARRAY_TYPES, XML_ELEMENT_ARRAY_TYPE, ArrayTypes);
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_MESSAGE_SET, MessageSet);
            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_VALIDATION_TABLES, XML_ELEMENT_VALIDATION_TABLE, ValidationTables);
            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_COMPOSITES, XML_ELEMENT_COMPOSITE, CompositeDataTypes);
            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_SEGMENTS, XML_ELEMENT_SEGMENT, Segments);
            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_MESSAGES, XML_ELEMENT_MESSAGE, Messages);

            // Emitted as an empty element on every write; no property feeds it.
            writer.WriteStartElement(XML_ELEMENT_USER_DATA);
            writer.WriteEndElement();
            
            writer.WriteEndElement();
        }
        #endregion
    }
}
