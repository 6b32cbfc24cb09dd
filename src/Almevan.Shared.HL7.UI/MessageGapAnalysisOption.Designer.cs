namespace Almevan.Shared.HL7.UI
{
	partial class MessageGapAnalysisOption
	{
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn3 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn4 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
			Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn5 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn6 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn7 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn8 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn9 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn10 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn11 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn12 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn2 = new Almevan.Shared.UI.CustomDeleteColumn();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageGapAnalysisOption));
			this.btnCancel = new Almevan.Shared.UI.Button();
			this.btnOk = new Almevan.Shared.UI.Button();
			this.tabControlOption = new Almevan.Shared.UI.TabControl();
			this.tabPageReferenceProfile = new Almevan.Shared.UI.TabPage();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.tabReference = new Almevan.Shared.UI.TabControl();
			this.tabReferencePage = new Almevan.Shared.UI.TabPage();
			this.trvReferenceLibrary = new Almevan.Shared.UI.CtxTreeView();
			this.chkUseReferenceSpecification = new System.Windows.Forms.CheckBox();
			this.tlpLocalServerChoice = new System.Windows.Forms.TableLayoutPanel();
			this.btnReferenceLibraryBrowse = new Almevan.Shared.UI.CommonActionButton();
			this.panUseLocal = new System.Windows.Forms.Panel();
			this.rbUseLocal = new System.Windows.Forms.RadioButton();
			this.panUseServer = new System.Windows.Forms.Panel();
			this.rbUseServer = new System.Windows.Forms.RadioButton();
			this.lblUseLocal = new System.Windows.Forms.Label();
			this.txtReferenceLibraryPath = new System.Windows.Forms.TextBox();
			this.tabMessageComparisonPage = new Almevan.Shared.UI.TabPage();
			this.grdFields = new Almevan.Shared.UI.CxGridView();
			this.panCompareBy_Field = new System.Windows.Forms.Panel();
			this.radCompareBy_Field = new System.Windows.Forms.RadioButton();
			this.panCompareBy_Position = new System.Windows.Forms.Panel();
			this.radCompareBy_Position = new System.Windows.Forms.RadioButton();
			this.lblCompareBy = new System.Windows.Forms.Label();
			this.tabPageFilters = new Almevan.Shared.UI.TabPage();
			this.grdFilters = new Almevan.Shared.UI.CxGridView();
			this.flpBasicAdvancedMode = new System.Windows.Forms.FlowLayoutPanel();
			this.btnAdvancedMode = new Almevan.Shared.UI.LinkLabel();
			this.btnBasicMode = new Almevan.Shared.UI.LinkLabel();
			this.panFilterExclude = new System.Windows.Forms.Panel();
			this.rbFilterExclude = new Almevan.Shared.UI.CxRadioButton();
			this.panFilterInclude = new System.Windows.Forms.Panel();
			this.rbFilterInclude = new Almevan.Shared.UI.CxRadioButton();
			this.tabPageSettings = new Almevan.Shared.UI.TabPage();
			this.flpMaximumDifferences = new System.Windows.Forms.FlowLayoutPanel();
			this.chkMaximumDifferences = new System.Windows.Forms.CheckBox();
			this.txtMaximumDifferences = new System.Windows.Forms.TextBox();
			this.lblMaximumDifferenceCount = new System.Windows.Forms.Label();
			this.ckIgnoreWhiteSpace = new System.Windows.Forms.CheckBox();
			this.chkCompareSegmentPosition = new System.Windows.Forms.CheckBox();
			this.chkIncludeLeadingZerosExample = new System.Windows.Forms.Label();
			this.chkIncludeLeadingZeros = new System.Windows.Forms.CheckBox();
			this.ckCaseSensitiveComparison = new System.Windows.Forms.CheckBox();
			this.ckIgnoreEmptyFields = new System.Windows.Forms.CheckBox();
			this.ckAutoApplyChanges = new System.Windows.Forms.CheckBox();
			this.flpActions = new System.Windows.Forms.FlowLayoutPanel();
			this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tabControlOption.SuspendLayout();
			this.tabPageReferenceProfile.SuspendLayout();
			this.tlpMain.SuspendLayout();
			this.tabReference.SuspendLayout();
			this.tabReferencePage.SuspendLayout();
			this.tlpLocalServerChoice.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnReferenceLibraryBrowse)).BeginInit();
			this.panUseLocal.SuspendLayout();
			this.panUseServer.SuspendLayout();
			this.tabMessageComparisonPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdFields)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFields.MasterTemplate)).BeginInit();
			this.panCompareBy_Field.SuspendLayout();
			this.panCompareBy_Position.SuspendLayout();
			this.tabPageFilters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdFilters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFilters.MasterTemplate)).BeginInit();
			this.flpBasicAdvancedMode.SuspendLayout();
			this.panFilterExclude.SuspendLayout();
			this.panFilterInclude.SuspendLayout();
			this.tabPageSettings.SuspendLayout();
			this.flpMaximumDifferences.SuspendLayout();
			this.flpActions.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleName = "btnCancel";
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(615, 8);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.AccessibleName = "btnOk";
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
			this.btnOk.Location = new System.Drawing.Point(693, 8);
			this.btnOk.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tabControlOption
			// 
			this.tabControlOption.AccessibleName = "tabControlOption";
			this.tabControlOption.Controls.Add(this.tabPageReferenceProfile);
			this.tabControlOption.Controls.Add(this.tabMessageComparisonPage);
			this.tabControlOption.Controls.Add(this.tabPageFilters);
			this.tabControlOption.Controls.Add(this.tabPageSettings);
			this.tabControlOption.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlOption.Location = new System.Drawing.Point(8, 10);
			this.tabControlOption.Margin = new System.Windows.Forms.Padding(0);
			this.tabControlOption.Name = "tabControlOption";
			this.tabControlOption.SelectedIndex = 0;
			this.tabControlOption.SelectedTab = this.tabPageReferenceProfile;
			this.tabControlOption.Size = new System.Drawing.Size(768, 313);
			this.tabControlOption.TabIndex = 2;
			this.tabControlOption.Text = "tabControl1";
			this.tabControlOption.SelectedIndexChanging += new System.EventHandler<Almevan.Shared.UI.SelectedIndexChangingEventArgs>(this.tabControlOption_SelectedIndexChanging);
			// 
			// tabPageReferenceProfile
			// 
			this.tabPageReferenceProfile.AccessibleName = "tabPageReferenceProfile";
			this.tabPageReferenceProfile.BackColor = System.Drawing.Color.White;
			this.tabPageReferenceProfile.Controls.Add(this.tlpMain);
			this.tabPageReferenceProfile.Displayed = true;
			this.tabPageReferenceProfile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPageReferenceProfile.ImageIndex = -1;
			this.tabPageReferenceProfile.IsHighlighted = false;
			this.tabPageReferenceProfile.Location = new System.Drawing.Point(4, 30);
			this.tabPageReferenceProfile.Name = "tabPageReferenceProfile";
			this.tabPageReferenceProfile.Size = new System.Drawing.Size(760, 279);
			this.tabPageReferenceProfile.TabIndex = 2;
			this.tabPageReferenceProfile.Text = "Reference Profile";
			// 
			// tlpMain
			// 
			this.tlpMain.AccessibleName = "tlpMain";
			this.tlpMain.ColumnCount = 2;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.Controls.Add(this.tabReference, 1, 2);
			this.tlpMain.Controls.Add(this.chkUseReferenceSpecification, 0, 0);
			this.tlpMain.Controls.Add(this.tlpLocalServerChoice, 1, 1);
			this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.Padding = new System.Windows.Forms.Padding(8);
			this.tlpMain.RowCount = 3;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.Size = new System.Drawing.Size(760, 279);
			this.tlpMain.TabIndex = 1;
			// 
			// tabReference
			// 
			this.tabReference.Controls.Add(this.tabReferencePage);
			this.tabReference.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabReference.Location = new System.Drawing.Point(28, 87);
			this.tabReference.Margin = new System.Windows.Forms.Padding(0);
			this.tabReference.Name = "tabReference";
			this.tabReference.SelectedIndex = 0;
			this.tabReference.SelectedTab = this.tabReferencePage;
			this.tabReference.Size = new System.Drawing.Size(724, 184);
			this.tabReference.TabIndex = 2;
			this.tabReference.Text = "tabControl1";
			// 
			// tabReferencePage
			// 
			this.tabReferencePage.AccessibleName = "tabReferencePage";
			this.tabReferencePage.BackColor = System.Drawing.Color.White;
			this.tabReferencePage.Controls.Add(this.trvReferenceLibrary);
			this.tabReferencePage.Displayed = true;
			this.tabReferencePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabReferencePage.ImageIndex = -1;
			this.tabReferencePage.IsHighlighted = false;
			this.tabReferencePage.Location = new System.Drawing.Point(4, 30);
			this.tabReferencePage.Name = "tabReferencePage";
			this.tabReferencePage.Size = new System.Drawing.Size(716, 150);
			this.tabReferencePage.TabIndex = 0;
			this.tabReferencePage.Text = "Profiles";
			// 
			// trvReferenceLibrary
			// 
			this.trvReferenceLibrary.AccessibleName = "trvReferenceLibrary";
			this.trvReferenceLibrary.BackColor = System.Drawing.Color.White;
			this.trvReferenceLibrary.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.trvReferenceLibrary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvReferenceLibrary.DrawDefault = true;
			this.trvReferenceLibrary.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			this.trvReferenceLibrary.EnabledMultiSelection = false;
			this.trvReferenceLibrary.HideSelection = false;
			this.trvReferenceLibrary.Indent = 18;
			this.trvReferenceLibrary.Location = new System.Drawing.Point(0, 0);
			this.trvReferenceLibrary.Name = "trvReferenceLibrary";
			this.trvReferenceLibrary.ShowNodeToolTips = true;
			this.trvReferenceLibrary.Size = new System.Drawing.Size(716, 150);
			this.trvReferenceLibrary.TabIndex = 0;
			this.trvReferenceLibrary.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvReferenceLibrary_AfterSelect);
			this.trvReferenceLibrary.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvReferenceLibrary_NodeMouseClick);
			// 
			// chkUseReferenceSpecification
			// 
			this.chkUseReferenceSpecification.AccessibleName = "chkUseReferenceSpecification";
			this.chkUseReferenceSpecification.AutoSize = true;
			this.tlpMain.SetColumnSpan(this.chkUseReferenceSpecification, 2);
			this.chkUseReferenceSpecification.Location = new System.Drawing.Point(11, 11);
			this.chkUseReferenceSpecification.Name = "chkUseReferenceSpecification";
			this.chkUseReferenceSpecification.Size = new System.Drawing.Size(124, 17);
			this.chkUseReferenceSpecification.TabIndex = 3;
			this.chkUseReferenceSpecification.Text = "Use reference profile";
			this.chkUseReferenceSpecification.UseVisualStyleBackColor = true;
			// 
			// tlpLocalServerChoice
			// 
			this.tlpLocalServerChoice.AccessibleName = "tlpLocalServerChoice";
			this.tlpLocalServerChoice.AutoSize = true;
			this.tlpLocalServerChoice.ColumnCount = 4;
			this.tlpLocalServerChoice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpLocalServerChoice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpLocalServerChoice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpLocalServerChoice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpLocalServerChoice.Controls.Add(this.btnReferenceLibraryBrowse, 3, 0);
			this.tlpLocalServerChoice.Controls.Add(this.panUseLocal, 0, 0);
			this.tlpLocalServerChoice.Controls.Add(this.panUseServer, 0, 1);
			this.tlpLocalServerChoice.Controls.Add(this.lblUseLocal, 1, 0);
			this.tlpLocalServerChoice.Controls.Add(this.txtReferenceLibraryPath, 2, 0);
			this.tlpLocalServerChoice.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpLocalServerChoice.Location = new System.Drawing.Point(31, 34);
			this.tlpLocalServerChoice.Name = "tlpLocalServerChoice";
			this.tlpLocalServerChoice.RowCount = 2;
			this.tlpLocalServerChoice.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpLocalServerChoice.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpLocalServerChoice.Size = new System.Drawing.Size(718, 50);
			this.tlpLocalServerChoice.TabIndex = 4;
			// 
			// btnReferenceLibraryBrowse
			// 
			this.btnReferenceLibraryBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
			this.btnReferenceLibraryBrowse.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnReferenceLibraryBrowse.Location = new System.Drawing.Point(693, 3);
			this.btnReferenceLibraryBrowse.Name = "btnReferenceLibraryBrowse";
			this.btnReferenceLibraryBrowse.Padding = new System.Windows.Forms.Padding(3);
			this.btnReferenceLibraryBrowse.Size = new System.Drawing.Size(22, 20);
			this.btnReferenceLibraryBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnReferenceLibraryBrowse.TabIndex = 13;
			this.btnReferenceLibraryBrowse.TabStop = false;
			this.btnReferenceLibraryBrowse.ToolTipDuration = 1500;
			this.btnReferenceLibraryBrowse.Click += new System.EventHandler(this.btnReferenceLibraryBrowse_Click);
			// 
			// panUseLocal
			// 
			this.panUseLocal.AccessibleName = "panUseLocal";
			this.panUseLocal.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.panUseLocal.AutoSize = true;
			this.panUseLocal.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panUseLocal.Controls.Add(this.rbUseLocal);
			this.panUseLocal.Location = new System.Drawing.Point(0, 1);
			this.panUseLocal.Margin = new System.Windows.Forms.Padding(0);
			this.panUseLocal.Name = "panUseLocal";
			this.panUseLocal.Size = new System.Drawing.Size(117, 23);
			this.panUseLocal.TabIndex = 0;
			// 
			// rbUseLocal
			// 
			this.rbUseLocal.AccessibleName = "rbUseLocal";
			this.rbUseLocal.AutoSize = true;
			this.rbUseLocal.Location = new System.Drawing.Point(4, 3);
			this.rbUseLocal.Name = "rbUseLocal";
			this.rbUseLocal.Size = new System.Drawing.Size(110, 17);
			this.rbUseLocal.TabIndex = 0;
			this.rbUseLocal.TabStop = true;
			this.rbUseLocal.Text = "From local Library:";
			this.rbUseLocal.UseVisualStyleBackColor = true;
			// 
			// panUseServer
			// 
			this.panUseServer.AccessibleName = "panUseServer";
			this.panUseServer.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.panUseServer.AutoSize = true;
			this.panUseServer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpLocalServerChoice.SetColumnSpan(this.panUseServer, 3);
			this.panUseServer.Controls.Add(this.rbUseServer);
			this.panUseServer.Location = new System.Drawing.Point(0, 26);
			this.panUseServer.Margin = new System.Windows.Forms.Padding(0);
			this.panUseServer.Name = "panUseServer";
			this.panUseServer.Size = new System.Drawing.Size(197, 24);
			this.panUseServer.TabIndex = 1;
			// 
			// rbUseServer
			// 
			this.rbUseServer.AccessibleName = "rbUseServer";
			this.rbUseServer.AutoSize = true;
			this.rbUseServer.Location = new System.Drawing.Point(4, 4);
			this.rbUseServer.Name = "rbUseServer";
			this.rbUseServer.Size = new System.Drawing.Size(190, 17);
			this.rbUseServer.TabIndex = 0;
			this.rbUseServer.TabStop = true;
			this.rbUseServer.Text = "From Workgroup Document Library";
			this.rbUseServer.UseVisualStyleBackColor = true;
			// 
			// lblUseLocal
			// 
			this.lblUseLocal.AccessibleName = "lblUseLocal";
			this.lblUseLocal.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblUseLocal.AutoSize = true;
			this.lblUseLocal.Location = new System.Drawing.Point(120, 6);
			this.lblUseLocal.Name = "lblUseLocal";
			this.lblUseLocal.Size = new System.Drawing.Size(67, 13);
			this.lblUseLocal.TabIndex = 2;
			this.lblUseLocal.Text = "From Library:";
			// 
			// txtReferenceLibraryPath
			// 
			this.txtReferenceLibraryPath.AccessibleName = "txtReferenceLibraryPath";
			this.txtReferenceLibraryPath.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtReferenceLibraryPath.Location = new System.Drawing.Point(193, 3);
			this.txtReferenceLibraryPath.Name = "txtReferenceLibraryPath";
			this.txtReferenceLibraryPath.Size = new System.Drawing.Size(494, 20);
			this.txtReferenceLibraryPath.TabIndex = 4;
			// 
			// tabMessageComparisonPage
			// 
			this.tabMessageComparisonPage.AccessibleName = "tabMessageComparisonPage";
			this.tabMessageComparisonPage.BackColor = System.Drawing.Color.White;
			this.tabMessageComparisonPage.Controls.Add(this.grdFields);
			this.tabMessageComparisonPage.Controls.Add(this.panCompareBy_Field);
			this.tabMessageComparisonPage.Controls.Add(this.panCompareBy_Position);
			this.tabMessageComparisonPage.Controls.Add(this.lblCompareBy);
			this.tabMessageComparisonPage.Displayed = true;
			this.tabMessageComparisonPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMessageComparisonPage.ImageIndex = -1;
			this.tabMessageComparisonPage.IsHighlighted = false;
			this.tabMessageComparisonPage.Location = new System.Drawing.Point(4, 30);
			this.tabMessageComparisonPage.Name = "tabMessageComparisonPage";
			this.tabMessageComparisonPage.Size = new System.Drawing.Size(760, 279);
			this.tabMessageComparisonPage.TabIndex = 0;
			this.tabMessageComparisonPage.Text = "Message Comparisons";
			// 
			// grdFields
			// 
			this.grdFields.AccessibleName = "grdFields";
			this.grdFields.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.grdFields.AllowUserToAddRows = true;
			this.grdFields.AllowUserToDeleteRows = true;
			this.grdFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grdFields.BackColor = System.Drawing.Color.White;
			this.grdFields.DeleteRowOnDeleteClick = true;
			this.grdFields.DrawBorders = true;
			this.grdFields.EnableCustomSorting = true;
			this.grdFields.Enabled = false;
			this.grdFields.Location = new System.Drawing.Point(32, 79);
			// 
			// 
			// 
			this.grdFields.MasterTemplate.AllowAddNewRow = false;
			this.grdFields.MasterTemplate.AllowCellContextMenu = false;
			this.grdFields.MasterTemplate.AllowColumnChooser = false;
			this.grdFields.MasterTemplate.AllowColumnHeaderContextMenu = false;
			this.grdFields.MasterTemplate.AllowColumnReorder = false;
			this.grdFields.MasterTemplate.AllowDeleteRow = false;
			this.grdFields.MasterTemplate.AutoGenerateColumns = false;
			this.grdFields.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewComboBoxColumn1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			gridViewComboBoxColumn1.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			gridViewComboBoxColumn1.FieldName = "Segment";
			gridViewComboBoxColumn1.HeaderText = "SEGMENT";
			gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn1.MinWidth = 80;
			gridViewComboBoxColumn1.Name = "Segment";
			gridViewComboBoxColumn1.Width = 119;
			gridViewComboBoxColumn2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			gridViewComboBoxColumn2.FieldName = "Field";
			gridViewComboBoxColumn2.HeaderText = "FIELD";
			gridViewComboBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn2.MinWidth = 70;
			gridViewComboBoxColumn2.Name = "Field";
			gridViewComboBoxColumn2.Width = 185;
			gridViewComboBoxColumn3.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			gridViewComboBoxColumn3.FieldName = "Component";
			gridViewComboBoxColumn3.HeaderText = "COMPONENT";
			gridViewComboBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn3.MinWidth = 110;
			gridViewComboBoxColumn3.Name = "Component";
			gridViewComboBoxColumn3.Width = 185;
			gridViewComboBoxColumn4.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			gridViewComboBoxColumn4.FieldName = "SubComponent";
			gridViewComboBoxColumn4.HeaderText = "SUB-COMPONENT";
			gridViewComboBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn4.MinWidth = 125;
			gridViewComboBoxColumn4.Name = "SubComponent";
			gridViewComboBoxColumn4.Width = 207;
			customDeleteColumn1.AllowResize = false;
			customDeleteColumn1.AllowSort = false;
			customDeleteColumn1.HeaderText = "";
			customDeleteColumn1.MaxWidth = 32;
			customDeleteColumn1.MinWidth = 32;
			customDeleteColumn1.Name = "Delete";
			customDeleteColumn1.Width = 32;
			this.grdFields.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			gridViewComboBoxColumn1,
			gridViewComboBoxColumn2,
			gridViewComboBoxColumn3,
			gridViewComboBoxColumn4,
			customDeleteColumn1});
			this.grdFields.MasterTemplate.EnableCustomSorting = true;
			this.grdFields.MasterTemplate.EnableGrouping = false;
			this.grdFields.MasterTemplate.ShowFilteringRow = false;
			this.grdFields.MasterTemplate.ShowRowHeaderColumn = false;
			this.grdFields.Name = "grdFields";
			// 
			// 
			// 
			this.grdFields.RootElement.ControlBounds = new System.Drawing.Rectangle(32, 79, 240, 150);
			this.grdFields.RootElement.Enabled = false;
			this.grdFields.Size = new System.Drawing.Size(725, 197);
			this.grdFields.TabIndex = 7;
			this.grdFields.ThemeName = "AlmevanTheme";
			this.grdFields.AddClick += new System.EventHandler<System.EventArgs>(this.grdFields_AddClick);
			this.grdFields.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdFields_DeleteAll_Clicked);
			this.grdFields.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdFields_CellEditorInitialized);
			this.grdFields.CustomSorting += new Telerik.WinControls.UI.GridViewCustomSortingEventHandler(this.grdFields_CustomSorting);
			// 
			// panCompareBy_Field
			// 
			this.panCompareBy_Field.AccessibleName = "panCompareBy_Field";
			this.panCompareBy_Field.Controls.Add(this.radCompareBy_Field);
			this.panCompareBy_Field.Location = new System.Drawing.Point(14, 52);
			this.panCompareBy_Field.Name = "panCompareBy_Field";
			this.panCompareBy_Field.Size = new System.Drawing.Size(107, 21);
			this.panCompareBy_Field.TabIndex = 6;
			// 
			// radCompareBy_Field
			// 
			this.radCompareBy_Field.AccessibleName = "radCompareBy_Field";
			this.radCompareBy_Field.AutoSize = true;
			this.radCompareBy_Field.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radCompareBy_Field.Location = new System.Drawing.Point(0, 0);
			this.radCompareBy_Field.Name = "radCompareBy_Field";
			this.radCompareBy_Field.Size = new System.Drawing.Size(107, 21);
			this.radCompareBy_Field.TabIndex = 0;
			this.radCompareBy_Field.TabStop = true;
			this.radCompareBy_Field.Text = "Field values";
			this.radCompareBy_Field.UseVisualStyleBackColor = true;
			// 
			// panCompareBy_Position
			// 
			this.panCompareBy_Position.AccessibleName = "panCompareBy_Position";
			this.panCompareBy_Position.Controls.Add(this.radCompareBy_Position);
			this.panCompareBy_Position.Location = new System.Drawing.Point(14, 29);
			this.panCompareBy_Position.Name = "panCompareBy_Position";
			this.panCompareBy_Position.Size = new System.Drawing.Size(107, 21);
			this.panCompareBy_Position.TabIndex = 5;
			// 
			// radCompareBy_Position
			// 
			this.radCompareBy_Position.AccessibleName = "radCompareBy_Position";
			this.radCompareBy_Position.AutoSize = true;
			this.radCompareBy_Position.Checked = true;
			this.radCompareBy_Position.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radCompareBy_Position.Location = new System.Drawing.Point(0, 0);
			this.radCompareBy_Position.Name = "radCompareBy_Position";
			this.radCompareBy_Position.Size = new System.Drawing.Size(107, 21);
			this.radCompareBy_Position.TabIndex = 0;
			this.radCompareBy_Position.TabStop = true;
			this.radCompareBy_Position.Text = "Message position";
			this.radCompareBy_Position.UseVisualStyleBackColor = true;
			// 
			// lblCompareBy
			// 
			this.lblCompareBy.AccessibleName = "lblCompareBy";
			this.lblCompareBy.AutoSize = true;
			this.lblCompareBy.Location = new System.Drawing.Point(11, 12);
			this.lblCompareBy.Name = "lblCompareBy";
			this.lblCompareBy.Size = new System.Drawing.Size(137, 13);
			this.lblCompareBy.TabIndex = 4;
			this.lblCompareBy.Text = "Match messages based on:";
			// 
			// tabPageFilters
			// 
			this.tabPageFilters.AccessibleName = "tabPageFilters";
			this.tabPageFilters.BackColor = System.Drawing.Color.White;
			this.tabPageFilters.Controls.Add(this.grdFilters);
			this.tabPageFilters.Controls.Add(this.flpBasicAdvancedMode);
			this.tabPageFilters.Controls.Add(this.panFilterExclude);
			this.tabPageFilters.Controls.Add(this.panFilterInclude);
			this.tabPageFilters.Displayed = true;
			this.tabPageFilters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPageFilters.ImageIndex = -1;
			this.tabPageFilters.IsHighlighted = false;
			this.tabPageFilters.Location = new System.Drawing.Point(4, 30);
			this.tabPageFilters.Name = "tabPageFilters";
			this.tabPageFilters.Size = new System.Drawing.Size(760, 279);
			this.tabPageFilters.TabIndex = 3;
			this.tabPageFilters.Text = "Filters";
			// 
			// grdFilters
			// 
			this.grdFilters.AccessibleName = "grdFilters";
			this.grdFilters.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.grdFilters.AllowBoundModeRowReorder = true;
			this.grdFilters.AllowUserToAddRows = true;
			this.grdFilters.AllowUserToDeleteRows = true;
			this.grdFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grdFilters.BackColor = System.Drawing.Color.White;
			this.grdFilters.DeleteRowOnDeleteClick = true;
			this.grdFilters.DrawBorders = true;
			this.grdFilters.EnableCustomSorting = true;
			this.grdFilters.Location = new System.Drawing.Point(32, 60);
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
			customCheckBoxColumn1.AllowResize = false;
			customCheckBoxColumn1.AllowSort = false;
			customCheckBoxColumn1.FieldName = "Enabled";
			customCheckBoxColumn1.HeaderText = "";
			customCheckBoxColumn1.MaxWidth = 35;
			customCheckBoxColumn1.MinWidth = 35;
			customCheckBoxColumn1.Name = "Enabled";
			customCheckBoxColumn1.Width = 35;
			gridViewComboBoxColumn5.AllowResize = false;
			gridViewComboBoxColumn5.FieldName = "OperatorType";
			gridViewComboBoxColumn5.HeaderText = "AND/OR";
			gridViewComboBoxColumn5.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn5.MaxWidth = 70;
			gridViewComboBoxColumn5.MinWidth = 70;
			gridViewComboBoxColumn5.Name = "OperatorType";
			gridViewComboBoxColumn5.Width = 70;
			gridViewTextBoxColumn1.AllowResize = false;
			gridViewTextBoxColumn1.FieldName = "OpeningParentheses";
			gridViewTextBoxColumn1.HeaderText = "";
			gridViewTextBoxColumn1.MinWidth = 30;
			gridViewTextBoxColumn1.Name = "OpeningParentheses";
			gridViewTextBoxColumn1.Width = 30;
			gridViewComboBoxColumn6.AllowResize = false;
			gridViewComboBoxColumn6.FieldName = "HL7MessageDifferenceSide";
			gridViewComboBoxColumn6.HeaderText = "MESSAGES";
			gridViewComboBoxColumn6.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn6.MinWidth = 85;
			gridViewComboBoxColumn6.Name = "HL7MessageDifferenceSide";
			gridViewComboBoxColumn6.Width = 85;
			gridViewComboBoxColumn7.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			gridViewComboBoxColumn7.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			gridViewComboBoxColumn7.FieldName = "Segment";
			gridViewComboBoxColumn7.HeaderText = "SEGMENT";
			gridViewComboBoxColumn7.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn7.MinWidth = 80;
			gridViewComboBoxColumn7.Name = "Segment";
			gridViewComboBoxColumn7.Width = 80;
			gridViewComboBoxColumn8.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			gridViewComboBoxColumn8.FieldName = "Field";
			gridViewComboBoxColumn8.HeaderText = "FIELD";
			gridViewComboBoxColumn8.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn8.MinWidth = 65;
			gridViewComboBoxColumn8.Name = "Field";
			gridViewComboBoxColumn8.Width = 65;
			gridViewComboBoxColumn9.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			gridViewComboBoxColumn9.FieldName = "Component";
			gridViewComboBoxColumn9.HeaderText = "COMPONENT";
			gridViewComboBoxColumn9.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn9.MinWidth = 105;
			gridViewComboBoxColumn9.Name = "Component";
			gridViewComboBoxColumn9.Width = 105;
			gridViewComboBoxColumn10.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			gridViewComboBoxColumn10.FieldName = "SubComponent";
			gridViewComboBoxColumn10.HeaderText = "SUB-COMPONENT";
			gridViewComboBoxColumn10.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn10.MinWidth = 125;
			gridViewComboBoxColumn10.Name = "SubComponent";
			gridViewComboBoxColumn10.Width = 125;
			gridViewComboBoxColumn11.AllowResize = false;
			gridViewComboBoxColumn11.FieldName = "IsType";
			gridViewComboBoxColumn11.HeaderText = "";
			gridViewComboBoxColumn11.MinWidth = 35;
			gridViewComboBoxColumn11.Name = "IsType";
			gridViewComboBoxColumn11.Width = 35;
			gridViewComboBoxColumn12.AllowResize = false;
			gridViewComboBoxColumn12.FieldName = "OperationType";
			gridViewComboBoxColumn12.HeaderText = "OPERATOR";
			gridViewComboBoxColumn12.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewComboBoxColumn12.MinWidth = 90;
			gridViewComboBoxColumn12.Name = "OperationType";
			gridViewComboBoxColumn12.Width = 90;
			gridViewTextBoxColumn2.FieldName = "Criteria";
			gridViewTextBoxColumn2.HeaderText = "CRITERIA";
			gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn2.MinWidth = 80;
			gridViewTextBoxColumn2.Name = "Criteria";
			gridViewTextBoxColumn2.Width = 80;
			gridViewTextBoxColumn3.AllowResize = false;
			gridViewTextBoxColumn3.FieldName = "ClosingParentheses";
			gridViewTextBoxColumn3.HeaderText = "";
			gridViewTextBoxColumn3.MaxWidth = 30;
			gridViewTextBoxColumn3.MinWidth = 30;
			gridViewTextBoxColumn3.Name = "ClosingParentheses";
			gridViewTextBoxColumn3.Width = 30;
			customDeleteColumn2.AllowResize = false;
			customDeleteColumn2.AllowSort = false;
			customDeleteColumn2.HeaderText = "";
			customDeleteColumn2.MinWidth = 37;
			customDeleteColumn2.Name = "Delete";
			customDeleteColumn2.Width = 37;
			this.grdFilters.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			customCheckBoxColumn1,
			gridViewComboBoxColumn5,
			gridViewTextBoxColumn1,
			gridViewComboBoxColumn6,
			gridViewComboBoxColumn7,
			gridViewComboBoxColumn8,
			gridViewComboBoxColumn9,
			gridViewComboBoxColumn10,
			gridViewComboBoxColumn11,
			gridViewComboBoxColumn12,
			gridViewTextBoxColumn2,
			gridViewTextBoxColumn3,
			customDeleteColumn2});
			this.grdFilters.MasterTemplate.EnableCustomSorting = true;
			this.grdFilters.MasterTemplate.EnableFiltering = true;
			this.grdFilters.MasterTemplate.EnableGrouping = false;
			this.grdFilters.MasterTemplate.ShowFilteringRow = false;
			this.grdFilters.MasterTemplate.ShowRowHeaderColumn = false;
			this.grdFilters.Name = "grdFilters";
			// 
			// 
			// 
			this.grdFilters.RootElement.ControlBounds = new System.Drawing.Rectangle(32, 60, 240, 150);
			this.grdFilters.ShowGroupPanel = false;
			this.grdFilters.Size = new System.Drawing.Size(724, 216);
			this.grdFilters.TabIndex = 2;
			this.grdFilters.Text = "cxGridView1";
			this.grdFilters.ThemeName = "AlmevanTheme";
			this.grdFilters.AddClick += new System.EventHandler<System.EventArgs>(this.grdFilters_AddClick);
			this.grdFilters.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdFilters_DeleteAll_Clicked);
			this.grdFilters.EditorRequired += new Telerik.WinControls.UI.EditorRequiredEventHandler(this.grdFilters_EditorRequired);
			this.grdFilters.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdFilters_CellEditorInitialized);
			this.grdFilters.CustomSorting += new Telerik.WinControls.UI.GridViewCustomSortingEventHandler(this.grdFilters_CustomSorting);
			// 
			// flpBasicAdvancedMode
			// 
			this.flpBasicAdvancedMode.AccessibleName = "flpBasicAdvancedMode";
			this.flpBasicAdvancedMode.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.flpBasicAdvancedMode.AutoSize = true;
			this.flpBasicAdvancedMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flpBasicAdvancedMode.Controls.Add(this.btnAdvancedMode);
			this.flpBasicAdvancedMode.Controls.Add(this.btnBasicMode);
			this.flpBasicAdvancedMode.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flpBasicAdvancedMode.Location = new System.Drawing.Point(595, 41);
			this.flpBasicAdvancedMode.Name = "flpBasicAdvancedMode";
			this.flpBasicAdvancedMode.Size = new System.Drawing.Size(161, 13);
			this.flpBasicAdvancedMode.TabIndex = 5;
			this.flpBasicAdvancedMode.Visible = false;
			// 
			// btnAdvancedMode
			// 
			this.btnAdvancedMode.AccessibleName = "btnAdvancedMode";
			this.btnAdvancedMode.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
			this.btnAdvancedMode.AutoSize = true;
			this.btnAdvancedMode.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
			this.btnAdvancedMode.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.btnAdvancedMode.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
			this.btnAdvancedMode.Location = new System.Drawing.Point(72, 0);
			this.btnAdvancedMode.Name = "btnAdvancedMode";
			this.btnAdvancedMode.Size = new System.Drawing.Size(86, 13);
			this.btnAdvancedMode.TabIndex = 4;
			this.btnAdvancedMode.TabStop = true;
			this.btnAdvancedMode.Text = "Advanced Mode";
			this.btnAdvancedMode.Visible = false;
			this.btnAdvancedMode.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.btnAdvancedMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnAdvancedMode_LinkClicked);
			// 
			// btnBasicMode
			// 
			this.btnBasicMode.AccessibleName = "btnBasicMode";
			this.btnBasicMode.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
			this.btnBasicMode.AutoSize = true;
			this.btnBasicMode.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
			this.btnBasicMode.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.btnBasicMode.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
			this.btnBasicMode.Location = new System.Drawing.Point(3, 0);
			this.btnBasicMode.Name = "btnBasicMode";
			this.btnBasicMode.Size = new System.Drawing.Size(63, 13);
			this.btnBasicMode.TabIndex = 5;
			this.btnBasicMode.TabStop = true;
			this.btnBasicMode.Text = "Basic Mode";
			this.btnBasicMode.Visible = false;
			this.btnBasicMode.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.btnBasicMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnBasicMode_LinkClicked);
			// 
			// panFilterExclude
			// 
			this.panFilterExclude.AccessibleName = "panFilterExclude";
			this.panFilterExclude.AutoSize = true;
			this.panFilterExclude.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panFilterExclude.Controls.Add(this.rbFilterExclude);
			this.panFilterExclude.Location = new System.Drawing.Point(11, 11);
			this.panFilterExclude.Name = "panFilterExclude";
			this.panFilterExclude.Size = new System.Drawing.Size(69, 23);
			this.panFilterExclude.TabIndex = 1;
			// 
			// rbFilterExclude
			// 
			this.rbFilterExclude.AccessibleName = "rbFilterExclude";
			this.rbFilterExclude.AutoSize = true;
			this.rbFilterExclude.Location = new System.Drawing.Point(3, 3);
			this.rbFilterExclude.Name = "rbFilterExclude";
			this.rbFilterExclude.Size = new System.Drawing.Size(63, 17);
			this.rbFilterExclude.TabIndex = 0;
			this.rbFilterExclude.TabStop = true;
			this.rbFilterExclude.Text = "Exclude";
			this.rbFilterExclude.UseVisualStyleBackColor = true;
			// 
			// panFilterInclude
			// 
			this.panFilterInclude.AutoSize = true;
			this.panFilterInclude.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panFilterInclude.Controls.Add(this.rbFilterInclude);
			this.panFilterInclude.Location = new System.Drawing.Point(11, 34);
			this.panFilterInclude.Name = "panFilterInclude";
			this.panFilterInclude.Size = new System.Drawing.Size(66, 23);
			this.panFilterInclude.TabIndex = 0;
			// 
			// rbFilterInclude
			// 
			this.rbFilterInclude.AccessibleName = "rbFilterInclude";
			this.rbFilterInclude.AutoSize = true;
			this.rbFilterInclude.Location = new System.Drawing.Point(3, 3);
			this.rbFilterInclude.Name = "rbFilterInclude";
			this.rbFilterInclude.Size = new System.Drawing.Size(60, 17);
			this.rbFilterInclude.TabIndex = 0;
			this.rbFilterInclude.TabStop = true;
			this.rbFilterInclude.Text = "Include";
			this.rbFilterInclude.UseVisualStyleBackColor = true;
			// 
			// tabPageSettings
			// 
			this.tabPageSettings.BackColor = System.Drawing.Color.White;
			this.tabPageSettings.Controls.Add(this.flpMaximumDifferences);
			this.tabPageSettings.Controls.Add(this.ckIgnoreWhiteSpace);
			this.tabPageSettings.Controls.Add(this.chkCompareSegmentPosition);
			this.tabPageSettings.Controls.Add(this.chkIncludeLeadingZerosExample);
			this.tabPageSettings.Controls.Add(this.chkIncludeLeadingZeros);
			this.tabPageSettings.Controls.Add(this.ckCaseSensitiveComparison);
			this.tabPageSettings.Controls.Add(this.ckIgnoreEmptyFields);
			this.tabPageSettings.Controls.Add(this.ckAutoApplyChanges);
			this.tabPageSettings.Displayed = true;
			this.tabPageSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPageSettings.ImageIndex = -1;
			this.tabPageSettings.IsHighlighted = false;
			this.tabPageSettings.Location = new System.Drawing.Point(4, 30);
			this.tabPageSettings.Name = "tabPageSettings";
			this.tabPageSettings.Size = new System.Drawing.Size(760, 279);
			this.tabPageSettings.TabIndex = 4;
			this.tabPageSettings.Text = "Settings";
			// 
			// flpMaximumDifferences
			// 
			this.flpMaximumDifferences.AccessibleName = "flpMaximumDifferences";
			this.flpMaximumDifferences.Controls.Add(this.chkMaximumDifferences);
			this.flpMaximumDifferences.Controls.Add(this.txtMaximumDifferences);
			this.flpMaximumDifferences.Controls.Add(this.lblMaximumDifferenceCount);
			this.flpMaximumDifferences.Location = new System.Drawing.Point(11, 140);
			this.flpMaximumDifferences.Name = "flpMaximumDifferences";
			this.flpMaximumDifferences.Size = new System.Drawing.Size(409, 20);
			this.flpMaximumDifferences.TabIndex = 39;
			// 
			// chkMaximumDifferences
			// 
			this.chkMaximumDifferences.AccessibleName = "chkMaximumDifferences";
			this.chkMaximumDifferences.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.chkMaximumDifferences.AutoSize = true;
			this.chkMaximumDifferences.Location = new System.Drawing.Point(0, 0);
			this.chkMaximumDifferences.Margin = new System.Windows.Forms.Padding(0);
			this.chkMaximumDifferences.MinimumSize = new System.Drawing.Size(0, 20);
			this.chkMaximumDifferences.Name = "chkMaximumDifferences";
			this.chkMaximumDifferences.Size = new System.Drawing.Size(278, 20);
			this.chkMaximumDifferences.TabIndex = 38;
			this.chkMaximumDifferences.Text = "Stop comparison after reaching a difference threshold";
			this.chkMaximumDifferences.UseVisualStyleBackColor = true;
			this.chkMaximumDifferences.CheckedChanged += new System.EventHandler(this.chkMaximumDifferences_CheckedChanged);
			// 
			// txtMaximumDifferences
			// 
			this.txtMaximumDifferences.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.txtMaximumDifferences.Location = new System.Drawing.Point(278, 0);
			this.txtMaximumDifferences.Margin = new System.Windows.Forms.Padding(0);
			this.txtMaximumDifferences.Name = "txtMaximumDifferences";
			this.txtMaximumDifferences.Size = new System.Drawing.Size(40, 20);
			this.txtMaximumDifferences.TabIndex = 39;
			this.txtMaximumDifferences.Visible = false;
			// 
			// lblMaximumDifferenceCount
			// 
			this.lblMaximumDifferenceCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblMaximumDifferenceCount.AutoSize = true;
			this.lblMaximumDifferenceCount.Location = new System.Drawing.Point(321, 2);
			this.lblMaximumDifferenceCount.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.lblMaximumDifferenceCount.Name = "lblMaximumDifferenceCount";
			this.lblMaximumDifferenceCount.Size = new System.Drawing.Size(59, 13);
			this.lblMaximumDifferenceCount.TabIndex = 41;
			this.lblMaximumDifferenceCount.Text = "differences";
			this.lblMaximumDifferenceCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblMaximumDifferenceCount.Visible = false;
			// 
			// ckIgnoreWhiteSpace
			// 
			this.ckIgnoreWhiteSpace.AccessibleName = "chkTrimSpaces";
			this.ckIgnoreWhiteSpace.AutoSize = true;
			this.ckIgnoreWhiteSpace.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ckIgnoreWhiteSpace.Location = new System.Drawing.Point(11, 80);
			this.ckIgnoreWhiteSpace.Name = "ckIgnoreWhiteSpace";
			this.ckIgnoreWhiteSpace.Size = new System.Drawing.Size(296, 17);
			this.ckIgnoreWhiteSpace.TabIndex = 37;
			this.ckIgnoreWhiteSpace.Text = "Omit leading and trailing white-space from the comparison";
			this.tipToolTip.SetToolTip(this.ckIgnoreWhiteSpace, "If checked, the comparison will consider |   value|, |value   |, |value| as equivalent.");
			this.ckIgnoreWhiteSpace.UseVisualStyleBackColor = true;
			// 
			// chkCompareSegmentPosition
			// 
			this.chkCompareSegmentPosition.AccessibleName = "chkCompareSegmentPosition";
			this.chkCompareSegmentPosition.AutoSize = true;
			this.chkCompareSegmentPosition.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkCompareSegmentPosition.Location = new System.Drawing.Point(11, 80);
			this.chkCompareSegmentPosition.Name = "chkCompareSegmentPosition";
			this.chkCompareSegmentPosition.Size = new System.Drawing.Size(150, 17);
			this.chkCompareSegmentPosition.TabIndex = 37;
			this.chkCompareSegmentPosition.Text = "Compare segment position";
			this.chkCompareSegmentPosition.UseVisualStyleBackColor = true;
			// 
			// chkIncludeLeadingZerosExample
			// 
			this.chkIncludeLeadingZerosExample.AccessibleName = "chkIncludeLeadingZerosExample";
			this.chkIncludeLeadingZerosExample.AutoSize = true;
			this.chkIncludeLeadingZerosExample.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
			this.chkIncludeLeadingZerosExample.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
			this.chkIncludeLeadingZerosExample.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkIncludeLeadingZerosExample.Location = new System.Drawing.Point(28, 119);
			this.chkIncludeLeadingZerosExample.Margin = new System.Windows.Forms.Padding(0);
			this.chkIncludeLeadingZerosExample.Name = "chkIncludeLeadingZerosExample";
			this.chkIncludeLeadingZerosExample.Size = new System.Drawing.Size(425, 13);
			this.chkIncludeLeadingZerosExample.TabIndex = 36;
			this.chkIncludeLeadingZerosExample.Text = "If unchecked, the process will ignore leading zeros (001234 will be recognized as 1234).";
			// 
			// chkIncludeLeadingZeros
			// 
			this.chkIncludeLeadingZeros.AccessibleName = "chkIncludeLeadingZeros";
			this.chkIncludeLeadingZeros.AutoSize = true;
			this.chkIncludeLeadingZeros.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkIncludeLeadingZeros.Location = new System.Drawing.Point(11, 103);
			this.chkIncludeLeadingZeros.Name = "chkIncludeLeadingZeros";
			this.chkIncludeLeadingZeros.Size = new System.Drawing.Size(224, 17);
			this.chkIncludeLeadingZeros.TabIndex = 35;
			this.chkIncludeLeadingZeros.Text = "Include leading zeros in numeric identifiers";
			this.chkIncludeLeadingZeros.UseVisualStyleBackColor = true;
			// 
			// ckCaseSensitiveComparison
			// 
			this.ckCaseSensitiveComparison.AccessibleName = "ckCaseSensitiveComparison";
			this.ckCaseSensitiveComparison.AutoSize = true;
			this.ckCaseSensitiveComparison.Location = new System.Drawing.Point(11, 57);
			this.ckCaseSensitiveComparison.Name = "ckCaseSensitiveComparison";
			this.ckCaseSensitiveComparison.Size = new System.Drawing.Size(180, 17);
			this.ckCaseSensitiveComparison.TabIndex = 3;
			this.ckCaseSensitiveComparison.Text = "Make comparison case-sensitive";
			this.ckCaseSensitiveComparison.UseVisualStyleBackColor = true;
			// 
			// ckIgnoreEmptyFields
			// 
			this.ckIgnoreEmptyFields.AccessibleName = "ckIgnoreEmptyFields";
			this.ckIgnoreEmptyFields.AutoSize = true;
			this.ckIgnoreEmptyFields.Location = new System.Drawing.Point(11, 34);
			this.ckIgnoreEmptyFields.Name = "ckIgnoreEmptyFields";
			this.ckIgnoreEmptyFields.Size = new System.Drawing.Size(233, 17);
			this.ckIgnoreEmptyFields.TabIndex = 2;
			this.ckIgnoreEmptyFields.Text = "Treat missing and empty fields as equivalent";
			this.ckIgnoreEmptyFields.UseVisualStyleBackColor = true;
			// 
			// ckAutoApplyChanges
			// 
			this.ckAutoApplyChanges.AccessibleName = "ckAutoApplyChanges";
			this.ckAutoApplyChanges.AutoSize = true;
			this.ckAutoApplyChanges.Location = new System.Drawing.Point(11, 11);
			this.ckAutoApplyChanges.Name = "ckAutoApplyChanges";
			this.ckAutoApplyChanges.Size = new System.Drawing.Size(160, 17);
			this.ckAutoApplyChanges.TabIndex = 0;
			this.ckAutoApplyChanges.Text = "Automatically apply changes";
			this.ckAutoApplyChanges.UseVisualStyleBackColor = true;
			// 
			// flpActions
			// 
			this.flpActions.AccessibleName = "flpActions";
			this.flpActions.AutoSize = true;
			this.flpActions.Controls.Add(this.btnOk);
			this.flpActions.Controls.Add(this.btnCancel);
			this.flpActions.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.flpActions.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flpActions.Location = new System.Drawing.Point(8, 323);
			this.flpActions.Name = "flpActions";
			this.flpActions.Size = new System.Drawing.Size(768, 31);
			this.flpActions.TabIndex = 3;
			// 
			// tipToolTip
			// 
			this.tipToolTip.AutoPopDelay = 10000;
			this.tipToolTip.InitialDelay = 500;
			this.tipToolTip.ReshowDelay = 100;
			// 
			// MessageGapAnalysisOption
			// 
			this.AcceptButton = this.btnOk;
			this.AccessibleName = "MessageGapAnalysisOption";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(784, 362);
			this.Controls.Add(this.tabControlOption);
			this.Controls.Add(this.flpActions);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageGapAnalysisOption";
			this.Padding = new System.Windows.Forms.Padding(8, 10, 8, 8);
			this.Text = "Options";
			this.tabControlOption.ResumeLayout(false);
			this.tabPageReferenceProfile.ResumeLayout(false);
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.tabReference.ResumeLayout(false);
			this.tabReferencePage.ResumeLayout(false);
			this.tlpLocalServerChoice.ResumeLayout(false);
			this.tlpLocalServerChoice.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnReferenceLibraryBrowse)).EndInit();
			this.panUseLocal.ResumeLayout(false);
			this.panUseLocal.PerformLayout();
			this.panUseServer.ResumeLayout(false);
			this.panUseServer.PerformLayout();
			this.tabMessageComparisonPage.ResumeLayout(false);
			this.tabMessageComparisonPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdFields.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFields)).EndInit();
			this.panCompareBy_Field.ResumeLayout(false);
			this.panCompareBy_Field.PerformLayout();
			this.panCompareBy_Position.ResumeLayout(false);
			this.panCompareBy_Position.PerformLayout();
			this.tabPageFilters.ResumeLayout(false);
			this.tabPageFilters.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdFilters.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFilters)).EndInit();
			this.flpBasicAdvancedMode.ResumeLayout(false);
			this.flpBasicAdvancedMode.PerformLayout();
			this.panFilterExclude.ResumeLayout(false);
			this.panFilterExclude.PerformLayout();
			this.panFilterInclude.ResumeLayout(false);
			this.panFilterInclude.PerformLayout();
			this.tabPageSettings.ResumeLayout(false);
			this.tabPageSettings.PerformLayout();
			this.flpMaximumDifferences.ResumeLayout(false);
			this.flpMaximumDifferences.PerformLayout();
			this.flpActions.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Almevan.Shared.UI.Button btnCancel;
		private Almevan.Shared.UI.Button btnOk;
		private Almevan.Shared.UI.TabControl tabControlOption;
		private Almevan.Shared.UI.TabPage tabMessageComparisonPage;
		private System.Windows.Forms.Panel panCompareBy_Position;
		private System.Windows.Forms.RadioButton radCompareBy_Position;
		private System.Windows.Forms.Label lblCompareBy;
		private System.Windows.Forms.Panel panCompareBy_Field;
		private System.Windows.Forms.RadioButton radCompareBy_Field;
		private Almevan.Shared.UI.CxGridView grdFields;
		private Almevan.Shared.UI.TabPage tabPageReferenceProfile;
		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private Almevan.Shared.UI.TabControl tabReference;
		private Almevan.Shared.UI.TabPage tabReferencePage;
		private System.Windows.Forms.CheckBox chkUseReferenceSpecification;
		private System.Windows.Forms.TableLayoutPanel tlpLocalServerChoice;
		private System.Windows.Forms.Panel panUseLocal;
		private System.Windows.Forms.Panel panUseServer;
		private System.Windows.Forms.RadioButton rbUseLocal;
		private System.Windows.Forms.RadioButton rbUseServer;
		private System.Windows.Forms.Label lblUseLocal;
		private System.Windows.Forms.TextBox txtReferenceLibraryPath;
		private Almevan.Shared.UI.CtxTreeView trvReferenceLibrary;
		private Almevan.Shared.UI.TabPage tabPageFilters;
		private Almevan.Shared.UI.CxGridView grdFilters;
		private System.Windows.Forms.Panel panFilterExclude;
		private System.Windows.Forms.Panel panFilterInclude;
		private Almevan.Shared.UI.CxRadioButton rbFilterExclude;
		private Almevan.Shared.UI.CxRadioButton rbFilterInclude;
		private System.Windows.Forms.FlowLayoutPanel flpActions;
		private Almevan.Shared.UI.LinkLabel btnAdvancedMode;
		private System.Windows.Forms.FlowLayoutPanel flpBasicAdvancedMode;
		private Almevan.Shared.UI.LinkLabel btnBasicMode;
		private Almevan.Shared.UI.TabPage tabPageSettings;
		private System.Windows.Forms.CheckBox ckAutoApplyChanges;
		private System.Windows.Forms.CheckBox ckIgnoreEmptyFields;
		private System.Windows.Forms.CheckBox ckCaseSensitiveComparison;
		private Almevan.Shared.UI.CommonActionButton btnReferenceLibraryBrowse;
		private System.Windows.Forms.Label chkIncludeLeadingZerosExample;
		private System.Windows.Forms.CheckBox chkIncludeLeadingZeros;
		private System.Windows.Forms.CheckBox ckIgnoreWhiteSpace;
		private System.Windows.Forms.CheckBox chkCompareSegmentPosition;
		private System.Windows.Forms.ToolTip tipToolTip;
		private System.Windows.Forms.CheckBox chkMaximumDifferences;
		private System.Windows.Forms.FlowLayoutPanel flpMaximumDifferences;
		private System.Windows.Forms.TextBox txtMaximumDifferences;
		private System.Windows.Forms.Label lblMaximumDifferenceCount;
	}
}
