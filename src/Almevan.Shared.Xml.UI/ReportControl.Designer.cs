using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Almevan.Shared.UI;
namespace Almevan.Shared.Xml.UI
{
    partial class ReportControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.lnkEmptyReportFields.LinkClicked -= new LinkLabelLinkClickedEventHandler(this.lnkEmptyReportFields_LinkClicked);
                    this.grdDataDistributionView.GroupSummaryEvaluate -= new GroupSummaryEvaluateEventHandler(this.grdDataDistributionView_GroupSummaryEvaluate);
                    this.btnCopyToClipboard.LinkClicked -= new LinkLabelLinkClickedEventHandler(this.btnCopyToClipboard_LinkClicked);
                    this.btnShowTop10.LinkClicked -= new LinkLabelLinkClickedEventHandler(this.btnShowTop10_LinkClicked);
                    this.btnShowDistinct.LinkClicked -= new LinkLabelLinkClickedEventHandler(this.btnShowDistinct_LinkClicked);
                    this.btnShowAll.LinkClicked -= new LinkLabelLinkClickedEventHandler(this.btnShowAll_LinkClicked);
                    this.btnChartView.LinkClicked -= new LinkLabelLinkClickedEventHandler(this.btnChartView_LinkClicked);
                    this.btnDataDistributionView.LinkClicked -= new LinkLabelLinkClickedEventHandler(this.btnDataDistributionView_LinkClicked);
                    this.btnReportView.LinkClicked -= new LinkLabelLinkClickedEventHandler(this.btnReportView_LinkClicked);
                    this.grdDataDistributionView.Actions_Needed -= new EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdDataDistributionView_Actions_Needed);
                    this.grdReportView.Actions_Needed -= new EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdReportView_Actions_Needed);

                    if (_presenter != null)
                        _presenter.UnregisterView();
                }
                catch { }

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn dataColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn dataColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.tlpActions = new System.Windows.Forms.TableLayoutPanel();
            this.btnReportView = new Almevan.Shared.UI.LinkLabel();
            this.btnDataDistributionView = new Almevan.Shared.UI.LinkLabel();
            this.btnChartView = new Almevan.Shared.UI.LinkLabel();
            this.btnShowAll = new Almevan.Shared.UI.LinkLabel();
            this.btnShowDistinct = new Almevan.Shared.UI.LinkLabel();
            this.btnShowTop10 = new Almevan.Shared.UI.LinkLabel();
            this.btnCopyToClipboard = new Almevan.Shared.UI.LinkLabel();
            this.panDataDistributionView = new System.Windows.Forms.Panel();
            this.grdDataDistributionView = new CxGridView();
            this.panReportView = new System.Windows.Forms.Panel();
            this.grdReportView = new CxGridView();
            this.lnkEmptyReportFields = new Almevan.Shared.UI.LinkLabel();
            this.tlpActions.SuspendLayout();
            this.panDataDistributionView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataDistributionView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataDistributionView.MasterTemplate)).BeginInit();
            this.panReportView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdReportView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReportView.MasterTemplate)).BeginInit();
            this.SuspendLayout();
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
            this.tlpActions.Controls.Add(this.btnReportView, 9, 0);
            this.tlpActions.Controls.Add(this.btnDataDistributionView, 8, 0);
            this.tlpActions.Controls.Add(this.btnChartView, 7, 0);
            this.tlpActions.Controls.Add(this.btnShowAll, 5, 0);
            this.tlpActions.Controls.Add(this.btnShowDistinct, 4, 0);
            this.tlpActions.Controls.Add(this.btnShowTop10, 3, 0);
            this.tlpActions.Controls.Add(this.btnCopyToClipboard, 1, 0);
            this.tlpActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpActions.Location = new System.Drawing.Point(0, 399);
            this.tlpActions.Name = "tlpActions";
            this.tlpActions.Padding = new System.Windows.Forms.Padding(0, 10, 0, 5);
            this.tlpActions.RowCount = 1;
            this.tlpActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpActions.Size = new System.Drawing.Size(1000, 28);
            this.tlpActions.TabIndex = 0;
            // 
            // btnReportView
            // 
            this.btnReportView.AccessibleName = "btnReportView";
            this.btnReportView.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnReportView.AutoSize = true;
            this.btnReportView.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnReportView.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnReportView.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnReportView.Location = new System.Drawing.Point(932, 10);
            this.btnReportView.Name = "btnReportView";
            this.btnReportView.Size = new System.Drawing.Size(65, 13);
            this.btnReportView.TabIndex = 0;
            this.btnReportView.TabStop = true;
            this.btnReportView.Text = "Report View";
            this.btnReportView.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnReportView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReportView_LinkClicked);
            // 
            // btnDataDistributionView
            // 
            this.btnDataDistributionView.AccessibleName = "btnDataDistributionView";
            this.btnDataDistributionView.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnDataDistributionView.AutoSize = true;
            this.btnDataDistributionView.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnDataDistributionView.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnDataDistributionView.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnDataDistributionView.Location = new System.Drawing.Point(841, 10);
            this.btnDataDistributionView.Name = "btnDataDistributionView";
            this.btnDataDistributionView.Size = new System.Drawing.Size(85, 13);
            this.btnDataDistributionView.TabIndex = 1;
            this.btnDataDistributionView.TabStop = true;
            this.btnDataDistributionView.Text = "Data Distribution";
            this.btnDataDistributionView.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnDataDistributionView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnDataDistributionView_LinkClicked);
            // 
            // btnChartView
            // 
            this.btnChartView.AccessibleName = "btnChartView";
            this.btnChartView.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnChartView.AutoSize = true;
            this.btnChartView.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnChartView.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnChartView.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnChartView.Location = new System.Drawing.Point(803, 10);
            this.btnChartView.Name = "btnChartView";
            this.btnChartView.Size = new System.Drawing.Size(32, 13);
            this.btnChartView.TabIndex = 2;
            this.btnChartView.TabStop = true;
            this.btnChartView.Text = "Chart";
            this.btnChartView.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnChartView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnChartView_LinkClicked);
            // 
            // btnShowAll
            // 
            this.btnShowAll.AccessibleName = "btnShowAll";
            this.btnShowAll.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnShowAll.AutoSize = true;
            this.btnShowAll.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShowAll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShowAll.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShowAll.Location = new System.Drawing.Point(729, 10);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(48, 13);
            this.btnShowAll.TabIndex = 3;
            this.btnShowAll.TabStop = true;
            this.btnShowAll.Text = "Show All";
            this.btnShowAll.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShowAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowAll_LinkClicked);
            // 
            // btnShowDistinct
            // 
            this.btnShowDistinct.AccessibleName = "btnShowDistinct";
            this.btnShowDistinct.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnShowDistinct.AutoSize = true;
            this.btnShowDistinct.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShowDistinct.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShowDistinct.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShowDistinct.Location = new System.Drawing.Point(651, 10);
            this.btnShowDistinct.Name = "btnShowDistinct";
            this.btnShowDistinct.Size = new System.Drawing.Size(72, 13);
            this.btnShowDistinct.TabIndex = 4;
            this.btnShowDistinct.TabStop = true;
            this.btnShowDistinct.Text = "Show Distinct";
            this.btnShowDistinct.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShowDistinct.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowDistinct_LinkClicked);
            // 
            // btnShowTop10
            // 
            this.btnShowTop10.AccessibleName = "btnShowTop10";
            this.btnShowTop10.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnShowTop10.AutoSize = true;
            this.btnShowTop10.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShowTop10.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShowTop10.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShowTop10.Location = new System.Drawing.Point(574, 10);
            this.btnShowTop10.Name = "btnShowTop10";
            this.btnShowTop10.Size = new System.Drawing.Size(71, 13);
            this.btnShowTop10.TabIndex = 5;
            this.btnShowTop10.TabStop = true;
            this.btnShowTop10.Text = "Show Top 10";
            this.btnShowTop10.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShowTop10.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowTop10_LinkClicked);
            // 
            // btnCopyToClipboard
            // 
            this.btnCopyToClipboard.AccessibleName = "btnCopyToClipboard";
            this.btnCopyToClipboard.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnCopyToClipboard.AutoSize = true;
            this.btnCopyToClipboard.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnCopyToClipboard.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnCopyToClipboard.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnCopyToClipboard.Location = new System.Drawing.Point(458, 10);
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.Size = new System.Drawing.Size(90, 13);
            this.btnCopyToClipboard.TabIndex = 6;
            this.btnCopyToClipboard.TabStop = true;
            this.btnCopyToClipboard.Text = "Copy to Clipboard";
            this.btnCopyToClipboard.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnCopyToClipboard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnCopyToClipboard_LinkClicked);
            // 
            // panDataDistributionView
            // 
            this.panDataDistributionView.AccessibleName = "panDataDistributionView";
            this.panDataDistributionView.Controls.Add(this.grdDataDistributionView);
            this.panDataDistributionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panDataDistributionView.Location = new System.Drawing.Point(0, 0);
            this.panDataDistributionView.Name = "panDataDistributionView";
            this.panDataDistributionView.Size = new System.Drawing.Size(1000, 399);
            this.panDataDistributionView.TabIndex = 1;
            // 
            // grdDataDistributionView
            // 
            this.grdDataDistributionView.AccessibleName = "grdDataDistributionView";
            this.grdDataDistributionView.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdDataDistributionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDataDistributionView.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdDataDistributionView.MasterTemplate.AllowAddNewRow = false;
            this.grdDataDistributionView.MasterTemplate.AllowCellContextMenu = false;
            this.grdDataDistributionView.MasterTemplate.AllowColumnChooser = false;
            this.grdDataDistributionView.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdDataDistributionView.MasterTemplate.AllowDeleteRow = false;
            this.grdDataDistributionView.MasterTemplate.AllowEditRow = false;
            this.grdDataDistributionView.MasterTemplate.AllowRowResize = false;
            this.grdDataDistributionView.MasterTemplate.AutoGenerateColumns = false;
            this.grdDataDistributionView.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.None;
            dataColumn1.AllowResize = false;
            dataColumn1.FieldName = "Occurences";
            dataColumn1.HeaderText = "OCCURENCES";
            dataColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            dataColumn1.MaxWidth = 115;
            dataColumn1.MinWidth = 115;
            dataColumn1.Name = "Occurences";
            dataColumn1.Width = 115;
            dataColumn2.AllowResize = false;
            dataColumn2.FieldName = "Percent";
            dataColumn2.HeaderText = "%";
            dataColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            dataColumn2.MaxWidth = 115;
            dataColumn2.MinWidth = 115;
            dataColumn2.Name = "Percent";
            dataColumn2.Width = 115;
            this.grdDataDistributionView.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            dataColumn1,
            dataColumn2});
            this.grdDataDistributionView.MasterTemplate.EnableFiltering = true;
            this.grdDataDistributionView.MasterTemplate.ShowFilteringRow = false;
            this.grdDataDistributionView.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdDataDistributionView.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdDataDistributionView.Name = "grdDataDistributionView";
            this.grdDataDistributionView.ShowHeaderCellButtons = true;
            this.grdDataDistributionView.Size = new System.Drawing.Size(1000, 399);
            this.grdDataDistributionView.TabIndex = 0;
            this.grdDataDistributionView.Text = "cxGridView1";
            this.grdDataDistributionView.ThemeName = "AlmevanTheme";
            this.grdDataDistributionView.GroupSummaryEvaluate += new Telerik.WinControls.UI.GroupSummaryEvaluateEventHandler(this.grdDataDistributionView_GroupSummaryEvaluate);
            this.grdDataDistributionView.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdDataDistributionView_Actions_Needed);
            // 
            // panReportView
            // 
            this.panReportView.AccessibleName = "panReportView";
            this.panReportView.Controls.Add(this.grdReportView);
            this.panReportView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panReportView.Location = new System.Drawing.Point(0, 0);
            this.panReportView.Name = "panReportView";
            this.panReportView.Size = new System.Drawing.Size(1000, 399);
            this.panReportView.TabIndex = 2;
            // 
            // grdReportView
            // 
            this.grdReportView.AccessibleName = "grdReportView";
            this.grdReportView.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdReportView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdReportView.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdReportView.MasterTemplate.AllowAddNewRow = false;
            this.grdReportView.MasterTemplate.AllowCellContextMenu = false;
            this.grdReportView.MasterTemplate.AllowColumnChooser = false;
            this.grdReportView.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdReportView.MasterTemplate.AllowDeleteRow = false;
            this.grdReportView.MasterTemplate.AllowEditRow = false;
            this.grdReportView.MasterTemplate.AllowRowResize = false;
            this.grdReportView.MasterTemplate.AutoGenerateColumns = false;
            this.grdReportView.MasterTemplate.EnableFiltering = true;
            this.grdReportView.MasterTemplate.ShowFilteringRow = false;
            this.grdReportView.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdReportView.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdReportView.Name = "grdReportView";
            this.grdReportView.ShowHeaderCellButtons = true;
            this.grdReportView.Size = new System.Drawing.Size(1000, 399);
            this.grdReportView.TabIndex = 0;
            this.grdReportView.Text = "cxGridView2";
            this.grdReportView.ThemeName = "AlmevanTheme";
            this.grdReportView.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdReportView_Actions_Needed);
            // 
            // lnkEmptyReportFields
            // 
            this.lnkEmptyReportFields.AccessibleName = "lnkEmptyReportFields";
            this.lnkEmptyReportFields.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.lnkEmptyReportFields.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.lnkEmptyReportFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lnkEmptyReportFields.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkEmptyReportFields.ForeColor = System.Drawing.Color.DimGray;
            this.lnkEmptyReportFields.LinkArea = new System.Windows.Forms.LinkArea(35, 19);
            this.lnkEmptyReportFields.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkEmptyReportFields.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.lnkEmptyReportFields.Location = new System.Drawing.Point(0, 0);
            this.lnkEmptyReportFields.Name = "lnkEmptyReportFields";
            this.lnkEmptyReportFields.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.lnkEmptyReportFields.Size = new System.Drawing.Size(1000, 399);
            this.lnkEmptyReportFields.TabIndex = 3;
            this.lnkEmptyReportFields.TabStop = true;
            this.lnkEmptyReportFields.Text = "Add a Report Field to get started. Go the Messages tab, right-click a field, select" +
    " Add Report Field";
            this.lnkEmptyReportFields.UseCompatibleTextRendering = true;
            this.lnkEmptyReportFields.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.lnkEmptyReportFields.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkEmptyReportFields_LinkClicked);
            // 
            // ReportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lnkEmptyReportFields);
            this.Controls.Add(this.panReportView);
            this.Controls.Add(this.panDataDistributionView);
            this.Controls.Add(this.tlpActions);
            this.Name = "ReportControl";
            this.Size = new System.Drawing.Size(1000, 427);
            this.tlpActions.ResumeLayout(false);
            this.tlpActions.PerformLayout();
            this.panDataDistributionView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDataDistributionView.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataDistributionView)).EndInit();
            this.panReportView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdReportView.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReportView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpActions;
        private Almevan.Shared.UI.LinkLabel btnReportView;
        private Almevan.Shared.UI.LinkLabel btnDataDistributionView;
        private Almevan.Shared.UI.LinkLabel btnChartView;
        private Almevan.Shared.UI.LinkLabel btnShowAll;
        private Almevan.Shared.UI.LinkLabel btnShowDistinct;
        private Almevan.Shared.UI.LinkLabel btnShowTop10;
        private Almevan.Shared.UI.LinkLabel btnCopyToClipboard;
        private System.Windows.Forms.Panel panDataDistributionView;
        private System.Windows.Forms.Panel panReportView;
        private Almevan.Shared.UI.CxGridView grdDataDistributionView;
        private Almevan.Shared.UI.CxGridView grdReportView;
        private Almevan.Shared.UI.LinkLabel lnkEmptyReportFields;
    }
}
