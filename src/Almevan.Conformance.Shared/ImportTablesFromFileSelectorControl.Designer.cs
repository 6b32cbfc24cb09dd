namespace Almevan.Conformance.Shared
{
  partial class ImportTablesFromFileSelectorControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        _presenter?.UnregisterView();
        components?.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportTablesFromFileSelectorControl));
      Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn9 = new Almevan.Shared.UI.CustomCheckBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn16 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn17 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn4 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      this.panImportMode = new System.Windows.Forms.Panel();
      this.panImportMode_KeepAll = new System.Windows.Forms.Panel();
      this.rdbImportMode_KeepAll = new System.Windows.Forms.RadioButton();
      this.lblImportMode_KeepAll = new System.Windows.Forms.Label();
      this.panImportMode_ReplaceAll = new System.Windows.Forms.Panel();
      this.rdbImportMode_ReplaceAll = new System.Windows.Forms.RadioButton();
      this.lblImportMode_ReplaceAll = new System.Windows.Forms.Label();
      this.panImportMode_ImportMissing = new System.Windows.Forms.Panel();
      this.rdbImportMode_ImportMissing = new System.Windows.Forms.RadioButton();
      this.lblImportMode_ImportMissing = new System.Windows.Forms.Label();
      this.btnApply = new Almevan.Shared.UI.Button();
      this.lblImportMode = new System.Windows.Forms.Label();
      this.tabControl = new Almevan.Shared.UI.TabControl();
      this.tabPageTables = new Almevan.Shared.UI.TabPage();
      this.grdTableFilters = new Almevan.Shared.UI.CxGridView();
      this.panImportMode.SuspendLayout();
      this.panImportMode_KeepAll.SuspendLayout();
      this.panImportMode_ReplaceAll.SuspendLayout();
      this.panImportMode_ImportMissing.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.tabPageTables.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grdTableFilters)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdTableFilters.MasterTemplate)).BeginInit();
      this.SuspendLayout();
      // 
      // panImportMode
      // 
      this.panImportMode.Controls.Add(this.panImportMode_KeepAll);
      this.panImportMode.Controls.Add(this.panImportMode_ReplaceAll);
      this.panImportMode.Controls.Add(this.panImportMode_ImportMissing);
      this.panImportMode.Controls.Add(this.btnApply);
      this.panImportMode.Controls.Add(this.lblImportMode);
      this.panImportMode.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panImportMode.Location = new System.Drawing.Point(0, 418);
      this.panImportMode.Name = "panImportMode";
      this.panImportMode.Size = new System.Drawing.Size(732, 187);
      this.panImportMode.TabIndex = 25;
      // 
      // panImportMode_KeepAll
      // 
      this.panImportMode_KeepAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panImportMode_KeepAll.Controls.Add(this.rdbImportMode_KeepAll);
      this.panImportMode_KeepAll.Controls.Add(this.lblImportMode_KeepAll);
      this.panImportMode_KeepAll.Location = new System.Drawing.Point(18, 108);
      this.panImportMode_KeepAll.Name = "panImportMode_KeepAll";
      this.panImportMode_KeepAll.Size = new System.Drawing.Size(706, 40);
      this.panImportMode_KeepAll.TabIndex = 29;
      this.panImportMode_KeepAll.Visible = false;
      // 
      // rdbImportMode_KeepAll
      // 
      this.rdbImportMode_KeepAll.AccessibleName = "rdbImportMode_KeepAll";
      this.rdbImportMode_KeepAll.AutoSize = true;
      this.rdbImportMode_KeepAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.rdbImportMode_KeepAll.Location = new System.Drawing.Point(3, 3);
      this.rdbImportMode_KeepAll.Name = "rdbImportMode_KeepAll";
      this.rdbImportMode_KeepAll.Size = new System.Drawing.Size(102, 17);
      this.rdbImportMode_KeepAll.TabIndex = 26;
      this.rdbImportMode_KeepAll.TabStop = true;
      this.rdbImportMode_KeepAll.Text = "Blend definitions";
      this.rdbImportMode_KeepAll.UseVisualStyleBackColor = true;
      // 
      // lblImportMode_KeepAll
      // 
      this.lblImportMode_KeepAll.AccessibleName = "lblImportMode_KeepAll";
      this.lblImportMode_KeepAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblImportMode_KeepAll.AutoEllipsis = true;
      this.lblImportMode_KeepAll.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
      this.lblImportMode_KeepAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
      this.lblImportMode_KeepAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblImportMode_KeepAll.Location = new System.Drawing.Point(19, 20);
      this.lblImportMode_KeepAll.Name = "lblImportMode_KeepAll";
      this.lblImportMode_KeepAll.Size = new System.Drawing.Size(687, 16);
      this.lblImportMode_KeepAll.TabIndex = 30;
      this.lblImportMode_KeepAll.Text = "This will import missing tables and keep both copies of duplicate tables.";
      // 
      // panImportMode_ReplaceAll
      // 
      this.panImportMode_ReplaceAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panImportMode_ReplaceAll.Controls.Add(this.rdbImportMode_ReplaceAll);
      this.panImportMode_ReplaceAll.Controls.Add(this.lblImportMode_ReplaceAll);
      this.panImportMode_ReplaceAll.Location = new System.Drawing.Point(18, 64);
      this.panImportMode_ReplaceAll.Name = "panImportMode_ReplaceAll";
      this.panImportMode_ReplaceAll.Size = new System.Drawing.Size(706, 44);
      this.panImportMode_ReplaceAll.TabIndex = 32;
      // 
      // rdbImportMode_ReplaceAll
      // 
      this.rdbImportMode_ReplaceAll.AccessibleName = "rdbImportMode_ReplaceAll";
      this.rdbImportMode_ReplaceAll.AutoSize = true;
      this.rdbImportMode_ReplaceAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.rdbImportMode_ReplaceAll.Location = new System.Drawing.Point(3, 3);
      this.rdbImportMode_ReplaceAll.Name = "rdbImportMode_ReplaceAll";
      this.rdbImportMode_ReplaceAll.Size = new System.Drawing.Size(128, 17);
      this.rdbImportMode_ReplaceAll.TabIndex = 24;
      this.rdbImportMode_ReplaceAll.TabStop = true;
      this.rdbImportMode_ReplaceAll.Text = "Replace all definitions";
      this.rdbImportMode_ReplaceAll.UseVisualStyleBackColor = true;
      // 
      // lblImportMode_ReplaceAll
      // 
      this.lblImportMode_ReplaceAll.AccessibleName = "lblImportMode_ReplaceAll";
      this.lblImportMode_ReplaceAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblImportMode_ReplaceAll.AutoEllipsis = true;
      this.lblImportMode_ReplaceAll.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
      this.lblImportMode_ReplaceAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
      this.lblImportMode_ReplaceAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblImportMode_ReplaceAll.Location = new System.Drawing.Point(19, 23);
      this.lblImportMode_ReplaceAll.Name = "lblImportMode_ReplaceAll";
      this.lblImportMode_ReplaceAll.Size = new System.Drawing.Size(687, 18);
      this.lblImportMode_ReplaceAll.TabIndex = 29;
      this.lblImportMode_ReplaceAll.Text = "This will replace all tables in the destination profile.\r\n";
      // 
      // panImportMode_ImportMissing
      // 
      this.panImportMode_ImportMissing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panImportMode_ImportMissing.Controls.Add(this.rdbImportMode_ImportMissing);
      this.panImportMode_ImportMissing.Controls.Add(this.lblImportMode_ImportMissing);
      this.panImportMode_ImportMissing.Location = new System.Drawing.Point(18, 24);
      this.panImportMode_ImportMissing.Name = "panImportMode_ImportMissing";
      this.panImportMode_ImportMissing.Size = new System.Drawing.Size(706, 40);
      this.panImportMode_ImportMissing.TabIndex = 31;
      // 
      // rdbImportMode_ImportMissing
      // 
      this.rdbImportMode_ImportMissing.AccessibleName = "rdbImportMode_ImportMissing";
      this.rdbImportMode_ImportMissing.AutoSize = true;
      this.rdbImportMode_ImportMissing.Checked = true;
      this.rdbImportMode_ImportMissing.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.rdbImportMode_ImportMissing.Location = new System.Drawing.Point(3, 3);
      this.rdbImportMode_ImportMissing.Name = "rdbImportMode_ImportMissing";
      this.rdbImportMode_ImportMissing.Size = new System.Drawing.Size(163, 17);
      this.rdbImportMode_ImportMissing.TabIndex = 27;
      this.rdbImportMode_ImportMissing.TabStop = true;
      this.rdbImportMode_ImportMissing.Text = "Import only missing definitions";
      this.rdbImportMode_ImportMissing.UseVisualStyleBackColor = true;
      // 
      // lblImportMode_ImportMissing
      // 
      this.lblImportMode_ImportMissing.AccessibleName = "lblImportMode_ImportMissing";
      this.lblImportMode_ImportMissing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblImportMode_ImportMissing.AutoEllipsis = true;
      this.lblImportMode_ImportMissing.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
      this.lblImportMode_ImportMissing.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
      this.lblImportMode_ImportMissing.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblImportMode_ImportMissing.Location = new System.Drawing.Point(19, 20);
      this.lblImportMode_ImportMissing.Name = "lblImportMode_ImportMissing";
      this.lblImportMode_ImportMissing.Size = new System.Drawing.Size(687, 17);
      this.lblImportMode_ImportMissing.TabIndex = 28;
      this.lblImportMode_ImportMissing.Text = "This will only import missing tables from the destination profile.\r\n";
      // 
      // btnApply
      // 
      this.btnApply.AccessibleName = "btnApply";
      this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnApply.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
      this.btnApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnApply.BackgroundImage")));
      this.btnApply.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnApply.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Secondary;
      this.btnApply.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.btnApply.FlatAppearance.BorderSize = 0;
      this.btnApply.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
      this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnApply.Font = new System.Drawing.Font("Arial", 8.25F);
      this.btnApply.ForeColor = System.Drawing.Color.White;
      this.btnApply.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnApply.Location = new System.Drawing.Point(650, 152);
      this.btnApply.Margin = new System.Windows.Forms.Padding(0, 8, 8, 8);
      this.btnApply.Name = "btnApply";
      this.btnApply.Size = new System.Drawing.Size(74, 24);
      this.btnApply.TabIndex = 23;
      this.btnApply.Text = "Apply";
      this.btnApply.UseVisualStyleBackColor = true;
      this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
      // 
      // lblImportMode
      // 
      this.lblImportMode.AccessibleName = "lblImportMode";
      this.lblImportMode.AutoSize = true;
      this.lblImportMode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
      this.lblImportMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblImportMode.Location = new System.Drawing.Point(3, 6);
      this.lblImportMode.Name = "lblImportMode";
      this.lblImportMode.Size = new System.Drawing.Size(82, 15);
      this.lblImportMode.TabIndex = 25;
      this.lblImportMode.Text = "Import mode:";
      // 
      // tabControl
      // 
      this.tabControl.Controls.Add(this.tabPageTables);
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Margin = new System.Windows.Forms.Padding(0);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.SelectedTab = this.tabPageTables;
      this.tabControl.Size = new System.Drawing.Size(732, 418);
      this.tabControl.TabIndex = 26;
      this.tabControl.Text = "tabControl1";
      // 
      // tabPageTables
      // 
      this.tabPageTables.BackColor = System.Drawing.Color.White;
      this.tabPageTables.Controls.Add(this.grdTableFilters);
      this.tabPageTables.Displayed = true;
      this.tabPageTables.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabPageTables.ImageIndex = -1;
      this.tabPageTables.IsHighlighted = false;
      this.tabPageTables.Location = new System.Drawing.Point(4, 30);
      this.tabPageTables.Name = "tabPageTables";
      this.tabPageTables.Size = new System.Drawing.Size(724, 383);
      this.tabPageTables.TabIndex = 0;
      this.tabPageTables.Text = "Tables";
      // 
      // grdTableFilters
      // 
      this.grdTableFilters.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
      this.grdTableFilters.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grdTableFilters.EnableGestures = false;
      this.grdTableFilters.EnableHotTracking = false;
      this.grdTableFilters.Location = new System.Drawing.Point(0, 0);
      this.grdTableFilters.MasterTemplate.AllowAddNewRow = false;
      this.grdTableFilters.MasterTemplate.AllowCellContextMenu = false;
      this.grdTableFilters.MasterTemplate.AllowColumnChooser = false;
      this.grdTableFilters.MasterTemplate.AllowColumnHeaderContextMenu = false;
      this.grdTableFilters.MasterTemplate.AllowColumnReorder = false;
      this.grdTableFilters.MasterTemplate.AllowDeleteRow = false;
      this.grdTableFilters.MasterTemplate.AllowDragToGroup = false;
      this.grdTableFilters.MasterTemplate.AllowRowResize = false;
      this.grdTableFilters.MasterTemplate.AutoGenerateColumns = false;
      this.grdTableFilters.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
      customCheckBoxColumn9.AllowGroup = false;
      customCheckBoxColumn9.AllowHide = false;
      customCheckBoxColumn9.AllowReorder = false;
      customCheckBoxColumn9.AllowResize = false;
      customCheckBoxColumn9.AllowSort = false;
      customCheckBoxColumn9.FieldName = "Selected";
      customCheckBoxColumn9.HeaderText = "";
      customCheckBoxColumn9.Name = "Selected";
      gridViewTextBoxColumn16.AllowGroup = false;
      gridViewTextBoxColumn16.AllowReorder = false;
      gridViewTextBoxColumn16.FieldName = "Id";
      gridViewTextBoxColumn16.HeaderText = "ID";
      gridViewTextBoxColumn16.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
      gridViewTextBoxColumn16.Name = "Id";
      gridViewTextBoxColumn16.Width = 169;
      gridViewTextBoxColumn17.FieldName = "Name";
      gridViewTextBoxColumn17.HeaderText = "NAME";
      gridViewTextBoxColumn17.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
      gridViewTextBoxColumn17.Name = "Name";
      gridViewTextBoxColumn17.Width = 337;
      gridViewComboBoxColumn4.FieldName = "Type";
      gridViewComboBoxColumn4.HeaderText = "TABLE TYPE";
      gridViewComboBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
      gridViewComboBoxColumn4.Name = "Type";
      gridViewComboBoxColumn4.Width = 170;
      this.grdTableFilters.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            customCheckBoxColumn9,
            gridViewTextBoxColumn16,
            gridViewTextBoxColumn17,
            gridViewComboBoxColumn4});
      this.grdTableFilters.MasterTemplate.EnableGrouping = false;
      this.grdTableFilters.MasterTemplate.ShowFilteringRow = false;
      this.grdTableFilters.MasterTemplate.ShowRowHeaderColumn = false;
      this.grdTableFilters.Name = "grdTableFilters";
      this.grdTableFilters.ShowGroupPanel = false;
      this.grdTableFilters.ShowNoDataText = false;
      this.grdTableFilters.ShowRowErrors = false;
      this.grdTableFilters.Size = new System.Drawing.Size(724, 383);
      this.grdTableFilters.TabIndex = 0;
      this.grdTableFilters.ThemeName = "AlmevanTheme";
      // 
      // ImportTablesFromFileSelectorControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.tabControl);
      this.Controls.Add(this.panImportMode);
      this.Name = "ImportTablesFromFileSelectorControl";
      this.Size = new System.Drawing.Size(732, 605);
      this.panImportMode.ResumeLayout(false);
      this.panImportMode.PerformLayout();
      this.panImportMode_KeepAll.ResumeLayout(false);
      this.panImportMode_KeepAll.PerformLayout();
      this.panImportMode_ReplaceAll.ResumeLayout(false);
      this.panImportMode_ReplaceAll.PerformLayout();
      this.panImportMode_ImportMissing.ResumeLayout(false);
      this.panImportMode_ImportMissing.PerformLayout();
      this.tabControl.ResumeLayout(false);
      this.tabPageTables.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.grdTableFilters.MasterTemplate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdTableFilters)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel panImportMode;
    private Almevan.Shared.UI.Button btnApply;
    private System.Windows.Forms.Label lblImportMode_KeepAll;
    private System.Windows.Forms.Label lblImportMode_ReplaceAll;
    private System.Windows.Forms.Label lblImportMode_ImportMissing;
    private System.Windows.Forms.RadioButton rdbImportMode_ImportMissing;
    private System.Windows.Forms.RadioButton rdbImportMode_KeepAll;
    private System.Windows.Forms.Label lblImportMode;
    private System.Windows.Forms.RadioButton rdbImportMode_ReplaceAll;
    private Almevan.Shared.UI.TabControl tabControl;
    private Almevan.Shared.UI.TabPage tabPageTables;
    private Almevan.Shared.UI.CxGridView grdTableFilters;
    private System.Windows.Forms.Panel panImportMode_KeepAll;
    private System.Windows.Forms.Panel panImportMode_ReplaceAll;
    private System.Windows.Forms.Panel panImportMode_ImportMissing;
  }
}
