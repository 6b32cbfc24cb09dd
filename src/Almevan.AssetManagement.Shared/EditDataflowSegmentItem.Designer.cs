namespace Almevan.AssetManagement.Shared
{
	partial class EditDataflowSegmentItem
	{
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn2 = new Almevan.Shared.UI.CustomDeleteColumn();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditDataflowSegmentItem));
			this.lblType = new System.Windows.Forms.Label();
			this.cbxType = new Almevan.Shared.UI.CxComboBox();
			this.btnCancel = new Almevan.Shared.UI.Button();
			this.btnOk = new Almevan.Shared.UI.Button();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.panProperties = new System.Windows.Forms.GroupBox();
			this.grdProperties = new Almevan.Shared.UI.CxGridView();
			this.panDocuments = new System.Windows.Forms.GroupBox();
			this.grdDocuments = new Almevan.Shared.UI.CxGridView();
			this.tlpMain.SuspendLayout();
			this.panProperties.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdProperties.MasterTemplate)).BeginInit();
			this.panDocuments.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDocuments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDocuments.MasterTemplate)).BeginInit();
			this.SuspendLayout();
			// 
			// lblType
			// 
			this.lblType.AccessibleName = "lblType";
			this.lblType.AutoSize = true;
			this.lblType.Location = new System.Drawing.Point(12, 22);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(34, 13);
			this.lblType.TabIndex = 0;
			this.lblType.Text = "Type:";
			// 
			// cbxType
			// 
			this.cbxType.AccessibleName = "cbxType";
			this.cbxType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cbxType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxType.FormattingEnabled = true;
			this.cbxType.Location = new System.Drawing.Point(52, 18);
			this.cbxType.Name = "cbxType";
			this.cbxType.Size = new System.Drawing.Size(414, 21);
			this.cbxType.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleName = "btnCancel";
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(316, 427);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.AccessibleName = "btnOk";
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
			this.btnOk.Location = new System.Drawing.Point(397, 427);
			this.btnOk.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tlpMain
			// 
			this.tlpMain.AccessibleName = "tlpMain";
			this.tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tlpMain.ColumnCount = 1;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpMain.Controls.Add(this.panProperties, 0, 0);
			this.tlpMain.Controls.Add(this.panDocuments, 0, 1);
			this.tlpMain.Location = new System.Drawing.Point(15, 45);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 2;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpMain.Size = new System.Drawing.Size(457, 376);
			this.tlpMain.TabIndex = 4;
			// 
			// panProperties
			// 
			this.panProperties.AccessibleName = "panProperties";
			this.panProperties.Controls.Add(this.grdProperties);
			this.panProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panProperties.Location = new System.Drawing.Point(3, 3);
			this.panProperties.Name = "panProperties";
			this.panProperties.Size = new System.Drawing.Size(451, 182);
			this.panProperties.TabIndex = 2;
			this.panProperties.TabStop = false;
			this.panProperties.Text = "Properties";
			// 
			// grdProperties
			// 
			this.grdProperties.AccessibleName = "grdProperties";
			this.grdProperties.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.grdProperties.AllowUserToAddRows = true;
			this.grdProperties.AllowUserToDeleteRows = true;
			this.grdProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdProperties.Location = new System.Drawing.Point(3, 16);
			// 
			// 
			// 
			this.grdProperties.MasterTemplate.AllowAddNewRow = false;
			this.grdProperties.MasterTemplate.AllowCellContextMenu = false;
			this.grdProperties.MasterTemplate.AllowColumnChooser = false;
			this.grdProperties.MasterTemplate.AllowColumnHeaderContextMenu = false;
			this.grdProperties.MasterTemplate.AllowColumnReorder = false;
			this.grdProperties.MasterTemplate.AllowDeleteRow = false;
			this.grdProperties.MasterTemplate.AllowDragToGroup = false;
			this.grdProperties.MasterTemplate.AllowRowResize = false;
			this.grdProperties.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewComboBoxColumn1.FieldName = "Key";
			gridViewComboBoxColumn1.HeaderText = "KEY";
			gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn1.MinWidth = 70;
			gridViewComboBoxColumn1.Name = "Key";
			gridViewComboBoxColumn1.Width = 168;
			gridViewTextBoxColumn1.FieldName = "Value";
			gridViewTextBoxColumn1.HeaderText = "VALUE";
			gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn1.MinWidth = 70;
			gridViewTextBoxColumn1.Name = "Value";
			gridViewTextBoxColumn1.Width = 248;
			customDeleteColumn1.AllowResize = false;
			customDeleteColumn1.AllowSort = false;
			customDeleteColumn1.HeaderText = "";
			customDeleteColumn1.MaxWidth = 30;
			customDeleteColumn1.MinWidth = 30;
			customDeleteColumn1.Name = "Delete";
			customDeleteColumn1.Width = 30;
			this.grdProperties.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			gridViewComboBoxColumn1,
			gridViewTextBoxColumn1,
			customDeleteColumn1});
			this.grdProperties.MasterTemplate.EnableFiltering = true;
			this.grdProperties.MasterTemplate.EnableGrouping = false;
			this.grdProperties.MasterTemplate.ShowFilteringRow = false;
			this.grdProperties.MasterTemplate.ShowHeaderCellButtons = true;
			this.grdProperties.MasterTemplate.ShowRowHeaderColumn = false;
			this.grdProperties.Name = "grdProperties";
			this.grdProperties.ShowGroupPanel = false;
			this.grdProperties.ShowHeaderCellButtons = true;
			this.grdProperties.Size = new System.Drawing.Size(445, 163);
			this.grdProperties.TabIndex = 0;
			this.grdProperties.Text = "cxGridView1";
			this.grdProperties.ThemeName = "AlmevanTheme";
			this.grdProperties.AddClick += new System.EventHandler<System.EventArgs>(this.grdProperties_AddClick);
			this.grdProperties.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdProperties_DeleteClick);
			this.grdProperties.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdProperties_DeleteAll_Clicked);
			this.grdProperties.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdProperties_CellEditorInitialized);
			// 
			// panDocuments
			// 
			this.panDocuments.AccessibleName = "panDocuments";
			this.panDocuments.Controls.Add(this.grdDocuments);
			this.panDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panDocuments.Location = new System.Drawing.Point(3, 196);
			this.panDocuments.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
			this.panDocuments.Name = "panDocuments";
			this.panDocuments.Size = new System.Drawing.Size(451, 177);
			this.panDocuments.TabIndex = 3;
			this.panDocuments.TabStop = false;
			this.panDocuments.Text = "Documents";
			// 
			// grdDocuments
			// 
			this.grdDocuments.AccessibleName = "grdDocuments";
			this.grdDocuments.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.grdDocuments.AllowUserToAddRows = true;
			this.grdDocuments.AllowUserToDeleteRows = true;
			this.grdDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdDocuments.Location = new System.Drawing.Point(3, 16);
			// 
			// 
			// 
			this.grdDocuments.MasterTemplate.AllowAddNewRow = false;
			this.grdDocuments.MasterTemplate.AllowCellContextMenu = false;
			this.grdDocuments.MasterTemplate.AllowColumnChooser = false;
			this.grdDocuments.MasterTemplate.AllowColumnHeaderContextMenu = false;
			this.grdDocuments.MasterTemplate.AllowColumnReorder = false;
			this.grdDocuments.MasterTemplate.AllowDeleteRow = false;
			this.grdDocuments.MasterTemplate.AllowDragToGroup = false;
			this.grdDocuments.MasterTemplate.AllowEditRow = false;
			this.grdDocuments.MasterTemplate.AllowRowResize = false;
			this.grdDocuments.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewTextBoxColumn2.FieldName = "DisplayFullName";
			gridViewTextBoxColumn2.HeaderText = "DOCUMENT";
			gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn2.MinWidth = 70;
			gridViewTextBoxColumn2.Name = "Document";
			gridViewTextBoxColumn2.Width = 415;
			customDeleteColumn2.AllowResize = false;
			customDeleteColumn2.AllowSort = false;
			customDeleteColumn2.HeaderText = "";
			customDeleteColumn2.MaxWidth = 30;
			customDeleteColumn2.MinWidth = 30;
			customDeleteColumn2.Name = "Delete";
			customDeleteColumn2.Width = 30;
			this.grdDocuments.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			gridViewTextBoxColumn2,
			customDeleteColumn2});
			this.grdDocuments.MasterTemplate.EnableFiltering = true;
			this.grdDocuments.MasterTemplate.EnableGrouping = false;
			this.grdDocuments.MasterTemplate.ShowFilteringRow = false;
			this.grdDocuments.MasterTemplate.ShowHeaderCellButtons = true;
			this.grdDocuments.MasterTemplate.ShowRowHeaderColumn = false;
			this.grdDocuments.Name = "grdDocuments";
			this.grdDocuments.ShowGroupPanel = false;
			this.grdDocuments.ShowHeaderCellButtons = true;
			this.grdDocuments.Size = new System.Drawing.Size(445, 158);
			this.grdDocuments.TabIndex = 1;
			this.grdDocuments.Text = "cxGridView1";
			this.grdDocuments.ThemeName = "AlmevanTheme";
			this.grdDocuments.AddClick += new System.EventHandler<System.EventArgs>(this.grdDocuments_AddClick);
			this.grdDocuments.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDocuments_DeleteClick);
			this.grdDocuments.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdDocuments_DeleteAll_Clicked);
			// 
			// EditDataflowSegmentItem
			// 
			this.AccessibleName = "EditDataflowSegmentItem";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(484, 462);
			this.Controls.Add(this.tlpMain);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cbxType);
			this.Controls.Add(this.lblType);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EditDataflowSegmentItem";
			this.Text = "Edit Segment Item";
			this.tlpMain.ResumeLayout(false);
			this.panProperties.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdProperties.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdProperties)).EndInit();
			this.panDocuments.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdDocuments.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDocuments)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblType;
		private Almevan.Shared.UI.CxComboBox cbxType;
		private Almevan.Shared.UI.Button btnCancel;
		private Almevan.Shared.UI.Button btnOk;
		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private Almevan.Shared.UI.CxGridView grdProperties;
		private Almevan.Shared.UI.CxGridView grdDocuments;
		private System.Windows.Forms.GroupBox panProperties;
		private System.Windows.Forms.GroupBox panDocuments;
	}
}
