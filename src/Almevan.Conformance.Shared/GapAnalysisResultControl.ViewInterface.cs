/*
 * Implements the view side of the gap analysis result screen: it reports selected rows and visible
 * columns, opens related dialogs through NavigationManager and returns their presenters, and
 * re-raises control events as view events. Each difference kind (trigger event, segment, field,
 * table) has three grids, a left, a right and a tasks grid, and RefreshGrid treats them as one
 * group. RefreshGrid applies the filtered index sets held by GapAnalysisData to all three grids of
 * a kind at once. UpdateSpecificationNames and UpdateSpecificationStatus read the same
 * GapAnalysisData to set labels, images and read-only state, and both do nothing while it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Properties;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Resource = Almevan.Conformance.Shared.Resources.Resource;

namespace Almevan.Conformance.Shared
{
    public partial class GapAnalysisResultControl : BaseControl, IGapAnalysisResultControlView
    {
        #region Events

        #region Routed events


        #endregion

        #region Locally handled events


        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Indexes are read from the left-hand grid only and come in SelectedRows order; they are
        /// grid row indexes, the same numbering RefreshGrid matches against the filtered entry
        /// index sets.
        /// </summary>
        public int[] SelectedSegmentComparisonIndexes => grdSegment1.SelectedRows.Select(entry => entry.Index).ToArray();
        public int[] SelectedFieldComparisonIndexes => grdField1.SelectedRows.Select(entry => entry.Index).ToArray();
        public int[] SelectedTableComparisonIndexes => grdTable1.SelectedRows.Select(entry => entry.Index).ToArray();

        /// <summary>
        /// Column names come from the left-hand grid of each pair; SetColumnsVisibility applies one
        /// name set to both grids of a pair, so the left grid stands for the pair.
        /// </summary>
        public HashSet<string> TriggerEventVisibleColumns => grdTriggerEvent1.GetVisibleColumnFieldNames();
        public HashSet<string> SegmentVisibleColumns => grdSegment1.GetVisibleColumnFieldNames();
        public HashSet<string> FieldVisibleColumns => grdField1.GetVisibleColumnFieldNames();
        public HashSet<string> TableVisibleColumns => grdTable1.GetVisibleColumnFieldNames();

        #endregion

        /// <summary>
        /// Unlike the other Show methods, this passes the control itself rather than TopForm; each
        /// Show method returns the presenter of the view it opened so the caller can drive that
        /// view.
        /// </summary>
        public GapAnalysisFilterControlPresenter ShowGapAnalysisFilter()
        {
            return NavigationManager.Instance.ShowGapAnalysisFilter(this);
        }

        public LogFilterSelectorControlPresenter ShowLogFilterSelector()
        {
            return NavigationManager.Instance.ShowLogFilterSelector(TopForm, "Filter Messages");
        }

        public LogFilterSelectorControlPresenter ShowLogFilterSelectorControl()
        {
            return NavigationManager.Instance.ShowLogFilterSelectorControl(TopForm, "View examples");
        }

        public ProfileEditorControlPresenter ShowProfileEditor(string title)
        {
            return NavigationManager.Instance.ShowProfileEditor(TopForm, title);
        }

        public LibraryEditorPresenter ShowLibraryEditor()
        {
            return NavigationManager.Instance.ShowLibraryEditor(TopForm, false);
        }

        /// <summary>
        /// Qualified explicitly because this NavigationManager from Almevan.Shared.UI is a
        /// different type from the one the other methods use; the second argument is passed as
        /// null.
        /// </summary>
        public TableEditorPresenter ShowTableEditor()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowTableEditor(TopForm, null);
        }

        public GapAnalysisDifferenceFilterControlPresenter ShowGapAnalysisDifferenceFilter(string title)
        {
            return NavigationManager.Instance.ShowGapAnalysisDifferenceFilter(TopForm, title);
        }

        public void CloseLogFilterSelector()
        {
            NavigationManager.Instance.CloseLogFilterSelector();
        }

        #region Routed events

        /// <summary>
        /// The null-conditional invoke makes raising with no subscribers a no-op; the sender of the
        /// source control is passed on unchanged.
        /// </summary>
        protected void OnFilter_Clicked(object sender, EventArgs e)
        {
            Filter_Clicked?.Invoke(sender, e);
        }

        protected void OnClose_Click(object sender, EventArgs e)
        {
            Close_Clicked?.Invoke(sender, e);
        }

        #endregion

        #region Locally handled events

        protected void OnExpandedPanel_Changed(object sender, ObjectEventArgs e)
        {
            ExpandedPanel_Changed?.Invoke(sender, e);
        }

        protected void OnDifference_FilterClicked(object sender, ObjectEventArgs e)
        {
            Difference_FilterClicked?.Invoke(sender, e);
        }

        protected void OnModification_Requested(object sender, GapAnalysisModificationEventArgs e)
        {
            Modification_Requested?.Invoke(sender, e);
        }

        protected void OnTriggerEventTask_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            TriggerEventTask_Actions_Needed?.Invoke(sender, e);
        }

        protected void OnSegmentTask_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            SegmentTask_Actions_Needed?.Invoke(sender, e);
        }

        protected void OnFieldTask_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            FieldTask_Actions_Needed?.Invoke(sender, e);
        }

        protected void OnTableTask_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            TableTask_Actions_Needed?.Invoke(sender, e);
        }

        /// <summary>
        /// Unlike the other raisers, this takes no sender and reports the control itself as the
        /// sender.
        /// </summary>
        protected void OnTriggerEventEntry_Actions_Needed(GapAnalysisResultActionsNeededEventArgs e)
        {
            TriggerEventEntry_Actions_Needed?.Invoke(this, e);
        }

        #endregion

        /// <summary>
        /// Reapplies the current filter to one difference kind. The tasks grid's vertical position
        /// is saved, row visibility of the left, right and tasks grids is set between BeginUpdate
        /// and EndUpdate so the grids are not redrawn per row, then the grids are refreshed, laid
        /// out and the position restored. A null index set means unfiltered and shows every row.
        /// One set drives all three grids, so row i must describe the same entry in each. A value
        /// outside the four cases changes nothing.
        /// </summary>
        public void RefreshGrid(GapAnalysisDifferenceGridType gridType)
        {
            int position;
            bool isFilteredRowsEmpty;

            switch (gridType)
            {
                case GapAnalysisDifferenceGridType.TriggerEvent:
                    // Read before any visibility change, because hiding rows alters the scroll
                    // range; a hidden scrollbar counts as position 0.
                    position = grdTriggerEventTasks.TableElement.VScrollBar.Visibility == ElementVisibility.Visible ? grdTriggerEventTasks.TableElement.VScrollBar.Value : 0;
                    grdTriggerEvent1.BeginUpdate();
                    grdTriggerEvent2.BeginUpdate();
                    grdTriggerEventTasks.BeginUpdate();
                    // Null, not empty, means unfiltered: an empty set hides every row and still
                    // marks the filter button as active.
                    isFilteredRowsEmpty = GapAnalysisData.FilteredTriggerEventEntryIndexes == null;

                    foreach (GridViewRowInfo row in grdTriggerEvent1.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredTriggerEventEntryIndexes.Contains(row.Index); }
                    foreach (GridViewRowInfo row in grdTriggerEvent2.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredTriggerEventEntryIndexes.Contains(row.Index); }
                    foreach (GridViewRowInfo row in grdTriggerEventTasks.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredTriggerEventEntryIndexes.Contains(row.Index); }

                    grdTriggerEventTasks.EndUpdate();
                    grdTriggerEvent2.EndUpdate();
                    grdTriggerEvent1.EndUpdate();

                    // Refresh and layout come after EndUpdate, so the scrollbar Maximum reflects
                    // the new visible rows before the saved position is checked against it.
                    grdTriggerEvent1.RefreshData();
                    grdTriggerEvent2.RefreshData();
                    grdTriggerEventTasks.RefreshData();
                    grdTriggerEvent1.TableElement.UpdateLayout();
                    grdTriggerEvent2.TableElement.UpdateLayout();
                    grdTriggerEventTasks.TableElement.UpdateLayout();

                    // The saved value is restored only while it is below the new Maximum; if
                    // filtering shortened the list below it, the grid keeps whatever position the
                    // refresh left.
                    if (position < grdTriggerEventTasks.TableElement.VScrollBar.Maximum)
                    {
                        SetScrollBarValue(position, grdTriggerEventTasks.TableElement.VScrollBar);
                    }

                    // Shows the plain row count when unfiltered, otherwise filtered count over
                    // total: a set of 3 indexes against 10 rows gives "3 / 10".
                    SetTriggerEventHeaderLabel(isFilteredRowsEmpty ? grdTriggerEvent1.RowCount.ToString() : $"{GapAnalysisData.FilteredTriggerEventEntryIndexes.Count} / {grdTriggerEvent1.RowCount}");
                    // The filter button is marked active exactly when a filter set exists.
                    ManageFilterButton(pbTriggerEventFilter, !isFilteredRowsEmpty);
                    return;

                case GapAnalysisDifferenceGridType.Segment:
                    // Runs before the scroll position is read and the grids are updated; the
                    // trigger event and table cases have no such step.
                    InitializeSegmentComboboxColumns();

                    position = grdSegmentTasks.TableElement.VScrollBar.Visibility == ElementVisibility.Visible ? grdSegmentTasks.TableElement.VScrollBar.Value : 0;
                    grdSegment1.BeginUpdate();
                    grdSegment2.BeginUpdate();
                    grdSegmentTasks.BeginUpdate();
                    isFilteredRowsEmpty = GapAnalysisData.FilteredSegmentEntryIndexes == null;

                    foreach (GridViewRowInfo row in grdSegment1.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredSegmentEntryIndexes.Contains(row.Index); }
                    foreach (GridViewRowInfo row in grdSegment2.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredSegmentEntryIndexes.Contains(row.Index); }
                    foreach (GridViewRowInfo row in grdSegmentTasks.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredSegmentEntryIndexes.Contains(row.Index); }

                    grdSegmentTasks.EndUpdate();
                    grdSegment2.EndUpdate();
                    grdSegment1.EndUpdate();

                    grdSegment1.RefreshData();
                    grdSegment2.RefreshData();
                    grdSegmentTasks.RefreshData();
                    grdSegment1.TableElement.UpdateLayout();
                    grdSegment2.TableElement.UpdateLayout();
                    grdSegmentTasks.TableElement.UpdateLayout();

                    if (position < grdSegmentTasks.TableElement.VScrollBar.Maximum)
                    {
                        SetScrollBarValue(position, grdSegmentTasks.TableElement.VScrollBar);
                    }

                    SetSegmentHeaderLabel(isFilteredRowsEmpty ? grdSegment1.RowCount.ToString() : $"{GapAnalysisData.FilteredSegmentEntryIndexes.Count} / {grdSegment1.RowCount}");
                    ManageFilterButton(pbSegmentFilter, !isFilteredRowsEmpty);
                    return;

                case GapAnalysisDifferenceGridType.Field:
                    // As in the segment case, this runs before the scroll position is read and the
                    // grids are updated.
                    InitializeFieldComboboxColumns();

                    position = grdFieldTasks.TableElement.VScrollBar.Visibility == ElementVisibility.Visible ? grdFieldTasks.TableElement.VScrollBar.Value : 0;
                    grdField1.BeginUpdate();
                    grdField2.BeginUpdate();
                    grdFieldTasks.BeginUpdate();
                    isFilteredRowsEmpty = GapAnalysisData.FilteredFieldEntryIndexes == null;

                    foreach (GridViewRowInfo row in grdField1.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredFieldEntryIndexes.Contains(row.Index); }
                    foreach (GridViewRowInfo row in grdField2.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredFieldEntryIndexes.Contains(row.Index); }
                    foreach (GridViewRowInfo row in grdFieldTasks.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredFieldEntryIndexes.Contains(row.Index); }

                    grdFieldTasks.EndUpdate();
                    grdField2.EndUpdate();
                    grdField1.EndUpdate();

                    grdField1.RefreshData();
                    grdField2.RefreshData();
                    grdFieldTasks.RefreshData();
                    grdField1.TableElement.UpdateLayout();
                    grdField2.TableElement.UpdateLayout();
                    grdFieldTasks.TableElement.UpdateLayout();

                    if (position < grdFieldTasks.TableElement.VScrollBar.Maximum)
                    {
                        SetScrollBarValue(position, grdFieldTasks.TableElement.VScrollBar);
                    }

                    SetFieldHeaderLabel(isFilteredRowsEmpty ? grdField1.RowCount.ToString() : $"{GapAnalysisData.FilteredFieldEntryIndexes.Count} / {grdField1.RowCount}");
                    ManageFilterButton(pbFieldFilter, !isFilteredRowsEmpty);
                    return;

                case GapAnalysisDifferenceGridType.Table:
                    // Same sequence as the other cases, applied to the table grids and
                    // FilteredTableEntryIndexes.
                    position = grdTableTasks.TableElement.VScrollBar.Visibility == ElementVisibility.Visible ? grdTableTasks.TableElement.VScrollBar.Value : 0;
                    grdTable1.BeginUpdate();
                    grdTable2.BeginUpdate();
                    grdTableTasks.BeginUpdate();
                    isFilteredRowsEmpty = GapAnalysisData.FilteredTableEntryIndexes == null;

                    foreach (GridViewRowInfo row in grdTable1.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredTableEntryIndexes.Contains(row.Index); }
                    foreach (GridViewRowInfo row in grdTable2.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredTableEntryIndexes.Contains(row.Index); }
                    foreach (GridViewRowInfo row in grdTableTasks.Rows) { row.IsVisible = isFilteredRowsEmpty || GapAnalysisData.FilteredTableEntryIndexes.Contains(row.Index); }

                    grdTableTasks.EndUpdate();
                    grdTable2.EndUpdate();
                    grdTable1.EndUpdate();

                    grdTable1.RefreshData();
                    grdTable2.RefreshData();
                    grdTableTasks.RefreshData();
                    grdTable1.TableElement.UpdateLayout();
                    grdTable2.TableElement.UpdateLayout();
                    grdTableTasks.TableElement.UpdateLayout();

                    if (position < grdTableTasks.TableElement.VScrollBar.Maximum)
                    {
                        SetScrollBarValue(position, grdTableTasks.TableElement.VScrollBar);
                    }

                    SetTableHeaderLabel(isFilteredRowsEmpty ? grdTable1.RowCount.ToString() : $"{GapAnalysisData.FilteredTableEntryIndexes.Count} / {grdTable1.RowCount}");
                    ManageFilterButton(pbTableFilter, !isFilteredRowsEmpty);
                    return;
            }
        }

        /// <summary>
        /// Leaves the labels, image and tooltip untouched while GapAnalysisData is null. The
        /// sending direction picks both the small image and its tooltip; any value other than the
        /// three named directions falls to the no-flow image.
        /// </summary>
        public void UpdateSpecificationNames()
        {
            if (GapAnalysisData != null)
            {
                lblLeftSpecificationName.Text = GapAnalysisData.LeftSpecificationName;
                lblRightSpecificationName.Text = GapAnalysisData.RightSpecificationName;

                switch (GapAnalysisData.SendingSystemType)
                {
                    case ComparisonSendingSystemType.Bidirectional:
                        picSendingSystemType.Image = Properties.Resources.GapAnalysisFiltersType_Bidirectional_Small;
                        tipMain.SetToolTip(picSendingSystemType, ResourceUtil.GetResource(Resource.ResourceManager, "tipGapAnalysisSendingBidirectional"));
                        break;
                    case ComparisonSendingSystemType.LeftToRight:
                        picSendingSystemType.Image = Properties.Resources.GapAnalysisFiltersType_LeftToRight_Small;
                        tipMain.SetToolTip(picSendingSystemType, ResourceUtil.GetResource(Resource.ResourceManager, "tipGapAnalysisSendingTo"));
                        break;
                    case ComparisonSendingSystemType.RightToLeft:
                        picSendingSystemType.Image = Properties.Resources.GapAnalysisFiltersType_RightToLeft_Small;
                        tipMain.SetToolTip(picSendingSystemType, ResourceUtil.GetResource(Resource.ResourceManager, "tipGapAnalysisSendingFrom"));
                        break;
                    default:
                        picSendingSystemType.Image = Properties.Resources.GapAnalysisFiltersType_NoFlow_Small;
                        tipMain.SetToolTip(picSendingSystemType, ResourceUtil.GetResource(Resource.ResourceManager, "tipGapAnalysisSendingNone"));
                        break;
                }
            }
        }

        /// <summary>
        /// Left grids follow ReferenceLibraryDocument and right grids QueryLibraryDocument. A
        /// missing document shows the read-only image and makes its side's grids read-only; a
        /// present one makes its side read-only when LibraryDocumentUtil reports it read-only or
        /// locked by another.
        /// </summary>
        public void UpdateSpecificationStatus()
        {
            if (GapAnalysisData != null)
            {
                var leftDocument = GapAnalysisData.ReferenceLibraryDocument;
                var rightDocument = GapAnalysisData.QueryLibraryDocument;

                picLeftSpecificationStatus.Image = leftDocument != null ? DocumentSelectionTreeModel.GetDocumentStatusImage(leftDocument) : ResourceBranding.ReadOnly;
                picRightSpecificationStatus.Image = rightDocument != null ? DocumentSelectionTreeModel.GetDocumentStatusImage(rightDocument) : ResourceBranding.ReadOnly;

                // A picture left without an image gets an empty tooltip.
                picLeftSpecificationStatus.ToolTipText = picLeftSpecificationStatus.Image != null ? DocumentSelectionTreeModel.GetDocumentToolTip(leftDocument) : string.Empty;
                picRightSpecificationStatus.ToolTipText = picRightSpecificationStatus.Image != null ? DocumentSelectionTreeModel.GetDocumentToolTip(rightDocument) : string.Empty;

                var leftIsReadOnly = leftDocument == null || ServerAdapter.LibraryDocumentUtil.IsReadOnlyOrLockedByOther(leftDocument);
                var rightIsReadOnly = rightDocument == null || ServerAdapter.LibraryDocumentUtil.IsReadOnlyOrLockedByOther(rightDocument);

                // Grids ending in 1 are the left side and grids ending in 2 the right side, across
                // all four difference kinds.
                grdTriggerEvent1.ReadOnly = leftIsReadOnly;
                grdTriggerEvent2.ReadOnly = rightIsReadOnly;

                grdSegment1.ReadOnly = leftIsReadOnly;
                grdSegment2.ReadOnly = rightIsReadOnly;

                grdField1.ReadOnly = leftIsReadOnly;
                grdField2.ReadOnly = rightIsReadOnly;

                grdTable1.ReadOnly = leftIsReadOnly;
                grdTable2.ReadOnly = rightIsReadOnly;
            }
        }

        /// <summary>
        /// Passes straight through to ExpandPanel so the presenter can reach it through the view
        /// interface.
        /// </summary>
        public void SetPanelVisible(GapAnalysisDifferenceGridType gridType)
        {
            ExpandPanel(gridType);
        }

        /// <summary>
        /// Maps the filter type to its left and right grid pair plus their ColumnVisibilityChanged
        /// handlers; Message maps to the trigger event grids and DataType to the field grids. An
        /// unmatched type leaves both grids null, so nothing changes.
        /// </summary>
        public void SetColumnsVisibility(SpecificationFilterType gridType, HashSet<string> visibleColumns)
        {
            CxGridView grid1 = null, grid2 = null;
            EventHandler<RadPropertyChangedEventArgs> grid1ColumnVisibilityChanged = null, grid2ColumnVisibilityChanged = null;
            switch (gridType)
            {
                case SpecificationFilterType.Message:
                    grid1 = grdTriggerEvent1;
                    grid2 = grdTriggerEvent2;
                    grid1ColumnVisibilityChanged = grdTriggerEvent1_ColumnVisibilityChanged;
                    grid2ColumnVisibilityChanged = grdTriggerEvent2_ColumnVisibilityChanged;
                    break;

                case SpecificationFilterType.Segment:
                    grid1 = grdSegment1;
                    grid2 = grdSegment2;
                    grid1ColumnVisibilityChanged = grdSegment1_ColumnVisibilityChanged;
                    grid2ColumnVisibilityChanged = grdSegment2_ColumnVisibilityChanged;
                    break;

                case SpecificationFilterType.DataType:
                    grid1 = grdField1;
                    grid2 = grdField2;
                    grid1ColumnVisibilityChanged = grdField1_ColumnVisibilityChanged;
                    grid2ColumnVisibilityChanged = grdField2_ColumnVisibilityChanged;
                    break;

                case SpecificationFilterType.Table:
                    grid1 = grdTable1;
                    grid2 = grdTable2;
                    grid1ColumnVisibilityChanged = grdTable1_ColumnVisibilityChanged;
                    grid2ColumnVisibilityChanged = grdTable2_ColumnVisibilityChanged;
                    break;
            }

            if (grid1 != null && grid2 != null)
            {
                // Handlers are detached while visibility is set, so these programmatic changes do
                // not raise them; they are reattached after best fit, leaving the subscription as
                // it was when the handler was already attached.
                grid1.ColumnVisibilityChanged -= grid1ColumnVisibilityChanged;
                grid2.ColumnVisibilityChanged -= grid2ColumnVisibilityChanged;

                // Names from both grids are combined, matching by Name, so a column present in
                // only one grid is still visited; the null checks below skip the grid that lacks
                // it.
                var columnKeys = grid1.Columns.Union(grid2.Columns, (x, y) => x.Name == y.Name).Select(entry => entry.Name);

                foreach (var key in columnKeys)
                {
                    var column1 = grid1.Columns[key];

                    if (column1 != null)
                    {
                        // Columns that disallow hiding stay visible whatever the set holds; others
                        // show only when their name is in visibleColumns. With {"Usage"}, a
                        // hideable "Length" column is hidden while a non-hideable "Name" column
                        // stays. visibleColumns must not be null once a hideable column is
                        // reached.
                        column1.IsVisible = !column1.AllowHide || visibleColumns.Contains(key);
                    }

                    var column2 = grid2.Columns[key];

                    if (column2 != null)
                    {
                        column2.IsVisible = !column2.AllowHide || visibleColumns.Contains(key);
                    }
                }

                // Widths are refit to the displayed cells only after all visibility changes, so
                // newly shown columns are sized too.
                grid1.BestFitColumns(BestFitColumnMode.DisplayedDataCells);
                grid2.BestFitColumns(BestFitColumnMode.DisplayedDataCells);

                grid1.ColumnVisibilityChanged += grid1ColumnVisibilityChanged;
                grid2.ColumnVisibilityChanged += grid2ColumnVisibilityChanged;
            }
        }

        public FieldTableDifferencesPresenter ShowFieldTableDifferences(FieldTableDifferencesModel data)
        {
            return NavigationManager.Instance.ShowFieldTableDifferences(TopForm, data);
        }

        public FieldLengthAndUsageComparisonControlPresenter ShowFieldLengthAndUsageComparisonControl()
        {
            return NavigationManager.Instance.ShowFieldLengthAndUsageComparisonControl(TopForm);
        }

        /// <summary>
        /// Replaces any control of exactly the same runtime type in the left panel with the given
        /// one; controls of other types, including subclasses of that type, stay. A null control
        /// changes nothing.
        /// </summary>
        public void AddSpecificationFilter(Control control)
        {
            if (control != null)
            {
                // Iterates over a copied list, since removing from Controls while enumerating it
                // directly would invalidate the enumerator.
                foreach (var matchingControl in new List<Control>(CollectionUtil.GetListFromEnumerator<Control>(splitContainer1.Panel1.Controls.GetEnumerator())))
                {
                    if (matchingControl.GetType() == control.GetType())
                    {
                        splitContainer1.Panel1.Controls.Remove(matchingControl);
                    }
                }

                control.Dock = DockStyle.Fill;
                splitContainer1.Panel1.Controls.Add(control);
            }
        }
    }
}
