namespace Almevan.Shared.UI
{
    partial class GeneratorSettingsExcelFileControl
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
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.lblFilePath = new System.Windows.Forms.Label();
            this.lblColumn = new System.Windows.Forms.Label();
            this.lblWorksheet = new System.Windows.Forms.Label();
            this.panSequence = new System.Windows.Forms.Panel();
            this.panPreviousValue = new System.Windows.Forms.Panel();
            this.btnResetSequence = new Almevan.Shared.UI.LinkLabel();
            this.panIsSequenceContinue = new System.Windows.Forms.Panel();
            this.rdbIsSequenceContinue = new System.Windows.Forms.RadioButton();
            this.panIsSequenceNew = new System.Windows.Forms.Panel();
            this.rdbIsSequenceNew = new System.Windows.Forms.RadioButton();
            this.chkAllowNulls = new System.Windows.Forms.CheckBox();
            this.panRestriction = new System.Windows.Forms.Panel();
            this.lblAnd = new System.Windows.Forms.Label();
            this.chkUseLimitation = new System.Windows.Forms.CheckBox();
            this.txtLimitationMin = new Almevan.Shared.UI.CxValidationTextBox();
            this.lblCharacters = new System.Windows.Forms.Label();
            this.txtLimitationMax = new Almevan.Shared.UI.CxValidationTextBox();
            this.lblGenerateValue = new System.Windows.Forms.Label();
            this.rdbSequentially = new System.Windows.Forms.RadioButton();
            this.rdbRandomly = new System.Windows.Forms.RadioButton();
            this.panGenerate = new System.Windows.Forms.Panel();
            this.panSequentially = new System.Windows.Forms.Panel();
            this.panRandomly = new System.Windows.Forms.Panel();
            this.panFilePath = new System.Windows.Forms.Panel();
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            this.btnRefresh = new Almevan.Shared.UI.PictureBox(this.components);
            this.cboColumnId = new Almevan.Shared.UI.CxComboBox();
            this.cboWorksheet = new Almevan.Shared.UI.CxComboBox();
            this.flpRowMinMax = new System.Windows.Forms.FlowLayoutPanel();
            this.lblMinRow = new System.Windows.Forms.Label();
            this.txtMinRow = new Almevan.Shared.UI.CxValidationTextBox();
            this.lblMaxRow = new System.Windows.Forms.Label();
            this.txtMaxRow = new Almevan.Shared.UI.CxValidationTextBox();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.panMappingColumns = new System.Windows.Forms.Panel();
            this.cboValueColumn = new Almevan.Shared.UI.CxComboBox();
            this.cboKeyColumn = new Almevan.Shared.UI.CxComboBox();
            this.lblValueColumn = new System.Windows.Forms.Label();
            this.lblKeyColumn = new System.Windows.Forms.Label();
            this.tlpWorksheet = new System.Windows.Forms.TableLayoutPanel();
            this.panSequence.SuspendLayout();
            this.panPreviousValue.SuspendLayout();
            this.panIsSequenceContinue.SuspendLayout();
            this.panIsSequenceNew.SuspendLayout();
            this.panRestriction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).BeginInit();
            this.panGenerate.SuspendLayout();
            this.panSequentially.SuspendLayout();
            this.panRandomly.SuspendLayout();
            this.panFilePath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).BeginInit();
            this.flpRowMinMax.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxRow)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.panMappingColumns.SuspendLayout();
            this.tlpWorksheet.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtFilePath
            // 
            this.txtFilePath.AccessibleName = "txtFilePath";
            this.txtFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilePath.Location = new System.Drawing.Point(35, 3);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(277, 20);
            this.txtFilePath.TabIndex = 0;
            // 
            // lblFilePath
            // 
            this.lblFilePath.AccessibleName = "lblFilePath";
            this.lblFilePath.AutoSize = true;
            this.lblFilePath.Location = new System.Drawing.Point(5, 6);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(26, 13);
            this.lblFilePath.TabIndex = 5;
            this.lblFilePath.Text = "File:";
            // 
            // lblColumn
            // 
            this.lblColumn.AccessibleName = "lblColumn";
            this.lblColumn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblColumn.AutoSize = true;
            this.lblColumn.Location = new System.Drawing.Point(222, 7);
            this.lblColumn.Name = "lblColumn";
            this.lblColumn.Size = new System.Drawing.Size(45, 13);
            this.lblColumn.TabIndex = 10;
            this.lblColumn.Text = "Column:";
            // 
            // lblWorksheet
            // 
            this.lblWorksheet.AccessibleName = "lblWorksheet";
            this.lblWorksheet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblWorksheet.AutoSize = true;
            this.lblWorksheet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblWorksheet.Location = new System.Drawing.Point(3, 7);
            this.lblWorksheet.Name = "lblWorksheet";
            this.lblWorksheet.Size = new System.Drawing.Size(62, 13);
            this.lblWorksheet.TabIndex = 8;
            this.lblWorksheet.Text = "Worksheet:";
            // 
            // panSequence
            // 
            this.panSequence.AccessibleName = "panSequence";
            this.panSequence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panSequence.AutoSize = true;
            this.panSequence.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panSequence.Controls.Add(this.panPreviousValue);
            this.panSequence.Controls.Add(this.panIsSequenceContinue);
            this.panSequence.Controls.Add(this.panIsSequenceNew);
            this.panSequence.Location = new System.Drawing.Point(0, 186);
            this.panSequence.Margin = new System.Windows.Forms.Padding(0);
            this.panSequence.Name = "panSequence";
            this.panSequence.Size = new System.Drawing.Size(370, 61);
            this.panSequence.TabIndex = 0;
            // 
            // panPreviousValue
            // 
            this.panPreviousValue.AccessibleName = "panPreviousValue";
            this.panPreviousValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panPreviousValue.Controls.Add(this.btnResetSequence);
            this.panPreviousValue.Location = new System.Drawing.Point(0, 43);
            this.panPreviousValue.Name = "panPreviousValue";
            this.panPreviousValue.Size = new System.Drawing.Size(370, 15);
            this.panPreviousValue.TabIndex = 0;
            // 
            // btnResetSequence
            // 
            this.btnResetSequence.AccessibleName = "btnResetSequence";
            this.btnResetSequence.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnResetSequence.AutoSize = true;
            this.btnResetSequence.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnResetSequence.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnResetSequence.LinkArea = new System.Windows.Forms.LinkArea(0, 12);
            this.btnResetSequence.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnResetSequence.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnResetSequence.Location = new System.Drawing.Point(32, 0);
            this.btnResetSequence.Name = "btnResetSequence";
            this.btnResetSequence.Size = new System.Drawing.Size(60, 13);
            this.btnResetSequence.TabIndex = 0;
            this.btnResetSequence.TabStop = true;
            this.btnResetSequence.Text = "Restart List";
            this.btnResetSequence.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnResetSequence.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnResetSequence_LinkClicked);
            // 
            // panIsSequenceContinue
            // 
            this.panIsSequenceContinue.AccessibleName = "panIsSequenceContinue";
            this.panIsSequenceContinue.Controls.Add(this.rdbIsSequenceContinue);
            this.panIsSequenceContinue.Location = new System.Drawing.Point(16, 22);
            this.panIsSequenceContinue.Name = "panIsSequenceContinue";
            this.panIsSequenceContinue.Size = new System.Drawing.Size(147, 20);
            this.panIsSequenceContinue.TabIndex = 36;
            // 
            // rdbIsSequenceContinue
            // 
            this.rdbIsSequenceContinue.AccessibleName = "rdbIsSequenceContinue";
            this.rdbIsSequenceContinue.AutoSize = true;
            this.rdbIsSequenceContinue.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdbIsSequenceContinue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbIsSequenceContinue.Location = new System.Drawing.Point(0, 0);
            this.rdbIsSequenceContinue.Name = "rdbIsSequenceContinue";
            this.rdbIsSequenceContinue.Size = new System.Drawing.Size(148, 20);
            this.rdbIsSequenceContinue.TabIndex = 0;
            this.rdbIsSequenceContinue.TabStop = true;
            this.rdbIsSequenceContinue.Text = "Continue from previous list";
            this.rdbIsSequenceContinue.UseVisualStyleBackColor = true;
            // 
            // panIsSequenceNew
            // 
            this.panIsSequenceNew.AccessibleName = "panIsSequenceNew";
            this.panIsSequenceNew.Controls.Add(this.rdbIsSequenceNew);
            this.panIsSequenceNew.Location = new System.Drawing.Point(16, 2);
            this.panIsSequenceNew.Name = "panIsSequenceNew";
            this.panIsSequenceNew.Size = new System.Drawing.Size(87, 20);
            this.panIsSequenceNew.TabIndex = 35;
            // 
            // rdbIsSequenceNew
            // 
            this.rdbIsSequenceNew.AccessibleName = "rdbIsSequenceNew";
            this.rdbIsSequenceNew.AutoSize = true;
            this.rdbIsSequenceNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdbIsSequenceNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbIsSequenceNew.Location = new System.Drawing.Point(0, 0);
            this.rdbIsSequenceNew.Name = "rdbIsSequenceNew";
            this.rdbIsSequenceNew.Size = new System.Drawing.Size(85, 20);
            this.rdbIsSequenceNew.TabIndex = 0;
            this.rdbIsSequenceNew.TabStop = true;
            this.rdbIsSequenceNew.Text = "Start new list";
            this.rdbIsSequenceNew.UseVisualStyleBackColor = true;
            // 
            // chkAllowNulls
            // 
            this.chkAllowNulls.AccessibleName = "chkAllowNulls";
            this.chkAllowNulls.AutoSize = true;
            this.chkAllowNulls.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkAllowNulls.Location = new System.Drawing.Point(16, 166);
            this.chkAllowNulls.Margin = new System.Windows.Forms.Padding(16, 3, 3, 3);
            this.chkAllowNulls.Name = "chkAllowNulls";
            this.chkAllowNulls.Size = new System.Drawing.Size(133, 17);
            this.chkAllowNulls.TabIndex = 0;
            this.chkAllowNulls.Text = "Include random blanks";
            this.chkAllowNulls.UseVisualStyleBackColor = true;
            // 
            // panRestriction
            // 
            this.panRestriction.AccessibleName = "panRestriction";
            this.panRestriction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panRestriction.AutoSize = true;
            this.panRestriction.Controls.Add(this.lblAnd);
            this.panRestriction.Controls.Add(this.chkUseLimitation);
            this.panRestriction.Controls.Add(this.txtLimitationMin);
            this.panRestriction.Controls.Add(this.lblCharacters);
            this.panRestriction.Controls.Add(this.txtLimitationMax);
            this.panRestriction.Location = new System.Drawing.Point(0, 137);
            this.panRestriction.Margin = new System.Windows.Forms.Padding(0);
            this.panRestriction.Name = "panRestriction";
            this.panRestriction.Size = new System.Drawing.Size(370, 26);
            this.panRestriction.TabIndex = 4;
            // 
            // lblAnd
            // 
            this.lblAnd.AccessibleName = "lblAnd";
            this.lblAnd.AutoSize = true;
            this.lblAnd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAnd.Location = new System.Drawing.Point(215, 6);
            this.lblAnd.Name = "lblAnd";
            this.lblAnd.Size = new System.Drawing.Size(25, 13);
            this.lblAnd.TabIndex = 36;
            this.lblAnd.Text = "and";
            // 
            // chkUseLimitation
            // 
            this.chkUseLimitation.AccessibleName = "chkUseLimitation";
            this.chkUseLimitation.AutoSize = true;
            this.chkUseLimitation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkUseLimitation.Location = new System.Drawing.Point(16, 5);
            this.chkUseLimitation.Name = "chkUseLimitation";
            this.chkUseLimitation.Size = new System.Drawing.Size(152, 17);
            this.chkUseLimitation.TabIndex = 39;
            this.chkUseLimitation.Text = "Restrict to values between";
            this.chkUseLimitation.UseVisualStyleBackColor = true;
            // 
            // txtLimitationMin
            // 
            this.txtLimitationMin.AccessibleName = "txtLimitationMin";
            this.txtLimitationMin.AutoSize = false;
            this.txtLimitationMin.Location = new System.Drawing.Point(174, 3);
            this.txtLimitationMin.Name = "txtLimitationMin";
            this.txtLimitationMin.Size = new System.Drawing.Size(35, 20);
            this.txtLimitationMin.TabIndex = 0;
            this.txtLimitationMin.ThemeName = "AlmevanTheme";
            // 
            // lblCharacters
            // 
            this.lblCharacters.AccessibleName = "lblCharacters";
            this.lblCharacters.AutoSize = true;
            this.lblCharacters.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCharacters.Location = new System.Drawing.Point(287, 6);
            this.lblCharacters.Name = "lblCharacters";
            this.lblCharacters.Size = new System.Drawing.Size(57, 13);
            this.lblCharacters.TabIndex = 38;
            this.lblCharacters.Text = "characters";
            // 
            // txtLimitationMax
            // 
            this.txtLimitationMax.AccessibleName = "txtLimitationMax";
            this.txtLimitationMax.AutoSize = false;
            this.txtLimitationMax.Location = new System.Drawing.Point(246, 3);
            this.txtLimitationMax.Name = "txtLimitationMax";
            this.txtLimitationMax.Size = new System.Drawing.Size(35, 20);
            this.txtLimitationMax.TabIndex = 1;
            this.txtLimitationMax.ThemeName = "AlmevanTheme";
            // 
            // lblGenerateValue
            // 
            this.lblGenerateValue.AccessibleName = "lblGenerateValue";
            this.lblGenerateValue.AutoSize = true;
            this.lblGenerateValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGenerateValue.Location = new System.Drawing.Point(5, 13);
            this.lblGenerateValue.Name = "lblGenerateValue";
            this.lblGenerateValue.Size = new System.Drawing.Size(51, 13);
            this.lblGenerateValue.TabIndex = 40;
            this.lblGenerateValue.Text = "Generate";
            // 
            // rdbSequentially
            // 
            this.rdbSequentially.AccessibleName = "rdbSequentially";
            this.rdbSequentially.AutoSize = true;
            this.rdbSequentially.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbSequentially.Location = new System.Drawing.Point(0, 0);
            this.rdbSequentially.Margin = new System.Windows.Forms.Padding(0);
            this.rdbSequentially.Name = "rdbSequentially";
            this.rdbSequentially.Size = new System.Drawing.Size(90, 17);
            this.rdbSequentially.TabIndex = 0;
            this.rdbSequentially.TabStop = true;
            this.rdbSequentially.Text = "Sequential list";
            this.rdbSequentially.UseVisualStyleBackColor = true;
            // 
            // rdbRandomly
            // 
            this.rdbRandomly.AccessibleName = "rdbRandomly";
            this.rdbRandomly.AutoSize = true;
            this.rdbRandomly.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbRandomly.Location = new System.Drawing.Point(0, 0);
            this.rdbRandomly.Margin = new System.Windows.Forms.Padding(0);
            this.rdbRandomly.Name = "rdbRandomly";
            this.rdbRandomly.Size = new System.Drawing.Size(99, 17);
            this.rdbRandomly.TabIndex = 0;
            this.rdbRandomly.TabStop = true;
            this.rdbRandomly.Text = "Random values";
            this.rdbRandomly.UseVisualStyleBackColor = true;
            // 
            // panGenerate
            // 
            this.panGenerate.AccessibleName = "panGenerate";
            this.panGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panGenerate.AutoSize = true;
            this.panGenerate.Controls.Add(this.panSequentially);
            this.panGenerate.Controls.Add(this.panRandomly);
            this.panGenerate.Controls.Add(this.lblGenerateValue);
            this.panGenerate.Location = new System.Drawing.Point(0, 106);
            this.panGenerate.Margin = new System.Windows.Forms.Padding(0);
            this.panGenerate.Name = "panGenerate";
            this.panGenerate.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.panGenerate.Size = new System.Drawing.Size(370, 31);
            this.panGenerate.TabIndex = 3;
            // 
            // panSequentially
            // 
            this.panSequentially.AutoSize = true;
            this.panSequentially.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panSequentially.Controls.Add(this.rdbSequentially);
            this.panSequentially.Location = new System.Drawing.Point(170, 11);
            this.panSequentially.Name = "panSequentially";
            this.panSequentially.Size = new System.Drawing.Size(90, 17);
            this.panSequentially.TabIndex = 49;
            // 
            // panRandomly
            // 
            this.panRandomly.AutoSize = true;
            this.panRandomly.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panRandomly.Controls.Add(this.rdbRandomly);
            this.panRandomly.Location = new System.Drawing.Point(65, 11);
            this.panRandomly.Name = "panRandomly";
            this.panRandomly.Size = new System.Drawing.Size(99, 17);
            this.panRandomly.TabIndex = 48;
            // 
            // panFilePath
            // 
            this.panFilePath.AccessibleName = "panFilePath";
            this.panFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panFilePath.AutoSize = true;
            this.panFilePath.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panFilePath.Controls.Add(this.btnBrowse);
            this.panFilePath.Controls.Add(this.btnRefresh);
            this.panFilePath.Controls.Add(this.txtFilePath);
            this.panFilePath.Controls.Add(this.lblFilePath);
            this.panFilePath.Location = new System.Drawing.Point(0, 0);
            this.panFilePath.Margin = new System.Windows.Forms.Padding(0);
            this.panFilePath.Name = "panFilePath";
            this.panFilePath.Size = new System.Drawing.Size(370, 26);
            this.panFilePath.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(318, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowse.Size = new System.Drawing.Size(22, 20);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 13;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.AccessibleName = "btnRefresh";
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefresh.Image = global::Almevan.Shared.UI.Properties.Resources.Refresh;
            this.btnRefresh.Location = new System.Drawing.Point(351, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(16, 16);
            this.btnRefresh.TabIndex = 12;
            this.btnRefresh.TabStop = false;
            this.btnRefresh.ToolTipDuration = 1500;
            this.btnRefresh.ToolTipText = "Reload values";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // cboColumnId
            // 
            this.cboColumnId.AccessibleName = "cboColumnId";
            this.cboColumnId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.cboColumnId.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboColumnId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboColumnId.FormattingEnabled = true;
            this.cboColumnId.Location = new System.Drawing.Point(273, 3);
            this.cboColumnId.Name = "cboColumnId";
            this.cboColumnId.Size = new System.Drawing.Size(94, 21);
            this.cboColumnId.TabIndex = 1;
            // 
            // cboWorksheet
            // 
            this.cboWorksheet.AccessibleName = "cboWorksheet";
            this.cboWorksheet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.cboWorksheet.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboWorksheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWorksheet.FormattingEnabled = true;
            this.cboWorksheet.Location = new System.Drawing.Point(71, 3);
            this.cboWorksheet.Name = "cboWorksheet";
            this.cboWorksheet.Size = new System.Drawing.Size(145, 21);
            this.cboWorksheet.TabIndex = 0;
            // 
            // flpRowMinMax
            // 
            this.flpRowMinMax.AccessibleName = "flpRowMinMax";
            this.flpRowMinMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.flpRowMinMax.Controls.Add(this.lblMinRow);
            this.flpRowMinMax.Controls.Add(this.txtMinRow);
            this.flpRowMinMax.Controls.Add(this.lblMaxRow);
            this.flpRowMinMax.Controls.Add(this.txtMaxRow);
            this.flpRowMinMax.Location = new System.Drawing.Point(0, 80);
            this.flpRowMinMax.Margin = new System.Windows.Forms.Padding(0);
            this.flpRowMinMax.Name = "flpRowMinMax";
            this.flpRowMinMax.Size = new System.Drawing.Size(370, 26);
            this.flpRowMinMax.TabIndex = 6;
            // 
            // lblMinRow
            // 
            this.lblMinRow.AccessibleName = "lblMinRow";
            this.lblMinRow.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMinRow.AutoSize = true;
            this.lblMinRow.Location = new System.Drawing.Point(5, 6);
            this.lblMinRow.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblMinRow.Name = "lblMinRow";
            this.lblMinRow.Size = new System.Drawing.Size(49, 13);
            this.lblMinRow.TabIndex = 0;
            this.lblMinRow.Text = "First row:";
            // 
            // txtMinRow
            // 
            this.txtMinRow.AccessibleName = "txtMinRow";
            this.txtMinRow.AutoSize = false;
            this.txtMinRow.Location = new System.Drawing.Point(57, 3);
            this.txtMinRow.Name = "txtMinRow";
            this.txtMinRow.Size = new System.Drawing.Size(40, 20);
            this.txtMinRow.TabIndex = 4;
            this.txtMinRow.ThemeName = "AlmevanTheme";
            this.txtMinRow.Value = "";
            // 
            // lblMaxRow
            // 
            this.lblMaxRow.AccessibleName = "lblMaxRow";
            this.lblMaxRow.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMaxRow.AutoSize = true;
            this.lblMaxRow.Location = new System.Drawing.Point(100, 6);
            this.lblMaxRow.Margin = new System.Windows.Forms.Padding(0);
            this.lblMaxRow.Name = "lblMaxRow";
            this.lblMaxRow.Size = new System.Drawing.Size(50, 13);
            this.lblMaxRow.TabIndex = 1;
            this.lblMaxRow.Text = "Last row:";
            // 
            // txtMaxRow
            // 
            this.txtMaxRow.AccessibleName = "txtMaxRow";
            this.txtMaxRow.AutoSize = false;
            this.txtMaxRow.Location = new System.Drawing.Point(153, 3);
            this.txtMaxRow.Name = "txtMaxRow";
            this.txtMaxRow.Size = new System.Drawing.Size(40, 20);
            this.txtMaxRow.TabIndex = 5;
            this.txtMaxRow.ThemeName = "AlmevanTheme";
            this.txtMaxRow.Value = "";
            // 
            // tlpMain
            // 
            this.tlpMain.AccessibleName = "tlpMain";
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.panMappingColumns, 0, 2);
            this.tlpMain.Controls.Add(this.tlpWorksheet, 0, 1);
            this.tlpMain.Controls.Add(this.chkAllowNulls, 0, 7);
            this.tlpMain.Controls.Add(this.panFilePath, 0, 0);
            this.tlpMain.Controls.Add(this.panSequence, 0, 8);
            this.tlpMain.Controls.Add(this.flpRowMinMax, 0, 4);
            this.tlpMain.Controls.Add(this.panRestriction, 0, 6);
            this.tlpMain.Controls.Add(this.panGenerate, 0, 5);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 9;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(370, 247);
            this.tlpMain.TabIndex = 7;
            // 
            // panMappingColumns
            // 
            this.panMappingColumns.AccessibleName = "panMappingColumns";
            this.panMappingColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panMappingColumns.AutoSize = true;
            this.panMappingColumns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panMappingColumns.Controls.Add(this.cboValueColumn);
            this.panMappingColumns.Controls.Add(this.cboKeyColumn);
            this.panMappingColumns.Controls.Add(this.lblValueColumn);
            this.panMappingColumns.Controls.Add(this.lblKeyColumn);
            this.panMappingColumns.Location = new System.Drawing.Point(0, 53);
            this.panMappingColumns.Margin = new System.Windows.Forms.Padding(0);
            this.panMappingColumns.Name = "panMappingColumns";
            this.panMappingColumns.Size = new System.Drawing.Size(370, 27);
            this.panMappingColumns.TabIndex = 8;
            // 
            // cboValueColumn
            // 
            this.cboValueColumn.AccessibleName = "cboValueColumn";
            this.cboValueColumn.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboValueColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboValueColumn.FormattingEnabled = true;
            this.cboValueColumn.Location = new System.Drawing.Point(187, 3);
            this.cboValueColumn.Name = "cboValueColumn";
            this.cboValueColumn.Size = new System.Drawing.Size(94, 21);
            this.cboValueColumn.TabIndex = 3;
            // 
            // cboKeyColumn
            // 
            this.cboKeyColumn.AccessibleName = "cboKeyColumn";
            this.cboKeyColumn.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboKeyColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboKeyColumn.FormattingEnabled = true;
            this.cboKeyColumn.Location = new System.Drawing.Point(38, 3);
            this.cboKeyColumn.Name = "cboKeyColumn";
            this.cboKeyColumn.Size = new System.Drawing.Size(94, 21);
            this.cboKeyColumn.TabIndex = 2;
            // 
            // lblValueColumn
            // 
            this.lblValueColumn.AccessibleName = "lblValueColumn";
            this.lblValueColumn.AutoSize = true;
            this.lblValueColumn.Location = new System.Drawing.Point(144, 6);
            this.lblValueColumn.Name = "lblValueColumn";
            this.lblValueColumn.Size = new System.Drawing.Size(37, 13);
            this.lblValueColumn.TabIndex = 1;
            this.lblValueColumn.Text = "Value:";
            // 
            // lblKeyColumn
            // 
            this.lblKeyColumn.AccessibleName = "lblKeyColumn";
            this.lblKeyColumn.AutoSize = true;
            this.lblKeyColumn.Location = new System.Drawing.Point(4, 6);
            this.lblKeyColumn.Name = "lblKeyColumn";
            this.lblKeyColumn.Size = new System.Drawing.Size(28, 13);
            this.lblKeyColumn.TabIndex = 0;
            this.lblKeyColumn.Text = "Key:";
            // 
            // tlpWorksheet
            // 
            this.tlpWorksheet.AccessibleName = "tlpWorksheet";
            this.tlpWorksheet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpWorksheet.AutoSize = true;
            this.tlpWorksheet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpWorksheet.ColumnCount = 4;
            this.tlpWorksheet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWorksheet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWorksheet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWorksheet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWorksheet.Controls.Add(this.cboColumnId, 3, 0);
            this.tlpWorksheet.Controls.Add(this.lblWorksheet, 0, 0);
            this.tlpWorksheet.Controls.Add(this.lblColumn, 2, 0);
            this.tlpWorksheet.Controls.Add(this.cboWorksheet, 1, 0);
            this.tlpWorksheet.Location = new System.Drawing.Point(0, 26);
            this.tlpWorksheet.Margin = new System.Windows.Forms.Padding(0);
            this.tlpWorksheet.Name = "tlpWorksheet";
            this.tlpWorksheet.RowCount = 1;
            this.tlpWorksheet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWorksheet.Size = new System.Drawing.Size(370, 27);
            this.tlpWorksheet.TabIndex = 8;
            // 
            // GeneratorSettingsExcelFileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.MinimumSize = new System.Drawing.Size(370, 70);
            this.Name = "GeneratorSettingsExcelFileControl";
            this.Size = new System.Drawing.Size(370, 247);
            this.panSequence.ResumeLayout(false);
            this.panPreviousValue.ResumeLayout(false);
            this.panPreviousValue.PerformLayout();
            this.panIsSequenceContinue.ResumeLayout(false);
            this.panIsSequenceContinue.PerformLayout();
            this.panIsSequenceNew.ResumeLayout(false);
            this.panIsSequenceNew.PerformLayout();
            this.panRestriction.ResumeLayout(false);
            this.panRestriction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).EndInit();
            this.panGenerate.ResumeLayout(false);
            this.panGenerate.PerformLayout();
            this.panSequentially.ResumeLayout(false);
            this.panSequentially.PerformLayout();
            this.panRandomly.ResumeLayout(false);
            this.panRandomly.PerformLayout();
            this.panFilePath.ResumeLayout(false);
            this.panFilePath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).EndInit();
            this.flpRowMinMax.ResumeLayout(false);
            this.flpRowMinMax.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxRow)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.panMappingColumns.ResumeLayout(false);
            this.panMappingColumns.PerformLayout();
            this.tlpWorksheet.ResumeLayout(false);
            this.tlpWorksheet.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Label lblFilePath;
        private System.Windows.Forms.Label lblColumn;
        private System.Windows.Forms.Label lblWorksheet;        
        private System.Windows.Forms.Panel panSequence;
        private System.Windows.Forms.CheckBox chkAllowNulls;
        private System.Windows.Forms.Panel panRestriction;
        private System.Windows.Forms.Label lblAnd;
        private System.Windows.Forms.CheckBox chkUseLimitation;
        private CxValidationTextBox txtLimitationMin;
        private System.Windows.Forms.Label lblCharacters;
        private CxValidationTextBox txtLimitationMax;
        private System.Windows.Forms.Label lblGenerateValue;
        private System.Windows.Forms.RadioButton rdbSequentially;
        private System.Windows.Forms.RadioButton rdbRandomly;
        private System.Windows.Forms.Panel panPreviousValue;
        private LinkLabel btnResetSequence;
        private System.Windows.Forms.Panel panIsSequenceContinue;
        private System.Windows.Forms.RadioButton rdbIsSequenceContinue;
        private System.Windows.Forms.Panel panIsSequenceNew;
        private System.Windows.Forms.RadioButton rdbIsSequenceNew;
        private System.Windows.Forms.Panel panGenerate;
        private System.Windows.Forms.Panel panFilePath;
        private PictureBox btnRefresh;
        private System.Windows.Forms.Panel panSequentially;
        private System.Windows.Forms.Panel panRandomly;
        private CommonActionButton btnBrowse;
        private CxComboBox cboColumnId;
        private CxComboBox cboWorksheet;
        private System.Windows.Forms.FlowLayoutPanel flpRowMinMax;
        private System.Windows.Forms.Label lblMinRow;
        private System.Windows.Forms.Label lblMaxRow;
        private CxValidationTextBox txtMinRow;
        private CxValidationTextBox txtMaxRow;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TableLayoutPanel tlpWorksheet;
        private System.Windows.Forms.Panel panMappingColumns;
        private CxComboBox cboValueColumn;
        private CxComboBox cboKeyColumn;
        private System.Windows.Forms.Label lblValueColumn;
        private System.Windows.Forms.Label lblKeyColumn;
    }
}
