/*
 * Represents the static definition of an HL7 v2 message: message type, event type, structure id,
 * description and role. It also holds an optional leading segment and an ordered list of further
 * segments and segment groups. GetMessageDefinition converts it into a BaseMessageDefinition and
 * registers segment definitions in the specification. GetFromMessageDefinition goes the other way,
 * passing three caches for field, component and subcomponent lists by ref into every segment it
 * converts. ReadXml puts the first Segment element into Segment and every later Segment or
 * SegGroup into SegmentGroupOrSegments, and WriteXml writes Segment first, then the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Almevan.Connectors.HL7;
using Almevan.Connectors.Rhapsody.Util;
using Almevan.Shared.Util;

using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Almevan.Connectors.Rhapsody.ConformanceProfile
{
   public class HL7v2xStaticDef : IXmlSerializable
   {
      #region Constants
      public const string XML_ATTRIBUTE_MSG_TYPE = "MsgType";
      public const string XML_ATTRIBUTE_EVENT_TYPE = "EventType";
      public const string XML_ATTRIBUTE_MSG_STRUCT_ID = "MsgStructID";
      public const string XML_ATTRIBUTE_EVENT_DESC = "EventDesc";
      public const string XML_ATTRIBUTE_ROLE = "Role";
      public const string XML_ELEMENT_META_DATA = "MetaData";
      public const string XML_ELEMENT_IMP_NOTE = "ImpNote";
      public const string XML_ELEMENT_SEGMENT = "Segment";
      public const string XML_ELEMENT_SEG_GROUP = "SegGroup";
      #endregion

      #region Public Properties
      public string MsgType { get; set; }
      public string EventType { get; set; }
      public string MsgStructID { get; set; }
      public string EventDesc { get; set; }
      public string Role { get; set; }
      public MetaData MetaData { get; set; }
      public ImpNote ImpNote { get; set; }
      public Segment Segment { get; set; }

      /// <summary>
      /// Stays null until the getter is read or a list is assigned, so
      /// ContainsSegmentGroupOrSegment can test for entries without allocating.
      /// </summary>
      List<SegmentGroupOrSegment> _segmentGroupOrSegments;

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
         set { _segmentGroupOrSegments = value; }
      }

      /// <summary>
      /// Reads the backing field first, so checking for entries never creates an empty list.
      /// </summary>
      public bool ContainsSegmentGroupOrSegment
      {
         get { return _segmentGroupOrSegments != null && SegmentGroupOrSegments.Count > 0; }
      }

      #endregion

      /// <summary>
      /// Copies the message attributes and the ImpNote text into a new BaseMessageDefinition. Role
      /// and MetaData are not carried over. specificationDefinition must be non-null whenever
      /// Segment is set, because it is checked and extended there. List entries whose conversion
      /// returns null are dropped.
      /// </summary>
      public BaseMessageDefinition GetMessageDefinition(BaseSpecificationDefinition specificationDefinition)
      {
         BaseMessageDefinition messageDefinition = new BaseMessageDefinition();

         messageDefinition.MsgType = MsgType;
         messageDefinition.EventType = EventType;
         messageDefinition.MsgStructID = MsgStructID;
         messageDefinition.Description = EventDesc;

         if (ImpNote != null)
         {
            messageDefinition.ImpNote = new BaseImpNote(ImpNote.Value);
         }

         if (Segment != null)
         {
            BaseSegmentLink s = new BaseSegmentLink();
            s.Name = Segment.Name;
            s.Max = Segment.Max;
            s.Min = Segment.Min;

            // Usage is parsed only when it exactly names a BaseUsageType member. An empty or
            // misspelled usage gives O instead of an exception from Enum.Parse.
            IEnumerable<string> baseUsageTypeValues = CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BaseUsageType)).GetEnumerator()).Select(p => p.ToString());
            s.Usage = !string.IsNullOrEmpty(Segment.Usage) && baseUsageTypeValues.Contains(Segment.Usage) ? (BaseUsageType)Enum.Parse(typeof(BaseUsageType), Segment.Usage) : BaseUsageType.O;

            messageDefinition.SegmentReference = s;

            // A segment definition is built and added only when the specification has none under
            // that name, so each name is registered once.
            if (!specificationDefinition.ContainsSegment(Segment.Name))
            {
               BaseSegmentDefinition segmentDefinition = Segment.GetSegmentDefinition(specificationDefinition);
               if (segmentDefinition != null)
               {
                  specificationDefinition.AddSegment(segmentDefinition);
               }
            }
         }

         // The list getter never returns null, so this only tests for entries. With none,
         // SegmentGroupOrSegmentReferences stays unset instead of empty.
         if (SegmentGroupOrSegments != null && SegmentGroupOrSegments.Count > 0)
         {
            messageDefinition.SegmentGroupOrSegmentReferences = new List<BaseSegmentGroupOrSegmentLink>();

            foreach (SegmentGroupOrSegment segmentGroupOrSegmentLink in SegmentGroupOrSegments)
            {
               BaseSegmentGroupOrSegmentLink b = segmentGroupOrSegmentLink.GetSegentGroupOrSegmentLink(specificationDefinition);

               if (b != null)
               {
                  messageDefinition.SegmentGroupOrSegmentReferences.Add(b);
               }
            }
         }

         return messageDefinition;
      }

      /// <summary>
      /// Returns an empty static definition when either argument is null. Role and MetaData are
      /// never filled from the message definition.
      /// </summary>
      public static HL7v2xStaticDef GetFromMessageDefinition(BaseMessageDefinition messageDefinition, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
      {
         HL7v2xStaticDef hl7v2xStaticDef = new HL7v2xStaticDef();

         if (messageDefinition != null && specificationDefinition != null)
         {
            hl7v2xStaticDef.MsgType = messageDefinition.MsgType;
            hl7v2xStaticDef.EventType = messageDefinition.EventType;
            hl7v2xStaticDef.MsgStructID = messageDefinition.MsgStructID;
            hl7v2xStaticDef.EventDesc = messageDefinition.Description;

            if (messageDefinition.ImpNote != null)
            {
               hl7v2xStaticDef.ImpNote = new ImpNote(messageDefinition.ImpNote.Value);
            }

            // One set of caches per message, passed by ref to every segment and group conversion
            // below. Child lists cached while converting one segment are reused by later ones in
            // the same message instead of being rebuilt.
            Dictionary<string, List<Field>> fieldChildren = new Dictionary<string, List<Field>>();
            Dictionary<string, List<Component>> componentChildren = new Dictionary<string, List<Component>>();
            Dictionary<string, List<SubComponent>> subComponentChildren = new Dictionary<string, List<SubComponent>>();

            if (messageDefinition.SegmentReference != null)
            {
               hl7v2xStaticDef.Segment = Segment.GetFromSegmentDefinition(messageDefinition.SegmentReference, specificationDefinition, simpleSpecificationFilter, ref fieldChildren, ref componentChildren, ref subComponentChildren);
            }

            if (messageDefinition.SegmentGroupOrSegmentReferences != null)
            {
               foreach (BaseSegmentGroupOrSegmentLink baseSegmentGroupOrSegmentLink in messageDefinition.SegmentGroupOrSegmentReferences)
               {
                  SegmentGroupOrSegment segmentGroupOrSegment = SegmentGroupOrSegment.GetFromSegmentGroupOrSegment(baseSegmentGroupOrSegmentLink, specificationDefinition, simpleSpecificationFilter, ref fieldChildren, ref componentChildren, ref subComponentChildren);

                  if (hl7v2xStaticDef.SegmentGroupOrSegments == null)
                  {
                     hl7v2xStaticDef.SegmentGroupOrSegments = new List<SegmentGroupOrSegment>();
                  }

                  // Entries are added in the same order as the message definition's references,
                  // and each reference produces one entry.
                  hl7v2xStaticDef.SegmentGroupOrSegments.Add(segmentGroupOrSegment);
               }
            }
         }

         return hl7v2xStaticDef;
      }

      #region IXmlSerializable Members

      public System.Xml.Schema.XmlSchema GetSchema()
      {
         return null;
      }

      /// <summary>
      /// The first Segment element, wherever it appears, becomes Segment. Each later Segment and
      /// every SegGroup is wrapped in a SegmentGroupOrSegment and appended in document order. The
      /// rest follows the shared pattern: attributes and the empty-element flag are read before
      /// ReadStartElement, and unknown children are skipped.
      /// </summary>
      public void ReadXml(System.Xml.XmlReader reader)
      {
         if (reader.MoveToContent() == XmlNodeType.Element)
         {
            bool isEmptyElement = reader.IsEmptyElement;

            MsgType = reader[XML_ATTRIBUTE_MSG_TYPE];
            EventType = reader[XML_ATTRIBUTE_EVENT_TYPE];
            MsgStructID = reader[XML_ATTRIBUTE_MSG_STRUCT_ID];
            EventDesc = reader[XML_ATTRIBUTE_EVENT_DESC];
            Role = reader[XML_ATTRIBUTE_ROLE];

            reader.ReadStartElement();

            if (!isEmptyElement)
            {
               while (reader.MoveToContent() == XmlNodeType.Element)
               {
                  if (reader.LocalName == XML_ELEMENT_META_DATA)
                  {
                     MetaData = new MetaData();
                     MetaData.ReadXml(reader);
                  }
                  else if (reader.LocalName == XML_ELEMENT_IMP_NOTE)
                  {
                     ImpNote = new ImpNote();
                     ImpNote.ReadXml(reader);
                  }
                  else if (reader.LocalName == XML_ELEMENT_SEGMENT)
                  {
                     Segment segment = new Segment();
                     segment.ReadXml(reader);

                     // For example, the children Segment A, SegGroup G, Segment B give Segment = A
                     // and the list [G, B].
                     if (Segment == null)
                     {
                        Segment = segment;
                     }
                     else
                     {
                        SegmentGroupOrSegments.Add(new SegmentGroupOrSegment { Segment = segment });
                     }
                  }
                  else if (reader.LocalName == XML_ELEMENT_SEG_GROUP)
                  {
                     SegGroup segGroup = new SegGroup();
                     segGroup.ReadXml(reader);

                     SegmentGroupOrSegments.Add(new SegmentGroupOrSegment { SegGroup = segGroup });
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
      /// MsgType, EventType, MsgStructID and EventDesc always go through GetSanitizedName. Role is
      /// written only when non-empty. The single Segment is written before any list entry, and the
      /// caller opens and closes the element itself.
      /// </summary>
      public void WriteXml(System.Xml.XmlWriter writer)
      {
         writer.WriteAttributeString(XML_ATTRIBUTE_MSG_TYPE, DefinitionUtil.GetSanitizedName(MsgType));
         writer.WriteAttributeString(XML_ATTRIBUTE_EVENT_TYPE, DefinitionUtil.GetSanitizedName(EventType));
         writer.WriteAttributeString(XML_ATTRIBUTE_MSG_STRUCT_ID, DefinitionUtil.GetSanitizedName(MsgStructID));
         writer.WriteAttributeString(XML_ATTRIBUTE_EVENT_DESC, DefinitionUtil.GetSanitizedName(EventDesc));

         if (!string.IsNullOrEmpty(Role))
         {
            writer.WriteAttributeString(XML_ATTRIBUTE_ROLE, DefinitionUtil.GetSanitizedName(Role));
         }

         if (MetaData != null)
         {
            writer.WriteStartElement(XML_ELEMENT_META_DATA);
            MetaData.WriteXml(writer);
            writer.WriteEndElement();
         }

         if (ImpNote != null)
         {
            writer.WriteStartElement(XML_ELEMENT_IMP_NOTE);
            ImpNote.WriteXml(writer);
            writer.WriteEndElement();
         }

         if (Segment != null)
         {
            writer.WriteStartElement(XML_ELEMENT_SEGMENT);
            Segment.WriteXml(writer);
            writer.WriteEndElement();
         }

         if (ContainsSegmentGroupOrSegment)
         {
            foreach (SegmentGroupOrSegment segmentGroupOrSegment in SegmentGroupOrSegments)
            {
               // Entries for which ContainsSegmentGroupOrSegment is false are left out. If both a
               // segment and a group are set, the segment is written. The WriteEndElement below
               // closes whichever start element a branch opened.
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
