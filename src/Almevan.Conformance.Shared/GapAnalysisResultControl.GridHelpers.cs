/*
 * Supplies the helpers that keep the paired gap analysis grids of this control consistent. Each
 * comparison area (trigger events, segments, fields, tables) has a left grid, a right grid and a
 * tasks grid. The cell formatting handlers look up the comparison entry by row index and pass
 * flags to ApplyConditionalFormatting, which styles the cell. Selection, scroll position and
 * column widths are copied from one grid to its partners by matching row or column index, so both
 * sides must list their entries in the same order. ExpandPanel runs the accordion, which fills the
 * chosen panel and shrinks the others to their minimum height; IsPanelCollapsed relies on that
 * height to tell whether a panel is collapsed.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Conformance.Shared
{
    public partial class GapAnalysisResultControl : BaseControl, IGapAnalysisResultControlView
    {
        /// <summary>
        /// Scroll the left and right grids to the given value.
        /// </summary>
        private static void SetScrollBarValue(int value, RadScrollBarElement scrollBar1, RadScrollBarElement scrollBar2)
        {
            // Each bar is clamped on its own, so two bars with different maxima can end on
            // different values.
            SetScrollBarValue(value, scrollBar1);
            SetScrollBarValue(value, scrollBar2);
        }

        private static void SetScrollBarValue(int value, RadScrollBarElement scrollBar)
        {
            // Values above the bar's Maximum are clamped to it; for example, 500 on a bar whose
            // Maximum is 300 sets 300. Smaller values are passed through unchanged.
            scrollBar.Value = Math.Min(scrollBar.Maximum, value);
        }

        private void SetScrollSizes()
        {
            // These caps limit bar thickness to 5 pixels: the height of horizontal bars and the
            // width of vertical bars. The zero in the other dimension leaves the bar's length
            // alone.
            Size horizontalScrollbarMaxSize = new Size(0, 5);
            Size verticalScrollbarMaxSize = new Size(5, 0);

            grdTriggerEvent1.TableElement.HScrollBar.MaxSize = horizontalScrollbarMaxSize;
            grdTriggerEvent1.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;
            grdTriggerEvent2.TableElement.HScrollBar.MaxSize = horizontalScrollbarMaxSize;
            grdTriggerEvent2.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;
            // The tasks grids get only the vertical cap; their horizontal bars keep their default
            // size.
            grdTriggerEventTasks.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;

            grdSegment1.TableElement.HScrollBar.MaxSize = horizontalScrollbarMaxSize;
            grdSegment1.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;
            grdSegment2.TableElement.HScrollBar.MaxSize = horizontalScrollbarMaxSize;
            grdSegment2.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;
            grdSegmentTasks.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;

            grdField1.TableElement.HScrollBar.MaxSize = horizontalScrollbarMaxSize;
            grdField1.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;
            grdField2.TableElement.HScrollBar.MaxSize = horizontalScrollbarMaxSize;
            grdField2.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;
            grdFieldTasks.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;

            grdTable1.TableElement.HScrollBar.MaxSize = horizontalScrollbarMaxSize;
            grdTable1.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;
            grdTable2.TableElement.HScrollBar.MaxSize = horizontalScrollbarMaxSize;
            grdTable2.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;
            grdTableTasks.TableElement.VScrollBar.MaxSize = verticalScrollbarMaxSize;
        }

        /// <summary>
        /// Updates the expand/collapse image of a panel according to its collapsed state, and shows the panel's
        /// clear filter area only when the panel is expanded and a filter is selected.
        /// </summary>
        /// <param name="panel">The panel whose state is checked.</param>
        /// <param name="pictureBox">The picture box showing the expand/collapse image.</param>
        /// <param name="tlp">The table layout panel containing the clear filter button. Its visibility is updated based on filter selection.</param>
        /// <param name="filterSelected">Indicates whether any filter is currently applied. Determines the button visibility when expanded.</param>
        private static void ManageExpandCollapseButton(RadPanel panel, System.Windows.Forms.PictureBox pictureBox, TableLayoutPanel tlp, bool filterSelected)
        {
            // A collapsed panel never shows its clear filter area, whatever the filter state.
            if (IsPanelCollapsed(panel))
            {
                pictureBox.Image = Almevan.Shared.UI.Resources.ResourceBranding.ButtonExpandCollapse_Collapsed;
                tlp.Visible = false;
            }
            else
            {
                pictureBox.Image = Almevan.Shared.UI.Resources.ResourceBranding.ButtonExpandCollapse_Expanded;
                tlp.Visible = filterSelected;
            }
        }

        private static bool IsPanelCollapsed(RadPanel panel)
        {
            // A panel counts as collapsed exactly when its height equals its minimum height, which
            // is the height ExpandPanel gives to every panel it collapses. A panel that is resized
            // to that height by other means also reads as collapsed.
            return panel.Height == panel.MinimumSize.Height;
        }

        /// <summary>
        /// Configures the visibility of header context menu options based on column capabilities.
        /// </summary>
        /// <param name="contextMenu">The context menu to modify.</param>
        /// <param name="allowHideColumns">Indicates whether columns can be hidden from the grid.</param>
        /// <param name="showColumnChooser">Indicates whether the Column Chooser option should be displayed.</param>
        private static void HideHeaderContextMenuOptions(RadDropDownMenu contextMenu, bool allowHideColumns, bool showColumnChooser)
        {
            if (contextMenu != null)
            {
                // Layout and updates are suspended so that clearing and refilling the menu redraws
                // only once, at ResumeUpdate and ResumeLayout.
                contextMenu.SuspendLayout();
                contextMenu.SuspendUpdate();

                //Lookup for existing menu options
                RadItem separatorMenuItem = contextMenu.Items.FirstOrDefault(entry => entry.Text == "");
                // Items are found by their display text and kept in local variables before the
                // menu is cleared, so they can be added back in a fixed order. An item whose text
                // matches none of these four is dropped from the menu.
                RadItem columnChooserMenuItem = contextMenu.Items.FirstOrDefault(entry => entry.Text == "Column Chooser");
                RadItem hideColumnMenuItem = contextMenu.Items.FirstOrDefault(entry => entry.Text == "Hide Column");
                RadItem bestFitColumnMenuItem = contextMenu.Items.FirstOrDefault(entry => entry.Text == "Best Fit");

                //Reset the shared context menu for the new column context.
                contextMenu.Items.Clear();

                // The rebuilt order is Hide Column, Column Chooser, separator, Best Fit. When
                // hiding columns is not allowed, only Best Fit can be added back.
                if (allowHideColumns)
                {
                    if (hideColumnMenuItem != null)
                    {
                        contextMenu.Items.Add(hideColumnMenuItem);
                    }
                    if (showColumnChooser && columnChooserMenuItem != null)
                    {
                        contextMenu.Items.Add(columnChooserMenuItem);
                    }
                    // The separator goes in only when at least one item comes before it, so the
                    // menu never starts with a separator.
                    if (contextMenu.Items.Count > 0 && separatorMenuItem != null)
                    {
                        contextMenu.Items.Add(separatorMenuItem);
                    }
                }
                if (bestFitColumnMenuItem != null)
                {
                    contextMenu.Items.Add(bestFitColumnMenuItem);
                }
                contextMenu.ResumeUpdate();
                contextMenu.ResumeLayout();
            }
        }

        private static void HandleTriggerEventCellFormatting(CellFormattingEventArgs e, GapAnalysisDifferences gapAnalysisDifferences)
        {
            // The grid row index is used directly as an index into the comparison entries, which
            // assumes the grid rows follow the same order. ElementAtOrDefault returns null for an
            // index past the end, and the cell then keeps its current look.
            int dataRowIndex = e.Row.Index;
            if (gapAnalysisDifferences != null)
            {
                TriggerEventComparisonEntry comparisonEntry = gapAnalysisDifferences.TriggerEventComparisonsModel.TriggerEventComparisonEntries.ElementAtOrDefault(dataRowIndex);
                if (comparisonEntry != null)
                {
                    // The column name acts both as the entry's property name and, through
                    // DifferenceAttributeType.Read, as the key of the filter attribute.
                    string propertyName = e.Column.Name;
                    bool valueIsDifferent = comparisonEntry.IsPropertyDifferent(propertyName);
                    // A differing value is shown as different only when its attribute is among the
                    // message attributes chosen in the filter.
                    bool propertyIsSelectedForDifferenceChecking = gapAnalysisDifferences.GapAnalysisFilterModel.MessageAttributes.Contains(DifferenceAttributeType.Read(propertyName));

                    // Only the MsgStructID column can be greyed, and only when that value is the
                    // empty string.
                    bool isCellEmptyDueToDifferentMessages = (comparisonEntry.MsgStructID == string.Empty && propertyName == "MsgStructID");

                    ApplyConditionalFormatting(
                        valueIsDifferent,
                        propertyIsSelectedForDifferenceChecking,
                        comparisonEntry.IsPropertyToolTipExists(propertyName),
                        isCellEmptyDueToDifferentMessages,
                        e.CellElement
                    );
                }
            }
        }

        /// <summary>
        /// Formats a cell of a comparison grid: a value that differs, when that property is checked for differences,
        /// is red and bold; a value with a tool tip is underlined; a cell left empty because the rows compare
        /// different elements is greyed; any other cell keeps the grid's look.
        /// </summary>
        private static void ApplyConditionalFormatting(bool valueIsDifferent, bool propertyIsSelectedForDifferenceChecking, bool toolTipExists, bool isCellEmpty, GridCellElement cellElement)
        {
            // Local values are reset first because grid cell elements are reused for other rows
            // while scrolling. Without the reset, red, bold or grey set for one row would carry
            // over to whichever row reuses the element.
            cellElement.ResetValue(VisualElement.ForeColorProperty, ValueResetFlags.Local);
            cellElement.ResetValue(VisualElement.FontProperty, ValueResetFlags.Local);
            cellElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);

            // The font flags add up. For example, a differing and selected value that also has a
            // tool tip gets Bold | Underline and red text, while a tool tip alone gives only
            // Underline.
            FontStyle fontStyle = FontStyle.Regular;
            if (valueIsDifferent && propertyIsSelectedForDifferenceChecking)
            {
                cellElement.ForeColor = Almevan.Shared.UI.Util.BrandedColor.Red;
                fontStyle |= FontStyle.Bold;
            }
            if (toolTipExists)
            {
                fontStyle |= FontStyle.Underline;
            }
            // A new font is created only when a flag is set; a Regular cell keeps the font
            // restored by the reset.
            if (fontStyle != FontStyle.Regular)
            {
                cellElement.Font = new Font(cellElement.Font, fontStyle);
            }
            if (isCellEmpty)
            {
                // The grey background is independent of the font flags and can be combined with
                // them.
                cellElement.BackColor = Almevan.Shared.UI.Util.BrandedColor.LightGray;
            }
        }

        private static void HandleSegmentCellFormatting(CellFormattingEventArgs e, GapAnalysisDifferences gapAnalysisDifferences)
        {
            int dataRowIndex = e.Row.Index;
            if (gapAnalysisDifferences != null)
            {
                SegmentComparisonEntry comparisonEntry = gapAnalysisDifferences.SegmentComparisonsModel.SegmentComparisonEntries.ElementAtOrDefault(dataRowIndex);
                if (comparisonEntry != null)
                {
                    string propertyName = e.Column.Name;
                    bool valueIsDifferent = false;
                    // These defaults apply to rows with IsPresenceDifference set: valueIsDifferent
                    // stays false, so such rows are never red or bold.
                    bool propertyIsSelectedForDifferenceChecking = true; //By default all column show appear black
                    bool isCellEmptyDueToDifferentEvents = false;

                    // On a normal row, the attribute counts as selected if it is in any of three
                    // filter lists, checked in turn: segment attributes, segment group link
                    // attributes, then segment link attributes.
                    if (!comparisonEntry.IsPresenceDifference)
                    {
                        valueIsDifferent = comparisonEntry.IsPropertyDifferent(propertyName);
                        propertyIsSelectedForDifferenceChecking = gapAnalysisDifferences.GapAnalysisFilterModel.SegmentAttributes.Contains(DifferenceAttributeType.Read(propertyName));
                        if (!propertyIsSelectedForDifferenceChecking)
                        {
                            propertyIsSelectedForDifferenceChecking = gapAnalysisDifferences.GapAnalysisFilterModel.SegmentGroupLinkAttributes.Contains(DifferenceAttributeType.Read(propertyName));
                            if (!propertyIsSelectedForDifferenceChecking)
                            {
                                propertyIsSelectedForDifferenceChecking = gapAnalysisDifferences.GapAnalysisFilterModel.SegmentLinkAttributes.Contains(DifferenceAttributeType.Read(propertyName));
                            }
                        }
                    }
                    else
                    {
                        // On a presence difference row, only the EventId column is greyed, and
                        // only when EventId is empty.
                        isCellEmptyDueToDifferentEvents = (comparisonEntry.EventId == string.Empty && propertyName == "EventId");
                    }

                    ApplyConditionalFormatting(
                        valueIsDifferent,
                        propertyIsSelectedForDifferenceChecking,
                        comparisonEntry.IsPropertyToolTipExists(propertyName),
                        isCellEmptyDueToDifferentEvents,
                        e.CellElement
                    );
                }
            }
        }

        private static void HandleFieldCellFormatting(CellFormattingEventArgs e, GapAnalysisDifferences gapAnalysisDifferences, GapAnalysisOptions gapAnalysisOptions)
        {
            int dataRowIndex = e.Row.Index;
            if (gapAnalysisDifferences != null)
            {
                FieldComparisonEntry comparisonEntry = gapAnalysisDifferences.FieldComparisonsModel.FieldComparisonEntries.ElementAtOrDefault(dataRowIndex);
                if (comparisonEntry != null)
                {
                    string propertyName = e.Column.Name;
                    bool valueIsDifferent = false;
                    bool propertyIsSelectedForDifferenceChecking = true; //By default all column show appear black
                    bool isCellEmptyDueToDifferentFields = false;


                    // On a normal row, only the field link attributes decide whether a differing
                    // value is shown as different.
                    if (!comparisonEntry.IsPresenceDifference)
                    {
                        valueIsDifferent = comparisonEntry.IsPropertyDifferent(propertyName);
                        propertyIsSelectedForDifferenceChecking = gapAnalysisDifferences.GapAnalysisFilterModel.FieldLinkAttributes.Contains(DifferenceAttributeType.Read(propertyName));
                    }
                    else if (GapAnalysisOptionsUtil.IsFlagEnabled(gapAnalysisOptions, GapAnalysisOptions.FieldSorting))
                    {
                        isCellEmptyDueToDifferentFields = (comparisonEntry.Position == string.Empty && propertyName == COLUMN_FIELD_FIELD);
                    }
                    else
                    {
                        isCellEmptyDueToDifferentFields = (comparisonEntry.Name == string.Empty && propertyName == "Name");
                    }

                    ApplyConditionalFormatting(
                        valueIsDifferent,
                        propertyIsSelectedForDifferenceChecking,
                        comparisonEntry.IsPropertyToolTipExists(propertyName),
                        isCellEmptyDueToDifferentFields,
                        e.CellElement
                    );
                }
            }
        }

        private static void HandleTableCellFormatting(CellFormattingEventArgs e, GapAnalysisDifferences gapAnalysisDifferences)
        {
            int dataRowIndex = e.Row.Index;
            if (gapAnalysisDifferences != null)
            {
                TableComparisonEntry comparisonEntry = gapAnalysisDifferences.TableComparisonsModel.TableComparisonEntries.ElementAtOrDefault(dataRowIndex);
                if (comparisonEntry != null)
                {
                    string propertyName = e.Column.Name;
                    // valueIsDifferent is taken for every row here, including presence difference
                    // rows. On those rows propertyIsSelectedForDifferenceChecking stays true, so a
                    // value that IsPropertyDifferent reports as different is shown red and bold.
                    bool valueIsDifferent = comparisonEntry.IsPropertyDifferent(propertyName);
                    bool propertyIsSelectedForDifferenceChecking = true; //By default all column show appear black
                    bool isCellEmptyDueToDifferentTables = false;

                    if (!comparisonEntry.IsPresenceDifference)
                    {
                        // On a normal row, table attributes are checked first and table entry
                        // attributes second.
                        propertyIsSelectedForDifferenceChecking = gapAnalysisDifferences.GapAnalysisFilterModel.TableAttributes.Contains(DifferenceAttributeType.Read(propertyName));
                        if (!propertyIsSelectedForDifferenceChecking)
                        {
                            propertyIsSelectedForDifferenceChecking = gapAnalysisDifferences.GapAnalysisFilterModel.TableEntryAttributes.Contains(DifferenceAttributeType.Read(propertyName));
                        }
                    }
                    else
                    {
                        // On a presence difference row, only the TableId column is greyed, and
                        // only when TableId is empty.
                        isCellEmptyDueToDifferentTables = (comparisonEntry.TableId == string.Empty && propertyName == "TableId");
                    }

                    ApplyConditionalFormatting(
                        valueIsDifferent,
                        propertyIsSelectedForDifferenceChecking,
                        comparisonEntry.IsPropertyToolTipExists(propertyName),
                        isCellEmptyDueToDifferentTables,
                        e.CellElement
                    );
                }
            }
        }

        private static void HandleGridSelectionChanged(CxGridView grdSource, CxGridView grdDestination1, CxGridView grdDestination2)
        {
            //Clear destination selection
            grdDestination1.ClearSelectionAndCurrentRow();
            // Both destinations are cleared first so that rows deselected in the source lose their
            // selection on the other side too.
            grdDestination2.ClearSelectionAndCurrentRow();

            //Synchronize selection
            foreach (int selectedRowIndex in grdSource.SelectedRows.Select(x => x.Index).ToList())
            {
                // Selection is mirrored by row index, and the indices are copied to a list before
                // any destination row changes. A source index with no matching destination row is
                // skipped, so grids with fewer rows get a partial selection.
                GridViewRowInfo destinationRow1 = grdDestination1.Rows.ElementAtOrDefault(selectedRowIndex);
                if (destinationRow1 != null)
                {
                    destinationRow1.IsSelected = true;
                }
                GridViewRowInfo destinationRow2 = grdDestination2.Rows.ElementAtOrDefault(selectedRowIndex);
                if (destinationRow2 != null)
                {
                    destinationRow2.IsSelected = true;
                }
            }
        }

        private void HandleCellValuePushed(GridViewCellValueEventArgs e, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, GapAnalysisDifferenceGridType gridType, CxGridView grdSource, CxGridView otherGrid)
        {
            //Retrieve modified item.
            int rowIndex = e.RowIndex;
            // Both grids are read by the same row index from their virtual data sources. An index
            // past the end of either source, or an item that is not a BaseComparisonEntry, gives
            // null for that side.
            BaseComparisonEntry sourceItem = rowIndex < grdSource.VirtualDataSource.Count ? grdSource.VirtualDataSource[rowIndex] as BaseComparisonEntry : null;
            BaseComparisonEntry targetItem = rowIndex < otherGrid.VirtualDataSource.Count ? otherGrid.VirtualDataSource[rowIndex] as BaseComparisonEntry : null;

            string displayedStringValue = string.Empty;
            // The new value becomes a display string: a DateTime uses the short date format of the
            // current culture, true gives its ToString text, and false or null give an empty
            // string. Any other value uses its ToString.
            if (e.Value is DateTime)
            {
                displayedStringValue = ((DateTime)e.Value).ToShortDateString();
            }
            else if (e.Value is bool)
            {
                displayedStringValue = (bool)e.Value ? e.Value.ToString() : string.Empty;
            }
            else if (e.Value != null)
            {
                displayedStringValue = e.Value.ToString();
            }

            // The edited column's name is read as the changed attribute type. The modification
            // itself is not applied here; it is passed to the subscribers of
            // OnModification_Requested along with the library document and specification.
            GapAnalysisModificationEventArgs gapAnalysisEventArgs = new GapAnalysisModificationEventArgs(gridType, sourceItem, targetItem, DifferenceAttributeType.Read(((GridViewDataColumn)grdSource.Columns[e.ColumnIndex]).Name), displayedStringValue);
            gapAnalysisEventArgs.LibraryDocument = libraryDocument;
            gapAnalysisEventArgs.SpecificationDefinition = specificationDefinition;

            OnModification_Requested(this, gapAnalysisEventArgs);
        }

        private void ExpandPanel(GapAnalysisDifferenceGridType gridType)
        {
            //Get selected panel
            panAccordeon.SuspendLayout();
            // Grid types other than the four listed throw NotImplementedException, so any new grid
            // type needs a case here.
            RadPanel currentPanel = null;
            switch (gridType)
            {
                case GapAnalysisDifferenceGridType.TriggerEvent:
                    currentPanel = this.panTriggerEvent;
                    break;
                case GapAnalysisDifferenceGridType.Segment:
                    currentPanel = this.panSegment;
                    break;
                case GapAnalysisDifferenceGridType.Field:
                    currentPanel = this.panField;
                    break;
                case GapAnalysisDifferenceGridType.Table:
                    currentPanel = this.panTable;
                    break;
                default:
                    throw new NotImplementedException();
            }
            int currentPanelIndex = Panels.IndexOf(currentPanel);

            //Set division panel
            currentPanel.Dock = DockStyle.Fill;
            // WinForms docks child controls starting from the highest child index, so the Fill
            // panel at index 0 is docked last and takes the space the Top and Bottom panels leave.
            this.panAccordeon.Controls.SetChildIndex(currentPanel, 0);

            //Collapse other panels
            int panelIndex = 1;
            // Panels before the chosen one in Panels are collapsed and docked Top, walking
            // backwards. The nearest one gets index 1, so it docks last and sits just above the
            // expanded panel. For example, with four panels and the third chosen, the second panel
            // gets index 1 and the first gets 2.
            for (int i = currentPanelIndex - 1; i >= 0; i--)
            {
                RadPanel panel = Panels[i];
                panel.Height = panel.MinimumSize.Height;
                panel.Dock = DockStyle.Top;
                this.panAccordeon.Controls.SetChildIndex(panel, panelIndex);
                panelIndex++;
            }
            // Panels after the chosen one are collapsed and docked Bottom, with indexes continuing
            // from the Top loop; in the four panel example, the fourth panel gets index 1 + 3 = 4.
            for (int i = currentPanelIndex + 1; i < Panels.Count; i++)
            {
                RadPanel panel = Panels[i];
                panel.Height = panel.MinimumSize.Height;
                panel.Dock = DockStyle.Bottom;
                this.panAccordeon.Controls.SetChildIndex(panel, 1 + panelIndex);
                panelIndex++;
            }
            panAccordeon.ResumeLayout();

            //Manage expand/collapse panel buttons, and make visible button badge if there is a filter that will effectively filter something
            bool panelFilterSelected = false;

            // For each area, the badge shows when the filter of GapAnalysisDifferences1 has
            // entries for that area or when comparison entries exist for it. A null
            // GapAnalysisData, difference set or filter model leaves it false.
            if (GapAnalysisData != null && GapAnalysisData.GapAnalysisDifferences1?.GapAnalysisFilterModel != null)
            {
                panelFilterSelected = GapAnalysisData.GapAnalysisDifferences1.GapAnalysisFilterModel.Messages.Count > 0 || GapAnalysisData.GapAnalysisDifferences1.TriggerEventComparisonsModel.TriggerEventComparisonEntries.Count > 0;
            }

            ManageExpandCollapseButton(panTriggerEvent, pbTriggerEvent, tlpTriggerEvent, panelFilterSelected);

            // The flag is reset before each area so that one panel's result cannot carry over to
            // the next.
            panelFilterSelected = false;

            if (GapAnalysisData != null && GapAnalysisData.GapAnalysisDifferences1?.GapAnalysisFilterModel != null)
            {
                panelFilterSelected = GapAnalysisData.GapAnalysisDifferences1.GapAnalysisFilterModel.Segments.Count > 0 || GapAnalysisData.GapAnalysisDifferences1.SegmentComparisonsModel.SegmentComparisonEntries.Count > 0;
            }

            ManageExpandCollapseButton(panSegment, pbSegment, tlpSegment, panelFilterSelected);

            panelFilterSelected = false;

            if (GapAnalysisData != null && GapAnalysisData.GapAnalysisDifferences1?.GapAnalysisFilterModel != null)
            {
                panelFilterSelected = GapAnalysisData.GapAnalysisDifferences1.GapAnalysisFilterModel.DataTypes.Count > 0 || GapAnalysisData.GapAnalysisDifferences1.FieldComparisonsModel.FieldComparisonEntries.Count > 0;
            }

            ManageExpandCollapseButton(panField, pbField, tlpField, panelFilterSelected);

            panelFilterSelected = false;

            if (GapAnalysisData != null && GapAnalysisData.GapAnalysisDifferences1?.GapAnalysisFilterModel != null)
            {
                panelFilterSelected = GapAnalysisData.GapAnalysisDifferences1.GapAnalysisFilterModel.Tables.Count > 0 || GapAnalysisData.GapAnalysisDifferences1.TableComparisonsModel.TableComparisonEntries.Count > 0;
            }

            // All four buttons are refreshed, not just the expanded panel, because expanding one
            // panel collapses the others. The expanded grid type is then reported through
            // OnExpandedPanel_Changed.
            ManageExpandCollapseButton(panTable, pbTable, tlpTable, panelFilterSelected);

            //Invoke corresponding event
            OnExpandedPanel_Changed(this, new ObjectEventArgs(gridType));
        }

        private void InitializeSegmentComboboxColumns()
        {
            GridViewComboBoxColumn grdUsageSegment1Column = grdSegment1.Columns["Usage"] as GridViewComboBoxColumn;
            GridViewComboBoxColumn grdUsageSegment2Column = grdSegment2.Columns["Usage"] as GridViewComboBoxColumn;

            // Nothing is set unless both grids have their Usage column as a combo box column. Both
            // columns then share one list, showing Key and storing Value.
            if (grdUsageSegment1Column != null && grdUsageSegment2Column != null)
            {
                List<KeyValuePair<string, string>> usages = UsageTypeUtil.GetValues(true);

                grdUsageSegment1Column.DisplayMember = "Key";
                grdUsageSegment1Column.ValueMember = "Value";
                grdUsageSegment1Column.DataSource = usages;

                grdUsageSegment2Column.DisplayMember = "Key";
                grdUsageSegment2Column.ValueMember = "Value";
                grdUsageSegment2Column.DataSource = usages;
            }
        }

        private void InitializeFieldComboboxColumns()
        {
            GridViewComboBoxColumn grdUsageFieldColumn = grdField1.Columns["Usage"] as GridViewComboBoxColumn;
            GridViewComboBoxColumn grdUsageField2Column = grdField2.Columns["Usage"] as GridViewComboBoxColumn;

            if (grdUsageFieldColumn != null && grdUsageField2Column != null)
            {
                List<KeyValuePair<string, string>> usages = UsageTypeUtil.GetValues(true);

                grdUsageFieldColumn.DisplayMember = "Key";
                grdUsageFieldColumn.ValueMember = "Value";
                grdUsageFieldColumn.DataSource = usages;

                grdUsageField2Column.DisplayMember = "Key";
                grdUsageField2Column.ValueMember = "Value";
                grdUsageField2Column.DataSource = usages;
            }

            GridViewComboBoxColumn grdDataTypeColumn = grdField1.Columns[COLUMN_FIELD_DT] as GridViewComboBoxColumn;
            GridViewComboBoxColumn grdDataType2Column = grdField2.Columns[COLUMN_FIELD_DT] as GridViewComboBoxColumn;

            if (grdDataTypeColumn != null && grdDataType2Column != null)
            {
                // The left grid's data types come from the reference specification and the right
                // grid's from the query specification. When GapAnalysisData or the relevant
                // definition is null, the column gets a null data source.
                List<KeyValuePair<string, string>> dataTypes = GapAnalysisData != null && GapAnalysisData.ReferenceSpecificationDefinition != null ? GapAnalysisData.ReferenceSpecificationDefinition.GetDataTypes(true) : null;

                grdDataTypeColumn.DisplayMember = "Key";
                grdDataTypeColumn.ValueMember = "Value";
                grdDataTypeColumn.DataSource = dataTypes;

                dataTypes = GapAnalysisData != null && GapAnalysisData.QuerySpecificationDefinition != null ? GapAnalysisData.QuerySpecificationDefinition.GetDataTypes(true) : null;

                grdDataType2Column.DisplayMember = "Key";
                grdDataType2Column.ValueMember = "Value";
                grdDataType2Column.DataSource = dataTypes;
            }

            GridViewComboBoxColumn grdTableColumn = grdField1.Columns[COLUMN_FIELD_TABLE] as GridViewComboBoxColumn;
            GridViewComboBoxColumn grdTable2Column = grdField2.Columns[COLUMN_FIELD_TABLE] as GridViewComboBoxColumn;

            if (grdTableColumn != null && grdTable2Column != null)
            {
                // Table lists follow the same split: reference specification for the left grid,
                // query specification for the right, and null when either is missing.
                List<KeyValuePair<string, string>> tables = GapAnalysisData != null && GapAnalysisData.ReferenceSpecificationDefinition != null ? GapAnalysisData.ReferenceSpecificationDefinition.GetTables(true) : null;

                grdTableColumn.DisplayMember = "Key";
                grdTableColumn.ValueMember = "Value";
                grdTableColumn.DataSource = tables;

                tables = GapAnalysisData != null && GapAnalysisData.QuerySpecificationDefinition != null ? GapAnalysisData.QuerySpecificationDefinition.GetTables(true) : null;

                grdTable2Column.DisplayMember = "Key";
                grdTable2Column.ValueMember = "Value";
                grdTable2Column.DataSource = tables;
            }
        }

        /// <summary>
        /// Propagates column width changes between two data grids when a source column's width is changed by the user, but
        /// only if the source grid fills its columns.
        /// </summary>
        /// <param name="grdSource">The source data grid whose column width change event is being handled.</param>
        /// <param name="grdDestination">The destination data grid to receive the new column width, as long as the source grid is in fill mode.</param>
        /// <param name="index">The index of the column whose width has changed in the source grid.</param>
        private void HandleColumnWidthChanged(CxGridView grdSource, CxGridView grdDestination, int index)
        {
            // Widths are copied only while the source is in Fill mode. The destination is forced
            // into Fill mode too, and the same index is used on both sides. The check covers only
            // the destination's column count, not the source's.
            if (grdSource.AutoSizeColumnsMode == GridViewAutoSizeColumnsMode.Fill && index < grdDestination.Columns.Count)
            {
                grdDestination.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                grdDestination.Columns[index].Width = grdSource.Columns[index].Width;
            }
        }
    }
}
