/*
 * Holds the settings that drive a gap analysis between a reference and a compared profile: the
 * sending-system mode, option flags, per-element sets of difference attributes, the columns shown
 * in each result grid, and ordered lists of difference filter entries. Static factories build
 * preset instances, with CreateInstanceForType choosing among four flow presets and separate
 * factories for version-history comparison and legacy filters. Through IXmlSerializable, WriteXml
 * emits a Version attribute, three scalar elements, and then each collection that has members as
 * its own named element. ReadXml hands parsing to a reader helper and copies the parsed object
 * into this instance, building fresh collections. Null and empty collections are both left out of
 * the written XML.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Contains a set of search/filter criterias for gap analyses.
    /// </summary>
    public class GapAnalysisFilters : IXmlSerializable
    {
        /// <summary>
        /// Written as the Version attribute on every WriteXml call. No property of this class holds
        /// a version read back from XML.
        /// </summary>
        public const string VERSION = "3.0";
        /// <summary>
        /// Settable only inside this class. The legacy factory sets it, and CopyProperties copies
        /// it from the object that ReadXml parses, so no caller outside can set it directly.
        /// </summary>
        public bool IsLegacyGapAnalysisDifferenceFilters { get; private set; } // The legacy difference filter grids can't be modified, so do not serialize here

        #region XML Elements
        /// <summary>
        /// These names make up the element vocabulary that WriteXml emits. Renaming one changes the
        /// written format, and any code reading that XML must match the new name.
        /// </summary>
        private const string XML_ELEMENT_GAP_ANALYSIS_FILTERS = "GapAnalysisFilters";
        private const string XML_ELEMENT_GAP_ANALYSIS_OPTIONS = "GapAnalysisOptions";
        private const string XML_ELEMENT_SENDING_SYSTEM_TYPE = "SendingSystemType";
        private const string XML_ELEMENT_SYNC_COLUMNS_WITH_ATTRIBUTES = "SyncColumnsWithAttributes";
        /// <summary>
        /// Each of the eight attribute-set element names wraps one DifferenceAttributeType child
        /// per set member, written by WriteDifferenceAttributeTypeList.
        /// </summary>
        private const string XML_ELEMENT_MESSAGE_ATTRIBUTES = "MessageAttributes";
        private const string XML_ELEMENT_SEGMENTGROUPLINK_ATTRIBUTES = "SegmentGroupLinkAttributes";
        private const string XML_ELEMENT_SEGMENT_ATTRIBUTES = "SegmentAttributes";
        private const string XML_ELEMENT_SEGMENTLINK_ATTRIBUTES = "SegmentLinkAttributes";
        private const string XML_ELEMENT_DATATYPE_ATTRIBUTES = "DataTypeAttributes";
        private const string XML_ELEMENT_FIELDLINK_ATTRIBUTES = "FieldLinkAttributes";
        private const string XML_ELEMENT_TABLE_ATTRIBUTES = "TableAttributes";
        private const string XML_ELEMENT_TABLEENTRY_ATTRIBUTES = "TableEntryAttributes";
        /// <summary>
        /// Repeated once per member inside each attribute-set element. For example, the LeftToRight
        /// preset's MessageAttributes becomes a MessageAttributes element with three of these
        /// children.
        /// </summary>
        private const string XML_ELEMENT_DIFFERENCE_ATTRIBUTE_TYPE = "DifferenceAttributeType";
        /// <summary>
        /// The four visible-column element names each wrap the column strings of one grid's set.
        /// </summary>
        private const string XML_ELEMENT_TRIGGEREVENT_VISIBLE_COLUMNS = "TriggerEventVisibleColumns";
        private const string XML_ELEMENT_SEGMENT_VISIBLE_COLUMNS = "SegmentVisibleColumns";
        private const string XML_ELEMENT_FIELD_VISIBLE_COLUMNS = "FieldVisibleColumns";
        private const string XML_ELEMENT_TABLE_VISIBLE_COLUMNS = "TableVisibleColumns";
        /// <summary>
        /// Child element name passed with each visible-column set to XmlUtil.WriteStringEnumerable.
        /// </summary>
        private const string XML_ELEMENT_COLUMN = "Column";
        /// <summary>
        /// The four difference-filter element names each wrap the entries of one list. A wrapper is
        /// written only when its list is non-null and has at least one entry.
        /// </summary>
        private const string XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS = "TriggerEventDifferenceFilters";
        private const string XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS = "SegmentDifferenceFilters";
        private const string XML_ELEMENT_FIELD_DIFFERENCE_FILTERS = "FieldDifferenceFilters";
        private const string XML_ELEMENT_TABLE_DIFFERENCE_FILTERS = "TableDifferenceFilters";
        /// <summary>
        /// Child element name passed with each filter list to
        /// XmlUtil.WriteXmlSerializableEnumerable.
        /// </summary>
        private const string XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY = "GapAnalysisDifferenceFilterEntry";

        /// <summary>
        /// Xml file version
        /// </summary>
        public const string XML_ATTRIBUTE_VERSION = "Version";
        #endregion

        #region Properties
        /// <summary>
        /// Combined option flags. The presets join values with the | operator, e.g.
        /// IgnoreInvalidTriggerEvents | CompareNote for all four flow presets. WriteXml writes the
        /// value as its ToString() text.
        /// </summary>
        public GapAnalysisOptions GapAnalysisOptions { get; set; }
        /// <summary>
        /// Determine how the reference and compared messages will be considered (fixed references, two way comparison, no flow comparison)
        /// </summary>
        public ComparisonSendingSystemType SendingSystemType { get; set; }


        /// <summary>
        /// Gap analysis attributes used to sync with coloumns (read-only in other cases)
        /// </summary>

        // Sync with columns control
        public bool SyncColumnsWithAttributes { get; set; }


        // Message
        public HashSet<DifferenceAttributeType> MessageAttributes { get; set; }

        // Segment group link
        public HashSet<DifferenceAttributeType> SegmentGroupLinkAttributes { get; set; }

        // Segment
        public HashSet<DifferenceAttributeType> SegmentAttributes { get; set; }

        // Segment link
        public HashSet<DifferenceAttributeType> SegmentLinkAttributes { get; set; }

        // DataType
        public HashSet<DifferenceAttributeType> DataTypeAttributes { get; set; }

        // Field link
        public HashSet<DifferenceAttributeType> FieldLinkAttributes { get; set; }

        // Table
        public HashSet<DifferenceAttributeType> TableAttributes { get; set; }

        // Table entry
        public HashSet<DifferenceAttributeType> TableEntryAttributes { get; set; }


        /// <summary>
        /// Identifies the columns in the GapAnalysisResultGrids that are visible on the user interface
        /// </summary>
        public HashSet<string> TriggerEventVisibleColumns { get; set; }
        /// <summary>
        /// Like TriggerEventVisibleColumns, these sets hold column names as plain strings under the
        /// default string comparer, so "Name" and "name" are different entries. Every preset fills
        /// them with the same values; for example, the segment grid gets EventId, Name, Position,
        /// Usage and Max.
        /// </summary>
        public HashSet<string> SegmentVisibleColumns { get; set; }
        public HashSet<string> FieldVisibleColumns { get; set; }
        public HashSet<string> TableVisibleColumns { get; set; }


        /// <summary>
        /// Filter list for gap analysis type element
        /// </summary>
        public List<GapAnalysisDifferenceFilterEntry> TriggerEventDifferenceFilters { get; set; }
        /// <summary>
        /// Entries stay in list order. The presets build each list as one sequence in which the
        /// first entry has OperatorType.None and each later entry carries And or Or, plus opening
        /// or closing parenthesis strings. Only the LeftToRight and RightToLeft presets fill the
        /// Segment and Field lists. No preset fills the TriggerEvent or Table lists, so those stay
        /// null unless assigned elsewhere or read from XML.
        /// </summary>
        public List<GapAnalysisDifferenceFilterEntry> SegmentDifferenceFilters { get; set; }
        public List<GapAnalysisDifferenceFilterEntry> FieldDifferenceFilters { get; set; }
        public List<GapAnalysisDifferenceFilterEntry> TableDifferenceFilters { get; set; }
        #endregion

        #region Preset Constructors

        /// <summary>
        /// Builds an instance with only the legacy flag set. Every collection stays null, and
        /// SendingSystemType and GapAnalysisOptions keep their default values, so WriteXml would
        /// emit just the Version attribute and the three scalar elements.
        /// </summary>
        public static GapAnalysisFilters CreateInstanceForLegacyGapAnalysisDifferenceFilters()
        {
            // The object initializer can assign the private setter because it runs inside the
            // class. Outside code gets a legacy instance only through this factory or through
            // ReadXml.
            return new GapAnalysisFilters(){ IsLegacyGapAnalysisDifferenceFilters = true };
        }
        /// <summary>
        /// Matches the NoFlow preset in every attribute set and visible-column set, and in its
        /// Bidirectional mode. It differs only by also setting AssumeNotUnderstoodEqualsCompare in
        /// GapAnalysisOptions. No difference filter lists are created, so all four stay null.
        /// </summary>
        public static GapAnalysisFilters CreateInstanceForVersionHistoryProfileComparison()
        {
            var gapAnalysisFilters = new GapAnalysisFilters();
            // Same mode value as the Bidirectional and NoFlow presets.
            gapAnalysisFilters.SendingSystemType = ComparisonSendingSystemType.Bidirectional;
            // Three flags joined with |. The four flow presets set only the first two, so
            // AssumeNotUnderstoodEqualsCompare appears in this factory alone.
            gapAnalysisFilters.GapAnalysisOptions = GapAnalysisOptions.IgnoreInvalidTriggerEvents | GapAnalysisOptions.CompareNote | GapAnalysisOptions.AssumeNotUnderstoodEqualsCompare;

            // Message
            gapAnalysisFilters.MessageAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared,
                DifferenceAttributeType.TriggerEvent,
                DifferenceAttributeType.EventDesc
            });

            // Segment group link
            gapAnalysisFilters.SegmentGroupLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared,
                DifferenceAttributeType.Position,
                DifferenceAttributeType.Usage,
                DifferenceAttributeType.Max
            });

            // Segment
            gapAnalysisFilters.SegmentAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared
            });

            // Segment link
            gapAnalysisFilters.SegmentLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Position, 
                DifferenceAttributeType.Usage, 
                DifferenceAttributeType.Max
            });

            // DataType
            gapAnalysisFilters.DataTypeAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared
            });

            // Field link
            gapAnalysisFilters.FieldLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Name, 
                DifferenceAttributeType.Usage, 
                DifferenceAttributeType.Max, 
                DifferenceAttributeType.Length, 
                DifferenceAttributeType.DataType, 
                DifferenceAttributeType.Table,
                DifferenceAttributeType.Entries
            });

            // Table
            gapAnalysisFilters.TableAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Entries
            });

            // Table entry
            gapAnalysisFilters.TableEntryAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Description, 
                DifferenceAttributeType.Comment
            });

            // The same four column sets are repeated value for value in all five preset factories.
            // A change to the default visible columns has to be made in each of them to keep the
            // presets consistent.
            gapAnalysisFilters.TriggerEventVisibleColumns = new HashSet<string>(new string[] { "MsgStructID", "TriggerEvent", "EventDesc" });
            gapAnalysisFilters.SegmentVisibleColumns = new HashSet<string>(new string[] { "EventId", "Name", "Position", "Usage", "Max" });
            gapAnalysisFilters.FieldVisibleColumns = new HashSet<string>(new string[] { "Position", "Name", "Usage", "Max", "Length", "DataType", "Table", "Entries" });
            gapAnalysisFilters.TableVisibleColumns = new HashSet<string>(new string[] { "TableId", "Description", "Value", "Comment" });

            // SyncColumnsWithAttributes is left at false, and all four difference filter lists are
            // still null at this point.
            return gapAnalysisFilters;
        }

        /// <summary>
        /// Maps a preset kind to its factory. Each call returns a new instance with newly built
        /// collections, so a caller can change the result without affecting instances returned by
        /// earlier or later calls.
        /// </summary>
        public static GapAnalysisFilters CreateInstanceForType(GapAnalysisFiltersType type)
        {
            // Only the four flow kinds have cases. Version-history and legacy instances come from
            // their own factories rather than through this switch.
            switch (type)
            {
                case GapAnalysisFiltersType.LeftToRight:
                    return CreateInstance_LeftToRight();
                case GapAnalysisFiltersType.RightToLeft:
                    return CreateInstance_RightToLeft();
                case GapAnalysisFiltersType.Bidirectional:
                    return CreateInstance_Bidirectional();
                case GapAnalysisFiltersType.NoFlow:
                    return CreateInstance_NoFlow();
                default:
                    // Any value without a case yields a bare instance rather than throwing. That
                    // instance has null collections and default scalar values.
                    return new GapAnalysisFilters();
            }
        }
        #endregion

        #region Presets

        /// <summary>
        /// Default left to right profile comparison filters
        /// </summary>
        /// <returns></returns>
        private static GapAnalysisFilters CreateInstance_LeftToRight()
        {
            // Preset for the LeftToRight mode. Compared with NoFlow, MessageAttributes lacks
            // EventDesc, FieldLinkAttributes lacks Name and DataType, and TableEntryAttributes
            // lacks Comment. Unlike the Bidirectional and NoFlow presets, it also builds Segment
            // and Field difference filters, which mostly test the Right side.
            var gapAnalysisFilters = new GapAnalysisFilters();
            gapAnalysisFilters.SendingSystemType = ComparisonSendingSystemType.LeftToRight;
            // No AssumeNotUnderstoodEqualsCompare here, matching the other flow presets.
            gapAnalysisFilters.GapAnalysisOptions = GapAnalysisOptions.IgnoreInvalidTriggerEvents | GapAnalysisOptions.CompareNote;

            // Message
            gapAnalysisFilters.MessageAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared,
                DifferenceAttributeType.TriggerEvent
            });

            // Segment group link
            gapAnalysisFilters.SegmentGroupLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared,
                DifferenceAttributeType.Position,
                DifferenceAttributeType.Usage,
                DifferenceAttributeType.Max
            });

            // Segment
            gapAnalysisFilters.SegmentAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared
            });

            // Segment link
            gapAnalysisFilters.SegmentLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Position, 
                DifferenceAttributeType.Usage, 
                DifferenceAttributeType.Max
            });

            // DataType
            gapAnalysisFilters.DataTypeAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared
            });

            // Field link
            gapAnalysisFilters.FieldLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Usage, 
                DifferenceAttributeType.Max, 
                DifferenceAttributeType.Length, 
                DifferenceAttributeType.Table,
                DifferenceAttributeType.Entries
            });

            // Table
            gapAnalysisFilters.TableAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Entries
            });

            // Table entry
            gapAnalysisFilters.TableEntryAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Description
            });

            // Visible columns identical to those of every other preset.
            gapAnalysisFilters.TriggerEventVisibleColumns = new HashSet<string>(new string[] { "MsgStructID", "TriggerEvent", "EventDesc" });
            gapAnalysisFilters.SegmentVisibleColumns = new HashSet<string>(new string[] { "EventId", "Name", "Position", "Usage", "Max" });
            gapAnalysisFilters.FieldVisibleColumns = new HashSet<string>(new string[] { "Position", "Name", "Usage", "Max", "Length", "DataType", "Table", "Entries" });
            // After these column sets, the six segment entries, read in order with their operators
            // and parentheses, form: (Right Usage Is Equals "R" Or Right Usage IsNot
            // EqualsOtherSpecification) And Right Name Is Exists And (Left Name Is Equals Or Right
            // Name Is Equals Or Right Max Is LessThanOtherSpecification). Two "(" strings pair
            // with two ")" strings. Adding or removing a parenthesis string on any entry would
            // leave the groups unbalanced.
            gapAnalysisFilters.TableVisibleColumns = new HashSet<string>(new string[] { "TableId", "Description", "Value", "Comment" });


            // Segment
            gapAnalysisFilters.SegmentDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>(new GapAnalysisDifferenceFilterEntry[] {
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.None, OpeningParentheses = "(", GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Usage", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "R" },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.Or, GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Usage", IsType = FilterIsType.IsNot, OperationType = GapAnalysisFilterOperationType.EqualsOtherSpecification, ClosingParentheses = ")" },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.And, GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Name", IsType = FilterIsType.Is, OperationType = FilterOperationType.Exists },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.And, OpeningParentheses = "(", GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Name", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.Or, GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Name", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.Or, GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Max", IsType = FilterIsType.Is, OperationType = GapAnalysisFilterOperationType.LessThanOtherSpecification, ClosingParentheses = ")" }
            });

            // Field
            gapAnalysisFilters.FieldDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>(new GapAnalysisDifferenceFilterEntry[] {
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.None, OpeningParentheses = "(", GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Usage", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "R" },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.Or, GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Usage", IsType = FilterIsType.IsNot, OperationType = GapAnalysisFilterOperationType.EqualsOtherSpecification, ClosingParentheses = ")" },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.And, GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Position", IsType = FilterIsType.Is, OperationType = FilterOperationType.Exists },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.And, OpeningParentheses = "((", GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Position", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.Or, GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Position", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, ClosingParentheses = ")" },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.Or, OpeningParentheses = "(", GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Max", IsType = FilterIsType.Is, OperationType = GapAnalysisFilterOperationType.LessThanOtherSpecification },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.And, GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Length", IsType = FilterIsType.Is, OperationType = GapAnalysisFilterOperationType.LessThanOtherSpecification },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.And, GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Table", IsType = FilterIsType.IsNot, OperationType = GapAnalysisFilterOperationType.EqualsOtherSpecification },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.And, GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Entries", IsType = FilterIsType.IsNot, OperationType = GapAnalysisFilterOperationType.EqualsOtherSpecification, ClosingParentheses = "))" }
            });

            // The nine field entries read as: (Right Usage Is Equals "R" Or Right Usage IsNot
            // EqualsOtherSpecification) And Right Position Is Exists And ((Left Position Is Equals
            // Or Right Position Is Equals) Or (Right Max, Length LessThanOtherSpecification And
            // Right Table, Entries IsNot EqualsOtherSpecification)). The "((" and "))" strings
            // each count as two, so four opening parentheses balance four closing ones. Only
            // Segment and Field lists are set; TriggerEvent and Table stay null.
            return gapAnalysisFilters;
        }
        /// <summary>
        /// Default right to left profile comparison filters
        /// </summary>
        /// <returns></returns>
        private static GapAnalysisFilters CreateInstance_RightToLeft()
        {
            // Mirror of LeftToRight. It has the same options, attribute sets and column sets, with
            // RightToLeft mode. Its difference filters match entry for entry, except that every
            // Left side becomes Right and every Right side becomes Left.
            var gapAnalysisFilters = new GapAnalysisFilters();
            // The mode value and the sides tested in the filters below are switched together
            // relative to LeftToRight.
            gapAnalysisFilters.SendingSystemType = ComparisonSendingSystemType.RightToLeft;
            gapAnalysisFilters.GapAnalysisOptions = GapAnalysisOptions.IgnoreInvalidTriggerEvents | GapAnalysisOptions.CompareNote;

            // Message
            gapAnalysisFilters.MessageAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared,
                DifferenceAttributeType.TriggerEvent
            });

            // Segment group link
            gapAnalysisFilters.SegmentGroupLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared,
                DifferenceAttributeType.Position,
                DifferenceAttributeType.Usage,
                DifferenceAttributeType.Max
            });

            // Segment
            gapAnalysisFilters.SegmentAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared
            });

            // Segment link
            gapAnalysisFilters.SegmentLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Position, 
                DifferenceAttributeType.Usage, 
                DifferenceAttributeType.Max
            });

            // DataType
            gapAnalysisFilters.DataTypeAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared
            });

            // Field link
            gapAnalysisFilters.FieldLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Usage, 
                DifferenceAttributeType.Max, 
                DifferenceAttributeType.Length, 
                DifferenceAttributeType.Table,
                DifferenceAttributeType.Entries
            });

            // Table
            gapAnalysisFilters.TableAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Entries
            });

            // Table entry
            gapAnalysisFilters.TableEntryAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Description
            });

            // Column sets identical to those of the other presets.
            gapAnalysisFilters.TriggerEventVisibleColumns = new HashSet<string>(new string[] { "MsgStructID", "TriggerEvent", "EventDesc" });
            gapAnalysisFilters.SegmentVisibleColumns = new HashSet<string>(new string[] { "EventId", "Name", "Position", "Usage", "Max" });
            gapAnalysisFilters.FieldVisibleColumns = new HashSet<string>(new string[] { "Position", "Name", "Usage", "Max", "Length", "DataType", "Table", "Entries" });
            gapAnalysisFilters.TableVisibleColumns = new HashSet<string>(new string[] { "TableId", "Description", "Value", "Comment" });

            // Segment
            gapAnalysisFilters.SegmentDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>(new GapAnalysisDifferenceFilterEntry[] {
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.None, OpeningParentheses = "(", GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Usage", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "R" },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.Or, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Usage", IsType = FilterIsType.IsNot, OperationType = GapAnalysisFilterOperationType.EqualsOtherSpecification, ClosingParentheses = ")" },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.And, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Name", IsType = FilterIsType.Is, OperationType = FilterOperationType.Exists },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.And, OpeningParentheses = "(", GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Name", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.Or, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Name", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Segment, Enabled = true, OperatorType = OperatorType.Or, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Max", IsType = FilterIsType.Is, OperationType = GapAnalysisFilterOperationType.LessThanOtherSpecification, ClosingParentheses = ")" }
            });

            // Field
            gapAnalysisFilters.FieldDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>(new GapAnalysisDifferenceFilterEntry[] {
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.None, OpeningParentheses = "(", GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Usage", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "R" },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.Or, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Usage", IsType = FilterIsType.IsNot, OperationType = GapAnalysisFilterOperationType.EqualsOtherSpecification, ClosingParentheses = ")" },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.And, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Position", IsType = FilterIsType.Is, OperationType = FilterOperationType.Exists },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.And, OpeningParentheses = "((", GapAnalysisSide = GapAnalysisSide.Right, PropertyName = "Position", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.Or, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Position", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, ClosingParentheses = ")" },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.Or, OpeningParentheses = "(", GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Max", IsType = FilterIsType.Is, OperationType = GapAnalysisFilterOperationType.LessThanOtherSpecification },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.And, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Length", IsType = FilterIsType.Is, OperationType = GapAnalysisFilterOperationType.LessThanOtherSpecification },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.And, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Table", IsType = FilterIsType.IsNot, OperationType = GapAnalysisFilterOperationType.EqualsOtherSpecification },
                new GapAnalysisDifferenceFilterEntry() { GridType = GapAnalysisDifferenceGridType.Field, Enabled = true, OperatorType = OperatorType.And, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Entries", IsType = FilterIsType.IsNot, OperationType = GapAnalysisFilterOperationType.EqualsOtherSpecification, ClosingParentheses = "))" }
            });

            // The segment list here begins (Left Usage Is Equals "R" Or Left Usage IsNot
            // EqualsOtherSpecification), the mirror of LeftToRight's opening group. Keeping the
            // two presets as exact mirrors requires making each filter edit in both, with the
            // sides swapped.
            return gapAnalysisFilters;
        }
        /// <summary>
        /// Default bi-directionnal profile comparison filters
        /// </summary>
        /// <returns></returns>
        private static GapAnalysisFilters CreateInstance_Bidirectional()
        {
            // Same options, attribute sets and column sets as LeftToRight and RightToLeft, but
            // with Bidirectional mode. No difference filter lists are created, so all four remain
            // null and none of them is written to XML.
            var gapAnalysisFilters = new GapAnalysisFilters();
            gapAnalysisFilters.SendingSystemType = ComparisonSendingSystemType.Bidirectional;
            gapAnalysisFilters.GapAnalysisOptions = GapAnalysisOptions.IgnoreInvalidTriggerEvents | GapAnalysisOptions.CompareNote;

            // Message
            gapAnalysisFilters.MessageAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared,
                DifferenceAttributeType.TriggerEvent
            });

            // Segment group link
            gapAnalysisFilters.SegmentGroupLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared,
                DifferenceAttributeType.Position,
                DifferenceAttributeType.Usage,
                DifferenceAttributeType.Max
            });

            // Segment
            gapAnalysisFilters.SegmentAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared
            });

            // Segment link
            gapAnalysisFilters.SegmentLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Position, 
                DifferenceAttributeType.Usage, 
                DifferenceAttributeType.Max
            });

            // DataType
            gapAnalysisFilters.DataTypeAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared
            });

            // Field link
            gapAnalysisFilters.FieldLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Usage, 
                DifferenceAttributeType.Max, 
                DifferenceAttributeType.Length, 
                DifferenceAttributeType.Table,
                DifferenceAttributeType.Entries
            });

            // Table
            gapAnalysisFilters.TableAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Entries
            });

            // Table entry
            gapAnalysisFilters.TableEntryAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Description
            });

            // Column sets identical to those of the other presets.
            gapAnalysisFilters.TriggerEventVisibleColumns = new HashSet<string>(new string[] { "MsgStructID", "TriggerEvent", "EventDesc" });
            gapAnalysisFilters.SegmentVisibleColumns = new HashSet<string>(new string[] { "EventId", "Name", "Position", "Usage", "Max" });
            gapAnalysisFilters.FieldVisibleColumns = new HashSet<string>(new string[] { "Position", "Name", "Usage", "Max", "Length", "DataType", "Table", "Entries" });
            gapAnalysisFilters.TableVisibleColumns = new HashSet<string>(new string[] { "TableId", "Description", "Value", "Comment" });

            // SyncColumnsWithAttributes stays false, as in every preset.
            return gapAnalysisFilters;
        }
        /// <summary>
        /// Default no flow profile comparison filters
        /// </summary>
        /// <returns></returns>
        private static GapAnalysisFilters CreateInstance_NoFlow()
        {
            // Sets SendingSystemType to Bidirectional, the same value the Bidirectional preset
            // uses. The two presets differ in their attribute sets: NoFlow adds EventDesc to
            // MessageAttributes, Name and DataType to FieldLinkAttributes, and Comment to
            // TableEntryAttributes.
            var gapAnalysisFilters = new GapAnalysisFilters();
            gapAnalysisFilters.SendingSystemType = ComparisonSendingSystemType.Bidirectional;
            gapAnalysisFilters.GapAnalysisOptions = GapAnalysisOptions.IgnoreInvalidTriggerEvents | GapAnalysisOptions.CompareNote;

            // Message
            gapAnalysisFilters.MessageAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared,
                DifferenceAttributeType.TriggerEvent,
                DifferenceAttributeType.EventDesc
            });

            // Segment group link
            gapAnalysisFilters.SegmentGroupLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared,
                DifferenceAttributeType.Position,
                DifferenceAttributeType.Usage,
                DifferenceAttributeType.Max
            });

            // Segment
            gapAnalysisFilters.SegmentAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared
            });

            // Segment link
            gapAnalysisFilters.SegmentLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Position, 
                DifferenceAttributeType.Usage, 
                DifferenceAttributeType.Max
            });

            // DataType
            gapAnalysisFilters.DataTypeAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared
            });

            // Field link
            gapAnalysisFilters.FieldLinkAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Name, 
                DifferenceAttributeType.Usage, 
                DifferenceAttributeType.Max, 
                DifferenceAttributeType.Length, 
                DifferenceAttributeType.DataType, 
                DifferenceAttributeType.Table,
                DifferenceAttributeType.Entries
            });

            // Table
            gapAnalysisFilters.TableAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Entries
            });

            // Table entry
            gapAnalysisFilters.TableEntryAttributes = new HashSet<DifferenceAttributeType>(new DifferenceAttributeType[] {
                DifferenceAttributeType.PresenceInReference, 
                DifferenceAttributeType.PresenceInCompared, 
                DifferenceAttributeType.Description, 
                DifferenceAttributeType.Comment
            });

            // Column sets identical to those of the other presets.
            gapAnalysisFilters.TriggerEventVisibleColumns = new HashSet<string>(new string[] { "MsgStructID", "TriggerEvent", "EventDesc" });
            gapAnalysisFilters.SegmentVisibleColumns = new HashSet<string>(new string[] { "EventId", "Name", "Position", "Usage", "Max" });
            gapAnalysisFilters.FieldVisibleColumns = new HashSet<string>(new string[] { "Position", "Name", "Usage", "Max", "Length", "DataType", "Table", "Entries" });
            gapAnalysisFilters.TableVisibleColumns = new HashSet<string>(new string[] { "TableId", "Description", "Value", "Comment" });

            // Returned with no difference filter lists, like the Bidirectional and version-history
            // presets.
            return gapAnalysisFilters;
        }
        #endregion

        #region Xml Serialization
        /// <summary>
        /// Xml schema
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            // No schema is supplied. The element layout is defined by WriteXml and by the reader
            // helper that ReadXml calls.
            return null;
        }
        /// <summary>
        /// Read the Xml.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Parsing is delegated to GapAnalysisFiltersReaderUtil, which returns a separate
            // instance. The serializer expects this very instance to be filled, so the parsed
            // values are copied over next.
            var gapAnalysisFilters = GapAnalysisFiltersReaderUtil.ReadGapAnalysisFilters(reader);
            // If the parsed object is null, CopyProperties does nothing. This instance then keeps
            // whatever it held before ReadXml, e.g. null collections for a freshly constructed
            // object.
            CopyProperties(gapAnalysisFilters);
        }

        /// <summary>
        /// Write the Xml.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // XmlWriter requires attributes to be written before any child element of the current
            // element, so the Version attribute must come first. The enclosing element is started
            // and ended outside this method, as IXmlSerializable.WriteXml expects.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);

            // Enum and bool values are written as their ToString() text, e.g. "Bidirectional" and
            // "False". These three elements are written on every call, unlike the collections
            // below.
            writer.WriteElementString(XML_ELEMENT_SENDING_SYSTEM_TYPE, SendingSystemType.ToString());
            writer.WriteElementString(XML_ELEMENT_GAP_ANALYSIS_OPTIONS, GapAnalysisOptions.ToString());
            writer.WriteElementString(XML_ELEMENT_SYNC_COLUMNS_WITH_ATTRIBUTES, SyncColumnsWithAttributes.ToString());

            // Message
            WriteDifferenceAttributeTypeList(writer, XML_ELEMENT_MESSAGE_ATTRIBUTES, MessageAttributes);

            // Segment group link
            WriteDifferenceAttributeTypeList(writer, XML_ELEMENT_SEGMENTGROUPLINK_ATTRIBUTES, SegmentGroupLinkAttributes);

            // Segment
            WriteDifferenceAttributeTypeList(writer, XML_ELEMENT_SEGMENT_ATTRIBUTES, SegmentAttributes);

            // Segment link
            WriteDifferenceAttributeTypeList(writer, XML_ELEMENT_SEGMENTLINK_ATTRIBUTES, SegmentLinkAttributes);

            // DataType
            WriteDifferenceAttributeTypeList(writer, XML_ELEMENT_DATATYPE_ATTRIBUTES, DataTypeAttributes);

            // Field link
            WriteDifferenceAttributeTypeList(writer, XML_ELEMENT_FIELDLINK_ATTRIBUTES, FieldLinkAttributes);

            // Table
            WriteDifferenceAttributeTypeList(writer, XML_ELEMENT_TABLE_ATTRIBUTES, TableAttributes);

            // Table entry
            WriteDifferenceAttributeTypeList(writer, XML_ELEMENT_TABLEENTRY_ATTRIBUTES, TableEntryAttributes);


            // Each helper writes nothing for a null or empty collection. The output therefore
            // holds wrapper elements only for sets and lists that have members.
            WriteVisibleColumnsList(writer, XML_ELEMENT_TRIGGEREVENT_VISIBLE_COLUMNS, TriggerEventVisibleColumns);
            WriteVisibleColumnsList(writer, XML_ELEMENT_SEGMENT_VISIBLE_COLUMNS, SegmentVisibleColumns);
            WriteVisibleColumnsList(writer, XML_ELEMENT_FIELD_VISIBLE_COLUMNS, FieldVisibleColumns);
            WriteVisibleColumnsList(writer, XML_ELEMENT_TABLE_VISIBLE_COLUMNS, TableVisibleColumns);

            // Difference filters are written last. For the Bidirectional, NoFlow and
            // version-history presets, all four lists are null and these calls write nothing. For
            // LeftToRight and RightToLeft, only the Segment and Field wrappers appear.
            WriteDifferenceFilterList(writer, XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS, TriggerEventDifferenceFilters);
            WriteDifferenceFilterList(writer, XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS, SegmentDifferenceFilters);
            WriteDifferenceFilterList(writer, XML_ELEMENT_FIELD_DIFFERENCE_FILTERS, FieldDifferenceFilters);
            WriteDifferenceFilterList(writer, XML_ELEMENT_TABLE_DIFFERENCE_FILTERS, TableDifferenceFilters);
        }

        /// <summary>
        /// Attribute write helper
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="xmlElement"></param>
        /// <param name="differenceAttributeTypeList"></param>
        private static void WriteDifferenceAttributeTypeList(XmlWriter writer, string xmlElement, HashSet<DifferenceAttributeType> differenceAttributeTypeList)
        {
            // Null and empty sets are treated alike: neither writes a wrapper element, so the XML
            // does not show which of the two the property held.
            if (differenceAttributeTypeList != null && differenceAttributeTypeList.Count > 0)
            {
                writer.WriteStartElement(xmlElement);
                // Children follow the HashSet's enumeration order, which is not tied to the order
                // values were added. The set itself guarantees that no value is written twice
                // within one wrapper.
                foreach (var attribute in differenceAttributeTypeList)
                {
                    // Each value is written as its enum name, e.g. PresenceInReference, inside its
                    // own DifferenceAttributeType element.
                    writer.WriteElementString(XML_ELEMENT_DIFFERENCE_ATTRIBUTE_TYPE, attribute.ToString());
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Column header write helper
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="xmlElement"></param>
        /// <param name="visibleColumnsList"></param>
        private static void WriteVisibleColumnsList(XmlWriter writer, string xmlElement, HashSet<string> visibleColumnsList)
        {
            // Same null-or-empty rule as the attribute helper. The column strings are handed to
            // XmlUtil.WriteStringEnumerable together with the Column element name.
            if (visibleColumnsList != null && visibleColumnsList.Count > 0)
            {
                writer.WriteStartElement(xmlElement);
                XmlUtil.WriteStringEnumerable(writer, XML_ELEMENT_COLUMN, visibleColumnsList);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Gap analysis difference filter write helper
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="xmlElement"></param>
        /// <param name="differenceFilterList"></param>
        private static void WriteDifferenceFilterList(XmlWriter writer, string xmlElement, List<GapAnalysisDifferenceFilterEntry> differenceFilterList)
        {
            // Same skip rule as the other helpers. Because this is a List, it enumerates in index
            // order, and the entries reach XmlUtil.WriteXmlSerializableEnumerable in the sequence
            // the presets built.
            if (differenceFilterList != null && differenceFilterList.Count > 0)
            {
                writer.WriteStartElement(xmlElement);
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY, differenceFilterList);
                writer.WriteEndElement();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Copies every property from source into this instance, building new sets and lists.
        /// Adding or removing members later on either object therefore leaves the other's
        /// collections unchanged. A null collection on source stays null here rather than becoming
        /// empty.
        /// </summary>
        private void CopyProperties(GapAnalysisFilters source)
        {
            // A null source leaves every property of this instance untouched, including the legacy
            // flag.
            if (source != null)
            {
                // The legacy flag is copied as well, so ReadXml and the legacy factory are the
                // only paths in this class that set it.
                IsLegacyGapAnalysisDifferenceFilters = source.IsLegacyGapAnalysisDifferenceFilters;
                GapAnalysisOptions = source.GapAnalysisOptions;
                SendingSystemType = source.SendingSystemType;
                SyncColumnsWithAttributes = source.SyncColumnsWithAttributes;
                // Only the set container is new. For example, a source set holding
                // PresenceInReference and PresenceInCompared gives a second set with those two
                // values, and clearing one set leaves the other with both.
                MessageAttributes = source.MessageAttributes != null ? new HashSet<DifferenceAttributeType>(source.MessageAttributes) : null;
                SegmentAttributes = source.SegmentAttributes != null ? new HashSet<DifferenceAttributeType>(source.SegmentAttributes) : null;
                SegmentGroupLinkAttributes = source.SegmentGroupLinkAttributes != null ? new HashSet<DifferenceAttributeType>(source.SegmentGroupLinkAttributes) : null;
                SegmentLinkAttributes = source.SegmentLinkAttributes != null ? new HashSet<DifferenceAttributeType>(source.SegmentLinkAttributes) : null;
                DataTypeAttributes = source.DataTypeAttributes != null ? new HashSet<DifferenceAttributeType>(source.DataTypeAttributes) : null;
                FieldLinkAttributes = source.FieldLinkAttributes != null ? new HashSet<DifferenceAttributeType>(source.FieldLinkAttributes) : null;
                TableAttributes = source.TableAttributes != null ? new HashSet<DifferenceAttributeType>(source.TableAttributes) : null;
                TableEntryAttributes = source.TableEntryAttributes != null ? new HashSet<DifferenceAttributeType>(source.TableEntryAttributes) : null;

                // Column names are copied into new sets, so changing which columns are visible on
                // one instance does not change the other.
                TriggerEventVisibleColumns = source.TriggerEventVisibleColumns != null ? new HashSet<string>(source.TriggerEventVisibleColumns) : null;
                SegmentVisibleColumns = source.SegmentVisibleColumns != null ? new HashSet<string>(source.SegmentVisibleColumns) : null;
                FieldVisibleColumns = source.FieldVisibleColumns != null ? new HashSet<string>(source.FieldVisibleColumns) : null;
                TableVisibleColumns = source.TableVisibleColumns != null ? new HashSet<string>(source.TableVisibleColumns) : null;

                // Each new list has the same entries in the same order as its source. Only list
                // membership becomes independent, so adding, removing or reordering entries on one
                // object does not affect the other.
                TriggerEventDifferenceFilters = source.TriggerEventDifferenceFilters != null ? new List<GapAnalysisDifferenceFilterEntry>(source.TriggerEventDifferenceFilters) : null;
                SegmentDifferenceFilters = source.SegmentDifferenceFilters != null ? new List<GapAnalysisDifferenceFilterEntry>(source.SegmentDifferenceFilters) : null;
                FieldDifferenceFilters = source.FieldDifferenceFilters != null ? new List<GapAnalysisDifferenceFilterEntry>(source.FieldDifferenceFilters) : null;
                TableDifferenceFilters = source.TableDifferenceFilters != null ? new List<GapAnalysisDifferenceFilterEntry>(source.TableDifferenceFilters) : null;
            }
        }
        #endregion
    }
}
