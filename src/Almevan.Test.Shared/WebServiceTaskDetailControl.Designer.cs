namespace Almevan.Test.Shared
{
    partial class WebServiceTaskDetailControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tlpWaitConfiguration = new System.Windows.Forms.TableLayoutPanel();
            this.lblBeforeStartPart1 = new System.Windows.Forms.Label();
            this.txtMinWaitBeforeStart = new System.Windows.Forms.TextBox();
            this.lblBeforeStartPart2 = new System.Windows.Forms.Label();
            this.txtMaxWaitBeforeStart = new System.Windows.Forms.TextBox();
            this.lblBeforeStartPart3 = new System.Windows.Forms.Label();
            this.lblAfterEndPart1 = new System.Windows.Forms.Label();
            this.txtMinWaitAfterEnd = new System.Windows.Forms.TextBox();
            this.lblAfterEndPart2 = new System.Windows.Forms.Label();
            this.txtMaxWaitAfterEnd = new System.Windows.Forms.TextBox();
            this.lblAfterEndPart3 = new System.Windows.Forms.Label();
            this.tlpNetworkConnection = new System.Windows.Forms.TableLayoutPanel();
            this.btnEditNetworkConnections = new Almevan.Shared.UI.LinkLabel();
            this.cboNetworkConnection = new Almevan.Shared.UI.CxComboBox();
            this.ckUseDefaultConnection = new Almevan.Shared.UI.CxCheckBox();
            this.lblNetworkConnection = new System.Windows.Forms.Label();
            this.lblWebServiceType = new System.Windows.Forms.Label();
            this.cboWebServiceType = new Almevan.Shared.UI.CxComboBox();
            this.tlpWebServiceConfiguration = new System.Windows.Forms.TableLayoutPanel();
            this.panLogsFilePath = new System.Windows.Forms.Panel();
            this.cboEncoding = new Almevan.Shared.UI.CxComboBox();
            this.lblLogsFilePath = new System.Windows.Forms.Label();
            this.txtLogsFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowseLogsFilePath = new Almevan.Shared.UI.CommonActionButton();
            this.ckLogFileAppend = new System.Windows.Forms.CheckBox();
            this.chkLogsEnabled = new System.Windows.Forms.CheckBox();
            this.panCustomConfiguration = new System.Windows.Forms.Panel();
            this.tlpWaitConfiguration.SuspendLayout();
            this.tlpNetworkConnection.SuspendLayout();
            this.tlpWebServiceConfiguration.SuspendLayout();
            this.panLogsFilePath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseLogsFilePath)).BeginInit();
            this.SuspendLayout();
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
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpWaitConfiguration.Size = new System.Drawing.Size(707, 62);
            this.tlpWaitConfiguration.TabIndex = 0;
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
            this.lblBeforeStartPart1.TabIndex = 29;
            this.lblBeforeStartPart1.Text = "Before start, wait between";
            // 
            // txtMinWaitBeforeStart
            // 
            this.txtMinWaitBeforeStart.AccessibleName = "txtMinWaitBeforeStart";
            this.txtMinWaitBeforeStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinWaitBeforeStart.Location = new System.Drawing.Point(141, 3);
            this.txtMinWaitBeforeStart.Name = "txtMinWaitBeforeStart";
            this.txtMinWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
            this.txtMinWaitBeforeStart.TabIndex = 35;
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
            this.lblBeforeStartPart2.TabIndex = 36;
            this.lblBeforeStartPart2.Text = "and";
            // 
            // txtMaxWaitBeforeStart
            // 
            this.txtMaxWaitBeforeStart.AccessibleName = "txtMaxWaitBeforeStart";
            this.txtMaxWaitBeforeStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaxWaitBeforeStart.Location = new System.Drawing.Point(218, 3);
            this.txtMaxWaitBeforeStart.Name = "txtMaxWaitBeforeStart";
            this.txtMaxWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
            this.txtMaxWaitBeforeStart.TabIndex = 37;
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
            this.lblBeforeStartPart3.TabIndex = 38;
            this.lblBeforeStartPart3.Text = "second(s)";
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
            // txtMinWaitAfterEnd
            // 
            this.txtMinWaitAfterEnd.AccessibleName = "txtMinWaitAfterEnd";
            this.txtMinWaitAfterEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinWaitAfterEnd.Location = new System.Drawing.Point(141, 29);
            this.txtMinWaitAfterEnd.Name = "txtMinWaitAfterEnd";
            this.txtMinWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
            this.txtMinWaitAfterEnd.TabIndex = 40;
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
            // txtMaxWaitAfterEnd
            // 
            this.txtMaxWaitAfterEnd.AccessibleName = "txtMaxWaitAfterEnd";
            this.txtMaxWaitAfterEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaxWaitAfterEnd.Location = new System.Drawing.Point(218, 29);
            this.txtMaxWaitAfterEnd.Name = "txtMaxWaitAfterEnd";
            this.txtMaxWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
            this.txtMaxWaitAfterEnd.TabIndex = 42;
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
            // tlpNetworkConnection
            // 
            this.tlpNetworkConnection.AccessibleName = "tlpNetworkConnection";
            this.tlpNetworkConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpNetworkConnection.ColumnCount = 2;
            this.tlpNetworkConnection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNetworkConnection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpNetworkConnection.Controls.Add(this.btnEditNetworkConnections, 1, 1);
            this.tlpNetworkConnection.Controls.Add(this.cboNetworkConnection, 0, 1);
            this.tlpNetworkConnection.Controls.Add(this.ckUseDefaultConnection, 0, 0);
            this.tlpNetworkConnection.Location = new System.Drawing.Point(95, 27);
            this.tlpNetworkConnection.Margin = new System.Windows.Forms.Padding(0);
            this.tlpNetworkConnection.Name = "tlpNetworkConnection";
            this.tlpNetworkConnection.RowCount = 2;
            this.tlpNetworkConnection.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkConnection.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkConnection.Size = new System.Drawing.Size(612, 47);
            this.tlpNetworkConnection.TabIndex = 1;
            // 
            // btnEditNetworkConnections
            // 
            this.btnEditNetworkConnections.AccessibleName = "btnEditNetworkConnections";
            this.btnEditNetworkConnections.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnEditNetworkConnections.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnEditNetworkConnections.AutoSize = true;
            this.btnEditNetworkConnections.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnEditNetworkConnections.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnEditNetworkConnections.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnEditNetworkConnections.Location = new System.Drawing.Point(500, 27);
            this.btnEditNetworkConnections.Name = "btnEditNetworkConnections";
            this.btnEditNetworkConnections.Size = new System.Drawing.Size(109, 13);
            this.btnEditNetworkConnections.TabIndex = 28;
            this.btnEditNetworkConnections.TabStop = true;
            this.btnEditNetworkConnections.Text = "Network Connections";
            this.btnEditNetworkConnections.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnEditNetworkConnections.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnEditNetworkConnections_LinkClicked);
            // 
            // cboNetworkConnection
            // 
            this.cboNetworkConnection.AccessibleName = "cboNetworkConnection";
            this.cboNetworkConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboNetworkConnection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboNetworkConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNetworkConnection.FormattingEnabled = true;
            this.cboNetworkConnection.Location = new System.Drawing.Point(3, 23);
            this.cboNetworkConnection.Name = "cboNetworkConnection";
            this.cboNetworkConnection.Size = new System.Drawing.Size(491, 21);
            this.cboNetworkConnection.TabIndex = 0;
            // 
            // ckUseDefaultConnection
            // 
            this.ckUseDefaultConnection.AccessibleName = "ckUseDefaultConnection";
            this.ckUseDefaultConnection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckUseDefaultConnection.AutoSize = true;
            this.tlpNetworkConnection.SetColumnSpan(this.ckUseDefaultConnection, 2);
            this.ckUseDefaultConnection.Location = new System.Drawing.Point(3, 3);
            this.ckUseDefaultConnection.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.ckUseDefaultConnection.Name = "ckUseDefaultConnection";
            this.ckUseDefaultConnection.Size = new System.Drawing.Size(136, 17);
            this.ckUseDefaultConnection.TabIndex = 52;
            this.ckUseDefaultConnection.Text = "Use default connection";
            this.ckUseDefaultConnection.UseVisualStyleBackColor = true;
            // 
            // lblNetworkConnection
            // 
            this.lblNetworkConnection.AccessibleName = "lblNetworkConnection";
            this.lblNetworkConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNetworkConnection.AutoSize = true;
            this.lblNetworkConnection.Location = new System.Drawing.Point(60, 30);
            this.lblNetworkConnection.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblNetworkConnection.Name = "lblNetworkConnection";
            this.lblNetworkConnection.Size = new System.Drawing.Size(32, 13);
            this.lblNetworkConnection.TabIndex = 44;
            this.lblNetworkConnection.Text = "Host:";
            // 
            // lblWebServiceType
            // 
            this.lblWebServiceType.AccessibleName = "lblWebServiceType";
            this.lblWebServiceType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblWebServiceType.AutoSize = true;
            this.lblWebServiceType.Location = new System.Drawing.Point(58, 7);
            this.lblWebServiceType.Name = "lblWebServiceType";
            this.lblWebServiceType.Size = new System.Drawing.Size(34, 13);
            this.lblWebServiceType.TabIndex = 52;
            this.lblWebServiceType.Text = "Type:";
            // 
            // cboWebServiceType
            // 
            this.cboWebServiceType.AccessibleName = "cboWebServiceType";
            this.cboWebServiceType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboWebServiceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWebServiceType.FormattingEnabled = true;
            this.cboWebServiceType.Location = new System.Drawing.Point(98, 3);
            this.cboWebServiceType.Name = "cboWebServiceType";
            this.cboWebServiceType.Size = new System.Drawing.Size(136, 21);
            this.cboWebServiceType.TabIndex = 53;
            // 
            // tlpWebServiceConfiguration
            // 
            this.tlpWebServiceConfiguration.AccessibleName = "tlpWebServiceConfiguration";
            this.tlpWebServiceConfiguration.ColumnCount = 2;
            this.tlpWebServiceConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.tlpWebServiceConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWebServiceConfiguration.Controls.Add(this.panLogsFilePath, 0, 4);
            this.tlpWebServiceConfiguration.Controls.Add(this.chkLogsEnabled, 0, 3);
            this.tlpWebServiceConfiguration.Controls.Add(this.lblWebServiceType, 0, 0);
            this.tlpWebServiceConfiguration.Controls.Add(this.cboWebServiceType, 1, 0);
            this.tlpWebServiceConfiguration.Controls.Add(this.tlpNetworkConnection, 1, 1);
            this.tlpWebServiceConfiguration.Controls.Add(this.lblNetworkConnection, 0, 1);
            this.tlpWebServiceConfiguration.Controls.Add(this.panCustomConfiguration, 0, 2);
            this.tlpWebServiceConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpWebServiceConfiguration.Location = new System.Drawing.Point(0, 62);
            this.tlpWebServiceConfiguration.Name = "tlpWebServiceConfiguration";
            this.tlpWebServiceConfiguration.RowCount = 5;
            this.tlpWebServiceConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpWebServiceConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpWebServiceConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWebServiceConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpWebServiceConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpWebServiceConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpWebServiceConfiguration.Size = new System.Drawing.Size(707, 574);
            this.tlpWebServiceConfiguration.TabIndex = 1;
            // 
            // panLogsFilePath
            // 
            this.panLogsFilePath.AccessibleName = "panLogsFilePath";
            this.panLogsFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panLogsFilePath.AutoSize = true;
            this.tlpWebServiceConfiguration.SetColumnSpan(this.panLogsFilePath, 2);
            this.panLogsFilePath.Controls.Add(this.cboEncoding);
            this.panLogsFilePath.Controls.Add(this.lblLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.txtLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.btnBrowseLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.ckLogFileAppend);
            this.panLogsFilePath.Location = new System.Drawing.Point(0, 547);
            this.panLogsFilePath.Margin = new System.Windows.Forms.Padding(0);
            this.panLogsFilePath.Name = "panLogsFilePath";
            this.panLogsFilePath.Size = new System.Drawing.Size(707, 27);
            this.panLogsFilePath.TabIndex = 54;
            // 
            // cboEncoding
            // 
            this.cboEncoding.AccessibleName = "cboEncoding";
            this.cboEncoding.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cboEncoding.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEncoding.FormattingEnabled = true;
            this.cboEncoding.Location = new System.Drawing.Point(590, 3);
            this.cboEncoding.Name = "cboEncoding";
            this.cboEncoding.Size = new System.Drawing.Size(114, 21);
            this.cboEncoding.TabIndex = 40;
            this.cboEncoding.SelectedValueChanged += new System.EventHandler(this.cboEncoding_SelectedValueChanged);
            this.cboEncoding.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboEncoding_KeyUp);
            // 
            // lblLogsFilePath
            // 
            this.lblLogsFilePath.AccessibleName = "lblLogsFilePath";
            this.lblLogsFilePath.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLogsFilePath.AutoSize = true;
            this.lblLogsFilePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLogsFilePath.Location = new System.Drawing.Point(22, 7);
            this.lblLogsFilePath.Name = "lblLogsFilePath";
            this.lblLogsFilePath.Size = new System.Drawing.Size(50, 13);
            this.lblLogsFilePath.TabIndex = 3;
            this.lblLogsFilePath.Text = "File path:";
            // 
            // txtLogsFilePath
            // 
            this.txtLogsFilePath.AccessibleName = "txtLogsFilePath";
            this.txtLogsFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogsFilePath.Location = new System.Drawing.Point(78, 3);
            this.txtLogsFilePath.Name = "txtLogsFilePath";
            this.txtLogsFilePath.Size = new System.Drawing.Size(409, 20);
            this.txtLogsFilePath.TabIndex = 4;
            // 
            // btnBrowseLogsFilePath
            // 
            this.btnBrowseLogsFilePath.AccessibleName = "btnBrowseLogsFilePath";
            this.btnBrowseLogsFilePath.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowseLogsFilePath.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBrowseLogsFilePath.Location = new System.Drawing.Point(493, 3);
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
            this.ckLogFileAppend.Location = new System.Drawing.Point(526, 5);
            this.ckLogFileAppend.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.ckLogFileAppend.Name = "ckLogFileAppend";
            this.ckLogFileAppend.Size = new System.Drawing.Size(63, 17);
            this.ckLogFileAppend.TabIndex = 6;
            this.ckLogFileAppend.Text = "Append";
            this.ckLogFileAppend.UseVisualStyleBackColor = true;
            // 
            // chkLogsEnabled
            // 
            this.chkLogsEnabled.AccessibleName = "chkLogsEnabled";
            this.chkLogsEnabled.AutoSize = true;
            this.tlpWebServiceConfiguration.SetColumnSpan(this.chkLogsEnabled, 2);
            this.chkLogsEnabled.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkLogsEnabled.Location = new System.Drawing.Point(6, 527);
            this.chkLogsEnabled.Margin = new System.Windows.Forms.Padding(6, 11, 3, 3);
            this.chkLogsEnabled.Name = "chkLogsEnabled";
            this.chkLogsEnabled.Size = new System.Drawing.Size(107, 17);
            this.chkLogsEnabled.TabIndex = 54;
            this.chkLogsEnabled.Text = "Save result to file";
            this.chkLogsEnabled.UseVisualStyleBackColor = true;
            // 
            // panCustomConfiguration
            // 
            this.tlpWebServiceConfiguration.SetColumnSpan(this.panCustomConfiguration, 2);
            this.panCustomConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panCustomConfiguration.Location = new System.Drawing.Point(0, 74);
            this.panCustomConfiguration.Margin = new System.Windows.Forms.Padding(0);
            this.panCustomConfiguration.Name = "panCustomConfiguration";
            this.panCustomConfiguration.Size = new System.Drawing.Size(707, 442);
            this.panCustomConfiguration.TabIndex = 55;
            // 
            // WebServiceTaskDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpWebServiceConfiguration);
            this.Controls.Add(this.tlpWaitConfiguration);
            this.Name = "WebServiceTaskDetailControl";
            this.Size = new System.Drawing.Size(707, 636);
            this.tlpWaitConfiguration.ResumeLayout(false);
            this.tlpWaitConfiguration.PerformLayout();
            this.tlpNetworkConnection.ResumeLayout(false);
            this.tlpNetworkConnection.PerformLayout();
            this.tlpWebServiceConfiguration.ResumeLayout(false);
            this.tlpWebServiceConfiguration.PerformLayout();
            this.panLogsFilePath.ResumeLayout(false);
            this.panLogsFilePath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseLogsFilePath)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpWaitConfiguration;
        private System.Windows.Forms.Label lblBeforeStartPart1;
        private System.Windows.Forms.TextBox txtMinWaitBeforeStart;
        private System.Windows.Forms.Label lblBeforeStartPart2;
        private System.Windows.Forms.TextBox txtMaxWaitBeforeStart;
        private System.Windows.Forms.Label lblBeforeStartPart3;
        private System.Windows.Forms.Label lblAfterEndPart1;
        private System.Windows.Forms.TextBox txtMinWaitAfterEnd;
        private System.Windows.Forms.Label lblAfterEndPart2;
        private System.Windows.Forms.TextBox txtMaxWaitAfterEnd;
        private System.Windows.Forms.Label lblAfterEndPart3;
        private System.Windows.Forms.Label lblNetworkConnection;
        private Almevan.Shared.UI.CxComboBox cboNetworkConnection;
        private Almevan.Shared.UI.LinkLabel btnEditNetworkConnections;
        private Almevan.Shared.UI.CxCheckBox ckUseDefaultConnection;
        private System.Windows.Forms.TableLayoutPanel tlpNetworkConnection;
        private System.Windows.Forms.Label lblWebServiceType;
        private Almevan.Shared.UI.CxComboBox cboWebServiceType;
        private System.Windows.Forms.TableLayoutPanel tlpWebServiceConfiguration;
        private System.Windows.Forms.CheckBox chkLogsEnabled;
        private System.Windows.Forms.Panel panLogsFilePath;
        private System.Windows.Forms.Label lblLogsFilePath;
        private System.Windows.Forms.TextBox txtLogsFilePath;
        private Almevan.Shared.UI.CommonActionButton btnBrowseLogsFilePath;
        private System.Windows.Forms.CheckBox ckLogFileAppend;
        private Almevan.Shared.UI.CxComboBox cboEncoding;
        private System.Windows.Forms.Panel panCustomConfiguration;
    }
}
