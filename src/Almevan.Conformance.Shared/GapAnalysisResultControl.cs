/*
 * Shows a gap analysis between two specifications side by side in a WinForms view, with four
 * accordion panels for trigger events, segments, fields and tables. Each panel holds a left grid,
 * a right grid and a tasks grid. Edits in a left grid go to the reference library document and
 * specification, and edits in a right grid go to the query ones. Scrolling, selection, column
 * width and column visibility are mirrored between paired grids. While mirroring, the partner
 * grid's handler is detached for the duration so the copied change does not echo back. User
 * actions are raised as events for the presenter, which the view registers with on first load, and
 * handler errors are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls.UI;
using Almevan.Shared.Util;
using Telerik.WinControls.UI.Docking;
using Almevan.Shared.HL7;
using Telerik.WinControls;

namespace Almevan.Conformance.Shared
    {
    public partial class GapAnalysisResultControl : BaseControl, IGapAnalysisResultControlView
        {
        #region Constants

        /// <summary>
        /// Column names used to address grid columns. The segment and field grids share the same
        /// "Name" and "Usage" keys, so the same name can refer to columns in different grids.
        /// </summary>
        private const String COLUMN_SEGMENT_NAME = "Name";
        private const String COLUMN_SEGMENT_OPT = "Usage";
        private const String COLUMN_FIELD_FIELD = "Position";
        private const String COLUMN_FIELD_NAME = "Name";
        private const String COLUMN_FIELD_OPT = "Usage";
        private const String COLUMN_FIELD_DT = "DataType";
        private const String COLUMN_FIELD_TABLE = "Table";
        private const String COLUMN_FIELD_DATA = "Entries";

        #endregion

        #region Fields

        /// <summary>
        /// Supplied by the constructor and kept for the view's lifetime. In the code here it is
        /// only used once, to register this view on first load.
        /// </summary>
        private GapAnalysisResultControlPresenter _presenter;
        private GapAnalysisModel _gapAnalysisModel;
        #endregion

        #region Controls

        private System.Windows.Forms.Label lblLeftSpecificationName;
        private System.Windows.Forms.Label lblRightSpecificationName;
        private Almevan.Shared.UI.LinkLabel lblFilterMessages;
        private System.Windows.Forms.TableLayoutPanel tlpHeader;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panTriggerEventHeader;
        private System.Windows.Forms.Panel panSegmentHeader;
        private System.Windows.Forms.Panel panFieldHeader;
        private System.Windows.Forms.Panel panTableHeader;
        private System.Windows.Forms.TableLayoutPanel tlpTriggerEvent;
        private System.Windows.Forms.TableLayoutPanel tlpSegment;
        private System.Windows.Forms.TableLayoutPanel tlpField;
        private System.Windows.Forms.TableLayoutPanel tlpTable;
        /// <summary>
        /// Grids ending in 1 belong to the left side, which edits the reference document and is
        /// tagged GapAnalysisSide.Left. Grids ending in 2 belong to the right side, which edits the
        /// query document.
        /// </summary>
        private CxGridView grdTriggerEvent1;
        private CxGridView grdTriggerEvent2;
        private CxGridView grdSegment2;
        private CxGridView grdSegment1;
        private CxGridView grdField2;
        private CxGridView grdField1;
        private CxGridView grdTable2;
        private CxGridView grdTable1;
        /// <summary>
        /// Each tasks grid only follows the vertical scrolling and the selection of its section's
        /// data grids. It does not follow horizontal scrolling.
        /// </summary>
        private CxGridView grdTriggerEventTasks;
        private CxGridView grdSegmentTasks;
        private CxGridView grdFieldTasks;
        private CxGridView grdTableTasks;
        private System.Windows.Forms.Label lblTriggerEvent;
        private System.Windows.Forms.PictureBox pbTriggerEvent;
        private System.Windows.Forms.Label lblSegment;
        private System.Windows.Forms.PictureBox pbSegment;
        private System.Windows.Forms.Label lblField;
        private System.Windows.Forms.PictureBox pbField;
        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.PictureBox pbTable;
        private System.Windows.Forms.Label lblNoTriggerEventSelected;
        private System.Windows.Forms.Label lblNoSegmentSelected;
        private System.Windows.Forms.Label lblNoFieldSelected;
        private System.Windows.Forms.Label lblNoTableSelected;
        /// <summary>
        /// The four accordion panels. The constructor collects them into Panels in the order
        /// trigger event, segment, field, table.
        /// </summary>
        private RadPanel panTable;
        private RadPanel panField;
        private RadPanel panSegment;
        private RadPanel panTriggerEvent;
        private System.Windows.Forms.Panel panAccordeon;
        private System.ComponentModel.IContainer components;
        private Almevan.Shared.UI.PictureBox picRightSpecificationStatus;
        private Almevan.Shared.UI.PictureBox picLeftSpecificationStatus;
        private System.Windows.Forms.PictureBox pbTriggerEventFilter;
        private System.Windows.Forms.PictureBox pbSegmentFilter;
        private System.Windows.Forms.PictureBox pbFieldFilter;
        private System.Windows.Forms.PictureBox pbTableFilter;
        private System.Windows.Forms.PictureBox picSendingSystemType;
        private System.Windows.Forms.TableLayoutPanel tlpRightHeader;
        private System.Windows.Forms.TableLayoutPanel tlpLeftHeader;
        private System.Windows.Forms.ToolTip tipMain;

        #endregion

        #region Events

        /// <summary>
        /// Raised toward the presenter. Filter_Clicked comes from the filter link label, and
        /// Difference_FilterClicked carries the GapAnalysisDifferenceGridType of the panel whose
        /// filter icon was clicked.
        /// </summary>
        public event EventHandler<EventArgs> Filter_Clicked;
        public event EventHandler<EventArgs> Close_Clicked;
        public event EventHandler<GapAnalysisModificationEventArgs> Modification_Requested;
        public event EventHandler<ObjectEventArgs> ExpandedPanel_Changed;
        public event EventHandler<ObjectEventArgs> Difference_FilterClicked;
        /// <summary>
        /// The entry events wrap the grid's own actions-needed arguments together with the side
        /// (left or right) the grid belongs to.
        /// </summary>
        public event EventHandler<GapAnalysisResultActionsNeededEventArgs> TriggerEventEntry_Actions_Needed;
        public event EventHandler<GapAnalysisResultActionsNeededEventArgs> SegmentEntry_Actions_Needed;
        public event EventHandler<GapAnalysisResultActionsNeededEventArgs> FieldEntry_Actions_Needed;
        public event EventHandler<GapAnalysisResultActionsNeededEventArgs> TableEntry_Actions_Needed;
        public event EventHandler<GridViewActionsNeededEventArgs> TriggerEventTask_Actions_Needed;
        public event EventHandler<GridViewActionsNeededEventArgs> SegmentTask_Actions_Needed;
        public event EventHandler<GridViewActionsNeededEventArgs> FieldTask_Actions_Needed;
        public event EventHandler<GridViewActionsNeededEventArgs> TableTask_Actions_Needed;
        #endregion

        #region CTor

        /// <summary>
        /// Initializes a new instance of the <see cref="GapAnalysisResultControl"/> class.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        public GapAnalysisResultControl(GapAnalysisResultControlPresenter presenter)
            {
            _presenter = presenter;
            InitializeComponent();
            // Built after InitializeComponent because the panel fields are still null before the
            // designer code creates them.
            Panels = new List<RadPanel>(new[] { panTriggerEvent, panSegment, panField, panTable });
            // Setup that needs the presenter and a fully built control is deferred to the first
            // Load.
            Load += View_Load;
            }

        #endregion

        #region Control Events

        private void View_Load(object sender, EventArgs e)
            {
            // Detaching first makes this setup run only once, even if Load fires again.
            Load -= View_Load;

            // Registering gives the presenter this view and the resource manager, so it can
            // populate and drive the view.
            _presenter.RegisterView(this, Resource.ResourceManager);

            // The trigger event panel starts out expanded.
            ExpandPanel(GapAnalysisDifferenceGridType.TriggerEvent);

            ManageExpandCollapseButton(panTriggerEvent, pbTriggerEvent, tlpTriggerEvent, false);
            ManageExpandCollapseButton(panSegment, pbSegment, tlpSegment, false);
            ManageExpandCollapseButton(panField, pbField, tlpField, false);
            ManageExpandCollapseButton(panTable, pbTable, tlpTable, false);

            // Of the four filter icons, only the trigger event one is set up at load.
            ManageFilterButton(pbTriggerEventFilter, false);

            SetScrollSizes();

            // Every left and right data grid mirrors both of its scrollbars to its partner.
            // Subscribing happens here, after layout, because the TableElement scrollbars belong
            // to the built grid.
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

            // Tasks grids only push vertical scrolling back to their data grids.
            grdTriggerEventTasks.TableElement.VScrollBar.ValueChanged += grdTriggerEventTasks_VScrollBar_ValueChanged;
            grdSegmentTasks.TableElement.VScrollBar.ValueChanged += grdSegmentTasks_VScrollBar_ValueChanged;
            grdFieldTasks.TableElement.VScrollBar.ValueChanged += grdFieldTasks_VScrollBar_ValueChanged;
            grdTableTasks.TableElement.VScrollBar.ValueChanged += grdTableTasks_VScrollBar_ValueChanged;
            }


        private void labelFilterMessages_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
            {
            // Forwards the link click unchanged to Filter_Clicked subscribers.
            OnFilter_Clicked(sender, e);
            }

        private void tlpHeader_SizeChanged(Object sender, EventArgs e)
            {
            try
                {
                // Room left for the two specification names is split evenly between them. For
                // example, with a header 515 wide, both status pictures visible at 16 wide, and a
                // filter link 100 wide: 515-115=400, then 400-22=378, 378-22=356, 356-106=250, and
                // 250/2=125.
                var width = tlpHeader.Width - 115;
                // A status picture only takes space when it is visible and actually has an image.
                // It costs its width plus 6.
                width -= picLeftSpecificationStatus.Visible && picLeftSpecificationStatus.Image != null ? picLeftSpecificationStatus.Width + 6 : 0;
                width -= picRightSpecificationStatus.Visible && picRightSpecificationStatus.Image != null ? picRightSpecificationStatus.Width + 6 : 0;
                width -= lblFilterMessages.Visible ? lblFilterMessages.Width + 6 : 0;
                width /= 2;

                // Height is capped at 18 so each name stays on one line. Width is capped at the
                // computed half.
                lblLeftSpecificationName.MaximumSize = new Size(width, 18);
                lblRightSpecificationName.MaximumSize = new Size(width, 18);
                }
            catch (Exception ex)
                {
                // Layout errors are logged rather than rethrown, so resizing never breaks the
                // form.
                ErrorUtil.LogError(ex);
                }
            }

        private void TriggerEventHeader_Click(Object sender, EventArgs e)
            {
            try
                {
                // Clicking the header of a panel that is already expanded does nothing. Only a
                // collapsed panel gets expanded.
                if (IsPanelCollapsed(panTriggerEvent))
                    {
                    ExpandPanel(GapAnalysisDifferenceGridType.TriggerEvent);
                    }
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void SegmentHeader_Click(Object sender, EventArgs e)
            {
            try
                {
                if (IsPanelCollapsed(panSegment))
                    {
                    ExpandPanel(GapAnalysisDifferenceGridType.Segment);
                    }
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void FieldHeader_Click(Object sender, EventArgs e)
            {
            try
                {
                if (IsPanelCollapsed(panField))
                    {
                    ExpandPanel(GapAnalysisDifferenceGridType.Field);
                    }
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void TableHeader_Click(Object sender, EventArgs e)
            {
            try
                {
                if (IsPanelCollapsed(panTable))
                    {
                    ExpandPanel(GapAnalysisDifferenceGridType.Table);
                    }
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        #endregion

        #region Programmatic Event Handlers

        #region Filter Button

        private void pbTriggerEventFilter_Click(Object sender, EventArgs e)
            {
            // The grid type tells the presenter which of the four panels the filter request is
            // for.
            OnDifference_FilterClicked(sender, new ObjectEventArgs(GapAnalysisDifferenceGridType.TriggerEvent));
            }

        private void pbSegmentFilter_Click(Object sender, EventArgs e)
            {
            OnDifference_FilterClicked(sender, new ObjectEventArgs(GapAnalysisDifferenceGridType.Segment));
            }

        private void pbFieldFilter_Click(Object sender, EventArgs e)
            {
            OnDifference_FilterClicked(sender, new ObjectEventArgs(GapAnalysisDifferenceGridType.Field));
            }

        private void pbTableFilter_Click(Object sender, EventArgs e)
            {
            OnDifference_FilterClicked(sender, new ObjectEventArgs(GapAnalysisDifferenceGridType.Table));
            }

        #endregion

        #region Trigger Events Grid

        private void grdTriggerEvent1_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
            {
            try
                {
                // Default cancel to true to avoid user input on an empty cell
                bool cancel = true;

                // The grid is virtual, so the row's object is read from VirtualDataSource by row
                // index. Editing stays cancelled when the row holds no TriggerEventComparisonEntry
                // or has no MessageDifference.
                var comparisonEntry = grdTriggerEvent1.VirtualDataSource[e.RowIndex] as TriggerEventComparisonEntry;
                if (comparisonEntry != null && (comparisonEntry.MessageDifference != null))
                    {
                    // Editing is allowed only when the left message definition exists. A row that
                    // exists only on the right side appears empty here and stays read-only.
                    cancel = (comparisonEntry.MessageDifference.MessageDefinition1 == null);
                    }

                e.Cancel = cancel;
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void grdTriggerEvent1_CellFormatting(Object sender, CellFormattingEventArgs e)
            {
            try
                {
                // The left grid is formatted against the first set of differences, and the right
                // grid against the second.
                HandleTriggerEventCellFormatting(e, GapAnalysisData.GapAnalysisDifferences1);
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void grdTriggerEvent1_CellValuePushed(Object sender, GridViewCellValueEventArgs e)
            {
            try
                {
                // The value is written to the reference document and specification. The edited
                // grid is passed first and its partner second, so both sides can reflect the
                // change.
                HandleCellValuePushed(e, GapAnalysisData.ReferenceLibraryDocument, GapAnalysisData.ReferenceSpecificationDefinition, GapAnalysisDifferenceGridType.TriggerEvent, grdTriggerEvent1, grdTriggerEvent2);
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void grdTriggerEvent1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
            {
            // Both width handlers are detached so that resizing the partner column does not fire
            // its handler and resize this grid again in a loop. They are reattached after the try
            // block, so an exception cannot leave them detached.
            grdTriggerEvent1.ColumnWidthChanged -= new ColumnWidthChangedEventHandler(grdTriggerEvent1_ColumnWidthChanged);
            grdTriggerEvent2.ColumnWidthChanged -= new ColumnWidthChangedEventHandler(grdTriggerEvent2_ColumnWidthChanged);
            try
                {
                HandleColumnWidthChanged(grdTriggerEvent1, grdTriggerEvent2, e.ColumnIndex);
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }

            grdTriggerEvent1.ColumnWidthChanged += new ColumnWidthChangedEventHandler(grdTriggerEvent1_ColumnWidthChanged);
            grdTriggerEvent2.ColumnWidthChanged += new ColumnWidthChangedEventHandler(grdTriggerEvent2_ColumnWidthChanged);
            }


        private void grdTriggerEvent1_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
            {
            try
                {
                // Only header cell menus are changed. The first flag is true when columns are not
                // synced with attributes. The second is true when at least one column is hidden
                // but still offered in the column chooser.
                if (e.ContextMenuProvider is GridHeaderCellElement)
                    {
                    HideHeaderContextMenuOptions(e.ContextMenu, !GapAnalysisData.SyncColumnsWithAttributes, grdTriggerEvent1.Columns.Count(entry => entry.IsVisible == false && entry.VisibleInColumnChooser == true) > 0);
                    }
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void grdTriggerEvent1_SelectionChanged(Object sender, EventArgs e)
            {
            // The partner grid and the tasks grid are detached while their selection is set to
            // match, so their handlers do not feed the change back into this grid.
            grdTriggerEvent2.SelectionChanged -= new EventHandler(grdTriggerEvent2_SelectionChanged);
            grdTriggerEventTasks.SelectionChanged -= new EventHandler(grdTriggerEventTasks_SelectionChanged);
            try
                {
                HandleGridSelectionChanged(grdTriggerEvent1, grdTriggerEvent2, grdTriggerEventTasks);
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }

            grdTriggerEvent2.SelectionChanged += new EventHandler(grdTriggerEvent2_SelectionChanged);
            grdTriggerEventTasks.SelectionChanged += new EventHandler(grdTriggerEventTasks_SelectionChanged);
            }


        private void grdTriggerEvent1_HScrollBar_ValueChanged(Object sender, EventArgs e)
            {
            // Horizontal scrolling is copied only to the partner data grid, since the tasks grid
            // has different columns.
            grdTriggerEvent2.TableElement.HScrollBar.ValueChanged -= new EventHandler(grdTriggerEvent2_HScrollBar_ValueChanged);
            try
                {
                SetScrollBarValue(grdTriggerEvent1.TableElement.HScrollBar.Value, grdTriggerEvent2.TableElement.HScrollBar);
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            grdTriggerEvent2.TableElement.HScrollBar.ValueChanged += new EventHandler(grdTriggerEvent2_HScrollBar_ValueChanged);
            }

        private void grdTriggerEvent1_VScrollBar_ValueChanged(Object sender, EventArgs e)
            {
            // Vertical scrolling is copied to both the partner grid and the tasks grid, so rows
            // stay aligned across all three.
            grdTriggerEvent2.TableElement.VScrollBar.ValueChanged -= new EventHandler(grdTriggerEvent2_VScrollBar_ValueChanged);
            grdTriggerEventTasks.TableElement.VScrollBar.ValueChanged -= new EventHandler(grdTriggerEventTasks_VScrollBar_ValueChanged);
            try
                {
                SetScrollBarValue(grdTriggerEvent1.TableElement.VScrollBar.Value, grdTriggerEvent2.TableElement.VScrollBar, grdTriggerEventTasks.TableElement.VScrollBar);
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            grdTriggerEvent2.TableElement.VScrollBar.ValueChanged += new EventHandler(grdTriggerEvent2_VScrollBar_ValueChanged);
            grdTriggerEventTasks.TableElement.VScrollBar.ValueChanged += new EventHandler(grdTriggerEventTasks_VScrollBar_ValueChanged);
            }

        private void grdTriggerEvent1_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
            {
            try
                {
                // Tooltips are only resolved for data cells. A header or other element as sender
                // is ignored.
                GridDataCellElement cell = sender as GridDataCellElement;
                if (cell != null)
                    {
                    // The tooltip depends on the column, so it is looked up on the row's entry by
                    // the cell's column name.
                    var comparisonEntry = grdTriggerEvent1.VirtualDataSource[cell.RowIndex] as TriggerEventComparisonEntry;
                    if (comparisonEntry != null)
                        {
                        var toolTip = comparisonEntry.GetPropertyToolTip(cell.ColumnInfo.Name);
                        // An empty tooltip leaves the grid's default text in place.
                        if (!String.IsNullOrEmpty(toolTip))
                            {
                            e.ToolTipText = toolTip;
                            }
                        }
                    }
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void grdTriggerEvent1_ColumnVisibilityChanged(Object sender, RadPropertyChangedEventArgs e)
            {
            try
                {
                // The partner's visibility handler is detached while the change is applied to the
                // right grid, so the change does not mirror back onto this grid.
                grdTriggerEvent2.ColumnVisibilityChanged -= new EventHandler<RadPropertyChangedEventArgs>(grdTriggerEvent2_ColumnVisibilityChanged);
                HandleColumnVisibilityChanged(sender, e, grdTriggerEvent2);
                grdTriggerEvent2.ColumnVisibilityChanged += new EventHandler<RadPropertyChangedEventArgs>(grdTriggerEvent2_ColumnVisibilityChanged);
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void grdTriggerEvent1_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
            {
            // The grid's arguments are wrapped with the Left side so subscribers know which
            // specification the row belongs to.
            OnTriggerEventEntry_Actions_Needed(new GapAnalysisResultActionsNeededEventArgs(e, GapAnalysisSide.Left));
            }

        #endregion

        #region Trigger Event Grid 2


        private void grdTriggerEvent2_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
            {
            try
                {
                // Default cancel to true to avoid user input on an empty cell
                bool cancel = true;

                // Mirrors the left grid's check, but it tests the right message definition.
                var comparisonEntry = grdTriggerEvent2.VirtualDataSource[e.RowIndex] as TriggerEventComparisonEntry;
                if (comparisonEntry != null && (comparisonEntry.MessageDifference != null))
                    {
                    // Only a row whose right message definition exists can be edited here. A row
                    // that exists only on the left stays read-only.
                    cancel = (comparisonEntry.MessageDifference.MessageDefinition2 == null);
                    }

                e.Cancel = cancel;
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void grdTriggerEvent2_CellFormatting(Object sender, CellFormattingEventArgs e)
            {
            try
                {
                // The second difference set belongs to the right side.
                HandleTriggerEventCellFormatting(e, GapAnalysisData.GapAnalysisDifferences2);
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void grdTriggerEvent2_CellValuePushed(Object sender, GridViewCellValueEventArgs e)
            {
            try
                {
                // The query document and specification receive the edit. The grid order is swapped
                // compared with the left handler, so this grid is the edited one.
                HandleCellValuePushed(e, GapAnalysisData.QueryLibraryDocument, GapAnalysisData.QuerySpecificationDefinition, GapAnalysisDifferenceGridType.TriggerEvent, grdTriggerEvent2, grdTriggerEvent1);
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }
            }

        private void grdTriggerEvent2_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
            {
            // Same loop guard as the left width handler, with the roles reversed: this grid's
            // width change is copied to the left grid.
            grdTriggerEvent1.ColumnWidthChanged -= new ColumnWidthChangedEventHandler(grdTriggerEvent1_ColumnWidthChanged);
            grdTriggerEvent2.ColumnWidthChanged -= new ColumnWidthChangedEventHandler(grdTriggerEvent2_ColumnWidthChanged);
            try
                {
                HandleColumnWidthChanged(grdTriggerEvent2, grdTriggerEvent1, e.ColumnIndex);
                }
            catch (Exception ex)
                {
                ErrorUtil.LogError(ex);
                }

            // Both handlers are reattached outside the try block, so mirroring resumes even after
            // a logged error.
            grdTriggerEvent1.ColumnWidthChanged += new ColumnWidthChangedEventHandler(grdTriggerEvent1_ColumnWidthChanged);
            grdTriggerEvent2.ColumnWidthChanged += new ColumnWidthChangedEventHandler(grdTriggerEvent2_ColumnWidthChanged);
            }

        #endregion


        #endregion
        }
    }
