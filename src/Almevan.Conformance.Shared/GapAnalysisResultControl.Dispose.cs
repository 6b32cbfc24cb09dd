/*
 * Releases the control and holds helpers that the grid event handlers share. Disposal detaches the
 * listed handlers from the header labels, the picture boxes and the twelve grids. It then
 * unregisters the view from the presenter, and only after that disposes the child components and
 * the base control. The helpers copy column visibility from one grid to its partner and build cell
 * tooltips from a comparison entry, falling back to the specification. They also swap filter
 * icons, put a row count into the four section header labels, and rebind a grid to new data with
 * its custom column model.
 */
using System.Drawing;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Resource = Almevan.Conformance.Shared.Resources.Resource;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Control displaying result of element level comparisons of an individual comparison or of a summary report.        
    /// </summary>        
    public partial class GapAnalysisResultControl : BaseControl, IGapAnalysisResultControlView
    {
        /// <summary>
        /// Name of the grid column property whose change HandleColumnVisibilityChanged copies to
        /// the partner grid; other property-change notifications that arrive through
        /// ColumnVisibilityChanged are ignored.
        /// </summary>
        private static string COLUMN_PROPERTY_IS_VISIBLE = "IsVisible";

        /// <summary>
        /// These fonts are static, so every instance of the control shares one regular font and one
        /// bold font instead of creating them per control or per cell.
        /// </summary>
        private static Font CELL_DEFAULT_FONT_STYLE = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point);
        private static Font CELL_BOLD_FONT_STYLE = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point);

        /// <summary>
        /// Unregisters the event handlers and releases the resources of the control
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing is true; when it is false, only the base
            // class cleanup at the end runs.
            if (disposing)
            {
                // All unsubscriptions and the presenter release sit in one try whose empty catch
                // discards any exception. A throw part way through skips the remaining steps in
                // this block, but the components and the base control are still disposed below.
                try
                {
                    // Unregister events
                    Load -= View_Load;
                    // Each header label and its picture box share one click handler, so both must
                    // be detached for the section header to stop reacting to clicks.
                    lblFilterMessages.LinkClicked -= labelFilterMessages_LinkClicked;
                    tlpHeader.SizeChanged -= tlpHeader_SizeChanged;
                    lblTriggerEvent.Click -= TriggerEventHeader_Click;
                    pbTriggerEvent.Click -= TriggerEventHeader_Click;
                    pbTriggerEventFilter.Click -= pbTriggerEventFilter_Click;
                    lblSegment.Click -= SegmentHeader_Click;
                    pbSegment.Click -= SegmentHeader_Click;
                    pbSegmentFilter.Click -= pbSegmentFilter_Click;
                    lblField.Click -= FieldHeader_Click;
                    pbField.Click -= FieldHeader_Click;
                    pbFieldFilter.Click -= pbFieldFilter_Click;
                    lblTable.Click -= TableHeader_Click;
                    pbTable.Click -= TableHeader_Click;
                    pbTableFilter.Click -= pbTableFilter_Click;

                    // Every data grid is detached from the same kinds of handlers: cell editing,
                    // formatting, value push, column width, context menu, selection, both scroll
                    // bars, tooltip, column visibility and actions. Segment and field grids also
                    // have a CellEditorInitialized handler, which the trigger-event and table
                    // grids do not have here.
                    grdTriggerEvent1.CellBeginEdit -= grdTriggerEvent1_CellBeginEdit;
                    grdTriggerEvent1.CellFormatting -= grdTriggerEvent1_CellFormatting;
                    grdTriggerEvent1.CellValuePushed -= grdTriggerEvent1_CellValuePushed;
                    grdTriggerEvent1.ColumnWidthChanged -= grdTriggerEvent1_ColumnWidthChanged;
                    grdTriggerEvent1.ContextMenuOpening -= grdTriggerEvent1_ContextMenuOpening;
                    grdTriggerEvent1.SelectionChanged -= grdTriggerEvent1_SelectionChanged;
                    grdTriggerEvent1.TableElement.HScrollBar.ValueChanged -= grdTriggerEvent1_HScrollBar_ValueChanged;
                    grdTriggerEvent1.TableElement.VScrollBar.ValueChanged -= grdTriggerEvent1_VScrollBar_ValueChanged;
                    grdTriggerEvent1.ToolTipTextNeeded -= grdTriggerEvent1_ToolTipTextNeeded;
                    grdTriggerEvent1.ColumnVisibilityChanged -= grdTriggerEvent1_ColumnVisibilityChanged;
                    grdTriggerEvent1.Actions_Needed -= grdTriggerEvent1_Actions_Needed;

                    grdTriggerEvent2.CellBeginEdit -= grdTriggerEvent2_CellBeginEdit;
                    grdTriggerEvent2.CellFormatting -= grdTriggerEvent2_CellFormatting;
                    grdTriggerEvent2.CellValuePushed -= grdTriggerEvent2_CellValuePushed;
                    grdTriggerEvent2.ColumnWidthChanged -= grdTriggerEvent2_ColumnWidthChanged;
                    grdTriggerEvent2.ContextMenuOpening -= grdTriggerEvent2_ContextMenuOpening;
                    grdTriggerEvent2.SelectionChanged -= grdTriggerEvent2_SelectionChanged;
                    grdTriggerEvent2.TableElement.HScrollBar.ValueChanged -= grdTriggerEvent2_HScrollBar_ValueChanged;
                    grdTriggerEvent2.TableElement.VScrollBar.ValueChanged -= grdTriggerEvent2_VScrollBar_ValueChanged;
                    grdTriggerEvent2.ToolTipTextNeeded -= grdTriggerEvent2_ToolTipTextNeeded;
                    grdTriggerEvent2.ColumnVisibilityChanged -= grdTriggerEvent2_ColumnVisibilityChanged;
                    grdTriggerEvent2.Actions_Needed -= grdTriggerEvent2_Actions_Needed;

                    // Task grids only have actions, on-demand cell values, selection and vertical
                    // scrolling hooked, so there are no editing or horizontal scroll handlers to
                    // detach from them.
                    grdTriggerEventTasks.Actions_Needed -= grdTriggerEventTasks_Actions_Needed;
                    grdTriggerEventTasks.CellValueNeeded -= grdTriggerEventTasks_CellValueNeeded;
                    grdTriggerEventTasks.SelectionChanged -= grdTriggerEventTasks_SelectionChanged;
                    grdTriggerEventTasks.TableElement.VScrollBar.ValueChanged -= grdTriggerEventTasks_VScrollBar_ValueChanged;

                    grdSegment1.CellBeginEdit -= grdSegment1_CellBeginEdit;
                    grdSegment1.CellEditorInitialized -= grdSegment1_CellEditorInitialized;
                    grdSegment1.CellFormatting -= grdSegment1_CellFormatting;
                    grdSegment1.CellValuePushed -= grdSegment1_CellValuePushed;
                    grdSegment1.ColumnWidthChanged -= grdSegment1_ColumnWidthChanged;
                    grdSegment1.ContextMenuOpening -= grdSegment1_ContextMenuOpening;
                    grdSegment1.SelectionChanged -= grdSegment1_SelectionChanged;
                    grdSegment1.TableElement.HScrollBar.ValueChanged -= grdSegment1_HScrollBar_ValueChanged;
                    grdSegment1.TableElement.VScrollBar.ValueChanged -= grdSegment1_VScrollBar_ValueChanged;
                    grdSegment1.ToolTipTextNeeded -= grdSegment1_ToolTipTextNeeded;
                    grdSegment1.ColumnVisibilityChanged -= grdSegment1_ColumnVisibilityChanged;
                    grdSegment1.Actions_Needed -= grdSegment1_Actions_Needed;

                    grdSegment2.CellBeginEdit -= grdSegment2_CellBeginEdit;
                    grdSegment2.CellEditorInitialized -= grdSegment2_CellEditorInitialized;
                    grdSegment2.CellFormatting -= grdSegment2_CellFormatting;
                    grdSegment2.CellValuePushed -= grdSegment2_CellValuePushed;
                    grdSegment2.ColumnWidthChanged -= grdSegment2_ColumnWidthChanged;
                    grdSegment2.ContextMenuOpening -= grdSegment2_ContextMenuOpening;
                    grdSegment2.SelectionChanged -= grdSegment2_SelectionChanged;
                    grdSegment2.TableElement.HScrollBar.ValueChanged -= grdSegment2_HScrollBar_ValueChanged;
                    grdSegment2.TableElement.VScrollBar.ValueChanged -= grdSegment2_VScrollBar_ValueChanged;
                    grdSegment2.ToolTipTextNeeded -= grdSegment2_ToolTipTextNeeded;
                    grdSegment2.ColumnVisibilityChanged -= grdSegment2_ColumnVisibilityChanged;
                    grdSegment2.Actions_Needed -= grdSegment2_Actions_Needed;

                    grdSegmentTasks.Actions_Needed -= grdSegmentTasks_Actions_Needed;
                    grdSegmentTasks.CellValueNeeded -= grdSegmentTasks_CellValueNeeded;
                    grdSegmentTasks.SelectionChanged -= grdSegmentTasks_SelectionChanged;
                    grdSegmentTasks.TableElement.VScrollBar.ValueChanged -= grdSegmentTasks_VScrollBar_ValueChanged;

                    grdField1.CellBeginEdit -= grdField1_CellBeginEdit;
                    grdField1.CellEditorInitialized -= grdField1_CellEditorInitialized;
                    grdField1.CellFormatting -= grdField1_CellFormatting;
                    grdField1.CellValuePushed -= grdField1_CellValuePushed;
                    grdField1.ColumnWidthChanged -= grdField1_ColumnWidthChanged;
                    grdField1.ContextMenuOpening -= grdField1_ContextMenuOpening;
                    grdField1.SelectionChanged -= grdField1_SelectionChanged;
                    grdField1.TableElement.HScrollBar.ValueChanged -= grdField1_HScrollBar_ValueChanged;
                    grdField1.TableElement.VScrollBar.ValueChanged -= grdField1_VScrollBar_ValueChanged;
                    grdField1.ToolTipTextNeeded -= grdField1_ToolTipTextNeeded;
                    grdField1.ColumnVisibilityChanged -= grdField1_ColumnVisibilityChanged;
                    grdField1.Actions_Needed -= grdField1_Actions_Needed;

                    grdField2.CellBeginEdit -= grdField2_CellBeginEdit;
                    grdField2.CellEditorInitialized -= grdField2_CellEditorInitialized;
                    grdField2.CellFormatting -= grdField2_CellFormatting;
                    grdField2.CellValuePushed -= grdField2_CellValuePushed;
                    grdField2.ColumnWidthChanged -= grdField2_ColumnWidthChanged;
                    grdField2.ContextMenuOpening -= grdField2_ContextMenuOpening;
                    grdField2.SelectionChanged -= grdField2_SelectionChanged;
                    grdField2.TableElement.HScrollBar.ValueChanged -= grdField2_HScrollBar_ValueChanged;
                    grdField2.TableElement.VScrollBar.ValueChanged -= grdField2_VScrollBar_ValueChanged;
                    grdField2.ToolTipTextNeeded -= grdField2_ToolTipTextNeeded;
                    grdField2.ColumnVisibilityChanged -= grdField2_ColumnVisibilityChanged;
                    grdField2.Actions_Needed -= grdField2_Actions_Needed;

                    grdFieldTasks.Actions_Needed -= grdFieldTasks_Actions_Needed;
                    grdFieldTasks.CellValueNeeded -= grdFieldTasks_CellValueNeeded;
                    grdFieldTasks.SelectionChanged -= grdFieldTasks_SelectionChanged;
                    grdFieldTasks.TableElement.VScrollBar.ValueChanged -= grdFieldTasks_VScrollBar_ValueChanged;

                    grdTable1.CellBeginEdit -= grdTable1_CellBeginEdit;
                    grdTable1.CellFormatting -= grdTable1_CellFormatting;
                    grdTable1.CellValuePushed -= grdTable1_CellValuePushed;
                    grdTable1.ColumnWidthChanged -= grdTable1_ColumnWidthChanged;
                    grdTable1.ContextMenuOpening -= grdTable1_ContextMenuOpening;
                    grdTable1.SelectionChanged -= grdTable1_SelectionChanged;
                    grdTable1.TableElement.HScrollBar.ValueChanged -= grdTable1_HScrollBar_ValueChanged;
                    grdTable1.TableElement.VScrollBar.ValueChanged -= grdTable1_VScrollBar_ValueChanged;
                    grdTable1.ToolTipTextNeeded -= grdTable1_ToolTipTextNeeded;
                    grdTable1.ColumnVisibilityChanged -= grdTable1_ColumnVisibilityChanged;
                    grdTable1.Actions_Needed -= grdTable1_Actions_Needed;

                    grdTable2.CellBeginEdit -= grdTable2_CellBeginEdit;
                    grdTable2.CellFormatting -= grdTable2_CellFormatting;
                    grdTable2.CellValuePushed -= grdTable2_CellValuePushed;
                    grdTable2.ColumnWidthChanged -= grdTable2_ColumnWidthChanged;
                    grdTable2.ContextMenuOpening -= grdTable2_ContextMenuOpening;
                    grdTable2.SelectionChanged -= grdTable2_SelectionChanged;
                    grdTable2.TableElement.HScrollBar.ValueChanged -= grdTable2_HScrollBar_ValueChanged;
                    grdTable2.TableElement.VScrollBar.ValueChanged -= grdTable2_VScrollBar_ValueChanged;
                    grdTable2.ToolTipTextNeeded -= grdTable2_ToolTipTextNeeded;
                    grdTable2.ColumnVisibilityChanged -= grdTable2_ColumnVisibilityChanged;
                    grdTable2.Actions_Needed -= grdTable2_Actions_Needed;

                    grdTableTasks.Actions_Needed -= grdTableTasks_Actions_Needed;
                    grdTableTasks.CellValueNeeded -= grdTableTasks_CellValueNeeded;
                    grdTableTasks.SelectionChanged -= grdTableTasks_SelectionChanged;
                    grdTableTasks.TableElement.VScrollBar.ValueChanged -= grdTableTasks_VScrollBar_ValueChanged;

                    // Unregister view from the presenter
                    if (_presenter != null)
                    {
                        // The presenter is told the view is going away before the reference is
                        // cleared. Nulling the field means a repeated Dispose call skips this
                        // step.
                        _presenter.UnregisterView();
                        _presenter = null;
                    }
                }
                catch
                {
                }

                // The designer component container is disposed outside the try, so it is released
                // even when an unsubscription above throws.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // This runs whatever the value of disposing, so base control cleanup happens on both
            // paths.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Copies a column's IsVisible change onto the column with the same name in grdDestination,
        /// which must contain a column of that name. For example, hiding column "Usage" in one grid
        /// sets Columns["Usage"].IsVisible to false in the partner grid. Callers detach
        /// grdDestination's own visibility handler around this call so the copied change does not
        /// bounce back.
        /// </summary>
        private void HandleColumnVisibilityChanged(object sender, RadPropertyChangedEventArgs e, CxGridView grdDestination)
        {
            if (e.Property.Name == COLUMN_PROPERTY_IS_VISIBLE)
            {
                // Only data columns are handled; a sender of any other type is ignored.
                var column = sender as GridViewDataColumn;
                if (column != null)
                {
                    grdDestination.Columns[column.Name].IsVisible = (bool)e.NewValue;
                }
            }
        }

        /// <summary>
        /// Builds a cell tooltip. The entry's own per-property tooltip comes first. A lookup chosen
        /// by column is used only when that tooltip is empty and the cell holds a non-empty string.
        /// comparisonEntry must be non-null because it is read first. specificationDefinition may
        /// be null, in which case the data-type and table columns get no lookup. If no case
        /// applies, the property tooltip is returned as it was, which may be null or empty.
        /// </summary>
        private string GetToolTip(GridDataCellElement currentCell, BaseComparisonEntry comparisonEntry, SpecificationDefinition specificationDefinition)
        {
            string toolTip = comparisonEntry.GetPropertyToolTip(currentCell.ColumnInfo.Name);
            // A cell value that is not a string gives null here, which skips the fallback
            // entirely.
            string cellValueAsString = currentCell.Value as string;
            if (string.IsNullOrEmpty(toolTip) && !string.IsNullOrEmpty(cellValueAsString))
            {
                switch (currentCell.ColumnInfo.Name)
                {
                    case "Usage":
                        // Parses the cell text into a UsageType, uses UsageType.NONE when the text
                        // does not parse, and shows that value's display name.
                        toolTip = UsageTypeUtil.GetDisplayName(EnumUtil.TryParse(cellValueAsString, UsageType.NONE));
                        break;
                    case COLUMN_FIELD_DT:
                        // The cell text is the key into specificationDefinition.Fields.
                        // ContainsKey leaves the tooltip unchanged for keys the specification does
                        // not hold, so the indexer never throws here.
                        if (specificationDefinition != null && specificationDefinition.Fields.ContainsKey(cellValueAsString))
                        {
                            toolTip = specificationDefinition.Fields[cellValueAsString].DataTypeAndName;
                        }
                        break;
                    case COLUMN_FIELD_TABLE:
                        // The same guarded lookup, this time in the specification's tables,
                        // showing the table's long name.
                        if (specificationDefinition != null && specificationDefinition.Tables.ContainsKey(cellValueAsString))
                        {
                            toolTip = specificationDefinition.Tables[cellValueAsString].LongName;
                        }
                        break;
                    case "Name":
                        // Segment entries show their long name and field entries their name; any
                        // other entry type gets no fallback for this column.
                        if (comparisonEntry is SegmentComparisonEntry)
                        {
                            toolTip = (comparisonEntry as SegmentComparisonEntry).LongName;
                        }
                        else if (comparisonEntry is FieldComparisonEntry)
                        {
                            toolTip = (comparisonEntry as FieldComparisonEntry).Name;
                        }
                        break;
                }
            }
            return toolTip;
        }

        private void ManageFilterButton(System.Windows.Forms.PictureBox pb, bool filterApplied)
        {
            // Shows the filled icon when a filter is applied to the section and the empty icon
            // otherwise.
            pb.Image = filterApplied ? ResourceBranding.FilterFull : ResourceBranding.FilterEmpty;
        }

        /// <summary>
        /// Each of the four header-label setters fetches a format string by resource key and puts
        /// rowCount into it; rowCount arrives already formatted as text.
        /// </summary>
        private void SetTriggerEventHeaderLabel(string rowCount)
        {
            string label = ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultResetAllBindingsTriggerEventHeader");
            lblTriggerEvent.Text = string.Format(label, rowCount);
        }

        private void SetSegmentHeaderLabel(string rowCount)
        {
            string label = ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultResetAllBindingsSegmentHeader");
            lblSegment.Text = string.Format(label, rowCount);
        }

        private void SetFieldHeaderLabel(string rowCount)
        {
            string label = ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultResetAllBindingsFieldHeader");
            lblField.Text = string.Format(label, rowCount);
        }

        private void SetTableHeaderLabel(string rowCount)
        {
            string label = ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisResultResetAllBindingsTableHeader");
            lblTable.Text = string.Format(label, rowCount);
        }

        /// <summary>
        /// Rebinds a grid to new data. The model and offset are assigned before
        /// DisplayCustomColumns so that call works from the new values. DisplayCustomColumns runs
        /// only when the grid had no model before, which is the first refresh; later refreshes only
        /// replace the model, offset and data.
        /// </summary>
        private void RefreshGridViewData(CxGridView grid, ICustomColumnModel customColumnModel, int customColumnOffset, object dataSource)
        {
            bool isCustomColumnModelNotSet = grid.CustomColumnModel == null;
            grid.CustomColumnModel = customColumnModel;
            grid.CustomColumnOffset = customColumnOffset;
            if (isCustomColumnModelNotSet)
            {
                grid.DisplayCustomColumns();
            }
            // Each call wraps dataSource in a new BindingSource. The data is assigned last, so the
            // grid reads its rows with the column model already in place.
            grid.VirtualDataSource = new BindingSource { DataSource = dataSource };
        }
    }
}
