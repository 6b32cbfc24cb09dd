/*
 * Shows report data for a presenter in two Telerik grids: a report grid with one column per report
 * field, and a data-distribution grid that adds occurrence-count and percent columns. The
 * constructor builds the designer components, sets the starting tab and show type, then registers
 * with the presenter. Setting ReportFields rebuilds the columns of both grids while carrying their
 * group, filter and sort descriptors across the rebuild. Setting ReportValues or
 * DataDistributionValues then fills rows, matching each value to a field by its position in
 * ReportFields, so fields must be set before non-empty values. Link clicks and grid action
 * requests are not handled here but re-raised as events, and ReportTab, ShowType and ReportFields
 * each re-run RefreshVisibility.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Export;

using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation;

using Resource = Almevan.Shared.Xml.UI.Resources.Resource;

namespace Almevan.Shared.Xml.UI
{
    public partial class ReportControl : BaseControl, IReportControlView
    {
        #region Fields

        /// <summary>
        /// Names of the two fixed distribution columns, which already exist after
        /// InitializeComponent; the group summary sums them by these names, and
        /// InitializeDataDistributionView keeps them as the last two columns.
        /// </summary>
        private const string COLUMN_DATADISTRIBUTION_OCCURENCES = "Occurences";
        private const string COLUMN_DATADISTRIBUTION_PERCENT = "Percent";

        #endregion
        #region Fields

        private ReportControlPresenter _presenter;
        /// <summary>
        /// Backing value for ReportTab; the setter re-runs RefreshVisibility after each change.
        /// </summary>
        private ReportTab _reportTab;
        private ShowType _showType;
        /// <summary>
        /// Stays null until the ReportFields setter runs; RefreshVisibility treats null the same as
        /// an empty list and hides every panel and link.
        /// </summary>
        private List<ReportField> _reportFields;

        #endregion
        #region Events

        /// <summary>
        /// This event is raised when the user want to know more about Report Fields
        /// </summary>
        public event EventHandler<EventArgs> EmptyReportFields_Clicked;
        /// <summary>
        /// This event is raised when the user has requested to copy the report to the clipboard.
        /// </summary>
        public event EventHandler<EventArgs> CopyToClipboard_Clicked;
        /// <summary>
        /// This event is raised when the user has requested a subset of the report.
        /// </summary>
        public event EventHandler<EventArgs> ShowSubset_Clicked;
        /// <summary>
        /// This event is raised when the user has requested a total report.
        /// </summary>
        public event EventHandler<EventArgs> ShowAll_Clicked;
        /// <summary>
        /// This event is raised when the user has requested to see the chart view of the report.
        /// </summary>
        public event EventHandler<EventArgs> ChartView_Clicked;
        /// <summary>
        /// This event is raised when the user has requested to see the data distribution view of the report.
        /// </summary>
        public event EventHandler<EventArgs> DataDistributionView_Clicked;
        /// <summary>
        /// This event is raised when the user has requested to see the report view of the report.
        /// </summary>
        public event EventHandler<EventArgs> ReportView_Clicked;
        /// <summary>
		/// This event is raised when an action is required on the report control.
		/// </summary>
        public event EventHandler<ReportActionsNeededEventArgs> Actions_Needed;

        #endregion

        #region Constructors

        public ReportControl(ReportControlPresenter presenter)
        {
            // InitializeComponent must run before InitializeDisplay, which indexes the designer's
            // distribution columns by name, and registration with the presenter happens only after
            // the starting tab and show type are set.
            _presenter = presenter;
            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion
		#region Private - Event Handlers

        private void lnkEmptyReportFields_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnEmptyReportFields(EventArgs.Empty);
        }
        /// <summary>
        /// Builds each group header as "Header   (OCCURENCES: n)  (p%)" from Sum aggregates over
        /// the group's rows; any exception is logged and leaves the format string unchanged.
        /// </summary>
        private void grdDataDistributionView_GroupSummaryEvaluate(object sender, GroupSummaryEvaluationEventArgs e)
        {
            try
            {
                GridViewGroupRowInfo row = e.Context as GridViewGroupRowInfo;
                if (row != null && e.Group != null)
                {
                    string countSummaryText = string.Empty;
                    string percentSummaryText = string.Empty;

                    if (row != null)
                    {
                        // One summary item is reused for both sums by renaming it between the two
                        // Evaluate calls.
                        GridViewSummaryItem countSummary = new GridViewSummaryItem();
                        countSummary.Aggregate = GridAggregateFunction.Sum;
                        countSummary.Name = COLUMN_DATADISTRIBUTION_PERCENT;
                        // Percent cells hold values rounded to one decimal, so their sum can pass
                        // 100: three rows of 33.35 become 33.4 each, which sums to 100.2 and is
                        // shown as (100.00%) because of the Math.Min cap. The decimal cast relies
                        // on the Percent column's decimal DataType.
                        percentSummaryText = string.Format("({0:0.00}%)", Math.Min((decimal)countSummary.Evaluate(e.Context as IHierarchicalRow), 100));

                        countSummary.Name = COLUMN_DATADISTRIBUTION_OCCURENCES;
                        countSummaryText = string.Format("(OCCURENCES: {0})", countSummary.Evaluate(e.Context as IHierarchicalRow));
                    }
                    e.FormatString = string.Format("{0}   {1}  {2}", e.Group.Header, countSummaryText, percentSummaryText);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
		/// <summary>
		/// Fills ReportActionsNeededEventArgs for the distribution grid. The report field comes
		/// from the current column's Tag, which CreateColumn sets. The spacer column has no Tag and
		/// yields null, and a non-text-box column leaves the field null. A cell value that is not a
		/// string, such as an occurrence count, leaves the parameter empty.
		/// </summary>
		private void grdDataDistributionView_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
		{
			try
			{
                ReportField reportField = null;

                string parameter = string.Empty;
                if (this.grdDataDistributionView.CurrentColumn is Telerik.WinControls.UI.GridViewTextBoxColumn)
				    reportField = this.grdDataDistributionView.CurrentColumn.Tag as ReportField;
				if (e.SelectionType == GridViewSelectionType.Cell && this.grdDataDistributionView.CurrentCell != null)
					parameter = this.grdDataDistributionView.CurrentCell.Value as string;

                OnActions_Needed(new ReportActionsNeededEventArgs(e, ReportTab.DataDistribution, reportField, parameter));
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}
        /// <summary>
        /// Same lookup as the distribution handler, but the parameter defaults to null instead of
        /// an empty string, and exceptions are not caught here.
        /// </summary>
        private void grdReportView_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
			ReportField reportField = null;

            string parameter = null;
			if (this.grdReportView.CurrentColumn is Telerik.WinControls.UI.GridViewTextBoxColumn)
				reportField = this.grdReportView.CurrentColumn.Tag as ReportField;
			if (e.SelectionType == GridViewSelectionType.Cell && this.grdReportView.CurrentCell != null)
				parameter = this.grdReportView.CurrentCell.Value as string;

            OnActions_Needed(new ReportActionsNeededEventArgs(e, ReportTab.Report, reportField, parameter));
		}
        private void btnCopyToClipboard_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnCopyToClipboard_Clicked(EventArgs.Empty);
        }
        /// <summary>
        /// Top 10 and Distinct both raise ShowSubset_Clicked; RefreshVisibility shows Top 10 only
        /// on the chart or distribution tab and Distinct only on the report tab.
        /// </summary>
        private void btnShowTop10_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnShowSubset_Clicked(EventArgs.Empty);
        }
        private void btnShowDistinct_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnShowSubset_Clicked(EventArgs.Empty);
        }
        private void btnShowAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnShowAll_Clicked(EventArgs.Empty);
        }
        private void btnChartView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnChartView_Clicked(EventArgs.Empty);
        }
        private void btnDataDistributionView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnDataDistributionView_Clicked(EventArgs.Empty);
        }
        private void btnReportView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnReportView_Clicked(EventArgs.Empty);
        }

		#endregion
        #region Public - Properties

        public ReportTab ReportTab
        {
            get { return _reportTab; }
            set
            {
                // Changing the tab only swaps visible panels and links; grid contents stay as they
                // are.
                _reportTab = value;
                RefreshVisibility();
            }
        }
        public ShowType ShowType
        {
            get { return _showType; }
            set
            {
                _showType = value;
                RefreshVisibility();
            }
        }
        /// <summary>
        /// Report Fields displayed in any locations that are not empty
        /// </summary>
        public List<ReportField> ReportFields
        {
            get { return _reportFields; }
            set
            {
                // The value must not be null: Count would throw after _reportFields has already
                // been assigned. An empty list shows the empty-fields link and hides everything
                // else.
                _reportFields = value;
                lnkEmptyReportFields.Visible = (value.Count == 0);
                // Both grids are rebuilt from the same list, so column order in each grid follows
                // the field order that later values are matched against.
                InitializeDataDistributionView(value);
                InitializeReportView(value);
                RefreshVisibility();
            }
        }
        /// <summary>
        /// Write-only; each assignment replaces every row of the report grid, and null just clears
        /// it.
        /// </summary>
        public List<ReportValue> ReportValues
        {
            set
            {
                UpdateReportView(value);
            }
        }
        /// <summary>
        /// Feeds the chart (currently an empty method) and replaces every row of the distribution
        /// grid.
        /// </summary>
        public List<DataDistributionValue> DataDistributionValues
        {
            set 
            {
                UpdateChartView(value);
                UpdateDataDistributionView(value);
            }
        }
        #endregion
        #region Public - Methods

        public void ExportExcel(ReportTab reportTab, string filename)
        {
            // Export to Excel
			ExportToExcelML reportExporter = new ExportToExcelML((reportTab==ReportTab.Report?grdReportView:grdDataDistributionView));
            // Sets the sheet row limit to the largest one the enum offers.
            reportExporter.SheetMaxRows = ExcelMaxRows._1048576;
            reportExporter.RunExport(filename);
        }
        public void ExportPDF(ReportTab reportTab, string filename)
        {
            // Export to PDF
			ExportToPDF reportExporter = new ExportToPDF(reportTab==ReportTab.Report?grdReportView:grdDataDistributionView);
            reportExporter.RunExport(filename);
        }
        public void ExportCSV(ReportTab reportTab, string filename)
        {
            // Export to CSV
			ExportToCSV reportExporter = new ExportToCSV(reportTab==ReportTab.Report?grdReportView:grdDataDistributionView);
            reportExporter.RunExport(filename);
        }

        #endregion

		#region Protected - Event feeding

		protected void OnEmptyReportFields(EventArgs e)
		{
            if (EmptyReportFields_Clicked != null)
                EmptyReportFields_Clicked(this, e);
		}
		protected void OnCopyToClipboard_Clicked(EventArgs e)
		{
            if (CopyToClipboard_Clicked != null)
                CopyToClipboard_Clicked(this, e);
		}
		protected void OnShowSubset_Clicked(EventArgs e)
		{
			if (this.ShowSubset_Clicked != null)
				this.ShowSubset_Clicked(this, e);
		}
		protected void OnShowAll_Clicked(EventArgs e)
		{
			if (this.ShowAll_Clicked != null)
				this.ShowAll_Clicked(this, e);
		}
		protected void OnChartView_Clicked(EventArgs e)
		{
			if (ChartView_Clicked != null)
				ChartView_Clicked(this, e);
		}
		protected void OnDataDistributionView_Clicked(EventArgs e)
		{
			if (DataDistributionView_Clicked != null)
				DataDistributionView_Clicked(this, e);
		}
		protected void OnReportView_Clicked(EventArgs e)
		{
			if (ReportView_Clicked != null)
				ReportView_Clicked(this, e);
		}
		/// <summary>
		/// Returns false when a handler set Cancel; callers in this class ignore the result.
		/// </summary>
		protected bool OnActions_Needed(ReportActionsNeededEventArgs e)
		{
			if (Actions_Needed != null)
				Actions_Needed(this, e);
			return !e.Cancel;
		}

		#endregion
        #region Private - Methods

        /// <summary>
        /// Initialize display after loading the view
        /// </summary>
        private void InitializeDisplay()
        {
            
            // Typed columns let the group Sum aggregates add numbers, and the Percent column's
            // decimal type matches the cast in the group summary.
            grdDataDistributionView.Columns[COLUMN_DATADISTRIBUTION_OCCURENCES].DataType = typeof(int);
            grdDataDistributionView.Columns[COLUMN_DATADISTRIBUTION_PERCENT].DataType = typeof(decimal);
            // Assigning through the properties runs RefreshVisibility; with ReportFields still
            // null, every panel and link except the empty-fields link starts hidden.
            ReportTab = ReportTab.Report;
            ShowType = Almevan.Shared.ShowType.All; 
        }
        /// <summary>
        /// Refresh the visibility of the user interface with the current status.
        /// </summary>
        private void RefreshVisibility()
        {
            // With fields present, tab Report and ShowType All: the report panel, the distribution
            // link and Distinct show, while Top 10, Show All and the report link stay hidden. On
            // the Chart tab neither panel is visible.
            bool hasReportFields = (ReportFields != null && ReportFields.Count > 0);

            this.panDataDistributionView.Visible = hasReportFields && this.ReportTab == ReportTab.DataDistribution;
            this.panReportView.Visible = hasReportFields && this.ReportTab == ReportTab.Report;

            // The chart and copy-to-clipboard links are hidden in every state.
            btnChartView.Visible = false;
            btnDataDistributionView.Visible = hasReportFields && this.ReportTab != ReportTab.DataDistribution;
            btnReportView.Visible = hasReportFields && this.ReportTab != ReportTab.Report;
            btnCopyToClipboard.Visible = false;
            btnShowTop10.Visible = hasReportFields && this.ShowType == Almevan.Shared.ShowType.All &&
                ((this.ReportTab == ReportTab.Chart) || (this.ReportTab == ReportTab.DataDistribution));
            btnShowAll.Visible = hasReportFields && this.ShowType != Almevan.Shared.ShowType.All;
            btnShowDistinct.Visible = hasReportFields && this.ShowType == Almevan.Shared.ShowType.All && (this.ReportTab == ReportTab.Report);
        }
        /// <summary>
        /// Creates the columns of the Data Distribution grid with supplied report fields.
        /// </summary>
        private void InitializeDataDistributionView(List<ReportField> reportFields)
        {
            // DeferRefresh holds back grid updates until the using block ends, so clearing and
            // rebuilding columns repaints once.
            using (grdDataDistributionView.DeferRefresh())
            {
                // Save the groupfilter
                GroupDescriptorCollection iGroup;
                FilterDescriptorCollection iFilter;
                SortDescriptorCollection iSort;
                // Descriptors are copied before the columns are removed and merged back after the
                // new ones exist.
                grdDataDistributionView.CopyGroupFilterSortCollection(out iGroup, out iFilter, out iSort);

                this.grdDataDistributionView.Rows.Clear();

                // Clear all columns except the occurrence and percent columns
                for (int count = this.grdDataDistributionView.Columns.Count - 2, index = 0; index < count; index += 1)
                    this.grdDataDistributionView.Columns.RemoveAt(0);

                // Create columns
                CreateColumnsFromFields(grdDataDistributionView, reportFields);

                // Restore the groupfilter
                grdDataDistributionView.MergeGroupFilterSortCollection(iGroup, iFilter, iSort);
            }
        }
        private void InitializeReportView(List<ReportField> reportFields)
        {
            using (grdReportView.DeferRefresh())
            {
                // Save the groupfilter
                GroupDescriptorCollection iGroup;
                FilterDescriptorCollection iFilter;
                SortDescriptorCollection iSort;
                grdReportView.CopyGroupFilterSortCollection(out iGroup, out iFilter, out iSort);

                // Clear columns
                this.grdReportView.Rows.Clear();
                // Unlike the distribution grid, the report grid keeps no fixed columns, so every
                // column is dropped, spacer included.
                this.grdReportView.Columns.Clear();

                // Create columns
                CreateColumnsFromFields(grdReportView, reportFields);

                // Restore the groupfilter
                grdReportView.MergeGroupFilterSortCollection(iGroup, iFilter, iSort);
            }
        }
        private void UpdateReportView(List<ReportValue> reportValues)
        {
            using (grdReportView.DeferRefresh())
            {
                // Clear data
                this.grdReportView.Rows.Clear();

                if (reportValues != null)
                {
                    foreach (ReportValue reportValue in reportValues)
                    {
                        GridViewDataRowInfo iRow = new GridViewDataRowInfo(this.grdReportView.TableElement.ViewInfo);
                        // Values pair with fields by index. ElementAtOrDefault returns null past
                        // the end of ReportFields, so extra values are dropped: with 3 fields and
                        // 4 values, the fourth is ignored. Shorter value lists leave later cells
                        // empty. ReportFields must not be null here.
                        for (int i = 0; i < reportValue.FieldValues.Count; i++)
                        {
                            ReportField reportField = ReportFields.ElementAtOrDefault<ReportField>(i);
                            if (reportField != null)
                                iRow.Cells[GetColumnName(reportField)].Value = reportValue.FieldValues[i];
                        }
                        this.grdReportView.Rows.Add(iRow);
                    }
                }
            }

            // Hack, without the second call, scrollbar is sometimes displayed
            this.grdReportView.Dock = DockStyle.Top;
            this.grdReportView.Dock = DockStyle.Fill;
        }
        private void UpdateChartView(List<DataDistributionValue> value)
        {
        }
        private void UpdateDataDistributionView(List<DataDistributionValue> dataDistributionValues)
        {
            using (grdDataDistributionView.DeferRefresh())
            {
                // Clear all data
                this.grdDataDistributionView.Rows.Clear();

                if (dataDistributionValues != null)
                {
                    foreach (DataDistributionValue dataDistributionValue in dataDistributionValues)
                    {
                        GridViewDataRowInfo dataRow = new GridViewDataRowInfo(this.grdDataDistributionView.TableElement.ViewInfo);
                        dataRow.Cells[COLUMN_DATADISTRIBUTION_OCCURENCES].Value = dataDistributionValue.Count;
                        // Rounds to one decimal with midpoint away from zero, e.g. 12.25 becomes
                        // 12.3, while the group header still prints two decimals.
                        dataRow.Cells[COLUMN_DATADISTRIBUTION_PERCENT].Value = decimal.Round((decimal)dataDistributionValue.Percent, 1, MidpointRounding.AwayFromZero);
                        for (int i = 0; i < dataDistributionValue.FieldValues.Count; i++)
                        {
                            // Indexes ReportFields directly, so each FieldValues list must be no
                            // longer than ReportFields, or the indexer throws.
                            ReportField field = this.ReportFields[i];
                            dataRow.Cells[GetColumnName(field)].Value = dataDistributionValue.FieldValues[i];
                        }
                        this.grdDataDistributionView.Rows.Add(dataRow);
                    }
                }
            }

            // Hack, without the second call, scrollbar is sometimes displayed
            this.grdDataDistributionView.Dock = DockStyle.Top;
            this.grdDataDistributionView.Dock = DockStyle.Fill;

        }

		/// <summary>
		/// Adds a column for each field that has no same-named column yet. Grouping, the spacer and
		/// the group panel are enabled only when there is more than one field.
		/// </summary>
		private static void CreateColumnsFromFields(Almevan.Shared.UI.CxGridView grid, List<ReportField> reportFields)
		{
            bool allowGroup = reportFields.Count > 1;
            
            // First add spacer column for click between columns
            if (allowGroup)
            {
                // The narrow spacer sits at index 0 and cannot be filtered, grouped, hidden,
                // resized or sorted.
                GridViewTextBoxColumn columnSpacer = new GridViewTextBoxColumn("Spacer")
                {
                    AllowFiltering = false,
                    AllowGroup = false,
                    AllowHide = false,
                    AllowResize = false,
                    AllowSort = false,
                    HeaderText = string.Empty,
                    Width = 18
                };

                grid.Columns.Insert(0, columnSpacer);
            }

            // Add new data grid view column for each new report field
            int insertIndex = allowGroup ? 1 : 0;
            // Walking backwards and inserting at one fixed index keeps field order: for fields A,
            // B, C after the spacer, C goes in at 1, then B before it, then A, giving spacer, A,
            // B, C ahead of any remaining columns.
            for (int index = reportFields.Count - 1; index >= 0; index--)
			{
				ReportField reportField = reportFields[index];
				string columnName = GetColumnName(reportField);
				GridViewDataColumn column = grid.Columns.FirstOrDefault(p => p.Name == columnName);
				// An existing column with the same name is kept, not replaced, so a field whose
				// name collides with an earlier one gets no column of its own.
				if (column == null)
				{
					column = CreateColumn(reportField, allowGroup);

					grid.Columns.Insert(insertIndex, column);
				}
			}
            grid.ShowGroupPanel = allowGroup;
		}
        /// <summary>
        /// Turns each slash into an underscore, e.g. "root/item/name" becomes "root_item_name", so
        /// XPaths such as "a/b" and "a_b" map to the same column.
        /// </summary>
        private static string GetColumnName(ReportField field)
        {
            return field.XPath.Replace(@"/", "_");
        }

		/// <summary>
		/// Columns are keyed by the mapped name but headed by the raw XPath, and the Tag holds the
		/// field so the action handlers can recover it.
		/// </summary>
		private static GridViewTextBoxColumn CreateColumn(ReportField reportField, bool allowGroup)
		{
			string columnName = GetColumnName(reportField);
			string header = reportField.XPath;
			GridViewTextBoxColumn result = new Telerik.WinControls.UI.GridViewTextBoxColumn(columnName);
			result.AllowFiltering = true;
			result.AllowGroup = allowGroup;
			result.AllowHide = false;
			result.AllowResize = true;
			result.AllowSort = true;
			result.HeaderText = header;
			result.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            // Minimum width is the header text's width in 8.25-point Arial plus 30 pixels, which
            // keeps the full XPath header readable.
            result.MinWidth = TextRenderer.MeasureText(header, new Font("Arial", 8.25f)).Width + 30;
            result.Tag = reportField;
			return result;
		}

        #endregion

    }
}
