/*
 * A WinForms control that lets the user choose which difference attributes a gap analysis filter
 * keeps for one kind of specification item: message, segment, data type or table. It also has two
 * checkboxes for entries that are present in only one of the two compared profiles. Assigning a
 * filter model fills a checked list from static attribute catalogues and custom columns, then
 * ticks the items found in the model's attribute sets. Each later user change is written back by
 * rebuilding those sets from the checked positions, so both directions depend on one fixed item
 * order. Handlers are detached around programmatic check changes so that syncing neither loops nor
 * overwrites the model, and user changes are reported outward through four events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Shared.Comparison;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Implements the presenter's view contract. The presenter receives this instance in the
    /// constructor and releases it on disposal.
    /// </summary>
    public class GapAnalysisFilterAttributeControl : BaseControl, IGapAnalysisFilterAttributeControlView
    {
        #region Member variables

        /// <summary>
        /// Presenter supplied by the caller. It is registered with in the constructor and
        /// unregistered in Dispose.
        /// </summary>
        private GapAnalysisFilterAttributeControlPresenter _presenter;
        /// <summary>
        /// Backing field for GapAnalysisFilter. The setter moves the DataChanged subscription from
        /// the previous model to the new one, and Dispose removes it.
        /// </summary>
        private GapAnalysisFilterModel _gapAnalysisFilter;

        #endregion

        #region Constructor

        /// <summary>
        /// The child controls are created before RegisterView, so they already exist when the
        /// presenter first receives the view.
        /// </summary>
        public GapAnalysisFilterAttributeControl(GapAnalysisFilterAttributeControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Forwards a model change only when the sender's ToString() names one of the attribute
        /// sets shown for the current SpecificationFilterType, passing the original sender and
        /// arguments on. In Segment mode, for example, "SegmentLinkAttributes" is raised again
        /// through GapAnalysisFilter_DataChanged, while "TableAttributes" is dropped. A null
        /// sender, or a filter type outside the four cases, forwards nothing.
        /// </summary>
        private void GapAnalysisFilterModel_DataChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                switch (SpecificationFilterType)
                {
                    case SpecificationFilterType.Message:
                        if (sender.ToString() == "MessageAttributes")
                        {
                            OnGapAnalysisFilter_DataChanged(sender, e);
                        }
                        break;
                    case SpecificationFilterType.Segment:
                        if (sender.ToString() == "SegmentAttributes" || sender.ToString() == "SegmentGroupLinkAttributes" || sender.ToString() == "SegmentLinkAttributes")
                        {
                            OnGapAnalysisFilter_DataChanged(sender, e);
                        }
                        break;
                    case SpecificationFilterType.DataType:
                        if (sender.ToString() == "DataTypeAttributes" || sender.ToString() == "FieldLinkAttributes")
                        {
                            OnGapAnalysisFilter_DataChanged(sender, e);
                        }
                        break;
                    case SpecificationFilterType.Table:
                        if (sender.ToString() == "TableAttributes" || sender.ToString() == "TableEntryAttributes")
                        {
                            OnGapAnalysisFilter_DataChanged(sender, e);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Only raises events. A checked state raises Attributes_SelectAllClicked and an unchecked
        /// one raises Attributes_UnselectAllClicked, and both are followed by
        /// Attributes_SelectionChanged. The list items are checked or cleared by
        /// SelectAllAttributes and UnselectAllAttributes, not here.
        /// </summary>
        private void chkSelectAllAttributes_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSelectAllAttributes.Checked)
            {
                OnAttributes_SelectAllClicked(sender, e);
            }
            else
            {
                OnAttributes_UnselectAllClicked(sender, e);
            }

            OnAttributes_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Runs the same synchronisation as a selection change, so a double-click also re-reads the
        /// checked items into the model and refreshes the select-all box.
        /// </summary>
        private void lstAttributes_DoubleClick(object sender, EventArgs e)
        {
            lstAttributes_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Writes the list's checked items into the model, sets the select-all box to a tri-state
        /// summary, and only then raises Attributes_SelectionChanged.
        /// </summary>
        private void lstAttributes_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Detached so that setting CheckState below does not run
                // chkSelectAllAttributes_CheckedChanged. That handler would otherwise raise
                // select-all or unselect-all events for a change the user made on the list itself.
                chkSelectAllAttributes.CheckedChanged -= chkSelectAllAttributes_CheckedChanged;

                UpdateSpecificationFilter();

                // The zero test comes first, so an empty list gives Unchecked. Otherwise all items
                // checked gives Checked and anything in between gives Indeterminate; 3 of 5
                // checked, for example, gives Indeterminate.
                chkSelectAllAttributes.CheckState = (lstAttributes.CheckedItems.Count == 0) ? CheckState.Unchecked : ((lstAttributes.CheckedItems.Count == lstAttributes.Items.Count) ? CheckState.Checked : CheckState.Indeterminate);

                chkSelectAllAttributes.CheckedChanged += chkSelectAllAttributes_CheckedChanged;
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so the caller still sees the exception and
                // Attributes_SelectionChanged is not raised for this change.
                ErrorUtil.LogError(ex);
                throw;
            }

            OnAttributes_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Copies the select-all state onto both missing-entry boxes. Their handlers are detached,
        /// so that neither box writes the filter or resets this box on its own, and the filter is
        /// then written once for both. An Indeterminate state reads as Checked and so ticks both
        /// boxes.
        /// </summary>
        private void chkSelectAllMissingEntries_CheckedChanged(object sender, EventArgs e)
        {
            chkMissingInReferenceProfile.CheckedChanged -= chkMissingInReferenceProfile_CheckedChanged;
            chkMissingInComparedProfile.CheckedChanged -= chkMissingInComparedProfile_CheckedChanged;

            chkMissingInReferenceProfile.Checked = chkSelectAllMissingEntries.Checked;
            chkMissingInComparedProfile.Checked = chkSelectAllMissingEntries.Checked;

            UpdateSpecificationFilter();

            chkMissingInReferenceProfile.CheckedChanged += chkMissingInReferenceProfile_CheckedChanged;
            chkMissingInComparedProfile.CheckedChanged += chkMissingInComparedProfile_CheckedChanged;

            OnAttributes_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Writes the new state into the model first, then derives the select-all box from both
        /// missing-entry boxes. Neither box checked gives Unchecked, both give Checked, and exactly
        /// one gives Indeterminate.
        /// </summary>
        private void chkMissingInReferenceProfile_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Detached so that assigning CheckState does not run
                // chkSelectAllMissingEntries_CheckedChanged. An Indeterminate result reads as
                // Checked, so that handler would copy it onto both boxes and undo a single-box
                // choice.
                chkSelectAllMissingEntries.CheckedChanged -= chkSelectAllMissingEntries_CheckedChanged;

                UpdateSpecificationFilter();

                chkSelectAllMissingEntries.CheckState = ((!chkMissingInComparedProfile.Checked && !chkMissingInReferenceProfile.Checked) ? CheckState.Unchecked : 
                                                        ((chkMissingInComparedProfile.Checked && chkMissingInReferenceProfile.Checked) ? CheckState.Checked : CheckState.Indeterminate));

                chkSelectAllMissingEntries.CheckedChanged += chkSelectAllMissingEntries_CheckedChanged;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw;
            }

            OnAttributes_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Mirrors the reference-profile handler. The summary reads both boxes, so it does not
        /// matter which box raised the event.
        /// </summary>
        private void chkMissingInComparedProfile_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                chkSelectAllMissingEntries.CheckedChanged -= chkSelectAllMissingEntries_CheckedChanged;

                UpdateSpecificationFilter();

                chkSelectAllMissingEntries.CheckState = ((!chkMissingInComparedProfile.Checked && !chkMissingInReferenceProfile.Checked) ? CheckState.Unchecked :
                                                        ((chkMissingInComparedProfile.Checked && chkMissingInReferenceProfile.Checked) ? CheckState.Checked : CheckState.Indeterminate));

                chkSelectAllMissingEntries.CheckedChanged += chkSelectAllMissingEntries_CheckedChanged;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                throw;
            }

            OnAttributes_SelectionChanged(sender, e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Chooses which attribute catalogue the list shows and which model sets are read and
        /// written. It must be set before GapAnalysisFilter, because only the filter setter
        /// rebuilds the list; changing it afterwards leaves the old items in place.
        /// </summary>
        public SpecificationFilterType SpecificationFilterType { get; set; }

        /// <summary>
        /// Assigning a model rebuilds the list items and then ticks them from the model, in that
        /// order, because UpdateSelectedAttributes checks items by position in the freshly built
        /// list. Assigning null only drops the subscription and leaves the list as it was.
        /// </summary>
        public GapAnalysisFilterModel GapAnalysisFilter
        {
            get
            {
                return _gapAnalysisFilter;
            }
            set
            {
                try
                {
                    // The old model is unsubscribed first, so re-assigning the same instance ends
                    // with a single DataChanged subscription rather than two.
                    if (_gapAnalysisFilter != null) 
                    {
                        _gapAnalysisFilter.DataChanged -= GapAnalysisFilterModel_DataChanged;
                    }

                    _gapAnalysisFilter = value;

                    if (GapAnalysisFilter != null)
                    {
                        GapAnalysisFilter.DataChanged += GapAnalysisFilterModel_DataChanged;

                        InitializeDisplay();

                        UpdateSelectedAttributes();
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Write-only. Formats the localised resource text with the given name and uses the result
        /// as the caption of chkMissingInReferenceProfile. A null or empty name leaves the current
        /// caption unchanged.
        /// </summary>
        public string ReferenceProfileName
        {
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    string s = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSpecificationFilterAttributeMissingAttribute");

                    chkMissingInReferenceProfile.Text = string.Format(s, value);
                }
            }
        }

        /// <summary>
        /// Uses the same resource text as ReferenceProfileName, formatted with the compared
        /// profile's name, for chkMissingInComparedProfile. A null or empty name likewise changes
        /// nothing.
        /// </summary>
        public string ComparedProfileName
        {
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    string s = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSpecificationFilterAttributeMissingAttribute");

                    chkMissingInComparedProfile.Text = string.Format(s, value);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks every item by position and then writes the filter once. Checking does not change
        /// the list selection, so lstAttributes_SelectedIndexChanged does not run. As a result,
        /// neither the select-all box nor Attributes_SelectionChanged is touched here.
        /// </summary>
        public void SelectAllAttributes()
        {
            for (int i = 0; i < lstAttributes.Items.Count; i++)
            {
                lstAttributes.SetItemChecked(i, true);
            }

            UpdateSpecificationFilter();
        }

        /// <summary>
        /// Clears each checked item and writes the filter once. Like SelectAllAttributes, it
        /// neither updates the select-all box nor raises Attributes_SelectionChanged.
        /// </summary>
        public void UnselectAllAttributes()
        {
            foreach (int index in lstAttributes.CheckedIndices)
            {
                lstAttributes.SetItemChecked(index, false);
            }

            UpdateSpecificationFilter();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Raised with the model's original sender when one of the attribute sets belonging to the
        /// current filter type changes.
        /// </summary>
        public event EventHandler<EventArgs> GapAnalysisFilter_DataChanged;

        /// <summary>
        /// Raised by the select-all box when it becomes checked, and the unselect event when it
        /// becomes unchecked. The box does not change the list items itself.
        /// </summary>
        public event EventHandler<EventArgs> Attributes_SelectAllClicked;

        public event EventHandler<EventArgs> Attributes_UnselectAllClicked;

        /// <summary>
        /// Raised after each user change to the list or to any of the three checkboxes. For the
        /// list and the missing-entry boxes, the model has already been written when it fires.
        /// </summary>
        public event EventHandler<EventArgs> Attributes_SelectionChanged;

        #endregion

        #region Invocation methods

        /// <summary>
        /// Each On method raises its event only when it has at least one subscriber, passing the
        /// sender and arguments through unchanged.
        /// </summary>
        protected void OnGapAnalysisFilter_DataChanged(object sender, EventArgs e)
        {
            if (GapAnalysisFilter_DataChanged != null)
            {
                GapAnalysisFilter_DataChanged(sender, e);
            }
        }

        protected void OnAttributes_SelectAllClicked(object sender, EventArgs e)
        {
            if (Attributes_SelectAllClicked != null)
            {
                Attributes_SelectAllClicked(sender, e);
            }
        }

        protected void OnAttributes_UnselectAllClicked(object sender, EventArgs e)
        {
            if (Attributes_UnselectAllClicked != null)
            {
                Attributes_UnselectAllClicked(sender, e);
            }
        }

        protected void OnAttributes_SelectionChanged(object sender, EventArgs e)
        {
            if (Attributes_SelectionChanged != null)
            {
                Attributes_SelectionChanged(sender, e);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Rebuilds the list items for the current filter type from static attribute dictionaries
        /// and, except in Message mode, from the model's custom columns. Checks are applied
        /// afterwards by UpdateSelectedAttributes.
        /// </summary>
        private void InitializeDisplay()
        {
            if (GapAnalysisFilter == null)
            {
                return;
            }

            // Detached while the data source is replaced. Otherwise any selection change caused by
            // the rebinding would run UpdateSpecificationFilter before the items carry the model's
            // checks, overwriting the model's attribute sets with whatever the list shows.
            lstAttributes.SelectedIndexChanged -= lstAttributes_SelectedIndexChanged;

            // The order here fixes the positions that both other sync methods rely on: definition
            // attributes first, then link attributes, then custom columns. Each dictionary's
            // values must come out in the same order as the matching
            // GetGapAnalysisDifferenceAttributeList result, because items are matched to
            // attributes only by position.
            List<string> items = new List<string>();

            switch (SpecificationFilterType)
            {
                case SpecificationFilterType.Message:
                    foreach (KeyValuePair<DifferenceAttributeType, string> kvp in MessageDefinition.GetGapAnalysisDifferenceAttributeDictionary())
                    {
                        items.Add(kvp.Value);
                    }
                    break;
                case SpecificationFilterType.Segment:
                    foreach (KeyValuePair<DifferenceAttributeType, string> kvp in SegmentDefinition.GetGapAnalysisDifferenceAttributeDictionary())
                    {
                        items.Add(kvp.Value);
                    }
                    foreach (KeyValuePair<DifferenceAttributeType, string> kvp in SegmentLink.GetGapAnalysisDifferenceAttributeDictionary())
                    {
                        items.Add(kvp.Value);
                    }
                    // Segment mode takes its custom columns from MessageCustomControls, and the
                    // same kind is used when checks are read and written. The list shows each
                    // column by its display name.
                    foreach (CustomColumn c in GapAnalysisFilter.GetCustomColumns(SpecificationDefinitionCustomControlType.MessageCustomControls))
                    {
                        items.Add(c.DisplayName);
                    }
                    break;
                case SpecificationFilterType.DataType:
                    foreach (KeyValuePair<DifferenceAttributeType, string> kvp in FieldDefinition.GetGapAnalysisDifferenceAttributeDictionary())
                    {
                        items.Add(kvp.Value);
                    }
                    // The field link catalogue depends on the model's GapAnalysisOptions, so the
                    // list length can vary with the options. The same options are passed when
                    // checks are read and written.
                    foreach (KeyValuePair<DifferenceAttributeType, string> kvp in FieldLink.GetGapAnalysisDifferenceAttributeDictionary(GapAnalysisFilter.GapAnalysisOptions))
                    {
                        items.Add(kvp.Value);
                    }
                    foreach (CustomColumn c in GapAnalysisFilter.GetCustomColumns(SpecificationDefinitionCustomControlType.FieldCustomControls))
                    {
                        items.Add(c.DisplayName);
                    }
                    break;
                case SpecificationFilterType.Table:
                    foreach (KeyValuePair<DifferenceAttributeType, string> kvp in Almevan.Shared.Table.Table.GetGapAnalysisDifferenceAttributeDictionary())
                    {
                        items.Add(kvp.Value);
                    }
                    foreach (KeyValuePair<DifferenceAttributeType, string> kvp in TableEntry.GetGapAnalysisDifferenceAttributeDictionary())
                    {
                        items.Add(kvp.Value);
                    }
                    foreach (CustomColumn c in GapAnalysisFilter.GetCustomColumns(SpecificationDefinitionCustomControlType.TableCustomControls))
                    {
                        items.Add(c.DisplayName);
                    }
                    break;
            }

            // Items are bound as plain strings; only their positions link them back to attributes.
            lstAttributes.DataSource = items;

            lstAttributes.SelectedIndexChanged += lstAttributes_SelectedIndexChanged;
        }

        /// <summary>
        /// Ticks list items and missing-entry boxes from the model's attribute sets, then derives
        /// both select-all boxes. All five handlers are detached first, since each programmatic
        /// change could otherwise write a half-updated state back into the model and raise
        /// selection events.
        /// </summary>
        private void UpdateSelectedAttributes()
        {
            if (GapAnalysisFilter == null)
            {
                return;
            }

            lstAttributes.SelectedIndexChanged -= lstAttributes_SelectedIndexChanged;
          
            chkMissingInComparedProfile.CheckedChanged -= chkMissingInComparedProfile_CheckedChanged;
            chkMissingInReferenceProfile.CheckedChanged -= chkMissingInReferenceProfile_CheckedChanged;
            chkSelectAllMissingEntries.CheckedChanged -= chkSelectAllMissingEntries_CheckedChanged;

            chkSelectAllAttributes.CheckedChanged -= chkSelectAllAttributes_CheckedChanged;
            
            List<DifferenceAttributeType> defDifferenceAttributes;
            // Start position of the next block of items. In Segment mode, with 4 definition and 3
            // link attributes, link items start at 4 and custom columns at 7.
            int differenceAttributeIndex;

            switch (this.SpecificationFilterType)
            {
                case SpecificationFilterType.Message:
                    // Message mode has only definition attributes. Item i is checked when the
                    // attribute at position i of the catalogue list is in MessageAttributes, and
                    // the loop stops at whichever of the list and the catalogue is shorter.
                    defDifferenceAttributes = MessageDefinition.GetGapAnalysisDifferenceAttributeList();

                    for (int i = 0; i < defDifferenceAttributes.Count && i < lstAttributes.Items.Count; i++)
                    {
                        lstAttributes.SetItemChecked(i, GapAnalysisFilter.MessageAttributes.Contains(defDifferenceAttributes[i]));
                    }

                    // The mapping is crossed: the reference-profile box shows PresenceInCompared
                    // and the compared-profile box shows PresenceInReference.
                    // UpdateSpecificationFilter writes them back the same way round.
                    chkMissingInReferenceProfile.Checked = GapAnalysisFilter.MessageAttributes.Contains(DifferenceAttributeType.PresenceInCompared);
                    chkMissingInComparedProfile.Checked = GapAnalysisFilter.MessageAttributes.Contains(DifferenceAttributeType.PresenceInReference);

                    break;
                case SpecificationFilterType.Segment:
                    defDifferenceAttributes = SegmentDefinition.GetGapAnalysisDifferenceAttributeList();

                    for (int i = 0; i < defDifferenceAttributes.Count && i < lstAttributes.Items.Count; i++)
                    {
                        lstAttributes.SetItemChecked(i, GapAnalysisFilter.SegmentAttributes.Contains(defDifferenceAttributes[i]));
                    }

                    differenceAttributeIndex = defDifferenceAttributes.Count;

                    defDifferenceAttributes = SegmentLink.GetGapAnalysisDifferenceAttributeList();

                    for (int i = 0; i < defDifferenceAttributes.Count && i < lstAttributes.Items.Count; i++)
                    {
                        // This bound keeps the offset position inside the list, because the loop
                        // condition compares only i, not the offset, with the item count.
                        if (lstAttributes.Items.Count > differenceAttributeIndex + i)
                        {
                            lstAttributes.SetItemChecked(differenceAttributeIndex + i, GapAnalysisFilter.SegmentLinkAttributes.Contains(defDifferenceAttributes[i]));
                        }
                    }

                    differenceAttributeIndex += defDifferenceAttributes.Count;
                    
                    // Custom-column checks are read from SegmentLinkAttributes, the same set the
                    // missing-entry boxes read. When writing, link and custom-column choices go
                    // into both SegmentGroupLinkAttributes and SegmentLinkAttributes.
                    defDifferenceAttributes = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.MessageCustomControls);

                    for (int i = 0; i < defDifferenceAttributes.Count && i < lstAttributes.Items.Count; i++)
                    {
                        if (lstAttributes.Items.Count > differenceAttributeIndex + i)
                        {
                            lstAttributes.SetItemChecked(differenceAttributeIndex + i, GapAnalysisFilter.SegmentLinkAttributes.Contains(defDifferenceAttributes[i]));
                        }
                    }

                    chkMissingInReferenceProfile.Checked = GapAnalysisFilter.SegmentLinkAttributes.Contains(DifferenceAttributeType.PresenceInCompared);
                    chkMissingInComparedProfile.Checked = GapAnalysisFilter.SegmentLinkAttributes.Contains(DifferenceAttributeType.PresenceInReference);

                    break;
                case SpecificationFilterType.DataType:
                    // Same three-block layout as Segment: definition items are read from
                    // DataTypeAttributes, while link items, custom columns and missing flags come
                    // from FieldLinkAttributes.
                    defDifferenceAttributes = FieldDefinition.GetGapAnalysisDifferenceAttributeList();

                    for (int i = 0; i < defDifferenceAttributes.Count && i < lstAttributes.Items.Count; i++)
                    {
                        lstAttributes.SetItemChecked(i, GapAnalysisFilter.DataTypeAttributes.Contains(defDifferenceAttributes[i]));
                    }

                    differenceAttributeIndex = defDifferenceAttributes.Count;

                    defDifferenceAttributes = FieldLink.GetGapAnalysisDifferenceAttributeList(GapAnalysisFilter.GapAnalysisOptions);

                    for (int i = 0; i < defDifferenceAttributes.Count && i < lstAttributes.Items.Count; i++)
                    {
                        if (lstAttributes.Items.Count > differenceAttributeIndex + i)
                        {
                            lstAttributes.SetItemChecked(differenceAttributeIndex + i, GapAnalysisFilter.FieldLinkAttributes.Contains(defDifferenceAttributes[i]));
                        }
                    }

                    differenceAttributeIndex += defDifferenceAttributes.Count;

                    defDifferenceAttributes = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.FieldCustomControls);

                    for (int i = 0; i < defDifferenceAttributes.Count && i < lstAttributes.Items.Count; i++)
                    {
                        if (lstAttributes.Items.Count > differenceAttributeIndex + i)
                        {
                            lstAttributes.SetItemChecked(differenceAttributeIndex + i, GapAnalysisFilter.FieldLinkAttributes.Contains(defDifferenceAttributes[i]));
                        }
                    }

                    chkMissingInReferenceProfile.Checked = GapAnalysisFilter.FieldLinkAttributes.Contains(DifferenceAttributeType.PresenceInCompared);
                    chkMissingInComparedProfile.Checked = GapAnalysisFilter.FieldLinkAttributes.Contains(DifferenceAttributeType.PresenceInReference);

                    break;
                case SpecificationFilterType.Table:
                    // Table items are read from TableAttributes, while entry items, custom columns
                    // and missing flags come from TableEntryAttributes.
                    defDifferenceAttributes = Almevan.Shared.Table.Table.GetGapAnalysisDifferenceAttributeList();

                    for (int i = 0; i < defDifferenceAttributes.Count && i < lstAttributes.Items.Count; i++)
                    {
                        lstAttributes.SetItemChecked(i, GapAnalysisFilter.TableAttributes.Contains(defDifferenceAttributes[i]));
                    }

                    differenceAttributeIndex = defDifferenceAttributes.Count;

                    defDifferenceAttributes = TableEntry.GetGapAnalysisDifferenceAttributeList();

                    for (int i = 0; i < defDifferenceAttributes.Count && i < lstAttributes.Items.Count; i++)
                    {
                        if (lstAttributes.Items.Count > differenceAttributeIndex + i)
                        {
                            lstAttributes.SetItemChecked(differenceAttributeIndex + i, GapAnalysisFilter.TableEntryAttributes.Contains(defDifferenceAttributes[i]));
                        }
                    }

                    differenceAttributeIndex += defDifferenceAttributes.Count;
                    
                    defDifferenceAttributes = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.TableCustomControls);

                    for (int i = 0; i < defDifferenceAttributes.Count && i < lstAttributes.Items.Count; i++)
                    {
                        if (lstAttributes.Items.Count > differenceAttributeIndex + i)
                        {
                            lstAttributes.SetItemChecked(differenceAttributeIndex + i, GapAnalysisFilter.TableEntryAttributes.Contains(defDifferenceAttributes[i]));
                        }
                    }

                    chkMissingInReferenceProfile.Checked = GapAnalysisFilter.TableEntryAttributes.Contains(DifferenceAttributeType.PresenceInCompared);
                    chkMissingInComparedProfile.Checked = GapAnalysisFilter.TableEntryAttributes.Contains(DifferenceAttributeType.PresenceInReference);

                    break;
            }

            // Both missing-entry boxes checked gives Checked, exactly one gives Indeterminate, and
            // neither gives Unchecked.
            chkSelectAllMissingEntries.CheckState = (chkMissingInComparedProfile.Checked && chkMissingInReferenceProfile.Checked) ?
                                                      CheckState.Checked :
                                                      (chkMissingInComparedProfile.Checked || chkMissingInReferenceProfile.Checked) ?
                                                        CheckState.Indeterminate :
                                                        CheckState.Unchecked;
            
            // Equality is tested first here, so an empty list (0 of 0) gives Checked, unlike the
            // selection handler. With 5 items, 2 checked gives Indeterminate and 0 gives
            // Unchecked.
            chkSelectAllAttributes.CheckState = (lstAttributes.CheckedItems.Count == lstAttributes.Items.Count) ? CheckState.Checked :
                                                    ((lstAttributes.CheckedItems.Count > 0) ? CheckState.Indeterminate : CheckState.Unchecked);

            // Handlers are reattached only after both summary boxes are set, so those assignments
            // raise nothing.
            chkSelectAllMissingEntries.CheckedChanged += chkSelectAllMissingEntries_CheckedChanged;
            chkSelectAllAttributes.CheckedChanged += chkSelectAllAttributes_CheckedChanged;
            chkMissingInComparedProfile.CheckedChanged += chkMissingInComparedProfile_CheckedChanged;
            chkMissingInReferenceProfile.CheckedChanged += chkMissingInReferenceProfile_CheckedChanged;
            lstAttributes.SelectedIndexChanged += lstAttributes_SelectedIndexChanged;
        }

        /// <summary>
        /// Builds fresh attribute sets from the checked positions and the two missing-entry boxes,
        /// then assigns them, replacing the model's previous sets. Does nothing when no model is
        /// assigned.
        /// </summary>
        private void UpdateSpecificationFilter()
        {
            if (GapAnalysisFilter == null)
            {
                return;
            }

            List<DifferenceAttributeType> defDifferenceAttributes, fieldLinkDefDifferenceAttributes, tableEntryDefDifferenceAttributes;

            HashSet<DifferenceAttributeType> referenceDifferenceAttributes, fieldLinkReferenceDifferenceAttributes, tableEntryReferenceDifferenceAttributes;

            List<DifferenceAttributeType> customColumnDifferenceAttributes;

            switch (SpecificationFilterType)
            {
                case SpecificationFilterType.Message:
                    {
                        // Message mode writes one set. Checked positions beyond the definition
                        // catalogue are ignored.
                        defDifferenceAttributes = MessageDefinition.GetGapAnalysisDifferenceAttributeList();

                        HashSet<DifferenceAttributeType> messageAttributes = new HashSet<DifferenceAttributeType>();

                        // Missing-entry flags go into every set the current mode writes, using the
                        // same crossed mapping that is used when they are read.
                        if (chkMissingInReferenceProfile.Checked)
                        {
                            messageAttributes.Add(DifferenceAttributeType.PresenceInCompared);
                        }

                        if (chkMissingInComparedProfile.Checked)
                        {
                            messageAttributes.Add(DifferenceAttributeType.PresenceInReference);
                        }

                        foreach (int index in lstAttributes.CheckedIndices)
                        {
                            if (index < defDifferenceAttributes.Count)
                            {
                                messageAttributes.Add(defDifferenceAttributes[index]);
                            }
                        }

                        GapAnalysisFilter.MessageAttributes = messageAttributes;

                        break;
                    }
                case SpecificationFilterType.Segment:
                    {
                        // Segment mode writes three sets. Definition checks go to
                        // SegmentAttributes only, while link and custom-column checks go to both
                        // SegmentGroupLinkAttributes and SegmentLinkAttributes. The missing-entry
                        // flags go into all three.
                        defDifferenceAttributes = SegmentDefinition.GetGapAnalysisDifferenceAttributeList();
                        fieldLinkDefDifferenceAttributes = SegmentLink.GetGapAnalysisDifferenceAttributeList();
                        customColumnDifferenceAttributes = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.MessageCustomControls);

                        referenceDifferenceAttributes = new HashSet<DifferenceAttributeType>();
                        fieldLinkReferenceDifferenceAttributes = new HashSet<DifferenceAttributeType>();
                        tableEntryReferenceDifferenceAttributes = new HashSet<DifferenceAttributeType>();

                        if (chkMissingInReferenceProfile.Checked)
                        {
                            referenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInCompared);
                            fieldLinkReferenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInCompared);
                            tableEntryReferenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInCompared);
                        }
                        
                        if (chkMissingInComparedProfile.Checked)
                        {
                            referenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInReference);
                            fieldLinkReferenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInReference);
                            tableEntryReferenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInReference);
                        }
                        
                        // The position picks the block. With 4 definition, 3 link and 2
                        // custom-column attributes, index 2 is definition[2]. Index 5 gives 5-4=1,
                        // so link[1]. Index 8 gives 8-4=4, not below 3, then 8-4-3=1, so
                        // custom[1]. Index 9 gives 2, which is past every block, and is ignored.
                        foreach (int index in lstAttributes.CheckedIndices)
                        {
                            if (index < defDifferenceAttributes.Count)
                            {
                                referenceDifferenceAttributes.Add(defDifferenceAttributes[index]);
                            }
                            else if (index - defDifferenceAttributes.Count < fieldLinkDefDifferenceAttributes.Count)
                            {
                                fieldLinkReferenceDifferenceAttributes.Add(fieldLinkDefDifferenceAttributes[index - defDifferenceAttributes.Count]);
                                tableEntryReferenceDifferenceAttributes.Add(fieldLinkDefDifferenceAttributes[index - defDifferenceAttributes.Count]);
                            }
                            else if (index - defDifferenceAttributes.Count - fieldLinkDefDifferenceAttributes.Count < customColumnDifferenceAttributes.Count)
                            {
                                fieldLinkReferenceDifferenceAttributes.Add(customColumnDifferenceAttributes[index - defDifferenceAttributes.Count - fieldLinkDefDifferenceAttributes.Count]);
                                tableEntryReferenceDifferenceAttributes.Add(customColumnDifferenceAttributes[index - defDifferenceAttributes.Count - fieldLinkDefDifferenceAttributes.Count]);
                            }
                        }

                        GapAnalysisFilter.SegmentAttributes = referenceDifferenceAttributes;
                        GapAnalysisFilter.SegmentGroupLinkAttributes = fieldLinkReferenceDifferenceAttributes;
                        GapAnalysisFilter.SegmentLinkAttributes = tableEntryReferenceDifferenceAttributes;

                        break;
                    }
                case SpecificationFilterType.DataType:
                    {
                        // DataType mode writes definition checks to DataTypeAttributes, and link
                        // plus custom-column checks to FieldLinkAttributes. The link catalogue
                        // again depends on GapAnalysisOptions, matching the list built in
                        // InitializeDisplay.
                        defDifferenceAttributes = FieldDefinition.GetGapAnalysisDifferenceAttributeList();
                        fieldLinkDefDifferenceAttributes = FieldLink.GetGapAnalysisDifferenceAttributeList(GapAnalysisFilter.GapAnalysisOptions);
                        customColumnDifferenceAttributes = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.FieldCustomControls);

                        referenceDifferenceAttributes = new HashSet<DifferenceAttributeType>();
                        fieldLinkReferenceDifferenceAttributes = new HashSet<DifferenceAttributeType>();

                        if (chkMissingInReferenceProfile.Checked)
                        {
                            referenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInCompared);
                            fieldLinkReferenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInCompared);
                        }

                        if (chkMissingInComparedProfile.Checked)
                        {
                            referenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInReference);
                            fieldLinkReferenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInReference);
                        }

                        foreach (int index in lstAttributes.CheckedIndices)
                        {
                            if (index < defDifferenceAttributes.Count)
                            {
                                referenceDifferenceAttributes.Add(defDifferenceAttributes[index]);
                            }
                            else if (index - defDifferenceAttributes.Count < fieldLinkDefDifferenceAttributes.Count)
                            {
                                fieldLinkReferenceDifferenceAttributes.Add(fieldLinkDefDifferenceAttributes[index - defDifferenceAttributes.Count]);
                            }
                            else if (index - defDifferenceAttributes.Count - fieldLinkDefDifferenceAttributes.Count < customColumnDifferenceAttributes.Count)
                            {
                                fieldLinkReferenceDifferenceAttributes.Add(customColumnDifferenceAttributes[index - defDifferenceAttributes.Count - fieldLinkDefDifferenceAttributes.Count]);
                            }
                        }

                        GapAnalysisFilter.DataTypeAttributes = referenceDifferenceAttributes;
                        GapAnalysisFilter.FieldLinkAttributes = fieldLinkReferenceDifferenceAttributes;
                        
                        break;
                    }
                case SpecificationFilterType.Table:
                    {
                        // Table mode writes table checks to TableAttributes, and entry plus
                        // custom-column checks to TableEntryAttributes.
                        defDifferenceAttributes = Almevan.Shared.Table.Table.GetGapAnalysisDifferenceAttributeList();
                        tableEntryDefDifferenceAttributes = TableEntry.GetGapAnalysisDifferenceAttributeList();
                        customColumnDifferenceAttributes = GapAnalysisFilter.GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType.TableCustomControls);

                        tableEntryReferenceDifferenceAttributes = new HashSet<DifferenceAttributeType>();
                        referenceDifferenceAttributes = new HashSet<DifferenceAttributeType>();
                        
                        if (chkMissingInReferenceProfile.Checked)
                        {
                            referenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInCompared);
                            tableEntryReferenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInCompared);
                        }
                        
                        if (chkMissingInComparedProfile.Checked)
                        {
                            referenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInReference);
                            tableEntryReferenceDifferenceAttributes.Add(DifferenceAttributeType.PresenceInReference);
                        }
                        
                        foreach (int index in lstAttributes.CheckedIndices)
                        {
                            if (index < defDifferenceAttributes.Count)
                            {
                                referenceDifferenceAttributes.Add(defDifferenceAttributes[index]);
                            }
                            else if (index - defDifferenceAttributes.Count < tableEntryDefDifferenceAttributes.Count)
                            {
                                tableEntryReferenceDifferenceAttributes.Add(tableEntryDefDifferenceAttributes[index - defDifferenceAttributes.Count]);
                            }
                            else if (index - defDifferenceAttributes.Count - tableEntryDefDifferenceAttributes.Count < customColumnDifferenceAttributes.Count)
                            {
                                tableEntryReferenceDifferenceAttributes.Add(customColumnDifferenceAttributes[index - defDifferenceAttributes.Count - tableEntryDefDifferenceAttributes.Count]);
                            }
                        }

                        GapAnalysisFilter.TableAttributes = referenceDifferenceAttributes;
                        GapAnalysisFilter.TableEntryAttributes = tableEntryReferenceDifferenceAttributes;

                        break;
                    }
            }
        }
                        
        #endregion

        #region Base class methods

        /// <summary>
        /// Detaches every handler this control attached, including its model subscription, so the
        /// model's DataChanged list no longer references this control. It then unregisters the view
        /// from the presenter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Any exception while detaching is swallowed, so the component container and the
                // base class are still disposed.
                try
                {
                    chkSelectAllAttributes.CheckedChanged -= chkSelectAllAttributes_CheckedChanged;
                    lstAttributes.DoubleClick -= lstAttributes_DoubleClick;
                    lstAttributes.SelectedIndexChanged -= lstAttributes_SelectedIndexChanged;

                    chkSelectAllMissingEntries.CheckedChanged -= chkSelectAllMissingEntries_CheckedChanged;
                    chkMissingInReferenceProfile.CheckedChanged -= chkMissingInReferenceProfile_CheckedChanged;
                    chkMissingInComparedProfile.CheckedChanged -= chkMissingInComparedProfile_CheckedChanged;

                    if (_gapAnalysisFilter != null)
                    {
                        _gapAnalysisFilter.DataChanged -= GapAnalysisFilterModel_DataChanged;
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the five child controls, applies their localised layout from the control's
        /// resources, and attaches the handlers that the sync methods temporarily detach.
        /// CheckOnClick lets a single click toggle an item's check.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GapAnalysisFilterAttributeControl));
            this.lstAttributes = new System.Windows.Forms.CheckedListBox();
            this.chkSelectAllAttributes = new System.Windows.Forms.CheckBox();
            this.chkMissingInReferenceProfile = new System.Windows.Forms.CheckBox();
            this.chkMissingInComparedProfile = new System.Windows.Forms.CheckBox();
            this.chkSelectAllMissingEntries = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lstAttributes
            // 
            resources.ApplyResources(this.lstAttributes, "lstAttributes");
            this.lstAttributes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstAttributes.CheckOnClick = true;
            this.lstAttributes.FormattingEnabled = true;
            this.lstAttributes.Name = "lstAttributes";
            this.lstAttributes.SelectedIndexChanged += new System.EventHandler(this.lstAttributes_SelectedIndexChanged);
            this.lstAttributes.DoubleClick += new System.EventHandler(this.lstAttributes_DoubleClick);
            // 
            // chkSelectAllAttributes
            // 
            resources.ApplyResources(this.chkSelectAllAttributes, "chkSelectAllAttributes");
            this.chkSelectAllAttributes.Name = "chkSelectAllAttributes";
            this.chkSelectAllAttributes.UseVisualStyleBackColor = true;
            this.chkSelectAllAttributes.CheckedChanged += new System.EventHandler(this.chkSelectAllAttributes_CheckedChanged);
            // 
            // chkMissingInReferenceProfile
            // 
            resources.ApplyResources(this.chkMissingInReferenceProfile, "chkMissingInReferenceProfile");
            this.chkMissingInReferenceProfile.Name = "chkMissingInReferenceProfile";
            this.chkMissingInReferenceProfile.UseVisualStyleBackColor = true;
            this.chkMissingInReferenceProfile.CheckedChanged += new System.EventHandler(this.chkMissingInReferenceProfile_CheckedChanged);
            // 
            // chkMissingInComparedProfile
            // 
            resources.ApplyResources(this.chkMissingInComparedProfile, "chkMissingInComparedProfile");
            this.chkMissingInComparedProfile.Name = "chkMissingInComparedProfile";
            this.chkMissingInComparedProfile.UseVisualStyleBackColor = true;
            this.chkMissingInComparedProfile.CheckedChanged += new System.EventHandler(this.chkMissingInComparedProfile_CheckedChanged);
            // 
            // chkSelectAllMissingEntries
            // 
            resources.ApplyResources(this.chkSelectAllMissingEntries, "chkSelectAllMissingEntries");
            this.chkSelectAllMissingEntries.Name = "chkSelectAllMissingEntries";
            this.chkSelectAllMissingEntries.UseVisualStyleBackColor = true;
            this.chkSelectAllMissingEntries.CheckedChanged += new System.EventHandler(this.chkSelectAllMissingEntries_CheckedChanged);
            // 
            // GapAnalysisFilterAttributeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkSelectAllMissingEntries);
            this.Controls.Add(this.chkMissingInComparedProfile);
            this.Controls.Add(this.chkMissingInReferenceProfile);
            this.Controls.Add(this.lstAttributes);
            this.Controls.Add(this.chkSelectAllAttributes);
            this.Name = "GapAnalysisFilterAttributeControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Tri-state summary of the list. Its own changes only raise the select and unselect
        /// events.
        /// </summary>
        private System.Windows.Forms.CheckBox chkSelectAllAttributes;
        /// <summary>
        /// Positional list: index ranges map to definition, link and custom-column attributes in
        /// the order InitializeDisplay builds them.
        /// </summary>
        private System.Windows.Forms.CheckedListBox lstAttributes;
        /// <summary>
        /// Its checked state stands for DifferenceAttributeType.PresenceInCompared in the model
        /// sets.
        /// </summary>
        private System.Windows.Forms.CheckBox chkMissingInReferenceProfile;
        /// <summary>
        /// Its checked state stands for DifferenceAttributeType.PresenceInReference in the model
        /// sets.
        /// </summary>
        private System.Windows.Forms.CheckBox chkMissingInComparedProfile;
        /// <summary>
        /// Summary of the two missing-entry boxes. Its own changes are copied onto both of them.
        /// </summary>
        private System.Windows.Forms.CheckBox chkSelectAllMissingEntries;
        #endregion
    }
}
