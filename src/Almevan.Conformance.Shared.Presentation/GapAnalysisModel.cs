 /*
  * Keeps the settings of one gap analysis between a reference and a query specification and builds
  * the filter tree the user selects from. CreateOrLoadSpecificationFilter merges the tables, data
  * types, field links, segments and messages of both specifications into shared lists. Each entry
  * is tagged with the library document that added it, and the tag is cleared once the same key is
  * met again. RefreshSpecificationFilter then derives segment, data-type and field-table views
  * from the chosen messages, and it relies on collections the first call fills. Options live in
  * one flags value behind boolean properties, and WriteXml and ApplyGapAnalysisFilters save or
  * replace the project settings.
  */
 namespace Almevan.Conformance.Shared.Presentation
{
    using Almevan.Conformance.Shared.Presentation.Resources;
    using Almevan.Shared;
    using Almevan.Shared.Comparison;
    using Almevan.Shared.HL7;
    using Almevan.Shared.HL7.Comparison;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.HL7.UI.Presentation;
    using Almevan.Shared.Table;
    using Almevan.Shared.UI.Util;
    using Almevan.Shared.Util;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Derives from LogFilterSelectionModel, which supplies the reference and query documents, the
    /// specification definitions, SelectionType, the delimiter regexes and FileMessages that this
    /// class reads but does not declare.
    /// </summary>
    public class GapAnalysisModel : LogFilterSelectionModel
    {
        #region Constants
        /// <summary>
        /// Written as the Version attribute of the project root element by WriteXml.
        /// </summary>
        public const string VERSION = "3.4";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        /// <summary>
        /// WriteXml passes this name, the options and selection-type names and the three
        /// delimiter-regex names to WriteElementString, so in the output they are child elements.
        /// Only Version, UseLibrary and Id are written as attributes.
        /// </summary>
        public const string XML_ATTRIBUTE_SENDING_SYSTEM_TYPE = "SendingSystemType";
        public const string XML_ATTRIBUTE_GAP_ANALYSIS_OPTIONS = "GapAnalysisOptions";
        public const string XML_ATTRIBUTE_SELECTION_TYPE = "SelectionType";
        public const string XML_ATTRIBUTE_MESSAGE_BEGINNING_DELIMITER_REGEX = "MessageBeginningDelimiterRegex";
        public const string XML_ATTRIBUTE_MESSAGE_ENDING_DELIMITER_REGEX = "MessageEndingDelimiterRegex";
        public const string XML_ATTRIBUTE_SEGMENT_ENDING_DELIMITER_REGEX = "SegmentEndingDelimiterRegex";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        public const string XML_ATTRIBUTE_ID = "Id";

        /// <summary>
        /// Root element that WriteXml opens and closes around the whole saved project.
        /// </summary>
        public const string XML_ELEMENT_GAP_ANALYSIS_PROJECT = "GapAnalysisProject";
        public const string XML_ELEMENT_REFERENCE_LIBRARY_DOCUMENT = "ReferenceLibraryDocument";
        public const string XML_ELEMENT_QUERY_LIBRARY_DOCUMENT = "QueryLibraryDocument";
        public const string XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS = "TriggerEventDifferenceFilters";
        public const string XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS = "SegmentDifferenceFilters";
        public const string XML_ELEMENT_FIELD_DIFFERENCE_FILTERS = "FieldDifferenceFilters";
        public const string XML_ELEMENT_TABLE_DIFFERENCE_FILTERS = "TableDifferenceFilters";
        /// <summary>
        /// Wrapper written only for the MessageFiles selection type; it holds one File element per
        /// FileMessages key.
        /// </summary>
        public const string XML_ELEMENT_FILE_MESSAGES = "FileMessages";
        public const string XML_ELEMENT_FILE = "File";
        public const string XML_ELEMENT_VISIBLE_COLUMNS = "VisibleColumns";
        /// <summary>
        /// Element name used for each entry inside the four difference-filter wrapper elements.
        /// </summary>
        public const string XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY = "GapAnalysisDifferenceFilterEntry";

        #endregion

        #region Properties

        public bool IsSaved { get; set; }

        /// <summary>
        /// Read at the end of CreateOrLoadSpecificationFilter. When true, every message-type and
        /// table-type node is set to Selected and the node lists are passed to
        /// UpdateSelectedMessages and UpdateSelectedTables.
        /// </summary>
        public bool AutoSelectAllFilter { get; set; }

        public GapAnalysisFilterSourceType FilterSourceType { get; set; }

        /// <summary>
        /// Written by WriteXml as a text element and replaced by ApplyGapAnalysisFilters when the
        /// applied filter set is not legacy.
        /// </summary>
        public ComparisonSendingSystemType SendingSystemType { get; set; }

        /// <summary>
        /// Built by CreateOrLoadSpecificationFilter when null, or created by
        /// ApplyGapAnalysisFilters. The copy constructor shares this same instance rather than
        /// duplicating it.
        /// </summary>
        public GapAnalysisFilterModel GapAnalysisFilter { get; set; }

        public GapAnalysisDifferences GapAnalysisDifferences1 { get; set; }

        public GapAnalysisDifferences GapAnalysisDifferences2 { get; set; }

        public LibraryDocument GapAnalysisDocument { get; set; }

        public LibraryDocument ReverseEngineeredLibraryDocument { get; set; }

        public ResourceManager ResourceManager { get; set; }

        public HashSet<int> FilteredTriggerEventEntryIndexes { get; set; }

        public HashSet<int> FilteredSegmentEntryIndexes { get; set; }

        public HashSet<int> FilteredFieldEntryIndexes { get; set; }

        public HashSet<int> FilteredTableEntryIndexes { get; set; }

        /// <summary>
        /// Visible grid columns per level, keyed by string. WriteGapAnalysisVisibleColumns
        /// serializes these four sets in a fixed order. ApplyGapAnalysisFilters replaces them and
        /// adds custom-column keys unless columns are synced with attributes.
        /// </summary>
        public HashSet<string> TriggerEventVisibleColumns { get; set; }

        public HashSet<string> SegmentVisibleColumns { get; set; }

        public HashSet<string> FieldVisibleColumns { get; set; }

        public HashSet<string> TableVisibleColumns { get; set; }

        /// <summary>
        /// Lazily created on first read, so the getter never returns null. Assigning null is
        /// allowed, and the next read swaps in a new empty list. WriteGapAnalysisDifferenceFilters
        /// relies on this when it reads Count, and the three lists below follow the same pattern.
        /// </summary>
        public List<GapAnalysisDifferenceFilterEntry> TriggerEventDifferenceFilters
        {
            get
            {
                if (_triggerEventDifferenceFilters == null)
                {
                    _triggerEventDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>();
                }

                return _triggerEventDifferenceFilters;
            }
            set { _triggerEventDifferenceFilters = value; }
        }

        public List<GapAnalysisDifferenceFilterEntry> SegmentDifferenceFilters
        {
            get
            {
                if (_segmentDifferenceFilters == null)
                {
                    _segmentDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>();
                }

                return _segmentDifferenceFilters;
            }
            set { _segmentDifferenceFilters = value; }
        }

        public List<GapAnalysisDifferenceFilterEntry> FieldDifferenceFilters
        {
            get
            {
                if (_fieldDifferenceFilters == null)
                {
                    _fieldDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>();
                }

                return _fieldDifferenceFilters;
            }
            set { _fieldDifferenceFilters = value; }
        }

        public List<GapAnalysisDifferenceFilterEntry> TableDifferenceFilters
        {
            get
            {
                if (_tableDifferenceFilters == null)
                {
                    _tableDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>();
                }

                return _tableDifferenceFilters;
            }
            set { _tableDifferenceFilters = value; }
        }

        /// <summary>
        /// Raises a change notification on every assignment, even when the value is unchanged.
        /// ApplyGapAnalysisFilters reads the stored flag: when it is true, the current
        /// visible-column sets are kept and no custom columns are added to them.
        /// </summary>
        public bool SyncColumnsWithAttributes
        {
            get { return _syncColumnsWithAttributes; }
            set
            {
                _syncColumnsWithAttributes = value;
                OnPropertyChanged("SyncColumnsWithAttributes");
            }
        }

        /// <summary>
        /// The setter raises notifications for the three comparison properties on every assignment,
        /// whether or not a flag changed. ShowAllFilterElements and CompareFieldByPosition get no
        /// notification of their own from here.
        /// </summary>
        public GapAnalysisOptions GapAnalysisOptions
        {
            get => _gapAnalysisOptions;
            set
            {
                _gapAnalysisOptions = value;
                OnPropertyChanged(PROPERTY_COMPARE_IGNORE_CASE);
                OnPropertyChanged(PROPERTY_USE_STRICT_USAGE_COMPARISON);
                OnPropertyChanged(PROPERTY_USE_FUZZY_MATCHING);
            }
        }

        public const string PROPERTY_SYNC_COLUMNS_WITH_ATTRIBUTES = "SyncColumnsWithAttributes";

        /// <summary>
        /// When false, AddMessageFilters and AddTableFilters keep only messages and tables that
        /// both specifications contain; when true, each side is listed in full. The flag is read
        /// only while the filter is built, so a change shows after the next
        /// CreateOrLoadSpecificationFilter call.
        /// </summary>
        public bool ShowAllFilterElements
        {
            get => GapAnalysisOptions.IsFlagEnabled(GapAnalysisOptions.ShowAllFilterElements);
            set
            {
                GapAnalysisOptions options = GapAnalysisOptions;

                // The flag is toggled only on a real transition, and the whole value is then
                // written back through the GapAnalysisOptions setter. Example: setting true while
                // the flag is already true leaves options unchanged but still fires the three
                // notifications. The other flag properties below work the same way.
                if (value && !ShowAllFilterElements)
                {
                    options = options.SetFlagEnabled(GapAnalysisOptions.ShowAllFilterElements);
                }
                else if (!value && ShowAllFilterElements)
                {
                    options = options.SetFlagDisabled(GapAnalysisOptions.ShowAllFilterElements);
                }

                GapAnalysisOptions = options;
            }
        }
        public bool CompareFieldByPosition
        {
            get => GapAnalysisOptions.IsFlagEnabled(GapAnalysisOptions.CompareFieldByPosition);
            set
            {
                GapAnalysisOptions options = GapAnalysisOptions;

                if (value && !CompareFieldByPosition)
                {
                    options = options.SetFlagEnabled(GapAnalysisOptions.CompareFieldByPosition);
                }
                else if (!value && CompareFieldByPosition)
                {
                    options = options.SetFlagDisabled(GapAnalysisOptions.CompareFieldByPosition);
                }

                GapAnalysisOptions = options;
            }
        }

        /// <summary>
        /// True only when a filter model exists and its field-link attributes include Entries.
        /// RefreshMessageFilter and RefreshDataTypeFilters record field tables in FieldTables only
        /// while this holds.
        /// </summary>
        public bool CompareFieldData
        {
            get => GapAnalysisFilter != null && GapAnalysisFilter.FieldLinkAttributes.Contains(DifferenceAttributeType.Entries);
        }

        public bool CompareIgnoreCase
        {
            get => GapAnalysisOptions.IsFlagEnabled(GapAnalysisOptions.CompareIgnoreCase);
            set
            {
                GapAnalysisOptions options = GapAnalysisOptions;

                if (value && !CompareIgnoreCase)
                {
                    options = options.SetFlagEnabled(GapAnalysisOptions.CompareIgnoreCase);
                }
                else if (!value && CompareIgnoreCase)
                {
                    options = options.SetFlagDisabled(GapAnalysisOptions.CompareIgnoreCase);
                }

                GapAnalysisOptions = options;
            }
        }

        public bool UseStrictUsageComparison
        {
            get => GapAnalysisOptions.IsFlagEnabled(GapAnalysisOptions.UseStrictUsageComparison);
            set
            {
                GapAnalysisOptions options = GapAnalysisOptions;

                if (value && !UseStrictUsageComparison)
                {
                    options = options.SetFlagEnabled(GapAnalysisOptions.UseStrictUsageComparison);
                }
                else if (!value && UseStrictUsageComparison)
                {
                    options = options.SetFlagDisabled(GapAnalysisOptions.UseStrictUsageComparison);
                }

                GapAnalysisOptions = options;
            }
        }

        public bool UseFuzzyMatching
        {
            get => GapAnalysisOptions.IsFlagEnabled(GapAnalysisOptions.UseFuzzyMatching);
            set
            {
                GapAnalysisOptions options = GapAnalysisOptions;

                if (value && !UseFuzzyMatching)
                {
                    options = options.SetFlagEnabled(GapAnalysisOptions.UseFuzzyMatching);
                }
                else if (!value && UseFuzzyMatching)
                {
                    options = options.SetFlagDisabled(GapAnalysisOptions.UseFuzzyMatching);
                }

                GapAnalysisOptions = options;
            }
        }

        #region CompareToReference
        /// <summary>
        /// Names raised by the GapAnalysisOptions setter; they match the three boolean properties
        /// of the same names.
        /// </summary>
        public const string PROPERTY_COMPARE_IGNORE_CASE = "CompareIgnoreCase";
        public const string PROPERTY_USE_STRICT_USAGE_COMPARISON = "UseStrictUsageComparison";
        public const string PROPERTY_USE_FUZZY_MATCHING = "UseFuzzyMatching";
        /// <summary>
        /// Backing fields of the difference-filter lists; each is null until its first read or
        /// after a null assignment.
        /// </summary>
        private List<GapAnalysisDifferenceFilterEntry> _triggerEventDifferenceFilters;
        private List<GapAnalysisDifferenceFilterEntry> _segmentDifferenceFilters;
        private List<GapAnalysisDifferenceFilterEntry> _fieldDifferenceFilters;
        private List<GapAnalysisDifferenceFilterEntry> _tableDifferenceFilters;

        private bool _syncColumnsWithAttributes;
        /// <summary>
        /// Single flags value behind ShowAllFilterElements, CompareFieldByPosition,
        /// CompareIgnoreCase, UseStrictUsageComparison and UseFuzzyMatching.
        /// </summary>
        private GapAnalysisOptions _gapAnalysisOptions;
        #endregion

        #endregion
        /// <summary>
        /// Falls back to a localized label when no reference document is chosen;
        /// RightSpecificationName does the same for the query document.
        /// </summary>
        public string LeftSpecificationName
        {
            get
            {
                return ReferenceLibraryDocument != null ? ReferenceLibraryDocument.Name
                    : ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisLeftSpecificationName");
            }
        }

        public string RightSpecificationName
        {
            get
            {
                return QueryLibraryDocument != null ? QueryLibraryDocument.Name
                    : ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisRightSpecificationName");
            }
        }


        #region Constructors
        public GapAnalysisModel()
        { }

        public GapAnalysisModel(LogReferenceSelectionType selectionType)
            : base(selectionType)
        { }

        public GapAnalysisModel(LogReferenceSelectionType selectionType, string title, string querySpecificationTitle, string queryFileTitle)
            : base(selectionType, title, querySpecificationTitle, queryFileTitle)
        { }

        /// <summary>
        /// Copies references, not contents: the filter model, both differences, both documents and
        /// the resource manager are shared with the source. Options, SendingSystemType, the sync
        /// flag, the difference-filter lists and the column and index sets are left at their
        /// defaults here. A null copy skips all of these assignments.
        /// </summary>
        public GapAnalysisModel(GapAnalysisModel copy)
            : base(copy)
        {
            if (copy != null)
            {
                IsSaved = copy.IsSaved;
                AutoSelectAllFilter = copy.AutoSelectAllFilter;
                FilterSourceType = copy.FilterSourceType;
                GapAnalysisFilter = copy.GapAnalysisFilter;
                GapAnalysisDifferences1 = copy.GapAnalysisDifferences1;
                GapAnalysisDifferences2 = copy.GapAnalysisDifferences2;
                GapAnalysisDocument = copy.GapAnalysisDocument;
                ReverseEngineeredLibraryDocument = copy.ReverseEngineeredLibraryDocument;
                ResourceManager = copy.ResourceManager;
            }
        }
        #endregion
        #region XML

        /// <summary>
        /// Builds the filter from the base class's reference and query documents and definitions.
        /// Any exception is logged and rethrown with a bare throw, so callers still see the
        /// original stack trace.
        /// </summary>
        public void CreateOrLoadSpecificationFilter()
        {
            try
            {
                CreateOrLoadSpecificationFilter(ReferenceLibraryDocument, ReferenceSpecificationDefinition, QueryLibraryDocument, QuerySpecificationDefinition);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Must run after CreateOrLoadSpecificationFilter, because the private overload
        /// dereferences GapAnalysisFilter and its AllMessages without a null check. Errors are
        /// logged and rethrown.
        /// </summary>
        public void RefreshSpecificationFilter()
        {
            try
            {
                RefreshSpecificationFilter(ReferenceLibraryDocument, ReferenceSpecificationDefinition, QueryLibraryDocument, QuerySpecificationDefinition);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns a filter for the comparator in which each message's segment groups are
        /// flattened, so segments nested in groups also appear at the message's top level.
        /// </summary>
        public GapAnalysisFilter GetGapAnalysisFilterForSpecificationDefinitionComparator()
        {
            try
            {
                // A new GapAnalysisFilter is constructed from the model's inner filter, and the
                // flattening below is applied to the messages of that new filter, which is what
                // the caller receives.
                var gapAnalysisFilter = new GapAnalysisFilter(GapAnalysisFilter.GapAnalysisFilter);

                foreach (var messageEntry in gapAnalysisFilter.Messages)
                {
                    FlattenSegmentGroupFilters(messageEntry.Value);
                }

                return gapAnalysisFilter;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Does nothing unless both specification definitions are present, leaving
        /// GapAnalysisFilter as it was. Either document may be null, in which case its entries are
        /// tagged with the literal name Profile.
        /// </summary>
        private void CreateOrLoadSpecificationFilter(LibraryDocument libraryDocument1, SpecificationDefinition specification1, LibraryDocument libraryDocument2, SpecificationDefinition specification2)
        {
            if (specification1 != null && specification2 != null)
            {
                // Scratch collections filled in order: data types and field links first, then
                // segments, then messages. The field-link dictionary is keyed by data type and the
                // segment-link dictionary by segment name. Each later pass reuses list objects
                // from the earlier one, so nested filters share lists instead of holding copies.
                Dictionary<string, List<MessageFilter>> allMessageFilters = new Dictionary<string, List<MessageFilter>>();
                List<SegmentFilter> allSegmentFilters = new List<SegmentFilter>();
                List<DataTypeFilter> allDataTypeFilters = new List<DataTypeFilter>();
                Dictionary<string, List<TableFilter>> allTableFilters = new Dictionary<string, List<TableFilter>>();
                Dictionary<string, List<FieldLinkFilter>> fieldLinkFilterDictionary = new Dictionary<string, List<FieldLinkFilter>>(); //Key - dataType Value - FieldLinkFilter List
                Dictionary<string, List<FieldLinkFilter>> segmentLinkFilterDictionary = new Dictionary<string, List<FieldLinkFilter>>(); //Key - segmentDefinition Value - FieldLinkFilter List

                // Tables do not depend on the other passes; they are merged by Id and grouped by
                // table type.
                AddTableFilters(libraryDocument1, specification1, libraryDocument2, specification2, ref allTableFilters);

                // Each pass runs the reference specification before the query one. The first call
                // to add a key tags the entry with its document name; when the same key is added
                // again, normally from the other side, the tag is cleared to an empty string.
                // Example: data type XX in both specifications ends with an empty name, while one
                // only in the query carries the query document name.
                foreach (FieldDefinition fieldDefinition in specification1.Fields.Values)
                {
                    AddDataTypeFilter(libraryDocument1, specification1, fieldDefinition, ref allDataTypeFilters);
                    AddFieldLinkFilters(libraryDocument1, specification1, fieldDefinition, true, ref fieldLinkFilterDictionary);
                }

                foreach (FieldDefinition fieldDefinition in specification2.Fields.Values)
                {
                    AddDataTypeFilter(libraryDocument2, specification2, fieldDefinition, ref allDataTypeFilters);
                    AddFieldLinkFilters(libraryDocument2, specification2, fieldDefinition, true, ref fieldLinkFilterDictionary);
                }

                // Must follow the field pass. AddFieldLinkFilters for a segment looks up each
                // field's data type in fieldLinkFilterDictionary, and a type not yet entered there
                // would get a fresh empty child list instead of the shared one.
                foreach (SegmentDefinition segmentDefinition in specification1.Segments.Values)
                {
                    AddSegmentFilter(libraryDocument1, specification1, segmentDefinition, ref allSegmentFilters);
                    AddFieldLinkFilters(specification1, segmentDefinition, fieldLinkFilterDictionary, ref segmentLinkFilterDictionary);
                }

                foreach (SegmentDefinition segmentDefinition in specification2.Segments.Values)
                {
                    AddSegmentFilter(libraryDocument2, specification2, segmentDefinition, ref allSegmentFilters);
                    AddFieldLinkFilters(specification2, segmentDefinition, fieldLinkFilterDictionary, ref segmentLinkFilterDictionary);
                }

                // Messages add Segment
                AddMessageFilters(libraryDocument1, specification1, libraryDocument2, specification2, segmentLinkFilterDictionary, ref allMessageFilters);

                // Defaults are built only the first time. An existing filter model keeps its
                // attribute sets, so saved or applied choices survive a rebuild. Each level gets
                // the attribute list its definition type reports, plus PresenceInReference and
                // PresenceInCompared.
                if (GapAnalysisFilter == null)
                {
                    GapAnalysisFilter = new GapAnalysisFilterModel();

                    foreach (DifferenceAttributeType attribute in MessageDefinition.GetGapAnalysisDifferenceAttributeList())
                    {
                        GapAnalysisFilter.MessageAttributes.Add(attribute);
                    }

                    GapAnalysisFilter.MessageAttributes.Add(DifferenceAttributeType.PresenceInReference);
                    GapAnalysisFilter.MessageAttributes.Add(DifferenceAttributeType.PresenceInCompared);

                    foreach (DifferenceAttributeType attribute in SegmentGroupLink.GetGapAnalysisDifferenceAttributeList())
                    {
                        GapAnalysisFilter.SegmentGroupLinkAttributes.Add(attribute);
                    }

                    GapAnalysisFilter.SegmentGroupLinkAttributes.Add(DifferenceAttributeType.PresenceInReference);
                    GapAnalysisFilter.SegmentGroupLinkAttributes.Add(DifferenceAttributeType.PresenceInCompared);

                    foreach (DifferenceAttributeType attribute in SegmentDefinition.GetGapAnalysisDifferenceAttributeList())
                    {
                        GapAnalysisFilter.SegmentAttributes.Add(attribute);
                    }

                    GapAnalysisFilter.SegmentAttributes.Add(DifferenceAttributeType.PresenceInReference);
                    GapAnalysisFilter.SegmentAttributes.Add(DifferenceAttributeType.PresenceInCompared);

                    foreach (DifferenceAttributeType attribute in SegmentLink.GetGapAnalysisDifferenceAttributeList())
                    {
                        GapAnalysisFilter.SegmentLinkAttributes.Add(attribute);
                    }

                    GapAnalysisFilter.SegmentLinkAttributes.Add(DifferenceAttributeType.PresenceInReference);
                    GapAnalysisFilter.SegmentLinkAttributes.Add(DifferenceAttributeType.PresenceInCompared);

                    foreach (DifferenceAttributeType attribute in FieldDefinition.GetGapAnalysisDifferenceAttributeList())
                    {
                        GapAnalysisFilter.DataTypeAttributes.Add(attribute);
                    }

                    GapAnalysisFilter.DataTypeAttributes.Add(DifferenceAttributeType.PresenceInReference);
                    GapAnalysisFilter.DataTypeAttributes.Add(DifferenceAttributeType.PresenceInCompared);

                    // Unlike the other levels, the field-link list depends on the current
                    // GapAnalysisOptions, so options set before this first build shape its
                    // defaults.
                    foreach (DifferenceAttributeType attribute in FieldLink.GetGapAnalysisDifferenceAttributeList(GapAnalysisOptions))
                    {
                        GapAnalysisFilter.FieldLinkAttributes.Add(attribute);
                    }

                    GapAnalysisFilter.FieldLinkAttributes.Add(DifferenceAttributeType.PresenceInReference);
                    GapAnalysisFilter.FieldLinkAttributes.Add(DifferenceAttributeType.PresenceInCompared);

                    foreach (DifferenceAttributeType attribute in Table.GetGapAnalysisDifferenceAttributeList())
                    {
                        GapAnalysisFilter.TableAttributes.Add(attribute);
                    }

                    GapAnalysisFilter.TableAttributes.Add(DifferenceAttributeType.PresenceInReference);
                    GapAnalysisFilter.TableAttributes.Add(DifferenceAttributeType.PresenceInCompared);

                    foreach (DifferenceAttributeType attribute in TableEntry.GetGapAnalysisDifferenceAttributeList())
                    {
                        GapAnalysisFilter.TableEntryAttributes.Add(attribute);
                    }

                    GapAnalysisFilter.TableEntryAttributes.Add(DifferenceAttributeType.PresenceInReference);
                    GapAnalysisFilter.TableEntryAttributes.Add(DifferenceAttributeType.PresenceInCompared);


                    // Custom columns are added only when both specifications name the same
                    // non-null custom template. The template is fetched from the common settings
                    // only if none is set yet.
                    if (specification1.CustomTemplateId != null && specification1.CustomTemplateId == specification2.CustomTemplateId)
                    {
                        if (GapAnalysisFilter.CustomTemplate is null)
                            GapAnalysisFilter.CustomTemplate = ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(specification1.CustomTemplateId, CustomTemplateType.SpecificationDefinition);

                        // Message custom controls become custom attributes on both segment-group
                        // links and segment links, field controls on field links, and table
                        // controls on table entries. ApplyGapAnalysisFilters uses the same
                        // mapping.
                        foreach (var customColumn in GapAnalysisFilter.GetCustomColumns(SpecificationDefinitionCustomControlType.MessageCustomControls))
                        {
                            GapAnalysisFilter.SegmentGroupLinkAttributes.Add(DifferenceAttributeType.CreateCustomAttributeType(customColumn.Name));
                            GapAnalysisFilter.SegmentLinkAttributes.Add(DifferenceAttributeType.CreateCustomAttributeType(customColumn.Name));
                        }
                        foreach (var customColumn in GapAnalysisFilter.GetCustomColumns(SpecificationDefinitionCustomControlType.FieldCustomControls))
                            GapAnalysisFilter.FieldLinkAttributes.Add(DifferenceAttributeType.CreateCustomAttributeType(customColumn.Name));
                        foreach (var customColumn in GapAnalysisFilter.GetCustomColumns(SpecificationDefinitionCustomControlType.TableCustomControls))
                            GapAnalysisFilter.TableEntryAttributes.Add(DifferenceAttributeType.CreateCustomAttributeType(customColumn.Name));
                    }
                }
                else
                {
                    // With an existing model, only the shared template is restored; no custom
                    // attributes are added on this path.
                    if (specification1.CustomTemplateId != null && specification1.CustomTemplateId == specification2.CustomTemplateId)
                    {
                        if (GapAnalysisFilter.CustomTemplate is null)
                            GapAnalysisFilter.CustomTemplate = ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(specification1.CustomTemplateId, CustomTemplateType.SpecificationDefinition);
                    }
                }

                // The All* collections are replaced on every call, including rebuilds for an
                // existing model. They are in place before LoadSavedFilters runs, and
                // ClearSavedFilters follows it.
                GapAnalysisFilter.AllMessages = allMessageFilters;
                GapAnalysisFilter.AllSegments = allSegmentFilters;
                GapAnalysisFilter.AllDataTypes = allDataTypeFilters;
                GapAnalysisFilter.AllTables = allTableFilters;

                GapAnalysisFilter.LoadSavedFilters();
                GapAnalysisFilter.ClearSavedFilters();

                // Selection is pushed to every type node first, and then the two update calls
                // receive the full node lists.
                if (AutoSelectAllFilter)
                {
                    foreach (MsgTypeNode msgTypeNode in GapAnalysisFilter.MsgTypeNodes)
                    {
                        msgTypeNode.SelectionType = Almevan.Shared.SelectionType.Selected;
                    }

                    foreach (TableTypeNode tableTypeNode in GapAnalysisFilter.TableTypeNodes)
                    {
                        tableTypeNode.SelectionType = Almevan.Shared.SelectionType.Selected;
                    }

                    GapAnalysisFilter.UpdateSelectedMessages(GapAnalysisFilter.MsgTypeNodes);
                    GapAnalysisFilter.UpdateSelectedTables(GapAnalysisFilter.TableTypeNodes);
                }
            }
        }

        /// <summary>
        /// Collects message filters from both specifications into allMessageFilters, keyed by
        /// message type. A specification without a Messages collection contributes an empty list
        /// rather than failing.
        /// </summary>
        private void AddMessageFilters(LibraryDocument libraryDocument1, SpecificationDefinition specification1, LibraryDocument libraryDocument2, SpecificationDefinition specification2, Dictionary<string, List<FieldLinkFilter>> segmentLinkFilterDictionary, ref Dictionary<string, List<MessageFilter>> allMessageFilters)
        {
            List<MessageDefinition> messageDefinitions1 = specification1.Messages != null ? specification1.Messages.Values.ToList() : new List<MessageDefinition>();
            List<MessageDefinition> messageDefinitions2 = specification2.Messages != null ? specification2.Messages.Values.ToList() : new List<MessageDefinition>();

            // Without ShowAllFilterElements, each list is cut to messages whose MsgStructID also
            // occurs on the other side. Example: reference A and B with query B and C keep only B
            // on each side.
            if (!ShowAllFilterElements)
            {
                messageDefinitions1 = messageDefinitions1.Intersect(messageDefinitions2, (x, y) => x.MsgStructID == y.MsgStructID).ToList();
                messageDefinitions2 = messageDefinitions2.Intersect(messageDefinitions1, (x, y) => x.MsgStructID == y.MsgStructID).ToList();
            }


            //Messages can repeat -- ADT_A08, ADT_A08_ADT_A08
            foreach (MessageDefinition messageDefinition in messageDefinitions1)
            {
                // The reference side runs first, so a message only in the query is tagged with the
                // query document name, and one found on both sides ends with an empty name.
                AddMessageFilter(libraryDocument1,
                                 specification1,
                                 messageDefinition,
                                 segmentLinkFilterDictionary,
                                 ref allMessageFilters);

            }

            foreach (MessageDefinition messageDefinition in messageDefinitions2)
            {
                AddMessageFilter(libraryDocument2,
                                 specification2,
                                 messageDefinition,
                                 segmentLinkFilterDictionary,
                                 ref allMessageFilters);

            }
        }

        /// <summary>
        /// Adds or updates one message filter. Filters are grouped by MsgType and matched within a
        /// group by MsgStructID. The message's segment links and groups are then merged under that
        /// filter, so segments from both sides collect under one entry. A null specification,
        /// message or dictionary skips the call.
        /// </summary>
        private static void AddMessageFilter(LibraryDocument libraryDocument, SpecificationDefinition specification, MessageDefinition messageDefinition,
                                             Dictionary<string, List<FieldLinkFilter>> segmentLinkFilterDictionary, ref Dictionary<string, List<MessageFilter>> allMessageFilters)
        {
            if (specification != null && messageDefinition != null && allMessageFilters != null)
            {
                string messageType = messageDefinition.MsgType;

                // The type group is created on first sight, and one group can hold several message
                // structures.
                if (!allMessageFilters.ContainsKey(messageType))
                {
                    allMessageFilters.Add(messageType, new List<MessageFilter>());
                }

                // Matching uses MsgStructID as the filter Name, so two messages with the same
                // structure share one filter even if their event descriptions differ.
                MessageFilter currentMessageFilter = allMessageFilters[messageType].FirstOrDefault(entry => entry.Name == messageDefinition.MsgStructID);

                if (currentMessageFilter == null)
                {
                    currentMessageFilter = new MessageFilter
                    {
                        Name = messageDefinition.MsgStructID,
                        Description = messageDefinition.EventDesc,
                        SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile",
                        SegmentLinkFilters = new List<SegmentLinkFilter>()
                    };

                    allMessageFilters[messageType].Add(currentMessageFilter);
                }
                else
                {
                    // Seen again, normally from the other specification: the empty name marks the
                    // message as present on both sides.
                    currentMessageFilter.SpecificationName = string.Empty;
                }

                // A lone segment reference is merged before the ordered segment and group
                // references, and groups recurse through AddSegmentGroupFilter.
                if (messageDefinition.ContainsSegmentReference)
                {
                    AddSegmentLinkFilter(libraryDocument, specification, messageDefinition.SegmentReference,
                                         segmentLinkFilterDictionary, ref currentMessageFilter);
                }

                if (messageDefinition.ContainsSegmentGroupOrSegmentReferences)
                {
                    foreach (SegmentGroupOrSegmentLink message in messageDefinition.SegmentGroupOrSegmentReferences)
                    {
                        if (message.IsSegmentReference)
                        {
                            AddSegmentLinkFilter(libraryDocument, specification, message.SegmentReference, segmentLinkFilterDictionary, ref currentMessageFilter);
                        }
                        else if (message.IsSegmentGroupReference)
                        {
                            AddSegmentGroupFilter(libraryDocument, specification, message.SegmentGroupReference, segmentLinkFilterDictionary, ref currentMessageFilter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one segment under a message or, when GetSegmentLinkFilter finds one of that name,
        /// clears its document tag. A new entry takes its description from the specification's
        /// segment definition, or an empty string if the specification lacks one.
        /// </summary>
        private static void AddSegmentLinkFilter(LibraryDocument libraryDocument, SpecificationDefinition specification, SegmentLink segmentLink,
                                                 Dictionary<string, List<FieldLinkFilter>> segmentLinkFilterDictionary, ref MessageFilter currentMessageFilter)
        {
            if (specification != null && segmentLink != null && segmentLinkFilterDictionary != null && currentMessageFilter != null)
            {
                SegmentLinkFilter currentSegmentLinkFilter = currentMessageFilter.GetSegmentLinkFilter(segmentLink.Name);

                if (currentSegmentLinkFilter == null)
                {
                    SegmentDefinition segmentDefinition = specification.GetSegment(segmentLink.Name);
                    string description = segmentDefinition != null ? segmentDefinition.LongName : string.Empty;

                    //Add Field list for this Segment for Refmodel comparison
                    List<FieldLinkFilter> fieldLinkFilters =
                        !string.IsNullOrEmpty(segmentLink.Name) && segmentLinkFilterDictionary.ContainsKey(segmentLink.Name)
                            ? segmentLinkFilterDictionary[segmentLink.Name]
                            : new List<FieldLinkFilter>();

                    // The field-link list is the same list object held in
                    // segmentLinkFilterDictionary, so every message that uses this segment shares
                    // it. A segment absent from the dictionary, or one with an empty name, gets
                    // its own empty list.
                    currentMessageFilter.SegmentLinkFilters.Add(new SegmentLinkFilter()
                    {
                        Description = description,
                        FieldLinkFilters = fieldLinkFilters,
                        Name = segmentLink.Name,
                        SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile"
                    });
                    // Returning here keeps a new entry's tag; only an existing entry reaches the
                    // clearing below.
                    return;
                }
                currentSegmentLinkFilter.SpecificationName = string.Empty;
            }
        }

        /// <summary>
        /// Adds a segment group under a message. Groups carry child SegmentLinkFilters instead of
        /// field links. Their description is empty unless the specification also has a segment with
        /// the group's name.
        /// </summary>
        private static void AddSegmentGroupFilter(LibraryDocument libraryDocument, SpecificationDefinition specification, SegmentGroupLink segmentGroupLink,
                                                  Dictionary<string, List<FieldLinkFilter>> segmentLinkFilterDictionary, ref MessageFilter currentMessageFilter)
        {
            if (specification != null && segmentGroupLink != null && segmentLinkFilterDictionary != null && currentMessageFilter != null)
            {
                SegmentLinkFilter currentSegmentLinkFilter = currentMessageFilter.GetSegmentLinkFilter(segmentGroupLink.Name);

                if (currentSegmentLinkFilter == null)
                {
                    SegmentDefinition segmentDefinition = specification.GetSegment(segmentGroupLink.Name);
                    string description = segmentDefinition != null ? segmentDefinition.LongName : string.Empty;

                    //Add Segment
                    currentSegmentLinkFilter = new SegmentLinkFilter()
                    {
                        Description = description,
                        Name = segmentGroupLink.Name,
                        SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile",
                        SegmentLinkFilters = new List<SegmentLinkFilter>()
                    };

                    currentMessageFilter.SegmentLinkFilters.Add(currentSegmentLinkFilter);
                }
                else
                {
                    currentSegmentLinkFilter.SpecificationName = string.Empty;
                }

                // Children are merged even when the group already existed, so segments found only
                // in the second specification's version of the group are still added and tagged.
                foreach (SegmentGroupOrSegmentLink message in segmentGroupLink.SegmentGroupOrSegmentReferences)
                {
                    if (message.IsSegmentReference)
                    {
                        AddSegmentLinkFilter(libraryDocument, specification, message.SegmentReference, segmentLinkFilterDictionary, ref currentSegmentLinkFilter);
                    }
                    else if (message.IsSegmentGroupReference)
                    {
                        AddSegmentGroupFilter(libraryDocument, specification, message.SegmentGroupReference, segmentLinkFilterDictionary, ref currentSegmentLinkFilter);
                    }
                }
            }
        }

        /// <summary>
        /// Same merge as the message-level overload, but it adds into a parent group's
        /// SegmentLinkFilters; overload resolution picks this one for the children of groups.
        /// </summary>
        private static void AddSegmentLinkFilter(LibraryDocument libraryDocument, SpecificationDefinition specification, SegmentLink segmentLink,
                                                 Dictionary<string, List<FieldLinkFilter>> segmentLinkFilterDictionary, ref SegmentLinkFilter segmentLinkFilter)
        {
            SegmentLinkFilter currentSegmentLinkFilter = segmentLinkFilter.GetSegmentLinkFilter(segmentLink.Name);

            if (currentSegmentLinkFilter == null)
            {
                SegmentDefinition segmentDefinition = specification.GetSegment(segmentLink.Name);
                string description = segmentDefinition != null ? segmentDefinition.LongName : string.Empty;

                //Add Field list for this Segment for Refmodel comparison
                List<FieldLinkFilter> fieldLinkFilters = !string.IsNullOrEmpty(segmentLink.Name) && segmentLinkFilterDictionary.ContainsKey(segmentLink.Name)
                                                             ? segmentLinkFilterDictionary[segmentLink.Name]
                                                             : new List<FieldLinkFilter>();

                currentSegmentLinkFilter = new SegmentLinkFilter()
                {
                    Description = description,
                    FieldLinkFilters = fieldLinkFilters,
                    Name = segmentLink.Name,
                    SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile"
                };

                segmentLinkFilter.SegmentLinkFilters.Add(currentSegmentLinkFilter);
                return;
            }
            currentSegmentLinkFilter.SpecificationName = string.Empty;
        }

        /// <summary>
        /// Recursive counterpart for groups nested in groups. Depth follows the nesting of
        /// SegmentGroupOrSegmentReferences, and each level adds or reuses a child by name and then
        /// walks that child's own references.
        /// </summary>
        private static void AddSegmentGroupFilter(LibraryDocument libraryDocument, SpecificationDefinition specification, SegmentGroupLink segmentGroupLink,
                                                  Dictionary<string, List<FieldLinkFilter>> segmentLinkFilterDictionary, ref SegmentLinkFilter segmentLinkFilter)
        {
            SegmentLinkFilter currentSegmentLinkFilter = segmentLinkFilter.GetSegmentLinkFilter(segmentGroupLink.Name);

            if (currentSegmentLinkFilter == null)
            {
                SegmentDefinition segmentDefinition = specification.GetSegment(segmentGroupLink.Name);
                string description = segmentDefinition != null ? segmentDefinition.LongName : string.Empty;

                //Add Segment
                currentSegmentLinkFilter = new SegmentLinkFilter()
                {
                    Description = description,
                    Name = segmentGroupLink.Name,
                    SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile",
                    SegmentLinkFilters = new List<SegmentLinkFilter>()
                };

                segmentLinkFilter.SegmentLinkFilters.Add(currentSegmentLinkFilter);
            }
            else
            {
                currentSegmentLinkFilter.SpecificationName = string.Empty;
            }

            foreach (SegmentGroupOrSegmentLink message in segmentGroupLink.SegmentGroupOrSegmentReferences)
            {
                if (message.IsSegmentReference)
                {
                    AddSegmentLinkFilter(libraryDocument, specification, message.SegmentReference, segmentLinkFilterDictionary, ref currentSegmentLinkFilter);
                }
                else if (message.IsSegmentGroupReference)
                {
                    AddSegmentGroupFilter(libraryDocument, specification, message.SegmentGroupReference, segmentLinkFilterDictionary, ref currentSegmentLinkFilter);
                }
            }
        }

        /// <summary>
        /// Merges one segment definition into allSegments by name, then its fields by index.
        /// Example: reference PID has 3 fields and query PID has 5. The second call clears the tags
        /// at positions 0 to 2, while positions 3 and 4 are created with the query document name.
        /// </summary>
        private static void AddSegmentFilter(LibraryDocument libraryDocument, SpecificationDefinition specification, SegmentDefinition segmentDefinition, ref List<SegmentFilter> allSegments)
        {
            SegmentFilter segmentFilter = allSegments.FirstOrDefault(entry => entry.Name.Equals(segmentDefinition.Name));

            if (segmentFilter == null)
            {
                segmentFilter = new SegmentFilter()
                {
                    Name = segmentDefinition.Name,
                    Description = segmentDefinition.LongName,
                    SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile",
                    FieldLinkFilters = new List<FieldLinkFilter>()
                };
                allSegments.Add(segmentFilter);
            }
            else
            {
                segmentFilter.SpecificationName = string.Empty;
            }

            if (segmentDefinition.FieldReferences != null)
            {
                for (int i = 0; i < segmentDefinition.FieldReferences.Count; i++)
                {
                    // Each new field's Position is its zero-based index in FieldReferences, and
                    // the description is the field reference's name at that index.
                    FieldLinkFilter fieldLinkFilter = segmentFilter.GetFieldLinkFilter(i);

                    if (fieldLinkFilter == null)
                    {
                        fieldLinkFilter = new FieldLinkFilter()
                        {
                            Position = i,
                            Description = segmentDefinition.FieldReferences[i].Name,
                            SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile"
                        };

                        segmentFilter.FieldLinkFilters.Add(fieldLinkFilter);

                        continue;
                    }
                    fieldLinkFilter.SpecificationName = string.Empty;
                }
            }
        }

        /// <summary>
        /// Same merge as AddSegmentFilter, keyed by the field definition's DataType. The first
        /// definition's Name becomes the description, and component positions follow the index in
        /// FieldReferences.
        /// </summary>
        private static void AddDataTypeFilter(LibraryDocument libraryDocument, SpecificationDefinition specification, FieldDefinition fieldDefinition, ref List<DataTypeFilter> allDataTypeFilters)
        {
            DataTypeFilter dataTypeFilter = allDataTypeFilters.FirstOrDefault(entry => entry.Name.Equals(fieldDefinition.DataType));

            if (dataTypeFilter == null)
            {
                dataTypeFilter = new DataTypeFilter()
                {
                    Name = fieldDefinition.DataType,
                    Description = fieldDefinition.Name,
                    SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile",
                    FieldLinkFilters = new List<FieldLinkFilter>()
                };
                allDataTypeFilters.Add(dataTypeFilter);
            }
            else
            {
                dataTypeFilter.SpecificationName = string.Empty;
            }

            if (fieldDefinition.FieldReferences != null)
            {
                for (int i = 0; i < fieldDefinition.FieldReferences.Count; i++)
                {
                    FieldLinkFilter fieldLinkFilter = dataTypeFilter.GetFieldLinkFilter(i);

                    if (fieldLinkFilter == null)
                    {
                        fieldLinkFilter = new FieldLinkFilter()
                        {
                            Position = i,
                            Description = fieldDefinition.FieldReferences[i].Name,
                            SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile"
                        };

                        dataTypeFilter.FieldLinkFilters.Add(fieldLinkFilter);

                        continue;
                    }
                    fieldLinkFilter.SpecificationName = string.Empty;
                }
            }
        }

        /// <summary>
        /// Tables are merged across both libraries by Id and grouped under their type name.
        /// tableFiltersById spans both loops, which lets the query pass find entries the reference
        /// pass made.
        /// </summary>
        private void AddTableFilters(LibraryDocument libraryDocument1, SpecificationDefinition specification1, LibraryDocument libraryDocument2, SpecificationDefinition specification2, ref Dictionary<string, List<TableFilter>> allTableFilters)
        {
            List<TableMetadata> tableMetadataList1 = specification1.TableLibrary.TableEntries.Values.ToList();
            List<TableMetadata> tableMetadataList2 = specification2.TableLibrary.TableEntries.Values.ToList();
            var tableFiltersById = new Dictionary<string, TableFilter>();

            // Without ShowAllFilterElements, only table Ids present in both libraries remain on
            // either side.
            if (!ShowAllFilterElements)
            {
                tableMetadataList1 = tableMetadataList1.Intersect(tableMetadataList2, (x, y) => x.Id == y.Id).ToList();
                tableMetadataList2 = tableMetadataList2.Intersect(tableMetadataList1, (x, y) => x.Id == y.Id).ToList();
            }

            foreach (TableMetadata tableMetadata in tableMetadataList1)
            {
                AddTableFilter(libraryDocument1, specification1, tableMetadata, ref tableFiltersById, ref allTableFilters);
            }

            foreach (TableMetadata tableMetadata in tableMetadataList2)
            {
                AddTableFilter(libraryDocument2, specification2, tableMetadata, ref tableFiltersById, ref allTableFilters);
            }
        }

        /// <summary>
        /// Adds or updates one table filter. Duplicates are found by Id across all types, so a
        /// repeat only clears the tag and is never added to a second type group.
        /// </summary>
        private static void AddTableFilter(LibraryDocument libraryDocument, SpecificationDefinition specification, TableMetadata tableMetadata, ref Dictionary<string, TableFilter> tableFilterById, ref Dictionary<string, List<TableFilter>> allTableFilterDictionary)
        {
            string tableType = tableMetadata.Type.ToString();

            // The type key is created before the duplicate check, so a type whose only table is a
            // repeat appears with an empty list.
            if (!allTableFilterDictionary.ContainsKey(tableType))
            {
                allTableFilterDictionary.Add(tableType, new List<TableFilter>());
            }

            if (tableFilterById.ContainsKey(tableMetadata.Id))
            {
                tableFilterById[tableMetadata.Id].SpecificationName = string.Empty;
            }
            else
            {
                var tableFilter = new TableFilter
                {
                    Name = tableMetadata.Id,
                    Description = tableMetadata.Name,
                    SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile"
                };

                allTableFilterDictionary[tableType].Add(tableFilter);
                tableFilterById.Add(tableMetadata.Id, tableFilter);
            }
        }

        /// <summary>
        /// Builds the field list for one segment, keyed by segment name, for the message-level
        /// segment filters. Only fields whose data type exists in the specification are listed, and
        /// a field name already in the list is skipped. As a result, the second specification adds
        /// only names the first one lacked. These entries carry no specification name.
        /// </summary>
        private static void AddFieldLinkFilters(SpecificationDefinition specificationDefinition, SegmentDefinition segmentDefinition, Dictionary<string, List<FieldLinkFilter>> fieldLinkFilterDictionary, ref Dictionary<string, List<FieldLinkFilter>> segmentLinkFilterDictionary)
        {
            if (segmentDefinition != null)
            {
                string structId = segmentDefinition.Name;

                if (!segmentLinkFilterDictionary.ContainsKey(structId))
                {
                    segmentLinkFilterDictionary.Add(structId, new List<FieldLinkFilter>());
                }

                if (segmentDefinition.FieldReferences != null)
                {
                    foreach (FieldLink fieldLink in segmentDefinition.FieldReferences)
                    {
                        FieldDefinition fieldDefinition = specificationDefinition.GetField(fieldLink.DataType);

                        if (fieldDefinition != null && segmentLinkFilterDictionary[structId].All(entry => entry.Description != fieldLink.Name)
                            )
                        {
                            // When the field pass has entered this data type, the child list is
                            // that dictionary list itself, so all fields of one type share it.
                            List<FieldLinkFilter> fieldLinkFilters

                                = fieldLinkFilterDictionary.ContainsKey(fieldDefinition.DataType)

                                  ? fieldLinkFilterDictionary[fieldDefinition.DataType]

                                  : new List<FieldLinkFilter>();

                            // If the computed position is already taken in this segment's list,
                            // the entry goes to the end instead. Example: with entries at
                            // positions 0, 1 and 2, a new field whose position is 1 gets position
                            // 3.
                            int position = segmentDefinition.GetFieldPosition(fieldLink);

                            position = segmentLinkFilterDictionary[structId].Any(p => p.Position == position) ? segmentLinkFilterDictionary[structId].Count : position;

                            segmentLinkFilterDictionary[structId].Add(new FieldLinkFilter()
                            {
                                Description = fieldLink.Name,
                                FieldLinkFilters = fieldLinkFilters,
                                Position = position
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the component list of one composite data type, keyed by DataType; final types
        /// have none and are skipped. Components are matched by name, so repeats from the other
        /// specification clear the tag instead of adding entries.
        /// </summary>
        private static void AddFieldLinkFilters(LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, FieldDefinition fieldDefinition, bool allowSubProcess, ref Dictionary<string, List<FieldLinkFilter>> fieldLinkFilterDictionary)
        {
            if (fieldDefinition != null && !fieldDefinition.IsFinal)
            {
                string structId = fieldDefinition.DataType;

                if (!fieldLinkFilterDictionary.ContainsKey(structId))
                {
                    fieldLinkFilterDictionary.Add(structId, new List<FieldLinkFilter>());
                }

                foreach (FieldLink fieldLink in fieldDefinition.FieldReferences)
                {
                    FieldDefinition refFieldDefinition = specificationDefinition.GetField(fieldLink.DataType);

                    if (refFieldDefinition != null)
                    {
                        // A composite component is processed first so its own list exists before
                        // it is looked up below. Passing false limits this nested call to one
                        // extra level, and the type check stops a type from recursing into itself.
                        if (allowSubProcess && !refFieldDefinition.IsFinal && fieldDefinition.DataType != fieldLink.DataType)
                        {
                            AddFieldLinkFilters(libraryDocument, specificationDefinition, refFieldDefinition, false, ref fieldLinkFilterDictionary);
                        }

                        // Matched by component name within this data type's list, not by position.
                        FieldLinkFilter fieldLinkFilter = fieldLinkFilterDictionary[structId].FirstOrDefault(entry => entry.Description == fieldLink.Name);

                        if (fieldLinkFilter == null)
                        {
                            List<FieldLinkFilter> fieldLinkFilters

                                = fieldLinkFilterDictionary.ContainsKey(refFieldDefinition.DataType)

                                  ? fieldLinkFilterDictionary[refFieldDefinition.DataType]

                                  : new List<FieldLinkFilter>();

                            int position = fieldDefinition.GetFieldPosition(fieldLink);

                            fieldLinkFilter = new FieldLinkFilter()

                            {
                                Description = fieldLink.Name,
                                FieldLinkFilters = fieldLinkFilters,
                                Position = position,
                                SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile"
                            };

                            fieldLinkFilterDictionary[structId].Add(fieldLinkFilter);
                            continue;
                        }
                        fieldLinkFilter.SpecificationName = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the segment and data-type views from the selected messages. Selected messages
        /// whose Name is no longer among AllMessages are dropped. ToDictionary then keys the rest
        /// by Name and throws if two share one. Each message is walked against the reference and
        /// then the query specification, so the first walk adds entries and the second clears their
        /// tag.
        /// </summary>
        private void RefreshSpecificationFilter(LibraryDocument libraryDocument1, SpecificationDefinition specification1, LibraryDocument libraryDocument2, SpecificationDefinition specification2)
        {
            // Fresh dictionaries, so no entries from an earlier refresh linger.
            GapAnalysisFilter.Segments = new Dictionary<string, SegmentFilter>();
            GapAnalysisFilter.DataTypes = new Dictionary<string, DataTypeFilter>();
            var messageFilters = GapAnalysisFilter.AllMessages.SelectMany(entry => entry.Value);
            GapAnalysisFilter.Messages = GapAnalysisFilter.Messages.Values.Intersect(messageFilters, (x, y) => x.Name == y.Name).ToDictionary(p => p.Name, p => p);


            foreach (var messageEntry in GapAnalysisFilter.Messages)
            {
                // A copy is flattened so that group members reach the top level. Assigning the
                // flattened list to the copy leaves the SegmentLinkFilters property of the stored
                // message as it was.
                var messageFilter = new MessageFilter(messageEntry.Value);

                FlattenSegmentGroupFilters(messageFilter);
                RefreshMessageFilter(libraryDocument1, specification1, messageFilter, GapAnalysisFilter);
                RefreshMessageFilter(libraryDocument2, specification2, messageFilter, GapAnalysisFilter);
            }
        }

        /// <summary>
        /// Runs only if this specification has the message. Each top-level segment becomes a
        /// Segments entry, and its field filters are merged into that entry by Position. An entry
        /// with no segment definition in this specification, such as a group name with no segment
        /// of that name, is skipped.
        /// </summary>
        private void RefreshMessageFilter(LibraryDocument libraryDocument, SpecificationDefinition specification, MessageFilter messageFilter, GapAnalysisFilterModel gapAnalysisFilter)
        {
            if (specification.GetMessage(messageFilter.Name) != null)
            {
                foreach (SegmentLinkFilter segmentLinkFilter in messageFilter.SegmentLinkFilters)
                {
                    SegmentDefinition segmentDefinition = specification.GetSegment(segmentLinkFilter.Name);

                    if (segmentDefinition != null)
                    {
                        SegmentFilter messageSegmentFilter = null;

                        // The first specification to reach a segment name creates its entry with
                        // its document tag; the second clears the tag.
                        if (!gapAnalysisFilter.Segments.ContainsKey(segmentLinkFilter.Name))
                        {
                            messageSegmentFilter = new SegmentFilter()
                            {
                                Name = segmentDefinition.Name,
                                Description = segmentDefinition.LongName,
                                SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile",
                                FieldLinkFilters = new List<FieldLinkFilter>()
                            };
                            gapAnalysisFilter.Segments.Add(messageSegmentFilter.Name, messageSegmentFilter);
                        }
                        else
                        {
                            messageSegmentFilter = GapAnalysisFilter.Segments[segmentLinkFilter.Name];
                            messageSegmentFilter.SpecificationName = string.Empty;
                        }

                        foreach (FieldLinkFilter fieldLinkFilter in segmentLinkFilter.FieldLinkFilters)
                        {
                            // The first field filter seen for a position is kept and shared by
                            // reference. Later ones at that position are not added, but they are
                            // still walked below.
                            FieldLinkFilter messageFieldLinkFilter = messageSegmentFilter.FieldLinkFilters.FirstOrDefault(entry => entry.Position == fieldLinkFilter.Position);

                            if (messageFieldLinkFilter == null)
                            {
                                messageFieldLinkFilter = fieldLinkFilter;
                                messageSegmentFilter.FieldLinkFilters.Add(fieldLinkFilter);
                            }

                            FieldLink fieldLinkDefinition = segmentDefinition.GetFieldLinkByPosition(fieldLinkFilter.Position);

                            if (fieldLinkDefinition != null)
                            {
                                // Field positions are one-based in this key. Example: segment PID
                                // with Position 2 gives PID.3.
                                string currentPosition = string.Format("{0}.{1}", segmentDefinition.Name, (fieldLinkFilter.Position + 1));
                                
                                // With CompareFieldData, the first visit to a position creates a
                                // FieldTableFilter with this table, and later visits overwrite
                                // TableId2. Example: reference table T1 and query table T2 at
                                // PID.3 give an entry created with T1 whose TableId2 is T2.
                                if (!string.IsNullOrEmpty(fieldLinkDefinition.Table) && CompareFieldData)
                                {
                                    if (gapAnalysisFilter.FieldTables.ContainsKey(currentPosition))
                                    {
                                        gapAnalysisFilter.FieldTables[currentPosition].TableId2 = fieldLinkDefinition.Table;
                                    }
                                    else
                                    {
                                        gapAnalysisFilter.FieldTables.Add(currentPosition, new FieldTableFilter(fieldLinkDefinition.Table, currentPosition));
                                    }
                                }

                                // The field's data type is resolved in the same specification and
                                // then walked for components.
                                FieldDefinition dataTypeDefinition = specification.GetField(fieldLinkDefinition.DataType);

                                if (dataTypeDefinition != null)
                                {
                                    RefreshDataTypeFilters(libraryDocument, specification, dataTypeDefinition, fieldLinkFilter, messageFieldLinkFilter, currentPosition, ref gapAnalysisFilter);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers the data type and merges its component filters under both the existing field
        /// filter and the data-type filter, recursing into components. parentPosition is the dotted
        /// path so far and drives both the FieldTables keys and the depth limit.
        /// </summary>
        private void RefreshDataTypeFilters(LibraryDocument libraryDocument, SpecificationDefinition specification,
                                            FieldDefinition currentDataTypeDefinition, FieldLinkFilter currentFieldLinkFilter,
                                            FieldLinkFilter existingFieldLinkFilter, string parentPosition, ref GapAnalysisFilterModel gapAnalysisFilter)
        {
            if (currentDataTypeDefinition != null)
            {

                // The existing data-type filter is looked up through the inner GapAnalysisFilter.
                // When none is found, a new one is added to DataTypes with the document tag.
                DataTypeFilter gapAnalysisDataTypeFilter = gapAnalysisFilter.GapAnalysisFilter != null ? gapAnalysisFilter.GapAnalysisFilter.GetDataTypeFilter(currentDataTypeDefinition.DataType) : null;

                if (gapAnalysisDataTypeFilter == null)
                {
                    gapAnalysisDataTypeFilter = new DataTypeFilter()
                    {
                        Name = currentDataTypeDefinition.DataType,
                        Description = currentDataTypeDefinition.Name,
                        SpecificationName = libraryDocument != null ? libraryDocument.Name : "Profile",

                        FieldLinkFilters = new List<FieldLinkFilter>()
                    };
                    gapAnalysisFilter.DataTypes.Add(gapAnalysisDataTypeFilter.Name, gapAnalysisDataTypeFilter);
                }
                else
                {
                    gapAnalysisDataTypeFilter.SpecificationName = string.Empty;
                }

                // Components are expanded only while the path has fewer than four dot-separated
                // parts. Example: PID.3 (2 parts) expands to PID.3.1, which (3 parts) expands to
                // PID.3.1.2. That last call still registers its data type but goes no deeper.
                if (currentFieldLinkFilter.ContainsFiledLinkFilters && parentPosition.Split('.').Length < 4)
                {
                    foreach (FieldLinkFilter fieldLinkFilter in currentFieldLinkFilter.FieldLinkFilters)
                    {
                        // Merged by Position into the existing field filter. The first filter seen
                        // for a position wins, and later ones are only walked.
                        FieldLinkFilter filter = existingFieldLinkFilter.FieldLinkFilters.FirstOrDefault(entry => entry.Position == fieldLinkFilter.Position);
                        if (filter == null)
                        {
                            filter = fieldLinkFilter;
                            existingFieldLinkFilter.FieldLinkFilters.Add(fieldLinkFilter);
                        }

                        // The data-type filter receives each component position once, from
                        // whichever message reaches it first.
                        if (!gapAnalysisDataTypeFilter.FieldLinkFilters.Any(entry => entry.Position == fieldLinkFilter.Position))
                        {
                            gapAnalysisDataTypeFilter.FieldLinkFilters.Add(fieldLinkFilter);
                        }

                        FieldLink fieldLinkDefinition = currentDataTypeDefinition.GetFieldLinkByPosition(fieldLinkFilter.Position);

                        if (fieldLinkDefinition != null)
                        {
                            // Extends the dotted path with the one-based component number; for
                            // example, PID.3 with Position 0 gives PID.3.1.
                            string currentPosition = string.Format("{0}.{1}", parentPosition, (fieldLinkFilter.Position + 1));

                            if (!string.IsNullOrEmpty(fieldLinkDefinition.Table) && CompareFieldData)
                            {
                                if (gapAnalysisFilter.FieldTables.ContainsKey(currentPosition))
                                {
                                    gapAnalysisFilter.FieldTables[currentPosition].TableId2 = fieldLinkDefinition.Table;
                                }
                                else
                                {
                                    gapAnalysisFilter.FieldTables.Add(currentPosition, new FieldTableFilter(fieldLinkDefinition.Table, currentPosition));
                                }
                            }

                            FieldDefinition dataTypeDefinition = specification.GetField(fieldLinkDefinition.DataType);
                            if (dataTypeDefinition != null)
                            {
                                RefreshDataTypeFilters(libraryDocument, specification, dataTypeDefinition, fieldLinkFilter, filter, currentPosition, ref gapAnalysisFilter);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects every non-group segment nested at any depth inside the message's groups and
        /// appends them to the top-level list. Group entries stay in place, and a nested segment is
        /// dropped when one with its name is already present. Example: MSH, PID and group G holding
        /// IN1 and PID become MSH, PID, G, IN1.
        /// </summary>
        private static void FlattenSegmentGroupFilters(MessageFilter messageFilter)
        {
            var segmentLinkFilters = new List<SegmentLinkFilter>();
            foreach (var segmentLinkFilter in messageFilter.SegmentLinkFilters)
            {
                if (segmentLinkFilter.IsSegmentGroup)
                {
                    FlattenSegmentGroupFilter(segmentLinkFilter, ref segmentLinkFilters);
                }
            }

            messageFilter.SegmentLinkFilters = messageFilter.SegmentLinkFilters.Union(segmentLinkFilters, (x, y) => x.Name == y.Name).ToList();
        }

        /// <summary>
        /// Depth-first walk that appends leaf segments in the order they are nested. Duplicates are
        /// not removed here; only the union in the caller removes them.
        /// </summary>
        private static void FlattenSegmentGroupFilter(SegmentLinkFilter currentSegmentLinkFilter, ref List<SegmentLinkFilter> segmentLinkFilters)
        {
            foreach (var segmentLinkFilter in currentSegmentLinkFilter.SegmentLinkFilters)
            {
                if (segmentLinkFilter.IsSegmentGroup)
                {
                    FlattenSegmentGroupFilter(segmentLinkFilter, ref segmentLinkFilters);
                }
                else
                {
                    segmentLinkFilters.Add(segmentLinkFilter);
                }
            }
        }

        #region Write XML

        /// <summary>
        /// Writes one GapAnalysisProject element: the version attribute, then sending system type
        /// and options as text elements, then selection, filter model, difference filters and
        /// visible columns, in that order. Exceptions are logged and rethrown.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement(XML_ELEMENT_GAP_ANALYSIS_PROJECT);
                writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
                writer.WriteElementString(XML_ATTRIBUTE_SENDING_SYSTEM_TYPE, SendingSystemType.ToString());
                writer.WriteElementString(XML_ATTRIBUTE_GAP_ANALYSIS_OPTIONS, GapAnalysisOptions.ToString());
                WriteLogReferenceSelection(writer);
                WriteGapAnalysisFilter(writer);
                WriteGapAnalysisDifferenceFilters(writer);
                WriteGapAnalysisVisibleColumns(writer);
                writer.WriteEndElement();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// The reference document's Id is written whenever one is chosen. What follows depends on
        /// SelectionType: the query document's Id for Specification, the delimiters and files for
        /// MessageFiles, and nothing more for any other type.
        /// </summary>
        private void WriteLogReferenceSelection(XmlWriter writer)
        {
            writer.WriteElementString(XML_ATTRIBUTE_SELECTION_TYPE, SelectionType.ToString());

            if (ReferenceLibraryDocument != null)
            {
                writer.WriteStartElement(XML_ELEMENT_REFERENCE_LIBRARY_DOCUMENT);
                {
                    writer.WriteAttributeString(XML_ATTRIBUTE_ID, ReferenceLibraryDocument.Id);
                }
                writer.WriteEndElement();
            }
            if (SelectionType == LogReferenceSelectionType.Specification) 
            {
                if (QueryLibraryDocument != null)
                {
                    writer.WriteStartElement(XML_ELEMENT_QUERY_LIBRARY_DOCUMENT);
                    {
                        writer.WriteAttributeString(XML_ATTRIBUTE_ID, QueryLibraryDocument.Id);
                    }
                    writer.WriteEndElement();
                }
            }
            else if (SelectionType == LogReferenceSelectionType.MessageFiles)
            {
                writer.WriteElementString(XML_ATTRIBUTE_MESSAGE_BEGINNING_DELIMITER_REGEX, MessageBeginningDelimiterRegex);
                writer.WriteElementString(XML_ATTRIBUTE_MESSAGE_ENDING_DELIMITER_REGEX, MessageEndingDelimiterRegex);
                writer.WriteElementString(XML_ATTRIBUTE_SEGMENT_ENDING_DELIMITER_REGEX, SegmentEndingDelimiterRegex);

                // The FileMessages wrapper is always written for this selection type, even when
                // there are no files. Each file records UseLibrary and, as text, either the
                // library document's Id (empty when the library file has no document) or the local
                // full path.
                writer.WriteStartElement(XML_ELEMENT_FILE_MESSAGES);
                {
                    if (FileMessages != null)
                    {
                        foreach (OpenSaveEntry openSaveEntry in FileMessages.Keys)
                        {
                            writer.WriteStartElement(XML_ELEMENT_FILE);
                            writer.WriteAttributeString(XML_ATTRIBUTE_USE_LIBRARY, openSaveEntry.UseLibrary.ToString());

                            if (openSaveEntry.UseLibrary)
                            {
                                writer.WriteString(openSaveEntry.LibraryFile.LibraryDocument != null ? openSaveEntry.LibraryFile.LibraryDocument.Id : string.Empty);
                            }
                            else
                            {
                                writer.WriteString(openSaveEntry.LocalFullName);
                            }
                            writer.WriteEndElement();
                        }
                    }
                }
                writer.WriteEndElement();
            }
        }

        private void WriteGapAnalysisFilter(XmlWriter writer)
        {
            if (GapAnalysisFilter != null)
            {
                GapAnalysisFilter.WriteXml(writer);
            }
        }

        /// <summary>
        /// Each of the four categories is written only when it has entries, inside its own wrapper
        /// element, with one GapAnalysisDifferenceFilterEntry per item.
        /// </summary>
        private void WriteGapAnalysisDifferenceFilters(XmlWriter writer)
        {
            if (TriggerEventDifferenceFilters.Count > 0)
            {
                writer.WriteStartElement(XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS);
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY, TriggerEventDifferenceFilters);
                writer.WriteEndElement();
            }

            if (SegmentDifferenceFilters.Count > 0)
            {
                writer.WriteStartElement(XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS);
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY, SegmentDifferenceFilters);
                writer.WriteEndElement();
            }

            if (FieldDifferenceFilters.Count > 0)
            {
                writer.WriteStartElement(XML_ELEMENT_FIELD_DIFFERENCE_FILTERS);
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY, FieldDifferenceFilters);
                writer.WriteEndElement();
            }

            if (TableDifferenceFilters.Count > 0)
            {
                writer.WriteStartElement(XML_ELEMENT_TABLE_DIFFERENCE_FILTERS);
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY, TableDifferenceFilters);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Serializes the four column sets one after another inside VisibleColumns, using a single
        /// XmlSerializer and empty namespaces. Being the same type, they share one element name, so
        /// a reader can tell them apart only by the order trigger event, segment, field, table.
        /// </summary>
        private void WriteGapAnalysisVisibleColumns(XmlWriter writer)
        {
            writer.WriteStartElement(XML_ELEMENT_VISIBLE_COLUMNS);
            var serializer = new XmlSerializer(typeof(HashSet<string>));
            serializer.Serialize(writer, TriggerEventVisibleColumns, XmlUtil.EmptySerializerNamespace);
            serializer.Serialize(writer, SegmentVisibleColumns, XmlUtil.EmptySerializerNamespace);
            serializer.Serialize(writer, FieldVisibleColumns, XmlUtil.EmptySerializerNamespace);
            serializer.Serialize(writer, TableVisibleColumns, XmlUtil.EmptySerializerNamespace);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Builds a chain of LibraryFolder objects from a slash-separated path. Each folder is
        /// passed the previous one and added to its LibraryFolders, and the deepest is returned.
        /// Example: /A/B/ is trimmed to A/B, creating A and then B under it, and B is returned. A
        /// null path throws when Trim is called.
        /// </summary>
        public static LibraryFolder GetLibraryEntryParent(string rootName)
        {
            LibraryFolder result = null;
            foreach (var root in rootName.Trim('/').Split('/'))
            {
                var libraryEntry = new LibraryFolder(root, result);
                if (result != null)
                    result.LibraryFolders.Add(libraryEntry);
                result = libraryEntry;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Overwrite the current <see cref="GapAnalysisFilter"/> by applying the <see cref="GapAnalysisFilters"/> parameter
        /// </summary>
        public void ApplyGapAnalysisFilters(GapAnalysisFilters gapAnalysisFilters)
        {
            // The four difference-filter lists are taken for every input, legacy or not. They are
            // assigned, not copied, so later changes to the source lists show here as well.
            TriggerEventDifferenceFilters = gapAnalysisFilters.TriggerEventDifferenceFilters;
            SegmentDifferenceFilters = gapAnalysisFilters.SegmentDifferenceFilters;
            FieldDifferenceFilters = gapAnalysisFilters.FieldDifferenceFilters;
            TableDifferenceFilters = gapAnalysisFilters.TableDifferenceFilters;
            // Legacy filter sets supply only difference filters; everything below applies only to
            // the newer form.
            if (!gapAnalysisFilters.IsLegacyGapAnalysisDifferenceFilters)
            {
                GapAnalysisOptions = gapAnalysisFilters.GapAnalysisOptions;
                SendingSystemType = gapAnalysisFilters.SendingSystemType;
                SyncColumnsWithAttributes = gapAnalysisFilters.SyncColumnsWithAttributes;
                // Columns are taken from the stored set only when not synced with attributes;
                // otherwise the current sets stay.
                if (!gapAnalysisFilters.SyncColumnsWithAttributes)
                {
                    TriggerEventVisibleColumns = gapAnalysisFilters.TriggerEventVisibleColumns;
                    SegmentVisibleColumns = gapAnalysisFilters.SegmentVisibleColumns;
                    FieldVisibleColumns = gapAnalysisFilters.FieldVisibleColumns;
                    TableVisibleColumns = gapAnalysisFilters.TableVisibleColumns;
                }
                // Guarantees a model to hold the attribute sets, and all eight sets are then
                // replaced by the stored ones.
                if (GapAnalysisFilter == null)
                {
                    GapAnalysisFilter = new GapAnalysisFilterModel();
                }
                GapAnalysisFilter.MessageAttributes = gapAnalysisFilters.MessageAttributes;
                GapAnalysisFilter.SegmentGroupLinkAttributes = gapAnalysisFilters.SegmentGroupLinkAttributes;
                GapAnalysisFilter.SegmentAttributes = gapAnalysisFilters.SegmentAttributes;
                GapAnalysisFilter.SegmentLinkAttributes = gapAnalysisFilters.SegmentLinkAttributes;
                GapAnalysisFilter.DataTypeAttributes = gapAnalysisFilters.DataTypeAttributes;
                GapAnalysisFilter.FieldLinkAttributes = gapAnalysisFilters.FieldLinkAttributes;
                GapAnalysisFilter.TableAttributes = gapAnalysisFilters.TableAttributes;
                GapAnalysisFilter.TableEntryAttributes = gapAnalysisFilters.TableEntryAttributes;

                // The reference template is set only long enough to read its custom column
                // attributes and is then cleared. As a result, reference-side custom columns can
                // appear as visible columns but are not added to the attribute sets here.
                if (ReferenceSpecificationDefinition != null && !string.IsNullOrEmpty(ReferenceSpecificationDefinition.CustomTemplateId))
                {
                    GapAnalysisFilter.CustomTemplate = ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(ReferenceSpecificationDefinition.CustomTemplateId, CustomTemplateType.SpecificationDefinition);
                    var customSegmentGroupColumnsLeft = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.MessageCustomControls);
                    var customSegmentLinkColumnsLeft = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.FieldCustomControls);
                    var customTableEntryColumnsLeft = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.TableCustomControls);
                    GapAnalysisFilter.CustomTemplate = null;
                    foreach (var differenceAttributeType in customSegmentGroupColumnsLeft)
                    {
                        if (!gapAnalysisFilters.SyncColumnsWithAttributes)
                        {
                            SegmentVisibleColumns.Add(differenceAttributeType.EnumValue);
                        }
                    }

                    foreach (var differenceAttributeType in customSegmentLinkColumnsLeft)
                    {
                        if (!gapAnalysisFilters.SyncColumnsWithAttributes)
                        {
                            FieldVisibleColumns.Add(differenceAttributeType.EnumValue);
                        }
                    }

                    foreach (var differenceAttributeType in customTableEntryColumnsLeft)
                    {
                        if (!gapAnalysisFilters.SyncColumnsWithAttributes)
                        {
                            TableVisibleColumns.Add(differenceAttributeType.EnumValue);
                        }
                    }
                }
                // The query template is read the same way. It stays set only when both
                // specifications use the same template Id, and only then are its custom attributes
                // added to the attribute sets, using the same mapping as
                // CreateOrLoadSpecificationFilter.
                if (QuerySpecificationDefinition != null && !string.IsNullOrEmpty(QuerySpecificationDefinition.CustomTemplateId))
                {
                    GapAnalysisFilter.CustomTemplate = ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(QuerySpecificationDefinition.CustomTemplateId, CustomTemplateType.SpecificationDefinition);
                    var customSegmentGroupColumnsRight = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.MessageCustomControls);
                    var customSegmentLinkColumnsRight = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.FieldCustomControls);
                    var customTableEntryColumnsRight = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.TableCustomControls);
                    // Example: both specifications with template Id X keep the template and add
                    // its columns as attributes, while differing Ids give visible columns only.
                    var theSameProfileAsReference = ReferenceSpecificationDefinition != null && ReferenceSpecificationDefinition.CustomTemplateId == QuerySpecificationDefinition.CustomTemplateId;
                    if (!theSameProfileAsReference)
                    {
                        GapAnalysisFilter.CustomTemplate = null;
                    }
                    // Message custom columns go to the segment visible columns and, for a shared
                    // template, to both segment-group-link and segment-link attributes. Because
                    // the column sets are HashSets, a key added by both the reference and the
                    // query pass appears once.
                    foreach (var differenceAttributeType in customSegmentGroupColumnsRight)
                    {
                        if(!gapAnalysisFilters.SyncColumnsWithAttributes)
                        {
                            SegmentVisibleColumns.Add(differenceAttributeType.EnumValue);
                        }
                        if (theSameProfileAsReference)
                        {
                            GapAnalysisFilter.SegmentGroupLinkAttributes.Add(differenceAttributeType);
                            GapAnalysisFilter.SegmentLinkAttributes.Add(differenceAttributeType);
                        }
                    }

                    foreach (var differenceAttributeType in customSegmentLinkColumnsRight)
                    {
                        if (!gapAnalysisFilters.SyncColumnsWithAttributes)
                        {
                            FieldVisibleColumns.Add(differenceAttributeType.EnumValue);
                        }
                        if (theSameProfileAsReference)
                        {
                            GapAnalysisFilter.FieldLinkAttributes.Add(differenceAttributeType);
                        }
                    }

                    foreach (var differenceAttributeType in customTableEntryColumnsRight)
                    {
                        if (!gapAnalysisFilters.SyncColumnsWithAttributes)
                        {
                            TableVisibleColumns.Add(differenceAttributeType.EnumValue);
                        }
                        if (theSameProfileAsReference)
                        {
                            GapAnalysisFilter.TableEntryAttributes.Add(differenceAttributeType);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
