namespace Almevan.Test.Shared
{
    partial class OutboundHL7FileTaskDetailControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblFilePath = new System.Windows.Forms.Label();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.radUseXmlFormat = new System.Windows.Forms.RadioButton();
            this.radUseER7Format = new System.Windows.Forms.RadioButton();
            this.lblMessageFormat = new System.Windows.Forms.Label();
            this.tlpOutboundHL7FileConfiguration = new System.Windows.Forms.TableLayoutPanel();
            this.tlpNetworkConnection = new System.Windows.Forms.TableLayoutPanel();
            this.lblNetworkConnection = new System.Windows.Forms.Label();
            this.chkUseDefaultConnection = new System.Windows.Forms.CheckBox();
            this.cboNetworkConnection = new Almevan.Shared.UI.CxComboBox();
            this.btnEditNetworkConnections = new Almevan.Shared.UI.LinkLabel();
            this.panEncoding = new System.Windows.Forms.Panel();
            this.cboEncoding = new Almevan.Shared.UI.EncodingComboBox();
            this.lblEncoding = new System.Windows.Forms.Label();
            this.flpMessageFormat = new System.Windows.Forms.FlowLayoutPanel();
            this.panFilePath = new System.Windows.Forms.Panel();
            this.btnEditFile = new Almevan.Shared.UI.CommonActionButton();
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            this.flpSegmentDelimiter = new System.Windows.Forms.FlowLayoutPanel();
            this.lblSegmentDelimiter = new System.Windows.Forms.Label();
            this.cboSegmentDelimiter = new Almevan.Shared.UI.CxComboBox();
            this.chkLogsEnabled = new System.Windows.Forms.CheckBox();
            this.panLogsFilePath = new System.Windows.Forms.Panel();
            this.cboFileEncoding = new Almevan.Shared.UI.CxComboBox();
            this.lblLogsFilePath = new System.Windows.Forms.Label();
            this.txtLogsFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowseLogsFilePath = new Almevan.Shared.UI.CommonActionButton();
            this.ckLogFileAppend = new System.Windows.Forms.CheckBox();
            this.flpConnectionAttempts = new System.Windows.Forms.FlowLayoutPanel();
            this.lblConnectionAttempts = new System.Windows.Forms.Label();
            this.txtConnectionAttempts = new System.Windows.Forms.TextBox();
            this.ckWaitForResponse = new System.Windows.Forms.CheckBox();
            this.lblAfterEndPart3 = new System.Windows.Forms.Label();
            this.txtMinWaitAfterEnd = new System.Windows.Forms.TextBox();
            this.txtMaxWaitAfterEnd = new System.Windows.Forms.TextBox();
            this.lblAfterEndPart1 = new System.Windows.Forms.Label();
            this.lblAfterEndPart2 = new System.Windows.Forms.Label();
            this.lblBeforeStartPart3 = new System.Windows.Forms.Label();
            this.txtMaxWaitBeforeStart = new System.Windows.Forms.TextBox();
            this.lblBeforeStartPart2 = new System.Windows.Forms.Label();
            this.txtMinWaitBeforeStart = new System.Windows.Forms.TextBox();
            this.lblBeforeStartPart1 = new System.Windows.Forms.Label();
            this.tlpWaitConfiguration = new System.Windows.Forms.TableLayoutPanel();
            this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tlpOutboundHL7FileConfiguration.SuspendLayout();
            this.tlpNetworkConnection.SuspendLayout();
            this.panEncoding.SuspendLayout();
            this.flpMessageFormat.SuspendLayout();
            this.panFilePath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            this.flpSegmentDelimiter.SuspendLayout();
            this.panLogsFilePath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseLogsFilePath)).BeginInit();
            this.flpConnectionAttempts.SuspendLayout();
            this.tlpWaitConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFilePath
            // 
            this.lblFilePath.AccessibleName = "lblFilePath";
            this.lblFilePath.AutoSize = true;
            this.lblFilePath.Location = new System.Drawing.Point(3, 7);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(50, 13);
            this.lblFilePath.TabIndex = 0;
            this.lblFilePath.Text = "File path:";
            // 
            // txtFilePath
            // 
            this.txtFilePath.AccessibleName = "txtFilePath";
            this.txtFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilePath.Location = new System.Drawing.Point(59, 3);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(584, 20);
            this.txtFilePath.TabIndex = 23;
            // 
            // radUseXmlFormat
            // 
            this.radUseXmlFormat.AccessibleName = "radUseXmlFormat";
            this.radUseXmlFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radUseXmlFormat.AutoSize = true;
            this.radUseXmlFormat.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radUseXmlFormat.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radUseXmlFormat.Location = new System.Drawing.Point(183, 0);
            this.radUseXmlFormat.Margin = new System.Windows.Forms.Padding(0);
            this.radUseXmlFormat.Name = "radUseXmlFormat";
            this.radUseXmlFormat.Size = new System.Drawing.Size(46, 18);
            this.radUseXmlFormat.TabIndex = 27;
            this.radUseXmlFormat.TabStop = true;
            this.radUseXmlFormat.Text = "XML";
            this.radUseXmlFormat.UseVisualStyleBackColor = true;
            // 
            // radUseER7Format
            // 
            this.radUseER7Format.AccessibleName = "radUseER7Format";
            this.radUseER7Format.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radUseER7Format.AutoSize = true;
            this.radUseER7Format.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radUseER7Format.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radUseER7Format.Location = new System.Drawing.Point(115, 0);
            this.radUseER7Format.Margin = new System.Windows.Forms.Padding(0);
            this.radUseER7Format.Name = "radUseER7Format";
            this.radUseER7Format.Size = new System.Drawing.Size(68, 18);
            this.radUseER7Format.TabIndex = 26;
            this.radUseER7Format.TabStop = true;
            this.radUseER7Format.Text = "HL7 v2.x";
            this.radUseER7Format.UseVisualStyleBackColor = true;
            // 
            // lblMessageFormat
            // 
            this.lblMessageFormat.AccessibleName = "lblMessageFormat";
            this.lblMessageFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMessageFormat.AutoSize = true;
            this.lblMessageFormat.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMessageFormat.Location = new System.Drawing.Point(3, 2);
            this.lblMessageFormat.Name = "lblMessageFormat";
            this.lblMessageFormat.Size = new System.Drawing.Size(109, 13);
            this.lblMessageFormat.TabIndex = 25;
            this.lblMessageFormat.Text = "Sent message format:";
            // 
            // tlpOutboundHL7FileConfiguration
            // 
            this.tlpOutboundHL7FileConfiguration.AccessibleName = "tlpOutboundHL7FileConfiguration";
            this.tlpOutboundHL7FileConfiguration.AutoSize = true;
            this.tlpOutboundHL7FileConfiguration.ColumnCount = 1;
            this.tlpOutboundHL7FileConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpOutboundHL7FileConfiguration.Controls.Add(this.tlpNetworkConnection, 0, 0);
            this.tlpOutboundHL7FileConfiguration.Controls.Add(this.panEncoding, 0, 7);
            this.tlpOutboundHL7FileConfiguration.Controls.Add(this.flpMessageFormat, 0, 4);
            this.tlpOutboundHL7FileConfiguration.Controls.Add(this.panFilePath, 0, 5);
            this.tlpOutboundHL7FileConfiguration.Controls.Add(this.flpSegmentDelimiter, 0, 6);
            this.tlpOutboundHL7FileConfiguration.Controls.Add(this.chkLogsEnabled, 0, 8);
            this.tlpOutboundHL7FileConfiguration.Controls.Add(this.panLogsFilePath, 0, 9);
            this.tlpOutboundHL7FileConfiguration.Controls.Add(this.flpConnectionAttempts, 0, 1);
            this.tlpOutboundHL7FileConfiguration.Controls.Add(this.ckWaitForResponse, 0, 2);
            this.tlpOutboundHL7FileConfiguration.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpOutboundHL7FileConfiguration.Location = new System.Drawing.Point(0, 62);
            this.tlpOutboundHL7FileConfiguration.Name = "tlpOutboundHL7FileConfiguration";
            this.tlpOutboundHL7FileConfiguration.RowCount = 10;
            this.tlpOutboundHL7FileConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7FileConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7FileConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7FileConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpOutboundHL7FileConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7FileConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7FileConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7FileConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7FileConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7FileConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7FileConfiguration.Size = new System.Drawing.Size(707, 268);
            this.tlpOutboundHL7FileConfiguration.TabIndex = 34;
            // 
            // tlpNetworkConnection
            // 
            this.tlpNetworkConnection.AccessibleName = "tlpNetworkConnection";
            this.tlpNetworkConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpNetworkConnection.AutoSize = true;
            this.tlpNetworkConnection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpNetworkConnection.ColumnCount = 3;
            this.tlpNetworkConnection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpNetworkConnection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNetworkConnection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpNetworkConnection.Controls.Add(this.lblNetworkConnection, 0, 0);
            this.tlpNetworkConnection.Controls.Add(this.chkUseDefaultConnection, 1, 0);
            this.tlpNetworkConnection.Controls.Add(this.cboNetworkConnection, 1, 1);
            this.tlpNetworkConnection.Controls.Add(this.btnEditNetworkConnections, 2, 1);
            this.tlpNetworkConnection.Location = new System.Drawing.Point(0, 0);
            this.tlpNetworkConnection.Margin = new System.Windows.Forms.Padding(0);
            this.tlpNetworkConnection.Name = "tlpNetworkConnection";
            this.tlpNetworkConnection.RowCount = 2;
            this.tlpNetworkConnection.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkConnection.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkConnection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpNetworkConnection.Size = new System.Drawing.Size(707, 50);
            this.tlpNetworkConnection.TabIndex = 51;
            // 
            // lblNetworkConnection
            // 
            this.lblNetworkConnection.AccessibleName = "lblNetworkConnection";
            this.lblNetworkConnection.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNetworkConnection.AutoSize = true;
            this.lblNetworkConnection.Location = new System.Drawing.Point(3, 3);
            this.lblNetworkConnection.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblNetworkConnection.Name = "lblNetworkConnection";
            this.lblNetworkConnection.Size = new System.Drawing.Size(88, 13);
            this.lblNetworkConnection.TabIndex = 26;
            this.lblNetworkConnection.Text = "Sent connection:";
            // 
            // chkUseDefaultConnection
            // 
            this.chkUseDefaultConnection.AccessibleName = "chkUseDefaultConnection";
            this.chkUseDefaultConnection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chkUseDefaultConnection.AutoSize = true;
            this.chkUseDefaultConnection.Location = new System.Drawing.Point(97, 3);
            this.chkUseDefaultConnection.Name = "chkUseDefaultConnection";
            this.chkUseDefaultConnection.Size = new System.Drawing.Size(136, 17);
            this.chkUseDefaultConnection.TabIndex = 21;
            this.chkUseDefaultConnection.Text = "Use default connection";
            this.chkUseDefaultConnection.UseVisualStyleBackColor = true;
            // 
            // cboNetworkConnection
            // 
            this.cboNetworkConnection.AccessibleName = "cboNetworkConnection";
            this.cboNetworkConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboNetworkConnection.DisplayMember = "Name";
            this.cboNetworkConnection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboNetworkConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNetworkConnection.FormattingEnabled = true;
            this.cboNetworkConnection.Location = new System.Drawing.Point(97, 26);
            this.cboNetworkConnection.Name = "cboNetworkConnection";
            this.cboNetworkConnection.Size = new System.Drawing.Size(492, 21);
            this.cboNetworkConnection.TabIndex = 28;
            this.cboNetworkConnection.ValueMember = "Id";
            // 
            // btnEditNetworkConnections
            // 
            this.btnEditNetworkConnections.AccessibleName = "btnEditNetworkConnections";
            this.btnEditNetworkConnections.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnEditNetworkConnections.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnEditNetworkConnections.AutoSize = true;
            this.btnEditNetworkConnections.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnEditNetworkConnections.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnEditNetworkConnections.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnEditNetworkConnections.Location = new System.Drawing.Point(595, 30);
            this.btnEditNetworkConnections.Name = "btnEditNetworkConnections";
            this.btnEditNetworkConnections.Size = new System.Drawing.Size(109, 13);
            this.btnEditNetworkConnections.TabIndex = 27;
            this.btnEditNetworkConnections.TabStop = true;
            this.btnEditNetworkConnections.Text = "Network Connections";
            this.btnEditNetworkConnections.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnEditNetworkConnections.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnEditNetworkConnections_LinkClicked);
            // 
            // panEncoding
            // 
            this.panEncoding.AccessibleName = "panEncoding";
            this.panEncoding.AutoSize = true;
            this.panEncoding.Controls.Add(this.cboEncoding);
            this.panEncoding.Controls.Add(this.lblEncoding);
            this.panEncoding.Location = new System.Drawing.Point(0, 182);
            this.panEncoding.Margin = new System.Windows.Forms.Padding(0);
            this.panEncoding.Name = "panEncoding";
            this.panEncoding.Size = new System.Drawing.Size(252, 28);
            this.panEncoding.TabIndex = 49;
            // 
            // cboEncoding
            // 
            this.cboEncoding.AccessibleName = "cboEncoding";
            this.cboEncoding.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEncoding.FormattingEnabled = true;
            this.cboEncoding.Location = new System.Drawing.Point(102, 4);
            this.cboEncoding.Name = "cboEncoding";
            this.cboEncoding.SelectedEncoding = null;
            this.cboEncoding.Size = new System.Drawing.Size(147, 21);
            this.cboEncoding.TabIndex = 1;
            // 
            // lblEncoding
            // 
            this.lblEncoding.AccessibleName = "lblEncoding";
            this.lblEncoding.AutoSize = true;
            this.lblEncoding.Location = new System.Drawing.Point(41, 7);
            this.lblEncoding.Name = "lblEncoding";
            this.lblEncoding.Size = new System.Drawing.Size(55, 13);
            this.lblEncoding.TabIndex = 0;
            this.lblEncoding.Text = "Encoding:";
            // 
            // flpMessageFormat
            // 
            this.flpMessageFormat.AccessibleName = "flpMessageFormat";
            this.flpMessageFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flpMessageFormat.AutoSize = true;
            this.flpMessageFormat.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpMessageFormat.Controls.Add(this.lblMessageFormat);
            this.flpMessageFormat.Controls.Add(this.radUseER7Format);
            this.flpMessageFormat.Controls.Add(this.radUseXmlFormat);
            this.flpMessageFormat.Location = new System.Drawing.Point(0, 109);
            this.flpMessageFormat.Margin = new System.Windows.Forms.Padding(0);
            this.flpMessageFormat.Name = "flpMessageFormat";
            this.flpMessageFormat.Size = new System.Drawing.Size(229, 18);
            this.flpMessageFormat.TabIndex = 34;
            this.flpMessageFormat.WrapContents = false;
            // 
            // panFilePath
            // 
            this.panFilePath.AccessibleName = "panFilePath";
            this.panFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panFilePath.AutoSize = true;
            this.panFilePath.Controls.Add(this.btnEditFile);
            this.panFilePath.Controls.Add(this.lblFilePath);
            this.panFilePath.Controls.Add(this.txtFilePath);
            this.panFilePath.Controls.Add(this.btnBrowse);
            this.panFilePath.Location = new System.Drawing.Point(0, 127);
            this.panFilePath.Margin = new System.Windows.Forms.Padding(0);
            this.panFilePath.Name = "panFilePath";
            this.panFilePath.Size = new System.Drawing.Size(707, 28);
            this.panFilePath.TabIndex = 25;
            // 
            // btnEditFile
            // 
            this.btnEditFile.AccessibleName = "btnEditFile";
            this.btnEditFile.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Edit;
            this.btnEditFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditFile.Location = new System.Drawing.Point(677, 3);
            this.btnEditFile.Name = "btnEditFile";
            this.btnEditFile.Padding = new System.Windows.Forms.Padding(3);
            this.btnEditFile.Size = new System.Drawing.Size(22, 22);
            this.btnEditFile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnEditFile.TabIndex = 26;
            this.btnEditFile.TabStop = false;
            this.btnEditFile.ToolTipDuration = 1500;
            this.btnEditFile.Click += new System.EventHandler(this.btnEditFile_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleName = "btnBrowse";
            this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(649, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowse.Size = new System.Drawing.Size(22, 20);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 25;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // flpSegmentDelimiter
            // 
            this.flpSegmentDelimiter.AccessibleName = "flpSegmentDelimiter";
            this.flpSegmentDelimiter.AutoSize = true;
            this.flpSegmentDelimiter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpSegmentDelimiter.Controls.Add(this.lblSegmentDelimiter);
            this.flpSegmentDelimiter.Controls.Add(this.cboSegmentDelimiter);
            this.flpSegmentDelimiter.Location = new System.Drawing.Point(0, 155);
            this.flpSegmentDelimiter.Margin = new System.Windows.Forms.Padding(0);
            this.flpSegmentDelimiter.Name = "flpSegmentDelimiter";
            this.flpSegmentDelimiter.Size = new System.Drawing.Size(252, 27);
            this.flpSegmentDelimiter.TabIndex = 36;
            this.flpSegmentDelimiter.WrapContents = false;
            // 
            // lblSegmentDelimiter
            // 
            this.lblSegmentDelimiter.AccessibleName = "lblSegmentDelimiter";
            this.lblSegmentDelimiter.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSegmentDelimiter.AutoSize = true;
            this.lblSegmentDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSegmentDelimiter.Location = new System.Drawing.Point(3, 7);
            this.lblSegmentDelimiter.Name = "lblSegmentDelimiter";
            this.lblSegmentDelimiter.Size = new System.Drawing.Size(93, 13);
            this.lblSegmentDelimiter.TabIndex = 34;
            this.lblSegmentDelimiter.Text = "Segment delimiter:";
            // 
            // cboSegmentDelimiter
            // 
            this.cboSegmentDelimiter.AccessibleName = "cboSegmentDelimiter";
            this.cboSegmentDelimiter.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboSegmentDelimiter.DisplayMember = "Name";
            this.cboSegmentDelimiter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboSegmentDelimiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSegmentDelimiter.FormattingEnabled = true;
            this.cboSegmentDelimiter.Items.AddRange(new object[] {
            "HL7 Standard (CR)"});
            this.cboSegmentDelimiter.Location = new System.Drawing.Point(102, 3);
            this.cboSegmentDelimiter.Name = "cboSegmentDelimiter";
            this.cboSegmentDelimiter.Size = new System.Drawing.Size(147, 21);
            this.cboSegmentDelimiter.TabIndex = 33;
            this.cboSegmentDelimiter.ValueMember = "Id";
            // 
            // chkLogsEnabled
            // 
            this.chkLogsEnabled.AccessibleName = "chkLogsEnabled";
            this.chkLogsEnabled.AutoSize = true;
            this.chkLogsEnabled.Location = new System.Drawing.Point(6, 221);
            this.chkLogsEnabled.Margin = new System.Windows.Forms.Padding(6, 11, 3, 3);
            this.chkLogsEnabled.Name = "chkLogsEnabled";
            this.chkLogsEnabled.Size = new System.Drawing.Size(152, 17);
            this.chkLogsEnabled.TabIndex = 26;
            this.chkLogsEnabled.Text = "Save sent messages to file";
            this.chkLogsEnabled.UseVisualStyleBackColor = true;
            // 
            // panLogsFilePath
            // 
            this.panLogsFilePath.AccessibleName = "panLogsFilePath";
            this.panLogsFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panLogsFilePath.Controls.Add(this.cboFileEncoding);
            this.panLogsFilePath.Controls.Add(this.lblLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.txtLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.btnBrowseLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.ckLogFileAppend);
            this.panLogsFilePath.Location = new System.Drawing.Point(0, 241);
            this.panLogsFilePath.Margin = new System.Windows.Forms.Padding(0);
            this.panLogsFilePath.Name = "panLogsFilePath";
            this.panLogsFilePath.Size = new System.Drawing.Size(707, 27);
            this.panLogsFilePath.TabIndex = 23;
            // 
            // cboFileEncoding
            // 
            this.cboFileEncoding.AccessibleName = "cboFileEncoding";
            this.cboFileEncoding.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cboFileEncoding.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboFileEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFileEncoding.FormattingEnabled = true;
            this.cboFileEncoding.Location = new System.Drawing.Point(590, 3);
            this.cboFileEncoding.Name = "cboFileEncoding";
            this.cboFileEncoding.Size = new System.Drawing.Size(114, 21);
            this.cboFileEncoding.TabIndex = 15;
            this.tipToolTip.SetToolTip(this.cboFileEncoding, "Select the required file encoding. Or type any encoding name/codepage and press [Enter]");
            this.cboFileEncoding.SelectedValueChanged += new System.EventHandler(this.cboEncoding_SelectedValueChanged);
            this.cboFileEncoding.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboEncoding_KeyUp);
            // 
            // lblLogsFilePath
            // 
            this.lblLogsFilePath.AccessibleName = "lblLogsFilePath";
            this.lblLogsFilePath.AutoSize = true;
            this.lblLogsFilePath.Location = new System.Drawing.Point(22, 7);
            this.lblLogsFilePath.Name = "lblLogsFilePath";
            this.lblLogsFilePath.Size = new System.Drawing.Size(50, 13);
            this.lblLogsFilePath.TabIndex = 0;
            this.lblLogsFilePath.Text = "File path:";
            // 
            // txtLogsFilePath
            // 
            this.txtLogsFilePath.AccessibleName = "txtLogsFilePath";
            this.txtLogsFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogsFilePath.Location = new System.Drawing.Point(78, 3);
            this.txtLogsFilePath.Name = "txtLogsFilePath";
            this.txtLogsFilePath.Size = new System.Drawing.Size(404, 20);
            this.txtLogsFilePath.TabIndex = 1;
            // 
            // btnBrowseLogsFilePath
            // 
            this.btnBrowseLogsFilePath.AccessibleName = "btnBrowseLogsFilePath";
            this.btnBrowseLogsFilePath.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowseLogsFilePath.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBrowseLogsFilePath.Location = new System.Drawing.Point(488, 3);
            this.btnBrowseLogsFilePath.Name = "btnBrowseLogsFilePath";
            this.btnBrowseLogsFilePath.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowseLogsFilePath.Size = new System.Drawing.Size(22, 20);
            this.btnBrowseLogsFilePath.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowseLogsFilePath.TabIndex = 13;
            this.btnBrowseLogsFilePath.TabStop = false;
            this.btnBrowseLogsFilePath.ToolTipDuration = 1500;
            this.btnBrowseLogsFilePath.Click += new System.EventHandler(this.btnBrowseLogsFilePath_Click);
            // 
            // ckLogFileAppend
            // 
            this.ckLogFileAppend.AccessibleName = "ckLogFileAppend";
            this.ckLogFileAppend.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.ckLogFileAppend.AutoSize = true;
            this.ckLogFileAppend.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ckLogFileAppend.Location = new System.Drawing.Point(521, 5);
            this.ckLogFileAppend.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.ckLogFileAppend.Name = "ckLogFileAppend";
            this.ckLogFileAppend.Size = new System.Drawing.Size(63, 17);
            this.ckLogFileAppend.TabIndex = 7;
            this.ckLogFileAppend.Text = "Append";
            this.ckLogFileAppend.UseVisualStyleBackColor = true;
            // 
            // flpConnectionAttempts
            // 
            this.flpConnectionAttempts.AccessibleName = "flpConnectionAttempts";
            this.flpConnectionAttempts.AutoSize = true;
            this.flpConnectionAttempts.Controls.Add(this.lblConnectionAttempts);
            this.flpConnectionAttempts.Controls.Add(this.txtConnectionAttempts);
            this.flpConnectionAttempts.Location = new System.Drawing.Point(0, 50);
            this.flpConnectionAttempts.Margin = new System.Windows.Forms.Padding(0);
            this.flpConnectionAttempts.Name = "flpConnectionAttempts";
            this.flpConnectionAttempts.Size = new System.Drawing.Size(157, 26);
            this.flpConnectionAttempts.TabIndex = 52;
            // 
            // lblConnectionAttempts
            // 
            this.lblConnectionAttempts.AccessibleName = "lblConnectionAttempts";
            this.lblConnectionAttempts.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblConnectionAttempts.AutoSize = true;
            this.lblConnectionAttempts.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblConnectionAttempts.Location = new System.Drawing.Point(3, 6);
            this.lblConnectionAttempts.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblConnectionAttempts.Name = "lblConnectionAttempts";
            this.lblConnectionAttempts.Size = new System.Drawing.Size(107, 13);
            this.lblConnectionAttempts.TabIndex = 26;
            this.lblConnectionAttempts.Text = "Connection attempts:";
            // 
            // txtConnectionAttempts
            // 
            this.txtConnectionAttempts.AccessibleName = "txtConnectionAttempts";
            this.txtConnectionAttempts.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtConnectionAttempts.Location = new System.Drawing.Point(113, 3);
            this.txtConnectionAttempts.Name = "txtConnectionAttempts";
            this.txtConnectionAttempts.Size = new System.Drawing.Size(41, 20);
            this.txtConnectionAttempts.TabIndex = 47;
            // 
            // ckWaitForResponse
            // 
            this.ckWaitForResponse.AccessibleName = "ckWaitForResponse";
            this.ckWaitForResponse.AutoSize = true;
            this.ckWaitForResponse.Location = new System.Drawing.Point(6, 79);
            this.ckWaitForResponse.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.ckWaitForResponse.Name = "ckWaitForResponse";
            this.ckWaitForResponse.Size = new System.Drawing.Size(109, 17);
            this.ckWaitForResponse.TabIndex = 53;
            this.ckWaitForResponse.Text = "Wait for response";
            this.ckWaitForResponse.UseVisualStyleBackColor = true;
            // 
            // lblAfterEndPart3
            // 
            this.lblAfterEndPart3.AccessibleName = "lblAfterEndPart3";
            this.lblAfterEndPart3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAfterEndPart3.AutoSize = true;
            this.lblAfterEndPart3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart3.Location = new System.Drawing.Point(264, 32);
            this.lblAfterEndPart3.Name = "lblAfterEndPart3";
            this.lblAfterEndPart3.Size = new System.Drawing.Size(53, 13);
            this.lblAfterEndPart3.TabIndex = 43;
            this.lblAfterEndPart3.Text = "second(s)";
            // 
            // txtMinWaitAfterEnd
            // 
            this.txtMinWaitAfterEnd.AccessibleName = "txtMinWaitAfterEnd";
            this.txtMinWaitAfterEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinWaitAfterEnd.Location = new System.Drawing.Point(141, 29);
            this.txtMinWaitAfterEnd.Name = "txtMinWaitAfterEnd";
            this.txtMinWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
            this.txtMinWaitAfterEnd.TabIndex = 46;
            // 
            // txtMaxWaitAfterEnd
            // 
            this.txtMaxWaitAfterEnd.AccessibleName = "txtMaxWaitAfterEnd";
            this.txtMaxWaitAfterEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaxWaitAfterEnd.Location = new System.Drawing.Point(218, 29);
            this.txtMaxWaitAfterEnd.Name = "txtMaxWaitAfterEnd";
            this.txtMaxWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
            this.txtMaxWaitAfterEnd.TabIndex = 47;
            // 
            // lblAfterEndPart1
            // 
            this.lblAfterEndPart1.AccessibleName = "lblAfterEndPart1";
            this.lblAfterEndPart1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblAfterEndPart1.AutoSize = true;
            this.lblAfterEndPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart1.Location = new System.Drawing.Point(3, 32);
            this.lblAfterEndPart1.Name = "lblAfterEndPart1";
            this.lblAfterEndPart1.Size = new System.Drawing.Size(132, 13);
            this.lblAfterEndPart1.TabIndex = 39;
            this.lblAfterEndPart1.Text = "When done, wait between";
            // 
            // lblAfterEndPart2
            // 
            this.lblAfterEndPart2.AccessibleName = "lblAfterEndPart2";
            this.lblAfterEndPart2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAfterEndPart2.AutoSize = true;
            this.lblAfterEndPart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart2.Location = new System.Drawing.Point(187, 32);
            this.lblAfterEndPart2.Name = "lblAfterEndPart2";
            this.lblAfterEndPart2.Size = new System.Drawing.Size(25, 13);
            this.lblAfterEndPart2.TabIndex = 41;
            this.lblAfterEndPart2.Text = "and";
            // 
            // lblBeforeStartPart3
            // 
            this.lblBeforeStartPart3.AccessibleName = "lblBeforeStartPart3";
            this.lblBeforeStartPart3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBeforeStartPart3.AutoSize = true;
            this.lblBeforeStartPart3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart3.Location = new System.Drawing.Point(264, 6);
            this.lblBeforeStartPart3.Name = "lblBeforeStartPart3";
            this.lblBeforeStartPart3.Size = new System.Drawing.Size(53, 13);
            this.lblBeforeStartPart3.TabIndex = 42;
            this.lblBeforeStartPart3.Text = "second(s)";
            // 
            // txtMaxWaitBeforeStart
            // 
            this.txtMaxWaitBeforeStart.AccessibleName = "txtMaxWaitBeforeStart";
            this.txtMaxWaitBeforeStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaxWaitBeforeStart.Location = new System.Drawing.Point(218, 3);
            this.txtMaxWaitBeforeStart.Name = "txtMaxWaitBeforeStart";
            this.txtMaxWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
            this.txtMaxWaitBeforeStart.TabIndex = 45;
            // 
            // lblBeforeStartPart2
            // 
            this.lblBeforeStartPart2.AccessibleName = "lblBeforeStartPart2";
            this.lblBeforeStartPart2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBeforeStartPart2.AutoSize = true;
            this.lblBeforeStartPart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart2.Location = new System.Drawing.Point(187, 6);
            this.lblBeforeStartPart2.Name = "lblBeforeStartPart2";
            this.lblBeforeStartPart2.Size = new System.Drawing.Size(25, 13);
            this.lblBeforeStartPart2.TabIndex = 40;
            this.lblBeforeStartPart2.Text = "and";
            // 
            // txtMinWaitBeforeStart
            // 
            this.txtMinWaitBeforeStart.AccessibleName = "txtMinWaitBeforeStart";
            this.txtMinWaitBeforeStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinWaitBeforeStart.Location = new System.Drawing.Point(141, 3);
            this.txtMinWaitBeforeStart.Name = "txtMinWaitBeforeStart";
            this.txtMinWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
            this.txtMinWaitBeforeStart.TabIndex = 44;
            // 
            // lblBeforeStartPart1
            // 
            this.lblBeforeStartPart1.AccessibleName = "lblBeforeStartPart1";
            this.lblBeforeStartPart1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblBeforeStartPart1.AutoSize = true;
            this.lblBeforeStartPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart1.Location = new System.Drawing.Point(5, 6);
            this.lblBeforeStartPart1.Name = "lblBeforeStartPart1";
            this.lblBeforeStartPart1.Size = new System.Drawing.Size(130, 13);
            this.lblBeforeStartPart1.TabIndex = 38;
            this.lblBeforeStartPart1.Text = "Before start, wait between";
            // 
            // tlpWaitConfiguration
            // 
            this.tlpWaitConfiguration.AccessibleName = "tlpWaitConfiguration";
            this.tlpWaitConfiguration.AutoSize = true;
            this.tlpWaitConfiguration.ColumnCount = 5;
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWaitConfiguration.Controls.Add(this.lblBeforeStartPart1, 0, 0);
            this.tlpWaitConfiguration.Controls.Add(this.txtMinWaitBeforeStart, 1, 0);
            this.tlpWaitConfiguration.Controls.Add(this.lblBeforeStartPart2, 2, 0);
            this.tlpWaitConfiguration.Controls.Add(this.txtMaxWaitBeforeStart, 3, 0);
            this.tlpWaitConfiguration.Controls.Add(this.lblBeforeStartPart3, 4, 0);
            this.tlpWaitConfiguration.Controls.Add(this.lblAfterEndPart1, 0, 1);
            this.tlpWaitConfiguration.Controls.Add(this.txtMinWaitAfterEnd, 1, 1);
            this.tlpWaitConfiguration.Controls.Add(this.lblAfterEndPart2, 2, 1);
            this.tlpWaitConfiguration.Controls.Add(this.txtMaxWaitAfterEnd, 3, 1);
            this.tlpWaitConfiguration.Controls.Add(this.lblAfterEndPart3, 4, 1);
            this.tlpWaitConfiguration.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpWaitConfiguration.Location = new System.Drawing.Point(0, 0);
            this.tlpWaitConfiguration.Name = "tlpWaitConfiguration";
            this.tlpWaitConfiguration.RowCount = 3;
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpWaitConfiguration.Size = new System.Drawing.Size(707, 62);
            this.tlpWaitConfiguration.TabIndex = 48;
            // 
            // OutboundHL7FileTaskDetailControl
            // 
            this.AccessibleName = "OutboundHL7FileTaskDetailControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpOutboundHL7FileConfiguration);
            this.Controls.Add(this.tlpWaitConfiguration);
            this.Name = "OutboundHL7FileTaskDetailControl";
            this.Size = new System.Drawing.Size(707, 636);
            this.tlpOutboundHL7FileConfiguration.ResumeLayout(false);
            this.tlpOutboundHL7FileConfiguration.PerformLayout();
            this.tlpNetworkConnection.ResumeLayout(false);
            this.tlpNetworkConnection.PerformLayout();
            this.panEncoding.ResumeLayout(false);
            this.panEncoding.PerformLayout();
            this.flpMessageFormat.ResumeLayout(false);
            this.flpMessageFormat.PerformLayout();
            this.panFilePath.ResumeLayout(false);
            this.panFilePath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            this.flpSegmentDelimiter.ResumeLayout(false);
            this.flpSegmentDelimiter.PerformLayout();
            this.panLogsFilePath.ResumeLayout(false);
            this.panLogsFilePath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseLogsFilePath)).EndInit();
            this.flpConnectionAttempts.ResumeLayout(false);
            this.flpConnectionAttempts.PerformLayout();
            this.tlpWaitConfiguration.ResumeLayout(false);
            this.tlpWaitConfiguration.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFilePath;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.RadioButton radUseXmlFormat;
        private System.Windows.Forms.RadioButton radUseER7Format;
        private System.Windows.Forms.Label lblMessageFormat;
        private System.Windows.Forms.TableLayoutPanel tlpOutboundHL7FileConfiguration;
        private System.Windows.Forms.Panel panLogsFilePath;
        private System.Windows.Forms.Panel panFilePath;
        private System.Windows.Forms.CheckBox chkLogsEnabled;
        private System.Windows.Forms.TextBox txtLogsFilePath;
        private System.Windows.Forms.Label lblLogsFilePath;
        private System.Windows.Forms.Label lblAfterEndPart3;
        private System.Windows.Forms.TextBox txtMinWaitAfterEnd;
        private System.Windows.Forms.TextBox txtMaxWaitAfterEnd;
        private System.Windows.Forms.Label lblAfterEndPart1;
        private System.Windows.Forms.Label lblAfterEndPart2;
        private System.Windows.Forms.Label lblBeforeStartPart3;
        private System.Windows.Forms.TextBox txtMaxWaitBeforeStart;
        private System.Windows.Forms.Label lblBeforeStartPart2;
        private System.Windows.Forms.TextBox txtMinWaitBeforeStart;
        private System.Windows.Forms.Label lblBeforeStartPart1;
        private System.Windows.Forms.TableLayoutPanel tlpWaitConfiguration;
        private System.Windows.Forms.CheckBox ckLogFileAppend;
        private System.Windows.Forms.FlowLayoutPanel flpMessageFormat;
        private System.Windows.Forms.FlowLayoutPanel flpSegmentDelimiter;
        private System.Windows.Forms.Label lblSegmentDelimiter;
        private Almevan.Shared.UI.CxComboBox cboSegmentDelimiter;
        private Almevan.Shared.UI.CommonActionButton btnBrowseLogsFilePath;
        private Almevan.Shared.UI.CommonActionButton btnBrowse;
        private System.Windows.Forms.TableLayoutPanel tlpNetworkConnection;
        private System.Windows.Forms.Label lblNetworkConnection;
        private System.Windows.Forms.CheckBox chkUseDefaultConnection;
        private Almevan.Shared.UI.CxComboBox cboNetworkConnection;
        private Almevan.Shared.UI.LinkLabel btnEditNetworkConnections;
        private System.Windows.Forms.Label lblConnectionAttempts;
        private System.Windows.Forms.TextBox txtConnectionAttempts;
        private System.Windows.Forms.FlowLayoutPanel flpConnectionAttempts;
        private System.Windows.Forms.CheckBox ckWaitForResponse;
        private Almevan.Shared.UI.CommonActionButton btnEditFile;
        private Almevan.Shared.UI.CxComboBox cboFileEncoding;
        private System.Windows.Forms.ToolTip tipToolTip;
        private System.Windows.Forms.Panel panEncoding;
        private Almevan.Shared.UI.EncodingComboBox cboEncoding;
        private System.Windows.Forms.Label lblEncoding;
    }
}
