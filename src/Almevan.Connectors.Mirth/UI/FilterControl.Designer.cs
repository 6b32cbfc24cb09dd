namespace Almevan.Connectors.Mirth.UI
{
    partial class FilterControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            this.grdFilters = new Almevan.Shared.UI.CxGridView();
            this.panRule = new System.Windows.Forms.GroupBox();
            this.sptMain = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.grdFilters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFilters.MasterTemplate)).BeginInit();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdFilters
            // 
            this.grdFilters.AccessibleName = "grdFilters";
            this.grdFilters.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdFilters.AllowUserToAddRows = true;
            this.grdFilters.AllowUserToDeleteRows = true;
            this.grdFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdFilters.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdFilters.MasterTemplate.AllowAddNewRow = false;
            this.grdFilters.MasterTemplate.AllowCellContextMenu = false;
            this.grdFilters.MasterTemplate.AllowColumnChooser = false;
            this.grdFilters.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdFilters.MasterTemplate.AllowColumnReorder = false;
            this.grdFilters.MasterTemplate.AllowDeleteRow = false;
            this.grdFilters.MasterTemplate.AllowDragToGroup = false;
            this.grdFilters.MasterTemplate.AllowRowResize = false;
            this.grdFilters.MasterTemplate.AutoGenerateColumns = false;
            this.grdFilters.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn1.AllowResize = false;
            gridViewComboBoxColumn1.FieldName = "OperatorType";
            gridViewComboBoxColumn1.HeaderText = "OPERATOR";
            gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MaxWidth = 90;
            gridViewComboBoxColumn1.MinWidth = 90;
            gridViewComboBoxColumn1.Name = "OperatorType";
            gridViewComboBoxColumn1.Width = 90;
            gridViewTextBoxColumn1.FieldName = "Name";
            gridViewTextBoxColumn1.HeaderText = "NAME";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.Name = "Name";
            gridViewTextBoxColumn1.Width = 178;
            gridViewComboBoxColumn2.AllowResize = false;
            gridViewComboBoxColumn2.FieldName = "RuleType";
            gridViewComboBoxColumn2.HeaderText = "TYPE";
            gridViewComboBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn2.MaxWidth = 90;
            gridViewComboBoxColumn2.MinWidth = 90;
            gridViewComboBoxColumn2.Name = "RuleType";
            gridViewComboBoxColumn2.Width = 90;
            customDeleteColumn1.AllowResize = false;
            customDeleteColumn1.AllowSort = false;
            customDeleteColumn1.HeaderText = "";
            customDeleteColumn1.MaxWidth = 37;
            customDeleteColumn1.MinWidth = 37;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 37;
            this.grdFilters.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewComboBoxColumn1,
            gridViewTextBoxColumn1,
            gridViewComboBoxColumn2,
            customDeleteColumn1});
            this.grdFilters.MasterTemplate.EnableGrouping = false;
            this.grdFilters.MasterTemplate.EnableSorting = false;
            this.grdFilters.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdFilters.Name = "grdFilters";
            this.grdFilters.ShowGroupPanel = false;
            this.grdFilters.Size = new System.Drawing.Size(394, 100);
            this.grdFilters.TabIndex = 0;
            this.grdFilters.ThemeName = "AlmevanTheme";
            this.grdFilters.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdFilters_RowSelectionChanged);
            // 
            // panRule
            // 
            this.panRule.AccessibleName = "panRule";
            this.panRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panRule.Location = new System.Drawing.Point(0, 0);
            this.panRule.Name = "panRule";
            this.panRule.Size = new System.Drawing.Size(394, 290);
            this.panRule.TabIndex = 1;
            this.panRule.TabStop = false;
            // 
            // sptMain
            // 
            this.sptMain.AccessibleName = "sptMain";
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.Location = new System.Drawing.Point(3, 3);
            this.sptMain.Name = "sptMain";
            this.sptMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptMain.Panel1
            // 
            this.sptMain.Panel1.Controls.Add(this.grdFilters);
            // 
            // sptMain.Panel2
            // 
            this.sptMain.Panel2.Controls.Add(this.panRule);
            this.sptMain.Size = new System.Drawing.Size(394, 394);
            this.sptMain.SplitterDistance = 100;
            this.sptMain.TabIndex = 2;
            // 
            // FilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sptMain);
            this.Name = "FilterControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(400, 400);
            this.Load += new System.EventHandler(this.FilterControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdFilters.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFilters)).EndInit();
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private Almevan.Shared.UI.CxGridView grdFilters;
        private System.Windows.Forms.GroupBox panRule;
        private System.Windows.Forms.SplitContainer sptMain;
    }
}
