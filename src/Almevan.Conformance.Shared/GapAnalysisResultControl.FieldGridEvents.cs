/*
 * Handles events for the right-hand segment grid, the segment tasks grid and both field grids of
 * the gap analysis result view. The grids of a section are kept in step: scrolling, selection,
 * column width and column visibility in one grid are copied to its siblings. During each copy the
 * siblings' handlers are detached so the change does not echo back. Left-hand grids read and write
 * the reference document and specification, right-hand grids the query ones, and actions requests
 * are passed on tagged with their side. Most handlers catch exceptions and log them through
 * ErrorUtil instead of letting them escape into the grid.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;


namespace Almevan.Conformance.Shared
{
/// <summary>
/// Gap Analysis Result Control
/// </summary>
public partial class GapAnalysisResultControl : BaseControl, IGapAnalysisResultControlView
{
#region Private Methods

/// <summary>
/// Vertical scrolling in the right segment grid is copied to the left grid and the tasks grid.
/// Their handlers are detached first so that setting their values does not fire back into this
/// handler. They are reattached after the try, so they come back even when the copy fails and is
/// logged.
/// </summary>
private void grdSegment2_VScrollBar_ValueChanged(object sender, EventArgs e)
{
    grdSegment1.TableElement.VScrollBar.ValueChanged -= grdSegment1_VScrollBar_ValueChanged;
    grdSegmentTasks.TableElement.VScrollBar.ValueChanged -= grdSegmentTasks_VScrollBar_ValueChanged;
    try
    {
        SetScrollBarValue(
            grdSegment2.TableElement.VScrollBar.Value,
            grdSegment1.TableElement.VScrollBar,
            grdSegmentTasks.TableElement.VScrollBar);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }

    grdSegment1.TableElement.VScrollBar.ValueChanged += grdSegment1_VScrollBar_ValueChanged;
    grdSegmentTasks.TableElement.VScrollBar.ValueChanged += grdSegmentTasks_VScrollBar_ValueChanged;
}

private void grdSegment2_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
{
    try
    {
        var dataCell = sender as GridDataCellElement;
        if (dataCell != null)
        {
            // The cell's RowIndex indexes the virtual data source directly. The query
            // specification is used because this is the right-hand grid.
            var entry = grdSegment2.VirtualDataSource[dataCell.RowIndex] as SegmentComparisonEntry;
            e.ToolTipText = GetToolTip(dataCell, entry, GapAnalysisData.QuerySpecificationDefinition);
        }
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

private void grdSegment2_ColumnVisibilityChanged(object sender, RadPropertyChangedEventArgs e)
{
    try
    {
        // The partner's visibility handler is detached while the change is copied, so the change
        // made in grdSegment1 does not trigger a copy back into this grid.
        grdSegment1.ColumnVisibilityChanged -= grdSegment1_ColumnVisibilityChanged;
        this.HandleColumnVisibilityChanged(sender, e, this.grdSegment1);
        grdSegment1.ColumnVisibilityChanged += grdSegment1_ColumnVisibilityChanged;
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

private void grdSegment2_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
{
    // Wraps the grid's request with GapAnalysisSide.Right and raises it as a segment-entry
    // request; the left field grid passes GapAnalysisSide.Left in the same way.
    this.OnSegmentEntry_Actions_Needed(new GapAnalysisResultActionsNeededEventArgs(e, GapAnalysisSide.Right));
}

private void grdSegmentTasks_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
{
    // Task grid requests are passed on unchanged, with no side attached.
    this.OnSegmentTask_Actions_Needed(sender, e);
}

/// <summary>
/// Supplies column 0 of the segment tasks grid as a flag computed from the left segment grid's
/// entry for the same row. An entry marked IsDifferent gives false. Otherwise the flag is true when
/// at least one property difference lies outside the presenter's read-only segment properties. For
/// example, an entry that is not IsDifferent and whose only differences are read-only properties
/// gives false; one more differing property of any other kind gives true.
/// </summary>
private void grdSegmentTasks_CellValueNeeded(object sender, GridViewCellValueEventArgs e)
{
    try
    {
        int rowIndex = e.RowIndex;

        // The row bound comes from grdSegment1's data source, so task rows are read one to one
        // against the left grid's rows. Other columns, and rows out of range, leave e.Value unset.
        if ((e.ColumnIndex == 0) && (rowIndex > -1) && (rowIndex < grdSegment1.VirtualDataSource.Count))
        {
            var entry = grdSegment1.VirtualDataSource[rowIndex] as BaseComparisonEntry;


            if (entry.IsDifferent)
            {
                e.Value = false;
            }
            else
            {
                // Counts only the differences that are not in SEGMENT_READ_ONLY_PROPERTIES; any
                // count above zero sets the flag.
                var count = entry.PropertyDifferences.Count(
                    property => !(GapAnalysisResultControlPresenter.SEGMENT_READ_ONLY_PROPERTIES.Contains(property)));

                e.Value = count > 0;
            }
        }
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

/// <summary>
/// A selection in the tasks grid is copied to both segment grids. Their selection handlers are
/// detached so they do not copy the selection back to the tasks grid.
/// </summary>
private void grdSegmentTasks_SelectionChanged(object sender, EventArgs e)
{
    this.grdSegment1.SelectionChanged -= this.grdSegment1_SelectionChanged;
    this.grdSegment2.SelectionChanged -= this.grdSegment2_SelectionChanged;

    try
    {
        HandleGridSelectionChanged(
            this.grdSegmentTasks,
            this.grdSegment1,
            this.grdSegment2);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }

    this.grdSegment1.SelectionChanged += this.grdSegment1_SelectionChanged;
    this.grdSegment2.SelectionChanged += this.grdSegment2_SelectionChanged;
}

/// <summary>
/// Vertical scrolling in the tasks grid drives both segment grids, with their handlers detached
/// during the copy and reattached after it.
/// </summary>
private void grdSegmentTasks_VScrollBar_ValueChanged(object sender, EventArgs e)
{
    grdSegment1.TableElement.VScrollBar.ValueChanged -= grdSegment1_VScrollBar_ValueChanged;
    grdSegment2.TableElement.VScrollBar.ValueChanged -= grdSegment2_VScrollBar_ValueChanged;

    try
    {
        SetScrollBarValue(
            grdSegmentTasks.TableElement.VScrollBar.Value,
            grdSegment1.TableElement.VScrollBar,
            grdSegment2.TableElement.VScrollBar);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }

    grdSegment1.TableElement.VScrollBar.ValueChanged += grdSegment1_VScrollBar_ValueChanged;
    grdSegment2.TableElement.VScrollBar.ValueChanged += grdSegment2_VScrollBar_ValueChanged;
}

/// <summary>
/// Edits in the left field grid are cancelled by default. No FieldLinkDifference means the edit is
/// cancelled. A FieldLinkDifference whose FieldLink1 is null also cancels it. Only a set FieldLink1
/// allows the edit. Rows whose data is not a FieldComparisonEntry can never be edited.
/// </summary>
private void grdField1_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
{
    try
    {
        var cancelEdit = true;

        var entry = this.grdField1.VirtualDataSource[e.RowIndex] as FieldComparisonEntry;

        if (entry != null)
        {
            if (entry.FieldLinkDifference != null)
            {
                cancelEdit = entry.FieldLinkDifference.FieldLink1 == null;
            }
        }

        e.Cancel = cancelEdit;
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

/// <summary>
/// Fills a drop-down editor with the choices for the column being edited: usage values, or the
/// reference specification's data types or tables. Each list is bound with Key shown and Value
/// stored, so its items must expose both. Other columns and editors that are not drop-downs are
/// left unchanged.
/// </summary>
private void grdField1_CellEditorInitialized(object sender, GridViewCellEventArgs e)
{
    try
    {
        var editor = e.ActiveEditor as RadDropDownListEditor;

        if (editor != null)
        {
            var dropDownEditor = editor.EditorElement as RadDropDownListEditorElement;
            if (dropDownEditor != null)
            {
                if (e.Column.Name == "Usage")
                {
                    dropDownEditor.DisplayMember = "Key";
                    dropDownEditor.ValueMember = "Value";
                    dropDownEditor.DataSource = UsageTypeUtil.GetValues(false);
                }
                else if (e.Column.Name == COLUMN_FIELD_DT)
                {
                    dropDownEditor.DisplayMember = "Key";
                    dropDownEditor.ValueMember = "Value";
                    dropDownEditor.DataSource = this.GapAnalysisData.ReferenceSpecificationDefinition.GetDataTypes(false);
                }
                else if (e.Column.Name == COLUMN_FIELD_TABLE)
                {
                    dropDownEditor.DisplayMember = "Key";
                    dropDownEditor.ValueMember = "Value";
                    dropDownEditor.DataSource = this.GapAnalysisData.ReferenceSpecificationDefinition.GetTables(false);
                }
            }
        }
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

private void grdField1_CellFormatting(object sender, CellFormattingEventArgs e)
{
    try
    {
        // The left grid is formatted against GapAnalysisDifferences1; the right grid uses
        // GapAnalysisDifferences2.
        HandleFieldCellFormatting(
            e,
            this.GapAnalysisData.GapAnalysisDifferences1,
            this.GapAnalysisData.GapAnalysisOptions);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

private void grdField1_CellValuePushed(object sender, GridViewCellValueEventArgs e)
{
    try
    {
        // Writes the edited value into the reference document and specification, with grdField1
        // passed as the edited grid and grdField2 as its partner. The right grid passes the query
        // document and specification with the two grids swapped.
        this.HandleCellValuePushed(
            e,
            this.GapAnalysisData.ReferenceLibraryDocument,
            this.GapAnalysisData.ReferenceSpecificationDefinition,
            GapAnalysisDifferenceGridType.Field,
            this.grdField1,
            this.grdField2);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

private void grdField1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
{
    // Both grids' width handlers are detached, this grid's included, so widths set during the sync
    // do not re-enter either handler. They are reattached after the try even when the sync fails.
    grdField1.ColumnWidthChanged -= grdField1_ColumnWidthChanged;
    grdField2.ColumnWidthChanged -= grdField2_ColumnWidthChanged;
    try
    {
        HandleColumnWidthChanged(
            this.grdField1,
            this.grdField2,
            e.ColumnIndex);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }

    grdField1.ColumnWidthChanged += grdField1_ColumnWidthChanged;
    grdField2.ColumnWidthChanged += grdField2_ColumnWidthChanged;
}

private void grdField1_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
{
    try
    {
        // Only the menus of header cells are trimmed. The second argument is true when columns are
        // not synced with attributes. The third is true when at least one column is hidden but
        // still offered in the column chooser.
        if (e.ContextMenuProvider is GridHeaderCellElement)
        {
            HideHeaderContextMenuOptions(
                e.ContextMenu,
                GapAnalysisData.SyncColumnsWithAttributes == false,
                grdField1.Columns.Count(entry => entry.IsVisible == false && entry.VisibleInColumnChooser) > 0);
        }
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

/// <summary>
/// A selection in the left field grid is copied to the right grid and the tasks grid, with their
/// handlers detached while the copy runs.
/// </summary>
private void grdField1_SelectionChanged(object sender, EventArgs e)
{
    this.grdField2.SelectionChanged -= this.grdField2_SelectionChanged;
    this.grdFieldTasks.SelectionChanged -= this.grdFieldTasks_SelectionChanged;

    try
    {
        HandleGridSelectionChanged(
            this.grdField1,
            this.grdField2,
            this.grdFieldTasks);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }

    this.grdField2.SelectionChanged += this.grdField2_SelectionChanged;
    this.grdFieldTasks.SelectionChanged += this.grdFieldTasks_SelectionChanged;
}

/// <summary>
/// Horizontal scrolling is linked only between the two field grids; the tasks grid takes no part in
/// it.
/// </summary>
private void grdField1_HScrollBar_ValueChanged(object sender, EventArgs e)
{
    grdField2.TableElement.HScrollBar.ValueChanged -= grdField2_HScrollBar_ValueChanged;
    try
    {
        SetScrollBarValue(
            grdField1.TableElement.HScrollBar.Value,
            grdField2.TableElement.HScrollBar);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }

    grdField2.TableElement.HScrollBar.ValueChanged += grdField2_HScrollBar_ValueChanged;
}

/// <summary>
/// Vertical scrolling is copied to the right grid and the tasks grid so the rows stay lined up
/// across all three.
/// </summary>
private void grdField1_VScrollBar_ValueChanged(object sender, EventArgs e)
{
    grdField2.TableElement.VScrollBar.ValueChanged -= grdField2_VScrollBar_ValueChanged;
    grdFieldTasks.TableElement.VScrollBar.ValueChanged -= grdFieldTasks_VScrollBar_ValueChanged;

    try
    {
        SetScrollBarValue(
            grdField1.TableElement.VScrollBar.Value,
            grdField2.TableElement.VScrollBar,
            grdFieldTasks.TableElement.VScrollBar);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }

    grdField2.TableElement.VScrollBar.ValueChanged += grdField2_VScrollBar_ValueChanged;
    grdFieldTasks.TableElement.VScrollBar.ValueChanged += grdFieldTasks_VScrollBar_ValueChanged;
}

private void grdField1_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
{
    try
    {
        var dataCell = sender as GridDataCellElement;
        if (dataCell != null)
        {
            // The left grid looks tooltips up in the reference specification; the right segment
            // grid uses the query specification.
            var entry = grdField1.VirtualDataSource[dataCell.RowIndex] as FieldComparisonEntry;
            e.ToolTipText = GetToolTip(dataCell, entry, GapAnalysisData.ReferenceSpecificationDefinition);
        }
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

/// <summary>
/// Copies a visibility change to grdField2 with that grid's own handler detached, so the change
/// does not echo back here.
/// </summary>
private void grdField1_ColumnVisibilityChanged(object sender, RadPropertyChangedEventArgs e)
{
    try
    {
        grdField2.ColumnVisibilityChanged -= grdField2_ColumnVisibilityChanged;
        this.HandleColumnVisibilityChanged(sender, e, this.grdField2);
        grdField2.ColumnVisibilityChanged += grdField2_ColumnVisibilityChanged;
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

private void grdField1_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
{
    this.OnFieldEntry_Actions_Needed(new GapAnalysisResultActionsNeededEventArgs(e, GapAnalysisSide.Left));
}

/// <summary>
/// Same rule as grdField1_CellBeginEdit, but for the right side: an edit is allowed only when
/// FieldLink2 is set.
/// </summary>
private void grdField2_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
{
    try
    {
        var cancelEdit = true;

        var entry = this.grdField2.VirtualDataSource[e.RowIndex] as FieldComparisonEntry;

        if (entry != null)
        {
            if (entry.FieldLinkDifference != null)
            {
                cancelEdit = entry.FieldLinkDifference.FieldLink2 == null;
            }
        }

        e.Cancel = cancelEdit;
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

/// <summary>
/// The same drop-down setup as the left grid, but data types and tables come from the query
/// specification.
/// </summary>
private void grdField2_CellEditorInitialized(object sender, GridViewCellEventArgs e)
{
    try
    {
        var editor = e.ActiveEditor as RadDropDownListEditor;

        if (editor != null)
        {
            var dropDownEditor = editor.EditorElement as RadDropDownListEditorElement;
            if (dropDownEditor != null)
            {
                if (e.Column.Name == "Usage")
                {
                    dropDownEditor.DisplayMember = "Key";
                    dropDownEditor.ValueMember = "Value";
                    dropDownEditor.DataSource = UsageTypeUtil.GetValues(false);
                }
                else if (e.Column.Name == COLUMN_FIELD_DT)
                {
                    dropDownEditor.DisplayMember = "Key";
                    dropDownEditor.ValueMember = "Value";
                    dropDownEditor.DataSource = this.GapAnalysisData.QuerySpecificationDefinition.GetDataTypes(false);
                }
                else if (e.Column.Name == COLUMN_FIELD_TABLE)
                {
                    dropDownEditor.DisplayMember = "Key";
                    dropDownEditor.ValueMember = "Value";
                    dropDownEditor.DataSource = this.GapAnalysisData.QuerySpecificationDefinition.GetTables(false);
                }
            }
        }
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

/// <summary>
/// Formats the right grid's cells against the second set of differences, using the same options as
/// the left grid.
/// </summary>
private void grdField2_CellFormatting(object sender, CellFormattingEventArgs e)
{
    try
    {
        HandleFieldCellFormatting(
            e,
            this.GapAnalysisData.GapAnalysisDifferences2,
            this.GapAnalysisData.GapAnalysisOptions);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

/// <summary>
/// Writes into the query document and specification, with grdField2 as the edited grid and
/// grdField1 as its partner.
/// </summary>
private void grdField2_CellValuePushed(object sender, GridViewCellValueEventArgs e)
{
    try
    {
        this.HandleCellValuePushed(
            e,
            this.GapAnalysisData.QueryLibraryDocument,
            this.GapAnalysisData.QuerySpecificationDefinition,
            GapAnalysisDifferenceGridType.Field,
            this.grdField2,
            this.grdField1);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

/// <summary>
/// Same width sync as the left grid, with the source and target grids swapped.
/// </summary>
private void grdField2_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
{
    grdField1.ColumnWidthChanged -= grdField1_ColumnWidthChanged;
    grdField2.ColumnWidthChanged -= grdField2_ColumnWidthChanged;
    try
    {
        HandleColumnWidthChanged(
            this.grdField2,
            this.grdField1,
            e.ColumnIndex);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }

    grdField1.ColumnWidthChanged += grdField1_ColumnWidthChanged;
    grdField2.ColumnWidthChanged += grdField2_ColumnWidthChanged;
}

/// <summary>
/// Same header menu trimming as the left grid, but the hidden-column check counts this grid's own
/// columns.
/// </summary>
private void grdField2_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
{
    try
    {
        if (e.ContextMenuProvider is GridHeaderCellElement)
        {
            HideHeaderContextMenuOptions(
                e.ContextMenu,
                GapAnalysisData.SyncColumnsWithAttributes == false,
                grdField2.Columns.Count(entry => entry.IsVisible == false && entry.VisibleInColumnChooser) > 0);
        }
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }
}

/// <summary>
/// A selection in the right field grid is copied to the left grid and the tasks grid, with their
/// handlers detached while the copy runs.
/// </summary>
private void grdField2_SelectionChanged(object sender, EventArgs e)
{
    this.grdField1.SelectionChanged -= this.grdField1_SelectionChanged;
    this.grdFieldTasks.SelectionChanged -= this.grdFieldTasks_SelectionChanged;

    try
    {
        HandleGridSelectionChanged(
            this.grdField2,
            this.grdField1,
            this.grdFieldTasks);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }

    this.grdField1.SelectionChanged += this.grdField1_SelectionChanged;
    this.grdFieldTasks.SelectionChanged += this.grdFieldTasks_SelectionChanged;
}

/// <summary>
/// Horizontal scrolling here is copied only to the left field grid.
/// </summary>
private void grdField2_HScrollBar_ValueChanged(object sender, EventArgs e)
{
    grdField1.TableElement.HScrollBar.ValueChanged -= grdField1_HScrollBar_ValueChanged;

    try
    {
        SetScrollBarValue(
            grdField2.TableElement.HScrollBar.Value,
            grdField1.TableElement.HScrollBar);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }

    grdField1.TableElement.HScrollBar.ValueChanged += grdField1_HScrollBar_ValueChanged;
}

/// <summary>
/// Vertical scrolling is copied to the left grid and the tasks grid, with their handlers detached
/// and then reattached after the try.
/// </summary>
private void grdField2_VScrollBar_ValueChanged(object sender, EventArgs e)
{
    grdField1.TableElement.VScrollBar.ValueChanged -= grdField1_VScrollBar_ValueChanged;
    grdFieldTasks.TableElement.VScrollBar.ValueChanged -= grdFieldTasks_VScrollBar_ValueChanged;

    try
    {
        SetScrollBarValue(
            grdField2.TableElement.VScrollBar.Value,
            grdField1.TableElement.VScrollBar,
            grdFieldTasks.TableElement.VScrollBar);
    }
    catch (Exception ex)
    {
        ErrorUtil.LogError(ex);
    }

    grdField1.TableElement.VScrollBar.ValueChanged += grdField1_VScrollBar_ValueChanged;
    grdFieldTasks.TableElement.VScrollBar.ValueChanged += grdFieldTasks_VScrollBar_ValueChanged;
}

#endregion Private Methods
}
}
