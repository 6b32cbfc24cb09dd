/*
 * Handles the events of the gap analysis result presenter's view, filter panel, log filter
 * selectors and the editors it opens. Simple relays re-raise an incoming event to this presenter's
 * own subscribers, and only when one is attached. Context-menu handlers put a
 * GapAnalysisResultActionArgs into each menu entry's Value, and the menu action methods read it
 * back to hide differences, open the left or right editor, show examples or open comparison
 * controls. Filter changes write new filters into the view's GapAnalysisModel and then reapply
 * them; a filter panel change also recomputes the comparison first. Closed handlers detach what
 * they subscribed to, where they subscribed anything, and null the field holding the closed
 * presenter.
 */
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// The handlers the gap analysis result wires to its view, its filter panel, its log filter selector and the
    /// editors it opens: the grids' context-menu actions (hide the same differences, view definitions, examples,
    /// length/usage comparisons, field table entries) and the events relayed to the gap analysis.
    /// </summary>
    public partial class GapAnalysisResultControlPresenter
    {
        #region View events

        /// <summary>
        /// Re-raises the view's close click with the original sender and args; with no subscriber
        /// it does nothing.
        /// </summary>
        private void OnClose_Clicked(object sender, EventArgs e)
        {
            if (Close_Clicked != null)
            {
                Close_Clicked(sender, e);
            }
        }

        /// <summary>
        /// The same LockLibraryDocumentEventArgs object is passed on, so whatever a subscriber sets
        /// on it is visible to the code that raised the event.
        /// </summary>
        private void OnLockDocument_Required(object sender, LockLibraryDocumentEventArgs e)
        {
            if (LockDocument_Required != null)
            {
                LockDocument_Required(sender, e);
            }
        }

        /// <summary>
        /// Builds the context menu for a table grid cell; rows whose bound item is not a
        /// TableComparisonEntry get no actions, and e.Actions is left as it was.
        /// </summary>
        private void View_TableEntry_Actions_Needed(object sender, GapAnalysisResultActionsNeededEventArgs e)
        {
            try
            {
                if (!(e.DataBoundItem is TableComparisonEntry tableComparisonEntry))
                {
                    return;
                }
                // Both menu entries share this one args object (grid type, side, entry, column);
                // HideTableDifference and ViewTableDefinition later read it back from
                // MenuEntry.Value.
                GapAnalysisResultActionArgs value = new GapAnalysisResultActionArgs(GapAnalysisDifferenceGridType.Table, e.GapAnalysisSide, tableComparisonEntry, e.ColumnName);
                // Hiding is offered only with a table id, because the filter HideTableDifference
                // adds compares the TableId property against it.
                if (!string.IsNullOrEmpty(tableComparisonEntry.TableId))
                {
                    string displayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_HideTableDifference"), tableComparisonEntry.TableId);
                    e.Actions.Add(new MenuEntry
                    {
                        DisplayName = displayName,
                        GroupID = 1,
                        Value = value,
                        EventHandler = HideTableDifference
                    });
                }
                // The definition entry is offered on the left side always, and on the right side
                // only when the model's QueryLibraryDocument is set.
                if (e.GapAnalysisSide == GapAnalysisSide.Left || _view.GapAnalysisData.QueryLibraryDocument != null)
                {
                    string displayName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_ViewTableDefinition");
                    e.Actions.Add(new MenuEntry
                    {
                        DisplayName = displayName,
                        GroupID = 2,
                        Value = value,
                        EventHandler = ViewTableDefinition
                    });
                }
            }
            catch (Exception ex)
            {
                // Failures go to ManageException as ErrorType.Admin instead of propagating back
                // into the view that raised the event.
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        /// <summary>
        /// Each of the four task handlers passes its grid type, the view's selected row indexes and
        /// that grid's entry lists from both difference sets; only the lists differ between them.
        /// </summary>
        private void View_TriggerEventTask_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            CreateTaskActions(GapAnalysisDifferenceGridType.TriggerEvent, _view.SelectedTriggerEventComparisonIndexes,
                _view.GapAnalysisData.GapAnalysisDifferences1.TriggerEventComparisonsModel.TriggerEventComparisonEntries,
                _view.GapAnalysisData.GapAnalysisDifferences2.TriggerEventComparisonsModel.TriggerEventComparisonEntries, e);
        }

        private void View_SegmentTask_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            CreateTaskActions(GapAnalysisDifferenceGridType.Segment, _view.SelectedSegmentComparisonIndexes,
                _view.GapAnalysisData.GapAnalysisDifferences1.SegmentComparisonsModel.SegmentComparisonEntries,
                _view.GapAnalysisData.GapAnalysisDifferences2.SegmentComparisonsModel.SegmentComparisonEntries, e);
        }

        private void View_FieldTask_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            CreateTaskActions(GapAnalysisDifferenceGridType.Field, _view.SelectedFieldComparisonIndexes,
                _view.GapAnalysisData.GapAnalysisDifferences1.FieldComparisonsModel.FieldComparisonEntries,
                _view.GapAnalysisData.GapAnalysisDifferences2.FieldComparisonsModel.FieldComparisonEntries, e);
        }

        private void View_TableTask_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            CreateTaskActions(GapAnalysisDifferenceGridType.Table, _view.SelectedTableComparisonIndexes,
                _view.GapAnalysisData.GapAnalysisDifferences1.TableComparisonsModel.TableComparisonEntries,
                _view.GapAnalysisData.GapAnalysisDifferences2.TableComparisonsModel.TableComparisonEntries, e);
        }

        /// <summary>
        /// The update actions of the selected rows of a grid: the left and right entries at the same index.
        /// </summary>
        private void CreateTaskActions(GapAnalysisDifferenceGridType gridType, int[] selectedIndexes, IList leftEntries, IList rightEntries, GridViewActionsNeededEventArgs e)
        {
            try
            {
                // The list can stay empty (no selection or all indexes out of range);
                // CreateDifferenceActions is still called with it.
                var selectedEntries = new List<KeyValuePair<BaseComparisonEntry, BaseComparisonEntry>>();
                if (selectedIndexes != null)
                {
                    foreach (int index in selectedIndexes)
                    {
                        // An index is used only if it fits both lists: selecting 0 and 5 with six
                        // left and four right entries yields just the pair at index 0.
                        if (index >= 0 && index < leftEntries.Count && index < rightEntries.Count)
                        {
                            // Left and right rows at the same index are paired; items not derived
                            // from BaseComparisonEntry throw InvalidCastException, which the catch
                            // below reports.
                            selectedEntries.Add(new KeyValuePair<BaseComparisonEntry, BaseComparisonEntry>((BaseComparisonEntry)leftEntries[index], (BaseComparisonEntry)rightEntries[index]));
                        }
                    }
                }
                CreateDifferenceActions(gridType, selectedEntries, e);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        #endregion

        #region Filter panel events

        /// <summary>
        /// A filter panel change recomputes the whole profile comparison, not just the grid
        /// filtering.
        /// </summary>
        private void GapAnalysisFilterPresenter_GapAnalysisFilter_DataChanged(object sender, GapAnalysisFilterChangedEventArgs e)
        {
            try
            {
                GapAnalysisModel model = _view.GapAnalysisData;
                if (model != null)
                {
                    // Without a filter in the args the model keeps its current filter, but the
                    // comparison is still recomputed and reapplied.
                    if (e != null && e.GapAnalysisFilter != null)
                    {
                        model.GapAnalysisFilter = e.GapAnalysisFilter;
                    }
                    // The wait icon covers the recompute; the catch hides it as well so a failure
                    // does not leave it showing.
                    _view.ShowWaitIcon(ResourceUtil.GetResource(_resourceManager, "msgGapAnalysisComparing"));
                    ComputeProfileComparisonData(model);
                    // The model is set back on the view after ComputeProfileComparisonData has run
                    // on it, and only then are the filters applied.
                    _view.GapAnalysisData = model;
                    ApplyFilters();
                    _view.HideWaitIcon();
                    // Raised only after recompute and filtering succeed; with no model on the view
                    // nothing happens at all.
                    if (FilterElement_CheckedChanged != null)
                    {
                        FilterElement_CheckedChanged(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                _view.HideWaitIcon();
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        /// <summary>
        /// Relays the selection args unchanged, with this presenter as sender in place of the
        /// filter presenter.
        /// </summary>
        private void GapAnalysisFilterPresenter_Elements_SelectionChanged(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
        {
            if (Elements_SelectionChanged != null)
            {
                Elements_SelectionChanged(this, e);
            }
        }

        /// <summary>
        /// Columns are synced only when a model exists and its SyncColumnsWithAttributes is set;
        /// the event is raised either way, with EventArgs.Empty rather than the attribute args.
        /// </summary>
        private void GapAnalysisFilterPresenter_Attributes_SelectionChanged(object sender, GapAnalysisAttributesSelectionChangedEventArgs e)
        {
            try
            {
                if (_view.GapAnalysisData != null && _view.GapAnalysisData.SyncColumnsWithAttributes)
                {
                    SyncColumnsWithAttributes(e.SpecificationFilterType);
                }
                if (Attributes_SelectionChanged != null)
                {
                    Attributes_SelectionChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        private void GapAnalysisFilterPresenter_ExpandedPanel_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                // Segment shows the Segment grid, DataType the Field grid and Table the Table
                // grid; any other value, including the Message fallback passed to
                // EnumUtil.TryParse, shows the trigger event grid.
                switch (EnumUtil.TryParse<SpecificationFilterType>(e.Object, SpecificationFilterType.Message))
                {
                    case SpecificationFilterType.Segment:
                        _view.SetPanelVisible(GapAnalysisDifferenceGridType.Segment);
                        break;
                    case SpecificationFilterType.DataType:
                        _view.SetPanelVisible(GapAnalysisDifferenceGridType.Field);
                        break;
                    case SpecificationFilterType.Table:
                        _view.SetPanelVisible(GapAnalysisDifferenceGridType.Table);
                        break;
                    default:
                        _view.SetPanelVisible(GapAnalysisDifferenceGridType.TriggerEvent);
                        break;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        /// <summary>
        /// Relays the filter panel's check change with this presenter as sender and the original
        /// args.
        /// </summary>
        private void GapAnalysisFilterPresenter_FilterElement_CheckedChanged(object sender, EventArgs e)
        {
            if (FilterElement_CheckedChanged != null)
            {
                FilterElement_CheckedChanged(this, e);
            }
        }

        private void GapAnalysisDifferenceFilterControlPresenter_Closed(object sender, GapAnalysisDifferenceFilterClosedEventArgs e)
        {
            try
            {
                // Detaching here means a later Closed from the same filter presenter does not run
                // this handler again.
                if (sender is GapAnalysisDifferenceFilterControlPresenter presenter)
                {
                    presenter.Closed -= GapAnalysisDifferenceFilterControlPresenter_Closed;
                }
                // When the args carry no filter list, no model filters change and no event is
                // raised.
                if (e != null && e.Filters != null)
                {
                    // The returned list replaces the model's filters for that grid only; a grid
                    // type outside the four cases leaves the model unchanged, yet filtering is
                    // still reapplied.
                    switch (e.GridType)
                    {
                        case GapAnalysisDifferenceGridType.TriggerEvent:
                            _view.GapAnalysisData.TriggerEventDifferenceFilters = e.Filters;
                            break;
                        case GapAnalysisDifferenceGridType.Segment:
                            _view.GapAnalysisData.SegmentDifferenceFilters = e.Filters;
                            break;
                        case GapAnalysisDifferenceGridType.Field:
                            _view.GapAnalysisData.FieldDifferenceFilters = e.Filters;
                            break;
                        case GapAnalysisDifferenceGridType.Table:
                            _view.GapAnalysisData.TableDifferenceFilters = e.Filters;
                            break;
                    }
                    // Only the affected grid is refiltered, then
                    // DifferenceFilters_SelectionChanged tells subscribers the filters changed.
                    ApplyFilters(e.GridType);
                    OnDifferenceFilters_SelectionChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        private void OnDifferenceFilters_SelectionChanged()
        {
            if (DifferenceFilters_SelectionChanged != null)
            {
                DifferenceFilters_SelectionChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Log filter selector events

        /// <summary>
        /// Loading progress from the log filter selector and from both side selector controls comes
        /// through this one handler into UpdateMessageLoadingStatus.
        /// </summary>
        private void LogFilterSelectorPresenter_Loading_Step(object sender, LoadingProgressEventArgs e)
        {
            UpdateMessageLoadingStatus(e);
        }

        /// <summary>
        /// Cancel closes the selection without raising FilterSelectionChanged.
        /// </summary>
        private void LogFilterSelectorPresenter_Cancel_Clicked(object sender, EventArgs e)
        {
            CloseLogFilterSelection();
        }

        private void LogFilterSelectorPresenter_Next_Clicked(object sender, LogFilterSelectionEventArgs e)
        {
            try
            {
                // The selection is closed first; FilterSelectionChanged then carries the
                // selector's LogFilterSelectionEventArgs on with this presenter as sender.
                CloseLogFilterSelection();
                if (FilterSelectionChanged != null)
                {
                    FilterSelectionChanged(this, e);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        private void LogFilterSelectorPresenter_Closed(object sender, EventArgs e)
        {
            // All four handlers are detached before the field is cleared, so the closed
            // presenter's events stop reaching this one; with the field already null a repeated
            // Closed does nothing.
            if (_logFilterSelectorPresenter != null)
            {
                _logFilterSelectorPresenter.Loading_Step -= LogFilterSelectorPresenter_Loading_Step;
                _logFilterSelectorPresenter.Cancel_Clicked -= LogFilterSelectorPresenter_Cancel_Clicked;
                _logFilterSelectorPresenter.Next_Clicked -= LogFilterSelectorPresenter_Next_Clicked;
                _logFilterSelectorPresenter.Closed -= LogFilterSelectorPresenter_Closed;
                _logFilterSelectorPresenter = null;
            }
        }

        private void LogFilterSelectorControlPresenterLeft_Closed(object sender, EventArgs e)
        {
            // Detaches the left control's loading and closed handlers and clears its field.
            if (_logFilterSelectorControlPresenterLeft != null)
            {
                _logFilterSelectorControlPresenterLeft.Loading_Step -= LogFilterSelectorPresenter_Loading_Step;
                _logFilterSelectorControlPresenterLeft.Closed -= LogFilterSelectorControlPresenterLeft_Closed;
                _logFilterSelectorControlPresenterLeft = null;
            }
            // The left log filter selection is cleared even when the presenter field was already
            // null.
            _logFilterSelectionLeft = null;
        }

        private void LogFilterSelectorControlPresenterRight_Closed(object sender, EventArgs e)
        {
            // Mirror of the left side: detaches, clears the right presenter field, then the right
            // selection.
            if (_logFilterSelectorControlPresenterRight != null)
            {
                _logFilterSelectorControlPresenterRight.Loading_Step -= LogFilterSelectorPresenter_Loading_Step;
                _logFilterSelectorControlPresenterRight.Closed -= LogFilterSelectorControlPresenterRight_Closed;
                _logFilterSelectorControlPresenterRight = null;
            }
            _logFilterSelectionRight = null;
        }

        #endregion

        #region Editor events

        /// <summary>
        /// Editor closed handlers only clear the field holding the presenter; nothing is detached
        /// here.
        /// </summary>
        private void ProfileEditorControlPresenterLeft_Closed(object sender, EventArgs e)
        {
            _profileEditorControlPresenterLeft = null;
        }

        private void ProfileEditorControlPresenterRight_Closed(object sender, EventArgs e)
        {
            _profileEditorControlPresenterRight = null;
        }

        private void LibraryEditorPresenterLeft_Closed(object sender, EventArgs e)
        {
            _libraryEditorPresenterLeft = null;
        }

        private void LibraryEditorPresenterRight_Closed(object sender, EventArgs e)
        {
            _libraryEditorPresenterRight = null;
        }

        private void TableEditorPresenterLeft_Closed(object sender, EventArgs e)
        {
            _tableEditorPresenterLeft = null;
        }

        private void TableEditorPresenterRight_Closed(object sender, EventArgs e)
        {
            _tableEditorPresenterRight = null;
        }

        #endregion

        #region Menu actions

        private void HideTriggerEventDifference(MenuEntryEventArgs e)
        {
            // One filter on MsgStructID hides the trigger event rows with the chosen entry's
            // message structure.
            HideDifference(e, entry => new[] { new KeyValuePair<string, string>("MsgStructID", ((TriggerEventComparisonEntry)entry).MsgStructID) });
        }

        private void HideSegmentDifference(MenuEntryEventArgs e)
        {
            // Two properties produce a parenthesised group, so only segments matching both EventId
            // and Name are hidden.
            HideDifference(e, entry => new[]
            {
                new KeyValuePair<string, string>("EventId", ((SegmentComparisonEntry)entry).EventId),
                new KeyValuePair<string, string>("Name", ((SegmentComparisonEntry)entry).Name)
            });
        }

        private void HideFieldDifference(MenuEntryEventArgs e)
        {
            // The option is read when the action runs: with CompareFieldByPosition fields are
            // hidden by Position, otherwise by Name.
            bool byPosition = GapAnalysisOptionsUtil.IsFlagEnabled(_view.GapAnalysisData.GapAnalysisOptions, GapAnalysisOptions.CompareFieldByPosition);
            HideDifference(e, entry => new[]
            {
                byPosition ? new KeyValuePair<string, string>("Position", ((FieldComparisonEntry)entry).Position)
                           : new KeyValuePair<string, string>("Name", ((FieldComparisonEntry)entry).Name)
            });
        }

        private void HideTableDifference(MenuEntryEventArgs e)
        {
            HideDifference(e, entry => new[] { new KeyValuePair<string, string>("TableId", ((TableComparisonEntry)entry).TableId) });
        }

        /// <summary>
        /// Adds to the grid's difference filters the filters that leave out the entries equal to the chosen one
        /// (on the chosen side, for each property), then filters the grid again.
        /// </summary>
        private void HideDifference(MenuEntryEventArgs e, Func<BaseComparisonEntry, KeyValuePair<string, string>[]> properties)
        {
            try
            {
                // A missing menu entry, a Value of another type or an args without a comparison
                // entry ends the action silently.
                GapAnalysisResultActionArgs args = e != null && e.MenuEntry != null ? e.MenuEntry.Value as GapAnalysisResultActionArgs : null;
                if (args == null || args.ComparisonEntry == null)
                {
                    return;
                }

                // Selects the model's filter list for the grid; the new filters are added to the
                // list this property returns.
                List<GapAnalysisDifferenceFilterEntry> filters = null;
                switch (args.GridType)
                {
                    case GapAnalysisDifferenceGridType.TriggerEvent:
                        filters = _view.GapAnalysisData.TriggerEventDifferenceFilters;
                        break;
                    case GapAnalysisDifferenceGridType.Segment:
                        filters = _view.GapAnalysisData.SegmentDifferenceFilters;
                        break;
                    case GapAnalysisDifferenceGridType.Field:
                        filters = _view.GapAnalysisData.FieldDifferenceFilters;
                        break;
                    case GapAnalysisDifferenceGridType.Table:
                        filters = _view.GapAnalysisData.TableDifferenceFilters;
                        break;
                }

                // With properties A and B it adds "(A is not equal, And" then "B is not equal)"
                // with Or, which hides only rows equal on both; one property gives a single And
                // filter without parentheses.
                KeyValuePair<string, string>[] values = properties(args.ComparisonEntry);
                for (int i = 0; i < values.Length; i++)
                {
                    // Each filter is tied to the action's side, so rows are matched against that
                    // side's values.
                    filters.Add(new GapAnalysisDifferenceFilterEntry
                    {
                        Enabled = true,
                        GridType = args.GridType,
                        GapAnalysisSide = args.Side,
                        PropertyName = values[i].Key,
                        IsType = FilterIsType.IsNot,
                        OperationType = FilterOperationType.Equals,
                        Criteria = values[i].Value,
                        OperatorType = i == 0 ? OperatorType.And : OperatorType.Or,
                        OpeningParentheses = values.Length > 1 && i == 0 ? "(" : null,
                        ClosingParentheses = values.Length > 1 && i == values.Length - 1 ? ")" : null
                    });
                }

                // Only the grid the entry came from is refiltered before subscribers are notified.
                ApplyFilters(args.GridType);
                OnDifferenceFilters_SelectionChanged();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        private void ViewTriggerEventDefinition(MenuEntryEventArgs e)
        {
            try
            {
                // Opens the profile editor of the action's side and selects the message definition
                // by MsgStructID; if no editor is returned nothing is selected.
                if (e.MenuEntry.Value is GapAnalysisResultActionArgs args && args.ComparisonEntry is TriggerEventComparisonEntry entry)
                {
                    ProfileEditorControlPresenter presenter = OpenProfileEditor(args.Side);
                    if (presenter != null)
                    {
                        presenter.SelectMessageDefinition(entry.MsgStructID);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        private void ViewSegmentDefinition(MenuEntryEventArgs e)
        {
            try
            {
                // Segments are located in the profile editor by their event id and position.
                if (e.MenuEntry.Value is GapAnalysisResultActionArgs args && args.ComparisonEntry is SegmentComparisonEntry entry)
                {
                    ProfileEditorControlPresenter presenter = OpenProfileEditor(args.Side);
                    if (presenter != null)
                    {
                        presenter.SelectElementFromPosition(entry.EventId, entry.Position);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        private void ViewFieldDefinition(MenuEntryEventArgs e)
        {
            try
            {
                // A FieldType.Field entry opens the Segment tab, any other type the DataType tab,
                // at the entry's position.
                if (e.MenuEntry.Value is GapAnalysisResultActionArgs args && args.ComparisonEntry is FieldComparisonEntry entry)
                {
                    LibraryEditorPresenter presenter = OpenLibraryEditor(args.Side);
                    presenter.SelectField(entry.FieldType == Almevan.Shared.HL7.Specification.FieldType.Field ? TabLibrary.Segment : TabLibrary.DataType, entry.Position);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        private void ViewTableDefinition(MenuEntryEventArgs e)
        {
            try
            {
                // Opens the side's table editor at the entry's table id and its Value.
                if (e.MenuEntry.Value is GapAnalysisResultActionArgs args && args.ComparisonEntry is TableComparisonEntry entry)
                {
                    TableEditorPresenter presenter = OpenTableEditor(args.Side);
                    presenter.SelectTable(entry.TableId, entry.Value);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        private void ViewExamples(MenuEntryEventArgs e)
        {
            try
            {
                // Builds the example filters from grid type, side, entry and clicked property,
                // then opens the side's log filter selector with them; the comparison entry is not
                // type-checked here.
                if (e.MenuEntry.Value is GapAnalysisResultActionArgs args)
                {
                    OpenLogFilterSelectorControl(args.Side, GetViewExampleFilters(args.GridType, args.Side, args.ComparisonEntry, args.Property));
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        private void CompareLengthDifferenceInMessages(MenuEntryEventArgs e)
        {
            // The length and usage actions differ only in the attribute passed, which becomes the
            // model's CurrentAttribute.
            ShowFieldLengthAndUsageComparison(e, DifferenceAttributeType.Length);
        }

        private void CompareUsageDifferenceInMessages(MenuEntryEventArgs e)
        {
            ShowFieldLengthAndUsageComparison(e, DifferenceAttributeType.Usage);
        }

        /// <summary>
        /// Shows the lengths and usages the messages behind both profiles gave the field, the attribute compared first.
        /// </summary>
        private void ShowFieldLengthAndUsageComparison(MenuEntryEventArgs e, DifferenceAttributeType attribute)
        {
            try
            {
                if (e.MenuEntry.Value is GapAnalysisResultActionArgs args && args.ComparisonEntry is FieldComparisonEntry entry)
                {
                    // When no comparison model can be built for the field, no control is shown.
                    FieldLengthAndUsageComparisonModel model = GetFieldLengthAndUsageComparison(entry);
                    if (model != null)
                    {
                        model.CurrentAttribute = attribute;
                        // Left and right specification names label the two profiles in the
                        // comparison control.
                        model.Profile1 = _view.GapAnalysisData.LeftSpecificationName;
                        model.Profile2 = _view.GapAnalysisData.RightSpecificationName;
                        _view.ShowFieldLengthAndUsageComparisonControl().DisplayData(model);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        private void ShowFieldEntriesDifferences(MenuEntryEventArgs e)
        {
            try
            {
                if (e.MenuEntry.Value is GapAnalysisResultActionArgs args && args.ComparisonEntry is FieldComparisonEntry entry)
                {
                    // The field table differences use the entry with the reference and query
                    // documents and definitions held by the view's gap analysis model.
                    _view.ShowFieldTableDifferences(new FieldTableDifferencesModel(entry,
                        _view.GapAnalysisData.ReferenceLibraryDocument, _view.GapAnalysisData.ReferenceSpecificationDefinition,
                        _view.GapAnalysisData.QueryLibraryDocument, _view.GapAnalysisData.QuerySpecificationDefinition));
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Admin, ex);
            }
        }

        #endregion
    }
}
