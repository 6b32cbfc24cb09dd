namespace Almevan.Shared.UI
{
    partial class ManageDocumentVersion
    {
        private System.ComponentModel.IContainer components;
        private TabControl tabControl;
        private TabPage tabPageGeneral;
        private CxGridView grdSpecificationDefinitionVersion;
        private Button btnClose;
        private Button btnView;
        private Button btnRestore;
        private System.Windows.Forms.ContextMenuStrip ctxVersions;
        private System.Windows.Forms.ToolStripMenuItem ctxVersionsCompareWithWorkingCopy;
        private System.Windows.Forms.ToolStripMenuItem ctxVersionsCompareVersions;
        private System.Windows.Forms.FlowLayoutPanel flpBottom;
        private Button btnSaveAs;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn versionColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn contributorColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn dateColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn commentColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            CustomDeleteColumn deleteColumn = new CustomDeleteColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageDocumentVersion));
            this.tabControl = new TabControl();
            this.tabPageGeneral = new TabPage();
            this.grdSpecificationDefinitionVersion = new CxGridView();
            this.ctxVersions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxVersionsCompareWithWorkingCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxVersionsCompareVersions = new System.Windows.Forms.ToolStripMenuItem();
            this.btnView = new Button();
            this.btnRestore = new Button();
            this.btnClose = new Button();
            this.flpBottom = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSaveAs = new Button();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSpecificationDefinitionVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSpecificationDefinitionVersion.MasterTemplate)).BeginInit();
            this.ctxVersions.SuspendLayout();
            this.flpBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.AccessibleName = "tabControl";
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 20);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedTab = this.tabPageGeneral;
            this.tabControl.Size = new System.Drawing.Size(592, 331);
            this.tabControl.TabIndex = 0;
            this.tabControl.Text = "tabControl1";
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.AccessibleName = "tabPageGeneral";
            this.tabPageGeneral.BackColor = System.Drawing.Color.White;
            this.tabPageGeneral.Controls.Add(this.grdSpecificationDefinitionVersion);
            this.tabPageGeneral.Displayed = true;
            this.tabPageGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageGeneral.ImageIndex = -1;
            this.tabPageGeneral.IsHighlighted = false;
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 30);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(584, 297);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            // 
            // grdSpecificationDefinitionVersion
            // 
            this.grdSpecificationDefinitionVersion.AccessibleName = "grdSpecificationDefinitionVersion";
            this.grdSpecificationDefinitionVersion.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdSpecificationDefinitionVersion.AllowUserToDeleteRows = true;
            this.grdSpecificationDefinitionVersion.ContextMenuStrip = this.ctxVersions;
            this.grdSpecificationDefinitionVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSpecificationDefinitionVersion.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdSpecificationDefinitionVersion.MasterTemplate.AllowAddNewRow = false;
            this.grdSpecificationDefinitionVersion.MasterTemplate.AllowCellContextMenu = false;
            this.grdSpecificationDefinitionVersion.MasterTemplate.AllowColumnReorder = false;
            this.grdSpecificationDefinitionVersion.MasterTemplate.AllowRowResize = false;
            this.grdSpecificationDefinitionVersion.MasterTemplate.AutoGenerateColumns = false;
            this.grdSpecificationDefinitionVersion.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            versionColumn.AllowResize = false;
            versionColumn.FieldName = "Version";
            versionColumn.HeaderText = "VERSION";
            versionColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            versionColumn.MaxWidth = 75;
            versionColumn.MinWidth = 75;
            versionColumn.Name = "Version";
            versionColumn.ReadOnly = true;
            versionColumn.Width = 75;
            contributorColumn.FieldName = "Contributor";
            contributorColumn.HeaderText = "CONTRIBUTOR";
            contributorColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            contributorColumn.MinWidth = 115;
            contributorColumn.Name = "Contributor";
            contributorColumn.ReadOnly = true;
            contributorColumn.Width = 115;
            dateColumn.FieldName = "Date";
            dateColumn.HeaderText = "DATE";
            dateColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            dateColumn.MinWidth = 80;
            dateColumn.Name = "Date";
            dateColumn.ReadOnly = true;
            dateColumn.Width = 120;
            commentColumn.FieldName = "CommitComment";
            commentColumn.HeaderText = "COMMENT";
            commentColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            commentColumn.MinWidth = 84;
            commentColumn.Name = "CommitComment";
            commentColumn.ReadOnly = true;
            commentColumn.Width = 247;
            deleteColumn.AllowResize = false;
            deleteColumn.AllowSort = false;
            deleteColumn.HeaderText = "";
            deleteColumn.MaxWidth = 30;
            deleteColumn.MinWidth = 30;
            deleteColumn.Name = "Delete";
            deleteColumn.Width = 30;
            this.grdSpecificationDefinitionVersion.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            versionColumn,
            contributorColumn,
            dateColumn,
            commentColumn,
            deleteColumn});
            this.grdSpecificationDefinitionVersion.MasterTemplate.MultiSelect = true;
            this.grdSpecificationDefinitionVersion.MasterTemplate.ShowFilteringRow = false;
            this.grdSpecificationDefinitionVersion.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdSpecificationDefinitionVersion.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdSpecificationDefinitionVersion.Name = "grdSpecificationDefinitionVersion";
            this.grdSpecificationDefinitionVersion.ShowGroupPanel = false;
            this.grdSpecificationDefinitionVersion.ShowHeaderCellButtons = true;
            this.grdSpecificationDefinitionVersion.Size = new System.Drawing.Size(584, 297);
            this.grdSpecificationDefinitionVersion.TabIndex = 0;
            this.grdSpecificationDefinitionVersion.Text = "grdSpecificationDefinitionVersion";
            this.grdSpecificationDefinitionVersion.ThemeName = "AlmevanTheme";
            this.grdSpecificationDefinitionVersion.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdSpecificationDefinitionVersion_DeleteAll_Clicked);
            this.grdSpecificationDefinitionVersion.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdSpecificationDefinitionVersion_DeleteClick);
            this.grdSpecificationDefinitionVersion.SelectionChanged += new System.EventHandler(this.grdSpecificationDefinitionVersion_SelectionChanged);
            // 
            // ctxVersions
            // 
            this.ctxVersions.AccessibleName = "ctxVersions";
            this.ctxVersions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxVersionsCompareWithWorkingCopy,
            this.ctxVersionsCompareVersions});
            this.ctxVersions.Name = "ctxVersions";
            this.ctxVersions.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ctxVersions.Size = new System.Drawing.Size(234, 48);
            // 
            // ctxVersionsCompareWithWorkingCopy
            // 
            this.ctxVersionsCompareWithWorkingCopy.AccessibleName = "ctxVersionsCompareWithWorkingCopy";
            this.ctxVersionsCompareWithWorkingCopy.Name = "ctxVersionsCompareWithWorkingCopy";
            this.ctxVersionsCompareWithWorkingCopy.Size = new System.Drawing.Size(233, 22);
            this.ctxVersionsCompareWithWorkingCopy.Text = "Compare with working copy...";
            this.ctxVersionsCompareWithWorkingCopy.Click += new System.EventHandler(this.ctxVersionsCompareWithWorkingCopy_Click);
            // 
            // ctxVersionsCompareVersions
            // 
            this.ctxVersionsCompareVersions.AccessibleName = "ctxVersionsCompareVersions";
            this.ctxVersionsCompareVersions.Name = "ctxVersionsCompareVersions";
            this.ctxVersionsCompareVersions.Size = new System.Drawing.Size(233, 22);
            this.ctxVersionsCompareVersions.Text = "Compare versions...";
            this.ctxVersionsCompareVersions.Click += new System.EventHandler(this.ctxVersionsCompareVersions_Click);
            // 
            // btnView
            // 
            this.btnView.AccessibleName = "btnView";
            this.btnView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnView.BackColor = System.Drawing.Color.White;
            this.btnView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnView.Enabled = false;
            this.btnView.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnView.FlatAppearance.BorderSize = 0;
            this.btnView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnView.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnView.ForeColor = System.Drawing.Color.White;
            this.btnView.Location = new System.Drawing.Point(279, 8);
            this.btnView.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(74, 24);
            this.btnView.TabIndex = 0;
            this.btnView.Text = "View";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.AccessibleName = "btnRestore";
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestore.BackColor = System.Drawing.Color.White;
            this.btnRestore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRestore.Enabled = false;
            this.btnRestore.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnRestore.FlatAppearance.BorderSize = 0;
            this.btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRestore.ForeColor = System.Drawing.Color.White;
            this.btnRestore.Location = new System.Drawing.Point(356, 8);
            this.btnRestore.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(74, 24);
            this.btnRestore.TabIndex = 1;
            this.btnRestore.Text = "Restore";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "btnClose";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(510, 8);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(74, 24);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // flpBottom
            // 
            this.flpBottom.AccessibleName = "flpBottom";
            this.flpBottom.AutoSize = true;
            this.flpBottom.Controls.Add(this.btnClose);
            this.flpBottom.Controls.Add(this.btnSaveAs);
            this.flpBottom.Controls.Add(this.btnRestore);
            this.flpBottom.Controls.Add(this.btnView);
            this.flpBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpBottom.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpBottom.Location = new System.Drawing.Point(0, 351);
            this.flpBottom.Name = "flpBottom";
            this.flpBottom.Size = new System.Drawing.Size(592, 40);
            this.flpBottom.TabIndex = 2;
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.AccessibleName = "btnSaveAs";
            this.btnSaveAs.Location = new System.Drawing.Point(433, 8);
            this.btnSaveAs.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(74, 24);
            this.btnSaveAs.TabIndex = 5;
            this.btnSaveAs.Text = "Save As...";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // ManageDocumentVersion
            // 
            this.AccessibleName = "ManageDocumentVersion";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(592, 391);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.flpBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ManageDocumentVersion";
            this.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Version History";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ManageDocumentVersion_FormClosed);
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSpecificationDefinitionVersion.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSpecificationDefinitionVersion)).EndInit();
            this.ctxVersions.ResumeLayout(false);
            this.flpBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
