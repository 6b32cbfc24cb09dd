/*
 * Reads a gap-analysis filter settings document from an XmlReader into a new GapAnalysisFilters
 * object, choosing what to do by each element's local name. Scalar elements such as the sending
 * system type, the options and the column-sync flag are read as text and parsed. Container
 * elements go to one of three private helpers, which collect their child elements into sets or a
 * list. The main loop and the helpers share the reader's position, so each helper must leave the
 * reader on a node from which the loop's next step resumes correctly. Elements may appear in any
 * order, and a repeated element overwrites the earlier value.
 */
using System.Xml;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Implements IGapAnalysisFiltersReader; the class has no fields, so it keeps no state between
    /// calls and one instance can be reused.
    /// </summary>
    public class GapAnalysisFiltersReader_v3_0 : IGapAnalysisFiltersReader
    {
        #region Constants

        /// <summary>
        /// Element names compared against XmlReader.LocalName, so a namespace prefix on an element
        /// does not change which case it matches.
        /// </summary>
        private const string XML_ELEMENT_GAP_ANALYSIS_FILTERS = "GapAnalysisFilters";
        private const string XML_ELEMENT_MESSAGE_ATTRIBUTES = "MessageAttributes";
        private const string XML_ELEMENT_SYNC_COLUMNS_WITH_ATTRIBUTES = "SyncColumnsWithAttributes";
        private const string XML_ELEMENT_SEGMENTGROUPLINK_ATTRIBUTES = "SegmentGroupLinkAttributes";
        private const string XML_ELEMENT_SEGMENT_ATTRIBUTES = "SegmentAttributes";
        private const string XML_ELEMENT_SEGMENTLINK_ATTRIBUTES = "SegmentLinkAttributes";
        private const string XML_ELEMENT_DATATYPE_ATTRIBUTES = "DataTypeAttributes";
        private const string XML_ELEMENT_FIELDLINK_ATTRIBUTES = "FieldLinkAttributes";
        private const string XML_ELEMENT_TABLE_ATTRIBUTES = "TableAttributes";
        private const string XML_ELEMENT_TABLEENTRY_ATTRIBUTES = "TableEntryAttributes";
        private const string XML_ELEMENT_DIFFERENCE_ATTRIBUTE_TYPE = "DifferenceAttributeType";
        private const string XML_ELEMENT_TRIGGEREVENT_VISIBLE_COLUMNS = "TriggerEventVisibleColumns";
        private const string XML_ELEMENT_SEGMENT_VISIBLE_COLUMNS = "SegmentVisibleColumns";
        private const string XML_ELEMENT_FIELD_VISIBLE_COLUMNS = "FieldVisibleColumns";
        private const string XML_ELEMENT_TABLE_VISIBLE_COLUMNS = "TableVisibleColumns";
        private const string XML_ELEMENT_COLUMN = "Column";
        private const string XML_ELEMENT_GAP_ANALYSIS_OPTIONS = "GapAnalysisOptions";
        private const string XML_ELEMENT_SENDING_SYSTEM_TYPE = "SendingSystemType";
        private const string XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS = "TriggerEventDifferenceFilters";
        private const string XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS = "SegmentDifferenceFilters";
        private const string XML_ELEMENT_FIELD_DIFFERENCE_FILTERS = "FieldDifferenceFilters";
        private const string XML_ELEMENT_TABLE_DIFFERENCE_FILTERS = "TableDifferenceFilters";
        private const string XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY = "GapAnalysisDifferenceFilterEntry";

        #endregion

        #region Methods

        /// <summary>
        /// Builds a fresh object on each call; a property whose element never appears keeps the
        /// value it was given when the object was created.
        /// </summary>
        public GapAnalysisFilters ReadGapAnalysisFilters(XmlReader reader)
        {
            var gapAnalysisFilters = new GapAnalysisFilters();
            // Set after ReadElementContentAsString, which has already moved the reader past the
            // element's end tag onto the next node; calling Read again would skip that next
            // sibling, so the loop condition short-circuits the Read.
            var elementConsumed = false;
            // MoveToContent skips whitespace, comments and processing instructions; the loop ends
            // at the first content node that is not a start tag, such as the enclosing element's
            // closing tag or the end of input.
            while ((elementConsumed || reader.Read()) && reader.MoveToContent() == XmlNodeType.Element)
            {
                elementConsumed = false;
                switch (reader.LocalName)
                {
                    case XML_ELEMENT_SENDING_SYSTEM_TYPE:
                        gapAnalysisFilters.SendingSystemType = EnumUtil.TryParse(reader.ReadElementContentAsString(), default(ComparisonSendingSystemType));
                        elementConsumed = true;
                        break;
                    case XML_ELEMENT_SYNC_COLUMNS_WITH_ATTRIBUTES:
                        gapAnalysisFilters.SyncColumnsWithAttributes = FormatUtil.TryParseBool(reader.ReadElementContentAsString());
                        elementConsumed = true;
                        break;
                    case XML_ELEMENT_GAP_ANALYSIS_OPTIONS:
                        gapAnalysisFilters.GapAnalysisOptions = EnumUtil.TryParse(reader.ReadElementContentAsString(), default(GapAnalysisOptions));
                        elementConsumed = true;
                        break;
                    // The list helpers return with the reader on the container's end tag, or still
                    // on the container when it is an empty element, so elementConsumed stays false
                    // and the next Read steps past it.
                    case XML_ELEMENT_MESSAGE_ATTRIBUTES:
                        gapAnalysisFilters.MessageAttributes = ReadDifferenceAttributeTypeList(reader);
                        break;
                    case XML_ELEMENT_SEGMENTGROUPLINK_ATTRIBUTES:
                        gapAnalysisFilters.SegmentGroupLinkAttributes = ReadDifferenceAttributeTypeList(reader);
                        break;
                    case XML_ELEMENT_SEGMENT_ATTRIBUTES:
                        gapAnalysisFilters.SegmentAttributes = ReadDifferenceAttributeTypeList(reader);
                        break;
                    case XML_ELEMENT_SEGMENTLINK_ATTRIBUTES:
                        gapAnalysisFilters.SegmentLinkAttributes = ReadDifferenceAttributeTypeList(reader);
                        break;
                    case XML_ELEMENT_DATATYPE_ATTRIBUTES:
                        gapAnalysisFilters.DataTypeAttributes = ReadDifferenceAttributeTypeList(reader);
                        break;
                    case XML_ELEMENT_FIELDLINK_ATTRIBUTES:
                        gapAnalysisFilters.FieldLinkAttributes = ReadDifferenceAttributeTypeList(reader);
                        break;
                    case XML_ELEMENT_TABLE_ATTRIBUTES:
                        gapAnalysisFilters.TableAttributes = ReadDifferenceAttributeTypeList(reader);
                        break;
                    case XML_ELEMENT_TABLEENTRY_ATTRIBUTES:
                        gapAnalysisFilters.TableEntryAttributes = ReadDifferenceAttributeTypeList(reader);
                        break;
                    case XML_ELEMENT_TRIGGEREVENT_VISIBLE_COLUMNS:
                        gapAnalysisFilters.TriggerEventVisibleColumns = ReadVisibleColumns(reader);
                        break;
                    case XML_ELEMENT_SEGMENT_VISIBLE_COLUMNS:
                        gapAnalysisFilters.SegmentVisibleColumns = ReadVisibleColumns(reader);
                        break;
                    case XML_ELEMENT_FIELD_VISIBLE_COLUMNS:
                        gapAnalysisFilters.FieldVisibleColumns = ReadVisibleColumns(reader);
                        break;
                    case XML_ELEMENT_TABLE_VISIBLE_COLUMNS:
                        gapAnalysisFilters.TableVisibleColumns = ReadVisibleColumns(reader);
                        break;
                    case XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS:
                        gapAnalysisFilters.TriggerEventDifferenceFilters = ReadGapAnalysisDifferenceFilterList(reader);
                        break;
                    case XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS:
                        gapAnalysisFilters.SegmentDifferenceFilters = ReadGapAnalysisDifferenceFilterList(reader);
                        break;
                    case XML_ELEMENT_FIELD_DIFFERENCE_FILTERS:
                        gapAnalysisFilters.FieldDifferenceFilters = ReadGapAnalysisDifferenceFilterList(reader);
                        break;
                    case XML_ELEMENT_TABLE_DIFFERENCE_FILTERS:
                        gapAnalysisFilters.TableDifferenceFilters = ReadGapAnalysisDifferenceFilterList(reader);
                        break;
                    // The wrapper element carries no value of its own; breaking here lets the next
                    // Read move into its children.
                    case XML_ELEMENT_GAP_ANALYSIS_FILTERS:
                        break;
                }
            }

            return gapAnalysisFilters;
        }

        /// <summary>
        /// Collects DifferenceAttributeType children into a set, so repeats are merged according to
        /// DifferenceAttributeType's own equality.
        /// </summary>
        private static System.Collections.Generic.HashSet<DifferenceAttributeType> ReadDifferenceAttributeTypeList(XmlReader reader)
        {
            System.Collections.Generic.HashSet<DifferenceAttributeType> list = null;
            // An empty element such as <SegmentAttributes/> returns null, while a non-empty
            // container with no matching children returns an empty set. The caller stores the
            // result unchanged.
            if (!reader.IsEmptyElement)
            {
                list = new System.Collections.Generic.HashSet<DifferenceAttributeType>();
                // Moves from the container's start tag to its first child. The loop stops at the
                // first node that is not a DifferenceAttributeType element, normally the
                // container's end tag, which the caller then reads past.
                reader.Read();
                while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_DIFFERENCE_ATTRIBUTE_TYPE)
                {
                    // ReadElementContentAsString moves past the child's end tag, so each pass
                    // makes progress without a separate Read.
                    list.Add(DifferenceAttributeType.Read(reader.ReadElementContentAsString()));
                }
            }
            return list;
        }

        /// <summary>
        /// Collects the text of each Column child as a column name. The set uses the default string
        /// comparer, so matching is case-sensitive: "Name" and "Name" merge into one entry, but
        /// "name" and "Name" stay separate.
        /// </summary>
        private static System.Collections.Generic.HashSet<string> ReadVisibleColumns(XmlReader reader)
        {
            System.Collections.Generic.HashSet<string> list = null;
            if (!reader.IsEmptyElement)
            {
                list = new System.Collections.Generic.HashSet<string>();
                reader.Read();
                while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_COLUMN)
                {
                    list.Add(reader.ReadElementContentAsString());
                }
            }
            return list;
        }

        /// <summary>
        /// Unlike the two set readers, this one keeps entries in document order and keeps repeated
        /// entries.
        /// </summary>
        private static System.Collections.Generic.List<GapAnalysisDifferenceFilterEntry> ReadGapAnalysisDifferenceFilterList(XmlReader reader)
        {
            System.Collections.Generic.List<GapAnalysisDifferenceFilterEntry> list = null;
            if (!reader.IsEmptyElement)
            {
                list = new System.Collections.Generic.List<GapAnalysisDifferenceFilterEntry>();
                reader.Read();
                while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY)
                {
                    var entry = new GapAnalysisDifferenceFilterEntry();
                    // The loop depends on ReadXml moving the reader off this entry element; if it
                    // left the reader on the same start tag, the loop condition would match that
                    // element again.
                    entry.ReadXml(reader);
                    list.Add(entry);
                }
            }
            return list;
        }

        #endregion
    }
}
