namespace Almevan.Shared.UI
{
	partial class CustomTemplateEditor
	{
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			CustomDeleteColumn customDeleteColumn1 = new CustomDeleteColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
			Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn2 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn3 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			CustomDeleteColumn customDeleteColumn2 = new CustomDeleteColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn4 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn3 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
			Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn4 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn5 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			CustomDeleteColumn customDeleteColumn3 = new CustomDeleteColumn();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomTemplateEditor));
			this.btnCancel = new Button();
			this.btnOk = new Button();
			this.tabTemplates = new TabControl();
			this.tabTemplatesPage = new TabPage();
			this.lstTemplates = new System.Windows.Forms.ListBox();
			this.ctxTemplate = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxTemplateNew = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxTemplateRename = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxTemplateCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxTemplateDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.tabSubCustomControlDetails = new TabControl();
			this.tabSubCustomControlDetailsPage = new TabPage();
			this.panCustomColumnsTableValues = new System.Windows.Forms.Panel();
			this.lblCustomColumnsTableValuesMessage = new System.Windows.Forms.Label();
			this.cbxCustomColumnsTableValues = new System.Windows.Forms.ComboBox();
			this.lblCustomColumnsTableValues = new System.Windows.Forms.Label();
			this.grdCustomColumnsPossibleValues = new CxGridView();
			this.sptMain = new System.Windows.Forms.SplitContainer();
			this.tabCustomControls = new TabControl();
			this.tabCustomControlsPage = new TabPage();
			this.sptCustomControls = new System.Windows.Forms.SplitContainer();
			this.grdCustomControls = new CxGridView();
			this.sptCustomControlDetails = new System.Windows.Forms.SplitContainer();
			this.tabCustomControlDetails = new TabControl();
			this.tabCustomControlDetailsPage = new TabPage();
			this.grdCustomColumns = new CxGridView();
			this.btnDelete = new Button();
			this.btnNew = new Button();
			this.btnRename = new Button();
			this.btnCopy = new Button();
			this.flpTemplatesActions = new System.Windows.Forms.FlowLayoutPanel();
			this.btnEditTemplates = new LinkLabel();
			this.tabTemplates.SuspendLayout();
			this.tabTemplatesPage.SuspendLayout();
			this.ctxTemplate.SuspendLayout();
			this.tabSubCustomControlDetails.SuspendLayout();
			this.tabSubCustomControlDetailsPage.SuspendLayout();
			this.panCustomColumnsTableValues.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdCustomColumnsPossibleValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdCustomColumnsPossibleValues.MasterTemplate)).BeginInit();
			this.sptMain.Panel1.SuspendLayout();
			this.sptMain.Panel2.SuspendLayout();
			this.sptMain.SuspendLayout();
			this.tabCustomControls.SuspendLayout();
			this.tabCustomControlsPage.SuspendLayout();
			this.sptCustomControls.Panel1.SuspendLayout();
			this.sptCustomControls.Panel2.SuspendLayout();
			this.sptCustomControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdCustomControls)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdCustomControls.MasterTemplate)).BeginInit();
			this.sptCustomControlDetails.Panel1.SuspendLayout();
			this.sptCustomControlDetails.Panel2.SuspendLayout();
			this.sptCustomControlDetails.SuspendLayout();
			this.tabCustomControlDetails.SuspendLayout();
			this.tabCustomControlDetailsPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdCustomColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdCustomColumns.MasterTemplate)).BeginInit();
			this.flpTemplatesActions.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleName = "btnCancel";
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
			this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.btnCancel.FlatAppearance.BorderSize = 0;
			this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F);
			this.btnCancel.ForeColor = System.Drawing.Color.White;
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(705, 530);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(74, 24);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.AccessibleName = "btnOk";
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOk.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
			this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnOk.ButtonStyle = ButtonStyle.Highlight;
			this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.btnOk.FlatAppearance.BorderSize = 0;
			this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F);
			this.btnOk.ForeColor = System.Drawing.Color.White;
			this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnOk.Location = new System.Drawing.Point(782, 530);
			this.btnOk.Margin = new System.Windows.Forms.Padding(0, 8, 8, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(74, 24);
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tabTemplates
			// 
			this.tabTemplates.AccessibleName = "tabTemplates";
			this.tabTemplates.Controls.Add(this.tabTemplatesPage);
			this.tabTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabTemplates.Location = new System.Drawing.Point(0, 0);
			this.tabTemplates.Margin = new System.Windows.Forms.Padding(0);
			this.tabTemplates.Name = "tabTemplates";
			this.tabTemplates.SelectedIndex = 0;
			this.tabTemplates.SelectedTab = this.tabTemplatesPage;
			this.tabTemplates.Size = new System.Drawing.Size(341, 502);
			this.tabTemplates.TabIndex = 0;
			this.tabTemplates.Text = "tabControl1";
			// 
			// tabTemplatesPage
			// 
			this.tabTemplatesPage.AccessibleName = "tabTemplatesPage";
			this.tabTemplatesPage.BackColor = System.Drawing.Color.White;
			this.tabTemplatesPage.Controls.Add(this.lstTemplates);
			this.tabTemplatesPage.Displayed = true;
			this.tabTemplatesPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabTemplatesPage.ImageIndex = -1;
			this.tabTemplatesPage.IsHighlighted = false;
			this.tabTemplatesPage.Location = new System.Drawing.Point(4, 30);
			this.tabTemplatesPage.Margin = new System.Windows.Forms.Padding(0);
			this.tabTemplatesPage.Name = "tabTemplatesPage";
			this.tabTemplatesPage.Size = new System.Drawing.Size(333, 467);
			this.tabTemplatesPage.TabIndex = 1;
			this.tabTemplatesPage.Text = "Templates";
			// 
			// lstTemplates
			// 
			this.lstTemplates.AccessibleName = "lstTemplates";
			this.lstTemplates.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lstTemplates.ContextMenuStrip = this.ctxTemplate;
			this.lstTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstTemplates.FormattingEnabled = true;
			this.lstTemplates.Location = new System.Drawing.Point(0, 0);
			this.lstTemplates.Margin = new System.Windows.Forms.Padding(0);
			this.lstTemplates.Name = "lstTemplates";
			this.lstTemplates.Size = new System.Drawing.Size(333, 467);
			this.lstTemplates.TabIndex = 2;
			this.lstTemplates.SelectedIndexChanged += new System.EventHandler(this.lstTemplates_SelectedIndexChanged);
			// 
			// ctxTemplate
			// 
			this.ctxTemplate.AccessibleName = "ctxTemplate";
			this.ctxTemplate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ctxTemplateNew,
			this.ctxTemplateRename,
			this.ctxTemplateCopy,
			this.ctxTemplateDelete});
			this.ctxTemplate.Name = "ctxTemplate";
			this.ctxTemplate.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.ctxTemplate.Size = new System.Drawing.Size(127, 92);
			// 
			// ctxTemplateNew
			// 
			this.ctxTemplateNew.AccessibleName = "ctxTemplateNew";
			this.ctxTemplateNew.Name = "ctxTemplateNew";
			this.ctxTemplateNew.Size = new System.Drawing.Size(126, 22);
			this.ctxTemplateNew.Text = "New...";
			this.ctxTemplateNew.Click += new System.EventHandler(this.ctxTemplateNew_Click);
			// 
			// ctxTemplateRename
			// 
			this.ctxTemplateRename.AccessibleName = "ctxTemplateRename";
			this.ctxTemplateRename.Enabled = false;
			this.ctxTemplateRename.Name = "ctxTemplateRename";
			this.ctxTemplateRename.Size = new System.Drawing.Size(126, 22);
			this.ctxTemplateRename.Text = "Rename...";
			this.ctxTemplateRename.Click += new System.EventHandler(this.ctxTemplateRename_Click);
			// 
			// ctxTemplateCopy
			// 
			this.ctxTemplateCopy.AccessibleName = "ctxTemplateCopy";
			this.ctxTemplateCopy.Enabled = false;
			this.ctxTemplateCopy.Name = "ctxTemplateCopy";
			this.ctxTemplateCopy.Size = new System.Drawing.Size(126, 22);
			this.ctxTemplateCopy.Text = "Copy...";
			this.ctxTemplateCopy.Click += new System.EventHandler(this.ctxTemplateCopy_Click);
			// 
			// ctxTemplateDelete
			// 
			this.ctxTemplateDelete.AccessibleName = "ctxTemplateDelete";
			this.ctxTemplateDelete.Enabled = false;
			this.ctxTemplateDelete.Name = "ctxTemplateDelete";
			this.ctxTemplateDelete.Size = new System.Drawing.Size(126, 22);
			this.ctxTemplateDelete.Text = "Delete";
			this.ctxTemplateDelete.Click += new System.EventHandler(this.ctxTemplateDelete_Click);
			// 
			// tabSubCustomControlDetails
			// 
			this.tabSubCustomControlDetails.AccessibleName = "tabSubCustomControlDetails";
			this.tabSubCustomControlDetails.Controls.Add(this.tabSubCustomControlDetailsPage);
			this.tabSubCustomControlDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabSubCustomControlDetails.Location = new System.Drawing.Point(0, 0);
			this.tabSubCustomControlDetails.Margin = new System.Windows.Forms.Padding(0);
			this.tabSubCustomControlDetails.Name = "tabSubCustomControlDetails";
			this.tabSubCustomControlDetails.SelectedIndex = 0;
			this.tabSubCustomControlDetails.SelectedTab = this.tabSubCustomControlDetailsPage;
			this.tabSubCustomControlDetails.Size = new System.Drawing.Size(660, 214);
			this.tabSubCustomControlDetails.TabIndex = 25;
			this.tabSubCustomControlDetails.Text = "tabControl1";
			// 
			// tabSubCustomControlDetailsPage
			// 
			this.tabSubCustomControlDetailsPage.AccessibleName = "tabSubCustomControlDetailsPage";
			this.tabSubCustomControlDetailsPage.BackColor = System.Drawing.Color.White;
			this.tabSubCustomControlDetailsPage.Controls.Add(this.panCustomColumnsTableValues);
			this.tabSubCustomControlDetailsPage.Controls.Add(this.grdCustomColumnsPossibleValues);
			this.tabSubCustomControlDetailsPage.Displayed = true;
			this.tabSubCustomControlDetailsPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabSubCustomControlDetailsPage.ImageIndex = -1;
			this.tabSubCustomControlDetailsPage.IsHighlighted = false;
			this.tabSubCustomControlDetailsPage.Location = new System.Drawing.Point(4, 30);
			this.tabSubCustomControlDetailsPage.Margin = new System.Windows.Forms.Padding(0);
			this.tabSubCustomControlDetailsPage.Name = "tabSubCustomControlDetailsPage";
			this.tabSubCustomControlDetailsPage.Size = new System.Drawing.Size(652, 179);
			this.tabSubCustomControlDetailsPage.TabIndex = 0;
			this.tabSubCustomControlDetailsPage.Text = "SubCustomControlDetail";
			// 
			// panCustomColumnsTableValues
			// 
			this.panCustomColumnsTableValues.AccessibleName = "panCustomColumnsTableValues";
			this.panCustomColumnsTableValues.Controls.Add(this.lblCustomColumnsTableValuesMessage);
			this.panCustomColumnsTableValues.Controls.Add(this.cbxCustomColumnsTableValues);
			this.panCustomColumnsTableValues.Controls.Add(this.lblCustomColumnsTableValues);
			this.panCustomColumnsTableValues.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panCustomColumnsTableValues.Location = new System.Drawing.Point(0, 0);
			this.panCustomColumnsTableValues.Margin = new System.Windows.Forms.Padding(0);
			this.panCustomColumnsTableValues.Name = "panCustomColumnsTableValues";
			this.panCustomColumnsTableValues.Size = new System.Drawing.Size(652, 179);
			this.panCustomColumnsTableValues.TabIndex = 2;
			this.panCustomColumnsTableValues.Visible = false;
			// 
			// lblCustomColumnsTableValuesMessage
			// 
			this.lblCustomColumnsTableValuesMessage.AccessibleName = "lblCustomColumnsTableValuesMessage";
			this.lblCustomColumnsTableValuesMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblCustomColumnsTableValuesMessage.Location = new System.Drawing.Point(8, 10);
			this.lblCustomColumnsTableValuesMessage.Name = "lblCustomColumnsTableValuesMessage";
			this.lblCustomColumnsTableValuesMessage.Size = new System.Drawing.Size(640, 28);
			this.lblCustomColumnsTableValuesMessage.TabIndex = 2;
			this.lblCustomColumnsTableValuesMessage.Text = "Select or enter the Table id that will populate the list of values.";
			// 
			// cbxCustomColumnsTableValues
			// 
			this.cbxCustomColumnsTableValues.AccessibleName = "cbxCustomColumnsTableValues";
			this.cbxCustomColumnsTableValues.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cbxCustomColumnsTableValues.FormattingEnabled = true;
			this.cbxCustomColumnsTableValues.Location = new System.Drawing.Point(52, 49);
			this.cbxCustomColumnsTableValues.Name = "cbxCustomColumnsTableValues";
			this.cbxCustomColumnsTableValues.Size = new System.Drawing.Size(319, 21);
			this.cbxCustomColumnsTableValues.TabIndex = 1;
			this.cbxCustomColumnsTableValues.Validated += new System.EventHandler(this.cbxCustomColumnsTableValues_Validated);
			// 
			// lblCustomColumnsTableValues
			// 
			this.lblCustomColumnsTableValues.AccessibleName = "lblCustomColumnsTableValues";
			this.lblCustomColumnsTableValues.AutoSize = true;
			this.lblCustomColumnsTableValues.Location = new System.Drawing.Point(9, 52);
			this.lblCustomColumnsTableValues.Name = "lblCustomColumnsTableValues";
			this.lblCustomColumnsTableValues.Size = new System.Drawing.Size(37, 13);
			this.lblCustomColumnsTableValues.TabIndex = 0;
			this.lblCustomColumnsTableValues.Text = "Table:";
			// 
			// grdCustomColumnsPossibleValues
			// 
			this.grdCustomColumnsPossibleValues.AccessibleName = "grdCustomColumnsPossibleValues";
			this.grdCustomColumnsPossibleValues.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.grdCustomColumnsPossibleValues.AddRowOnAddClick = true;
			this.grdCustomColumnsPossibleValues.AllowCellReadOnlyStyle = true;
			this.grdCustomColumnsPossibleValues.AllowUserToAddRows = true;
			this.grdCustomColumnsPossibleValues.AllowUserToDeleteRows = true;
			this.grdCustomColumnsPossibleValues.DeleteRowOnDeleteClick = true;
			this.grdCustomColumnsPossibleValues.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdCustomColumnsPossibleValues.EnterKeyMode = Telerik.WinControls.UI.RadGridViewEnterKeyMode.EnterMovesToNextCell;
			this.grdCustomColumnsPossibleValues.Location = new System.Drawing.Point(0, 0);
			// 
			// 
			// 
			this.grdCustomColumnsPossibleValues.MasterTemplate.AllowAddNewRow = false;
			this.grdCustomColumnsPossibleValues.MasterTemplate.AllowCellContextMenu = false;
			this.grdCustomColumnsPossibleValues.MasterTemplate.AllowColumnChooser = false;
			this.grdCustomColumnsPossibleValues.MasterTemplate.AllowColumnHeaderContextMenu = false;
			this.grdCustomColumnsPossibleValues.MasterTemplate.AllowColumnReorder = false;
			this.grdCustomColumnsPossibleValues.MasterTemplate.AllowRowResize = false;
			this.grdCustomColumnsPossibleValues.MasterTemplate.AutoGenerateColumns = false;
			this.grdCustomColumnsPossibleValues.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewTextBoxColumn1.FieldName = "Key";
			gridViewTextBoxColumn1.HeaderText = "LABEL";
			gridViewTextBoxColumn1.MinWidth = 75;
			gridViewTextBoxColumn1.Name = "Key";
			gridViewTextBoxColumn1.Width = 415;
			gridViewTextBoxColumn2.FieldName = "Value";
			gridViewTextBoxColumn2.HeaderText = "VALUE";
			gridViewTextBoxColumn2.MinWidth = 75;
			gridViewTextBoxColumn2.Name = "Value";
			gridViewTextBoxColumn2.Width = 208;
			customDeleteColumn1.AllowResize = false;
			customDeleteColumn1.AllowSort = false;
			customDeleteColumn1.HeaderText = "";
			customDeleteColumn1.MaxWidth = 30;
			customDeleteColumn1.MinWidth = 30;
			customDeleteColumn1.Name = "Delete";
			customDeleteColumn1.Width = 30;
			this.grdCustomColumnsPossibleValues.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			gridViewTextBoxColumn1,
			gridViewTextBoxColumn2,
			customDeleteColumn1});
			this.grdCustomColumnsPossibleValues.MasterTemplate.EnableFiltering = true;
			this.grdCustomColumnsPossibleValues.MasterTemplate.EnableGrouping = false;
			this.grdCustomColumnsPossibleValues.MasterTemplate.ShowFilteringRow = false;
			this.grdCustomColumnsPossibleValues.MasterTemplate.ShowHeaderCellButtons = true;
			this.grdCustomColumnsPossibleValues.MasterTemplate.ShowRowHeaderColumn = false;
			this.grdCustomColumnsPossibleValues.Name = "grdCustomColumnsPossibleValues";
			this.grdCustomColumnsPossibleValues.ShowHeaderCellButtons = true;
			this.grdCustomColumnsPossibleValues.Size = new System.Drawing.Size(652, 179);
			this.grdCustomColumnsPossibleValues.TabIndex = 1;
			this.grdCustomColumnsPossibleValues.Text = "cxGridView1";
			this.grdCustomColumnsPossibleValues.ThemeName = "AlmevanTheme";
			this.grdCustomColumnsPossibleValues.Visible = false;
			this.grdCustomColumnsPossibleValues.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdCustomColumnsPossibleValues_RowSelectionChanged);
			this.grdCustomColumnsPossibleValues.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdCustomColumnsPossibleValues_DeleteAll_Clicked);
			// 
			// sptMain
			// 
			this.sptMain.AccessibleName = "sptMain";
			this.sptMain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.sptMain.Location = new System.Drawing.Point(0, 20);
			this.sptMain.Margin = new System.Windows.Forms.Padding(0);
			this.sptMain.Name = "sptMain";
			// 
			// sptMain.Panel1
			// 
			this.sptMain.Panel1.Controls.Add(this.tabTemplates);
			this.sptMain.Panel1MinSize = 310;
			// 
			// sptMain.Panel2
			// 
			this.sptMain.Panel2.Controls.Add(this.tabCustomControls);
			this.sptMain.Size = new System.Drawing.Size(865, 502);
			this.sptMain.SplitterDistance = 341;
			this.sptMain.TabIndex = 10;
			this.sptMain.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.sptMain_SplitterMoved);
			// 
			// tabCustomControls
			// 
			this.tabCustomControls.AccessibleName = "tabCustomControls";
			this.tabCustomControls.Controls.Add(this.tabCustomControlsPage);
			this.tabCustomControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabCustomControls.Location = new System.Drawing.Point(0, 0);
			this.tabCustomControls.Margin = new System.Windows.Forms.Padding(0);
			this.tabCustomControls.Name = "tabCustomControls";
			this.tabCustomControls.SelectedIndex = 0;
			this.tabCustomControls.SelectedTab = this.tabCustomControlsPage;
			this.tabCustomControls.Size = new System.Drawing.Size(520, 502);
			this.tabCustomControls.TabIndex = 3;
			this.tabCustomControls.Text = "tabControl1";
			this.tabCustomControls.SelectedIndexChanged += new System.EventHandler(this.tabCustomControls_SelectedIndexChanged);
			// 
			// tabCustomControlsPage
			// 
			this.tabCustomControlsPage.AccessibleName = "tabCustomControlsPage";
			this.tabCustomControlsPage.BackColor = System.Drawing.Color.White;
			this.tabCustomControlsPage.Controls.Add(this.sptCustomControls);
			this.tabCustomControlsPage.Displayed = true;
			this.tabCustomControlsPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabCustomControlsPage.ImageIndex = -1;
			this.tabCustomControlsPage.IsHighlighted = false;
			this.tabCustomControlsPage.Location = new System.Drawing.Point(4, 30);
			this.tabCustomControlsPage.Margin = new System.Windows.Forms.Padding(0);
			this.tabCustomControlsPage.Name = "tabCustomControlsPage";
			this.tabCustomControlsPage.Size = new System.Drawing.Size(512, 467);
			this.tabCustomControlsPage.TabIndex = 20;
			this.tabCustomControlsPage.Text = "Custom Controls";
			// 
			// sptCustomControls
			// 
			this.sptCustomControls.AccessibleName = "sptCustomControls";
			this.sptCustomControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sptCustomControls.Location = new System.Drawing.Point(0, 0);
			this.sptCustomControls.Margin = new System.Windows.Forms.Padding(0);
			this.sptCustomControls.Name = "sptCustomControls";
			this.sptCustomControls.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// sptCustomControls.Panel1
			// 
			this.sptCustomControls.Panel1.Controls.Add(this.grdCustomControls);
			this.sptCustomControls.Panel1MinSize = 0;
			// 
			// sptCustomControls.Panel2
			// 
			this.sptCustomControls.Panel2.Controls.Add(this.sptCustomControlDetails);
			this.sptCustomControls.Panel2Collapsed = true;
			this.sptCustomControls.Size = new System.Drawing.Size(512, 467);
			this.sptCustomControls.SplitterDistance = 200;
			this.sptCustomControls.TabIndex = 21;
			// 
			// grdCustomControls
			// 
			this.grdCustomControls.AccessibleName = "grdCustomControls";
			this.grdCustomControls.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.grdCustomControls.AllowCellReadOnlyStyle = true;
			this.grdCustomControls.AllowUserToAddRows = true;
			this.grdCustomControls.AllowUserToDeleteRows = true;
			this.grdCustomControls.DeleteRowOnDeleteClick = true;
			this.grdCustomControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdCustomControls.EnterKeyMode = Telerik.WinControls.UI.RadGridViewEnterKeyMode.EnterMovesToNextCell;
			this.grdCustomControls.Location = new System.Drawing.Point(0, 0);
			// 
			// 
			// 
			this.grdCustomControls.MasterTemplate.AllowAddNewRow = false;
			this.grdCustomControls.MasterTemplate.AllowCellContextMenu = false;
			this.grdCustomControls.MasterTemplate.AllowColumnChooser = false;
			this.grdCustomControls.MasterTemplate.AllowColumnHeaderContextMenu = false;
			this.grdCustomControls.MasterTemplate.AllowColumnReorder = false;
			this.grdCustomControls.MasterTemplate.AllowRowResize = false;
			this.grdCustomControls.MasterTemplate.AutoGenerateColumns = false;
			this.grdCustomControls.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewComboBoxColumn1.AllowResize = false;
			gridViewComboBoxColumn1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			gridViewComboBoxColumn1.FieldName = "Sequence";
			gridViewComboBoxColumn1.HeaderText = "SEQ";
			gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn1.MinWidth = 55;
			gridViewComboBoxColumn1.Name = "Sequence";
			gridViewComboBoxColumn1.Width = 55;
			gridViewComboBoxColumn2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			gridViewComboBoxColumn2.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			gridViewComboBoxColumn2.FieldName = "Group";
			gridViewComboBoxColumn2.HeaderText = "GROUP";
			gridViewComboBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn2.MinWidth = 70;
			gridViewComboBoxColumn2.Name = "Group";
			gridViewComboBoxColumn2.Width = 70;
			gridViewCheckBoxColumn1.AllowResize = false;
			gridViewCheckBoxColumn1.FieldName = "Visible";
			gridViewCheckBoxColumn1.HeaderText = "DISPLAY ON SCREEN";
			gridViewCheckBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewCheckBoxColumn1.IsVisible = false;
			gridViewCheckBoxColumn1.MinWidth = 140;
			gridViewCheckBoxColumn1.Name = "Visible";
			gridViewCheckBoxColumn1.VisibleInColumnChooser = false;
			gridViewCheckBoxColumn1.Width = 140;
			gridViewCheckBoxColumn2.AllowResize = false;
			gridViewCheckBoxColumn2.FieldName = "Printed";
			gridViewCheckBoxColumn2.HeaderText = "DISPLAY ON REPORTS";
			gridViewCheckBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewCheckBoxColumn2.MinWidth = 160;
			gridViewCheckBoxColumn2.Name = "Printed";
			gridViewCheckBoxColumn2.Width = 160;
			gridViewTextBoxColumn3.FieldName = "Name";
			gridViewTextBoxColumn3.HeaderText = "SECTION NAME";
			gridViewTextBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn3.MinWidth = 110;
			gridViewTextBoxColumn3.Name = "Name";
			gridViewTextBoxColumn3.Width = 121;
			gridViewComboBoxColumn3.AllowResize = false;
			gridViewComboBoxColumn3.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			gridViewComboBoxColumn3.FieldName = "Type";
			gridViewComboBoxColumn3.HeaderText = "TYPE";
			gridViewComboBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn3.MinWidth = 80;
			gridViewComboBoxColumn3.Name = "Type";
			gridViewComboBoxColumn3.Width = 80;
			customDeleteColumn2.AllowResize = false;
			customDeleteColumn2.AllowSort = false;
			customDeleteColumn2.HeaderText = "";
			customDeleteColumn2.MaxWidth = 30;
			customDeleteColumn2.MinWidth = 30;
			customDeleteColumn2.Name = "Delete";
			customDeleteColumn2.Width = 30;
			this.grdCustomControls.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			gridViewComboBoxColumn1,
			gridViewComboBoxColumn2,
			gridViewCheckBoxColumn1,
			gridViewCheckBoxColumn2,
			gridViewTextBoxColumn3,
			gridViewComboBoxColumn3,
			customDeleteColumn2});
			this.grdCustomControls.MasterTemplate.EnableFiltering = true;
			this.grdCustomControls.MasterTemplate.EnableGrouping = false;
			this.grdCustomControls.MasterTemplate.ShowFilteringRow = false;
			this.grdCustomControls.MasterTemplate.ShowHeaderCellButtons = true;
			this.grdCustomControls.MasterTemplate.ShowRowHeaderColumn = false;
			this.grdCustomControls.Name = "grdCustomControls";
			this.grdCustomControls.ShowHeaderCellButtons = true;
			this.grdCustomControls.Size = new System.Drawing.Size(512, 467);
			this.grdCustomControls.StandardTab = true;
			this.grdCustomControls.TabIndex = 22;
			this.grdCustomControls.Text = "cxGridView1";
			this.grdCustomControls.ThemeName = "AlmevanTheme";
			this.grdCustomControls.AddClick += new System.EventHandler<System.EventArgs>(this.grdCustomControls_AddClick);
			this.grdCustomControls.RowAdded += new System.EventHandler<Telerik.WinControls.UI.GridViewRowEventArgs>(this.grdCustomControls_RowAdded);
			this.grdCustomControls.RowRemoved += new System.EventHandler<System.EventArgs>(this.grdCustomControls_RowRemoved);
			this.grdCustomControls.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdCustomControls_RowSelectionChanged);
			this.grdCustomControls.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdCustomControls_DeleteAll_Clicked);
			this.grdCustomControls.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdCustomControls_CellEditorInitialized);
			// 
			// sptCustomControlDetails
			// 
			this.sptCustomControlDetails.AccessibleName = "sptCustomControlDetails";
			this.sptCustomControlDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sptCustomControlDetails.Location = new System.Drawing.Point(0, 0);
			this.sptCustomControlDetails.Name = "sptCustomControlDetails";
			this.sptCustomControlDetails.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// sptCustomControlDetails.Panel1
			// 
			this.sptCustomControlDetails.Panel1.Controls.Add(this.tabCustomControlDetails);
			// 
			// sptCustomControlDetails.Panel2
			// 
			this.sptCustomControlDetails.Panel2.Controls.Add(this.tabSubCustomControlDetails);
			this.sptCustomControlDetails.Size = new System.Drawing.Size(150, 46);
			this.sptCustomControlDetails.SplitterDistance = 25;
			this.sptCustomControlDetails.TabIndex = 23;
			// 
			// tabCustomControlDetails
			// 
			this.tabCustomControlDetails.AccessibleName = "tabCustomControlDetails";
			this.tabCustomControlDetails.Controls.Add(this.tabCustomControlDetailsPage);
			this.tabCustomControlDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabCustomControlDetails.Location = new System.Drawing.Point(0, 0);
			this.tabCustomControlDetails.Margin = new System.Windows.Forms.Padding(0);
			this.tabCustomControlDetails.Name = "tabCustomControlDetails";
			this.tabCustomControlDetails.SelectedIndex = 0;
			this.tabCustomControlDetails.SelectedTab = this.tabCustomControlDetailsPage;
			this.tabCustomControlDetails.Size = new System.Drawing.Size(150, 25);
			this.tabCustomControlDetails.TabIndex = 24;
			this.tabCustomControlDetails.Text = "tabControl1";
			// 
			// tabCustomControlDetailsPage
			// 
			this.tabCustomControlDetailsPage.AccessibleName = "tabCustomControlDetailsPage";
			this.tabCustomControlDetailsPage.BackColor = System.Drawing.Color.White;
			this.tabCustomControlDetailsPage.Controls.Add(this.grdCustomColumns);
			this.tabCustomControlDetailsPage.Displayed = true;
			this.tabCustomControlDetailsPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabCustomControlDetailsPage.ImageIndex = -1;
			this.tabCustomControlDetailsPage.IsHighlighted = false;
			this.tabCustomControlDetailsPage.Location = new System.Drawing.Point(4, 30);
			this.tabCustomControlDetailsPage.Margin = new System.Windows.Forms.Padding(0);
			this.tabCustomControlDetailsPage.Name = "tabCustomControlDetailsPage";
			this.tabCustomControlDetailsPage.Size = new System.Drawing.Size(142, 0);
			this.tabCustomControlDetailsPage.TabIndex = 0;
			this.tabCustomControlDetailsPage.Text = "CustomControlDetails";
			// 
			// grdCustomColumns
			// 
			this.grdCustomColumns.AccessibleName = "grdCustomColumns";
			this.grdCustomColumns.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.grdCustomColumns.AddRowOnAddClick = true;
			this.grdCustomColumns.AllowCellReadOnlyStyle = true;
			this.grdCustomColumns.AllowUserToAddRows = true;
			this.grdCustomColumns.AllowUserToDeleteRows = true;
			this.grdCustomColumns.DeleteRowOnDeleteClick = true;
			this.grdCustomColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdCustomColumns.EnterKeyMode = Telerik.WinControls.UI.RadGridViewEnterKeyMode.EnterMovesToNextCell;
			this.grdCustomColumns.Location = new System.Drawing.Point(0, 0);
			// 
			// 
			// 
			this.grdCustomColumns.MasterTemplate.AllowAddNewRow = false;
			this.grdCustomColumns.MasterTemplate.AllowCellContextMenu = false;
			this.grdCustomColumns.MasterTemplate.AllowColumnChooser = false;
			this.grdCustomColumns.MasterTemplate.AllowColumnHeaderContextMenu = false;
			this.grdCustomColumns.MasterTemplate.AllowColumnReorder = false;
			this.grdCustomColumns.MasterTemplate.AllowRowResize = false;
			this.grdCustomColumns.MasterTemplate.AutoGenerateColumns = false;
			gridViewComboBoxColumn4.AllowResize = false;
			gridViewComboBoxColumn4.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			gridViewComboBoxColumn4.FieldName = "Sequence";
			gridViewComboBoxColumn4.HeaderText = "SEQ";
			gridViewComboBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn4.MinWidth = 55;
			gridViewComboBoxColumn4.Name = "Sequence";
			gridViewComboBoxColumn4.Width = 55;
			gridViewCheckBoxColumn3.AllowFiltering = false;
			gridViewCheckBoxColumn3.AllowResize = false;
			gridViewCheckBoxColumn3.FieldName = "Visible";
			gridViewCheckBoxColumn3.HeaderText = "DISPLAY ON SCREEN";
			gridViewCheckBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewCheckBoxColumn3.IsVisible = false;
			gridViewCheckBoxColumn3.MinWidth = 140;
			gridViewCheckBoxColumn3.Name = "Visible";
			gridViewCheckBoxColumn3.VisibleInColumnChooser = false;
			gridViewCheckBoxColumn3.Width = 140;
			gridViewCheckBoxColumn4.AllowResize = false;
			gridViewCheckBoxColumn4.FieldName = "Printed";
			gridViewCheckBoxColumn4.HeaderText = "DISPLAY ON REPORTS";
			gridViewCheckBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewCheckBoxColumn4.MinWidth = 160;
			gridViewCheckBoxColumn4.Name = "Printed";
			gridViewCheckBoxColumn4.Width = 160;
			gridViewTextBoxColumn4.FieldName = "DisplayName";
			gridViewTextBoxColumn4.HeaderText = "COLUMN NAME";
			gridViewTextBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn4.MinWidth = 110;
			gridViewTextBoxColumn4.Name = "DisplayName";
			gridViewTextBoxColumn4.Width = 110;
			gridViewComboBoxColumn5.AllowResize = false;
			gridViewComboBoxColumn5.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			gridViewComboBoxColumn5.FieldName = "Type";
			gridViewComboBoxColumn5.HeaderText = "COLUMN TYPE";
			gridViewComboBoxColumn5.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn5.MinWidth = 120;
			gridViewComboBoxColumn5.Name = "Type";
			gridViewComboBoxColumn5.Width = 120;
			customDeleteColumn3.AllowResize = false;
			customDeleteColumn3.AllowSort = false;
			customDeleteColumn3.HeaderText = "";
			customDeleteColumn3.MaxWidth = 30;
			customDeleteColumn3.MinWidth = 30;
			customDeleteColumn3.Name = "Delete";
			customDeleteColumn3.Width = 30;
			this.grdCustomColumns.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			gridViewComboBoxColumn4,
			gridViewCheckBoxColumn3,
			gridViewCheckBoxColumn4,
			gridViewTextBoxColumn4,
			gridViewComboBoxColumn5,
			customDeleteColumn3});
			this.grdCustomColumns.MasterTemplate.EnableFiltering = true;
			this.grdCustomColumns.MasterTemplate.EnableGrouping = false;
			this.grdCustomColumns.MasterTemplate.ShowFilteringRow = false;
			this.grdCustomColumns.MasterTemplate.ShowHeaderCellButtons = true;
			this.grdCustomColumns.MasterTemplate.ShowRowHeaderColumn = false;
			this.grdCustomColumns.Name = "grdCustomColumns";
			this.grdCustomColumns.ShowHeaderCellButtons = true;
			this.grdCustomColumns.Size = new System.Drawing.Size(142, 0);
			this.grdCustomColumns.TabIndex = 0;
			this.grdCustomColumns.Text = "cxGridView1";
			this.grdCustomColumns.ThemeName = "AlmevanTheme";
			this.grdCustomColumns.RowAdded += new System.EventHandler<Telerik.WinControls.UI.GridViewRowEventArgs>(this.grdCustomColumns_RowAdded);
			this.grdCustomColumns.RowRemoved += new System.EventHandler<System.EventArgs>(this.grdCustomColumns_RowRemoved);
			this.grdCustomColumns.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdCustomColumns_RowSelectionChanged);
			this.grdCustomColumns.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdCustomColumns_DeleteAll_Clicked);
			this.grdCustomColumns.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdCustomColumns_CellEditorInitialized);
			// 
			// btnDelete
			// 
			this.btnDelete.AccessibleName = "btnDelete";
			this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnDelete.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
			this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnDelete.Enabled = false;
			this.btnDelete.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.btnDelete.FlatAppearance.BorderSize = 0;
			this.btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDelete.Font = new System.Drawing.Font("Arial", 8.25F);
			this.btnDelete.ForeColor = System.Drawing.Color.White;
			this.btnDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnDelete.Location = new System.Drawing.Point(234, 8);
			this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(74, 24);
			this.btnDelete.TabIndex = 6;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnNew
			// 
			this.btnNew.AccessibleName = "btnNew";
			this.btnNew.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnNew.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
			this.btnNew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnNew.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.btnNew.FlatAppearance.BorderSize = 0;
			this.btnNew.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
			this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNew.Font = new System.Drawing.Font("Arial", 8.25F);
			this.btnNew.ForeColor = System.Drawing.Color.White;
			this.btnNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnNew.Location = new System.Drawing.Point(3, 8);
			this.btnNew.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(74, 24);
			this.btnNew.TabIndex = 4;
			this.btnNew.Text = "New...";
			this.btnNew.UseVisualStyleBackColor = true;
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnRename
			// 
			this.btnRename.AccessibleName = "btnRename";
			this.btnRename.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnRename.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
			this.btnRename.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnRename.Enabled = false;
			this.btnRename.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.btnRename.FlatAppearance.BorderSize = 0;
			this.btnRename.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
			this.btnRename.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRename.Font = new System.Drawing.Font("Arial", 8.25F);
			this.btnRename.ForeColor = System.Drawing.Color.White;
			this.btnRename.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnRename.Location = new System.Drawing.Point(80, 8);
			this.btnRename.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
			this.btnRename.Name = "btnRename";
			this.btnRename.Size = new System.Drawing.Size(74, 24);
			this.btnRename.TabIndex = 5;
			this.btnRename.Text = "Rename...";
			this.btnRename.UseVisualStyleBackColor = true;
			this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.AccessibleName = "btnCopy";
			this.btnCopy.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnCopy.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
			this.btnCopy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnCopy.Enabled = false;
			this.btnCopy.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.btnCopy.FlatAppearance.BorderSize = 0;
			this.btnCopy.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
			this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCopy.Font = new System.Drawing.Font("Arial", 8.25F);
			this.btnCopy.ForeColor = System.Drawing.Color.White;
			this.btnCopy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCopy.Location = new System.Drawing.Point(157, 8);
			this.btnCopy.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(74, 24);
			this.btnCopy.TabIndex = 11;
			this.btnCopy.Text = "Copy...";
			this.btnCopy.UseVisualStyleBackColor = true;
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// flpTemplatesActions
			// 
			this.flpTemplatesActions.AccessibleName = "flpTemplatesActions";
			this.flpTemplatesActions.Controls.Add(this.btnNew);
			this.flpTemplatesActions.Controls.Add(this.btnRename);
			this.flpTemplatesActions.Controls.Add(this.btnCopy);
			this.flpTemplatesActions.Controls.Add(this.btnDelete);
			this.flpTemplatesActions.Controls.Add(this.btnEditTemplates);
			this.flpTemplatesActions.Location = new System.Drawing.Point(0, 522);
			this.flpTemplatesActions.Name = "flpTemplatesActions";
			this.flpTemplatesActions.Size = new System.Drawing.Size(391, 40);
			this.flpTemplatesActions.TabIndex = 12;
			this.flpTemplatesActions.WrapContents = false;
			// 
			// btnEditTemplates
			// 
			this.btnEditTemplates.AccessibleName = "btnEditTemplates";
			this.btnEditTemplates.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
			this.btnEditTemplates.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnEditTemplates.AutoSize = true;
			this.btnEditTemplates.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
			this.btnEditTemplates.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.btnEditTemplates.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
			this.btnEditTemplates.Location = new System.Drawing.Point(311, 13);
			this.btnEditTemplates.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
			this.btnEditTemplates.Name = "btnEditTemplates";
			this.btnEditTemplates.Size = new System.Drawing.Size(77, 13);
			this.btnEditTemplates.TabIndex = 12;
			this.btnEditTemplates.TabStop = true;
			this.btnEditTemplates.Text = "Edit Templates";
			this.btnEditTemplates.Visible = false;
			this.btnEditTemplates.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
			this.btnEditTemplates.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnEditTemplates_LinkClicked);
			// 
			// CustomTemplateEditor
			// 
			this.AcceptButton = this.btnOk;
			this.AccessibleName = "CustomTemplateEditor";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(865, 562);
			this.Controls.Add(this.flpTemplatesActions);
			this.Controls.Add(this.sptMain);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(600, 480);
			this.Name = "CustomTemplateEditor";
			this.Text = "Manage Extra Content Templates";
			this.Resize += new System.EventHandler(this.CustomTemplateEditor_Resize);
			this.tabTemplates.ResumeLayout(false);
			this.tabTemplatesPage.ResumeLayout(false);
			this.ctxTemplate.ResumeLayout(false);
			this.tabSubCustomControlDetails.ResumeLayout(false);
			this.tabSubCustomControlDetailsPage.ResumeLayout(false);
			this.panCustomColumnsTableValues.ResumeLayout(false);
			this.panCustomColumnsTableValues.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdCustomColumnsPossibleValues.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdCustomColumnsPossibleValues)).EndInit();
			this.sptMain.Panel1.ResumeLayout(false);
			this.sptMain.Panel2.ResumeLayout(false);
			this.sptMain.ResumeLayout(false);
			this.tabCustomControls.ResumeLayout(false);
			this.tabCustomControlsPage.ResumeLayout(false);
			this.sptCustomControls.Panel1.ResumeLayout(false);
			this.sptCustomControls.Panel2.ResumeLayout(false);
			this.sptCustomControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdCustomControls.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdCustomControls)).EndInit();
			this.sptCustomControlDetails.Panel1.ResumeLayout(false);
			this.sptCustomControlDetails.Panel2.ResumeLayout(false);
			this.sptCustomControlDetails.ResumeLayout(false);
			this.tabCustomControlDetails.ResumeLayout(false);
			this.tabCustomControlDetailsPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdCustomColumns.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdCustomColumns)).EndInit();
			this.flpTemplatesActions.ResumeLayout(false);
			this.flpTemplatesActions.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private Button btnCancel;
		private Button btnOk;
		private TabControl tabTemplates;
		private TabPage tabTemplatesPage;
		private System.Windows.Forms.SplitContainer sptMain;
		private System.Windows.Forms.SplitContainer sptCustomControlDetails;
		private TabControl tabCustomControlDetails;
		private TabPage tabCustomControlDetailsPage;
		private System.Windows.Forms.ListBox lstTemplates;
		private TabControl tabSubCustomControlDetails;
		private TabPage tabSubCustomControlDetailsPage;
		private Button btnDelete;
		private Button btnNew;
		private System.Windows.Forms.SplitContainer sptCustomControls;
		private TabControl tabCustomControls;
		private TabPage tabCustomControlsPage;
		private System.Windows.Forms.ContextMenuStrip ctxTemplate;
		private System.Windows.Forms.ToolStripMenuItem ctxTemplateNew;
		private System.Windows.Forms.ToolStripMenuItem ctxTemplateRename;
		private System.Windows.Forms.ToolStripMenuItem ctxTemplateDelete;
		private Button btnRename;
		private System.Windows.Forms.Panel panCustomColumnsTableValues;
		private System.Windows.Forms.ComboBox cbxCustomColumnsTableValues;
		private System.Windows.Forms.Label lblCustomColumnsTableValues;
		private System.Windows.Forms.Label lblCustomColumnsTableValuesMessage;
		private CxGridView grdCustomControls;
		private CxGridView grdCustomColumns;
		private CxGridView grdCustomColumnsPossibleValues;
		private Button btnCopy;
		private System.Windows.Forms.ToolStripMenuItem ctxTemplateCopy;
		private System.Windows.Forms.FlowLayoutPanel flpTemplatesActions;
		private LinkLabel btnEditTemplates;
	}
}
