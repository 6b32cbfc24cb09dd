/*
 * Serializes a message set's settings to XML for output only, since reading is not supported.
 * WriteXml adds seven string attributes to the element the caller has already opened, then hands
 * the separator and message-type-field lists to XmlUtil helpers along with a wrapper name and an
 * item name. It finishes with a ValidationErrors element that carries its own attribute and
 * contains one Error child per entry.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public class MessageSet : IXmlSerializable
    {
        private const string XML_ATTRIBUTE_FIXED_WIDTH = "FixedWidth";
        private const string XML_ATTRIBUTE_TRIM_SEGS = "TrimSegs";
        private const string XML_ATTRIBUTE_IGNORE_UNEXP = "IgnoreUnexp";
        private const string XML_ATTRIBUTE_INCLUDE_SEP_LEN = "IncludeSepLen";
        private const string XML_ATTRIBUTE_INITIALISE_SEP_FRM_PARENT = "InitialiseSepfrmParent";
        private const string XML_ATTRIBUTE_WAREHOUSE_FLAGS = "WarehouseFlags";
        private const string XML_ATTRIBUTE_NOTES = "Notes";
        /// <summary>
        /// Unlike the other attribute names, this one is written on the ValidationErrors child
        /// element, not on the message set element.
        /// </summary>
        private const string XML_ATTRIBUTE_USE_PARENT_VALIDATION_SETTINGS = "UseParentValidationSettings";
        private const string XML_ELEMENT_SEPARATORS = "Separators";
        private const string XML_ELEMENT_SEPARATOR = "Separator";
        private const string XML_ELEMENT_MESSAGE_TYPE_FIELDS = "MessageTypeFields";
        private const string XML_ELEMENT_MESSAGE_TYPE_FIELD = "MessageTypeField";
        private const string XML_ELEMENT_VALIDATION_ERRORS = "ValidationErrors";
        private const string XML_ELEMENT_VALIDATION_ERROR = "Error";

        public string FixedWidth { get; set; }

        public string TrimSegs { get; set; }

        public string IgnoreUnexp { get; set; }

        public string IncludeSepLen { get; set; }

        public string InitialiseSepfrmParent { get; set; }

        public string WarehouseFlags { get; set; }

        public string Notes { get; set; }
        
        /// <summary>
        /// Written as an attribute of the ValidationErrors element, not of the message set itself.
        /// </summary>
        public string UseParentValidationSettings { get; set; }

        /// <summary>
        /// Starts as an empty list so WriteXml can pass it to XmlUtil without a null check.
        /// </summary>
        public List<Separator> Separators { get; set; } = new List<Separator>();

        public List<MessageTypeField> MessageTypeFields { get; set; } = new List<MessageTypeField>();

        public List<ValidationError> ValidationErrors { get; set; } = new List<ValidationError>();

        #region ImplementationOfIXmlSerializable
        public XmlSchema GetSchema()
        {
            //Returns null. XmlSchema provides an XML representation of the object. Because this is used for XML Web Services backward compatibility, and all objects used by the XML Web Services model must implement IXmlSerializable, the class is required to structure its XML according to built-in structures that that model excpects. For more information, see XML Schema Part 1 and XML Schema Part 1.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Only the writing direction is implemented, so deserializing this type with
            // XmlSerializer throws.
            throw new System.NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            // All attributes must come before the first child element, because XmlWriter cannot
            // add attributes to an element once its content has started.
            writer.WriteAttributeString(XML_ATTRIBUTE_FIXED_WIDTH, FixedWidth);
            writer.WriteAttributeString(XML_ATTRIBUTE_TRIM_SEGS, TrimSegs);
            writer.WriteAttributeString(XML_ATTRIBUTE_IGNORE_UNEXP, IgnoreUnexp);
            writer.WriteAttributeString(XML_ATTRIBUTE_INCLUDE_SEP_LEN, IncludeSepLen);
            writer.WriteAttributeString(XML_ATTRIBUTE_INITIALISE_SEP_FRM_PARENT, InitialiseSepfrmParent);
            writer.WriteAttributeString(XML_ATTRIBUTE_WAREHOUSE_FLAGS, WarehouseFlags);
            writer.WriteAttributeString(XML_ATTRIBUTE_NOTES, Notes);

            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_SEPARATORS, XML_ELEMENT_SEPARATOR, Separators);

            XmlUtil.WriteNestedXmlSerializableEnumerable(writer, XML_ELEMENT_MESSAGE_TYPE_FIELDS, XML_ELEMENT_MESSAGE_TYPE_FIELD, MessageTypeFields);

            // Opened by hand rather than through the nested helper so UseParentValidationSettings
            // can be attached before the Error children are written.
            writer.WriteStartElement(XML_ELEMENT_VALIDATION_ERRORS);
            writer.WriteAttributeString(XML_ATTRIBUTE_USE_PARENT_VALIDATION_SETTINGS, UseParentValidationSettings);
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_VALIDATION_ERROR, ValidationErrors);
            // Closes only ValidationErrors; under the IXmlSerializable contract the caller closes
            // the outer message set element.
            writer.WriteEndElement();
        }
        #endregion
    }
}
