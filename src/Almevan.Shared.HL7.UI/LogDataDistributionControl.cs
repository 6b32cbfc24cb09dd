/*
 * Shows how often values occur for one or more selected message fields, as a pie chart, a table
 * grid of counts and percentages, or a report grid, with only one of the three visible at a time.
 * A presenter registers with the control in the constructor and pushes data in through properties.
 * DataDistributionModel comes first: it rebuilds both grids' columns from its Fields list.
 * DataDistributionEntries then fill the chart and table, and ReportEntries fill the report grid.
 * Link labels and context-menu items change no state themselves; they raise events back to the
 * presenter, and mode changes come back through the DataDistributionType and ShowType setters,
 * which re-run RefreshVisibility.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.UI;
using Telerik.WinControls.UI;
using Almevan.Shared.HL7.UI.Resources;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;
using System.Linq;

namespace Almevan.Shared.HL7.UI
{
    public class LogDataDistributionControl : BaseControl, ILogDataDistributionControlView
    {
        #region Constructors

        /// <summary>
        /// Assigning the presenter before InitializeComponent and registering only afterwards means
        /// the presenter sees a view whose child controls already exist. InitializeDisplay runs
        /// last because its property setters call RefreshVisibility, which touches those controls.
        /// </summary>
        public LogDataDistributionControl(LogDataDistributionControlPresenter presenter)
        {
            this._presenter = presenter;
            this.InitializeComponent();
            this._presenter.RegisterView(this, Almevan.Shared.HL7.UI.Resources.Resource.ResourceManager);

            // The label is docked Fill alongside the panels and chart. Bringing it to front keeps
            // the "add a data distribution" hint on top whenever it is made visible.
            this.labelNoFieldSelected.BringToFront();
            this.ctxMenu.Renderer = MenuRenderer.Instance;
            this.InitializeDisplay();
        }

        #endregion

        #region Constants

        /// <summary>
        /// These two names must match the Name of the two fixed columns built in
        /// InitializeComponent. GroupSummaryEvaluate, InitializeDisplay and
        /// UpdateDataDistributionTableView all look the columns up by them.
        /// </summary>
        private const string COLUMN_DATADISTRIBUTION_OCCURENCES = "Occurences";
        private const string COLUMN_DATADISTRIBUTION_PERCENT = "Percent";

        #endregion

        #region Fields

        private LogDataDistributionControlPresenter _presenter;
        /// <summary>
        /// Its Fields list is the single source for column names. The position of a field in that
        /// list is also the index into each entry's Values, so the model must be set before entries
        /// arrive.
        /// </summary>
        private LogDataDistributionModel _dataDistributionModel;
        private List<DataDistributionEntry> _reportEntries;
        private List<LogDataDistributionEntryModel> _dataDistributionEntries;
        /// <summary>
        /// The current view mode (Chart, Table or Report); it selects the visible panel and which
        /// grid the export menu uses.
        /// </summary>
        private LogDataDistributionType _dataDistributionType;
        /// <summary>
        /// Whether all values or a subset is shown; RefreshVisibility uses it only to choose which
        /// Show links appear.
        /// </summary>
        private ShowType _showType;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Each link-label handler below only forwards the click to the matching event. The
        /// presenter decides what to do, so none of them changes state here.
        /// </summary>
        private void btnShowAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnShowAll_Clicked(sender, e);
        }

        /// <summary>
        /// Both Show Top 10 and Show Distinct are wired to this handler, so subscribers cannot tell
        /// from the event which link was clicked except through sender.
        /// </summary>
        private void btnShowSubset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnShowSubset_Clicked(sender, e);
        }

        private void btnChartView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnDataDistributionChartView_Cliked(sender, e);
        }

        private void btnDataDistributionView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnDataDistributionTableView_Clicked(sender, e);
        }

        private void btnReportView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnReportView_Clicked(sender, e);
        }

        private void btnCopyToClipboard_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnCopyToClipboard_Clicked(sender, e);
        }

        /// <summary>
        /// Builds each group header as "header   (OCCURENCES: n)  (p%)". It sums the Percent and
        /// then the Occurences column over the group's rows, reusing one summary item by renaming
        /// it between evaluations. Any exception is logged and leaves the grid's default header
        /// text.
        /// </summary>
        private void grdDataDistribution_GroupSummaryEvaluate(object sender, GroupSummaryEvaluationEventArgs e)
        {
            try
            {                
                GridViewGroupRowInfo gridViewGroupRowInfo = e.Context as GridViewGroupRowInfo;

                if (gridViewGroupRowInfo != null && e.Group != null)
                {
                    string occurenceText = string.Empty;
                    string percentText = string.Empty;

                    if (gridViewGroupRowInfo != null)
                    {
                        GridViewSummaryItem item = new GridViewSummaryItem();
                        item.Aggregate = GridAggregateFunction.Sum;

                        item.Name = COLUMN_DATADISTRIBUTION_PERCENT;
                        // The cast expects the Percent sum to be a decimal, matching the column
                        // DataType set in InitializeDisplay. Rounded row percents can add up past
                        // 100, so the sum is capped. Example: rows of 33.4 and 66.7 sum to 100.1
                        // and display as "(100.00%)".
                        decimal percentageValue = Math.Min((decimal)item.Evaluate(e.Context as IHierarchicalRow), 100);
                        percentText = string.Format("({0:0.00}%)", percentageValue);

                        item.Name = COLUMN_DATADISTRIBUTION_OCCURENCES;
                        occurenceText = string.Format("(OCCURENCES: {0})", item.Evaluate(e.Context as IHierarchicalRow));
                    }

                    e.FormatString = string.Format("{0}   {1}  {2}", e.Group.Header, occurenceText, percentText);
                }
            }
            catch (Exception ex)
            {
                Almevan.Shared.Util.ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Add Data Filter and its separator appear only in Table mode, and only when the current
        /// cell lies in a field column. Field columns are the only ones whose Tag holds a
        /// DataDistributionFieldModel, set in CreateColumn. Occurences, Percent and the Spacer
        /// column carry no such tag. Export stays available in every mode.
        /// </summary>
        private void ctxMenu_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                this.ctxMenuAddDataFilter.Available = this.ctxMenuSeparator1.Available =
                    this.DataDistributionType == LogDataDistributionType.Table && 
                    this.grdDataDistribution.CurrentCell != null && 
                    this.grdDataDistribution.CurrentColumn.Tag is DataDistributionFieldModel;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Sends the clicked column's field and the cell text to subscribers. The value is
        /// converted with ToString, so a null cell value throws; the catch logs it and no event is
        /// raised.
        /// </summary>
        private void ctxMenuAddDataFilter_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.grdDataDistribution.CurrentCell != null && this.grdDataDistribution.CurrentColumn.Tag is DataDistributionFieldModel)
                {
                    DataDistributionFieldModel fieldModel = this.grdDataDistribution.CurrentColumn.Tag as DataDistributionFieldModel;

                    this.OnAddDataFilter_Clicked(this, new DataDistributionRetrieveSelectionFromPositionEventArgs(fieldModel, this.grdDataDistribution.CurrentCell.Value.ToString()));
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ctxMenuExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Report mode exports the report grid; Chart and Table modes both export the table
                // grid, since the chart has no grid of its own.
                CxGridView grid = this.DataDistributionType == LogDataDistributionType.Report ? this.grdReport : this.grdDataDistribution;
                string defaultFilename = ResourceUtil.GetResource(Resource.ResourceManager, "namLogDataDistributionControl_ExportExcelFilename");
                
                grid.Export(defaultFilename);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Both grids' own export commands get the same resource-based default file name as the
        /// context-menu export.
        /// </summary>
        private void grdReport_ExportClick(object sender, ExportEventArgs e)
        {
            try
            {
                e.Filename = ResourceUtil.GetResource(Resource.ResourceManager, "namLogDataDistributionControl_ExportExcelFilename");
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataDistribution_ExportClick(object sender, ExportEventArgs e)
        {
            try
            {
                e.Filename = ResourceUtil.GetResource(Resource.ResourceManager, "namLogDataDistributionControl_ExportExcelFilename");
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Interface

        /// <summary>
        /// Setting the mode only toggles visibility; it does not rebuild columns or reload rows.
        /// </summary>
        public LogDataDistributionType DataDistributionType
        {
            get => this._dataDistributionType;
            set
            {
                this._dataDistributionType = value;
                this.RefreshVisibility();
            }
        }

        public ShowType ShowType
        {
            get => this._showType;
            set
            {
                this._showType = value;
                this.RefreshVisibility();
            }
        }

        /// <summary>
        /// An empty or null field list shows the hint label and hides every view. Otherwise both
        /// grids get fresh columns. Their rows are cleared but not refilled here, so the presenter
        /// must set DataDistributionEntries and ReportEntries afterwards.
        /// </summary>
        public LogDataDistributionModel DataDistributionModel
        {
            get => this._dataDistributionModel;
            set
            {
                this._dataDistributionModel = value;

                if (this._dataDistributionModel == null || this._dataDistributionModel.Fields == null || this._dataDistributionModel.Fields.Count == 0)
                {
                    this.labelNoFieldSelected.Visible = true;
                    this.RefreshVisibility();
                }
                else
                {
                    this.labelNoFieldSelected.Visible = false;
                    this.InitializeDataDistributionTableView();
                    this.InitializeReportView();

                    this.RefreshVisibility();
                }
            }
        }

        /// <summary>
        /// A null list is stored, but the chart and table keep their previous contents. A non-null
        /// list redraws both, which requires DataDistributionModel to be set already, because the
        /// chart reads its counts and title fields.
        /// </summary>
        public List<LogDataDistributionEntryModel> DataDistributionEntries
        {
            get => this._dataDistributionEntries;
            set
            {
                this._dataDistributionEntries = value;
                if (this._dataDistributionEntries != null)
                {
                    this.UpdateDataDistributionChartView();
                    this.UpdateDataDistributionTableView();
                }
            }
        }

        /// <summary>
        /// Unlike DataDistributionEntries, a null value still reaches UpdateReportView, which then
        /// leaves the report grid empty.
        /// </summary>
        public List<DataDistributionEntry> ReportEntries
        {
            get => this._reportEntries;
            set
            {
                this._reportEntries = value;
                this.UpdateReportView();
            }
        }

        /// <summary>
        /// Copies the chart's rendered image, so it reflects whatever the chart currently shows,
        /// title and exploded slice included.
        /// </summary>
        public void CopyChartToClipboard()
        {
            ControlUtil.SendControlImageToClipboard(this.chrDataDistribution);
        }

        #endregion

        #region Events

        /// <summary>
        /// Each On… method below raises its event only when there are subscribers, passing the
        /// original sender and arguments through unchanged.
        /// </summary>
        public event EventHandler<EventArgs> ShowAll_Clicked;
        protected void OnShowAll_Clicked(object sender, EventArgs e)
        {
            if (ShowAll_Clicked != null)
            {
                ShowAll_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> ShowSubset_Clicked;
        protected void OnShowSubset_Clicked(object sender, EventArgs e)
        {
            if (ShowSubset_Clicked != null)
            {
                ShowSubset_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> DataDistributionChartView_Clicked;
        protected void OnDataDistributionChartView_Cliked(object sender, EventArgs e)
        {
            if (DataDistributionChartView_Clicked != null)
            {
                DataDistributionChartView_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> DataDistributionTableView_Clicked;
        protected void OnDataDistributionTableView_Clicked(object sender, EventArgs e)
        {
            if (DataDistributionTableView_Clicked != null)
            {
                DataDistributionTableView_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> ReportView_Clicked;
        protected void OnReportView_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.ReportView_Clicked != null)
            {
                this.ReportView_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> CopyToClipboard_Clicked;
        protected void OnCopyToClipboard_Clicked(object sender, EventArgs e)
        {
            if (CopyToClipboard_Clicked != null)
            {
                CopyToClipboard_Clicked(sender, e);
            }
        }

        /// <summary>
        /// The one event with a typed payload: the field model and cell text chosen in the table
        /// grid.
        /// </summary>
        public event EventHandler<DataDistributionRetrieveSelectionFromPositionEventArgs> AddDataFilter_Clicked;
        protected void OnAddDataFilter_Clicked(object sender, DataDistributionRetrieveSelectionFromPositionEventArgs e)
        {
            if (AddDataFilter_Clicked != null)
            {
                AddDataFilter_Clicked(sender, e);
            }
        }

        #endregion

        #region Private

        #region Initializations
        /// <summary>
        /// Typing the two fixed columns as int and decimal makes sorting numeric and lets the group
        /// summary add the values instead of joining text. The default mode is Table with a Top 10
        /// subset; with no model yet, RefreshVisibility hides everything.
        /// </summary>
        private void InitializeDisplay()
        {
            this.grdDataDistribution.Columns[COLUMN_DATADISTRIBUTION_OCCURENCES].DataType = typeof(int);
            this.grdDataDistribution.Columns[COLUMN_DATADISTRIBUTION_PERCENT].DataType = typeof(decimal);

            this.DataDistributionType = LogDataDistributionType.Table;
            this.ShowType = ShowType.Top10;
        }

        /// <summary>
        /// Rebuilds field columns while keeping the user's grouping, filtering and sorting, which
        /// are copied out first and merged back after the columns change. DeferRefresh batches the
        /// redraw.
        /// </summary>
        private void InitializeDataDistributionTableView()
        {
            using (this.grdDataDistribution.DeferRefresh())
            {
                Telerik.WinControls.Data.GroupDescriptorCollection groups;
                Telerik.WinControls.Data.FilterDescriptorCollection filters;
                Telerik.WinControls.Data.SortDescriptorCollection sorts;

                this.grdDataDistribution.CopyGroupFilterSortCollection(out groups, out filters, out sorts);

                this.grdDataDistribution.Rows.Clear();

                // Removes every column except the last two, the fixed Occurences and Percent
                // columns, which always stay at the end because field columns are inserted before
                // them. Example: Spacer, two fields, Occurences, Percent gives Count 5, so i = 3
                // and index 0 is removed three times.
                for (int i = this.grdDataDistribution.Columns.Count - 2, j = 0; j < i; j++)
                {
                    this.grdDataDistribution.Columns.RemoveAt(0);
                }

                CreateColumnsFromFields(this.grdDataDistribution, this.DataDistributionModel.Fields);
                
                this.grdDataDistribution.MergeGroupFilterSortCollection(groups, filters, sorts);
            }
        }

        /// <summary>
        /// The report grid has no fixed columns, so all of them are cleared before field columns
        /// are recreated.
        /// </summary>
        private void InitializeReportView()
        {
            using (this.grdReport.DeferRefresh())
            {
                Telerik.WinControls.Data.GroupDescriptorCollection groups;
                Telerik.WinControls.Data.FilterDescriptorCollection filters;
                Telerik.WinControls.Data.SortDescriptorCollection sorts;

                this.grdReport.CopyGroupFilterSortCollection(out groups, out filters, out sorts);

                this.grdReport.Rows.Clear();
                this.grdReport.Columns.Clear();

                CreateColumnsFromFields(this.grdReport, this.DataDistributionModel.Fields);

                this.grdReport.MergeGroupFilterSortCollection(groups, filters, sorts);
            }
        }
        #endregion

        #region Update chart view / data view

        /// <summary>
        /// Rebuilds the pie from scratch on every call. The title reads "displayed of distinct"
        /// plus the total occurrence count, and appears only when the model's DescriptionEnabled is
        /// set.
        /// </summary>
        private void UpdateDataDistributionChartView()
        {
            int numberOfMessages = (this.DataDistributionModel.NumberOfMessage);
            int totalCount = this.DataDistributionModel.TotalCount;

            int distinctCount = this.DataDistributionModel.Dictionary.Count;
            int displayedCount = this.DataDistributionEntries.Count;

            string msgDisplayedText = string.Format(ResourceUtil.GetResource(Almevan.Shared.HL7.UI.Resources.Resource.ResourceManager, "lblLogDataDistributionDisplayed"), displayedCount, distinctCount);
            string occurenceText = ResourceUtil.GetResource(Almevan.Shared.HL7.UI.Resources.Resource.ResourceManager, "lblLogDataDistributionOccurence");
            string distinctValueText = ResourceUtil.GetResource(Almevan.Shared.HL7.UI.Resources.Resource.ResourceManager, "lblLogDataDistributionDistinctValue");

            // Clear previous data
            this.chrDataDistribution.Titles.Clear();

            // Set new Chart Title
            string chartTitle = string.Format("{0}\n{1} {2}", msgDisplayedText, totalCount, occurenceText);

            // Check if DataDistribution is enabled, if Yes, create the Main title.
            if (_dataDistributionModel != null && _dataDistributionModel.DescriptionEnabled)
            {
                // Titles are cleared above, so this title is always at index 0 when the bold font
                // is applied.
                this.chrDataDistribution.Titles.Add("MainTitle").Text = chartTitle;
                this.chrDataDistribution.Titles[0].Font = new Font(this.chrDataDistribution.Titles[0].Font, FontStyle.Bold);
            }

            // Add data to the series/pie
            this.chrDataDistribution.Series["Series1"].Points.Clear();
            foreach (LogDataDistributionEntryModel dataDistributionModelEntry in this.DataDistributionEntries)
            {
                // Only the first value of each entry becomes the slice label, with Count as the
                // slice size. RefreshVisibility offers Chart View only when the model has exactly
                // one field.
                this.chrDataDistribution.Series["Series1"].Points.AddXY(dataDistributionModelEntry.Values[0], dataDistributionModelEntry.Count);
            }

            // Explode the pie on a content found in the chart.
            System.Windows.Forms.DataVisualization.Charting.DataPoint currentContentPointInPie = (this.chrDataDistribution.Series["Series1"].Points != null && this.chrDataDistribution.Series["Series1"].Points.Count > 0) ?
                this.chrDataDistribution.Series["Series1"].Points.Where(p => p.AxisLabel == this._dataDistributionModel.Content).FirstOrDefault() : null;

            // The slice whose axis label equals the model's Content is highlighted: bold legend
            // text, a thicker border, and pulled out of the pie. If no label matches, the chart is
            // left unhighlighted.
            if (currentContentPointInPie != null)
            {
                currentContentPointInPie.Font = new Font("Arial", 10, FontStyle.Bold); // Style text in legend.
                currentContentPointInPie.BorderWidth = 3; // thickness of radius
                currentContentPointInPie["Exploded"] = "true"; // explode the piece
            }

            // Legend adjustments
            if (this.chrDataDistribution.Legends.Count > 0)
            {
                // Moves the legend from the Bottom docking set in InitializeComponent to the right
                // side of the chart.
                this.chrDataDistribution.Legends[0].Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Right;
            }
        }

        /// <summary>
        /// Rebuilds the table rows from DataDistributionEntries. Each entry's Values are matched by
        /// index to the model's Fields, so entry i's value k lands in the column GetColumnName
        /// builds for field k.
        /// </summary>
        private void UpdateDataDistributionTableView()
        {
            using (this.grdDataDistribution.DeferRefresh())
            {
                this.grdDataDistribution.Rows.Clear();
                
                if (this.DataDistributionEntries != null)
                {
                    foreach (LogDataDistributionEntryModel valueEntry in this.DataDistributionEntries)
                    {
                        GridViewDataRowInfo valueEntryRow = new GridViewDataRowInfo(this.grdDataDistribution.TableElement.ViewInfo);
                        valueEntryRow.Cells[COLUMN_DATADISTRIBUTION_OCCURENCES].Value = valueEntry.Count;
                        // Rounds the percent to one decimal place with midpoint away from zero.
                        // Example: 12.25 becomes 12.3, not the banker's-rounding result 12.2.
                        valueEntryRow.Cells[COLUMN_DATADISTRIBUTION_PERCENT].Value = decimal.Round((decimal)valueEntry.Percent, 1, MidpointRounding.AwayFromZero);

                        for (int valueIndex = 0; valueIndex < valueEntry.Values.Count; valueIndex++)
                        {
                            DataDistributionFieldModel fieldModel = this.DataDistributionModel.Fields[valueIndex];
                            valueEntryRow.Cells[GetColumnName(fieldModel)].Value = valueEntry.Values[valueIndex];
                        }

                        this.grdDataDistribution.Rows.Add(valueEntryRow);
                    }
                }
            }

            // Docking to Top and back to Fill forces a fresh layout pass of the grid after the
            // bulk row change.
            this.grdDataDistribution.Dock = DockStyle.Top;
            this.grdDataDistribution.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Same index-based mapping as the table view, but over an array of values and without the
        /// count and percent cells.
        /// </summary>
        private void UpdateReportView()
        {
            using (this.grdReport.DeferRefresh())
            {
                this.grdReport.Rows.Clear();

                if (this.ReportEntries != null)
                {
                    foreach (DataDistributionEntry valueEntry in this.ReportEntries)
                    {
                        GridViewDataRowInfo valueEntryRow = new GridViewDataRowInfo(this.grdReport.TableElement.ViewInfo);

                        for (int valueIndex = 0; valueIndex < valueEntry.Values.Length; valueIndex++)
                        {
                            object value = valueEntry.Values[valueIndex];
                            DataDistributionFieldModel fieldModel = this.DataDistributionModel.Fields[valueIndex];
                            valueEntryRow.Cells[GetColumnName(fieldModel)].Value = value;
                        }

                        this.grdReport.Rows.Add(valueEntryRow);
                    }
                }
            }

            this.grdReport.Dock = DockStyle.Top;
            this.grdReport.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The model is "enabled" only when it has at least one field. Otherwise every view and
        /// link is hidden and only the hint label remains. When enabled, exactly one view shows,
        /// and a switch link appears for each of the other views. Example: Report mode with
        /// ShowType All shows Chart View (single field only), Data Distribution View and Show
        /// Distinct, but not Show Top 10 or Copy to Clipboard.
        /// </summary>
        private void RefreshVisibility()
        {
            bool enabled = this.DataDistributionModel != null && this.DataDistributionModel.Fields != null && this.DataDistributionModel.Fields.Count > 0;

            this.chrDataDistribution.Visible = (enabled && this.DataDistributionType == LogDataDistributionType.Chart);
            this.panDataDistributionTable.Visible = (enabled && this.DataDistributionType == LogDataDistributionType.Table);
            this.panReport.Visible = (enabled && this.DataDistributionType == LogDataDistributionType.Report);

            this.btnChartView.Visible = (enabled && this.DataDistributionType != LogDataDistributionType.Chart && this.DataDistributionModel.Fields.Count == 1);
            this.btnDataDistributionView.Visible = (enabled && this.DataDistributionType != LogDataDistributionType.Table);
            this.btnReportView.Visible = (enabled && this.DataDistributionType != LogDataDistributionType.Report);
            
            this.btnCopyToClipboard.Visible = (enabled && this.DataDistributionType == LogDataDistributionType.Chart);
            this.btnShowTop10.Visible = (enabled && this.ShowType == ShowType.All && (this.DataDistributionType == LogDataDistributionType.Chart || this.DataDistributionType == LogDataDistributionType.Table));
            this.btnShowAll.Visible = (enabled && this.ShowType != ShowType.All);
            this.btnShowDistinct.Visible = (enabled && this.ShowType == ShowType.All && this.DataDistributionType == LogDataDistributionType.Report);
        }

        /// <summary>
        /// Field columns are text columns whose minimum width is the header text's width in Arial
        /// 8.25 plus 30 pixels. Tag holds the field model so the context menu can recover it from
        /// the current column.
        /// </summary>
        private static GridViewTextBoxColumn CreateColumn(DataDistributionFieldModel field, bool allowGroup)
        {
            string name = GetColumnName(field);
            string text = GetColumnHeaderText(field);

            GridViewTextBoxColumn column = new GridViewTextBoxColumn(name);
            column.AllowFiltering = true;
            column.AllowGroup = allowGroup;
            column.AllowHide = false;
            column.AllowResize = true;
            column.AllowSort = true;
            column.HeaderText = text;
            column.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            column.MinWidth = TextRenderer.MeasureText(text, new Font("Arial", 8.25F)).Width + 30;
            column.Tag = field;

            return column;
        }

        /// <summary>
        /// Builds a name from segment and field, adding component and subcomponent only when they
        /// are above zero. Example: segment PID, field 5, component 1, subcomponent 0 gives
        /// "PID_5_1".
        /// </summary>
        private static string GetColumnName(DataDistributionFieldModel field)
        {
            string name = string.Format("{0}_{1}", field.Segment, field.FieldValue);
            name = field.ComponentValue > 0 ? string.Format("{0}_{1}", name, field.ComponentValue) : name;
            name = field.SubComponentValue > 0 ? string.Format("{0}_{1}", name, field.SubComponentValue) : name;

            return name;
        }

        /// <summary>
        /// Builds a header such as "PID 5.1 - Patient Name &gt; Family": the numeric path, then the
        /// field name and any non-empty component names. Unlike GetColumnName, a component of 0
        /// still counts here, since the test is &gt; -1. A subcomponent is considered only when a
        /// component is present.
        /// </summary>
        private static string GetColumnHeaderText(DataDistributionFieldModel field)
        {
            // start with strings, add the rest if neccessary
            string fieldValueString = field.FieldValue.ToString();
            string columnHeaderText = field.FieldName;

            if (field.ComponentValue > -1)
            {
                string componentName = field.ComponentName;

                fieldValueString = string.Format("{0}.{1}", fieldValueString, field.ComponentValue);
                columnHeaderText = string.IsNullOrEmpty(componentName) ? columnHeaderText : string.Format("{0} > {1}", columnHeaderText, componentName);
                if (field.SubComponentValue > -1)
                {
                    string subComponentName = field.SubComponentName;

                    fieldValueString = string.Format("{0}.{1}", fieldValueString, field.SubComponentValue);
                    columnHeaderText = string.IsNullOrEmpty(subComponentName) ? columnHeaderText : string.Format("{0} > {1}", columnHeaderText, subComponentName);
                }
            }

            columnHeaderText = string.Format("{0} {1} - {2}", field.Segment, fieldValueString, columnHeaderText);

            return columnHeaderText;
        }

        /// <summary>
        /// Inserts field columns at the start of the grid. Any columns already there, such as the
        /// fixed count and percent columns, remain after them. The group panel is shown only for
        /// two or more fields.
        /// </summary>
        private static void CreateColumnsFromFields(CxGridView grid, List<DataDistributionFieldModel> fields)
        {
            bool allowGroup = fields.Count > 1;

            // add a small column before to allow grouping
            if (allowGroup)
            {
                // With grouping on, an 18-pixel non-interactive Spacer column sits first, ahead of
                // the field columns.
                GridViewTextBoxColumn spacerTextBoxColumn = new GridViewTextBoxColumn("Spacer");
                spacerTextBoxColumn.AllowFiltering = false;
                spacerTextBoxColumn.AllowGroup = false;
                spacerTextBoxColumn.AllowHide = false;
                spacerTextBoxColumn.AllowResize = false;
                spacerTextBoxColumn.AllowSort = false;
                spacerTextBoxColumn.HeaderText = string.Empty;
                spacerTextBoxColumn.Width = 18;
                grid.Columns.Insert(0, spacerTextBoxColumn);
            }

            // Fields are walked backwards and each is inserted at the same index, so the final
            // order matches the list. Example: fields A, B insert B at 1 and then A at 1, giving
            // Spacer, A, B. A field whose column name already exists is skipped.
            int fieldIndex = allowGroup ? 1 : 0;
            // for each field add a column
            for (int i = (fields.Count - 1); i >= 0; i--)
            {
                DataDistributionFieldModel field = fields[i];
                string name = GetColumnName(field);
                if (grid.Columns.FirstOrDefault(p => p.Name == name) == null)
                {
                    grid.Columns.Insert(fieldIndex, CreateColumn(field, allowGroup));
                }
            }

            grid.ShowGroupPanel = allowGroup;
        }
        #endregion

        #endregion

        /// <summary>
        /// Unhooks every designer-wired handler, detaches and disposes both grids and unregisters
        /// from the presenter. Failures in that block are swallowed so that components and the base
        /// control are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.btnShowAll.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowAll_LinkClicked);
                    this.btnShowTop10.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowSubset_LinkClicked);
                    this.btnShowDistinct.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowSubset_LinkClicked);
                    this.btnChartView.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnChartView_LinkClicked);
                    this.btnDataDistributionView.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnDataDistributionView_LinkClicked);
                    this.btnReportView.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReportView_LinkClicked);
                    this.btnCopyToClipboard.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnCopyToClipboard_LinkClicked);
                    this.grdDataDistribution.GroupSummaryEvaluate -= new Telerik.WinControls.UI.GroupSummaryEvaluateEventHandler(this.grdDataDistribution_GroupSummaryEvaluate);
                    this.ctxMenu.Opening -= new System.ComponentModel.CancelEventHandler(this.ctxMenu_Opening);
                    this.ctxMenuAddDataFilter.Click -= new System.EventHandler(this.ctxMenuAddDataFilter_Click);
                    this.ctxMenuExport.Click -= new System.EventHandler(this.ctxMenuExport_Click);
                    this.grdReport.ExportClick -= new System.EventHandler<Almevan.Shared.UI.Presentation.ExportEventArgs>(this.grdReport_ExportClick);
                    this.grdDataDistribution.ExportClick -= new System.EventHandler<Almevan.Shared.UI.Presentation.ExportEventArgs>(this.grdDataDistribution_ExportClick);
                    
                    this.grdDataDistribution.DataSource = null;
                    this.grdDataDistribution.Dispose();
                    this.grdReport.DataSource = null;
                    this.grdReport.Dispose();

                    if (_presenter != null)
                    {
                        this._presenter.UnregisterView();
                    }
                }
                catch
                {
                    // Nothing to do
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls. The table grid starts with only the fixed Occurences and
        /// Percent columns, the pie series is named Series1 (the name the chart update looks up),
        /// and both grids share one context menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.grdDataDistribution = new Almevan.Shared.UI.CxGridView();
            this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxMenuAddDataFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuExport = new System.Windows.Forms.ToolStripMenuItem();
            this.grdReport = new Almevan.Shared.UI.CxGridView();
            this.chrDataDistribution = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.btnShowAll = new Almevan.Shared.UI.LinkLabel();
            this.panDataDistributionTable = new System.Windows.Forms.Panel();
            this.btnCopyToClipboard = new Almevan.Shared.UI.LinkLabel();
            this.btnDataDistributionView = new Almevan.Shared.UI.LinkLabel();
            this.btnChartView = new Almevan.Shared.UI.LinkLabel();
            this.btnShowTop10 = new Almevan.Shared.UI.LinkLabel();
            this.btnReportView = new Almevan.Shared.UI.LinkLabel();
            this.btnShowDistinct = new Almevan.Shared.UI.LinkLabel();
            this.labelNoFieldSelected = new System.Windows.Forms.Label();
            this.panReport = new System.Windows.Forms.Panel();
            this.tlpActions = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataDistribution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataDistribution.MasterTemplate)).BeginInit();
            this.ctxMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReport.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chrDataDistribution)).BeginInit();
            this.panDataDistributionTable.SuspendLayout();
            this.panReport.SuspendLayout();
            this.tlpActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdDataDistribution
            // 
            this.grdDataDistribution.AccessibleName = "grdDataDistribution";
            this.grdDataDistribution.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdDataDistribution.ContextMenuStrip = this.ctxMenu;
            this.grdDataDistribution.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDataDistribution.Location = new System.Drawing.Point(0, 0);
            // 
            // grdDataDistribution.MasterTemplate
            // 
            this.grdDataDistribution.MasterTemplate.AllowAddNewRow = false;
            this.grdDataDistribution.MasterTemplate.AllowCellContextMenu = false;
            this.grdDataDistribution.MasterTemplate.AllowColumnChooser = false;
            this.grdDataDistribution.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdDataDistribution.MasterTemplate.AllowRowResize = false;
            this.grdDataDistribution.MasterTemplate.AutoGenerateColumns = false;
            this.grdDataDistribution.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.AllowGroup = false;
            gridViewTextBoxColumn1.AllowHide = false;
            gridViewTextBoxColumn1.AllowResize = false;
            gridViewTextBoxColumn1.HeaderText = "OCCURENCES";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MaxWidth = 115;
            gridViewTextBoxColumn1.MinWidth = 115;
            gridViewTextBoxColumn1.Name = "Occurences";
            gridViewTextBoxColumn1.Width = 115;
            gridViewTextBoxColumn2.AllowGroup = false;
            gridViewTextBoxColumn2.AllowHide = false;
            gridViewTextBoxColumn2.AllowResize = false;
            gridViewTextBoxColumn2.HeaderText = "%";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.MaxWidth = 115;
            gridViewTextBoxColumn2.MinWidth = 115;
            gridViewTextBoxColumn2.Name = "Percent";
            gridViewTextBoxColumn2.Width = 115;
            this.grdDataDistribution.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2});
            this.grdDataDistribution.MasterTemplate.EnableFiltering = true;
            this.grdDataDistribution.MasterTemplate.ShowFilteringRow = false;
            this.grdDataDistribution.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdDataDistribution.MasterTemplate.ShowParentGroupSummaries = true;
            this.grdDataDistribution.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdDataDistribution.Name = "grdDataDistribution";
            this.grdDataDistribution.ReadOnly = true;
            // 
            // grdDataDistribution.RootElement
            // 
            this.grdDataDistribution.RootElement.AccessibleDescription = null;
            this.grdDataDistribution.RootElement.AccessibleName = null;
            this.grdDataDistribution.RootElement.Alignment = System.Drawing.ContentAlignment.TopLeft;
            this.grdDataDistribution.RootElement.AngleTransform = 0F;
            this.grdDataDistribution.RootElement.FlipText = false;
            this.grdDataDistribution.RootElement.Margin = new System.Windows.Forms.Padding(0);
            this.grdDataDistribution.RootElement.Text = null;
            this.grdDataDistribution.RootElement.TextOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.grdDataDistribution.ShowHeaderCellButtons = true;
            this.grdDataDistribution.Size = new System.Drawing.Size(581, 122);
            this.grdDataDistribution.TabIndex = 0;
            this.grdDataDistribution.Text = "cxGridView1";
            this.grdDataDistribution.ThemeName = "AlmevanTheme";
            this.grdDataDistribution.GroupSummaryEvaluate += new Telerik.WinControls.UI.GroupSummaryEvaluateEventHandler(this.grdDataDistribution_GroupSummaryEvaluate);
            this.grdDataDistribution.ExportClick += grdDataDistribution_ExportClick;
            // 
            // ctxMenu
            // 
            this.ctxMenu.AccessibleName = "ctxMenu";
            this.ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuAddDataFilter,
            this.ctxMenuSeparator1,
            this.ctxMenuExport});
            this.ctxMenu.Name = "ctxMenu";
            this.ctxMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ctxMenu.Size = new System.Drawing.Size(153, 54);
            this.ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMenu_Opening);
            // 
            // ctxMenuAddDataFilter
            // 
            this.ctxMenuAddDataFilter.AccessibleName = "ctxMenuAddDataFilter";
            this.ctxMenuAddDataFilter.Name = "ctxMenuAddDataFilter";
            this.ctxMenuAddDataFilter.Size = new System.Drawing.Size(152, 22);
            this.ctxMenuAddDataFilter.Text = "Add Data Filter";
            this.ctxMenuAddDataFilter.Click += new System.EventHandler(this.ctxMenuAddDataFilter_Click);
            // 
            // ctxMenuSeparator1
            // 
            this.ctxMenuSeparator1.AccessibleName = "ctxMenuSeparator1";
            this.ctxMenuSeparator1.Name = "ctxMenuSeparator1";
            this.ctxMenuSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // ctxMenuExport
            // 
            this.ctxMenuExport.AccessibleName = "ctxMenuExport";
            this.ctxMenuExport.Name = "ctxMenuExport";
            this.ctxMenuExport.Size = new System.Drawing.Size(152, 22);
            this.ctxMenuExport.Text = "Save Report...";
            this.ctxMenuExport.Click += new System.EventHandler(this.ctxMenuExport_Click);
            // 
            // grdReport
            // 
            this.grdReport.AccessibleName = "grdReport";
            this.grdReport.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdReport.ContextMenuStrip = this.ctxMenu;
            this.grdReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdReport.Location = new System.Drawing.Point(0, 0);
            // 
            // grdReport.MasterTemplate
            // 
            this.grdReport.MasterTemplate.AllowAddNewRow = false;
            this.grdReport.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdReport.MasterTemplate.AutoGenerateColumns = false;
            this.grdReport.MasterTemplate.EnableFiltering = true;
            this.grdReport.MasterTemplate.ShowFilteringRow = false;
            this.grdReport.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdReport.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdReport.Name = "grdReport";
            this.grdReport.ReadOnly = true;
            // 
            // grdReport.RootElement
            // 
            this.grdReport.RootElement.AccessibleDescription = null;
            this.grdReport.RootElement.AccessibleName = null;
            this.grdReport.RootElement.Alignment = System.Drawing.ContentAlignment.TopLeft;
            this.grdReport.RootElement.AngleTransform = 0F;
            this.grdReport.RootElement.FlipText = false;
            this.grdReport.RootElement.Margin = new System.Windows.Forms.Padding(0);
            this.grdReport.RootElement.Text = null;
            this.grdReport.RootElement.TextOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.grdReport.ShowHeaderCellButtons = true;
            this.grdReport.Size = new System.Drawing.Size(581, 122);
            this.grdReport.TabIndex = 0;
            this.grdReport.Text = "cxGridView1";
            this.grdReport.ThemeName = "AlmevanTheme";
            this.grdReport.ExportClick += new System.EventHandler<Almevan.Shared.UI.Presentation.ExportEventArgs>(this.grdReport_ExportClick);
            // 
            // chrDataDistribution
            // 
            chartArea1.Area3DStyle.Enable3D = true;
            chartArea1.Area3DStyle.Inclination = 40;
            chartArea1.Area3DStyle.IsRightAngleAxes = false;
            chartArea1.Area3DStyle.LightStyle = System.Windows.Forms.DataVisualization.Charting.LightStyle.Realistic;
            chartArea1.Name = "ChartArea1";
            this.chrDataDistribution.ChartAreas.Add(chartArea1);
            this.chrDataDistribution.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            legend1.Name = "Legend1";
            legend1.TitleFont = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chrDataDistribution.Legends.Add(legend1);
            this.chrDataDistribution.Location = new System.Drawing.Point(0, 0);
            this.chrDataDistribution.Name = "chrDataDistribution";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            series1.CustomProperties = "PieLabelStyle=Outside";
            series1.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            series1.Label = "#VALX - #VAL";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series1.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.String;
            series1.YValuesPerPoint = 2;
            this.chrDataDistribution.Series.Add(series1);
            this.chrDataDistribution.Size = new System.Drawing.Size(581, 122);
            this.chrDataDistribution.TabIndex = 0;
            this.chrDataDistribution.Text = "chart1";
            // 
            // btnShowAll
            // 
            this.btnShowAll.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnShowAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnShowAll.AutoSize = true;
            this.btnShowAll.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShowAll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShowAll.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShowAll.Location = new System.Drawing.Point(258, 10);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(48, 13);
            this.btnShowAll.TabIndex = 1;
            this.btnShowAll.TabStop = true;
            this.btnShowAll.Text = "Show All";
            this.btnShowAll.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShowAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowAll_LinkClicked);
            // 
            // panDataDistributionTable
            // 
            this.panDataDistributionTable.AccessibleName = "panDataDistributionTable";
            this.panDataDistributionTable.Controls.Add(this.grdDataDistribution);
            this.panDataDistributionTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panDataDistributionTable.Location = new System.Drawing.Point(0, 0);
            this.panDataDistributionTable.Name = "panDataDistributionTable";
            this.panDataDistributionTable.Size = new System.Drawing.Size(581, 122);
            this.panDataDistributionTable.TabIndex = 2;
            // 
            // btnCopyToClipboard
            // 
            this.btnCopyToClipboard.AccessibleName = "btnCopyToClipboard";
            this.btnCopyToClipboard.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnCopyToClipboard.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCopyToClipboard.AutoSize = true;
            this.btnCopyToClipboard.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnCopyToClipboard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCopyToClipboard.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnCopyToClipboard.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnCopyToClipboard.Location = new System.Drawing.Point(-13, 10);
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.Size = new System.Drawing.Size(90, 13);
            this.btnCopyToClipboard.TabIndex = 5;
            this.btnCopyToClipboard.TabStop = true;
            this.btnCopyToClipboard.Text = "Copy to Clipboard";
            this.btnCopyToClipboard.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnCopyToClipboard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnCopyToClipboard_LinkClicked);

            // 
            // btnDataDistributionView
            // 
            this.btnDataDistributionView.AccessibleName = "btnDataDistributionView";
            this.btnDataDistributionView.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnDataDistributionView.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnDataDistributionView.AutoSize = true;
            this.btnDataDistributionView.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnDataDistributionView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDataDistributionView.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnDataDistributionView.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnDataDistributionView.Location = new System.Drawing.Point(396, 10);
            this.btnDataDistributionView.Name = "btnDataDistributionView";
            this.btnDataDistributionView.Size = new System.Drawing.Size(111, 13);
            this.btnDataDistributionView.TabIndex = 3;
            this.btnDataDistributionView.TabStop = true;
            this.btnDataDistributionView.Text = "Data Distribution View";
            this.btnDataDistributionView.Visible = false;
            this.btnDataDistributionView.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnDataDistributionView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnDataDistributionView_LinkClicked);
            // 
            // btnChartView
            // 
            this.btnChartView.AccessibleName = "btnChartView";
            this.btnChartView.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnChartView.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnChartView.AutoSize = true;
            this.btnChartView.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnChartView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnChartView.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnChartView.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnChartView.Location = new System.Drawing.Point(332, 10);
            this.btnChartView.Name = "btnChartView";
            this.btnChartView.Size = new System.Drawing.Size(58, 13);
            this.btnChartView.TabIndex = 4;
            this.btnChartView.TabStop = true;
            this.btnChartView.Text = "Chart View";
            this.btnChartView.Visible = false;
            this.btnChartView.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnChartView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnChartView_LinkClicked);

            // 
            // btnShowTop10
            // 
            this.btnShowTop10.AccessibleName = "btnShowTop10";
            this.btnShowTop10.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnShowTop10.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnShowTop10.AutoSize = true;
            this.btnShowTop10.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShowTop10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnShowTop10.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShowTop10.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShowTop10.Location = new System.Drawing.Point(103, 10);
            this.btnShowTop10.Name = "btnShowTop10";
            this.btnShowTop10.Size = new System.Drawing.Size(71, 13);
            this.btnShowTop10.TabIndex = 6;
            this.btnShowTop10.TabStop = true;
            this.btnShowTop10.Text = "Show Top 10";
            this.btnShowTop10.Visible = false;
            this.btnShowTop10.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShowTop10.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowSubset_LinkClicked);
            // 
            // btnReportView
            // 
            this.btnReportView.AccessibleName = "btnReportView";
            this.btnReportView.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnReportView.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnReportView.AutoSize = true;
            this.btnReportView.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnReportView.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnReportView.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnReportView.Location = new System.Drawing.Point(513, 10);
            this.btnReportView.Name = "btnReportView";
            this.btnReportView.Size = new System.Drawing.Size(65, 13);
            this.btnReportView.TabIndex = 7;
            this.btnReportView.TabStop = true;
            this.btnReportView.Text = "Report View";
            this.btnReportView.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnReportView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReportView_LinkClicked);
            // 
            // btnShowDistinct
            // 
            this.btnShowDistinct.AccessibleName = "btnShowDistinct";
            this.btnShowDistinct.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnShowDistinct.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnShowDistinct.AutoSize = true;
            this.btnShowDistinct.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShowDistinct.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnShowDistinct.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShowDistinct.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShowDistinct.Location = new System.Drawing.Point(180, 10);
            this.btnShowDistinct.Name = "btnShowDistinct";
            this.btnShowDistinct.Size = new System.Drawing.Size(72, 13);
            this.btnShowDistinct.TabIndex = 8;
            this.btnShowDistinct.TabStop = true;
            this.btnShowDistinct.Text = "Show Distinct";
            this.btnShowDistinct.Visible = false;
            this.btnShowDistinct.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShowDistinct.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowSubset_LinkClicked);
            // 
            // labelNoFieldSelected
            // 
            this.labelNoFieldSelected.AccessibleName = "labelNoFieldSelected";
            this.labelNoFieldSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNoFieldSelected.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic);
            this.labelNoFieldSelected.ForeColor = System.Drawing.Color.DimGray;
            this.labelNoFieldSelected.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelNoFieldSelected.Location = new System.Drawing.Point(0, 0);
            this.labelNoFieldSelected.Name = "labelNoFieldSelected";
            this.labelNoFieldSelected.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.labelNoFieldSelected.Size = new System.Drawing.Size(581, 150);
            this.labelNoFieldSelected.TabIndex = 0;
            this.labelNoFieldSelected.Text = "Add a Data Distribution to get started. Go the Messages tab, right-click a field," +
    " select Add Data Distribution.";
            // 
            // panReport
            // 
            this.panReport.AccessibleName = "panReport";
            this.panReport.Controls.Add(this.grdReport);
            this.panReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panReport.Location = new System.Drawing.Point(0, 0);
            this.panReport.Name = "panReport";
            this.panReport.Size = new System.Drawing.Size(581, 122);
            this.panReport.TabIndex = 1;
            // 
            // tlpActions
            // 
            this.tlpActions.AccessibleName = "tlpActions";
            this.tlpActions.AutoSize = true;
            this.tlpActions.ColumnCount = 10;
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpActions.Controls.Add(this.btnCopyToClipboard, 1, 0);
            this.tlpActions.Controls.Add(this.btnShowTop10, 3, 0);
            this.tlpActions.Controls.Add(this.btnShowDistinct, 4, 0);
            this.tlpActions.Controls.Add(this.btnChartView, 7, 0);
            this.tlpActions.Controls.Add(this.btnDataDistributionView, 8, 0);
            this.tlpActions.Controls.Add(this.btnReportView, 9, 0);
            this.tlpActions.Controls.Add(this.btnShowAll, 5, 0);
            this.tlpActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpActions.Location = new System.Drawing.Point(0, 122);
            this.tlpActions.Name = "tlpActions";
            this.tlpActions.Padding = new System.Windows.Forms.Padding(0, 10, 0, 5);
            this.tlpActions.RowCount = 1;
            this.tlpActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpActions.Size = new System.Drawing.Size(581, 28);
            this.tlpActions.TabIndex = 1;
            // 
            // LogDataDistributionControl
            // 
            this.AccessibleName = null;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panReport);
            this.Controls.Add(this.panDataDistributionTable);
            this.Controls.Add(this.chrDataDistribution);
            this.Controls.Add(this.tlpActions);
            this.Controls.Add(this.labelNoFieldSelected);
            this.MinimumSize = new System.Drawing.Size(350, 150);
            this.Name = "LogDataDistributionControl";
            this.Size = new System.Drawing.Size(581, 150);
            ((System.ComponentModel.ISupportInitialize)(this.grdDataDistribution.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataDistribution)).EndInit();
            this.ctxMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdReport.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chrDataDistribution)).EndInit();
            this.panDataDistributionTable.ResumeLayout(false);
            this.panReport.ResumeLayout(false);
            this.tlpActions.ResumeLayout(false);
            this.tlpActions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataVisualization.Charting.Chart chrDataDistribution;
        private Almevan.Shared.UI.LinkLabel btnShowAll;
        private System.Windows.Forms.Panel panDataDistributionTable;
        private Almevan.Shared.UI.LinkLabel btnChartView;
        private Almevan.Shared.UI.LinkLabel btnDataDistributionView;
        private Almevan.Shared.UI.LinkLabel btnCopyToClipboard;
        private Almevan.Shared.UI.LinkLabel btnShowTop10;
        /// <summary>
        /// Holds the field columns followed by the fixed Occurences and Percent columns; it is also
        /// the export target in Chart mode.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdDataDistribution;
        /// <summary>
        /// Its visibility is set only by the DataDistributionModel setter; RefreshVisibility leaves
        /// it alone.
        /// </summary>
        private System.Windows.Forms.Label labelNoFieldSelected;
        private System.Windows.Forms.ContextMenuStrip ctxMenu;
        private System.Windows.Forms.ToolStripMenuItem ctxMenuAddDataFilter;
        private System.Windows.Forms.ToolStripSeparator ctxMenuSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ctxMenuExport;
        private Almevan.Shared.UI.LinkLabel btnReportView;
        private System.Windows.Forms.Panel panReport;
        /// <summary>
        /// Contains field columns only, plus a Spacer column when there are two or more fields.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdReport;
        private Almevan.Shared.UI.LinkLabel btnShowDistinct;
        private System.Windows.Forms.TableLayoutPanel tlpActions;
    }
}
