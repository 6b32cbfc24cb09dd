namespace Almevan.Shared.UI
{
    partial class GeneratorSettingsTextFileControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.OpenFileDialog fdlBrowse;
        private System.Windows.Forms.Label lblColumnDelimiter;
        private System.Windows.Forms.TextBox txtColumnDelimiter;
        private System.Windows.Forms.Panel panSequence;
        private System.Windows.Forms.Panel panRandom;
        private System.Windows.Forms.CheckBox chkAllowNulls;
        private System.Windows.Forms.Panel panGeneral;
        private System.Windows.Forms.Label lblAnd;
        private System.Windows.Forms.CheckBox chkUseLimitation;
        private Almevan.Shared.UI.CxValidationTextBox txtLimitationMin;
        private System.Windows.Forms.Label lblCharacters;
        private Almevan.Shared.UI.CxValidationTextBox txtLimitationMax;
        private System.Windows.Forms.Label lblColumn;
        private System.Windows.Forms.Label lblGenerateValue;
        private System.Windows.Forms.ComboBox cbxColumnId;
        private System.Windows.Forms.RadioButton rdbSequentially;
        private System.Windows.Forms.Label lblFilePath;
        private System.Windows.Forms.RadioButton rdbRandomly;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Panel panPreviousValue;
        private Almevan.Shared.UI.LinkLabel btnResetSequence;
        private System.Windows.Forms.Panel panIsSequenceContinue;
        private System.Windows.Forms.RadioButton rdbIsSequenceContinue;
        private System.Windows.Forms.Panel panIsSequenceNew;
        private System.Windows.Forms.RadioButton rdbIsSequenceNew;
        private Almevan.Shared.UI.PictureBox btnRefresh;
        private System.Windows.Forms.Panel panSequentially;
        private System.Windows.Forms.Panel panRandomly;
        private Almevan.Shared.UI.CommonActionButton btnBrowse;
        private System.Windows.Forms.Label lblMaxRow;
        private System.Windows.Forms.Label lblMinRow;
        private System.Windows.Forms.Label lblAnd2;
        private System.Windows.Forms.Label lblBetweenCharacterPosition;
        private Almevan.Shared.UI.CxValidationTextBox txtMaxPosition;
        private Almevan.Shared.UI.CxValidationTextBox txtMinPosition;
        private Almevan.Shared.UI.CxValidationTextBox txtMaxRow;
        private Almevan.Shared.UI.CxValidationTextBox txtMinRow;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fdlBrowse = new System.Windows.Forms.OpenFileDialog();
            this.lblColumnDelimiter = new System.Windows.Forms.Label();
            this.txtColumnDelimiter = new System.Windows.Forms.TextBox();
            this.panSequence = new System.Windows.Forms.Panel();
            this.panPreviousValue = new System.Windows.Forms.Panel();
            this.btnResetSequence = new Almevan.Shared.UI.LinkLabel();
            this.panIsSequenceContinue = new System.Windows.Forms.Panel();
            this.rdbIsSequenceContinue = new System.Windows.Forms.RadioButton();
            this.panIsSequenceNew = new System.Windows.Forms.Panel();
            this.rdbIsSequenceNew = new System.Windows.Forms.RadioButton();
            this.panRandom = new System.Windows.Forms.Panel();
            this.chkAllowNulls = new System.Windows.Forms.CheckBox();
            this.panGeneral = new System.Windows.Forms.Panel();
            this.txtMaxRow = new Almevan.Shared.UI.CxValidationTextBox();
            this.txtMinRow = new Almevan.Shared.UI.CxValidationTextBox();
            this.txtMaxPosition = new Almevan.Shared.UI.CxValidationTextBox();
            this.txtMinPosition = new Almevan.Shared.UI.CxValidationTextBox();
            this.lblAnd2 = new System.Windows.Forms.Label();
            this.lblBetweenCharacterPosition = new System.Windows.Forms.Label();
            this.lblMaxRow = new System.Windows.Forms.Label();
            this.lblMinRow = new System.Windows.Forms.Label();
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            this.panSequentially = new System.Windows.Forms.Panel();
            this.rdbSequentially = new System.Windows.Forms.RadioButton();
            this.panRandomly = new System.Windows.Forms.Panel();
            this.rdbRandomly = new System.Windows.Forms.RadioButton();
            this.btnRefresh = new Almevan.Shared.UI.PictureBox(this.components);
            this.lblAnd = new System.Windows.Forms.Label();
            this.chkUseLimitation = new System.Windows.Forms.CheckBox();
            this.txtLimitationMin = new Almevan.Shared.UI.CxValidationTextBox();
            this.lblCharacters = new System.Windows.Forms.Label();
            this.txtLimitationMax = new Almevan.Shared.UI.CxValidationTextBox();
            this.lblColumn = new System.Windows.Forms.Label();
            this.lblGenerateValue = new System.Windows.Forms.Label();
            this.cbxColumnId = new System.Windows.Forms.ComboBox();
            this.lblFilePath = new System.Windows.Forms.Label();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.panSequence.SuspendLayout();
            this.panPreviousValue.SuspendLayout();
            this.panIsSequenceContinue.SuspendLayout();
            this.panIsSequenceNew.SuspendLayout();
            this.panRandom.SuspendLayout();
            this.panGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            this.panSequentially.SuspendLayout();
            this.panRandomly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).BeginInit();
            this.SuspendLayout();
            // 
            // lblColumnDelimiter
            // 
            this.lblColumnDelimiter.AccessibleName = "lblColumnDelimiter";
            this.lblColumnDelimiter.AutoSize = true;
            this.lblColumnDelimiter.Location = new System.Drawing.Point(181, 30);
            this.lblColumnDelimiter.Name = "lblColumnDelimiter";
            this.lblColumnDelimiter.Size = new System.Drawing.Size(86, 13);
            this.lblColumnDelimiter.TabIndex = 25;
            this.lblColumnDelimiter.Text = "Column delimiter:";
            // 
            // txtColumnDelimiter
            // 
            this.txtColumnDelimiter.AccessibleName = "txtColumnDelimiter";
            this.txtColumnDelimiter.Location = new System.Drawing.Point(270, 27);
            this.txtColumnDelimiter.Name = "txtColumnDelimiter";
            this.txtColumnDelimiter.Size = new System.Drawing.Size(64, 20);
            this.txtColumnDelimiter.TabIndex = 2;
            // 
            // panSequence
            // 
            this.panSequence.AccessibleName = "panSequence";
            this.panSequence.AutoSize = true;
            this.panSequence.Controls.Add(this.panPreviousValue);
            this.panSequence.Controls.Add(this.panIsSequenceContinue);
            this.panSequence.Controls.Add(this.panIsSequenceNew);
            this.panSequence.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSequence.Location = new System.Drawing.Point(0, 175);
            this.panSequence.Name = "panSequence";
            this.panSequence.Size = new System.Drawing.Size(370, 61);
            this.panSequence.TabIndex = 2;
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
            // panRandom
            // 
            this.panRandom.AccessibleName = "panRandom";
            this.panRandom.Controls.Add(this.chkAllowNulls);
            this.panRandom.Dock = System.Windows.Forms.DockStyle.Top;
            this.panRandom.Location = new System.Drawing.Point(0, 155);
            this.panRandom.Name = "panRandom";
            this.panRandom.Size = new System.Drawing.Size(370, 20);
            this.panRandom.TabIndex = 1;
            // 
            // chkAllowNulls
            // 
            this.chkAllowNulls.AccessibleName = "chkAllowNulls";
            this.chkAllowNulls.AutoSize = true;
            this.chkAllowNulls.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkAllowNulls.Location = new System.Drawing.Point(16, 2);
            this.chkAllowNulls.Name = "chkAllowNulls";
            this.chkAllowNulls.Size = new System.Drawing.Size(133, 17);
            this.chkAllowNulls.TabIndex = 0;
            this.chkAllowNulls.Text = "Include random blanks";
            this.chkAllowNulls.UseVisualStyleBackColor = true;
            // 
            // panGeneral
            // 
            this.panGeneral.AccessibleName = "panGeneral";
            this.panGeneral.Controls.Add(this.txtMaxRow);
            this.panGeneral.Controls.Add(this.txtMinRow);
            this.panGeneral.Controls.Add(this.txtMaxPosition);
            this.panGeneral.Controls.Add(this.txtMinPosition);
            this.panGeneral.Controls.Add(this.lblAnd2);
            this.panGeneral.Controls.Add(this.lblBetweenCharacterPosition);
            this.panGeneral.Controls.Add(this.lblMaxRow);
            this.panGeneral.Controls.Add(this.lblMinRow);
            this.panGeneral.Controls.Add(this.btnBrowse);
            this.panGeneral.Controls.Add(this.panSequentially);
            this.panGeneral.Controls.Add(this.panRandomly);
            this.panGeneral.Controls.Add(this.btnRefresh);
            this.panGeneral.Controls.Add(this.lblAnd);
            this.panGeneral.Controls.Add(this.chkUseLimitation);
            this.panGeneral.Controls.Add(this.txtLimitationMin);
            this.panGeneral.Controls.Add(this.txtColumnDelimiter);
            this.panGeneral.Controls.Add(this.lblColumnDelimiter);
            this.panGeneral.Controls.Add(this.lblCharacters);
            this.panGeneral.Controls.Add(this.txtLimitationMax);
            this.panGeneral.Controls.Add(this.lblColumn);
            this.panGeneral.Controls.Add(this.lblGenerateValue);
            this.panGeneral.Controls.Add(this.cbxColumnId);
            this.panGeneral.Controls.Add(this.lblFilePath);
            this.panGeneral.Controls.Add(this.txtFilePath);
            this.panGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.panGeneral.Location = new System.Drawing.Point(0, 0);
            this.panGeneral.Margin = new System.Windows.Forms.Padding(0);
            this.panGeneral.Name = "panGeneral";
            this.panGeneral.Size = new System.Drawing.Size(370, 155);
            this.panGeneral.TabIndex = 0;
            // 
            // txtMaxRow
            // 
            this.txtMaxRow.AccessibleName = "txtMaxRow";
            this.txtMaxRow.AutoSize = false;
            this.txtMaxRow.Location = new System.Drawing.Point(148, 52);
            this.txtMaxRow.Name = "txtMaxRow";
            this.txtMaxRow.Size = new System.Drawing.Size(40, 20);
            this.txtMaxRow.TabIndex = 4;
            this.txtMaxRow.ThemeName = "AlmevanTheme";
            this.txtMaxRow.Value = "";
            // 
            // txtMinRow
            // 
            this.txtMinRow.AccessibleName = "txtMinRow";
            this.txtMinRow.AutoSize = false;
            this.txtMinRow.Location = new System.Drawing.Point(54, 52);
            this.txtMinRow.Name = "txtMinRow";
            this.txtMinRow.Size = new System.Drawing.Size(40, 20);
            this.txtMinRow.TabIndex = 3;
            this.txtMinRow.ThemeName = "AlmevanTheme";
            this.txtMinRow.Value = "";
            // 
            // txtMaxPosition
            // 
            this.txtMaxPosition.AccessibleName = "txtMaxPosition";
            this.txtMaxPosition.AutoSize = false;
            this.txtMaxPosition.Location = new System.Drawing.Point(219, 77);
            this.txtMaxPosition.Name = "txtMaxPosition";
            this.txtMaxPosition.Size = new System.Drawing.Size(40, 20);
            this.txtMaxPosition.TabIndex = 6;
            this.txtMaxPosition.ThemeName = "AlmevanTheme";
            this.txtMaxPosition.Value = "";
            // 
            // txtMinPosition
            // 
            this.txtMinPosition.AccessibleName = "txtMinPosition";
            this.txtMinPosition.AutoSize = false;
            this.txtMinPosition.Location = new System.Drawing.Point(148, 77);
            this.txtMinPosition.Name = "txtMinPosition";
            this.txtMinPosition.Size = new System.Drawing.Size(40, 20);
            this.txtMinPosition.TabIndex = 5;
            this.txtMinPosition.ThemeName = "AlmevanTheme";
            this.txtMinPosition.Value = "";
            // 
            // lblAnd2
            // 
            this.lblAnd2.AccessibleName = "lblAnd2";
            this.lblAnd2.AutoSize = true;
            this.lblAnd2.Location = new System.Drawing.Point(191, 80);
            this.lblAnd2.Name = "lblAnd2";
            this.lblAnd2.Size = new System.Drawing.Size(25, 13);
            this.lblAnd2.TabIndex = 52;
            this.lblAnd2.Text = "and";
            // 
            // lblBetweenCharacterPosition
            // 
            this.lblBetweenCharacterPosition.AccessibleName = "lblBetweenCharacterPosition";
            this.lblBetweenCharacterPosition.AutoSize = true;
            this.lblBetweenCharacterPosition.Location = new System.Drawing.Point(3, 80);
            this.lblBetweenCharacterPosition.Name = "lblBetweenCharacterPosition";
            this.lblBetweenCharacterPosition.Size = new System.Drawing.Size(139, 13);
            this.lblBetweenCharacterPosition.TabIndex = 51;
            this.lblBetweenCharacterPosition.Text = "Between character position:";
            // 
            // lblMaxRow
            // 
            this.lblMaxRow.AccessibleName = "lblMaxRow";
            this.lblMaxRow.AutoSize = true;
            this.lblMaxRow.Location = new System.Drawing.Point(96, 55);
            this.lblMaxRow.Name = "lblMaxRow";
            this.lblMaxRow.Size = new System.Drawing.Size(50, 13);
            this.lblMaxRow.TabIndex = 48;
            this.lblMaxRow.Text = "Last row:";
            // 
            // lblMinRow
            // 
            this.lblMinRow.AccessibleName = "lblMinRow";
            this.lblMinRow.AutoSize = true;
            this.lblMinRow.Location = new System.Drawing.Point(3, 55);
            this.lblMinRow.Name = "lblMinRow";
            this.lblMinRow.Size = new System.Drawing.Size(49, 13);
            this.lblMinRow.TabIndex = 47;
            this.lblMinRow.Text = "First row:";
            // 
            // btnBrowse
            // 
            this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(315, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowse.Size = new System.Drawing.Size(22, 20);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 46;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // panSequentially
            // 
            this.panSequentially.AutoSize = true;
            this.panSequentially.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panSequentially.Controls.Add(this.rdbSequentially);
            this.panSequentially.Location = new System.Drawing.Point(168, 104);
            this.panSequentially.Name = "panSequentially";
            this.panSequentially.Size = new System.Drawing.Size(93, 22);
            this.panSequentially.TabIndex = 45;
            // 
            // rdbSequentially
            // 
            this.rdbSequentially.AccessibleName = "rdbSequentially";
            this.rdbSequentially.AutoSize = true;
            this.rdbSequentially.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbSequentially.Location = new System.Drawing.Point(0, 2);
            this.rdbSequentially.Name = "rdbSequentially";
            this.rdbSequentially.Size = new System.Drawing.Size(90, 17);
            this.rdbSequentially.TabIndex = 0;
            this.rdbSequentially.TabStop = true;
            this.rdbSequentially.Text = "Sequential list";
            this.rdbSequentially.UseVisualStyleBackColor = true;
            // 
            // panRandomly
            // 
            this.panRandomly.AutoSize = true;
            this.panRandomly.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panRandomly.Controls.Add(this.rdbRandomly);
            this.panRandomly.Location = new System.Drawing.Point(60, 104);
            this.panRandomly.Name = "panRandomly";
            this.panRandomly.Size = new System.Drawing.Size(102, 22);
            this.panRandomly.TabIndex = 44;
            // 
            // rdbRandomly
            // 
            this.rdbRandomly.AccessibleName = "rdbRandomly";
            this.rdbRandomly.AutoSize = true;
            this.rdbRandomly.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbRandomly.Location = new System.Drawing.Point(0, 2);
            this.rdbRandomly.Name = "rdbRandomly";
            this.rdbRandomly.Size = new System.Drawing.Size(99, 17);
            this.rdbRandomly.TabIndex = 0;
            this.rdbRandomly.TabStop = true;
            this.rdbRandomly.Text = "Random values";
            this.rdbRandomly.UseVisualStyleBackColor = true;
            // 
            // btnRefresh
            // 
            this.btnRefresh.AccessibleName = "btnRefresh";
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefresh.Image = global::Almevan.Shared.UI.Properties.Resources.Refresh;
            this.btnRefresh.Location = new System.Drawing.Point(348, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(16, 16);
            this.btnRefresh.TabIndex = 43;
            this.btnRefresh.TabStop = false;
            this.btnRefresh.ToolTipDuration = 1500;
            this.btnRefresh.ToolTipText = "Reload values";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblAnd
            // 
            this.lblAnd.AccessibleName = "lblAnd";
            this.lblAnd.AutoSize = true;
            this.lblAnd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAnd.Location = new System.Drawing.Point(209, 133);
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
            this.chkUseLimitation.Location = new System.Drawing.Point(16, 132);
            this.chkUseLimitation.Name = "chkUseLimitation";
            this.chkUseLimitation.Size = new System.Drawing.Size(152, 17);
            this.chkUseLimitation.TabIndex = 7;
            this.chkUseLimitation.Text = "Restrict to values between";
            this.chkUseLimitation.UseVisualStyleBackColor = true;
            // 
            // txtLimitationMin
            // 
            this.txtLimitationMin.AccessibleName = "txtLimitationMin";
            this.txtLimitationMin.AutoSize = false;
            this.txtLimitationMin.Location = new System.Drawing.Point(171, 130);
            this.txtLimitationMin.Name = "txtLimitationMin";
            this.txtLimitationMin.Size = new System.Drawing.Size(35, 20);
            this.txtLimitationMin.TabIndex = 7;
            this.txtLimitationMin.ThemeName = "AlmevanTheme";
            // 
            // lblCharacters
            // 
            this.lblCharacters.AccessibleName = "lblCharacters";
            this.lblCharacters.AutoSize = true;
            this.lblCharacters.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCharacters.Location = new System.Drawing.Point(275, 133);
            this.lblCharacters.Name = "lblCharacters";
            this.lblCharacters.Size = new System.Drawing.Size(57, 13);
            this.lblCharacters.TabIndex = 38;
            this.lblCharacters.Text = "characters";
            // 
            // txtLimitationMax
            // 
            this.txtLimitationMax.AccessibleName = "txtLimitationMax";
            this.txtLimitationMax.AutoSize = false;
            this.txtLimitationMax.Location = new System.Drawing.Point(237, 130);
            this.txtLimitationMax.Name = "txtLimitationMax";
            this.txtLimitationMax.Size = new System.Drawing.Size(35, 20);
            this.txtLimitationMax.TabIndex = 8;
            this.txtLimitationMax.ThemeName = "AlmevanTheme";
            // 
            // lblColumn
            // 
            this.lblColumn.AccessibleName = "lblColumn";
            this.lblColumn.AutoSize = true;
            this.lblColumn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblColumn.Location = new System.Drawing.Point(3, 30);
            this.lblColumn.Name = "lblColumn";
            this.lblColumn.Size = new System.Drawing.Size(45, 13);
            this.lblColumn.TabIndex = 10;
            this.lblColumn.Text = "Column:";
            // 
            // lblGenerateValue
            // 
            this.lblGenerateValue.AccessibleName = "lblGenerateValue";
            this.lblGenerateValue.AutoSize = true;
            this.lblGenerateValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGenerateValue.Location = new System.Drawing.Point(3, 108);
            this.lblGenerateValue.Name = "lblGenerateValue";
            this.lblGenerateValue.Size = new System.Drawing.Size(51, 13);
            this.lblGenerateValue.TabIndex = 40;
            this.lblGenerateValue.Text = "Generate";
            // 
            // cbxColumnId
            // 
            this.cbxColumnId.AccessibleName = "cbxColumnId";
            this.cbxColumnId.FormattingEnabled = true;
            this.cbxColumnId.Location = new System.Drawing.Point(53, 27);
            this.cbxColumnId.Name = "cbxColumnId";
            this.cbxColumnId.Size = new System.Drawing.Size(125, 21);
            this.cbxColumnId.TabIndex = 1;
            // 
            // lblFilePath
            // 
            this.lblFilePath.AccessibleName = "lblFilePath";
            this.lblFilePath.AutoSize = true;
            this.lblFilePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFilePath.Location = new System.Drawing.Point(3, 6);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(26, 13);
            this.lblFilePath.TabIndex = 5;
            this.lblFilePath.Text = "File:";
            // 
            // txtFilePath
            // 
            this.txtFilePath.AccessibleName = "txtFilePath";
            this.txtFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilePath.Location = new System.Drawing.Point(32, 3);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(278, 20);
            this.txtFilePath.TabIndex = 0;
            // 
            // GeneratorSettingsTextFileControl
            // 
            this.AccessibleName = "GeneratorSettingsStringControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panSequence);
            this.Controls.Add(this.panRandom);
            this.Controls.Add(this.panGeneral);
            this.MinimumSize = new System.Drawing.Size(370, 70);
            this.Name = "GeneratorSettingsTextFileControl";
            this.Size = new System.Drawing.Size(370, 235);
            this.panSequence.ResumeLayout(false);
            this.panPreviousValue.ResumeLayout(false);
            this.panPreviousValue.PerformLayout();
            this.panIsSequenceContinue.ResumeLayout(false);
            this.panIsSequenceContinue.PerformLayout();
            this.panIsSequenceNew.ResumeLayout(false);
            this.panIsSequenceNew.PerformLayout();
            this.panRandom.ResumeLayout(false);
            this.panRandom.PerformLayout();
            this.panGeneral.ResumeLayout(false);
            this.panGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            this.panSequentially.ResumeLayout(false);
            this.panSequentially.PerformLayout();
            this.panRandomly.ResumeLayout(false);
            this.panRandomly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
