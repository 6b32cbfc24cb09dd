/*
 * Represents one Iguana segment definition with its ordered fields, converting it to and from an
 * HL7 BaseSegmentDefinition and to and from XML. The id passed to GetFromSegmentDefinition becomes
 * the segment's Id, which is the value message grammar nodes store in SegmentRef. Field repeat
 * limits use a different encoding from the message grammar: -1 means unbounded and 0 means a
 * single occurrence.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;

using Almevan.Connectors.HL7;
using Almevan.Shared.Util;
using Almevan.Connectors.Iguana.UI.Presentation.Util;


namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Model object that represents the XML segment file used by Iguana
    /// </summary>
    [XmlRoot(ElementName = "segment")]
    public class ConfigSegment : IXmlSerializable
    {
        /// <summary>
        /// Backing list for Fields; it is created on first access, so conversion and WriteXml can
        /// iterate it directly.
        /// </summary>
        private List<ConfigSegmentField> _fields;

        /// <summary>
        /// Gets or sets the segment ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name of a segment
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of a segment
        /// </summary>
        public string Description { get; set; }

         /// <summary>
        /// Gets or sets the Has Delimiters flag
        /// </summary>
        public bool HasDelimiters { get; set; }

        /// <summary>
        /// Gets or sets the Fields of a segment
        /// </summary>
        public List<ConfigSegmentField> Fields
        {
            get
            {
                if (this._fields == null)
                {
                    _fields = new List<ConfigSegmentField>();
                }

                return _fields;
            }
            set
            {
                _fields = value;
            }
        }

        /// <summary>
        /// Gets segment definition from segment model
        /// HL7 Specific!
        /// </summary>
        /// <returns>Segment definition</returns>
        public BaseSegmentDefinition GetSegmentDefinition()
        {
            // The segment name fills both Name and SegmentId, and Description becomes LongName.
            BaseSegmentDefinition segmentDef = new BaseSegmentDefinition();
            segmentDef.Name = this.Name;
            segmentDef.SegmentId = this.Name;
            segmentDef.LongName = this.Description;

            if (this.Fields.Count > 0)
            {
                // FieldReferences is assigned only when there is at least one field.
                segmentDef.FieldReferences = new List<BaseFieldLink>();

                foreach (ConfigSegmentField field in this.Fields)
                {
                    BaseFieldLink fieldRef = new BaseFieldLink();
                    fieldRef.Name = field.Name;
                    fieldRef.DataType = field.CompositeRef;
                    fieldRef.Length = field.Width;
                    // MaxRepeats -1 gives "*", 0 gives "1", and any other value its own digits, so
                    // 3 gives "3". GetFromSegmentDefinition maps the other way.
                    fieldRef.Max = (field.MaxRepeats == -1) ? "*" : (field.MaxRepeats == 0) ? "1" : field.MaxRepeats.ToString();
                    fieldRef.Usage = field.IsRequired ? BaseUsageType.R : BaseUsageType.O;
                    // Min is derived from usage: required gives "1", optional gives "0".
                    fieldRef.Min = (fieldRef.Usage == BaseUsageType.R) ? "1" : "0";

                    segmentDef.FieldReferences.Add(fieldRef);
                }
            }

            return segmentDef;
        }

        /// <summary>
        /// Gets a segment configuration via segment definition
        /// HL7 Specific!
        /// </summary>
        /// <param name="segmentDefinition">Segment definition</param>
        /// <returns>Segment configuration model</returns>
        public static ConfigSegment GetFromSegmentDefinition(BaseSegmentDefinition segmentDefinition, int id)
        {
            // For a null definition, an empty segment comes back with Id 0 and no fields; the id
            // argument is used only when a definition is given.
            ConfigSegment segment = new ConfigSegment();

            if (segmentDefinition != null)
            {
                segment.Id = id;
                segment.Name = segmentDefinition.Name;
                segment.Description = XmlUtil.SanitizeForUTF8(segmentDefinition.LongName);
                segment.HasDelimiters = true;

                if (segmentDefinition.FieldReferences != null)
                {
                    foreach (BaseFieldLink field in segmentDefinition.FieldReferences)
                    {
                        ConfigSegmentField fieldRef = new ConfigSegmentField();

                        fieldRef.Name = XmlUtil.SanitizeForUTF8(field.Name);
                        // "*" becomes -1 and "1" becomes 0; other text is parsed, so "4" gives 4.
                        fieldRef.MaxRepeats = (field.Max == "*") ? -1 : (field.Max == "1") ? 0 : FormatUtil.TryParseInt(field.Max);
                        // Only usage R counts as required; every other usage gives an optional
                        // field.
                        fieldRef.IsRequired = (field.Usage == BaseUsageType.R);
                        fieldRef.Width = field.Length;
                        // Equations start as empty strings rather than null, and
                        // ConfigSegmentField.WriteXml writes both as CDATA.
                        fieldRef.InEquation = string.Empty;
                        fieldRef.OutEquation = string.Empty;
                        fieldRef.CompositeRef = field.DataType;                        

                        segment.Fields.Add(fieldRef);
                    }
                }
            }

            return segment;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the id attribute, then name, description, the delimiter flag and any number of
        /// field elements in any order, appending fields in document order. The closing tag is left
        /// for the caller.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            this.Id = FormatUtil.TryParseInt(reader["id"]);

            if(!reader.IsEmptyElement)
            {
                // Read the virtual root
                reader.Read();

                while(reader.MoveToContent() == XmlNodeType.Element)
                {
                    if(reader.LocalName == "name")
                    {
                        this.Name = reader.ReadElementString();
                    }
                    else if(reader.LocalName == "description")
                    {
                        this.Description = reader.ReadElementString();
                    }
                    else if(reader.LocalName == "has_delimiters")
                    {
                        this.HasDelimiters = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if(reader.LocalName == "field")
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ConfigSegmentField));
                        ConfigSegmentField field = serializer.Deserialize(reader) as ConfigSegmentField;
                        if(field != null) 
                        {
                            this.Fields.Add(field);
                        }
                        // ConfigSegmentField.ReadXml stops on the field's closing tag, or on its
                        // start tag if the field is empty, so this Read steps past it.
                        reader.Read();
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // The id attribute must be written before any element; fields follow in list order.
            writer.WriteAttributeString("id", this.Id.ToString());
            writer.WriteElementString("name", this.Name);
            writer.WriteElementString("description", this.Description);
            writer.WriteElementString("has_delimiters", WriterUtil.GetString(this.HasDelimiters));

            XmlSerializer serializer = new XmlSerializer(typeof(ConfigSegmentField));
            
            foreach (ConfigSegmentField field in this.Fields)
            {
                serializer.Serialize(writer, field, XmlUtil.EmptySerializerNamespace);
            }    
        }

        #endregion
    }
}
