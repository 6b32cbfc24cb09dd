namespace Almevan.Shared.Json.UI
{
	partial class JsonComparisonOptionsControl
	{
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
			this.tabControl = new Almevan.Shared.UI.TabControl();
			this.tabPageFilters = new Almevan.Shared.UI.TabPage();
			this.panFiltersInclude = new System.Windows.Forms.Panel();
			this.pbFiltersInclude = new Almevan.Shared.UI.PictureBox(this.components);
			this.radFiltersInclude = new Almevan.Shared.UI.CxRadioButton();
			this.panFiltersExclude = new System.Windows.Forms.Panel();
			this.pbFiltersExclude = new Almevan.Shared.UI.PictureBox(this.components);
			this.radFiltersExclude = new Almevan.Shared.UI.CxRadioButton();
			this.grdFilters = new Almevan.Shared.UI.CxGridView();
			this.btnCancel = new Almevan.Shared.UI.Button();
			this.btnOK = new Almevan.Shared.UI.Button();
			this.jsonPathLink = new Almevan.Shared.UI.LinkLabel();
			this.tabControl.SuspendLayout();
			this.tabPageFilters.SuspendLayout();
			this.panFiltersInclude.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbFiltersInclude)).BeginInit();
			this.panFiltersExclude.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbFiltersExclude)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFilters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFilters.MasterTemplate)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.BackColor = System.Drawing.SystemColors.Control;
			this.tabControl.Controls.Add(this.tabPageFilters);
			this.tabControl.Location = new System.Drawing.Point(8, 0);
			this.tabControl.Margin = new System.Windows.Forms.Padding(8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.SelectedTab = this.tabPageFilters;
			this.tabControl.Size = new System.Drawing.Size(584, 258);
			this.tabControl.TabIndex = 0;
			this.tabControl.Text = "tabControl1";
			// 
			// tabPageFilters
			// 
			this.tabPageFilters.BackColor = System.Drawing.Color.White;
			this.tabPageFilters.Controls.Add(this.panFiltersInclude);
			this.tabPageFilters.Controls.Add(this.panFiltersExclude);
			this.tabPageFilters.Controls.Add(this.grdFilters);
			this.tabPageFilters.Displayed = true;
			this.tabPageFilters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPageFilters.ImageIndex = -1;
			this.tabPageFilters.IsHighlighted = false;
			this.tabPageFilters.Location = new System.Drawing.Point(4, 30);
			this.tabPageFilters.Name = "tabPageFilters";
			this.tabPageFilters.Size = new System.Drawing.Size(576, 224);
			this.tabPageFilters.TabIndex = 0;
			this.tabPageFilters.Text = "Differences Filter";
			// 
			// panFiltersInclude
			// 
			this.panFiltersInclude.AutoSize = true;
			this.panFiltersInclude.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panFiltersInclude.Controls.Add(this.pbFiltersInclude);
			this.panFiltersInclude.Controls.Add(this.radFiltersInclude);
			this.panFiltersInclude.Location = new System.Drawing.Point(16, 36);
			this.panFiltersInclude.Name = "panFiltersInclude";
			this.panFiltersInclude.Size = new System.Drawing.Size(75, 17);
			this.panFiltersInclude.TabIndex = 4;
			// 
			// pbFiltersInclude
			// 
			this.pbFiltersInclude.Location = new System.Drawing.Point(63, 2);
			this.pbFiltersInclude.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.pbFiltersInclude.Name = "pbFiltersInclude";
			this.pbFiltersInclude.Size = new System.Drawing.Size(12, 12);
			this.pbFiltersInclude.TabIndex = 6;
			this.pbFiltersInclude.TabStop = false;
			this.pbFiltersInclude.ToolTipDuration = 5000;
			this.pbFiltersInclude.ToolTipText = "Only include differences matching any of the JSON Path listed below.";
			// 
			// radFiltersInclude
			// 
			this.radFiltersInclude.AutoSize = true;
			this.radFiltersInclude.Location = new System.Drawing.Point(0, 0);
			this.radFiltersInclude.Margin = new System.Windows.Forms.Padding(0);
			this.radFiltersInclude.Name = "radFiltersInclude";
			this.radFiltersInclude.Size = new System.Drawing.Size(60, 17);
			this.radFiltersInclude.TabIndex = 2;
			this.radFiltersInclude.TabStop = true;
			this.radFiltersInclude.Text = "Include";
			this.radFiltersInclude.UseVisualStyleBackColor = true;
			// 
			// panFiltersExclude
			// 
			this.panFiltersExclude.AutoSize = true;
			this.panFiltersExclude.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panFiltersExclude.Controls.Add(this.pbFiltersExclude);
			this.panFiltersExclude.Controls.Add(this.radFiltersExclude);
			this.panFiltersExclude.Location = new System.Drawing.Point(16, 13);
			this.panFiltersExclude.Name = "panFiltersExclude";
			this.panFiltersExclude.Size = new System.Drawing.Size(78, 17);
			this.panFiltersExclude.TabIndex = 3;
			// 
			// pbFiltersExclude
			// 
			this.pbFiltersExclude.Location = new System.Drawing.Point(66, 2);
			this.pbFiltersExclude.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.pbFiltersExclude.Name = "pbFiltersExclude";
			this.pbFiltersExclude.Size = new System.Drawing.Size(12, 12);
			this.pbFiltersExclude.TabIndex = 5;
			this.pbFiltersExclude.TabStop = false;
			this.pbFiltersExclude.ToolTipDuration = 5000;
			this.pbFiltersExclude.ToolTipText = "Exclude all differences matching any of the JSON Path listed below.";
			// 
			// radFiltersExclude
			// 
			this.radFiltersExclude.AutoSize = true;
			this.radFiltersExclude.Checked = true;
			this.radFiltersExclude.Location = new System.Drawing.Point(0, 0);
			this.radFiltersExclude.Margin = new System.Windows.Forms.Padding(0);
			this.radFiltersExclude.Name = "radFiltersExclude";
			this.radFiltersExclude.Size = new System.Drawing.Size(63, 17);
			this.radFiltersExclude.TabIndex = 1;
			this.radFiltersExclude.TabStop = true;
			this.radFiltersExclude.Text = "Exclude";
			this.radFiltersExclude.UseVisualStyleBackColor = true;
			// 
			// grdFilters
			// 
			this.grdFilters.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.grdFilters.AddRowOnAddClick = true;
			this.grdFilters.AllowUserToAddRows = true;
			this.grdFilters.AllowUserToDeleteRows = true;
			this.grdFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grdFilters.DeleteRowOnDeleteClick = true;
			this.grdFilters.Location = new System.Drawing.Point(3, 62);
			// 
			// 
			// 
			this.grdFilters.MasterTemplate.AllowAddNewRow = false;
			this.grdFilters.MasterTemplate.AutoGenerateColumns = false;
			this.grdFilters.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewTextBoxColumn1.AllowSort = false;
			gridViewTextBoxColumn1.FieldName = "JsonPath";
			gridViewTextBoxColumn1.HeaderText = "JSON PATH";
			gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn1.Name = "JsonPath";
			gridViewTextBoxColumn1.Width = 534;
			customDeleteColumn1.AllowFiltering = false;
			customDeleteColumn1.AllowHide = false;
			customDeleteColumn1.AllowReorder = false;
			customDeleteColumn1.AllowResize = false;
			customDeleteColumn1.AllowSort = false;
			customDeleteColumn1.HeaderText = "";
			customDeleteColumn1.MaxWidth = 35;
			customDeleteColumn1.MinWidth = 35;
			customDeleteColumn1.Name = "Delete";
			customDeleteColumn1.Width = 35;
			this.grdFilters.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			gridViewTextBoxColumn1,
			customDeleteColumn1});
			this.grdFilters.MasterTemplate.EnableGrouping = false;
			this.grdFilters.MasterTemplate.ShowRowHeaderColumn = false;
			this.grdFilters.Name = "grdFilters";
			this.grdFilters.Size = new System.Drawing.Size(569, 159);
			this.grdFilters.TabIndex = 0;
			this.grdFilters.Text = "cxGridView1";
			this.grdFilters.ThemeName = "AlmevanTheme";
			this.grdFilters.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdFilters_DeleteAll_Clicked);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(436, 269);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(517, 269);
			this.btnOK.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// jsonPathLink
			// 
			this.jsonPathLink.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
			this.jsonPathLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.jsonPathLink.AutoSize = true;
			this.jsonPathLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
			this.jsonPathLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.jsonPathLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
			this.jsonPathLink.Location = new System.Drawing.Point(12, 274);
			this.jsonPathLink.Name = "jsonPathLink";
			this.jsonPathLink.Size = new System.Drawing.Size(141, 13);
			this.jsonPathLink.TabIndex = 5;
			this.jsonPathLink.TabStop = true;
			this.jsonPathLink.Text = "JSON Path Online Evaluator";
			this.jsonPathLink.UseMnemonic = false;
			this.jsonPathLink.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.jsonPathLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.jsonPathLink_LinkClicked);
			// 
			// JsonComparisonOptionsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.jsonPathLink);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tabControl);
			this.Name = "JsonComparisonOptionsControl";
			this.Size = new System.Drawing.Size(600, 300);
			this.tabControl.ResumeLayout(false);
			this.tabPageFilters.ResumeLayout(false);
			this.tabPageFilters.PerformLayout();
			this.panFiltersInclude.ResumeLayout(false);
			this.panFiltersInclude.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbFiltersInclude)).EndInit();
			this.panFiltersExclude.ResumeLayout(false);
			this.panFiltersExclude.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbFiltersExclude)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFilters.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFilters)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private Almevan.Shared.UI.TabControl tabControl;
		private Almevan.Shared.UI.TabPage tabPageFilters;
		private Almevan.Shared.UI.Button btnCancel;
		private Almevan.Shared.UI.Button btnOK;
		private Almevan.Shared.UI.CxGridView grdFilters;
		private Almevan.Shared.UI.CxRadioButton radFiltersInclude;
		private Almevan.Shared.UI.CxRadioButton radFiltersExclude;
		private System.Windows.Forms.Panel panFiltersInclude;
		private System.Windows.Forms.Panel panFiltersExclude;
		private Almevan.Shared.UI.PictureBox pbFiltersInclude;
		private Almevan.Shared.UI.PictureBox pbFiltersExclude;
		private Almevan.Shared.UI.LinkLabel jsonPathLink;
	}
}
