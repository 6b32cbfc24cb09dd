using System;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public class MessageField : IXmlSerializable
    {
        private const string XML_ATTRIBUTE_SYMPH_TYPE = "SymphType";
        private const string XML_ATTRIBUTE_NAME = "Name";
        private const string XML_ATTRIBUTE_MIN_OCCURS = "MinOccurs";
        private const string XML_ATTRIBUTE_MAX_OCCURS = "MaxOccurs";
        private const string XML_ATTRIBUTE_HIDDEN = "Hidden";
        private const string XML_ATTRIBUTE_REQUIRED = "Required";
        private const string XML_ATTRIBUTE_CHOICE_GROUP = "ChoiceGroup";
        private const string XML_ATTRIBUTE_UNORDERED_GROUP = "UnorderedGroup";
        private const string XML_ATTRIBUTE_DESCRIPTION = "Descript";
        private const string XML_ATTRIBUTE_NOTES = "Notes";
        private const string XML_ELEMENT_MESSAGE_FIELD = "Field";
        private const string SEGMENT_GROUP_SYMPH_TYPE = "SegmentGroup";

        public string SymphType { get; set; }

        public string Name { get; set; }

        public string MinOccurs { get; set; }

        public string MaxOccurs { get; set; }

        public string Hidden { get; set; }

        public string Required { get; set; }

        public string Description { get; set; }

        public string ChoiceGroup { get; set; }

        public string UnorderedGroup { get; set; }

        public string Notes { get; set; }

        public List<MessageField> MessageFields { get; set; } = new List<MessageField>();

        #region ImplementationOfIXmlSerializable

        public XmlSchema GetSchema()
        {
            // Returns null. XmlSchema provides an XML representation of the object. Because this is used for XML Web Services backward compatibility, and all objects used by the XML Web Services model must implement IXmlSerializable, the class is required to structure its XML according to built-in structures that that model excpects. For more information, see XML Schema Part 1 and XML Schema Part 1.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // If the read pointer is sitting on XmlNodeType.Attribute, add XmlNodeType.Element instead.
            if (XmlNodeType.Element != reader.MoveToContent())
            {
                return;
            }

            var isEmpty = reader.IsEmptyElement;

            // Get properties
            Name = reader[XML_ATTRIBUTE_NAME];
            MinOccurs = reader[XML_ATTRIBUTE_MIN_OCCURS];
            MaxOccurs = reader[XML_ATTRIBUTE_MAX_OCCURS];
            SymphType = reader[XML_ATTRIBUTE_SYMPH_TYPE];
            Hidden = reader[XML_ATTRIBUTE_HIDDEN];
            Required = reader[XML_ATTRIBUTE_REQUIRED];
            Description = reader[XML_ATTRIBUTE_DESCRIPTION];
            Notes = reader[XML_ATTRIBUTE_NOTES];

            if (SymphType == SEGMENT_GROUP_SYMPH_TYPE)
            {
                ChoiceGroup = reader[XML_ATTRIBUTE_CHOICE_GROUP];
                UnorderedGroup = reader[XML_ATTRIBUTE_UNORDERED_GROUP];
            }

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
                    if (reader.LocalName == XML_ELEMENT_MESSAGE_FIELD && SymphType == SEGMENT_GROUP_SYMPH_TYPE)
                    {
                        AddMessageField(reader);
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

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN_OCCURS, MinOccurs);
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX_OCCURS, MaxOccurs);
            writer.WriteAttributeString(XML_ATTRIBUTE_SYMPH_TYPE, SymphType);
            writer.WriteAttributeString(XML_ATTRIBUTE_HIDDEN, Hidden);
            writer.WriteAttributeString(XML_ATTRIBUTE_REQUIRED, Required);
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
            writer.WriteAttributeString(XML_ATTRIBUTE_NOTES, Notes);

            if (SymphType == SEGMENT_GROUP_SYMPH_TYPE)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_CHOICE_GROUP, ChoiceGroup);
                writer.WriteAttributeString(XML_ATTRIBUTE_UNORDERED_GROUP, UnorderedGroup);
            }

            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_MESSAGE_FIELD, MessageFields);
        }
        #endregion

        private void AddMessageField(XmlReader reader)
        {
            MessageField messageField = new MessageField();
            messageField.ReadXml(reader);
            MessageFields.Add(messageField);
        }
    }
}
