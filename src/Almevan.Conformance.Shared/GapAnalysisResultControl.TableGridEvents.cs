/*
 * Exposes the gap-analysis model and the left trigger-event selection, and handles events for the
 * field and table comparison grids. The table grids use the same three-grid layout as the other
 * comparison grids. grdTable1 works with the reference document and GapAnalysisDifferences1,
 * grdTable2 with the query document and GapAnalysisDifferences2, and grdTableTasks holds one flag
 * per row, matched by index to grdTable1. Selection, scrolling, column width and column visibility
 * are mirrored between partner grids, with the partners' handlers detached during each copy. Most
 * handlers log exceptions instead of rethrowing them, while the model setter lets them propagate.
 */
#region

using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

#endregion

namespace Almevan.Conformance.Shared {
  public partial class GapAnalysisResultControl : BaseControl, IGapAnalysisResultControlView {
    /// <summary>
    /// The getter returns the stored model. The setter stores the value and then calls
    /// ResetAllBindings, so every assignment, even of the same instance, triggers that reset.
    /// </summary>
    public GapAnalysisModel GapAnalysisData {
      get => _gapAnalysisModel;
      set {
        try {
          _gapAnalysisModel = value;
          ResetAllBindings();
        } catch {
          // The bare rethrow keeps the original stack trace and lets the caller see the failure,
          // unlike the grid handlers, which only log.
          throw;
        }
      }
    }

    /// <summary>
    /// Gives the row indexes of the rows selected in the left trigger-event grid, in the order
    /// SelectedRows yields them, or an empty array when nothing is selected.
    /// </summary>
    public int[] SelectedTriggerEventComparisonIndexes => grdTriggerEvent1.SelectedRows.Select(entry => entry.Index).ToArray();

    #region GridEvents

    /// <summary>
    /// Builds the tooltip for the right field grid from the hovered row's entry and the query
    /// specification definition. Senders that are not data cells are ignored.
    /// </summary>
    private void grdField2_ToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e) {
      try {
        if (sender is GridDataCellElement cell) {
          var entry = grdField2.VirtualDataSource[cell.RowIndex] as FieldComparisonEntry;
          e.ToolTipText = GetToolTip(cell, entry, GapAnalysisData.QuerySpecificationDefinition);
        }
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Mirrors a right field column visibility change onto grdField1, detaching that grid's handler
    /// so the change does not fire back.
    /// </summary>
    private void grdField2_ColumnVisibilityChanged(object sender, Telerik.WinControls.RadPropertyChangedEventArgs e) {
      try {
        grdField1.ColumnVisibilityChanged -= grdField1_ColumnVisibilityChanged;
        HandleColumnVisibilityChanged(sender, e, grdField1);
        grdField1.ColumnVisibilityChanged += grdField1_ColumnVisibilityChanged;
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Field action requests from the right grid carry GapAnalysisSide.Right.
    /// </summary>
    private void grdField2_Actions_Needed(object sender, GridViewActionsNeededEventArgs e) {
      OnFieldEntry_Actions_Needed(new GapAnalysisResultActionsNeededEventArgs(e, GapAnalysisSide.Right));
    }

    /// <summary>
    /// Forwards field tasks-grid action requests unchanged, with no side attached.
    /// </summary>
    private void grdFieldTasks_Actions_Needed(object sender, GridViewActionsNeededEventArgs e) {
      OnFieldTask_Actions_Needed(sender, e);
    }

    /// <summary>
    /// Fills column 0 of the field tasks grid with whether the left field row at the same index
    /// needs action.
    /// </summary>
    private void grdFieldTasks_CellValueNeeded(object sender, GridViewCellValueEventArgs e) {
      try {
        var rowIndex = e.RowIndex;
        // grdField1's count bounds the index because task rows line up with the left field grid.
        // The new-row index -1 and indexes past the end get no value.
        if (e.ColumnIndex == 0 && rowIndex > -1 && rowIndex < grdField1.VirtualDataSource.Count) {
          var entry = grdField1.VirtualDataSource[rowIndex] as BaseComparisonEntry;
          // An entry marked different is always flagged. Otherwise the flag is true only when some
          // property difference lies outside FIELD_READ_ONLY_PROPERTIES. Example: differences {X}
          // with X read-only give a count of 0, so the flag is false.
          if (entry.IsDifferent) {
            e.Value = true;
          } else {

            //Check if the diffs only contain read-only properties
            e.Value = entry.PropertyDifferences.Count(propertyDifference =>
              !GapAnalysisResultControlPresenter.FIELD_READ_ONLY_PROPERTIES.Contains(propertyDifference)) > 0;
          }
        }
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// A selection in the field tasks grid drives both field side grids, with their handlers
    /// detached during the copy.
    /// </summary>
    private void grdFieldTasks_SelectionChanged(object sender, EventArgs e) {
      grdField1.SelectionChanged -= grdField1_SelectionChanged;
      grdField2.SelectionChanged -= grdField2_SelectionChanged;
      try {
        HandleGridSelectionChanged(grdFieldTasks, grdField1, grdField2);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdField1.SelectionChanged += grdField1_SelectionChanged;
      grdField2.SelectionChanged += grdField2_SelectionChanged;
    }

    /// <summary>
    /// Vertical scrolling of the field tasks grid moves both field side grids, with their scroll
    /// handlers detached so they do not echo the value back.
    /// </summary>
    private void grdFieldTasks_VScrollBar_ValueChanged(object sender, EventArgs e) {
      grdField1.TableElement.VScrollBar.ValueChanged -= grdField1_VScrollBar_ValueChanged;
      grdField2.TableElement.VScrollBar.ValueChanged -= grdField2_VScrollBar_ValueChanged;
      try {
        SetScrollBarValue(grdFieldTasks.TableElement.VScrollBar.Value, grdField1.TableElement.VScrollBar, grdField2.TableElement.VScrollBar);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdField1.TableElement.VScrollBar.ValueChanged += grdField1_VScrollBar_ValueChanged;
      grdField2.TableElement.VScrollBar.ValueChanged += grdField2_VScrollBar_ValueChanged;
    }

    /// <summary>
    /// A left table cell is editable only when its row is a TableComparisonEntry whose difference
    /// has a TableEntry1. Every other case cancels the edit.
    /// </summary>
    private void grdTable1_CellBeginEdit(object sender, GridViewCellCancelEventArgs e) {
      try {
        var cancel = true;
        // The pattern match also rejects null and other item types, which leaves cancel at true.
        if (grdTable1.VirtualDataSource[e.RowIndex] is TableComparisonEntry entry && entry.TableEntryDifference != null) {
          cancel = entry.TableEntryDifference.TableEntry1 == null;
        }
        e.Cancel = cancel;
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Left table cells are formatted against GapAnalysisDifferences1.
    /// </summary>
    private void grdTable1_CellFormatting(object sender, CellFormattingEventArgs e) {
      try {
        HandleTableCellFormatting(e, GapAnalysisData.GapAnalysisDifferences1);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Left table edits go to the reference document and specification, with grdTable1 as the
    /// edited grid and grdTable2 as the partner.
    /// </summary>
    private void grdTable1_CellValuePushed(object sender, GridViewCellValueEventArgs e) {
      try {
        HandleCellValuePushed(e, GapAnalysisData.ReferenceLibraryDocument, GapAnalysisData.ReferenceSpecificationDefinition, GapAnalysisDifferenceGridType.Table, grdTable1, grdTable2);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Both width handlers are detached while the change is copied from grdTable1, so whichever
    /// grid the helper resizes, no width handler re-enters.
    /// </summary>
    private void grdTable1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e) {
      grdTable1.ColumnWidthChanged -= grdTable1_ColumnWidthChanged;
      grdTable2.ColumnWidthChanged -= grdTable2_ColumnWidthChanged;
      try {
        HandleColumnWidthChanged(grdTable1, grdTable2, e.ColumnIndex);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdTable1.ColumnWidthChanged += grdTable1_ColumnWidthChanged;
      grdTable2.ColumnWidthChanged += grdTable2_ColumnWidthChanged;
    }

    /// <summary>
    /// Only header-cell menus are adjusted. The third argument is true when at least one grdTable1
    /// column is hidden but still listed in the column chooser.
    /// </summary>
    private void grdTable1_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e) {
      try {
        if (e.ContextMenuProvider is GridHeaderCellElement) {
          HideHeaderContextMenuOptions(e.ContextMenu, !GapAnalysisData.SyncColumnsWithAttributes, grdTable1.Columns.Count(entry => !entry.IsVisible && entry.VisibleInColumnChooser) > 0);
        }
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Copies the left table selection to the right and tasks grids, with their handlers detached
    /// during the copy.
    /// </summary>
    private void grdTable1_SelectionChanged(object sender, EventArgs e) {
      grdTable2.SelectionChanged -= grdTable2_SelectionChanged;
      grdTableTasks.SelectionChanged -= grdTableTasks_SelectionChanged;
      try {
        HandleGridSelectionChanged(grdTable1, grdTable2, grdTableTasks);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdTable2.SelectionChanged += grdTable2_SelectionChanged;
      grdTableTasks.SelectionChanged += grdTableTasks_SelectionChanged;
    }

    /// <summary>
    /// Horizontal scrolling is mirrored only to grdTable2; the tasks grid follows vertical
    /// scrolling only.
    /// </summary>
    private void grdTable1_HScrollBar_ValueChanged(object sender, EventArgs e) {
      grdTable2.TableElement.HScrollBar.ValueChanged -= grdTable2_HScrollBar_ValueChanged;
      try {
        SetScrollBarValue(grdTable1.TableElement.HScrollBar.Value, grdTable2.TableElement.HScrollBar);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdTable2.TableElement.HScrollBar.ValueChanged += grdTable2_HScrollBar_ValueChanged;
    }

    /// <summary>
    /// Vertical scrolling is mirrored to grdTable2 and grdTableTasks so rows stay aligned across
    /// all three.
    /// </summary>
    private void grdTable1_VScrollBar_ValueChanged(object sender, EventArgs e) {
      grdTable2.TableElement.VScrollBar.ValueChanged -= grdTable2_VScrollBar_ValueChanged;
      grdTableTasks.TableElement.VScrollBar.ValueChanged -= grdTableTasks_VScrollBar_ValueChanged;
      try {
        SetScrollBarValue(grdTable1.TableElement.VScrollBar.Value, grdTable2.TableElement.VScrollBar, grdTableTasks.TableElement.VScrollBar);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdTable2.TableElement.VScrollBar.ValueChanged += grdTable2_VScrollBar_ValueChanged;
      grdTableTasks.TableElement.VScrollBar.ValueChanged += grdTableTasks_VScrollBar_ValueChanged;
    }

    /// <summary>
    /// The tooltip comes from the entry's own GetPropertyToolTip for the hovered column name,
    /// looked up by row index in grdTable1.
    /// </summary>
    private void grdTable1_ToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e) {
      try {
        if (sender is GridDataCellElement cell) {
          var entry = grdTable1.VirtualDataSource[cell.RowIndex] as TableComparisonEntry;
          var tt = entry.GetPropertyToolTip(cell.ColumnInfo.Name);
          // An empty or null result leaves the grid's tooltip text untouched.
          if (!string.IsNullOrEmpty(tt)) {
            e.ToolTipText = tt;
          }
        }
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Mirrors a left table column visibility change onto grdTable2, with that grid's handler
    /// detached.
    /// </summary>
    private void grdTable1_ColumnVisibilityChanged(object sender, Telerik.WinControls.RadPropertyChangedEventArgs e) {
      try {
        grdTable2.ColumnVisibilityChanged -= grdTable2_ColumnVisibilityChanged;
        HandleColumnVisibilityChanged(sender, e, grdTable2);
        grdTable2.ColumnVisibilityChanged += grdTable2_ColumnVisibilityChanged;
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Table action requests from the left grid carry GapAnalysisSide.Left.
    /// </summary>
    private void grdTable1_Actions_Needed(object sender, GridViewActionsNeededEventArgs e) {
      OnTableEntry_Actions_Needed(new GapAnalysisResultActionsNeededEventArgs(e, GapAnalysisSide.Left));
    }

    /// <summary>
    /// Right-side edit rule: a cell may be edited only when the table difference has a TableEntry2.
    /// Rows of other types, or rows without a table difference, stay read-only.
    /// </summary>
    private void grdTable2_CellBeginEdit(object sender, GridViewCellCancelEventArgs e) {
      try {
        var cancel = true;
        if (grdTable2.VirtualDataSource[e.RowIndex] is TableComparisonEntry entry && entry.TableEntryDifference != null) {
          cancel = entry.TableEntryDifference.TableEntry2 == null;
        }
        e.Cancel = cancel;
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Right table cells are formatted against GapAnalysisDifferences2.
    /// </summary>
    private void grdTable2_CellFormatting(object sender, CellFormattingEventArgs e) {
      try {
        HandleTableCellFormatting(e, GapAnalysisData.GapAnalysisDifferences2);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Right table edits go to the query document and specification, with the grid order swapped:
    /// grdTable2 is the edited grid and grdTable1 the partner.
    /// </summary>
    private void grdTable2_CellValuePushed(object sender, GridViewCellValueEventArgs e) {
      try {
        HandleCellValuePushed(e, GapAnalysisData.QueryLibraryDocument, GapAnalysisData.QuerySpecificationDefinition, GapAnalysisDifferenceGridType.Table, grdTable2, grdTable1);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Width changes on grdTable2 are copied to grdTable1, with both width handlers detached.
    /// </summary>
    private void grdTable2_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e) {
      grdTable1.ColumnWidthChanged -= grdTable1_ColumnWidthChanged;
      grdTable2.ColumnWidthChanged -= grdTable2_ColumnWidthChanged;
      try {
        HandleColumnWidthChanged(grdTable2, grdTable1, e.ColumnIndex);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdTable1.ColumnWidthChanged += grdTable1_ColumnWidthChanged;
      grdTable2.ColumnWidthChanged += grdTable2_ColumnWidthChanged;
    }

    /// <summary>
    /// Applies the same header-menu rule, counting grdTable2's hidden chooser columns.
    /// </summary>
    private void grdTable2_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e) {
      try {
        if (e.ContextMenuProvider is GridHeaderCellElement) {
          HideHeaderContextMenuOptions(e.ContextMenu, !GapAnalysisData.SyncColumnsWithAttributes, grdTable2.Columns.Count(entry => !entry.IsVisible && entry.VisibleInColumnChooser) > 0);
        }
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Copies the right table selection to the left and tasks grids.
    /// </summary>
    private void grdTable2_SelectionChanged(object sender, EventArgs e) {
      grdTable1.SelectionChanged -= grdTable1_SelectionChanged;
      grdTableTasks.SelectionChanged -= grdTableTasks_SelectionChanged;
      try {
        HandleGridSelectionChanged(grdTable2, grdTable1, grdTableTasks);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdTable1.SelectionChanged += grdTable1_SelectionChanged;
      grdTableTasks.SelectionChanged += grdTableTasks_SelectionChanged;
    }

    /// <summary>
    /// Mirrors horizontal scrolling back to grdTable1, with its handler detached so the value does
    /// not return here.
    /// </summary>
    private void grdTable2_HScrollBar_ValueChanged(object sender, EventArgs e) {
      grdTable1.TableElement.HScrollBar.ValueChanged -= grdTable1_HScrollBar_ValueChanged;
      try {
        SetScrollBarValue(grdTable2.TableElement.HScrollBar.Value, grdTable1.TableElement.HScrollBar);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdTable1.TableElement.HScrollBar.ValueChanged += grdTable1_HScrollBar_ValueChanged;
    }

    /// <summary>
    /// Mirrors vertical scrolling to grdTable1 and grdTableTasks.
    /// </summary>
    private void grdTable2_VScrollBar_ValueChanged(object sender, EventArgs e) {
      grdTable1.TableElement.VScrollBar.ValueChanged -= grdTable1_VScrollBar_ValueChanged;
      grdTableTasks.TableElement.VScrollBar.ValueChanged -= grdTableTasks_VScrollBar_ValueChanged;
      try {
        SetScrollBarValue(grdTable2.TableElement.VScrollBar.Value, grdTable1.TableElement.VScrollBar, grdTableTasks.TableElement.VScrollBar);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdTable1.TableElement.VScrollBar.ValueChanged += grdTable1_VScrollBar_ValueChanged;
      grdTableTasks.TableElement.VScrollBar.ValueChanged += grdTableTasks_VScrollBar_ValueChanged;
    }

    /// <summary>
    /// Builds the right table tooltip from the entry's GetPropertyToolTip, and sets it only when it
    /// is non-empty.
    /// </summary>
    private void grdTable2_ToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e) {
      try {
        if (sender is GridDataCellElement cell) {
          var entry = grdTable2.VirtualDataSource[cell.RowIndex] as TableComparisonEntry;
          var tt = entry.GetPropertyToolTip(cell.ColumnInfo.Name);
          if (!string.IsNullOrEmpty(tt)) {
            e.ToolTipText = tt;
          }
        }
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Mirrors a right table column visibility change onto grdTable1, with its handler detached.
    /// </summary>
    private void grdTable2_ColumnVisibilityChanged(object sender, Telerik.WinControls.RadPropertyChangedEventArgs e) {
      try {
        grdTable1.ColumnVisibilityChanged -= grdTable1_ColumnVisibilityChanged;
        HandleColumnVisibilityChanged(sender, e, grdTable1);
        grdTable1.ColumnVisibilityChanged += grdTable1_ColumnVisibilityChanged;
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// Table action requests from the right grid carry GapAnalysisSide.Right.
    /// </summary>
    private void grdTable2_Actions_Needed(object sender, GridViewActionsNeededEventArgs e) {
      OnTableEntry_Actions_Needed(new GapAnalysisResultActionsNeededEventArgs(e, GapAnalysisSide.Right));
    }

    /// <summary>
    /// Forwards table tasks-grid action requests unchanged, with no side attached.
    /// </summary>
    private void grdTableTasks_Actions_Needed(object sender, GridViewActionsNeededEventArgs e) {
      OnTableTask_Actions_Needed(sender, e);
    }

    /// <summary>
    /// Fills column 0 of the table tasks grid from the grdTable1 row at the same index. Rows
    /// outside grdTable1's range get no value.
    /// </summary>
    private void grdTableTasks_CellValueNeeded(object sender, GridViewCellValueEventArgs e) {
      try {
        var rowIndex = e.RowIndex;
        if (e.ColumnIndex == 0 && rowIndex > -1 && rowIndex < grdTable1.VirtualDataSource.Count) {
          var entry = grdTable1.VirtualDataSource[rowIndex] as BaseComparisonEntry;
          // Entries marked different are flagged directly; otherwise only differences outside
          // TABLE_READ_ONLY_PROPERTIES count. Example: in differences {P, Q} with only P
          // read-only, the count is 1, so the flag is true.
          if (entry.IsDifferent) {
            e.Value = true;
          } else {

            //Check if the diffs only contain read-only properties
            e.Value = entry.PropertyDifferences.Count(propertyDifference =>
              !GapAnalysisResultControlPresenter.TABLE_READ_ONLY_PROPERTIES.Contains(propertyDifference)) > 0;
          }
        }
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
    }

    /// <summary>
    /// A selection in the table tasks grid drives both table side grids, with their handlers
    /// detached during the copy.
    /// </summary>
    private void grdTableTasks_SelectionChanged(object sender, EventArgs e) {
      grdTable1.SelectionChanged -= grdTable1_SelectionChanged;
      grdTable2.SelectionChanged -= grdTable2_SelectionChanged;
      try {
        HandleGridSelectionChanged(grdTableTasks, grdTable1, grdTable2);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdTable1.SelectionChanged += grdTable1_SelectionChanged;
      grdTable2.SelectionChanged += grdTable2_SelectionChanged;
    }

    /// <summary>
    /// Scrolling the table tasks grid moves both table side grids vertically, with their handlers
    /// detached so they do not echo the value back.
    /// </summary>
    private void grdTableTasks_VScrollBar_ValueChanged(object sender, EventArgs e) {
      grdTable1.TableElement.VScrollBar.ValueChanged -= grdTable1_VScrollBar_ValueChanged;
      grdTable2.TableElement.VScrollBar.ValueChanged -= grdTable2_VScrollBar_ValueChanged;
      try {
        SetScrollBarValue(grdTableTasks.TableElement.VScrollBar.Value, grdTable1.TableElement.VScrollBar, grdTable2.TableElement.VScrollBar);
      } catch (Exception exc) {
        ErrorUtil.LogError(exc);
      }
      grdTable1.TableElement.VScrollBar.ValueChanged += grdTable1_VScrollBar_ValueChanged;
      grdTable2.TableElement.VScrollBar.ValueChanged += grdTable2_VScrollBar_ValueChanged;
    }
    #endregion
  }
}
