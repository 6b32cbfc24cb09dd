/*
 * Rebuilds the result screen from GapAnalysisData in one pass. It first unhooks the selection and
 * scroll-sync handlers of all twelve grids. When data is present, it refreshes the header and
 * decides which difference panels show. It then fixes the read-only and visibility rules of the
 * columns and binds the trigger event, segment, field and table entries of both sides to their
 * grids. After that it clears every selection, picks a panel to expand, writes row counts into the
 * panel headers and hooks the handlers back. The designer already subscribes SelectionChanged on
 * every grid, so removing first and re-adding at the end keeps one subscription per event however
 * often this runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Test.Shared;
using Almevan.Test.Shared.Presentation;
using Telerik.WinControls;
using Almevan.PinpointXml.Shared;
using Telerik.WinControls.UI;

namespace Almevan.Conformance.Shared
{
    public partial class GapAnalysisResultControl : BaseControl, IGapAnalysisResultControlView
    {

        /// <summary>
        /// Reset all event handler
        /// </summary>
        private void ResetAllBindings()
        {
            //Detach: reset binding

            // Grid selection
            grdTriggerEvent1.SelectionChanged -= grdTriggerEvent1_SelectionChanged;
            grdTriggerEvent2.SelectionChanged -= grdTriggerEvent2_SelectionChanged;
            grdTriggerEventTasks.SelectionChanged -= grdTriggerEventTasks_SelectionChanged;
            grdSegment1.SelectionChanged -= grdSegment1_SelectionChanged;
            grdSegment2.SelectionChanged -= grdSegment2_SelectionChanged;
            grdSegmentTasks.SelectionChanged -= grdSegmentTasks_SelectionChanged;
            grdField1.SelectionChanged -= grdField1_SelectionChanged;
            grdField2.SelectionChanged -= grdField2_SelectionChanged;
            grdFieldTasks.SelectionChanged -= grdFieldTasks_SelectionChanged;
            grdTable1.SelectionChanged -= grdTable1_SelectionChanged;
            grdTable2.SelectionChanged -= grdTable2_SelectionChanged;
            grdTableTasks.SelectionChanged -= grdTableTasks_SelectionChanged;

            // Grid scroll
            grdTriggerEvent1.TableElement.HScrollBar.ValueChanged -= grdTriggerEvent1_HScrollBar_ValueChanged;
            // Scroll handlers come off too, so rebinding the data sources below runs without them.
            grdTriggerEvent1.TableElement.VScrollBar.ValueChanged -= grdTriggerEvent1_VScrollBar_ValueChanged;
            grdTriggerEvent2.TableElement.HScrollBar.ValueChanged -= grdTriggerEvent2_HScrollBar_ValueChanged;
            grdTriggerEvent2.TableElement.VScrollBar.ValueChanged -= grdTriggerEvent2_VScrollBar_ValueChanged;
            grdSegment1.TableElement.HScrollBar.ValueChanged -= grdSegment1_HScrollBar_ValueChanged;
            grdSegment1.TableElement.VScrollBar.ValueChanged -= grdSegment1_VScrollBar_ValueChanged;
            grdSegment2.TableElement.HScrollBar.ValueChanged -= grdSegment2_HScrollBar_ValueChanged;
            grdSegment2.TableElement.VScrollBar.ValueChanged -= grdSegment2_VScrollBar_ValueChanged;
            grdField1.TableElement.HScrollBar.ValueChanged -= grdField1_HScrollBar_ValueChanged;
            grdField1.TableElement.VScrollBar.ValueChanged -= grdField1_VScrollBar_ValueChanged;
            grdField2.TableElement.HScrollBar.ValueChanged -= grdField2_HScrollBar_ValueChanged;
            grdField2.TableElement.VScrollBar.ValueChanged -= grdField2_VScrollBar_ValueChanged;
            grdTable1.TableElement.HScrollBar.ValueChanged -= grdTable1_HScrollBar_ValueChanged;
            grdTable1.TableElement.VScrollBar.ValueChanged -= grdTable1_VScrollBar_ValueChanged;
            grdTable2.TableElement.HScrollBar.ValueChanged -= grdTable2_HScrollBar_ValueChanged;
            grdTable2.TableElement.VScrollBar.ValueChanged -= grdTable2_VScrollBar_ValueChanged;
            // The tasks grids have only a vertical scroll handler to remove, matching what is
            // hooked at the end.
            grdTriggerEventTasks.TableElement.VScrollBar.ValueChanged -=
                grdTriggerEventTasks_VScrollBar_ValueChanged;
            grdSegmentTasks.TableElement.VScrollBar.ValueChanged -=
                grdSegmentTasks_VScrollBar_ValueChanged;
            grdFieldTasks.TableElement.VScrollBar.ValueChanged -=
                grdFieldTasks_VScrollBar_ValueChanged;
            grdTableTasks.TableElement.VScrollBar.ValueChanged -=
                grdTableTasks_VScrollBar_ValueChanged;


            // Without data the method stops here, so the handlers removed above stay unhooked
            // until a later call finds data.
            if (GapAnalysisData != null)
            {
                // Show the message in the filter tab warning
                lblFilterMessages.Visible = (GapAnalysisData.SelectionType == LogReferenceSelectionType.File);

                var referenceLibraryDocument = GapAnalysisData.ReferenceLibraryDocument;
                var queryLibraryDocument = GapAnalysisData.QueryLibraryDocument;

                // The names and status are refreshed whenever data exists, even if the difference
                // sets below are missing.
                UpdateSpecificationNames();

                UpdateSpecificationStatus();

                // Each grid pair reads side 1 for its first grid and side 2 for its second. If
                // either set is null, no grid is rebound, but the handlers are still hooked again
                // afterwards.
                if (GapAnalysisData.GapAnalysisDifferences1 != null && GapAnalysisData.GapAnalysisDifferences2 != null)
                {
                    // A panel's grids show only when the panel is not collapsed and side 1's
                    // filter model holds at least one item of that kind. Example: an open segment
                    // panel with zero Segments keeps tlpSegment hidden.
                    tlpTriggerEvent.Visible = !IsPanelCollapsed(panTriggerEvent) &&
                                              GapAnalysisData.GapAnalysisDifferences1.GapAnalysisFilterModel.Messages.Count > 0;
                    tlpSegment.Visible = !IsPanelCollapsed(panSegment) &&
                                              GapAnalysisData.GapAnalysisDifferences1.GapAnalysisFilterModel.Segments.Count > 0;
                    tlpField.Visible = !IsPanelCollapsed(panField) &&
                                              GapAnalysisData.GapAnalysisDifferences1.GapAnalysisFilterModel.DataTypes.Count > 0;
                    tlpTable.Visible = !IsPanelCollapsed(panTable) &&
                                              GapAnalysisData.GapAnalysisDifferences1.GapAnalysisFilterModel.Tables.Count > 0;


                    // All columns are readonly exept differences
                    foreach (var propertyName in GapAnalysisResultControlPresenter.TRIGGER_EVENT_READ_ONLY_PROPERTIES)
                    {
                        // Each listed name must be a column of both grids. Columns not listed keep
                        // whatever ReadOnly they already had.
                        grdTriggerEvent1.Columns[propertyName].ReadOnly = true;
                        grdTriggerEvent2.Columns[propertyName].ReadOnly = true;
                    }

                    foreach (var propertyName in GapAnalysisResultControlPresenter.SEGMENT_READ_ONLY_PROPERTIES)
                    {
                        grdSegment1.Columns[propertyName].ReadOnly = true;
                        grdSegment2.Columns[propertyName].ReadOnly = true;
                    }

                    foreach (var propertyName in GapAnalysisResultControlPresenter.FIELD_READ_ONLY_PROPERTIES)
                    {
                        grdField1.Columns[propertyName].ReadOnly = true;
                        grdField2.Columns[propertyName].ReadOnly = true;
                    }
                    foreach (var propertyName in GapAnalysisResultControlPresenter.TABLE_READ_ONLY_PROPERTIES)
                    {
                        grdTable1.Columns[propertyName].ReadOnly = true;
                        grdTable2.Columns[propertyName].ReadOnly = true;
                    }
                    //set column position for fields grid
                    if (GapAnalysisData.CompareFieldByPosition)
                    {
                        // Comparing by position puts COLUMN_FIELD_FIELD first and makes Name
                        // editable. Comparing by name puts Name first and locks it. Below, the
                        // leading column is the one that can't be hidden or chosen in the column
                        // chooser.
                        grdField1.MoveColumn(COLUMN_FIELD_FIELD, 0);
                        grdField2.MoveColumn(COLUMN_FIELD_FIELD, 0);
                        grdField1.Columns["Name"].ReadOnly = false;
                        grdField2.Columns["Name"].ReadOnly = false;

                    }
                    else
                    {
                        grdField1.MoveColumn("Name", 0);
                        grdField2.MoveColumn("Name", 0);
                        grdField1.Columns["Name"].ReadOnly = true;
                        grdField2.Columns["Name"].ReadOnly = true;
                    }
                    //set Visible in column chooser depnding on position
                    grdField1.Columns[COLUMN_FIELD_FIELD].AllowHide = !GapAnalysisData.CompareFieldByPosition;
                    grdField2.Columns[COLUMN_FIELD_FIELD].AllowHide = !GapAnalysisData.CompareFieldByPosition;
                    grdField1.Columns[COLUMN_FIELD_FIELD].VisibleInColumnChooser = !GapAnalysisData.CompareFieldByPosition;
                    grdField2.Columns[COLUMN_FIELD_FIELD].VisibleInColumnChooser = !GapAnalysisData.CompareFieldByPosition;
                    // Because && binds tighter than ||, the column shows when fields are compared
                    // by position, or when columns follow attributes and Position is a field link
                    // attribute, or when they don't follow attributes and FieldVisibleColumns
                    // names it. Example: by name, syncing, with only Name as a link attribute, it
                    // is hidden. The null check runs before Contains, so a null list just hides
                    // it.
                    grdField1.Columns[COLUMN_FIELD_FIELD].IsVisible = GapAnalysisData.CompareFieldByPosition || GapAnalysisData.SyncColumnsWithAttributes && GapAnalysisData.GapAnalysisFilter.FieldLinkAttributes.Contains(DifferenceAttributeType.Position) ||
                               (!GapAnalysisData.SyncColumnsWithAttributes && GapAnalysisData.FieldVisibleColumns != null) && GapAnalysisData.FieldVisibleColumns.Contains(COLUMN_FIELD_FIELD);
                    grdField2.Columns[COLUMN_FIELD_FIELD].IsVisible = GapAnalysisData.CompareFieldByPosition || GapAnalysisData.SyncColumnsWithAttributes && GapAnalysisData.GapAnalysisFilter.FieldLinkAttributes.Contains(DifferenceAttributeType.Position) ||
                               (!GapAnalysisData.SyncColumnsWithAttributes && GapAnalysisData.FieldVisibleColumns != null) && GapAnalysisData.FieldVisibleColumns.Contains(COLUMN_FIELD_FIELD);

                    grdField1.Columns["Name"].AllowHide = GapAnalysisData.CompareFieldByPosition;
                    grdField2.Columns["Name"].AllowHide = GapAnalysisData.CompareFieldByPosition;
                    grdField1.Columns["Name"].VisibleInColumnChooser = GapAnalysisData.CompareFieldByPosition;
                    grdField2.Columns["Name"].VisibleInColumnChooser = GapAnalysisData.CompareFieldByPosition;
                    // Mirrors the rule above for Name, which is always shown when comparing by
                    // name. When comparing by position, Name shows only if it is a link attribute
                    // (syncing) or listed in FieldVisibleColumns (not syncing).
                    grdField1.Columns["Name"].IsVisible = !GapAnalysisData.CompareFieldByPosition || GapAnalysisData.SyncColumnsWithAttributes && GapAnalysisData.GapAnalysisFilter.FieldLinkAttributes.Contains(DifferenceAttributeType.Name) ||
                                 (!GapAnalysisData.SyncColumnsWithAttributes && GapAnalysisData.FieldVisibleColumns != null) && GapAnalysisData.FieldVisibleColumns.Contains("Name");
                    grdField2.Columns["Name"].IsVisible = !GapAnalysisData.CompareFieldByPosition || GapAnalysisData.SyncColumnsWithAttributes && GapAnalysisData.GapAnalysisFilter.FieldLinkAttributes.Contains(DifferenceAttributeType.Name) ||
                                 (!GapAnalysisData.SyncColumnsWithAttributes && GapAnalysisData.FieldVisibleColumns != null) && GapAnalysisData.FieldVisibleColumns.Contains("Name");
                    // The combo-box columns of the segment and field grids are set up before their
                    // data is bound below.
                    InitializeSegmentComboboxColumns();
                    InitializeFieldComboboxColumns();
                    //Put data in grids

                    grdTriggerEvent1.VirtualDataSource = new BindingSource { DataSource = GapAnalysisData.GapAnalysisDifferences1.TriggerEventComparisonsModel.TriggerEventComparisonEntries };
                    grdTriggerEvent2.VirtualDataSource = new BindingSource { DataSource = GapAnalysisData.GapAnalysisDifferences2.TriggerEventComparisonsModel.TriggerEventComparisonEntries };
                    // Each tasks grid binds to side 1's entry list, so its row count follows the
                    // first grid of its pair.
                    grdTriggerEventTasks.VirtualDataSource = new BindingSource { DataSource = GapAnalysisData.GapAnalysisDifferences1.TriggerEventComparisonsModel.TriggerEventComparisonEntries };

                    // Segment, field and table grids go through RefreshGridViewData with that
                    // side's comparisons model, a per-kind number and its entries. The trigger
                    // event grids above get a new BindingSource directly.
                    RefreshGridViewData(grdSegment1, GapAnalysisData.GapAnalysisDifferences1.SegmentComparisonsModel, 4, GapAnalysisData.GapAnalysisDifferences1.SegmentComparisonsModel.SegmentComparisonEntries);
                    RefreshGridViewData(grdSegment2, GapAnalysisData.GapAnalysisDifferences2.SegmentComparisonsModel, 4, GapAnalysisData.GapAnalysisDifferences2.SegmentComparisonsModel.SegmentComparisonEntries);
                    grdSegmentTasks.VirtualDataSource = new BindingSource { DataSource = GapAnalysisData.GapAnalysisDifferences1.SegmentComparisonsModel.SegmentComparisonEntries };

                    RefreshGridViewData(grdField1, GapAnalysisData.GapAnalysisDifferences1.FieldComparisonsModel, 7, GapAnalysisData.GapAnalysisDifferences1.FieldComparisonsModel.FieldComparisonEntries);
                    RefreshGridViewData(grdField2, GapAnalysisData.GapAnalysisDifferences2.FieldComparisonsModel, 7, GapAnalysisData.GapAnalysisDifferences2.FieldComparisonsModel.FieldComparisonEntries);
                    grdFieldTasks.VirtualDataSource = new BindingSource { DataSource = GapAnalysisData.GapAnalysisDifferences1.FieldComparisonsModel.FieldComparisonEntries };

                    RefreshGridViewData(grdTable1, GapAnalysisData.GapAnalysisDifferences1.TableComparisonsModel, 3, GapAnalysisData.GapAnalysisDifferences1.TableComparisonsModel.TableComparisonEntries);
                    RefreshGridViewData(grdTable2, GapAnalysisData.GapAnalysisDifferences2.TableComparisonsModel, 3, GapAnalysisData.GapAnalysisDifferences2.TableComparisonsModel.TableComparisonEntries);
                    grdTableTasks.VirtualDataSource = new BindingSource { DataSource = GapAnalysisData.GapAnalysisDifferences1.TableComparisonsModel.TableComparisonEntries };

                    // Selections are cleared while the selection handlers are still unhooked, so
                    // the new data starts with no row selected and no selection handler runs for
                    // it.
                    grdTriggerEvent1.ClearSelection();
                    grdTriggerEvent2.ClearSelection();
                    grdTriggerEventTasks.ClearSelection();
                    grdSegment1.ClearSelection();
                    grdSegment2.ClearSelection();
                    grdSegmentTasks.ClearSelection();
                    grdField1.ClearSelection();
                    grdField2.ClearSelection();
                    grdFieldTasks.ClearSelection();
                    grdTable1.ClearSelection();
                    grdTable2.ClearSelection();
                    grdTableTasks.ClearSelection();

                    //Expand a section while others are blank
                    bool isTriggerEventsEmpty = GapAnalysisData.GapAnalysisDifferences1.TriggerEventComparisonsModel.TriggerEventComparisonEntries.Count == 0;
                    bool isSegmentsEmpty = GapAnalysisData.GapAnalysisDifferences1.SegmentComparisonsModel.SegmentComparisonEntries.Count == 0;
                    bool isFieldsEmpty = GapAnalysisData.GapAnalysisDifferences1.FieldComparisonsModel.FieldComparisonEntries.Count == 0;
                    bool isTablesEmpty = GapAnalysisData.GapAnalysisDifferences1.TableComparisonsModel.TableComparisonEntries.Count == 0;
                    // A panel is expanded only when one of the first three panels is open but
                    // empty; the table panel's state is not checked. The first kind with entries,
                    // in the order trigger event, segment, field, is expanded, and trigger event
                    // is also chosen when all four are empty. Example: zero trigger events, five
                    // segments and an open trigger panel expand the segment panel. If only tables
                    // have entries, no branch matches.
                    if ((!IsPanelCollapsed(panTriggerEvent) && isTriggerEventsEmpty) ||
                        (!IsPanelCollapsed(panSegment) && isSegmentsEmpty) ||
                        (!IsPanelCollapsed(panField) && isFieldsEmpty)
                    )
                    {
                        if (!isTriggerEventsEmpty || (isSegmentsEmpty && isFieldsEmpty && isTablesEmpty))
                        {
                            ExpandPanel(GapAnalysisDifferenceGridType.TriggerEvent);
                        }
                        else if (!isSegmentsEmpty)
                        {
                            ExpandPanel(GapAnalysisDifferenceGridType.Segment);
                        }
                        else if (!isFieldsEmpty)
                        {
                            ExpandPanel(GapAnalysisDifferenceGridType.Field);
                        }
                    }

                    // Header counts are side 1's row counts after binding; side 2's count is not
                    // shown.
                    SetTriggerEventHeaderLabel(grdTriggerEvent1.RowCount.ToString());
                    SetSegmentHeaderLabel(grdSegment1.RowCount.ToString());
                    SetFieldHeaderLabel(grdField1.RowCount.ToString());
                    SetTableHeaderLabel(grdTable1.RowCount.ToString());
                }
                //Attach:  binding scroll synchronization
                grdTriggerEvent1.TableElement.HScrollBar.ValueChanged += grdTriggerEvent1_HScrollBar_ValueChanged;
                grdTriggerEvent1.TableElement.VScrollBar.ValueChanged += grdTriggerEvent1_VScrollBar_ValueChanged;
                grdTriggerEvent2.TableElement.HScrollBar.ValueChanged += grdTriggerEvent2_HScrollBar_ValueChanged;
                grdTriggerEvent2.TableElement.VScrollBar.ValueChanged += grdTriggerEvent2_VScrollBar_ValueChanged;
                grdSegment1.TableElement.HScrollBar.ValueChanged += grdSegment1_HScrollBar_ValueChanged;
                grdSegment1.TableElement.VScrollBar.ValueChanged += grdSegment1_VScrollBar_ValueChanged;
                grdSegment2.TableElement.HScrollBar.ValueChanged += grdSegment2_HScrollBar_ValueChanged;
                grdSegment2.TableElement.VScrollBar.ValueChanged += grdSegment2_VScrollBar_ValueChanged;
                grdField1.TableElement.HScrollBar.ValueChanged += grdField1_HScrollBar_ValueChanged;
                grdField1.TableElement.VScrollBar.ValueChanged += grdField1_VScrollBar_ValueChanged;
                grdField2.TableElement.HScrollBar.ValueChanged += grdField2_HScrollBar_ValueChanged;
                grdField2.TableElement.VScrollBar.ValueChanged += grdField2_VScrollBar_ValueChanged;
                grdTable1.TableElement.HScrollBar.ValueChanged += grdTable1_HScrollBar_ValueChanged;
                grdTable1.TableElement.VScrollBar.ValueChanged += grdTable1_VScrollBar_ValueChanged;
                grdTable2.TableElement.HScrollBar.ValueChanged += grdTable2_HScrollBar_ValueChanged;
                grdTable2.TableElement.VScrollBar.ValueChanged += grdTable2_VScrollBar_ValueChanged;
                // The tasks grids get only vertical scroll handlers, the same set that was removed
                // at the top.
                grdTriggerEventTasks.TableElement.VScrollBar.ValueChanged +=
                    grdTriggerEventTasks_VScrollBar_ValueChanged;
                grdSegmentTasks.TableElement.VScrollBar.ValueChanged += grdSegmentTasks_VScrollBar_ValueChanged;
                grdFieldTasks.TableElement.VScrollBar.ValueChanged += grdFieldTasks_VScrollBar_ValueChanged;
                grdTableTasks.TableElement.VScrollBar.ValueChanged += grdTableTasks_VScrollBar_ValueChanged;

                // Grid selection
                grdTriggerEvent1.SelectionChanged += grdTriggerEvent1_SelectionChanged;
                // Selection handlers return last, after ClearSelection above, so only user
                // selection changes reach them from here on.
                grdTriggerEvent2.SelectionChanged += grdTriggerEvent2_SelectionChanged;
                grdTriggerEventTasks.SelectionChanged += grdTriggerEventTasks_SelectionChanged;
                grdSegment1.SelectionChanged += grdSegment1_SelectionChanged;
                grdSegment2.SelectionChanged += grdSegment2_SelectionChanged;
                grdSegmentTasks.SelectionChanged += grdSegmentTasks_SelectionChanged;
                grdField1.SelectionChanged += grdField1_SelectionChanged;
                grdField2.SelectionChanged += grdField2_SelectionChanged;
                grdFieldTasks.SelectionChanged += grdFieldTasks_SelectionChanged;
                grdTable1.SelectionChanged += grdTable1_SelectionChanged;
                grdTable2.SelectionChanged += grdTable2_SelectionChanged;
                grdTableTasks.SelectionChanged += grdTableTasks_SelectionChanged;
            }
        }
    }
}
