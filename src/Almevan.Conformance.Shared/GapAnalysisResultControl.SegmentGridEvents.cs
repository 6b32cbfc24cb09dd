/*
 * Event handlers that keep the trigger-event and segment comparison grids in step. Each left grid
 * (suffix 1) pairs with a right grid (suffix 2) and, where one exists, with a tasks grid whose
 * rows match the left grid by index. Selection, scroll position, column width and column
 * visibility changes are copied from the grid that raised them to its partners through shared
 * helpers. The partners' own handlers are detached during each copy so the change does not bounce
 * back. Segment edits and formatting on the left grid use the reference document, the reference
 * specification and GapAnalysisDifferences1, and the right grid uses the query ones and
 * GapAnalysisDifferences2. Every handler except the action handlers catches exceptions and logs
 * them instead of letting them reach the grid.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.Util;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Conformance.Shared.Presentation;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Almevan.Conformance.Shared
{
    public partial class GapAnalysisResultControl : BaseControl, IGapAnalysisResultControlView
    {
        #region grdTriggerEvent2 Event handlers

        /// <summary>
        /// Acts only when the menu opens over a column header, so data-cell menus and other menus
        /// pass through unchanged.
        /// </summary>
        private void grdTriggerEvent2_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            try
            {
                var contextMenuProvider = e.ContextMenuProvider as GridHeaderCellElement;
                if (contextMenuProvider != null)
                {
                    // The second argument is true when columns are not synced with attributes. The
                    // third is true when at least one column is hidden yet still offered in the
                    // column chooser. Example: if one of five columns is hidden with
                    // VisibleInColumnChooser true, the count is 1 and the argument is true; a
                    // hidden column kept out of the chooser does not count.
                    HideHeaderContextMenuOptions(e.ContextMenu, !GapAnalysisData.SyncColumnsWithAttributes, grdTriggerEvent2.Columns.Count(entry => (!entry.IsVisible && entry.VisibleInColumnChooser)) > 0);
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }
        /// <summary>
        /// Copies the right trigger-event grid's selection to the left grid and the tasks grid
        /// through HandleGridSelectionChanged.
        /// </summary>
        private void grdTriggerEvent2_SelectionChanged(object sender, EventArgs e)
        {
            // The partners' handlers are detached first so that selecting rows on them in code
            // does not re-enter their SelectionChanged and copy the selection back in a loop.
            grdTriggerEvent1.SelectionChanged -= grdTriggerEvent1_SelectionChanged;
            grdTriggerEventTasks.SelectionChanged -= grdTriggerEventTasks_SelectionChanged;
            try
            {
                HandleGridSelectionChanged(grdTriggerEvent2, grdTriggerEvent1, grdTriggerEventTasks);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
            // Reattachment sits outside the try, so the partners stay wired even when the sync
            // throws and is only logged.
            grdTriggerEvent1.SelectionChanged += grdTriggerEvent1_SelectionChanged;
            grdTriggerEventTasks.SelectionChanged += grdTriggerEventTasks_SelectionChanged;
        }
        /// <summary>
        /// Horizontal scrolling is mirrored only between the two side grids. The tasks grid follows
        /// vertical scrolling only.
        /// </summary>
        private void grdTriggerEvent2_HScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Without this detach, setting the left bar's value could raise its ValueChanged and
            // push the value straight back to this grid.
            grdTriggerEvent1.TableElement.HScrollBar.ValueChanged -= grdTriggerEvent1_HScrollBar_ValueChanged;

            try
            {
                SetScrollBarValue(grdTriggerEvent2.TableElement.HScrollBar.Value, grdTriggerEvent1.TableElement.HScrollBar);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }

            grdTriggerEvent1.TableElement.HScrollBar.ValueChanged += grdTriggerEvent1_HScrollBar_ValueChanged;
        }
        /// <summary>
        /// The vertical position is shared by all three grids so that rows stay aligned across the
        /// left, right and tasks grids.
        /// </summary>
        private void grdTriggerEvent2_VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            grdTriggerEvent1.TableElement.VScrollBar.ValueChanged -= grdTriggerEvent1_VScrollBar_ValueChanged;
            grdTriggerEventTasks.TableElement.VScrollBar.ValueChanged -= grdTriggerEventTasks_VScrollBar_ValueChanged;
            try
            {
                SetScrollBarValue(grdTriggerEvent2.TableElement.VScrollBar.Value, grdTriggerEvent1.TableElement.VScrollBar, grdTriggerEventTasks.TableElement.VScrollBar);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
            grdTriggerEvent1.TableElement.VScrollBar.ValueChanged += grdTriggerEvent1_VScrollBar_ValueChanged;
            grdTriggerEventTasks.TableElement.VScrollBar.ValueChanged += grdTriggerEventTasks_VScrollBar_ValueChanged;
        }
        /// <summary>
        /// Finds the hovered cell's comparison entry by its row index in the right grid's virtual
        /// data source, and uses the column name to pick which property's tooltip to ask for.
        /// Senders that are not data cells are ignored.
        /// </summary>
        private void grdTriggerEvent2_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            try
            {
                GridDataCellElement sourceCell = sender as GridDataCellElement;
                if (sourceCell != null)
                {
                    TriggerEventComparisonEntry boundItem = grdTriggerEvent2.VirtualDataSource[sourceCell.RowIndex] as TriggerEventComparisonEntry;
                    string toolTipText = boundItem.GetPropertyToolTip(sourceCell.ColumnInfo.Name);
                    // A null or empty tooltip leaves e.ToolTipText as the grid set it, rather than
                    // blanking it.
                    if (!string.IsNullOrEmpty(toolTipText))
                    {
                        e.ToolTipText = toolTipText;
                    }
                }

            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        #endregion
        #region Context Menu event handlers

        /// <summary>
        /// Mirrors a column being shown or hidden on the right trigger-event grid onto the left
        /// one.
        /// </summary>
        private void grdTriggerEvent2_ColumnVisibilityChanged(object sender, RadPropertyChangedEventArgs e)
        {
            try
            {
                // The left grid's handler is detached so the mirrored change does not fire back
                // onto this grid.
                grdTriggerEvent1.ColumnVisibilityChanged -= grdTriggerEvent1_ColumnVisibilityChanged;
                this.HandleColumnVisibilityChanged(sender, e, grdTriggerEvent1);
                grdTriggerEvent1.ColumnVisibilityChanged += grdTriggerEvent1_ColumnVisibilityChanged;
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        #endregion
        #region Action Command Event handlers

        /// <summary>
        /// Tags the request with GapAnalysisSide.Right so the shared handler can tell which side's
        /// entry the actions apply to.
        /// </summary>
        private void grdTriggerEvent2_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            OnTriggerEventEntry_Actions_Needed(new GapAnalysisResultActionsNeededEventArgs(e, GapAnalysisSide.Right));
        }

        #endregion
        #region grdTriggerEventTasks Event handlers

        /// <summary>
        /// Tasks-grid action requests go straight to the shared handler with the original sender
        /// and arguments, and no side attached.
        /// </summary>
        private void grdTriggerEventTasks_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            this.OnTriggerEventTask_Actions_Needed(sender, e);
        }

        /// <summary>
        /// Supplies the first column of the virtual tasks grid: a flag for whether the row at the
        /// same index in the left trigger-event grid has something to act on. Other columns get no
        /// value from this handler.
        /// </summary>
        private void grdTriggerEventTasks_CellValueNeeded(object sender, GridViewCellValueEventArgs e)
        {
            try
            {
                int visibleRowIndex = e.RowIndex;
                // Task rows are matched by index to grdTriggerEvent1, so its count bounds the
                // index. The new-row index -1 and any index past the end are skipped.
                if (e.ColumnIndex == 0 && visibleRowIndex > -1 && visibleRowIndex < grdTriggerEvent1.VirtualDataSource.Count)
                {
                    var boundItem = grdTriggerEvent1.VirtualDataSource[visibleRowIndex] as BaseComparisonEntry;
                    if (boundItem.IsDifferent)
                    {
                        e.Value = true;
                    }
                    else
                    {
                        // When the entry itself is not marked different, the flag is true only if
                        // some property difference lies outside
                        // TRIGGER_EVENT_READ_ONLY_PROPERTIES. Example: differences {A, B} with A
                        // read-only count 1, so true. If both are read-only the count is 0 and the
                        // flag is false, and an empty difference list also gives false.
                        e.Value = boundItem.PropertyDifferences.Count(entry => !GapAnalysisResultControlPresenter.TRIGGER_EVENT_READ_ONLY_PROPERTIES.Contains(entry)) > 0;
                    }
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        /// <summary>
        /// A selection in the tasks grid drives both side grids. Their handlers are detached so
        /// neither copies the selection back here or on to the other.
        /// </summary>
        private void grdTriggerEventTasks_SelectionChanged(object sender, EventArgs e)
        {
            grdTriggerEvent1.SelectionChanged -= grdTriggerEvent1_SelectionChanged;
            grdTriggerEvent2.SelectionChanged -= grdTriggerEvent2_SelectionChanged;
            try
            {
                HandleGridSelectionChanged(grdTriggerEventTasks, grdTriggerEvent1, grdTriggerEvent2);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
            grdTriggerEvent1.SelectionChanged += grdTriggerEvent1_SelectionChanged;
            grdTriggerEvent2.SelectionChanged += grdTriggerEvent2_SelectionChanged;
        }

        /// <summary>
        /// Scrolling the tasks grid moves both side grids vertically, with their handlers detached
        /// for the same reason as in the side grids' scroll handlers.
        /// </summary>
        private void grdTriggerEventTasks_VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            grdTriggerEvent1.TableElement.VScrollBar.ValueChanged -= grdTriggerEvent1_VScrollBar_ValueChanged;
            grdTriggerEvent2.TableElement.VScrollBar.ValueChanged -= grdTriggerEvent2_VScrollBar_ValueChanged;

            try
            {
                SetScrollBarValue(grdTriggerEventTasks.TableElement.VScrollBar.Value, grdTriggerEvent1.TableElement.VScrollBar, grdTriggerEvent2.TableElement.VScrollBar);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }

            grdTriggerEvent1.TableElement.VScrollBar.ValueChanged += grdTriggerEvent1_VScrollBar_ValueChanged;
            grdTriggerEvent2.TableElement.VScrollBar.ValueChanged += grdTriggerEvent2_VScrollBar_ValueChanged;
        }

        #endregion
        #region grdSegment1 Event handlers

        /// <summary>
        /// Decides whether a left segment cell may be edited. Editing is allowed only when the row
        /// has a left-side group link or segment link to change.
        /// </summary>
        private void grdSegment1_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            try
            {
                // The default is to cancel, so rows that are not SegmentComparisonEntry, or that
                // carry neither kind of difference, stay read-only.
                bool cancelEdit = true;
                SegmentComparisonEntry boundItem = grdSegment1.VirtualDataSource[e.RowIndex] as SegmentComparisonEntry;
                if (boundItem != null)
                {
                    // A group difference is checked first and decides alone; the link difference
                    // is consulted only when there is no group difference. Example: if the group
                    // difference has SegmentGroupLink1 null, the edit is cancelled even when a
                    // link difference has a SegmentLink1.
                    if (boundItem.SegmentGroupDifference != null)
                    {
                        cancelEdit = boundItem.SegmentGroupDifference.SegmentGroupLink1 == null;
                    }
                    else if (boundItem.SegmentLinkDifference != null)
                    {
                        cancelEdit = boundItem.SegmentLinkDifference.SegmentLink1 == null;
                    }
                }
                e.Cancel = cancelEdit;
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        /// <summary>
        /// Binds the dropdown editor for the Usage column every time an editor opens. Other columns
        /// and editors that are not dropdowns are left as the grid built them.
        /// </summary>
        private void grdSegment1_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                RadDropDownListEditor dropdownEditor = e.ActiveEditor as RadDropDownListEditor;

                if (dropdownEditor != null)
                {
                    RadDropDownListEditorElement cellElement = dropdownEditor.EditorElement as RadDropDownListEditorElement;

                    if (cellElement != null)
                    {
                        if (e.Column.Name == "Usage")
                        {
                            // Items from UsageTypeUtil.GetValues(false) are shown by their Key
                            // property, and their Value property is what gets written to the cell.
                            cellElement.DisplayMember = "Key";
                            cellElement.ValueMember = "Value";
                            cellElement.DataSource = UsageTypeUtil.GetValues(false);
                        }

                    }
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        /// <summary>
        /// Left segment cells are formatted against the left difference set,
        /// GapAnalysisDifferences1.
        /// </summary>
        private void grdSegment1_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            try
            {
                HandleSegmentCellFormatting(e, GapAnalysisData.GapAnalysisDifferences1);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }
        /// <summary>
        /// Writes an edited left segment cell back through HandleCellValuePushed, using the
        /// reference library document and the reference specification definition.
        /// </summary>
        private void grdSegment1_CellValuePushed(object sender, GridViewCellValueEventArgs e)
        {
            try
            {
                // The argument order is edited grid first, partner second; the right-grid handler
                // passes the two in the opposite order.
                this.HandleCellValuePushed(e, GapAnalysisData.ReferenceLibraryDocument, GapAnalysisData.ReferenceSpecificationDefinition, GapAnalysisDifferenceGridType.Segment, grdSegment1, grdSegment2);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }
        /// <summary>
        /// Copies a column width change from the left segment grid to the right one.
        /// </summary>
        private void grdSegment1_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
        {
            // Prevent iterative events from being fired
            grdSegment1.ColumnWidthChanged -= grdSegment1_ColumnWidthChanged;
            grdSegment2.ColumnWidthChanged -= grdSegment2_ColumnWidthChanged;

            try
            {
                // Whichever of the two grids the helper resizes, no width handler runs until both
                // are restored below. Only the index of the changed column is passed on.
                HandleColumnWidthChanged(grdSegment1, grdSegment2, e.ColumnIndex);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
            // Restore the event handlers
            grdSegment1.ColumnWidthChanged += grdSegment1_ColumnWidthChanged;
            grdSegment2.ColumnWidthChanged += grdSegment2_ColumnWidthChanged;
        }
        /// <summary>
        /// Applies the same header-menu rule as the trigger-event grid, counting hidden chooser
        /// columns on grdSegment1 only.
        /// </summary>
        private void grdSegment1_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            try
            {
                var contextMenuProvider = e.ContextMenuProvider as GridHeaderCellElement;
                if (contextMenuProvider != null)
                {
                    HideHeaderContextMenuOptions(e.ContextMenu, !GapAnalysisData.SyncColumnsWithAttributes, grdSegment1.Columns.Count(entry => (!entry.IsVisible && entry.VisibleInColumnChooser)) > 0);
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }
        /// <summary>
        /// Copies the left segment selection to the right and tasks grids, with their handlers
        /// detached during the copy.
        /// </summary>
        private void grdSegment1_SelectionChanged(object sender, EventArgs e)
        {
            grdSegment2.SelectionChanged -= grdSegment2_SelectionChanged;
            grdSegmentTasks.SelectionChanged -= grdSegmentTasks_SelectionChanged;
            try
            {
                HandleGridSelectionChanged(grdSegment1, grdSegment2, grdSegmentTasks);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
            grdSegment2.SelectionChanged += grdSegment2_SelectionChanged;
            grdSegmentTasks.SelectionChanged += grdSegmentTasks_SelectionChanged;
        }
        /// <summary>
        /// Mirrors horizontal scrolling to the right segment grid only.
        /// </summary>
        private void grdSegment1_HScrollBar_ValueChanged(object sender, EventArgs e)
        {
            grdSegment2.TableElement.HScrollBar.ValueChanged -= grdSegment2_HScrollBar_ValueChanged;

            try
            {
                SetScrollBarValue(grdSegment1.TableElement.HScrollBar.Value, grdSegment2.TableElement.HScrollBar);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }

            grdSegment2.TableElement.HScrollBar.ValueChanged += grdSegment2_HScrollBar_ValueChanged;
        }
        /// <summary>
        /// Mirrors vertical scrolling to the right grid and the tasks grid so segment rows stay
        /// aligned across all three.
        /// </summary>
        private void grdSegment1_VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            grdSegment2.TableElement.VScrollBar.ValueChanged -= grdSegment2_VScrollBar_ValueChanged;
            grdSegmentTasks.TableElement.VScrollBar.ValueChanged -= grdSegmentTasks_VScrollBar_ValueChanged;

            try
            {
                SetScrollBarValue(grdSegment1.TableElement.VScrollBar.Value, grdSegment2.TableElement.VScrollBar, grdSegmentTasks.TableElement.VScrollBar);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
            grdSegment2.TableElement.VScrollBar.ValueChanged += grdSegment2_VScrollBar_ValueChanged;
            grdSegmentTasks.TableElement.VScrollBar.ValueChanged += grdSegmentTasks_VScrollBar_ValueChanged;
        }
        /// <summary>
        /// Builds the tooltip from the hovered cell and its left-side entry, resolved against the
        /// reference specification definition.
        /// </summary>
        private void grdSegment1_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            try
            {
                GridDataCellElement sourceCell = sender as GridDataCellElement;
                if (sourceCell != null)
                {
                    SegmentComparisonEntry boundItem = grdSegment1.VirtualDataSource[sourceCell.RowIndex] as SegmentComparisonEntry;
                    // Unlike the trigger-event tooltip handler, this assigns the result even when
                    // it is empty.
                    e.ToolTipText = GetToolTip(sourceCell, boundItem, GapAnalysisData.ReferenceSpecificationDefinition);
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        #endregion
        #region Context Menu event handlers

        /// <summary>
        /// Mirrors a left column visibility change onto grdSegment2, with that grid's handler
        /// detached during the call.
        /// </summary>
        private void grdSegment1_ColumnVisibilityChanged(object sender, RadPropertyChangedEventArgs e)
        {
            try
            {
                grdSegment2.ColumnVisibilityChanged -= grdSegment2_ColumnVisibilityChanged;
                this.HandleColumnVisibilityChanged(sender, e, grdSegment2);
                grdSegment2.ColumnVisibilityChanged += grdSegment2_ColumnVisibilityChanged;
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        #endregion
        #region Action Command Event handlers

        /// <summary>
        /// Segment action requests from the left grid are tagged GapAnalysisSide.Left.
        /// </summary>
        private void grdSegment1_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            OnSegmentEntry_Actions_Needed(new GapAnalysisResultActionsNeededEventArgs(e, GapAnalysisSide.Left));
        }

        #endregion
        #region grdSegment2 Event handlers

        /// <summary>
        /// Uses the same edit rule as the left grid, but checks the right-side links
        /// SegmentGroupLink2 and SegmentLink2.
        /// </summary>
        private void grdSegment2_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            try
            {
                bool cancelEdit = true;
                SegmentComparisonEntry boundItem = grdSegment2.VirtualDataSource[e.RowIndex] as SegmentComparisonEntry;
                if (boundItem != null)
                {
                    if (boundItem.SegmentGroupDifference != null)
                    {
                        // Example: a row whose group difference has no SegmentGroupLink2 cannot be
                        // edited in this grid, even though the left grid may allow it.
                        cancelEdit = boundItem.SegmentGroupDifference.SegmentGroupLink2 == null;
                    }
                    else if (boundItem.SegmentLinkDifference != null)
                    {
                        cancelEdit = boundItem.SegmentLinkDifference.SegmentLink2 == null;
                    }
                }

                e.Cancel = cancelEdit;
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        /// <summary>
        /// Binds the Usage dropdown the same way as the left segment grid.
        /// </summary>
        private void grdSegment2_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                RadDropDownListEditor dropdownEditor = e.ActiveEditor as RadDropDownListEditor;

                if (dropdownEditor != null)
                {
                    RadDropDownListEditorElement cellElement = dropdownEditor.EditorElement as RadDropDownListEditorElement;

                    if (cellElement != null)
                    {
                        if (e.Column.Name == "Usage")
                        {
                            cellElement.DisplayMember = "Key";
                            cellElement.ValueMember = "Value";
                            cellElement.DataSource = UsageTypeUtil.GetValues(false);
                        }

                    }
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        /// <summary>
        /// Right segment cells are formatted against GapAnalysisDifferences2.
        /// </summary>
        private void grdSegment2_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            try
            {
                HandleSegmentCellFormatting(e, GapAnalysisData.GapAnalysisDifferences2);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }
        /// <summary>
        /// Right-side edits are written against the query library document and the query
        /// specification definition.
        /// </summary>
        private void grdSegment2_CellValuePushed(object sender, GridViewCellValueEventArgs e)
        {

            try
            {
                // The grid order is swapped relative to the left handler: grdSegment2 is the
                // edited grid and grdSegment1 is the partner.
                this.HandleCellValuePushed(e, GapAnalysisData.QueryLibraryDocument, GapAnalysisData.QuerySpecificationDefinition, GapAnalysisDifferenceGridType.Segment, grdSegment2, grdSegment1);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }
        /// <summary>
        /// Mirrors the left width handler in the other direction, again with both grids' width
        /// handlers detached.
        /// </summary>
        private void grdSegment2_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
        {
            // Prevent iterative events from being fired
            grdSegment1.ColumnWidthChanged -= grdSegment1_ColumnWidthChanged;
            grdSegment2.ColumnWidthChanged -= grdSegment2_ColumnWidthChanged;

            try
            {
                HandleColumnWidthChanged(grdSegment2, grdSegment1, e.ColumnIndex);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
            // Restore the event handlers
            grdSegment1.ColumnWidthChanged += grdSegment1_ColumnWidthChanged;
            grdSegment2.ColumnWidthChanged += grdSegment2_ColumnWidthChanged;
        }
        /// <summary>
        /// Applies the same header-menu rule as the other grids, counting only grdSegment2's hidden
        /// chooser columns.
        /// </summary>
        private void grdSegment2_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            try
            {
                var contextMenuProvider = e.ContextMenuProvider as GridHeaderCellElement;
                if (contextMenuProvider != null)
                {
                    HideHeaderContextMenuOptions(e.ContextMenu, !GapAnalysisData.SyncColumnsWithAttributes, grdSegment2.Columns.Count(entry => (!entry.IsVisible && entry.VisibleInColumnChooser)) > 0);
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }
        /// <summary>
        /// Copies the right segment selection to the left and tasks grids, with their handlers
        /// detached during the copy.
        /// </summary>
        private void grdSegment2_SelectionChanged(object sender, EventArgs e)
        {
            grdSegment1.SelectionChanged -= grdSegment1_SelectionChanged;
            grdSegmentTasks.SelectionChanged -= grdSegmentTasks_SelectionChanged;
            try
            {
                HandleGridSelectionChanged(grdSegment2, grdSegment1, grdSegmentTasks);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
            grdSegment1.SelectionChanged += grdSegment1_SelectionChanged;
            grdSegmentTasks.SelectionChanged += grdSegmentTasks_SelectionChanged;
        }
        /// <summary>
        /// Mirrors horizontal scrolling back to the left segment grid, with its handler detached so
        /// the value does not return here.
        /// </summary>
        private void grdSegment2_HScrollBar_ValueChanged(object sender, EventArgs e)
        {
            grdSegment1.TableElement.HScrollBar.ValueChanged -= grdSegment1_HScrollBar_ValueChanged;

            try
            {
                SetScrollBarValue(grdSegment2.TableElement.HScrollBar.Value, grdSegment1.TableElement.HScrollBar);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }

            grdSegment1.TableElement.HScrollBar.ValueChanged += grdSegment1_HScrollBar_ValueChanged;
        }

        #endregion
    }
}
