namespace Almevan.Shared.Xml.UI
{
	partial class DeIdentificationSettingsControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Almevan.Shared.UI.CustomCheckBoxColumn cxCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
			Almevan.Shared.UI.CustomDeleteColumn cxDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
			Almevan.Shared.UI.CustomCheckBoxColumn cxCheckBoxColumn2 = new Almevan.Shared.UI.CustomCheckBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Almevan.Shared.UI.CustomDeleteColumn cxDeleteColumn2 = new Almevan.Shared.UI.CustomDeleteColumn();
			this.sptMain = new System.Windows.Forms.SplitContainer();
			this.tabControlSettings = new Almevan.Shared.UI.TabControl();
			this.tabPageFields = new Almevan.Shared.UI.TabPage();
			this.grdFields = new Almevan.Shared.UI.CxGridView();
			this.tabPageDataTypes = new Almevan.Shared.UI.TabPage();
			this.lblSetReferenceProfile = new Almevan.Shared.UI.LinkLabel();
			this.grdDataTypes = new Almevan.Shared.UI.CxGridView();
			this.panGeneratorSettings = new System.Windows.Forms.Panel();
			this.sptMain.Panel1.SuspendLayout();
			this.sptMain.Panel2.SuspendLayout();
			this.sptMain.SuspendLayout();
			this.tabControlSettings.SuspendLayout();
			this.tabPageFields.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdFields)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFields.MasterTemplate)).BeginInit();
			this.tabPageDataTypes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDataTypes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDataTypes.MasterTemplate)).BeginInit();
			this.SuspendLayout();
			// 
			// sptMain
			// 
			this.sptMain.AccessibleName = "sptMain";
			this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sptMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.sptMain.Location = new System.Drawing.Point(0, 0);
			this.sptMain.Name = "sptMain";
			this.sptMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// sptMain.Panel1
			// 
			this.sptMain.Panel1.Controls.Add(this.tabControlSettings);
			// 
			// sptMain.Panel2
			// 
			this.sptMain.Panel2.Controls.Add(this.panGeneratorSettings);
			this.sptMain.Size = new System.Drawing.Size(426, 641);
			this.sptMain.SplitterDistance = 200;
			this.sptMain.TabIndex = 0;
			// 
			// tabControlSettings
			// 
			this.tabControlSettings.AccessibleName = "tabControlSettings";
			this.tabControlSettings.Controls.Add(this.tabPageFields);
			this.tabControlSettings.Controls.Add(this.tabPageDataTypes);
			this.tabControlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlSettings.Location = new System.Drawing.Point(0, 0);
			this.tabControlSettings.Margin = new System.Windows.Forms.Padding(0);
			this.tabControlSettings.Name = "tabControlSettings";
			this.tabControlSettings.SelectedIndex = 0;
			this.tabControlSettings.SelectedTab = this.tabPageFields;
			this.tabControlSettings.Size = new System.Drawing.Size(426, 200);
			this.tabControlSettings.TabIndex = 0;
			this.tabControlSettings.SelectedIndexChanged += new System.EventHandler(this.tabControlSettings_SelectedIndexChanged);
			// 
			// tabPageFields
			// 
			this.tabPageFields.AccessibleName = "tabPageFields";
			this.tabPageFields.BackColor = System.Drawing.Color.White;
			this.tabPageFields.Controls.Add(this.grdFields);
			this.tabPageFields.Displayed = true;
			this.tabPageFields.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPageFields.ImageIndex = -1;
			this.tabPageFields.IsHighlighted = false;
			this.tabPageFields.Location = new System.Drawing.Point(4, 30);
			this.tabPageFields.Name = "tabPageFields";
			this.tabPageFields.Size = new System.Drawing.Size(418, 166);
			this.tabPageFields.TabIndex = 0;
			this.tabPageFields.Text = "Fields";
			// 
			// grdFields
			// 
			this.grdFields.AccessibleName = "grdFields";
			this.grdFields.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.grdFields.AllowBoundModeRowReorder = true;
			this.grdFields.AllowDrop = true;
			this.grdFields.AllowUserToAddRows = true;
			this.grdFields.AllowUserToDeleteRows = true;
			this.grdFields.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdFields.Location = new System.Drawing.Point(0, 0);
			// 
			// 
			// 
			this.grdFields.MasterTemplate.AllowAddNewRow = false;
			this.grdFields.MasterTemplate.AllowCellContextMenu = false;
			this.grdFields.MasterTemplate.AllowColumnChooser = false;
			this.grdFields.MasterTemplate.AllowColumnHeaderContextMenu = false;
			this.grdFields.MasterTemplate.AllowColumnReorder = false;
			this.grdFields.MasterTemplate.AllowDeleteRow = false;
			this.grdFields.MasterTemplate.AllowRowResize = false;
			this.grdFields.MasterTemplate.AutoGenerateColumns = false;
			this.grdFields.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			cxCheckBoxColumn1.AllowFiltering = false;
			cxCheckBoxColumn1.AllowResize = false;
			cxCheckBoxColumn1.AllowSort = false;
			cxCheckBoxColumn1.FieldName = "Enabled";
			cxCheckBoxColumn1.HeaderText = "";
			cxCheckBoxColumn1.MinWidth = 37;
			cxCheckBoxColumn1.Name = "Enabled";
			cxCheckBoxColumn1.Width = 37;
			gridViewTextBoxColumn1.FieldName = "Name";
			gridViewTextBoxColumn1.HeaderText = "NAME";
			gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn1.Name = "Name";
			gridViewTextBoxColumn1.Width = 100;
			gridViewTextBoxColumn2.FieldName = "XPath";
			gridViewTextBoxColumn2.HeaderText = "X-PATH";
			gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn2.Name = "XPath";
			gridViewTextBoxColumn2.Width = 316;
			gridViewCheckBoxColumn1.AllowResize = false;
			gridViewCheckBoxColumn1.FieldName = "IsId";
			gridViewCheckBoxColumn1.HeaderText = "ID";
			gridViewCheckBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewCheckBoxColumn1.MaxWidth = 37;
			gridViewCheckBoxColumn1.MinWidth = 37;
			gridViewCheckBoxColumn1.Name = "IsId";
			gridViewCheckBoxColumn1.Width = 37;
			cxDeleteColumn1.AllowResize = false;
			cxDeleteColumn1.AllowSort = false;
			cxDeleteColumn1.HeaderText = "";
			cxDeleteColumn1.MinWidth = 30;
			cxDeleteColumn1.Name = "Delete";
			cxDeleteColumn1.Width = 30;
			this.grdFields.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            cxCheckBoxColumn1,
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewCheckBoxColumn1,
            cxDeleteColumn1});
			this.grdFields.MasterTemplate.EnableFiltering = true;
			this.grdFields.MasterTemplate.EnableGrouping = false;
			this.grdFields.MasterTemplate.ShowFilteringRow = false;
			this.grdFields.MasterTemplate.ShowHeaderCellButtons = true;
			this.grdFields.MasterTemplate.ShowRowHeaderColumn = false;
			this.grdFields.Name = "grdFields";
			this.grdFields.ShowHeaderCellButtons = true;
			this.grdFields.Size = new System.Drawing.Size(418, 166);
			this.grdFields.TabIndex = 0;
			this.grdFields.Text = "cxGridView1";
			this.grdFields.ThemeName = "AlmevanTheme";
			this.grdFields.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdFields_DeleteAll_Clicked);
			this.grdFields.CurrentRowChanged += new Telerik.WinControls.UI.CurrentRowChangedEventHandler(this.grdFields_CurrentRowChanged);
			this.grdFields.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdFields_DeleteClick);
			this.grdFields.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdFields_CheckAll_Clicked);
			this.grdFields.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdFields_Actions_Needed);
			this.grdFields.AddClick += new System.EventHandler<System.EventArgs>(this.grdFields_AddClick);
			this.grdFields.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdFields_DragEnter);
			this.grdFields.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdFields_DragDrop);
			this.grdFields.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.grdFields_ToolTipTextNeeded);
			// 
			// tabPageDataTypes
			// 
			this.tabPageDataTypes.AccessibleName = "tabPageDataTypes";
			this.tabPageDataTypes.BackColor = System.Drawing.Color.White;
			this.tabPageDataTypes.Controls.Add(this.lblSetReferenceProfile);
			this.tabPageDataTypes.Controls.Add(this.grdDataTypes);
			this.tabPageDataTypes.Displayed = true;
			this.tabPageDataTypes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPageDataTypes.ImageIndex = -1;
			this.tabPageDataTypes.IsHighlighted = false;
			this.tabPageDataTypes.Location = new System.Drawing.Point(4, 30);
			this.tabPageDataTypes.Name = "tabPageDataTypes";
			this.tabPageDataTypes.Size = new System.Drawing.Size(418, 166);
			this.tabPageDataTypes.TabIndex = 1;
			this.tabPageDataTypes.Text = "Data Types";
			// 
			// lblSetReferenceProfile
			// 
			this.lblSetReferenceProfile.AccessibleName = "lblSetReferenceProfile";
			this.lblSetReferenceProfile.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
			this.lblSetReferenceProfile.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
			this.lblSetReferenceProfile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblSetReferenceProfile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSetReferenceProfile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
			this.lblSetReferenceProfile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSetReferenceProfile.LinkArea = new System.Windows.Forms.LinkArea(0, 26);
			this.lblSetReferenceProfile.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblSetReferenceProfile.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
			this.lblSetReferenceProfile.Location = new System.Drawing.Point(0, 0);
			this.lblSetReferenceProfile.Name = "lblSetReferenceProfile";
			this.lblSetReferenceProfile.Padding = new System.Windows.Forms.Padding(3, 8, 0, 0);
			this.lblSetReferenceProfile.Size = new System.Drawing.Size(418, 166);
			this.lblSetReferenceProfile.TabIndex = 3;
			this.lblSetReferenceProfile.TabStop = true;
			this.lblSetReferenceProfile.Text = "Select a Reference Profile to enable Data Type rules.";
			this.lblSetReferenceProfile.UseCompatibleTextRendering = true;
			this.lblSetReferenceProfile.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.lblSetReferenceProfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSetReferenceProfile_LinkClicked);
			// 
			// grdDataTypes
			// 
			this.grdDataTypes.AccessibleName = "grdDataTypes";
			this.grdDataTypes.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.grdDataTypes.AllowBoundModeRowReorder = true;
			this.grdDataTypes.AllowDrop = true;
			this.grdDataTypes.AllowUserToAddRows = true;
			this.grdDataTypes.AllowUserToDeleteRows = true;
			this.grdDataTypes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdDataTypes.Location = new System.Drawing.Point(0, 0);
			// 
			// grdDataTypes.MasterTemplate
			// 
			this.grdDataTypes.MasterTemplate.AllowAddNewRow = false;
			this.grdDataTypes.MasterTemplate.AllowCellContextMenu = false;
			this.grdDataTypes.MasterTemplate.AllowColumnChooser = false;
			this.grdDataTypes.MasterTemplate.AllowColumnHeaderContextMenu = false;
			this.grdDataTypes.MasterTemplate.AllowColumnReorder = false;
			this.grdDataTypes.MasterTemplate.AllowDeleteRow = false;
			this.grdDataTypes.MasterTemplate.AllowDragToGroup = false;
			this.grdDataTypes.MasterTemplate.AllowRowResize = false;
			this.grdDataTypes.MasterTemplate.AutoGenerateColumns = false;
			this.grdDataTypes.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			cxCheckBoxColumn2.AllowFiltering = false;
			cxCheckBoxColumn2.AllowResize = false;
			cxCheckBoxColumn2.AllowSort = false;
			cxCheckBoxColumn2.FieldName = "Enabled";
			cxCheckBoxColumn2.HeaderText = "";
			cxCheckBoxColumn2.MinWidth = 37;
			cxCheckBoxColumn2.Name = "Enabled";
			cxCheckBoxColumn2.Width = 37;
			gridViewComboBoxColumn1.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			gridViewComboBoxColumn1.FieldName = "DataType";
			gridViewComboBoxColumn1.HeaderText = "DATA TYPE";
			gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn1.MinWidth = 90;
			gridViewComboBoxColumn1.Name = "DataType";
			gridViewComboBoxColumn1.Width = 90;
			gridViewTextBoxColumn3.FieldName = "XPath";
			gridViewTextBoxColumn3.HeaderText = "X-PATH";
			gridViewTextBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn3.Name = "XPath";
			gridViewTextBoxColumn3.Width = 263;
			cxDeleteColumn2.AllowResize = false;
			cxDeleteColumn2.AllowSort = false;
			cxDeleteColumn2.HeaderText = "";
			cxDeleteColumn2.MinWidth = 30;
			cxDeleteColumn2.Name = "Delete";
			cxDeleteColumn2.Width = 30;
			this.grdDataTypes.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            cxCheckBoxColumn2,
            gridViewComboBoxColumn1,
            gridViewTextBoxColumn3,
            cxDeleteColumn2});
			this.grdDataTypes.MasterTemplate.EnableFiltering = true;
			this.grdDataTypes.MasterTemplate.EnableGrouping = false;
			this.grdDataTypes.MasterTemplate.ShowFilteringRow = false;
			this.grdDataTypes.MasterTemplate.ShowHeaderCellButtons = true;
			this.grdDataTypes.MasterTemplate.ShowRowHeaderColumn = false;
			this.grdDataTypes.Name = "grdDataTypes";
			this.grdDataTypes.ShowHeaderCellButtons = true;
			this.grdDataTypes.Size = new System.Drawing.Size(418, 166);
			this.grdDataTypes.TabIndex = 0;
			this.grdDataTypes.ThemeName = "AlmevanTheme";
			this.grdDataTypes.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdDataTypes_DeleteAll_Clicked);
			this.grdDataTypes.CurrentRowChanged += new Telerik.WinControls.UI.CurrentRowChangedEventHandler(this.grdDataTypes_CurrentRowChanged);
			this.grdDataTypes.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDataTypes_DeleteClick);
			this.grdDataTypes.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdDataTypes_CheckAll_Clicked);
			this.grdDataTypes.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdDataTypes_Actions_Needed);
			this.grdDataTypes.AddClick += new System.EventHandler<System.EventArgs>(this.grdDataTypes_AddClick);
			this.grdDataTypes.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdDataTypes_DragEnter);
			this.grdDataTypes.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdDataTypes_DragDrop);
			// 
			// panGeneratorSettings
			// 
			this.panGeneratorSettings.AccessibleName = "panGeneratorSettings";
			this.panGeneratorSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panGeneratorSettings.Location = new System.Drawing.Point(0, 0);
			this.panGeneratorSettings.Name = "panGeneratorSettings";
			this.panGeneratorSettings.Size = new System.Drawing.Size(426, 437);
			this.panGeneratorSettings.TabIndex = 0;
			// 
			// DeIdentificationSettingsControl
			// 
			this.AccessibleName = "DeIdentificationSettingsControl";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.sptMain);
			this.Name = "DeIdentificationSettingsControl";
			this.Size = new System.Drawing.Size(426, 641);
			this.sptMain.Panel1.ResumeLayout(false);
			this.sptMain.Panel2.ResumeLayout(false);
			this.sptMain.ResumeLayout(false);
			this.tabControlSettings.ResumeLayout(false);
			this.tabPageFields.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdFields.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFields)).EndInit();
			this.tabPageDataTypes.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdDataTypes.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDataTypes)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer sptMain;
		private Almevan.Shared.UI.TabControl tabControlSettings;
		private Almevan.Shared.UI.TabPage tabPageFields;
		private Almevan.Shared.UI.CxGridView grdFields;
		private System.Windows.Forms.Panel panGeneratorSettings;
		private Almevan.Shared.UI.TabPage tabPageDataTypes;
		private Almevan.Shared.UI.CxGridView grdDataTypes;
		private Almevan.Shared.UI.LinkLabel lblSetReferenceProfile;
	}
}
