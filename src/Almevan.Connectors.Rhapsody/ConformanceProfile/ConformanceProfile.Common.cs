/*
 * Converts between the in-memory specification model (the Base* link and definition types) and a
 * conformance-profile tree of segment groups, segments and subcomponents, and reads and writes
 * that tree through IXmlSerializable. In the model-to-profile direction,
 * SegmentGroupOrSegment.GetFromSegmentGroupOrSegment dispatches to
 * Segment.GetFromSegmentDefinition or SegGroup.GetFromSegmentGroupLink, and those two recurse
 * through each other. Three caller-owned dictionaries are threaded through every call so that a
 * segment's field list is built once and reused. In the reverse direction,
 * GetSegentGroupOrSegmentLink rebuilds the link tree and, as a side effect, adds any missing
 * segment and field definitions to the specification it is given. Each WriteXml writes only
 * attributes and children, so the caller must open and close the enclosing element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Rhapsody.Util;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Rhapsody.ConformanceProfile
{
    /// <summary>
    /// A named segment group whose ordered children are segments and nested groups; Min and Max are
    /// kept as strings exactly as read or copied, with no numeric check.
    /// </summary>
    public class SegGroup : IXmlSerializable
    {
        /// <summary>
        /// Attribute names shared by ReadXml and WriteXml; changing one breaks round-tripping of
        /// existing documents.
        /// </summary>
        public const String XML_ATTRIBUTE_NAME = "Name";
        public const String XML_ATTRIBUTE_LONG_NAME = "LongName";
        public const String XML_ATTRIBUTE_USAGE = "Usage";
        public const String XML_ATTRIBUTE_MIN = "Min";
        public const String XML_ATTRIBUTE_MAX = "Max";
       
        /// <summary>
        /// The only child element names ReadXml turns into children; any other element is skipped.
        /// </summary>
        public const String XML_ELEMENT_SEGMENT = "Segment";
        public const String XML_ELEMENT_SEG_GROUP = "SegGroup";




        public String Name { get; set; }
        public String LongName { get; set; }
        public String Usage { get; set; }
        public String Min { get; set; }
        public String Max { get; set; }

        /// <summary>
        /// Backing list for the children; the getter creates it on first access, so
        /// SegmentGroupOrSegments never returns null.
        /// </summary>
        private List<SegmentGroupOrSegment> _segmentGroupOrSegments;
        public List<SegmentGroupOrSegment> SegmentGroupOrSegments
        {
            get
            {
                if (_segmentGroupOrSegments == null)
                {
                    _segmentGroupOrSegments = new List<SegmentGroupOrSegment>();
                }
                return _segmentGroupOrSegments;
            }
            set
            {
                _segmentGroupOrSegments = value;
            }
        }

        /// <summary>
        /// Checks the backing field first so that reading this flag does not allocate an empty
        /// list.
        /// </summary>
        public bool ContainsSegmentGroupOrSegment
        {
            get
            {
                return _segmentGroupOrSegments != null && SegmentGroupOrSegments.Count > 0;
            }
        }


        /// <summary>
        /// Returns an empty SegGroup with all properties null, never null, when the link or the
        /// specification is missing; the cache dictionaries are passed on to every child conversion
        /// so shared segments reuse their field lists.
        /// </summary>
        public static SegGroup GetFromSegmentGroupLink(BaseSegmentGroupLink segmentGroupLink, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter, ref Dictionary<String, List<Field>> segmentChildren, ref Dictionary<String, List<Component>> fieldChildren, ref Dictionary<String, List<SubComponent>> componentChildren)
        {
            var result = new SegGroup();
            if (segmentGroupLink != null && specificationDefinition != null)
            {
                result.Name = segmentGroupLink.Name;
                // LongName takes the link's Name as well, so both attributes carry the same value
                // when written.
                result.LongName = segmentGroupLink.Name;
                // Stored as the enum member name; GetSegentGroupOrSegmentLink parses it back, and
                // any unrecognised text becomes O there.
                result.Usage = segmentGroupLink.Usage.ToString();
                result.Max= segmentGroupLink.Max;
                result.Min= segmentGroupLink.Min;

                if (segmentGroupLink.ContainsSegmentGroupOrSegmentReferences)
                {
                    foreach (var item in segmentGroupLink.SegmentGroupOrSegmentReferences)
                    {
                        // Children are converted recursively and appended in the link's order,
                        // which is the order WriteXml later emits them.
                        SegmentGroupOrSegment sog = SegmentGroupOrSegment.GetFromSegmentGroupOrSegment(item, specificationDefinition, simpleSpecificationFilter, ref segmentChildren, ref fieldChildren, ref componentChildren);
                        if (result.SegmentGroupOrSegments == null)
                        {
                            result.SegmentGroupOrSegments = new List<SegmentGroupOrSegment>();
                        }
                        result.SegmentGroupOrSegments.Add(sog);

                    }
                }

            }
            return result;
        }



        /// <summary>
        /// Returning null is the usual IXmlSerializable convention when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader on the group's start element and leaves it just past the matching end
        /// tag, so a parent's read loop can continue with the next sibling.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement because an empty element like <SegGroup/> has
                // no end tag, and calling ReadEndElement for it would consume the parent's closing
                // tag.
                bool isEmpty = reader.IsEmptyElement;

                // Attributes must be read while the reader is still on the start tag; after
                // ReadStartElement they are no longer reachable.
                Name = reader[XML_ATTRIBUTE_NAME];
                LongName = reader[XML_ATTRIBUTE_LONG_NAME];
                Usage = reader[XML_ATTRIBUTE_USAGE];
                Min = reader[XML_ATTRIBUTE_MIN];
                Max = reader[XML_ATTRIBUTE_MAX];
               
               
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // The loop ends when MoveToContent reaches the group's end tag; each branch
                    // consumes its whole child element so the reader always advances.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SEGMENT)
                        {
                            var sc = new Segment();
                            sc.ReadXml(reader);
                            SegmentGroupOrSegments.Add(new SegmentGroupOrSegment { Segment = sc });
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEG_GROUP)
                        {
                            var sgc = new SegGroup();
                            sgc.ReadXml(reader);
                            SegmentGroupOrSegments.Add(new SegmentGroupOrSegment { SegGroup = sgc });
                        }
                        else
                        {
                            // Skipping the entire unknown subtree keeps the loop from revisiting
                            // the same element forever.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Spaces become underscores before sanitising, so a name such as "Patient Visit" is passed
        /// on as "Patient_Visit"; a null or empty Name or LongName is written as an empty
        /// attribute, while Usage, Min and Max are written as stored.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {

            var name= String.IsNullOrEmpty(Name)?String.Empty: DefinitionUtil.GetSanitizedName(Name.Replace(" ","_"));
            var longName = String.IsNullOrEmpty(LongName)?String.Empty: DefinitionUtil.GetSanitizedName(LongName.Replace(" ", "_"));

            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, name);
            writer.WriteAttributeString(XML_ATTRIBUTE_LONG_NAME, longName);
            writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage);
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN, Min);
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX, Max);
         
        
            if (ContainsSegmentGroupOrSegment)
            {
                foreach (var sogn in SegmentGroupOrSegments)
                {
                    // An entry holding neither a segment nor a group writes nothing; if both are
                    // set, only the segment is written.
                    if (sogn.ContainsSegmentGroupOrSegment)
                    {
                        if (sogn.ContainsSegment)
                        {
                            writer.WriteStartElement(XML_ELEMENT_SEGMENT);
                            sogn.Segment.WriteXml(writer);
                        }
                        else if (sogn.ContainsSegGroup)
                        {
                            writer.WriteStartElement(XML_ELEMENT_SEG_GROUP);
                            sogn.SegGroup.WriteXml(writer);
                        }
                        // Closes whichever element was opened above; it sits inside the
                        // ContainsSegmentGroupOrSegment check, so every start element gets exactly
                        // one end.
                        writer.WriteEndElement();

                    }
                }
            }
        }
    }
    #region Segment
    /// <summary>
    /// A segment in the profile with its cardinality, optional description and reference, and an
    /// ordered list of fields.
    /// </summary>
    public class Segment : IXmlSerializable
    {
        public const String XML_ATTRIBUTE_NAME = "Name";
        public const String XML_ATTRIBUTE_LONG_NAME = "LongName";
        public const String XML_ATTRIBUTE_USAGE = "Usage";
        public const String XML_ATTRIBUTE_MIN = "Min";
        public const String XML_ATTRIBUTE_MAX = "Max";
        

   
        /// <summary>
        /// Child element names read into Description, Reference and Fields; other children are
        /// skipped.
        /// </summary>
        public const String XML_ELEMENT_DESCRIPTION = "Description";
        public const String XML_ELEMENT_REFERENCE = "Reference";
        public const String XML_ELEMENT_FIELD = "Field";


        public String Name { get; set; }
        public String LongName { get; set; }
        public String Usage { get; set; }
        public String Min { get; set; }
        public String Max { get; set; }
        public String Description { get; set; }
        public String Reference { get; set; }


        /// <summary>
        /// Created on first access through Fields; ContainsField reads this field directly to avoid
        /// creating an empty list.
        /// </summary>
        private List<Field> _fields;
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

        public bool ContainsField
        {
            get
            {
                return _fields != null && Fields.Count > 0;
            }
        }

        /// <summary>
        /// Builds a segment definition whose SegmentId and Name are both this segment's Name. Each
        /// field becomes a field link, and any field datatype not yet known to the specification is
        /// added to it, so calling this changes the passed specification.
        /// </summary>
        public BaseSegmentDefinition GetSegmentDefinition(BaseSpecificationDefinition specificationDefinition)
        {
            var result = new BaseSegmentDefinition();
            result.Name = Name;
            result.SegmentId = Name;
            result.LongName = LongName;
            result.Description = Description;


            if (ContainsField)
            {


                foreach (var f in Fields)
                {

                    var fl = new BaseFieldLink();
                    fl.DataType = f.Datatype;
                    fl.Name = f.Name;

                    fl.Max = f.Max;
                    fl.Min = f.Min;
                    fl.Table = f.Table;
                    fl.Reference = f.Reference;

                    int length;
                    // Length is copied only when it parses as an integer; "250" becomes 250, while
                    // "" or "n/a" leaves the link's Length at its default.
                    if (!string.IsNullOrEmpty(f.Length) && Int32.TryParse(f.Length, out length))
                    {
                        fl.Length = length;
                    }

                  

                    // The enum member names are rebuilt for each field; Usage must match one
                    // exactly under the default string comparison, so "r" or "Req" falls back to
                    // O. The membership test also keeps Enum.Parse from throwing on unknown text.
                    var usageTypes = CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BaseUsageType)).GetEnumerator()).Select(p => p.ToString());

                    fl.Usage = !string.IsNullOrEmpty(f.Usage) && usageTypes.Contains(f.Usage) ? (BaseUsageType)Enum.Parse(typeof(BaseUsageType), f.Usage) : BaseUsageType.O;

                    if (f.ImpNote != null)
                    {
                        // The note's text is copied into a new BaseImpNote rather than sharing the
                        // profile object.
                        fl.ImpNote = new BaseImpNote(f.ImpNote.Value);
                    }
                    // FieldReferences is created only when the first field is added, so a segment
                    // without fields leaves it as the new definition's default.
                    if (result.FieldReferences == null)
                    {
                        result.FieldReferences = new List<BaseFieldLink>();
                    }

                    result.FieldReferences.Add(fl);


                    //datatypes

                    if (!specificationDefinition.ContainsField(f.Datatype))
                    {
                        BaseFieldDefinition bf = f.GetFieldDefinition(specificationDefinition);
                        if (bf != null)
                        {
                            specificationDefinition.AddField(bf);

                        }

                    }
                }

            }
            return result;

        }


        /// <summary>
        /// Looks up the segment definition by the link's name; if no definition exists, the result
        /// stays empty apart from defaults. Cardinality and usage come from the link, while the
        /// name and description come from the definition. LongName is not set here, so WriteXml
        /// omits that attribute.
        /// </summary>
        public static Segment GetFromSegmentDefinition(BaseSegmentLink segmentLink, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter,
        ref Dictionary<String, List<Field>> segmentChildren, ref Dictionary<String, List<Component>> fieldChildren, ref Dictionary<String, List<SubComponent>> componentChildren)
        {
            var result = new Segment();
            if (segmentLink != null && specificationDefinition != null)
            {
                BaseSegmentDefinition segment = specificationDefinition.GetSegment(segmentLink.Name);
                if (segment != null)
                {
                    result.Name = segment.Name;


                    result.Usage = segmentLink.Usage.ToString();
                    result.Max = segmentLink.Max;
                    result.Min = segmentLink.Min;
                    // Description is cleaned for UTF-8 before storage because it is later written
                    // into XML.
                    result.Description = XmlUtil.SanitizeForUTF8(segment.Description); 
                      


                    // A cache hit assigns the same List instance to every segment with this name,
                    // so changing one segment's Fields changes all of them.
                    if (segmentChildren != null && segmentChildren.ContainsKey(segment.Name))
                    {
                        result.Fields = segmentChildren[segment.Name];
                    }
                    else
                    {
                        if (segment.FieldReferences != null)
                        {
                            var fields = new List<Field>();
                            // A new name set is created for each segment and shared by all of its
                            // fields, so field names are tracked per segment rather than across
                            // the specification.
                            var usedFieldNames = new HashSet<String>();
                            foreach (var f in segment.FieldReferences)
                            {
                                fields.Add(Field.GetFromFieldDefinition(f, specificationDefinition, simpleSpecificationFilter, ref fieldChildren, ref componentChildren, ref usedFieldNames));

                            }
                            // The built list is cached under the segment name; a segment whose
                            // definition has no field references is never cached and keeps an
                            // empty Fields list.
                            segmentChildren.Add(segment.Name, fields);
                            result.Fields = fields;

                        }

                    }

                }
            }
            return result;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Same read pattern as SegGroup.ReadXml: attributes first, then children until the end
        /// tag. Fields are appended to the existing list, so reading twice into one instance
        /// accumulates fields.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                Name = reader[XML_ATTRIBUTE_NAME];
                LongName = reader[XML_ATTRIBUTE_LONG_NAME];
                Usage = reader[XML_ATTRIBUTE_USAGE];
                Min = reader[XML_ATTRIBUTE_MIN];
                Max = reader[XML_ATTRIBUTE_MAX];
       

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            Description = reader.ReadElementString();

                        }
                        else if (reader.LocalName == XML_ELEMENT_REFERENCE)
                        {
                            Reference = reader.ReadElementString();

                        }
                        else if (reader.LocalName == XML_ELEMENT_FIELD)
                        {
                            var f = new Field();
                            f.ReadXml(reader);
                            Fields.Add(f);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Name is always written, while LongName, Description and Reference are written only when
        /// non-empty; Usage, Min and Max are written as stored.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
           

            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, DefinitionUtil.GetSanitizedName(Name));
            if (!String.IsNullOrEmpty(LongName))
            {
               

                writer.WriteAttributeString(XML_ATTRIBUTE_LONG_NAME, DefinitionUtil.GetSanitizedName(LongName));
            }
            writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage);
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN, Min);
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX, Max);
            

            // Description is written as a child element after all attributes, because an XmlWriter
            // cannot add attributes once element content has started.
            if (!String.IsNullOrEmpty(Description))
            {
             

                writer.WriteElementString(XML_ELEMENT_DESCRIPTION, DefinitionUtil.GetSanitizedName(Description));
            }
            if (!String.IsNullOrEmpty(Reference))
            {
             

                writer.WriteElementString(XML_ELEMENT_REFERENCE, DefinitionUtil.GetSanitizedName(Reference));
            }

            // Each field is wrapped in its own Field element here, since Field.WriteXml writes
            // only the content.
            if (ContainsField)
            {
                foreach (var f in Fields)
                {
                    writer.WriteStartElement(XML_ELEMENT_FIELD);
                    f.WriteXml(writer);
                    writer.WriteEndElement();
                }

            }
        }
    }
    #endregion

    /// <summary>
    /// Holds one child of a segment group: a Segment or a nested SegGroup. When both are set, the
    /// segment takes precedence everywhere in this code, and when neither is set the entry is
    /// ignored on write.
    /// </summary>
    public class SegmentGroupOrSegment
    {
        public Segment Segment { get; set; }
        public SegGroup SegGroup { get; set; }


        public bool ContainsSegment
        {
            get
            {
                return this.Segment != null;
            }
        }
        public bool ContainsSegGroup
        {
            get
            {
                return this.SegGroup != null;
            }
        }

        public bool ContainsSegmentGroupOrSegment
        {
            get
            {
                return ContainsSegment || ContainsSegGroup;
            }
        }
        /// <summary>
        /// Converts this entry back into a link. A segment yields a SegmentReference and registers
        /// its definition, including field datatypes, if the specification lacks it. A group yields
        /// a SegmentGroupReference and recurses over its children. The returned object is never
        /// null, but it holds neither reference when the entry is empty.
        /// </summary>
        public BaseSegmentGroupOrSegmentLink GetSegentGroupOrSegmentLink(BaseSpecificationDefinition specificationDefinition)
        {
            var result = new BaseSegmentGroupOrSegmentLink();
            if (this.Segment != null)
            {
                var sl = new BaseSegmentLink();
                sl.Name = this.Segment.Name;
                sl.Max = this.Segment.Max;
                sl.Min = this.Segment.Min;

                var usageTypes = CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BaseUsageType)).GetEnumerator()).Select(p => p.ToString());

                // Same usage fallback as in GetSegmentDefinition: text that is empty or not an
                // exact BaseUsageType member name becomes O.
                sl.Usage = !String.IsNullOrEmpty(Segment.Usage) && usageTypes.Contains(Segment.Usage) ? (BaseUsageType)Enum.Parse(typeof(BaseUsageType), Segment.Usage) : BaseUsageType.O;
                result.SegmentReference = sl;

                // Checked by name, so the first segment seen with a given name defines it; later
                // segments with that name do not update the stored definition.
                if (!specificationDefinition.ContainsSegment(Segment.Name))
                {
                    var bsd = this.Segment.GetSegmentDefinition(specificationDefinition);
                    if (bsd != null)
                    {
                        specificationDefinition.AddSegment(bsd);
                    }

                }
            }
            else if (this.SegGroup != null)
            {
                var sgl = new BaseSegmentGroupLink();

                sgl.Name = this.SegGroup.Name;
                sgl.Max = this.SegGroup.Max;
                sgl.Min = this.SegGroup.Min;

                var usageTypes = CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BaseUsageType)).GetEnumerator()).Select(p => p.ToString());
                sgl.Usage = !String.IsNullOrEmpty(SegGroup.Usage) && usageTypes.Contains(SegGroup.Usage) ? (BaseUsageType)Enum.Parse(typeof(BaseUsageType), SegGroup.Usage) : BaseUsageType.O;



                result.SegmentGroupReference = sgl;

                // The child reference list is created only when the group has children, so a
                // childless group leaves SegmentGroupOrSegmentReferences unset.
                if (this.SegGroup.SegmentGroupOrSegments != null && this.SegGroup.SegmentGroupOrSegments.Count > 0)
                {
                    sgl.SegmentGroupOrSegmentReferences = new List<BaseSegmentGroupOrSegmentLink>();

                    foreach (var item in SegGroup.SegmentGroupOrSegments)
                    {
                        BaseSegmentGroupOrSegmentLink bsgsl = item.GetSegentGroupOrSegmentLink(specificationDefinition);
                        if (bsgsl != null)
                        {
                            sgl.SegmentGroupOrSegmentReferences.Add(bsgsl);
                        }


                    }

                }
            }
            return result;
        }


        /// <summary>
        /// A segment reference is preferred over a group reference. If the pair, the specification,
        /// or both references are missing, an entry with neither child is returned, and WriteXml
        /// later drops it.
        /// </summary>
        public static SegmentGroupOrSegment GetFromSegmentGroupOrSegment(BaseSegmentGroupOrSegmentLink pair, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter,
    ref Dictionary<String, List<Field>> segmentChildren, ref Dictionary<String, List<Component>> fieldChildren, ref Dictionary<String, List<SubComponent>> componentChildren)
        {
            var result = new SegmentGroupOrSegment();
            if (pair != null && specificationDefinition != null)
            {
                if (pair.SegmentReference != null)
                {
                    result.Segment = Segment.GetFromSegmentDefinition(pair.SegmentReference, specificationDefinition, simpleSpecificationFilter, ref segmentChildren, ref fieldChildren, ref componentChildren);

                }
                else if (pair.SegmentGroupReference != null)
                {
                    result.SegGroup = SegGroup.GetFromSegmentGroupLink(pair.SegmentGroupReference, specificationDefinition, simpleSpecificationFilter, ref segmentChildren, ref fieldChildren, ref componentChildren);
                }

            }
            return result;
        }

    }

    #region Subcomponent
    /// <summary>
    /// A subcomponent of a field or component, carrying name, usage, datatype, length and an
    /// optional table, reference, value list and implementation note.
    /// </summary>
    public class SubComponent : IXmlSerializable
    {
        public const String XML_ATTRIBUTE_NAME = "Name";

        public const String XML_ATTRIBUTE_USAGE = "Usage";
        public const String XML_ATTRIBUTE_DATA_TYPE = "Datatype";

        public const String XML_ATTRIBUTE_LENGTH = "Length";
        public const String XML_ATTRIBUTE_TABLE = "Table";
        
        public const String XML_ELEMENT_REFERENCE = "Reference";
        public const String XML_ELEMENT_DATA_VALUES = "DataValues";
        public const String XML_ELEMENT_IMP_NOTE = "ImpNote";

        public SubComponent()
        {
        }

        /// <summary>
        /// Stores the given strings unchanged; no sanitising or validation happens here.
        /// </summary>
        public SubComponent(String name, String datatype, String usage, String length, String table)
        {
            Name = name;
            Datatype = datatype;
            Usage = usage;
            Length = length;
            Table = table;
        }
        public String Name { get; set;}

        public String Usage { get; set; }
        public String Datatype { get; set; }

        public String Length { get; set; }
        public String Table { get; set; }
        public String Reference { get; set; }
        public DataValues DataValues { get; set; }
        public ImpNote ImpNote { get; set; }

        /// <summary>
        /// Produces a definition keyed only by datatype, with an empty Name, and derives the basic
        /// type from the datatype through DefinitionUtil.
        /// </summary>
        public BaseFieldDefinition GetFieldDefinition(BaseSpecificationDefinition specificationDefinition)
        {
            return new BaseFieldDefinition { DataType = Datatype, Name = String.Empty, BasicType = DefinitionUtil.GetBasicType(Datatype) };
        }

        /// <summary>
        /// The caller's set makes names unique among siblings: the first "ID" keeps its name, the
        /// second becomes "ID_1", and the third tries "ID_1", finds it taken and becomes "ID_2". A
        /// null link returns an empty SubComponent and leaves the set unchanged.
        /// </summary>
        public static SubComponent GetFromFieldDefinition(BaseFieldLink subComponentLink, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter, ref HashSet<String> usedSubComponentNames)
        {
            var result = new SubComponent();
            if (subComponentLink != null)
            {

                var subComponentName = subComponentLink.Name;
                var i = 1;
                while (usedSubComponentNames.Contains(subComponentName))
                {
                  
                    subComponentName = String.Format("{0}_{1}", subComponentLink.Name, i++);
                }
                // The set records the name before UTF-8 sanitising, so uniqueness is checked on
                // the raw names.
                usedSubComponentNames.Add(subComponentName);
                result.Name = XmlUtil.SanitizeForUTF8(subComponentName);
                result.Datatype = subComponentLink.DataType;
                result.Usage = subComponentLink.Usage.ToString();
                // Usage and Length are converted to text here; WriteXml emits them without further
                // sanitising.
                result.Length = subComponentLink.Length.ToString();

                if (!String.IsNullOrEmpty(subComponentLink.Table))
                {
                    // With no filter every table is kept; with a filter only selected tables are
                    // kept, and a dropped table means WriteXml writes no Table attribute.
                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(subComponentLink.Table))
                    {
                        result.Table = subComponentLink.Table;
                    }
                }
                if (subComponentLink.ImpNote != null)
                {
                    result.ImpNote = new ImpNote(XmlUtil.SanitizeForUTF8(subComponentLink.ImpNote.Value));
                }

                // When the datatype is not one DefinitionUtil accepts directly, it is treated as
                // the name of a field definition, and that definition's basic type is mapped back
                // to a datatype. If the lookup fails, the original datatype is kept.
                if (!DefinitionUtil.IsPossibleDataType(result.Datatype))
                {
                    var componentLink = specificationDefinition.GetField(subComponentLink.DataType);
                    if (componentLink != null)
                    {
                        result.Datatype = DefinitionUtil.GetDataType(componentLink.BasicType);
                    }
                }



            }
            return result;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
        /// <summary>
        /// Same read pattern as the other ReadXml methods; DataValues and ImpNote are replaced by a
        /// fresh instance whenever their element appears.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                Name = reader[XML_ATTRIBUTE_NAME];
              
                Usage = reader[XML_ATTRIBUTE_USAGE];
                Datatype = reader[XML_ATTRIBUTE_DATA_TYPE];
                Length = reader[XML_ATTRIBUTE_LENGTH];
                Table = reader[XML_ATTRIBUTE_TABLE];

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_REFERENCE)
                        {
                            Reference = reader.ReadElementString();

                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_VALUES)
                        {
                            DataValues = new DataValues();
                            DataValues.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_IMP_NOTE)
                        {
                            ImpNote = new ImpNote();
                            ImpNote.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Name and Datatype are sanitised, and Table and Reference are sanitised and written only
        /// when non-empty. DataValues and ImpNote get their own wrapper elements here because their
        /// WriteXml methods write content only.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
           
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, DefinitionUtil.GetSanitizedName(Name));
            writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage);
            writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DefinitionUtil.GetSanitizedName(Datatype));
            writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Length);
            if (!String.IsNullOrEmpty(Table))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_TABLE, DefinitionUtil.GetSanitizedName(Table));

            }

            if (!String.IsNullOrEmpty(Reference))
            {
                writer.WriteElementString(XML_ELEMENT_REFERENCE, DefinitionUtil.GetSanitizedName(Reference));
            }

            if (DataValues != null)
            {
                writer.WriteStartElement(XML_ELEMENT_DATA_VALUES);
                DataValues.WriteXml(writer);
                writer.WriteEndElement();

            }
            if (ImpNote != null)
            {
                writer.WriteStartElement(XML_ELEMENT_IMP_NOTE);
                ImpNote.WriteXml(writer);
                writer.WriteEndElement();

            }


        }


       
    }
    #endregion
}
