/*
 * Maps an HL7 v2.x static message profile between its XML form and the BaseMessageDefinition
 * model. ReadXml and WriteXml handle the XML side: the message attributes, an optional MetaData
 * and ImpNote, one leading Segment, and then an ordered list of further segments and segment
 * groups. GetMessageDefinition walks that tree into a BaseMessageDefinition and registers any
 * missing segment definitions on the given specification. GetFromMessageDefinition builds the
 * reverse, passing three shared lookup dictionaries through every nested segment and group
 * conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Rhapsody.Util;
using Almevan.Shared.Util;

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{
    public class HL7v2xStaticDef : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_MSG_TYPE      = "MsgType";
        public const string XML_ATTRIBUTE_EVENT_TYPE    = "EventType";
        public const string XML_ATTRIBUTE_MSG_STRUCT_ID = "MsgStructID";
        public const string XML_ATTRIBUTE_EVENT_DESC    = "EventDesc";
        public const string XML_ATTRIBUTE_ROLE          = "Role";

        public const string XML_ELEMENT_META_DATA = "MetaData";
        public const string XML_ELEMENT_IMP_NOTE  = "ImpNote";
        public const string XML_ELEMENT_SEGMENT   = "Segment";
        public const string XML_ELEMENT_SEG_GROUP = "SegGroup";

        #region Properties

        public string MsgType
        {
            get;
            set;
        }

        public string EventType
        {
            get;
            set;
        }

        public string MsgStructID
        {
            get;
            set;
        }

        public string EventDesc
        {
            get;
            set;
        }
        public string Role
        {
            get;
            set;
        }
        public MetaData MetaData
        {
            get;
            set;
        }

        public ImpNote ImpNote
        {
            get;
            set;
        }

        /// <summary>
        /// Only the first Segment child that ReadXml meets lands here. Every later Segment sibling
        /// is appended to SegmentGroupOrSegments, and WriteXml writes this one before the list.
        /// </summary>
        public Segment Segment
        {
            get;
            set;
        }
        /// <summary>
        /// Stays null until the getter is first read, which lets ContainsSegmentGroupOrSegment tell
        /// an untouched list from one that exists.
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
        /// Checks the backing field first so that asking does not allocate an empty list through
        /// the lazy getter. It is true only when at least one entry exists.
        /// </summary>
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
        /// Converts this into a BaseMessageDefinition
        /// </summary>
        /// <param name="specificationDefinition"></param>
        /// <returns></returns>
        public BaseMessageDefinition GetMessageDefinition(BaseSpecificationDefinition specificationDefinition)
        {
            // Role and MetaData are not carried into the result. Besides building the result, the
            // method may add segment definitions to specificationDefinition, so the caller's
            // specification grows as a side effect.
            BaseMessageDefinition messageDefinition = new BaseMessageDefinition();

            messageDefinition.MsgType     = this.MsgType;
            messageDefinition.EventType   = this.EventType;
            messageDefinition.MsgStructID = this.MsgStructID;
            messageDefinition.EventDesc   = this.EventDesc;

            if (this.ImpNote != null)
            {
                messageDefinition.ImpNote = new BaseImpNote(this.ImpNote.Value);
            }

            if (this.Segment != null)
            {
                BaseSegmentLink segmentLink = new BaseSegmentLink();

                segmentLink.Name = this.Segment.Name;
                segmentLink.Max  = this.Segment.Max;
                segmentLink.Min  = this.Segment.Min;

                // Collects the name of every BaseUsageType member as a string, so Segment.Usage is
                // validated before it is parsed.
                var usageValues = from object p in CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BaseUsageType)).GetEnumerator()) select p.ToString();
                // The name check is an exact, case-sensitive match. An empty, unknown or
                // differently cased value falls back to BaseUsageType.O. A numeric string such as
                // "1", which Enum.Parse alone would accept, is also rejected because it matches no
                // member name.
                segmentLink.Usage = !string.IsNullOrEmpty(this.Segment.Usage) && usageValues.Contains(this.Segment.Usage) ? (BaseUsageType)Enum.Parse(typeof(BaseUsageType), this.Segment.Usage) : BaseUsageType.O;

                messageDefinition.SegmentReference = segmentLink;

                // A segment definition is built and added only when the specification has none
                // under this name yet, so a segment referenced from several places is registered
                // once. A null result from GetSegmentDefinition adds nothing.
                if (!specificationDefinition.ContainsSegment(this.Segment.Name))
                {
                    BaseSegmentDefinition segmentDefinition = this.Segment.GetSegmentDefinition(specificationDefinition);

                    if (segmentDefinition != null)
                    {
                        specificationDefinition.AddSegment(segmentDefinition);
                    }
                }
            }

            // Each entry converts itself, recursing for groups, and may register more segments on
            // the specification. Entries that yield a null link are dropped, so the output can be
            // shorter than the input. With no entries, SegmentGroupOrSegmentReferences is left
            // unassigned.
            if (this.SegmentGroupOrSegments != null && this.SegmentGroupOrSegments.Count > 0)
            {
                messageDefinition.SegmentGroupOrSegmentReferences = new List<BaseSegmentGroupOrSegmentLink>();

                foreach (SegmentGroupOrSegment segmentGroupOrSegment in this.SegmentGroupOrSegments)
                {
                    BaseSegmentGroupOrSegmentLink segmentGroupOrSegmentReference = segmentGroupOrSegment.GetSegentGroupOrSegmentLink(specificationDefinition);

                    if (segmentGroupOrSegmentReference != null)
                    {
                        messageDefinition.SegmentGroupOrSegmentReferences.Add(segmentGroupOrSegmentReference);
                    }
                }
            }

            return messageDefinition;
        }

        /// <summary>
        /// Initialize an instance of HL7v2xStaticDef from a BaseMessageDefinition.
        /// </summary>
        /// <param name="messageDefinition"></param>
        /// <param name="specificationDefinition"></param>
        /// <returns></returns>
        public static HL7v2xStaticDef GetFromMessageDefinition(BaseMessageDefinition           messageDefinition, BaseSpecificationDefinition          specificationDefinition, BaseSimpleSpecificationFilter   simpleSpecificationFilter)
        {
            // When either definition is null, an instance with every property unset is returned
            // instead of throwing.
            HL7v2xStaticDef hl7v2xDef = new HL7v2xStaticDef();

            if (messageDefinition != null && specificationDefinition != null)
            {
                hl7v2xDef.MsgType     = messageDefinition.MsgType;
                hl7v2xDef.EventType   = messageDefinition.EventType;
                hl7v2xDef.MsgStructID = messageDefinition.MsgStructID;
                hl7v2xDef.EventDesc   = messageDefinition.EventDesc;

                if (messageDefinition.ImpNote != null)
                {
                    hl7v2xDef.ImpNote = new ImpNote(messageDefinition.ImpNote.Value);
                }

                // Keep track of the element that are used multiple times. Each must be only loaded once
                Dictionary<string, List<Field>> segmentChildren = new Dictionary<string, List<Field>>();
                Dictionary<string, List<Component>> fieldChildren = new Dictionary<string, List<Component>>();
                Dictionary<string, List<SubComponent>> componentChildren = new Dictionary<string, List<SubComponent>>();

                // The three dictionaries are created once per message and passed by ref into the
                // top-level segment and into every group or segment conversion. Entries recorded
                // while converting one part are therefore visible to all later parts.
                if (messageDefinition.SegmentReference != null)
                {
                    hl7v2xDef.Segment = Segment.GetFromSegmentDefinition(messageDefinition.SegmentReference, specificationDefinition, simpleSpecificationFilter, 
                        ref segmentChildren, ref fieldChildren, ref componentChildren);
                }

                if (messageDefinition.SegmentGroupOrSegmentReferences != null)
                    foreach (BaseSegmentGroupOrSegmentLink segmentGroupOrSegmentReference in messageDefinition.SegmentGroupOrSegmentReferences)
                    {
                        SegmentGroupOrSegment segmentGroupOrSegment = SegmentGroupOrSegment.GetFromSegmentGroupOrSegment(segmentGroupOrSegmentReference, 
                            specificationDefinition, simpleSpecificationFilter, 
                            ref segmentChildren, ref fieldChildren, ref componentChildren);
                        
                        if (hl7v2xDef.SegmentGroupOrSegments == null)
                        {
                            hl7v2xDef.SegmentGroupOrSegments = new List<SegmentGroupOrSegment>();
                        }

                        hl7v2xDef.SegmentGroupOrSegments.Add(segmentGroupOrSegment);
                    }
            }

            return hl7v2xDef;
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

                // Read information from the attributes
                this.MsgType      = reader[XML_ATTRIBUTE_MSG_TYPE];
                this.EventType    = reader[XML_ATTRIBUTE_EVENT_TYPE];
                this.MsgStructID  = reader[XML_ATTRIBUTE_MSG_STRUCT_ID];
                this.EventDesc    = reader[XML_ATTRIBUTE_EVENT_DESC];
                // The XmlReader indexer returns null for an absent attribute, so Role stays null
                // when omitted. WriteXml mirrors this by writing Role only when it is non-empty.
                this.Role    = reader[XML_ATTRIBUTE_ROLE];

                // Moves the reader ahead
                reader.ReadStartElement();

                // An empty element has no end tag, so ReadEndElement must be skipped. That is why
                // isEmpty had to be captured before ReadStartElement moved the reader on.
                if (!isEmpty)
                {
                    // Each child's ReadXml consumes its whole element, and unknown elements are
                    // discarded by Skip, so every pass advances. The loop stops at the parent's
                    // end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_META_DATA)
                        {
                            this.MetaData = new MetaData();
                            this.MetaData.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_IMP_NOTE)
                        {
                            this.ImpNote = new ImpNote();
                            this.ImpNote.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT)
                        {
                            Segment segment = new Segment();
                            segment.ReadXml(reader);

                            // For example, children Segment A, Segment B and SegGroup G yield
                            // Segment = A and a list holding B then G, in document order.
                            if (this.Segment == null)
                                this.Segment = segment;
                            else
                                this.SegmentGroupOrSegments.Add(new SegmentGroupOrSegment { Segment = segment });
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEG_GROUP)
                        {
                            SegGroup segGoup = new SegGroup();
                            segGoup.ReadXml(reader);
                            this.SegmentGroupOrSegments.Add(new SegmentGroupOrSegment { SegGroup = segGoup });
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
            // Only attributes and child elements are written here, and the caller supplies the
            // enclosing tags. The attributes must come first, because XmlWriter cannot add
            // attributes once a child element has started.
            writer.WriteAttributeString(HL7v2xStaticDef.XML_ATTRIBUTE_MSG_TYPE, DefinitionUtil.GetSanitizedName(this.MsgType));
            writer.WriteAttributeString(HL7v2xStaticDef.XML_ATTRIBUTE_EVENT_TYPE, DefinitionUtil.GetSanitizedName(this.EventType));
            writer.WriteAttributeString(HL7v2xStaticDef.XML_ATTRIBUTE_MSG_STRUCT_ID, DefinitionUtil.GetSanitizedName(this.MsgStructID));
            writer.WriteAttributeString(HL7v2xStaticDef.XML_ATTRIBUTE_EVENT_DESC, DefinitionUtil.GetSanitizedName(this.EventDesc));
            // Role is the only attribute left out, and only when it is null or empty. The other
            // four are always written after passing through DefinitionUtil.GetSanitizedName.
            if (!string.IsNullOrEmpty(this.Role))
            {
                writer.WriteAttributeString(HL7v2xStaticDef.XML_ATTRIBUTE_ROLE, DefinitionUtil.GetSanitizedName(this.Role));
            }

            if (this.MetaData != null)
            {
                writer.WriteStartElement(HL7v2xStaticDef.XML_ELEMENT_META_DATA);
                this.MetaData.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (this.ImpNote != null)
            {
                writer.WriteStartElement(HL7v2xStaticDef.XML_ELEMENT_IMP_NOTE);
                this.ImpNote.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (this.Segment != null)
            {
                writer.WriteStartElement(HL7v2xStaticDef.XML_ELEMENT_SEGMENT);
                this.Segment.WriteXml(writer);
                writer.WriteEndElement();
            }

            // The list entries follow the leading Segment. If Segment is null and the first entry
            // is a segment, reading the output back promotes that entry into Segment.
            if (this.ContainsSegmentGroupOrSegment)
            {
                foreach (SegmentGroupOrSegment segmentGroupOrSegment in this.SegmentGroupOrSegments)
                {
                    // An entry is written only when it holds a segment or a group, and a segment
                    // is checked first. The start tag opened in the chosen branch is closed by the
                    // shared WriteEndElement.
                    if(segmentGroupOrSegment.ContainsSegmentGroupOrSegment)
                    {
                        if(segmentGroupOrSegment.ContainsSegment)
                        {
                            writer.WriteStartElement(XML_ELEMENT_SEGMENT);
                            segmentGroupOrSegment.Segment.WriteXml(writer);
                        }
                        else if(segmentGroupOrSegment.ContainsSegGroup)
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
