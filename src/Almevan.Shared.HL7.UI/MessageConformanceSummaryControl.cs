/*
 * Shows HL7 conformance summary rows in a read-only Telerik grid. The control registers itself
 * with a presenter when constructed and unregisters when disposed. Assigning Data, or calling
 * ResetViewWithGroupByType, rebinds the grid: ResetDataBindings asks the model for the summary
 * list that matches SelectedGroupByType, and ResetView sets column visibility, grouping and
 * sorting for that same type. Sorting on the Position column goes through a custom handler that
 * compares parsed HL7 fields instead of plain text. Grid action requests are re-raised to
 * listeners except right-click ones, and exceptions in the handlers are logged rather than thrown.
 */
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Resources;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Displays error messages for a validated HL7 message
    /// </summary>
    public class MessageConformanceSummaryControl : BaseControl,
                                                    IMessageConformanceSummaryControlView
    {
        #region column names

        /// <summary>
        /// Each constant is both the Name and the FieldName of a grid column in
        /// InitializeComponent. It indexes grdSummary.Columns and must match a property name on the
        /// bound entry rows.
        /// </summary>
        const string COLUMN_MSG_CODE        = "MessageCode";
        const string COLUMN_TRIGGER_EVENT   = "TriggerEvent";
        const string COLUMN_SEGMENT         = "Segment";
        const string COLUMN_POSITION        = "Position";
        const string COLUMN_ERROR_TYPE      = "ErrorType";
        const string COLUMN_ERROR_SUMMARY   = "ErrorSummary";
        const string COLUMN_ERROR_COUNT     = "ErrorCount";
        const string COLUMN_ERROR_FREQUENCY = "ErrorFrequency";

        #endregion

        #region members

        /// <summary>
        /// Registered in the constructor and unregistered in Dispose, so the presenter holds this
        /// view for the control's lifetime.
        /// </summary>
        private readonly MessageConformanceSummaryControlPresenter _presenter;

        /// <summary>
        /// Written only through the Data setter, so every change is followed by a rebind.
        /// </summary>
        private MessageConformanceSummaryModel _data;

        private System.ComponentModel.IContainer components;

        private CxGridView grdSummary;

        #endregion

        #region constructor

        /// <summary>
        /// InitializeComponent runs before RegisterView, so any call the presenter makes back into
        /// the view during registration finds grdSummary already created.
        /// </summary>
        public MessageConformanceSummaryControl(MessageConformanceSummaryControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region events

        /// <summary>
        /// Re-raised from the grid's own Actions_Needed, with the grid passed through as sender.
        /// </summary>
        public event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;

        private void grdSummary_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            // Right-click selections are dropped, so subscribers only see the other selection
            // types.
            if (e.SelectionType != GridViewSelectionType.RightClick)
                Actions_Needed?.Invoke(sender, e);
        }

        /// <summary>
        /// Takes over the comparison only when the template has a sort on Position. Position
        /// strings are parsed into HL7Field objects and compared with the relational comparer, so
        /// positions are ordered by their parsed field value rather than as text.
        /// </summary>
        private void grdSummary_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            try
            {
                var sortDescriptor = e.Template.SortDescriptors.FirstOrDefault(x => x.PropertyName == COLUMN_POSITION);

                if (sortDescriptor != null)
                {
                    // safe to cast to this class because the column name is position
                    // which is only used in segment-style rows
                    var dataRow1 = e.Row1.DataBoundItem as MessageConformanceSummaryEntryModel;
                    var dataRow2 = e.Row2.DataBoundItem as MessageConformanceSummaryEntryModel;

                    var field1 = dataRow1?.Position;
                    var field2 = dataRow2?.Position;

                    var hl7field1 = HL7Field.CreateFieldFromPosition(field1);
                    var hl7field2 = HL7Field.CreateFieldFromPosition(field2);

                    var result = HL7Field.RelationalComparerInstance.Compare(hl7field1, hl7field2);

                    // The comparer result is for ascending order and is negated for descending.
                    // For example, a result of -1 (row 1 first) becomes 1, putting row 1 after row
                    // 2.
                    e.SortResult = sortDescriptor.Direction == ListSortDirection.Ascending
                                       ? result
                                       : -result;
                }
                else
                {
                    // Without a Position sort, marking the event unhandled hands this pair back to
                    // the grid's built-in sorting.
                    e.Handled = false;
                }
            }
            catch (Exception ex)
            {
                // A failure while parsing or comparing is logged, and SortResult keeps whatever
                // value it held for this pair.
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Adds a tooltip to frequency cells only. The cell's displayed text is prefixed to a fixed
        /// sentence, so text X produces "X of validated messages contain this error."
        /// </summary>
        private void grdSummary_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            try
            {
                var cell = sender as GridDataCellElement;

                // A sender that is not a data cell gives null here, which also fails the column
                // check and returns without setting a tooltip.
                if (cell?.ColumnInfo.Name != COLUMN_ERROR_FREQUENCY)
                    return;

                e.ToolTipText = cell.Text + " of validated messages contain this error.";
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// The setter rebinds at once using the current SelectedGroupByType. It does not call
        /// ResetView, so column visibility and descriptors are left as they were.
        /// </summary>
        public MessageConformanceSummaryModel Data
        {
            get => _data;
            set
            {
                _data = value;

                ResetDataBindings();
            }
        }

        /// <summary>
        /// Setting this alone changes nothing on screen; ResetViewWithGroupByType sets it and then
        /// refreshes both the layout and the bindings.
        /// </summary>
        public MessageConformanceSummaryGroupByType SelectedGroupByType { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// The order matters: the type is stored first, because both ResetView and
        /// ResetDataBindings read it; then descriptors and columns are rebuilt; then the matching
        /// data is bound.
        /// </summary>
        public void ResetViewWithGroupByType(MessageConformanceSummaryGroupByType groupByType)
        {
            try
            {
                this.SelectedGroupByType = groupByType;

                ResetView();

                ResetDataBindings();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        public void ExportReport()
        {
            try
            {
                // Exports the grid under a fixed file name.
                grdSummary.Export(@"Message Conformance Summary.xls");
            }
            catch (Exception e)
            {
                ErrorUtil.LogError(e);
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Clears all the data bindings on this control
        /// </summary>
        private void ClearDataBindings()
        {
            try
            {
                // Detaching the source lets the next bind start from an empty grid; Dispose also
                // calls this.
                grdSummary.DataSource = null;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Resets data bindings
        /// </summary>
        private void ResetDataBindings()
        {
            try
            {
                ClearDataBindings();

                // With no model, the grid stays empty after the clear above.
                if (Data == null)
                    return;

                BindingList<MessageConformanceSummaryEntryModel> summaries = null;

                // GroupByErrorType and GroupByMessage both bind the trigger-event summaries; they
                // differ only in the grouping that ResetView applies. A value not listed here
                // leaves summaries null, so the BindingSource is created with a null DataSource.
                switch (this.SelectedGroupByType)
                {
                    case MessageConformanceSummaryGroupByType.GroupByMessageCode:
                        summaries = Data.GetSummariesGroupedByMessageCode();
                        break;
                    case MessageConformanceSummaryGroupByType.GroupBySegment:
                        summaries = Data.GetSummariesGroupedBySegment();
                        break;
                    case MessageConformanceSummaryGroupByType.GroupByErrorType:
                    case MessageConformanceSummaryGroupByType.GroupByMessage:
                        summaries = Data.GetSummariesGroupedByTriggerEvent();
                        break;
                }

                // The list is wrapped in a BindingSource before being assigned to the grid.
                var bindingSource = new BindingSource { DataSource = summaries };
                grdSummary.DataSource = bindingSource;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Resets view
        /// </summary>
        private void ResetView()
        {
            // Old descriptors are removed first, so switching type never stacks new groups or
            // sorts onto the previous ones.
            grdSummary.GroupDescriptors.Clear();
            grdSummary.SortDescriptors.Clear();
            grdSummary.FilterDescriptors.Clear();

            // The trigger-event column is shown for ErrorType and Message; the message-code column
            // is shown for those two and for MessageCode. GroupBySegment hides both columns.
            // AllowHide is the inverse of visibility, so a column this code shows cannot be hidden
            // by the user.
            var isGroupedByErrorType = SelectedGroupByType == MessageConformanceSummaryGroupByType.GroupByErrorType ||
                                       SelectedGroupByType == MessageConformanceSummaryGroupByType.GroupByMessage;

            var isGroupedByErrorTypeOrSummary = SelectedGroupByType == MessageConformanceSummaryGroupByType.GroupByErrorType ||
                                                SelectedGroupByType == MessageConformanceSummaryGroupByType.GroupByMessage   ||
                                                SelectedGroupByType == MessageConformanceSummaryGroupByType.GroupByMessageCode;

            grdSummary.Columns[COLUMN_TRIGGER_EVENT].AllowHide = isGroupedByErrorType == false;
            grdSummary.Columns[COLUMN_MSG_CODE].AllowHide = isGroupedByErrorTypeOrSummary == false;

            grdSummary.Columns[COLUMN_TRIGGER_EVENT].IsVisible = isGroupedByErrorType;
            grdSummary.Columns[COLUMN_MSG_CODE].IsVisible = isGroupedByErrorTypeOrSummary;
            
            // These columns are forced visible on every reset, undoing any hiding the user did
            // earlier.
            grdSummary.Columns[COLUMN_SEGMENT].IsVisible = true;
            grdSummary.Columns[COLUMN_POSITION].IsVisible = true;
            grdSummary.Columns[COLUMN_ERROR_TYPE].IsVisible = true;
            grdSummary.Columns[COLUMN_ERROR_SUMMARY].IsVisible = true;
            grdSummary.Columns[COLUMN_ERROR_COUNT].IsVisible = true;
            grdSummary.Columns[COLUMN_ERROR_FREQUENCY].IsVisible = true;

            GroupDescriptor[] groupsDescs = null;
            SortDescriptor[] sortDescs    = null;

            switch (SelectedGroupByType)
            {
                case MessageConformanceSummaryGroupByType.GroupByMessage:
                    groupsDescs = CreateGroupDescriptorsGroupedByTriggerEvent();
                    sortDescs = CreateDefaultSortDescriptors();
                    break;
                case MessageConformanceSummaryGroupByType.GroupByMessageCode:
                    groupsDescs = CreateGroupDescriptorsGroupedByMessageCode();
                    sortDescs = CreateDefaultSortDescriptors();
                    break;
                case MessageConformanceSummaryGroupByType.GroupBySegment:
                    groupsDescs = CreateGroupDescriptorsGroupedBySegment();
                    sortDescs = CreateDefaultSortDescriptors();
                    break;
                case MessageConformanceSummaryGroupByType.GroupByErrorType:
                    // ErrorType applies no grouping and no sorting, so rows appear in the order of
                    // the bound list.
                    groupsDescs = new GroupDescriptor[0];
                    sortDescs = new SortDescriptor[0];
                    break;
            }
           
            grdSummary.GroupDescriptors.AddRange(groupsDescs);
            grdSummary.SortDescriptors.AddRange(sortDescs);
        }

        /// <summary>
        /// Creates descriptors for grouping by message code, trigger event
        /// </summary>
        /// <returns></returns>
        private GroupDescriptor[] CreateGroupDescriptorsGroupedByTriggerEvent()
        {
            // One descriptor with two group names makes a single group level keyed on message code
            // together with trigger event. The second descriptor nests segment groups inside it.
            var descriptor01 = new GroupDescriptor{Format = @"{1}"};
            
            descriptor01.GroupNames.Add(COLUMN_MSG_CODE, ListSortDirection.Ascending);
            descriptor01.GroupNames.Add(COLUMN_TRIGGER_EVENT, ListSortDirection.Ascending);

            var descriptor02 = new GroupDescriptor{Format = @"{1}"};

            descriptor02.GroupNames.Add(COLUMN_SEGMENT, ListSortDirection.Ascending);

            return new[] { descriptor01, descriptor02 };
        }

        /// <summary>
        /// Creates descriptors for grouping by message code, segment
        /// </summary>
        /// <returns></returns>
        private GroupDescriptor[] CreateGroupDescriptorsGroupedByMessageCode()
        {
            // The top level groups by message code, with segment groups nested inside each message
            // code.
            var descriptor01 = new GroupDescriptor{Format = @"{1}"};
            
            descriptor01.GroupNames.Add(COLUMN_MSG_CODE, ListSortDirection.Ascending);
           
            var descriptor02 = new GroupDescriptor{Format = @"{1}"};

            descriptor02.GroupNames.Add(COLUMN_SEGMENT, ListSortDirection.Ascending);

            return new[] { descriptor01, descriptor02 };
        }

        /// <summary>
        /// Creates descriptors for grouping by segment
        /// </summary>
        /// <returns></returns>
        private GroupDescriptor[] CreateGroupDescriptorsGroupedBySegment()
        {
            // A single level of grouping, by segment only.
            var descriptor01 = new GroupDescriptor{Format = @"{1}"};
            
            descriptor01.GroupNames.Add(COLUMN_SEGMENT, ListSortDirection.Ascending);
           
            return new[] { descriptor01 };
        }

        /// <summary>
        /// Creates default descriptor for sorting
        /// </summary>
        /// <returns></returns>
        private SortDescriptor[] CreateDefaultSortDescriptors()
        {
            // Position is sorted first and goes through grdSummary_CustomSorting; error type is
            // the secondary sort.
            var descriptor01 = new SortDescriptor(COLUMN_POSITION, ListSortDirection.Ascending);
            var descriptor02 = new SortDescriptor(COLUMN_ERROR_TYPE, ListSortDirection.Ascending);
            
            return new[] { descriptor01, descriptor02 };
        }

        #endregion

        #region ---------------- Dispose overriden

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // On explicit disposal, bindings are cleared and the view is unregistered from the
            // presenter before the container's components are disposed. Base disposal always runs
            // afterwards.
            if (disposing)
            {
                ClearDataBindings();

                _presenter?.UnregisterView();

                components?.Dispose();
            }
            base.Dispose(disposing);
        } 
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var columnMsgCode = new GridViewTextBoxColumn();
            var columnTriggerEvent = new GridViewTextBoxColumn();
            var columnSegment = new GridViewTextBoxColumn();
            var columnPosition = new GridViewTextBoxColumn();
            var columnErrorType = new GridViewTextBoxColumn();
            var columnErrorSummary = new GridViewTextBoxColumn();
            var columnErrorCount = new GridViewTextBoxColumn();
            var columnErrorFrequency = new GridViewTextBoxColumn();
            this.grdSummary = new CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSummary.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // grdSummary
            // 
            this.grdSummary.AccessibleRole = AccessibleRole.Table;
            this.grdSummary.Dock = DockStyle.Fill;
            this.grdSummary.EnableCustomSorting = true;
            this.grdSummary.Location = new Point(0, 0);
            // 
            // 
            // 
            this.grdSummary.MasterTemplate.AllowAddNewRow = false;
            this.grdSummary.MasterTemplate.AllowCellContextMenu = false;
            this.grdSummary.MasterTemplate.AllowColumnReorder = false;
            this.grdSummary.MasterTemplate.AllowDeleteRow = false;
            this.grdSummary.MasterTemplate.AllowEditRow = false;
            this.grdSummary.MasterTemplate.AllowRowResize = false;
            this.grdSummary.MasterTemplate.AutoGenerateColumns = false;
            this.grdSummary.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            columnMsgCode.AllowReorder = false;
            columnMsgCode.AllowResize = false;
            columnMsgCode.FieldName = COLUMN_MSG_CODE;
            columnMsgCode.HeaderText = "MSG CODE";
            columnMsgCode.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            columnMsgCode.MinWidth = 90;
            columnMsgCode.Name = COLUMN_MSG_CODE;
            columnMsgCode.VisibleInColumnChooser = false;
            columnMsgCode.Width = 90;
            columnTriggerEvent.AllowReorder = false;
            columnTriggerEvent.AllowResize = false;
            columnTriggerEvent.FieldName = COLUMN_TRIGGER_EVENT;
            columnTriggerEvent.HeaderText = "EVENT";
            columnTriggerEvent.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            columnTriggerEvent.MinWidth = 85;
            columnTriggerEvent.Name = COLUMN_TRIGGER_EVENT;
            columnTriggerEvent.VisibleInColumnChooser = false;
            columnTriggerEvent.Width = 85;
            columnSegment.AllowReorder = false;
            columnSegment.AllowResize = false;
            columnSegment.FieldName = COLUMN_SEGMENT;
            columnSegment.HeaderText = "SEGMENT";
            columnSegment.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            columnSegment.MinWidth = 85;
            columnSegment.Name = COLUMN_SEGMENT;
            columnSegment.VisibleInColumnChooser = false;
            columnSegment.Width = 85;
            columnPosition.AllowHide = false;
            columnPosition.AllowReorder = false;
            columnPosition.AllowResize = false;
            columnPosition.FieldName = COLUMN_POSITION;
            columnPosition.HeaderText = "FIELD";
            columnPosition.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            columnPosition.MinWidth = 85;
            columnPosition.Name = COLUMN_POSITION;
            columnPosition.VisibleInColumnChooser = false;
            columnPosition.Width = 85;
            columnErrorType.FieldName = COLUMN_ERROR_TYPE;
            columnErrorType.HeaderText = "ERROR TYPE";
            columnErrorType.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            columnErrorType.MinWidth = 100;
            columnErrorType.Name = COLUMN_ERROR_TYPE;
            columnErrorType.Width = 120;
            columnErrorSummary.FieldName = COLUMN_ERROR_SUMMARY;
            columnErrorSummary.HeaderText = "ERROR SUMMARY";
            columnErrorSummary.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            columnErrorSummary.MinWidth = 100;
            columnErrorSummary.Name = COLUMN_ERROR_SUMMARY;
            columnErrorSummary.Width = 119;
            columnErrorCount.AllowResize = false;
            columnErrorCount.FieldName = COLUMN_ERROR_COUNT;
            columnErrorCount.HeaderText = "COUNT";
            columnErrorCount.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            columnErrorCount.MinWidth = 70;
            columnErrorCount.Name = COLUMN_ERROR_COUNT;
            columnErrorCount.Width = 70;
            columnErrorFrequency.AllowHide = false;
            columnErrorFrequency.FieldName = COLUMN_ERROR_FREQUENCY;
            columnErrorFrequency.HeaderText = "%";
            columnErrorFrequency.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            columnErrorFrequency.MaxWidth = 60;
            columnErrorFrequency.MinWidth = 60;
            columnErrorFrequency.Name = COLUMN_ERROR_FREQUENCY;
            columnErrorFrequency.Width = 60;
            this.grdSummary.MasterTemplate.Columns.AddRange(new GridViewDataColumn[] {
            columnMsgCode,
            columnTriggerEvent,
            columnSegment,
            columnPosition,
            columnErrorType,
            columnErrorSummary,
            columnErrorCount,
            columnErrorFrequency});
            this.grdSummary.MasterTemplate.EnableCustomSorting = true;
            this.grdSummary.MasterTemplate.EnableFiltering = true;
            this.grdSummary.MasterTemplate.ShowFilteringRow = false;
            this.grdSummary.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdSummary.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdSummary.Name = "grdSummary";
            this.grdSummary.PersistLayout = true;
            this.grdSummary.PersistLayoutGuid = "99C25530-68F4-4963-9F84-73103DE83EB9";
            this.grdSummary.ShowHeaderCellButtons = true;
            this.grdSummary.Size = new Size(708, 176);
            this.grdSummary.TabIndex = 0;
            this.grdSummary.Text = "cxGridView1";
            this.grdSummary.ThemeName = "AlmevanTheme";
            this.grdSummary.Actions_Needed += new EventHandler<GridViewActionsNeededEventArgs>(this.grdSummary_Actions_Needed);
            this.grdSummary.CustomSorting += new GridViewCustomSortingEventHandler(this.grdSummary_CustomSorting);
            this.grdSummary.ToolTipTextNeeded += new ToolTipTextNeededEventHandler(this.grdSummary_ToolTipTextNeeded);
            // 
            // MessageConformanceSummaryControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.grdSummary);
            this.Name = "MessageConformanceSummaryControl";
            this.Size = new Size(708, 176);
            ((System.ComponentModel.ISupportInitialize)(this.grdSummary.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSummary)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
