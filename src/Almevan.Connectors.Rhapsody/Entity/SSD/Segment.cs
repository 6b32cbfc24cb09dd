using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public class Segment : IXmlSerializable
    {
        private const string XML_ATTRIBUTE_NAME = "Name";
        private const string XML_ATTRIBUTE_TAG = "Tag";
        private const string XML_ATTRIBUTE_TAG_IS_EMPTY = "TagIsEmpty";
        private const string XML_ATTRIBUTE_SEPARATOR = "Separator";
        private const string XML_ATTRIBUTE_FIXED_WIDTH = "FixedWidth";
        private const string XML_ATTRIBUTE_NOTES = "Notes";
        private const string XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR = "FieldPresenceIndicator";
        private const string XML_ATTRIBUTE_NAME_VALUE_PAIR = "NameValuePair";
        private const string XML_ATTRIBUTE_TAGGED_SEGMENT = "TaggedSegment";
        private const string XML_ELEMENT_SEGMENT_FIELD = "Field";

        public string Name { get; set; }

        public string Tag { get; set; }

        public string TagIsEmpty { get; set; }

        public string Separator { get; set; }

        public string FixedWidth { get; set; }

        public string Notes { get; set; }

        public string FieldPresenceIndicator { get; set; }

        public string NameValuePair { get; set; }

        public string TaggedSegment { get; set; }

        public List<SegmentField> SegmentFields { get; set; } = new List<SegmentField>();

        #region ImplementationOfIXmlSerializable

        public XmlSchema GetSchema()
        {
            // Returns null. XmlSchema provides an XML representation of the object. Because this is used for XML Web Services backward compatibility, and all objects used by the XML Web Services model must implement IXmlSerializable, the class is required to structure its XML according to built-in structures that that model excpects. For more information, see XML Schema Part 1 and XML Schema Part 1.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // If the read pointer is sitting on XmlNodeType.Attribute, add XmlNodeType.Element instead.
            if (XmlNodeType.Element == reader.MoveToContent())
            {
                var isEmpty = reader.IsEmptyElement;

                // Get properties
                Name = reader[XML_ATTRIBUTE_NAME];
                Tag = reader[XML_ATTRIBUTE_TAG];
                TagIsEmpty = reader[XML_ATTRIBUTE_TAG_IS_EMPTY];
                Separator = reader[XML_ATTRIBUTE_SEPARATOR];
                FixedWidth = reader[XML_ATTRIBUTE_FIXED_WIDTH];
                Notes = reader[XML_ATTRIBUTE_NOTES];
                FieldPresenceIndicator = reader[XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR];
                NameValuePair = reader[XML_ATTRIBUTE_NAME_VALUE_PAIR];
                TaggedSegment = reader[XML_ATTRIBUTE_TAGGED_SEGMENT];

                // Position the reader on the next node immediately after this element's current node to avoid
                // deserialization loop
                // Notes: There is no other call to reader.ReadStartElement() so reading can start right at the
                //        beggining of the current value read.
                // Visual Studio IDE recommends you to raise exception InvalidOperationException("Your overridden 
                // IXmlSerializable.ReadXml() implementation must advance the reader, because the XmlSerializer 
                // has already read from your IXmlSerializable object and expects the reader to be advanced.”); 
                // when reader has not advanced
                // at the end of the function execution
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (XmlNodeType.Element == reader.MoveToContent())
                    {
                        if (reader.LocalName == XML_ELEMENT_SEGMENT_FIELD)
                        {
                            SegmentField segmentField = new SegmentField();
                            segmentField.ReadXml(reader);
                            SegmentFields.Add(segmentField);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    // Reached the closing tag
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_TAG, Tag);
            writer.WriteAttributeString(XML_ATTRIBUTE_TAG_IS_EMPTY, TagIsEmpty);
            writer.WriteAttributeString(XML_ATTRIBUTE_SEPARATOR, Separator);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIXED_WIDTH, FixedWidth);
            writer.WriteAttributeString(XML_ATTRIBUTE_NOTES, Notes);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR, FieldPresenceIndicator);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME_VALUE_PAIR, NameValuePair);
            writer.WriteAttributeString(XML_ATTRIBUTE_TAGGED_SEGMENT, TaggedSegment);
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_SEGMENT_FIELD, SegmentFields);
        }
        #endregion
    }
}
