/*
 * Models one segment of a conformance profile, holding its fields, and converts it in both
 * directions. GetSegmentDefinition turns a parsed segment into a BaseSegmentDefinition with one
 * link per field, and adds to the shared specification any field datatype it lacks, through
 * Field.GetFieldDefinition. GetFromSegmentDefinition builds a segment from a link and the
 * specification, and passes three caches, keyed by segment name and by field and component
 * datatype, down through Field and Component so repeated parts are built once. ReadXml and
 * WriteXml map attributes and child elements, with the caller writing the enclosing element.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Xml.Serialization;

using Almevan.Shared;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Rhapsody.Util;
using Almevan.Shared.Util;

namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{
    public class Segment : IXmlSerializable
    {
        /// <summary>
        /// Attribute and child element names; ReadXml matches them exactly, so they must agree with
        /// the files being read.
        /// </summary>
        public const string XML_ATTRIBUTE_NAME      = "Name";
        public const string XML_ATTRIBUTE_LONG_NAME = "LongName";
        public const string XML_ATTRIBUTE_USAGE     = "Usage";
        public const string XML_ATTRIBUTE_MIN       = "Min";
        public const string XML_ATTRIBUTE_MAX       = "Max";

        public const string XML_ELEMENT_DESCRIPTION = "Description";
        public const string XML_ELEMENT_REFERENCE   = "Reference";
        public const string XML_ELEMENT_FIELD       = "Field";

        #region Properties
        public string Name
        {
            get;
            set;
        }
        public string LongName
        {
            get;
            set;
        }

        public string Usage
        {
            get;
            set;
        }

        public string Min
        {
            get;
            set;
        }

        public string Max
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }
        public string Reference
        {
            get;
            set;
        }
        /// <summary>
        /// Stays null until Fields is read or assigned.
        /// </summary>
        private List<Field> _fields;

        /// <summary>
        /// Every read replaces a null list with a new empty one, so Fields never returns null.
        /// </summary>
        public List<Field> Fields
        {
            get
            {
                if (_fields == null)
                {
                    _fields = new List<Field>();
                }

                return _fields;
            }

            set
            {
                _fields = value;
            }
        }

        /// <summary>
        /// Looks at the backing field first, so the check does not allocate a list; true only when
        /// there is at least one field.
        /// </summary>
        public bool ContainsField
        {
            get
            {
                return _fields != null && Fields.Count > 0;
            }
        }



        #endregion

        #region Methods

        /// <summary>
        /// Convert this into a BaseSegmentDefinition.
        /// </summary>
        /// <param name="specificationDefinition"></param>
        /// <returns></returns>
        public BaseSegmentDefinition GetSegmentDefinition( BaseSpecificationDefinition specificationDefinition)
        {
            BaseSegmentDefinition segmentDefinition = new BaseSegmentDefinition();

            //Sets the values of the Segment
            segmentDefinition.Name          = this.Name;
            // The segment name also serves as SegmentId.
            segmentDefinition.SegmentId     = this.Name;
            segmentDefinition.LongName      = this.LongName;
            segmentDefinition.Description   = this.Description;
        
            //If the segment contains fields, then setting each values of the List<BaseFieldLink>
            if (this.ContainsField)
            {
                foreach (Field field in Fields)
                {
                    BaseFieldLink fieldLink = new BaseFieldLink();
                    
                    fieldLink.DataType  = field.Datatype;
                    fieldLink.Name      = field.Name;
                    fieldLink.Max       = field.Max;
                    fieldLink.Min       = field.Min;
                    fieldLink.Table     = field.Table;
                    fieldLink.Reference = field.Reference;

                    // A length that does not parse, or is empty, leaves the link's Length unset:
                    // "50" gives 50, "x" gives nothing.
                    int length = 0;
                    if(!string.IsNullOrEmpty(field.Length) && int.TryParse(field.Length, out length))
                    {
                        fieldLink.Length    = length;
                    }

                    // Holds the names of every BaseUsageType value; unlike Field and Component, a
                    // missing or unmatched usage here falls back to O rather than Required.
                    var usageValues         = from object p in CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BaseUsageType)).GetEnumerator()) select p.ToString();
                    fieldLink.Usage     = !string.IsNullOrEmpty(field.Usage) && usageValues.Contains(field.Usage) ? (BaseUsageType)Enum.Parse(typeof(BaseUsageType), field.Usage) : BaseUsageType.O;
                 

                    if (field.ImpNote != null)
                    {
                        fieldLink.ImpNote = new BaseImpNote(field.ImpNote.Value);
                    }

                    if (segmentDefinition.FieldReferences == null)
                    {
                        segmentDefinition.FieldReferences = new List<BaseFieldLink>();
                    }

                    segmentDefinition.FieldReferences.Add(fieldLink);

                    // This asks the specification whether the datatype is already defined, not the
                    // segment's own ContainsField property; only datatypes not yet defined are
                    // built, so each is built once.
                    if (!specificationDefinition.ContainsField(field.Datatype))
                    {
                        BaseFieldDefinition fieldDefinition = field.GetFieldDefinition(specificationDefinition);

                        if (fieldDefinition != null)
                        {
                            specificationDefinition.AddField(fieldDefinition);
                        }
                    }
                }
            }
            // The definition is returned without being added to the specification; the caller adds
            // it.
            return segmentDefinition;
        }

        /// <summary>
        /// Instantiate a new Segment from a BaseSegmentLink
        /// </summary>
        /// <param name="segmentLink"></param>
        /// <param name="specificationDefinition"></param>
        /// <returns></returns>
        public static Segment GetFromSegmentDefinition(BaseSegmentLink segmentLink, BaseSpecificationDefinition specificationDefinition
           , BaseSimpleSpecificationFilter simpleSpecificationFilter
           // Keep track of the element that are used multiple times. Each must be only loaded once
           , ref Dictionary<string, List<Field>> segmentChildren, ref Dictionary<string, List<Component>> fieldChildren, ref Dictionary<string, List<SubComponent>> componentChildren)
        {
            // A null link, a null specification or a segment name unknown to the specification
            // yields an empty Segment, never null.
            Segment segment = new Segment();

            if (segmentLink != null && specificationDefinition != null)
            {
                BaseSegmentDefinition segmentDefinition = specificationDefinition.GetSegment(segmentLink.Name);
                
                if (segmentDefinition != null)
                {
                    // Name and Description come from the specification's definition, while Usage,
                    // Min and Max come from the link; LongName is not set here.
                    segment.Name        = segmentDefinition.Name;
                    segment.Usage       = segmentLink.Usage.ToString();
                    segment.Max         = segmentLink.Max;
                    segment.Min         = segmentLink.Min;
                    segment.Description = XmlUtil.SanitizeForUTF8(segmentDefinition.Description);
                    
                    // Cached lists are keyed by the definition's name and shared by reference, so
                    // segments with the same name hold the same field objects. A definition
                    // without field references leaves Fields at its empty default.
                    if (segmentChildren != null && segmentChildren.ContainsKey(segmentDefinition.Name))
                        segment.Fields = segmentChildren[segmentDefinition.Name];
                    else if (segmentDefinition.FieldReferences != null)
                    {
                        List<Field> fields = new List<Field>();
                        foreach (BaseFieldLink fieldReference in segmentDefinition.FieldReferences)
                            fields.Add(Field.GetFromFieldDefinition(fieldReference, specificationDefinition
                                , simpleSpecificationFilter
                                , ref fieldChildren, ref componentChildren));

                        // Cached only after every field is built; a null cache skips storing.
                        if (segmentChildren != null)
                            segmentChildren.Add(segmentDefinition.Name, fields);
                        segment.Fields = fields;
                    }
                }
            }
            return segment;
        }

        #endregion

        #region "IXmlSerializable"

        /// <summary>
        /// No schema is offered; serialization relies on ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Move past container
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Remember if it was an empty element, as that would mean that it has no children.
                bool isEmpty = reader.IsEmptyElement;

                // Attributes must be read before ReadStartElement moves the reader past the start
                // tag; a missing attribute leaves its property null.
                this.Name      = reader[XML_ATTRIBUTE_NAME];
                this.LongName  = reader[XML_ATTRIBUTE_LONG_NAME];
                this.Usage     = reader[XML_ATTRIBUTE_USAGE];
                this.Min       = reader[XML_ATTRIBUTE_MIN];
                this.Max       = reader[XML_ATTRIBUTE_MAX];

                // Moves the reader ahead
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Reads child elements in any order while the next content node is an element;
                    // a repeated Description or Reference replaces the earlier value, and Field
                    // elements accumulate.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            this.Description = reader.ReadElementString();
                        }
                        else if(reader.LocalName == XML_ELEMENT_REFERENCE)
                        {
                            this.Reference = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_FIELD)
                        {
                            Field field = new Field();
                            field.ReadXml(reader);
                            this.Fields.Add(field);
                        }
                        else
                        {
                            // Unknown elements are skipped with their whole subtree, so parsing
                            // continues at the next sibling.
                            reader.Skip();
                        }
                    }

                    // This moves us off the element  once we are done with it.
                    reader.ReadEndElement();
                } 
            }
        }

        /// <summary>
        /// Writes attributes and children into an element the caller has already opened; names, the
        /// description and the reference are passed through GetSanitizedName.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, DefinitionUtil.GetSanitizedName(this.Name));
            // LongName, Description and Reference are optional and are written only when
            // non-empty.
            if (!string.IsNullOrEmpty(this.LongName))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_LONG_NAME, DefinitionUtil.GetSanitizedName(this.LongName));
            }
            // Usage, Min and Max are always written as stored.
            writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, this.Usage);
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN, this.Min);
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX, this.Max);
            if (!string.IsNullOrEmpty(this.Description))
            {
                writer.WriteElementString(XML_ELEMENT_DESCRIPTION, DefinitionUtil.GetSanitizedName(this.Description));
            }
            if(!string.IsNullOrEmpty(this.Reference))
            {
                writer.WriteElementString(XML_ELEMENT_REFERENCE, DefinitionUtil.GetSanitizedName(this.Reference));
            }
            // Fields are written last, each inside its own Field element.
            if (this.ContainsField)
            {
                foreach(Field field in this.Fields)
                {
                    writer.WriteStartElement(XML_ELEMENT_FIELD);
                    field.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }

        #endregion
    }
}
