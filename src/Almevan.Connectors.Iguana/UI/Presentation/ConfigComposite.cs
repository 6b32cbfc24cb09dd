/*
 * Maps a composite data type between its XML config form and the BaseFieldDefinition tree from the
 * HL7 connector. GetFromFieldDefinition turns a definition into a ConfigComposite: a basic type
 * gets one synthetic Value field, and a composite gets one Composite field per field reference.
 * GetFieldDefinition builds a definition back from those fields. ReadXml and WriteXml store the
 * composite as a name attribute, a description and one field element per ConfigCompositeField.
 * Each field element is handled by XmlSerializer through the field's own IXmlSerializable code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using Almevan.Shared.Util;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Iguana.UI.Presentation.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    [XmlRoot(ElementName = "composite")]
    public class ConfigComposite : IXmlSerializable
    {
        #region Private Variables

        /// <summary>
        /// Backing list for Fields. It stays null until the getter creates it.
        /// </summary>
        private List<ConfigCompositeField> _fields;

        #endregion

        #region Public Properties

        public String Name { get; set; }
        public String Description { get; set; }
        /// <summary>
        /// Never returns null, because the getter replaces a missing list with an empty one.
        /// ReadXml appends to this list rather than replacing it.
        /// </summary>
        public List<ConfigCompositeField> Fields
        {
            get
            {
                if (_fields == null)
                {
                    _fields = new List<ConfigCompositeField>();
                }
                return _fields;
            }
            set
            {
                _fields = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets BaseFieldDefinition message tree node from ConfigComposite.
        /// </summary>
        /// <returns>BaseFieldDefinition message tree node</returns>
        public BaseFieldDefinition GetFieldDefinition()
        {
            // Name and DataType are crossed over: the composite's Description becomes the
            // definition Name, and its Name becomes the DataType. This is the inverse of
            // GetFromFieldDefinition.
            BaseFieldDefinition retval = new BaseFieldDefinition();
            retval.Name = this.Description;
            retval.DataType = this.Name;
            // Links are built for two or more fields, or for a single field that is itself
            // Composite. A single non-composite field is treated as a basic type, with BasicType
            // taken from GetBasicType(Name) and no FieldReferences. A composite with zero fields
            // gets neither.
            if (this.Fields.Count > 1 || (this.Fields.Count == 1 && this.Fields[0].DataType == FieldDataType.Composite))
            {
                retval.FieldReferences = new List<BaseFieldLink>();
                BaseFieldLink link;
                foreach (ConfigCompositeField item in this.Fields)
                {
                    link = new BaseFieldLink();
                    link.Name = item.Name;
                    link.DataType = item.CompositeRef;
                    // Length 0 means unrestricted. A field with IsLengthRestricted false and
                    // MaxLength 50 yields Length 0, and GetFromFieldDefinition maps Length 0 back
                    // to IsLengthRestricted false.
                    link.Length = item.IsLengthRestricted ? item.MaxLength : 0;
                    link.Usage = item.IsRequired ? BaseUsageType.Required : BaseUsageType.Optional;
                    // Min is text: "1" for required links and "0" for optional ones.
                    link.Min = link.Usage == BaseUsageType.Required ? "1" : "0";
                    retval.FieldReferences.Add(link);
                }
            }
            else if (this.Fields.Count == 1)
            {
                retval.BasicType = DefinitionUtil.GetBasicType(this.Name);
            }
            return retval;
        }

        /// <summary>
        /// Gets ConfigComposite from BaseFieldDefinition message tree node.
        /// </summary>
        /// <param name="fieldDefinition"></param>
        /// <returns></returns>
        public static ConfigComposite GetFromFieldDefinition(BaseFieldDefinition fieldDefinition)
        {
            ConfigComposite retval = new ConfigComposite();
            // A null definition yields a composite with null Name and Description and no fields.
            if (fieldDefinition != null)
            {
                retval.Name = fieldDefinition.DataType;
                // Only the readable names pass through XmlUtil.SanitizeForUTF8 before they are
                // stored for XML output. The DataType string is copied as it is.
                retval.Description = XmlUtil.SanitizeForUTF8(fieldDefinition.Name);
                // No field references means a basic type. It becomes a single field named Value
                // with MaxLength -1 and IsLengthRestricted left false, typed from the DataType
                // string. Only a DateTime field also gets a DateTimeRef.
                if (fieldDefinition.FieldReferences == null || fieldDefinition.FieldReferences.Count == 0)
                {
                    ConfigCompositeField field = new ConfigCompositeField();
                    field.Name = "Value";
                    field.MaxLength = -1;
                    field.DataType = DefinitionUtil.GetDataType(fieldDefinition.DataType);
                    if (field.DataType == FieldDataType.DateTime)
                    {
                        field.DateTimeRef = DefinitionUtil.GetDateTimeRef(fieldDefinition.DataType);
                    }
                    retval.Fields.Add(field);
                }
                else
                {
                    ConfigCompositeField field;
                    foreach (BaseFieldLink item in fieldDefinition.FieldReferences)
                    {
                        field = new ConfigCompositeField();
                        field.Name = XmlUtil.SanitizeForUTF8(item.Name);
                        // A length above 0 marks the field as restricted. A length of 0 or less
                        // leaves it unrestricted, while MaxLength still keeps the raw number.
                        field.MaxLength = item.Length;
                        field.IsLengthRestricted = item.Length > 0;
                        // Both Required and R count as required. GetFieldDefinition writes
                        // Required, so a link marked R comes back as Required after a round trip.
                        field.IsRequired = item.Usage == BaseUsageType.Required || item.Usage == BaseUsageType.R;
                        // Every referenced field is typed Composite, with its type name kept in
                        // CompositeRef, so GetFieldDefinition later takes the link branch for it.
                        field.DataType = FieldDataType.Composite;
                        field.CompositeRef = item.DataType;
                        retval.Fields.Add(field);
                    }
                }
            }
            return retval;
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Returns null.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Deserializes an ConfigComposite object from the provided reader.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            // The name attribute is read while the reader is still on the composite start tag,
            // before reader.Read moves into the content.
            this.Name = reader["name"];

            if (!reader.IsEmptyElement)
            {
                // skip root element
                reader.Read();
                // The loop ends at the first non-element node, normally the closing composite tag.
                // Unknown elements are skipped with their subtree.
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == "description")
                    {
                        this.Description = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "field")
                    {
                        // XmlSerializer reads each field element through
                        // ConfigCompositeField.ReadXml. An item that is not a ConfigCompositeField
                        // is left out of the list.
                        XmlSerializer serializer = new XmlSerializer(typeof(ConfigCompositeField));
                        ConfigCompositeField item = serializer.Deserialize(reader) as ConfigCompositeField;
                        if (item != null)
                        {
                            this.Fields.Add(item);
                        }
                        reader.Read();
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Serializes an ConfigComposite object into XML.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("name", this.Name);
            writer.WriteElementString("description", this.Description);
            if (this.Fields != null)
            {
                // Each field is written as a field element, named by its XmlRoot, in list order.
                // Its content comes from ConfigCompositeField.WriteXml.
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigCompositeField));
                foreach (ConfigCompositeField item in this.Fields)
                {
                    serializer.Serialize(writer, item, XmlUtil.EmptySerializerNamespace);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// One member of a composite. Unlike the composite, it carries its name as a child element
    /// rather than an attribute.
    /// </summary>
    [XmlRoot(ElementName = "field")]
    public class ConfigCompositeField : IXmlSerializable
    {
        #region Public Properties

        public String Name { get; set; }
        public int MaxLength { get; set; }
        public bool IsRequired { get; set; }
        public bool IsLengthRestricted { get; set; }
        public FieldDataType DataType { get; set; }
        public String CompositeRef { get; set; }
        public String DateTimeRef { get; set; }

        #endregion

        #region IXmlSerializable Members


        /// <summary>
        /// Returns null.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;

        }

        /// <summary>
        /// Deserializes an ConfigCompositeField object from the provided reader.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            if (!reader.IsEmptyElement)
            {
                // skip root element
                reader.Read();
                // The loop reads child elements in any order until the first non-element node. An
                // element it does not recognize is skipped with its subtree.
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == "name")
                    {
                        this.Name = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "max_length")
                    {
                        MaxLength = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "is_required")
                    {
                        IsRequired = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "is_length_restricted")
                    {
                        IsLengthRestricted = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "data_type")
                    {
                        // The enum is written by member name through ToString. On reading, the
                        // text goes to EnumUtil.TryParse, with FieldDataType.String passed as the
                        // fallback value.
                        this.DataType = EnumUtil.TryParse<FieldDataType>(reader.ReadElementString(), FieldDataType.String);
                    }
                    else if (reader.LocalName == "composite_ref")
                    {
                        this.CompositeRef = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "datetime_ref")
                    {
                        this.DateTimeRef = reader.ReadElementString();
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Serializes an ConfigCompositeField object into XML.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("name", this.Name);
            writer.WriteElementString("max_length", this.MaxLength.ToString());
            writer.WriteElementString("is_required", WriterUtil.GetString(this.IsRequired));
            writer.WriteElementString("is_length_restricted", WriterUtil.GetString(this.IsLengthRestricted));
            writer.WriteElementString("data_type", this.DataType.ToString());
            // composite_ref and datetime_ref are written only when non-empty. When read back, such
            // a field leaves these properties null, so an empty string returns as null.
            if (!String.IsNullOrEmpty(this.CompositeRef))
            {
                writer.WriteElementString("composite_ref", this.CompositeRef);
            }
            if (!String.IsNullOrEmpty(this.DateTimeRef))
            {
                writer.WriteElementString("datetime_ref", this.DateTimeRef);
            }
        }
        #endregion
    }
}
