/*
 * Represents one segment group of an HL7 v2.x static profile and converts it to and from XML.
 * GetFromSegmentGroupLink fills a group from a BaseSegmentGroupLink, recursing through
 * SegmentGroupOrSegment for each child reference while sharing the caller's three lookup
 * dictionaries. ReadXml and WriteXml mirror each other: five attributes on the element, then an
 * ordered list of Segment and nested SegGroup children. The child list is created lazily on first
 * read of its property.
 */
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Xml.Serialization;

using Almevan.Connectors.HL7;
using Almevan.Connectors.Rhapsody.Util;

namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{    
    public class SegGroup : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME      = "Name";
        public const string XML_ATTRIBUTE_LONG_NAME = "LongName";
        public const string XML_ATTRIBUTE_USAGE     = "Usage";
        public const string XML_ATTRIBUTE_MIN       = "Min";
        public const string XML_ATTRIBUTE_MAX       = "Max"; 

        public const string XML_ELEMENT_SEGMENT    = "Segment";
        public const string XML_ELEMENT_SEG_GROUP  = "SegGroup";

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
        /// <summary>
        /// Usage, Min and Max are kept as raw strings. GetFromSegmentGroupLink fills Usage with the
        /// enum member's name.
        /// </summary>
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

        /// <summary>
        /// Null until first read through the property, so ContainsSegmentGroupOrSegment can answer
        /// without allocating.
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

        public bool ContainsSegmentGroupOrSegment
        {
            get
            {
                return _segmentGroupOrSegments != null && SegmentGroupOrSegments.Count > 0;
            }
        }

        #endregion

        #region Methods
       
        /// <summary>
        /// Returns a group with every property unset when the link or the specification is null.
        /// Children keep the order of the link's references, and each may recurse into nested
        /// groups. The ref dictionaries accumulate entries across the whole tree, including sibling
        /// and parent conversions.
        /// </summary>
        public static SegGroup GetFromSegmentGroupLink(BaseSegmentGroupLink segmentGroupLink, BaseSpecificationDefinition specificationDefinition
            , BaseSimpleSpecificationFilter simpleSpecificationFilter
            // Keep track of the element that are used multiple times. Each must be only loaded once
            , ref Dictionary<string, List<Field>> segmentChildren, ref Dictionary<string, List<Component>> fieldChildren, ref Dictionary<string, List<SubComponent>> componentChildren)
        {
            SegGroup segGroup = new SegGroup();

            if(segmentGroupLink != null && specificationDefinition != null)
            {
                segGroup.Name = segmentGroupLink.Name;
                segGroup.LongName = segmentGroupLink.Description;
                // The enum becomes its member name; for example, BaseUsageType.O becomes "O". That
                // is the form ReadXml reads back and WriteXml writes unchanged.
                segGroup.Usage = segmentGroupLink.Usage.ToString();
                segGroup.Max   = segmentGroupLink.Max;
                segGroup.Min   = segmentGroupLink.Min;
               

                // With no child references the list stays unallocated.
                // ContainsSegmentGroupOrSegment then stays false and WriteXml emits no child
                // elements.
                if (segmentGroupLink.ContainsSegmentGroupOrSegmentReferences)
                {
                        foreach (BaseSegmentGroupOrSegmentLink segmentGroupOrSegmentReference in segmentGroupLink.SegmentGroupOrSegmentReferences)
                        {
                            SegmentGroupOrSegment segmentGroupOrSegment = SegmentGroupOrSegment.GetFromSegmentGroupOrSegment(segmentGroupOrSegmentReference
                                                                                                    , specificationDefinition, simpleSpecificationFilter
                                                                                                    , ref segmentChildren, ref fieldChildren, ref componentChildren);
                        
                            if (segGroup.SegmentGroupOrSegments == null)
                            {
                                segGroup.SegmentGroupOrSegments = new List<SegmentGroupOrSegment>();
                            }

                            segGroup.SegmentGroupOrSegments.Add(segmentGroupOrSegment);
                        }
                }
            }

            return segGroup;
        }

        #endregion

        #region "IXmlSerializable"

        public XmlSchema GetSchema()
        {
            // Returning null is the IXmlSerializable convention when no schema is supplied.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Move past container
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Remember if it was an empty element, as that would mean that it has no children.
                bool isEmpty = reader.IsEmptyElement;

                // Attributes are read before ReadStartElement moves past the start tag. An absent
                // attribute gives null.
                this.Name      = reader[XML_ATTRIBUTE_NAME];
                this.LongName  = reader[XML_ATTRIBUTE_LONG_NAME];
                this.Usage     = reader[XML_ATTRIBUTE_USAGE];
                this.Min       = reader[XML_ATTRIBUTE_MIN];
                this.Max       = reader[XML_ATTRIBUTE_MAX];

                // Moves the reader ahead
                reader.ReadStartElement();

                // An empty element has no end tag, so ReadEndElement is called only for a
                // non-empty one.
                if (!isEmpty)
                {
                    // Every Segment child goes into the list; none is held apart as in
                    // HL7v2xStaticDef. Nested SegGroup children recurse through this same method.
                    // Unknown elements are skipped whole, so the loop always reaches the end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == SegGroup.XML_ELEMENT_SEGMENT)
                        {
                            Segment segment = new Segment();
                            segment.ReadXml(reader);
                            this.SegmentGroupOrSegments.Add(new SegmentGroupOrSegment { Segment = segment});
                        }
                        else if (reader.LocalName == SegGroup.XML_ELEMENT_SEG_GROUP)
                        {
                            SegGroup segGroup = new SegGroup();
                            segGroup.ReadXml(reader);
                            this.SegmentGroupOrSegments.Add(new SegmentGroupOrSegment { SegGroup = segGroup });
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // This moves us off the element  once we are done with it.
                    reader.ReadEndElement();
                } 
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // The caller writes the enclosing tags. Name and LongName pass through
            // GetSanitizedName, while Usage, Min and Max are written as stored. All attributes
            // precede any child element.
            writer.WriteAttributeString(SegGroup.XML_ATTRIBUTE_NAME, DefinitionUtil.GetSanitizedName(this.Name));
            writer.WriteAttributeString(SegGroup.XML_ATTRIBUTE_LONG_NAME, DefinitionUtil.GetSanitizedName(this.LongName));
            writer.WriteAttributeString(SegGroup.XML_ATTRIBUTE_USAGE, this.Usage);
            writer.WriteAttributeString(SegGroup.XML_ATTRIBUTE_MIN, this.Min);
            writer.WriteAttributeString(SegGroup.XML_ATTRIBUTE_MAX, this.Max);

            if (this.ContainsSegmentGroupOrSegment)
            {
                foreach (SegmentGroupOrSegment segmentGroupOrSegment in this.SegmentGroupOrSegments)
                {
                    // Entries holding neither a segment nor a group are left out. WriteEndElement
                    // closes whichever start tag the chosen branch opened.
                    if (segmentGroupOrSegment.ContainsSegmentGroupOrSegment)
                    {
                        if (segmentGroupOrSegment.ContainsSegment)
                        {
                            writer.WriteStartElement(XML_ELEMENT_SEGMENT);
                            segmentGroupOrSegment.Segment.WriteXml(writer);
                        }
                        else if (segmentGroupOrSegment.ContainsSegGroup)
                        {
                            writer.WriteStartElement(XML_ELEMENT_SEG_GROUP);
                            segmentGroupOrSegment.SegGroup.WriteXml(writer);
                        }
                        writer.WriteEndElement();
                    }
                }
            }
        }

        #endregion
    }
}
