namespace Almevan.Conformance.Shared
{
    partial class ReverseEngineeringProcessControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn3 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn4 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReverseEngineeringProcessControl));
            this.lblSpecificationName = new System.Windows.Forms.Label();
            this.btnNext = new Almevan.Shared.UI.Button();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.panDataTypeSelector = new System.Windows.Forms.Panel();
            this.panSaveSpecificationDefinition = new System.Windows.Forms.Panel();
            this.lblFolder = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            this.txtSpecificationName = new Almevan.Shared.UI.CxValidationTextBox();
            this.lblSpecificationDescription = new System.Windows.Forms.Label();
            this.txtSpecificationDescription = new System.Windows.Forms.TextBox();
            this.btnPrevious = new Almevan.Shared.UI.Button();
            this.panOptionsChoice = new System.Windows.Forms.Panel();
            this.tlpMessageFlowIdentification = new System.Windows.Forms.TableLayoutPanel();
            this.grdMessageFlowIdentification = new Almevan.Shared.UI.CxGridView();
            this.ckConsiderAsNumeric = new Almevan.Shared.UI.CxCheckBox();
            this.lblConsiderAsNumericTip = new System.Windows.Forms.Label();
            this.btnMessageFlowAdvancedMode = new Almevan.Shared.UI.LinkLabel();
            this.picAdvancedAnalysisTip = new System.Windows.Forms.PictureBox();
            this.picBasicAnalysisTip = new System.Windows.Forms.PictureBox();
            this.lblCollectMessageFlows = new System.Windows.Forms.Label();
            this.lblOverrideFieldMax = new System.Windows.Forms.Label();
            this.lblOverrideFieldUsage = new System.Windows.Forms.Label();
            this.lblOverrideFieldLength = new System.Windows.Forms.Label();
            this.lblGenerateNewTableWithContent = new System.Windows.Forms.Label();
            this.lblDataAndField = new System.Windows.Forms.Label();
            this.chkCollectMessageFlows = new System.Windows.Forms.CheckBox();
            this.chkOverrideFieldMax = new System.Windows.Forms.CheckBox();
            this.chkOverrideFieldUsage = new System.Windows.Forms.CheckBox();
            this.chkOverrideFieldLength = new System.Windows.Forms.CheckBox();
            this.chkGenerateNewTableWithContent = new System.Windows.Forms.CheckBox();
            this.lblFieldAnalysisTypeAdvancedPart1 = new System.Windows.Forms.Label();
            this.radFieldAnalysisTypeAdvanced = new System.Windows.Forms.RadioButton();
            this.lblFieldAnalysisTypeBasicPart1 = new System.Windows.Forms.Label();
            this.radFieldAnalysisTypeBasic = new System.Windows.Forms.RadioButton();
            this.panProcess = new System.Windows.Forms.Panel();
            this.lblProcess = new System.Windows.Forms.Label();
            this.panHeader = new System.Windows.Forms.Panel();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblProgressHeader = new Almevan.Shared.UI.MultipartLabel();
            this.flpBottom = new System.Windows.Forms.FlowLayoutPanel();
            this.panProgress = new System.Windows.Forms.Panel();
            this.prgProgress = new Almevan.Shared.UI.ProgressTracker();
            this.lblProgressElement = new Almevan.Shared.UI.MultipartLabel();
            this.panRightPart = new System.Windows.Forms.Panel();
            this.tipLongInfo = new System.Windows.Forms.ToolTip(this.components);
            this.panSaveSpecificationDefinition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSpecificationName)).BeginInit();
            this.panOptionsChoice.SuspendLayout();
            this.tlpMessageFlowIdentification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMessageFlowIdentification)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMessageFlowIdentification.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAdvancedAnalysisTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBasicAnalysisTip)).BeginInit();
            this.panProcess.SuspendLayout();
            this.panHeader.SuspendLayout();
            this.flpBottom.SuspendLayout();
            this.panProgress.SuspendLayout();
            this.panRightPart.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSpecificationName
            // 
            this.lblSpecificationName.AccessibleName = "lblSpecificationName";
            this.lblSpecificationName.AutoSize = true;
            this.lblSpecificationName.Location = new System.Drawing.Point(38, 45);
            this.lblSpecificationName.Name = "lblSpecificationName";
            this.lblSpecificationName.Size = new System.Drawing.Size(68, 13);
            this.lblSpecificationName.TabIndex = 3;
            this.lblSpecificationName.Text = "Profile name:";
            // 
            // btnNext
            // 
            this.btnNext.AccessibleName = "btnNext";
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNext.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnNext.Enabled = false;
            this.btnNext.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(926, 8);
            this.btnNext.Margin = new System.Windows.Forms.Padding(0, 8, 8, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(74, 24);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = "Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(772, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0, 8, 3, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panDataTypeSelector
            // 
            this.panDataTypeSelector.AccessibleName = "panDataTypeSelector";
            this.panDataTypeSelector.BackColor = System.Drawing.Color.White;
            this.panDataTypeSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panDataTypeSelector.Location = new System.Drawing.Point(0, 0);
            this.panDataTypeSelector.Name = "panDataTypeSelector";
            this.panDataTypeSelector.Size = new System.Drawing.Size(798, 540);
            this.panDataTypeSelector.TabIndex = 6;
            this.panDataTypeSelector.Visible = false;
            // 
            // panSaveSpecificationDefinition
            // 
            this.panSaveSpecificationDefinition.AccessibleName = "panSaveSpecificationDefinition";
            this.panSaveSpecificationDefinition.BackColor = System.Drawing.Color.White;
            this.panSaveSpecificationDefinition.Controls.Add(this.lblFolder);
            this.panSaveSpecificationDefinition.Controls.Add(this.txtFolder);
            this.panSaveSpecificationDefinition.Controls.Add(this.btnBrowse);
            this.panSaveSpecificationDefinition.Controls.Add(this.lblSpecificationName);
            this.panSaveSpecificationDefinition.Controls.Add(this.txtSpecificationName);
            this.panSaveSpecificationDefinition.Controls.Add(this.lblSpecificationDescription);
            this.panSaveSpecificationDefinition.Controls.Add(this.txtSpecificationDescription);
            this.panSaveSpecificationDefinition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panSaveSpecificationDefinition.Location = new System.Drawing.Point(0, 0);
            this.panSaveSpecificationDefinition.Name = "panSaveSpecificationDefinition";
            this.panSaveSpecificationDefinition.Size = new System.Drawing.Size(798, 540);
            this.panSaveSpecificationDefinition.TabIndex = 0;
            this.panSaveSpecificationDefinition.Visible = false;
            // 
            // lblFolder
            // 
            this.lblFolder.AccessibleName = "lblFolder";
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(36, 17);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(70, 13);
            this.lblFolder.TabIndex = 0;
            this.lblFolder.Text = "Add to folder:";
            // 
            // txtFolder
            // 
            this.txtFolder.AccessibleName = "txtFolder";
            this.txtFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolder.Location = new System.Drawing.Point(112, 14);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.ReadOnly = true;
            this.txtFolder.Size = new System.Drawing.Size(650, 20);
            this.txtFolder.TabIndex = 10;
            // 
            // btnBrowse
            // 
            this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(768, 14);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowse.Size = new System.Drawing.Size(22, 20);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 13;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtSpecificationName
            // 
            this.txtSpecificationName.AccessibleName = "txtSpecificationName";
            this.txtSpecificationName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSpecificationName.AutoSize = false;
            this.txtSpecificationName.Location = new System.Drawing.Point(112, 43);
            this.txtSpecificationName.Name = "txtSpecificationName";
            this.txtSpecificationName.Size = new System.Drawing.Size(650, 20);
            this.txtSpecificationName.TabIndex = 14;
            this.txtSpecificationName.ThemeName = "AlmevanTheme";
            this.txtSpecificationName.Value = "";
            this.txtSpecificationName.Leave += new System.EventHandler(this.txtSpecificationName_Leave);
            // 
            // lblSpecificationDescription
            // 
            this.lblSpecificationDescription.AccessibleName = "lblSpecificationDescription";
            this.lblSpecificationDescription.AutoSize = true;
            this.lblSpecificationDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSpecificationDescription.Location = new System.Drawing.Point(13, 76);
            this.lblSpecificationDescription.Name = "lblSpecificationDescription";
            this.lblSpecificationDescription.Size = new System.Drawing.Size(93, 13);
            this.lblSpecificationDescription.TabIndex = 5;
            this.lblSpecificationDescription.Text = "Profile description:";
            // 
            // txtSpecificationDescription
            // 
            this.txtSpecificationDescription.AccessibleName = "txtSpecificationDescription";
            this.txtSpecificationDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSpecificationDescription.Location = new System.Drawing.Point(112, 73);
            this.txtSpecificationDescription.Multiline = true;
            this.txtSpecificationDescription.Name = "txtSpecificationDescription";
            this.txtSpecificationDescription.Size = new System.Drawing.Size(650, 92);
            this.txtSpecificationDescription.TabIndex = 6;
            // 
            // btnPrevious
            // 
            this.btnPrevious.AccessibleName = "btnPrevious";
            this.btnPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrevious.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnPrevious.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPrevious.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnPrevious.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnPrevious.FlatAppearance.BorderSize = 0;
            this.btnPrevious.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrevious.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnPrevious.ForeColor = System.Drawing.Color.White;
            this.btnPrevious.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPrevious.Location = new System.Drawing.Point(849, 8);
            this.btnPrevious.Margin = new System.Windows.Forms.Padding(0, 8, 3, 8);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(74, 24);
            this.btnPrevious.TabIndex = 7;
            this.btnPrevious.Text = "< Previous";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Visible = false;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // panOptionsChoice
            // 
            this.panOptionsChoice.AccessibleName = "panOptionsChoice";
            this.panOptionsChoice.BackColor = System.Drawing.Color.White;
            this.panOptionsChoice.Controls.Add(this.tlpMessageFlowIdentification);
            this.panOptionsChoice.Controls.Add(this.btnMessageFlowAdvancedMode);
            this.panOptionsChoice.Controls.Add(this.picAdvancedAnalysisTip);
            this.panOptionsChoice.Controls.Add(this.picBasicAnalysisTip);
            this.panOptionsChoice.Controls.Add(this.lblCollectMessageFlows);
            this.panOptionsChoice.Controls.Add(this.lblOverrideFieldMax);
            this.panOptionsChoice.Controls.Add(this.lblOverrideFieldUsage);
            this.panOptionsChoice.Controls.Add(this.lblOverrideFieldLength);
            this.panOptionsChoice.Controls.Add(this.lblGenerateNewTableWithContent);
            this.panOptionsChoice.Controls.Add(this.lblDataAndField);
            this.panOptionsChoice.Controls.Add(this.chkCollectMessageFlows);
            this.panOptionsChoice.Controls.Add(this.chkOverrideFieldMax);
            this.panOptionsChoice.Controls.Add(this.chkOverrideFieldUsage);
            this.panOptionsChoice.Controls.Add(this.chkOverrideFieldLength);
            this.panOptionsChoice.Controls.Add(this.chkGenerateNewTableWithContent);
            this.panOptionsChoice.Controls.Add(this.lblFieldAnalysisTypeAdvancedPart1);
            this.panOptionsChoice.Controls.Add(this.radFieldAnalysisTypeAdvanced);
            this.panOptionsChoice.Controls.Add(this.lblFieldAnalysisTypeBasicPart1);
            this.panOptionsChoice.Controls.Add(this.radFieldAnalysisTypeBasic);
            this.panOptionsChoice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panOptionsChoice.Location = new System.Drawing.Point(0, 0);
            this.panOptionsChoice.Name = "panOptionsChoice";
            this.panOptionsChoice.Size = new System.Drawing.Size(798, 540);
            this.panOptionsChoice.TabIndex = 8;
            this.panOptionsChoice.Visible = false;
            // 
            // tlpMessageFlowIdentification
            // 
            this.tlpMessageFlowIdentification.AccessibleName = "tlpMessageFlowIdentification";
            this.tlpMessageFlowIdentification.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpMessageFlowIdentification.ColumnCount = 1;
            this.tlpMessageFlowIdentification.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMessageFlowIdentification.Controls.Add(this.grdMessageFlowIdentification, 0, 0);
            this.tlpMessageFlowIdentification.Controls.Add(this.ckConsiderAsNumeric, 0, 1);
            this.tlpMessageFlowIdentification.Controls.Add(this.lblConsiderAsNumericTip, 0, 2);
            this.tlpMessageFlowIdentification.Location = new System.Drawing.Point(54, 303);
            this.tlpMessageFlowIdentification.Name = "tlpMessageFlowIdentification";
            this.tlpMessageFlowIdentification.RowCount = 3;
            this.tlpMessageFlowIdentification.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMessageFlowIdentification.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMessageFlowIdentification.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMessageFlowIdentification.Size = new System.Drawing.Size(736, 235);
            this.tlpMessageFlowIdentification.TabIndex = 27;
            // 
            // grdMessageFlowIdentification
            // 
            this.grdMessageFlowIdentification.AccessibleName = "grdMessageFlowIdentification";
            this.grdMessageFlowIdentification.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdMessageFlowIdentification.AllowUserToAddRows = true;
            this.grdMessageFlowIdentification.AllowUserToDeleteRows = true;
            this.grdMessageFlowIdentification.BackColor = System.Drawing.Color.White;
            this.grdMessageFlowIdentification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMessageFlowIdentification.DrawBorders = true;
            this.grdMessageFlowIdentification.Location = new System.Drawing.Point(3, 3);
            // 
            // 
            // 
            this.grdMessageFlowIdentification.MasterTemplate.AllowAddNewRow = false;
            this.grdMessageFlowIdentification.MasterTemplate.AllowCellContextMenu = false;
            this.grdMessageFlowIdentification.MasterTemplate.AllowColumnChooser = false;
            this.grdMessageFlowIdentification.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdMessageFlowIdentification.MasterTemplate.AllowColumnReorder = false;
            this.grdMessageFlowIdentification.MasterTemplate.AllowDeleteRow = false;
            this.grdMessageFlowIdentification.MasterTemplate.AllowDragToGroup = false;
            this.grdMessageFlowIdentification.MasterTemplate.AllowRowResize = false;
            this.grdMessageFlowIdentification.MasterTemplate.AutoGenerateColumns = false;
            this.grdMessageFlowIdentification.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn1.FieldName = COLUMN_SEGMENT;
            gridViewComboBoxColumn1.HeaderText = "SEGMENT";
            gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MinWidth = 90;
            gridViewComboBoxColumn1.Name = COLUMN_SEGMENT;
            gridViewComboBoxColumn1.Width = 162;
            gridViewComboBoxColumn2.FieldName = COLUMN_FIELD;
            gridViewComboBoxColumn2.HeaderText = "FIELD";
            gridViewComboBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn2.MinWidth = 80;
            gridViewComboBoxColumn2.Name = COLUMN_FIELD;
            gridViewComboBoxColumn2.Width = 144;
            gridViewComboBoxColumn3.FieldName = COLUMN_COMPONENT;
            gridViewComboBoxColumn3.HeaderText = "COMPONENT";
            gridViewComboBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn3.MinWidth = 100;
            gridViewComboBoxColumn3.Name = COLUMN_COMPONENT;
            gridViewComboBoxColumn3.Width = 180;
            gridViewComboBoxColumn4.FieldName = COLUMN_SUBCOMPONENT;
            gridViewComboBoxColumn4.HeaderText = "SUB-COMPONENT";
            gridViewComboBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn4.MinWidth = 120;
            gridViewComboBoxColumn4.Name = COLUMN_SUBCOMPONENT;
            gridViewComboBoxColumn4.Width = 217;
            customDeleteColumn1.AllowResize = false;
            customDeleteColumn1.AllowSort = false;
            customDeleteColumn1.HeaderText = "";
            customDeleteColumn1.MaxWidth = 30;
            customDeleteColumn1.MinWidth = 30;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 30;
            this.grdMessageFlowIdentification.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewComboBoxColumn1,
            gridViewComboBoxColumn2,
            gridViewComboBoxColumn3,
            gridViewComboBoxColumn4,
            customDeleteColumn1});
            this.grdMessageFlowIdentification.MasterTemplate.EnableGrouping = false;
            this.grdMessageFlowIdentification.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdMessageFlowIdentification.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdMessageFlowIdentification.Name = "grdMessageFlowIdentification";
            this.grdMessageFlowIdentification.ShowHeaderCellButtons = true;
            this.grdMessageFlowIdentification.Size = new System.Drawing.Size(730, 192);
            this.grdMessageFlowIdentification.TabIndex = 0;
            this.grdMessageFlowIdentification.ThemeName = "AlmevanTheme";
            this.grdMessageFlowIdentification.AddClick += new System.EventHandler<System.EventArgs>(this.grdMessageFlowIdentification_AddClick);
            this.grdMessageFlowIdentification.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdMessageFlowIdentification_DeleteClick);
            this.grdMessageFlowIdentification.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdMessageFlowIdentification_DeleteAll_Clicked);
            this.grdMessageFlowIdentification.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdMessageFlowIdentification_CellEditorInitialized);
            // 
            // ckConsiderAsNumeric
            // 
            this.ckConsiderAsNumeric.AccessibleName = "ckConsiderAsNumeric";
            this.ckConsiderAsNumeric.AutoSize = true;
            this.ckConsiderAsNumeric.Location = new System.Drawing.Point(3, 201);
            this.ckConsiderAsNumeric.Name = "ckConsiderAsNumeric";
            this.ckConsiderAsNumeric.Size = new System.Drawing.Size(224, 17);
            this.ckConsiderAsNumeric.TabIndex = 1;
            this.ckConsiderAsNumeric.Text = "Include leading zeros in numeric identifiers";
            this.ckConsiderAsNumeric.UseVisualStyleBackColor = true;
            // 
            // lblConsiderAsNumericTip
            // 
            this.lblConsiderAsNumericTip.AccessibleName = "lblConsiderAsNumericTip";
            this.lblConsiderAsNumericTip.AutoSize = true;
            this.lblConsiderAsNumericTip.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblConsiderAsNumericTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblConsiderAsNumericTip.Location = new System.Drawing.Point(20, 221);
            this.lblConsiderAsNumericTip.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
            this.lblConsiderAsNumericTip.Name = "lblConsiderAsNumericTip";
            this.lblConsiderAsNumericTip.Size = new System.Drawing.Size(439, 14);
            this.lblConsiderAsNumericTip.TabIndex = 2;
            this.lblConsiderAsNumericTip.Text = "If unchecked, the process will ignore leading zeros (001234 will be recognized as 1234)";
            // 
            // btnMessageFlowAdvancedMode
            // 
            this.btnMessageFlowAdvancedMode.AccessibleName = "btnMessageFlowAdvancedMode";
            this.btnMessageFlowAdvancedMode.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnMessageFlowAdvancedMode.AutoSize = true;
            this.btnMessageFlowAdvancedMode.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnMessageFlowAdvancedMode.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnMessageFlowAdvancedMode.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnMessageFlowAdvancedMode.Location = new System.Drawing.Point(442, 288);
            this.btnMessageFlowAdvancedMode.Name = "btnMessageFlowAdvancedMode";
            this.btnMessageFlowAdvancedMode.Size = new System.Drawing.Size(154, 13);
            this.btnMessageFlowAdvancedMode.TabIndex = 26;
            this.btnMessageFlowAdvancedMode.TabStop = true;
            this.btnMessageFlowAdvancedMode.Text = "Select Custom Patient Identifier";
            this.btnMessageFlowAdvancedMode.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnMessageFlowAdvancedMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnMessageFlowAdvancedMode_LinkClicked);
            // 
            // picAdvancedAnalysisTip
            // 
            this.picAdvancedAnalysisTip.AccessibleName = "picAdvancedAnalysisTip";
            this.picAdvancedAnalysisTip.Image = global::Almevan.Conformance.Shared.Properties.Resources.DataGridCell_ToolTip;
            this.picAdvancedAnalysisTip.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picAdvancedAnalysisTip.Location = new System.Drawing.Point(340, 66);
            this.picAdvancedAnalysisTip.Name = "picAdvancedAnalysisTip";
            this.picAdvancedAnalysisTip.Size = new System.Drawing.Size(16, 16);
            this.picAdvancedAnalysisTip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picAdvancedAnalysisTip.TabIndex = 22;
            this.picAdvancedAnalysisTip.TabStop = false;
            this.tipLongInfo.SetToolTip(this.picAdvancedAnalysisTip, resources.GetString("picAdvancedAnalysisTip.ToolTip"));
            // 
            // picBasicAnalysisTip
            // 
            this.picBasicAnalysisTip.AccessibleName = "picBasicAnalysisTip";
            this.picBasicAnalysisTip.Image = global::Almevan.Conformance.Shared.Properties.Resources.DataGridCell_ToolTip;
            this.picBasicAnalysisTip.Location = new System.Drawing.Point(445, 30);
            this.picBasicAnalysisTip.Name = "picBasicAnalysisTip";
            this.picBasicAnalysisTip.Size = new System.Drawing.Size(16, 16);
            this.picBasicAnalysisTip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBasicAnalysisTip.TabIndex = 19;
            this.picBasicAnalysisTip.TabStop = false;
            this.tipLongInfo.SetToolTip(this.picBasicAnalysisTip, "Data values and fields that do not match known data types will be assigned placeholder data types. \r\nYou can manually edit data types later, when the reverse-engineered profile appears in the Library.");
            // 
            // lblCollectMessageFlows
            // 
            this.lblCollectMessageFlows.AutoSize = true;
            this.lblCollectMessageFlows.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblCollectMessageFlows.Location = new System.Drawing.Point(51, 287);
            this.lblCollectMessageFlows.Name = "lblCollectMessageFlows";
            this.lblCollectMessageFlows.Size = new System.Drawing.Size(388, 13);
            this.lblCollectMessageFlows.TabIndex = 23;
            this.lblCollectMessageFlows.Text = "Gather the flow of message types sent during a clinical workflow for each patient.";
            // 
            // lblOverrideFieldMax
            // 
            this.lblOverrideFieldMax.AccessibleName = "lblOverrideFieldMax";
            this.lblOverrideFieldMax.AutoSize = true;
            this.lblOverrideFieldMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblOverrideFieldMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblOverrideFieldMax.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblOverrideFieldMax.Location = new System.Drawing.Point(51, 250);
            this.lblOverrideFieldMax.Name = "lblOverrideFieldMax";
            this.lblOverrideFieldMax.Size = new System.Drawing.Size(380, 14);
            this.lblOverrideFieldMax.TabIndex = 18;
            this.lblOverrideFieldMax.Text = "Uncheck to get field repeatability from both reference profile and messages.";
            // 
            // lblOverrideFieldUsage
            // 
            this.lblOverrideFieldUsage.AccessibleName = "lblOverrideFieldUsage";
            this.lblOverrideFieldUsage.AutoSize = true;
            this.lblOverrideFieldUsage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblOverrideFieldUsage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblOverrideFieldUsage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblOverrideFieldUsage.Location = new System.Drawing.Point(51, 213);
            this.lblOverrideFieldUsage.Name = "lblOverrideFieldUsage";
            this.lblOverrideFieldUsage.Size = new System.Drawing.Size(349, 14);
            this.lblOverrideFieldUsage.TabIndex = 17;
            this.lblOverrideFieldUsage.Text = "Uncheck to get field usage from both reference profile and messages.";
            // 
            // lblOverrideFieldLength
            // 
            this.lblOverrideFieldLength.AccessibleName = "lblOverrideFieldLength";
            this.lblOverrideFieldLength.AutoSize = true;
            this.lblOverrideFieldLength.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblOverrideFieldLength.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblOverrideFieldLength.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblOverrideFieldLength.Location = new System.Drawing.Point(51, 176);
            this.lblOverrideFieldLength.Name = "lblOverrideFieldLength";
            this.lblOverrideFieldLength.Size = new System.Drawing.Size(400, 14);
            this.lblOverrideFieldLength.TabIndex = 16;
            this.lblOverrideFieldLength.Text = "Uncheck to get maximum field length from both reference profile and messages.";
            // 
            // lblGenerateNewTableWithContent
            // 
            this.lblGenerateNewTableWithContent.AccessibleName = "lblGenerateNewTableWithContent";
            this.lblGenerateNewTableWithContent.AutoSize = true;
            this.lblGenerateNewTableWithContent.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblGenerateNewTableWithContent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblGenerateNewTableWithContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGenerateNewTableWithContent.Location = new System.Drawing.Point(51, 139);
            this.lblGenerateNewTableWithContent.Name = "lblGenerateNewTableWithContent";
            this.lblGenerateNewTableWithContent.Size = new System.Drawing.Size(413, 14);
            this.lblGenerateNewTableWithContent.TabIndex = 13;
            this.lblGenerateNewTableWithContent.Text = "This will create new tables for populated fields. Uncheck to create smaller profiles.";
            // 
            // lblDataAndField
            // 
            this.lblDataAndField.AccessibleName = "lblDataAndField";
            this.lblDataAndField.AutoSize = true;
            this.lblDataAndField.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblDataAndField.Location = new System.Drawing.Point(13, 101);
            this.lblDataAndField.Name = "lblDataAndField";
            this.lblDataAndField.Size = new System.Drawing.Size(133, 15);
            this.lblDataAndField.TabIndex = 12;
            this.lblDataAndField.Text = "Data and Field Options";
            // 
            // chkCollectMessageFlows
            // 
            this.chkCollectMessageFlows.AutoSize = true;
            this.chkCollectMessageFlows.Checked = true;
            this.chkCollectMessageFlows.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCollectMessageFlows.Location = new System.Drawing.Point(35, 270);
            this.chkCollectMessageFlows.Name = "chkCollectMessageFlows";
            this.chkCollectMessageFlows.Size = new System.Drawing.Size(130, 17);
            this.chkCollectMessageFlows.TabIndex = 24;
            this.chkCollectMessageFlows.Text = "Collect message flows";
            this.chkCollectMessageFlows.UseVisualStyleBackColor = true;
            this.chkCollectMessageFlows.CheckedChanged += new System.EventHandler(this.chkCollectMessageFlows_CheckedChanged);
            // 
            // chkOverrideFieldMax
            // 
            this.chkOverrideFieldMax.AccessibleName = "chkOverrideFieldMax";
            this.chkOverrideFieldMax.AutoSize = true;
            this.chkOverrideFieldMax.Checked = true;
            this.chkOverrideFieldMax.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOverrideFieldMax.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkOverrideFieldMax.Location = new System.Drawing.Point(35, 233);
            this.chkOverrideFieldMax.Name = "chkOverrideFieldMax";
            this.chkOverrideFieldMax.Size = new System.Drawing.Size(222, 17);
            this.chkOverrideFieldMax.TabIndex = 11;
            this.chkOverrideFieldMax.Text = "Get field repeatability from messages only.";
            this.chkOverrideFieldMax.UseVisualStyleBackColor = true;
            // 
            // chkOverrideFieldUsage
            // 
            this.chkOverrideFieldUsage.AccessibleName = "chkOverrideFieldUsage";
            this.chkOverrideFieldUsage.AutoSize = true;
            this.chkOverrideFieldUsage.Checked = true;
            this.chkOverrideFieldUsage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOverrideFieldUsage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkOverrideFieldUsage.Location = new System.Drawing.Point(35, 196);
            this.chkOverrideFieldUsage.Name = "chkOverrideFieldUsage";
            this.chkOverrideFieldUsage.Size = new System.Drawing.Size(195, 17);
            this.chkOverrideFieldUsage.TabIndex = 10;
            this.chkOverrideFieldUsage.Text = "Get field usage from messages only.";
            this.chkOverrideFieldUsage.UseVisualStyleBackColor = true;
            // 
            // chkOverrideFieldLength
            // 
            this.chkOverrideFieldLength.AccessibleName = "chkOverrideFieldLength";
            this.chkOverrideFieldLength.AutoSize = true;
            this.chkOverrideFieldLength.Checked = true;
            this.chkOverrideFieldLength.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOverrideFieldLength.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkOverrideFieldLength.Location = new System.Drawing.Point(35, 159);
            this.chkOverrideFieldLength.Name = "chkOverrideFieldLength";
            this.chkOverrideFieldLength.Size = new System.Drawing.Size(195, 17);
            this.chkOverrideFieldLength.TabIndex = 9;
            this.chkOverrideFieldLength.Text = "Get field length from messages only.";
            this.chkOverrideFieldLength.UseVisualStyleBackColor = true;
            // 
            // chkGenerateNewTableWithContent
            // 
            this.chkGenerateNewTableWithContent.AccessibleName = "chkGenerateNewTableWithContent";
            this.chkGenerateNewTableWithContent.AutoSize = true;
            this.chkGenerateNewTableWithContent.Checked = true;
            this.chkGenerateNewTableWithContent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGenerateNewTableWithContent.Location = new System.Drawing.Point(35, 122);
            this.chkGenerateNewTableWithContent.Name = "chkGenerateNewTableWithContent";
            this.chkGenerateNewTableWithContent.Size = new System.Drawing.Size(150, 17);
            this.chkGenerateNewTableWithContent.TabIndex = 8;
            this.chkGenerateNewTableWithContent.Text = "Generate new HL7 tables.";
            this.chkGenerateNewTableWithContent.UseVisualStyleBackColor = true;
            // 
            // lblFieldAnalysisTypeAdvancedPart1
            // 
            this.lblFieldAnalysisTypeAdvancedPart1.AccessibleName = "lblFieldAnalysisTypeAdvancedPart1";
            this.lblFieldAnalysisTypeAdvancedPart1.AutoSize = true;
            this.lblFieldAnalysisTypeAdvancedPart1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblFieldAnalysisTypeAdvancedPart1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblFieldAnalysisTypeAdvancedPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFieldAnalysisTypeAdvancedPart1.Location = new System.Drawing.Point(32, 66);
            this.lblFieldAnalysisTypeAdvancedPart1.Name = "lblFieldAnalysisTypeAdvancedPart1";
            this.lblFieldAnalysisTypeAdvancedPart1.Size = new System.Drawing.Size(302, 14);
            this.lblFieldAnalysisTypeAdvancedPart1.TabIndex = 3;
            this.lblFieldAnalysisTypeAdvancedPart1.Text = "Select Advanced Mode to fully analyze fields and data types.";
            // 
            // radFieldAnalysisTypeAdvanced
            // 
            this.radFieldAnalysisTypeAdvanced.AccessibleName = "radFieldAnalysisTypeAdvanced";
            this.radFieldAnalysisTypeAdvanced.AutoSize = true;
            this.radFieldAnalysisTypeAdvanced.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radFieldAnalysisTypeAdvanced.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radFieldAnalysisTypeAdvanced.Location = new System.Drawing.Point(16, 49);
            this.radFieldAnalysisTypeAdvanced.Name = "radFieldAnalysisTypeAdvanced";
            this.radFieldAnalysisTypeAdvanced.Size = new System.Drawing.Size(144, 18);
            this.radFieldAnalysisTypeAdvanced.TabIndex = 2;
            this.radFieldAnalysisTypeAdvanced.TabStop = true;
            this.radFieldAnalysisTypeAdvanced.Text = "Advanced Field Analysis";
            this.radFieldAnalysisTypeAdvanced.UseVisualStyleBackColor = true;
            // 
            // lblFieldAnalysisTypeBasicPart1
            // 
            this.lblFieldAnalysisTypeBasicPart1.AccessibleName = "lblFieldAnalysisTypeBasicPart1";
            this.lblFieldAnalysisTypeBasicPart1.AutoSize = true;
            this.lblFieldAnalysisTypeBasicPart1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblFieldAnalysisTypeBasicPart1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblFieldAnalysisTypeBasicPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFieldAnalysisTypeBasicPart1.Location = new System.Drawing.Point(32, 31);
            this.lblFieldAnalysisTypeBasicPart1.Name = "lblFieldAnalysisTypeBasicPart1";
            this.lblFieldAnalysisTypeBasicPart1.Size = new System.Drawing.Size(409, 14);
            this.lblFieldAnalysisTypeBasicPart1.TabIndex = 1;
            this.lblFieldAnalysisTypeBasicPart1.Text = "Select Basic Mode to analyze fields and data values and assign known data types.";
            // 
            // radFieldAnalysisTypeBasic
            // 
            this.radFieldAnalysisTypeBasic.AccessibleName = "radFieldAnalysisTypeBasic";
            this.radFieldAnalysisTypeBasic.AutoSize = true;
            this.radFieldAnalysisTypeBasic.Checked = true;
            this.radFieldAnalysisTypeBasic.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radFieldAnalysisTypeBasic.Location = new System.Drawing.Point(16, 14);
            this.radFieldAnalysisTypeBasic.Name = "radFieldAnalysisTypeBasic";
            this.radFieldAnalysisTypeBasic.Size = new System.Drawing.Size(121, 18);
            this.radFieldAnalysisTypeBasic.TabIndex = 0;
            this.radFieldAnalysisTypeBasic.TabStop = true;
            this.radFieldAnalysisTypeBasic.Text = "Basic Field Analysis";
            this.radFieldAnalysisTypeBasic.UseVisualStyleBackColor = true;
            // 
            // panProcess
            // 
            this.panProcess.AccessibleName = "panProcess";
            this.panProcess.BackColor = System.Drawing.Color.White;
            this.panProcess.Controls.Add(this.lblProcess);
            this.panProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panProcess.Location = new System.Drawing.Point(0, 0);
            this.panProcess.Name = "panProcess";
            this.panProcess.Size = new System.Drawing.Size(798, 540);
            this.panProcess.TabIndex = 7;
            this.panProcess.Visible = false;
            // 
            // lblProcess
            // 
            this.lblProcess.AccessibleName = "lblProcess";
            this.lblProcess.AutoSize = true;
            this.lblProcess.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblProcess.Location = new System.Drawing.Point(13, 28);
            this.lblProcess.Name = "lblProcess";
            this.lblProcess.Size = new System.Drawing.Size(51, 14);
            this.lblProcess.TabIndex = 0;
            this.lblProcess.Text = "Progress";
            // 
            // panHeader
            // 
            this.panHeader.AccessibleName = "panHeader";
            this.panHeader.BackColor = System.Drawing.Color.White;
            this.panHeader.Controls.Add(this.lblProgress);
            this.panHeader.Controls.Add(this.lblProgressHeader);
            this.panHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panHeader.Location = new System.Drawing.Point(0, 0);
            this.panHeader.Name = "panHeader";
            this.panHeader.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.panHeader.Size = new System.Drawing.Size(1008, 65);
            this.panHeader.TabIndex = 9;
            // 
            // lblProgress
            // 
            this.lblProgress.AccessibleName = "lblProgress";
            this.lblProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProgress.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold);
            this.lblProgress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProgress.Location = new System.Drawing.Point(0, 18);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblProgress.Size = new System.Drawing.Size(1008, 30);
            this.lblProgress.TabIndex = 11;
            // 
            // lblProgressHeader
            // 
            this.lblProgressHeader.AccessibleName = "lblProgressHeader";
            this.lblProgressHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProgressHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProgressHeader.IsInInformationBox = false;
            this.lblProgressHeader.Location = new System.Drawing.Point(0, 0);
            this.lblProgressHeader.MaximumWidth = 0;
            this.lblProgressHeader.Name = "lblProgressHeader";
            this.lblProgressHeader.NormalColor = System.Drawing.Color.Black;
            this.lblProgressHeader.NormalFont = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgressHeader.Size = new System.Drawing.Size(1008, 18);
            this.lblProgressHeader.Special1Color = System.Drawing.Color.DarkGray;
            this.lblProgressHeader.Special1Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgressHeader.Special2Color = System.Drawing.Color.Blue;
            this.lblProgressHeader.Special2Font = new System.Drawing.Font("Arial", 8F);
            this.lblProgressHeader.TabIndex = 10;
            this.lblProgressHeader.Text = " \r\n";
            // 
            // flpBottom
            // 
            this.flpBottom.AccessibleName = "flpBottom";
            this.flpBottom.BackColor = System.Drawing.Color.White;
            this.flpBottom.Controls.Add(this.btnNext);
            this.flpBottom.Controls.Add(this.btnPrevious);
            this.flpBottom.Controls.Add(this.btnCancel);
            this.flpBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpBottom.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpBottom.Location = new System.Drawing.Point(0, 605);
            this.flpBottom.Name = "flpBottom";
            this.flpBottom.Size = new System.Drawing.Size(1008, 40);
            this.flpBottom.TabIndex = 8;
            // 
            // panProgress
            // 
            this.panProgress.AccessibleName = "panProgress";
            this.panProgress.BackColor = System.Drawing.Color.White;
            this.panProgress.Controls.Add(this.prgProgress);
            this.panProgress.Controls.Add(this.lblProgressElement);
            this.panProgress.Dock = System.Windows.Forms.DockStyle.Left;
            this.panProgress.Location = new System.Drawing.Point(0, 65);
            this.panProgress.Name = "panProgress";
            this.panProgress.Size = new System.Drawing.Size(210, 540);
            this.panProgress.TabIndex = 11;
            this.panProgress.Visible = false;
            // 
            // prgProgress
            // 
            this.prgProgress.AccessibleName = "prgProgress";
            this.prgProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.prgProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.prgProgress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.prgProgress.Location = new System.Drawing.Point(4, 20);
            this.prgProgress.Margin = new System.Windows.Forms.Padding(0);
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new System.Drawing.Size(203, 518);
            this.prgProgress.StepName = ((System.Collections.Generic.List<string>)(resources.GetObject("prgProgress.StepName")));
            this.prgProgress.TabIndex = 5;
            // 
            // lblProgressElement
            // 
            this.lblProgressElement.AccessibleName = "lblProgressElement";
            this.lblProgressElement.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProgressElement.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProgressElement.IsInInformationBox = false;
            this.lblProgressElement.Location = new System.Drawing.Point(0, 0);
            this.lblProgressElement.MaximumWidth = 0;
            this.lblProgressElement.Name = "lblProgressElement";
            this.lblProgressElement.NormalColor = System.Drawing.Color.Black;
            this.lblProgressElement.NormalFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgressElement.Size = new System.Drawing.Size(210, 15);
            this.lblProgressElement.Special1Color = System.Drawing.Color.Black;
            this.lblProgressElement.Special1Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgressElement.Special2Color = System.Drawing.Color.Blue;
            this.lblProgressElement.Special2Font = new System.Drawing.Font("Arial", 8F);
            this.lblProgressElement.TabIndex = 9;
            this.lblProgressElement.Text = " \r\n";
            // 
            // panRightPart
            // 
            this.panRightPart.AccessibleName = "panRightPart";
            this.panRightPart.Controls.Add(this.panOptionsChoice);
            this.panRightPart.Controls.Add(this.panProcess);
            this.panRightPart.Controls.Add(this.panSaveSpecificationDefinition);
            this.panRightPart.Controls.Add(this.panDataTypeSelector);
            this.panRightPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panRightPart.Location = new System.Drawing.Point(210, 65);
            this.panRightPart.Name = "panRightPart";
            this.panRightPart.Size = new System.Drawing.Size(798, 540);
            this.panRightPart.TabIndex = 19;
            // 
            // tipLongInfo
            // 
            this.tipLongInfo.AutoPopDelay = 15000;
            this.tipLongInfo.InitialDelay = 100;
            this.tipLongInfo.ReshowDelay = 100;
            // 
            // ReverseEngineeringProcessControl
            // 
            this.AccessibleName = "ReverseEngineeringProcessControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panRightPart);
            this.Controls.Add(this.panProgress);
            this.Controls.Add(this.flpBottom);
            this.Controls.Add(this.panHeader);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ReverseEngineeringProcessControl";
            this.Size = new System.Drawing.Size(1008, 645);
            this.panSaveSpecificationDefinition.ResumeLayout(false);
            this.panSaveSpecificationDefinition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSpecificationName)).EndInit();
            this.panOptionsChoice.ResumeLayout(false);
            this.panOptionsChoice.PerformLayout();
            this.tlpMessageFlowIdentification.ResumeLayout(false);
            this.tlpMessageFlowIdentification.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMessageFlowIdentification.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMessageFlowIdentification)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAdvancedAnalysisTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBasicAnalysisTip)).EndInit();
            this.panProcess.ResumeLayout(false);
            this.panProcess.PerformLayout();
            this.panHeader.ResumeLayout(false);
            this.flpBottom.ResumeLayout(false);
            this.panProgress.ResumeLayout(false);
            this.panRightPart.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblSpecificationName;
        private Almevan.Shared.UI.Button btnNext;
        private Almevan.Shared.UI.Button btnCancel;
        private System.Windows.Forms.Panel panDataTypeSelector;
        private System.Windows.Forms.Panel panSaveSpecificationDefinition;
        private Almevan.Shared.UI.Button btnPrevious;
        private System.Windows.Forms.Panel panOptionsChoice;
        private System.Windows.Forms.Label lblFieldAnalysisTypeBasicPart1;
        private System.Windows.Forms.RadioButton radFieldAnalysisTypeBasic;
        private System.Windows.Forms.Label lblFieldAnalysisTypeAdvancedPart1;
        private System.Windows.Forms.RadioButton radFieldAnalysisTypeAdvanced;
        private System.Windows.Forms.TextBox txtSpecificationDescription;
        private System.Windows.Forms.Label lblSpecificationDescription;
        private System.Windows.Forms.Panel panProcess;
        private System.Windows.Forms.Label lblProcess;
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Panel panHeader;
        private System.Windows.Forms.FlowLayoutPanel flpBottom;
        private System.Windows.Forms.Panel panProgress;
        private Almevan.Shared.UI.ProgressTracker prgProgress;
        private Almevan.Shared.UI.MultipartLabel lblProgressElement;
        private Almevan.Shared.UI.MultipartLabel lblProgressHeader;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.CheckBox chkGenerateNewTableWithContent;
        private System.Windows.Forms.CheckBox chkOverrideFieldLength;
        private System.Windows.Forms.CheckBox chkOverrideFieldMax;
        private System.Windows.Forms.CheckBox chkOverrideFieldUsage;
        private System.Windows.Forms.Label lblGenerateNewTableWithContent;
        private System.Windows.Forms.Label lblDataAndField;
        private System.Windows.Forms.Label lblOverrideFieldLength;
        private System.Windows.Forms.Label lblOverrideFieldUsage;
        private System.Windows.Forms.Label lblOverrideFieldMax;
        private System.Windows.Forms.Panel panRightPart;
        private System.Windows.Forms.PictureBox picBasicAnalysisTip;
        private System.Windows.Forms.Label lblCollectMessageFlows;
        private System.Windows.Forms.CheckBox chkCollectMessageFlows;
        private System.Windows.Forms.ToolTip tipLongInfo;
        private System.Windows.Forms.PictureBox picAdvancedAnalysisTip;
        private Almevan.Shared.UI.CommonActionButton btnBrowse;
        private Almevan.Shared.UI.CxGridView grdMessageFlowIdentification;
        private Almevan.Shared.UI.LinkLabel btnMessageFlowAdvancedMode;
        private System.Windows.Forms.TableLayoutPanel tlpMessageFlowIdentification;
        private Almevan.Shared.UI.CxCheckBox ckConsiderAsNumeric;
        private System.Windows.Forms.Label lblConsiderAsNumericTip;
        private Almevan.Shared.UI.CxValidationTextBox txtSpecificationName;
    }
}
