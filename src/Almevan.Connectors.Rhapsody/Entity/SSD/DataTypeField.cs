/*
 * Holds one field of a data type as fourteen string attributes plus a list of InstancesProperties
 * children, and converts it to and from XML. ReadXml copies each attribute by name, then reads
 * every InstancesProperties child through that type's own ReadXml and skips other children.
 * WriteXml emits the same attributes in a fixed order and passes the list to XmlUtil. Values stay
 * raw strings: nothing here parses MinOccurs, MaxLen or Required into numbers or flags.
 * CompositeDataType creates one instance per Field element.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public class DataTypeField : IXmlSerializable
    {
        private const string XML_ATTRIBUTE_NAME = "Name";
        private const string XML_ATTRIBUTE_MIN_OCCURS = "MinOccurs";
        private const string XML_ATTRIBUTE_MAX_OCCURS = "MaxOccurs";
        private const string XML_ATTRIBUTE_SYMPH_TYPE = "SymphType";
        private const string XML_ATTRIBUTE_HIDDEN = "Hidden";
        private const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
        private const string XML_ATTRIBUTE_ALIGNMENT = "Alignment";
        private const string XML_ATTRIBUTE_REQUIRED = "Required";
        private const string XML_ATTRIBUTE_MIN_LEN = "MinLen";
        private const string XML_ATTRIBUTE_MAX_LEN = "MaxLen";
        private const string XML_ATTRIBUTE_DEFAULT = "Default";
        private const string XML_ATTRIBUTE_VALIDATION_TABLE = "ValidationTable";
        private const string XML_ATTRIBUTE_NOTES = "Notes";
        private const string XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR = "FieldPresenceIndicator";
        private const string XML_ELEMENT_INSTANCES_PROPERTIES = "InstancesProperties";

        public string Name { get; set; }
        public string MaxOccurs { get; set; }
        public string MinOccurs { get; set; }
        public string SymphType { get; set; }
        public string Hidden { get; set; }
        public string DataType { get; set; }
        public string Alignment { get; set; }
        public string Required { get; set; }
        public string MinLen { get; set; }
        public string MaxLen { get; set; }
        public string Default { get; set; }
        public string ValidationTable { get; set; }
        public string Notes { get; set; }
        public string FieldPresenceIndicator { get; set; }
        /// <summary>
        /// Starts empty and is only ever appended to, so calling ReadXml twice on the same instance
        /// accumulates entries from both reads.
        /// </summary>
        public List<InstancesProperties> InstancesPropertiesList { get; set; } = new List<InstancesProperties>();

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

            // Taken before ReadStartElement advances the reader. A self-closing Field has no
            // content and no end tag to consume.
            bool isEmptyElement = reader.IsEmptyElement;

            // The indexer looks attributes up by name, so the order of these assignments does not
            // matter, and a missing attribute yields null.
            Name = reader[XML_ATTRIBUTE_NAME];
            MaxOccurs = reader[XML_ATTRIBUTE_MAX_OCCURS];
            MinOccurs = reader[XML_ATTRIBUTE_MIN_OCCURS];
            SymphType = reader[XML_ATTRIBUTE_SYMPH_TYPE];
            Hidden = reader[XML_ATTRIBUTE_HIDDEN];
            DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
            Alignment = reader[XML_ATTRIBUTE_ALIGNMENT];
            Required = reader[XML_ATTRIBUTE_REQUIRED];
            MinLen = reader[XML_ATTRIBUTE_MIN_LEN];
            MaxLen = reader[XML_ATTRIBUTE_MAX_LEN];
            Default = reader[XML_ATTRIBUTE_DEFAULT];
            ValidationTable = reader[XML_ATTRIBUTE_VALIDATION_TABLE];
            Notes = reader[XML_ATTRIBUTE_NOTES];
            FieldPresenceIndicator = reader[XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR];

            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }

            // Loops until the reader reaches something other than an element, normally the Field
            // end tag. MoveToContent also steps over whitespace and comments between children.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_INSTANCES_PROPERTIES)
                {
                    var item = new InstancesProperties();
                    item.ReadXml(reader);
                    InstancesPropertiesList.Add(item);
                }
                else
                {
                    // Skip discards an unrecognised child together with its whole subtree, so the
                    // loop can carry on with the next sibling.
                    reader.Skip();
                }
            }

            // Consumes the Field end tag so the caller's reader sits on the following node, which
            // CompositeDataType's loop relies on.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            // Attribute order in the output follows these calls, MinOccurs before MaxOccurs,
            // whatever order ReadXml used.
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN_OCCURS, MinOccurs);
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX_OCCURS, MaxOccurs);
            writer.WriteAttributeString(XML_ATTRIBUTE_SYMPH_TYPE, SymphType);
            writer.WriteAttributeString(XML_ATTRIBUTE_HIDDEN, Hidden);
            writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DataType);
            writer.WriteAttributeString(XML_ATTRIBUTE_ALIGNMENT, Alignment);
            writer.WriteAttributeString(XML_ATTRIBUTE_REQUIRED, Required);
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN_LEN, MinLen);
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX_LEN, MaxLen);
            writer.WriteAttributeString(XML_ATTRIBUTE_DEFAULT, Default);
            writer.WriteAttributeString(XML_ATTRIBUTE_VALIDATION_TABLE, ValidationTable);
            writer.WriteAttributeString(XML_ATTRIBUTE_NOTES, Notes);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD_PRESENCE_INDICATOR, FieldPresenceIndicator);

            // Written after all attributes, because an XmlWriter rejects attributes once child
            // content has begun.
            XmlUtil.WriteXmlSerializableEnumerable<InstancesProperties>(writer, XML_ELEMENT_INSTANCES_PROPERTIES, InstancesPropertiesList);
        }
        #endregion
    }
}
