namespace Almevan.Shared.Json.UI
{
    partial class JsonComparisonControl
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.sptResources = new System.Windows.Forms.SplitContainer();
            this.tabControlBaseJson = new Almevan.Shared.UI.TabControl();
            this.tabPageBaseJson = new Almevan.Shared.UI.TabPage();
            this.baseJsonEditor = new JsonEditorControl();
            this.btnOptions = new Almevan.Shared.UI.PictureBox(this.components);
            this.tabControlCompareToJson = new Almevan.Shared.UI.TabControl();
            this.tabPageCompareToJson = new Almevan.Shared.UI.TabPage();
            this.compareToJsonEditor = new JsonEditorControl();
            this.btnRefresh = new Almevan.Shared.UI.PictureBox(this.components);
            this.tabControlDifferences = new Almevan.Shared.UI.TabControl();
            this.tabPageDifferences = new Almevan.Shared.UI.TabPage();
            this.grdDifferences = new Almevan.Shared.UI.CxGridView();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.sptResources.Panel1.SuspendLayout();
            this.sptResources.Panel2.SuspendLayout();
            this.sptResources.SuspendLayout();
            this.tabControlBaseJson.SuspendLayout();
            this.tabPageBaseJson.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnOptions)).BeginInit();
            this.tabControlCompareToJson.SuspendLayout();
            this.tabPageCompareToJson.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).BeginInit();
            this.tabControlDifferences.SuspendLayout();
            this.tabPageDifferences.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDifferences)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDifferences.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // sptMain
            // 
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.Location = new System.Drawing.Point(0, 0);
            this.sptMain.Name = "sptMain";
            this.sptMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.sptMain.Panel1.Controls.Add(this.sptResources);
            this.sptMain.Panel2.Controls.Add(this.btnRefresh);
            this.sptMain.Panel2.Controls.Add(this.tabControlDifferences);
            this.sptMain.Size = new System.Drawing.Size(600, 400);
            this.sptMain.SplitterDistance = 250;
            this.sptMain.TabIndex = 0;
            // 
            // sptResources
            // 
            this.sptResources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptResources.Location = new System.Drawing.Point(0, 0);
            this.sptResources.Name = "sptResources";
            this.sptResources.Panel1.Controls.Add(this.tabControlBaseJson);
            this.sptResources.Panel2.Controls.Add(this.btnOptions);
            this.sptResources.Panel2.Controls.Add(this.tabControlCompareToJson);
            this.sptResources.Size = new System.Drawing.Size(600, 250);
            this.sptResources.SplitterDistance = 297;
            this.sptResources.TabIndex = 0;
            // 
            // tabControlBaseJson
            // 
            this.tabControlBaseJson.BackColor = System.Drawing.SystemColors.Control;
            this.tabControlBaseJson.Controls.Add(this.tabPageBaseJson);
            this.tabControlBaseJson.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlBaseJson.Location = new System.Drawing.Point(0, 0);
            this.tabControlBaseJson.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlBaseJson.Name = "tabControlBaseJson";
            this.tabControlBaseJson.SelectedIndex = 0;
            this.tabControlBaseJson.SelectedTab = this.tabPageBaseJson;
            this.tabControlBaseJson.Size = new System.Drawing.Size(297, 250);
            this.tabControlBaseJson.TabIndex = 0;
            // 
            // tabPageBaseJson
            // 
            this.tabPageBaseJson.BackColor = System.Drawing.Color.White;
            this.tabPageBaseJson.Controls.Add(this.baseJsonEditor);
            this.tabPageBaseJson.Displayed = true;
            this.tabPageBaseJson.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageBaseJson.ImageIndex = -1;
            this.tabPageBaseJson.IsHighlighted = false;
            this.tabPageBaseJson.Location = new System.Drawing.Point(4, 30);
            this.tabPageBaseJson.Name = "tabPageBaseJson";
            this.tabPageBaseJson.Size = new System.Drawing.Size(289, 216);
            this.tabPageBaseJson.TabIndex = 0;
            this.tabPageBaseJson.Text = "Expected";
            // 
            // baseJsonEditor
            // 
            this.baseJsonEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baseJsonEditor.Location = new System.Drawing.Point(0, 0);
            this.baseJsonEditor.Name = "baseJsonEditor";
            this.baseJsonEditor.ReadOnly = false;
            this.baseJsonEditor.Size = new System.Drawing.Size(289, 216);
            this.baseJsonEditor.TabIndex = 0;
            this.baseJsonEditor.Actions_Needed += new System.EventHandler<Almevan.Shared.Json.UI.Presentation.JsonActionsNeededEventArgs>(this.baseJsonEditor_Actions_Needed);
            this.baseJsonEditor.JsonChanged += new System.EventHandler(this.baseJsonEditor_JsonChanged);
            // 
            // btnOptions
            // 
            this.btnOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOptions.Location = new System.Drawing.Point(272, 4);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(20, 20);
            this.btnOptions.TabIndex = 1;
            this.btnOptions.TabStop = false;
            this.btnOptions.ToolTipDuration = 1500;
            this.btnOptions.ToolTipText = "";
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // tabControlCompareToJson
            // 
            this.tabControlCompareToJson.BackColor = System.Drawing.SystemColors.Control;
            this.tabControlCompareToJson.Controls.Add(this.tabPageCompareToJson);
            this.tabControlCompareToJson.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlCompareToJson.Location = new System.Drawing.Point(0, 0);
            this.tabControlCompareToJson.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlCompareToJson.Name = "tabControlCompareToJson";
            this.tabControlCompareToJson.SelectedIndex = 0;
            this.tabControlCompareToJson.SelectedTab = this.tabPageCompareToJson;
            this.tabControlCompareToJson.Size = new System.Drawing.Size(299, 250);
            this.tabControlCompareToJson.TabIndex = 0;
            // 
            // tabPageCompareToJson
            // 
            this.tabPageCompareToJson.BackColor = System.Drawing.Color.White;
            this.tabPageCompareToJson.Controls.Add(this.compareToJsonEditor);
            this.tabPageCompareToJson.Displayed = true;
            this.tabPageCompareToJson.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageCompareToJson.ImageIndex = -1;
            this.tabPageCompareToJson.IsHighlighted = false;
            this.tabPageCompareToJson.Location = new System.Drawing.Point(4, 30);
            this.tabPageCompareToJson.Name = "tabPageCompareToJson";
            this.tabPageCompareToJson.Size = new System.Drawing.Size(291, 216);
            this.tabPageCompareToJson.TabIndex = 0;
            this.tabPageCompareToJson.Text = "Result";
            // 
            // compareToJsonEditor
            // 
            this.compareToJsonEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compareToJsonEditor.Location = new System.Drawing.Point(0, 0);
            this.compareToJsonEditor.Name = "compareToJsonEditor";
            this.compareToJsonEditor.ReadOnly = false;
            this.compareToJsonEditor.Size = new System.Drawing.Size(291, 216);
            this.compareToJsonEditor.TabIndex = 0;
            this.compareToJsonEditor.Actions_Needed += new System.EventHandler<Almevan.Shared.Json.UI.Presentation.JsonActionsNeededEventArgs>(this.compareToJsonEditor_Actions_Needed);
            this.compareToJsonEditor.JsonChanged += new System.EventHandler(this.compareToJsonEditor_JsonChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefresh.Location = new System.Drawing.Point(577, 7);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(16, 16);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.TabStop = false;
            this.btnRefresh.ToolTipDuration = 1500;
            this.btnRefresh.ToolTipText = "";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // tabControlDifferences
            // 
            this.tabControlDifferences.BackColor = System.Drawing.SystemColors.Control;
            this.tabControlDifferences.Controls.Add(this.tabPageDifferences);
            this.tabControlDifferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDifferences.Location = new System.Drawing.Point(0, 0);
            this.tabControlDifferences.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlDifferences.Name = "tabControlDifferences";
            this.tabControlDifferences.SelectedIndex = 0;
            this.tabControlDifferences.SelectedTab = this.tabPageDifferences;
            this.tabControlDifferences.Size = new System.Drawing.Size(600, 146);
            this.tabControlDifferences.TabIndex = 0;
            this.tabControlDifferences.Text = "tabControl1";
            // 
            // tabPageDifferences
            // 
            this.tabPageDifferences.BackColor = System.Drawing.Color.White;
            this.tabPageDifferences.Controls.Add(this.grdDifferences);
            this.tabPageDifferences.Displayed = true;
            this.tabPageDifferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDifferences.ImageIndex = -1;
            this.tabPageDifferences.IsHighlighted = false;
            this.tabPageDifferences.Location = new System.Drawing.Point(4, 30);
            this.tabPageDifferences.Name = "tabPageDifferences";
            this.tabPageDifferences.Size = new System.Drawing.Size(592, 112);
            this.tabPageDifferences.TabIndex = 0;
            this.tabPageDifferences.Text = "Differences";
            // 
            // grdDifferences
            // 
            this.grdDifferences.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdDifferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDifferences.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdDifferences.MasterTemplate.AllowAddNewRow = false;
            this.grdDifferences.MasterTemplate.AllowCellContextMenu = false;
            this.grdDifferences.MasterTemplate.AllowColumnChooser = false;
            this.grdDifferences.MasterTemplate.AllowColumnReorder = false;
            this.grdDifferences.MasterTemplate.AllowDeleteRow = false;
            this.grdDifferences.MasterTemplate.AllowEditRow = false;
            this.grdDifferences.MasterTemplate.AllowRowResize = false;
            this.grdDifferences.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.FieldName = "Type";
            gridViewTextBoxColumn1.HeaderText = "TYPE";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.Name = "Type";
            gridViewTextBoxColumn1.Width = 155;
            gridViewTextBoxColumn2.FieldName = "Difference";
            gridViewTextBoxColumn2.HeaderText = "DIFFERENCE";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.Name = "Difference";
            gridViewTextBoxColumn2.Width = 437;
            this.grdDifferences.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2});
            this.grdDifferences.MasterTemplate.EnableFiltering = true;
            this.grdDifferences.MasterTemplate.ShowFilteringRow = false;
            this.grdDifferences.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdDifferences.Name = "grdDifferences";
            this.grdDifferences.Size = new System.Drawing.Size(592, 112);
            this.grdDifferences.TabIndex = 0;
            this.grdDifferences.Text = "cxGridView1";
            this.grdDifferences.ThemeName = "AlmevanTheme";
            this.grdDifferences.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdDifferences_RowSelectionChanged);
            // 
            // JsonComparisonControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sptMain);
            this.Name = "JsonComparisonControl";
            this.Size = new System.Drawing.Size(600, 400);
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.ResumeLayout(false);
            this.sptResources.Panel1.ResumeLayout(false);
            this.sptResources.Panel2.ResumeLayout(false);
            this.sptResources.ResumeLayout(false);
            this.tabControlBaseJson.ResumeLayout(false);
            this.tabPageBaseJson.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnOptions)).EndInit();
            this.tabControlCompareToJson.ResumeLayout(false);
            this.tabPageCompareToJson.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).EndInit();
            this.tabControlDifferences.ResumeLayout(false);
            this.tabPageDifferences.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDifferences.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDifferences)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer sptMain;
        private System.Windows.Forms.SplitContainer sptResources;
        private Almevan.Shared.UI.TabControl tabControlDifferences;
        private Almevan.Shared.UI.TabPage tabPageDifferences;
        private Almevan.Shared.UI.TabControl tabControlBaseJson;
        private Almevan.Shared.UI.TabPage tabPageBaseJson;
        private Almevan.Shared.UI.TabControl tabControlCompareToJson;
        private Almevan.Shared.UI.TabPage tabPageCompareToJson;
        private Almevan.Shared.UI.CxGridView grdDifferences;
        private Almevan.Shared.UI.PictureBox btnRefresh;
        private JsonEditorControl baseJsonEditor;
        private JsonEditorControl compareToJsonEditor;
        private Almevan.Shared.UI.PictureBox btnOptions;
    }
}
