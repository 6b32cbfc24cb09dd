namespace Almevan.Test.Shared
{
    partial class InboundHL7TaskDetailControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearAllBinding();

                    btnEditNetworkConnections.LinkClicked -= btnEditNetworkConnections_LinkClicked;
                    btnBrowseLogsFilePath.Click -= btnBrowseLogsFilePath_Click;
                    cboFileEncoding.KeyUp -= cboFileEncoding_KeyUp;
                    cboFileEncoding.SelectedValueChanged -= cboFileEncoding_SelectedValueChanged;

                    if (_inboundHL7TaskDetail != null)
                    {
                        _inboundHL7TaskDetail.PropertyChanging -= InboundHL7TaskDetailModel_PropertyChanging;
                        _inboundHL7TaskDetail.PropertyChanged -= InboundHL7TaskDetailModel_PropertyChanged;
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                    // Just in case of an exception, so it doesn't prevent removing the rest
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InboundHL7TaskDetailControl));
            this.tlpInboundHL7Configuration = new System.Windows.Forms.TableLayoutPanel();
            this.tlpNetworkConnection = new System.Windows.Forms.TableLayoutPanel();
            this.lblNetworkConnection = new System.Windows.Forms.Label();
            this.chkUseDefaultConnection = new System.Windows.Forms.CheckBox();
            this.cboNetworkConnection = new Almevan.Shared.UI.CxComboBox();
            this.btnEditNetworkConnections = new Almevan.Shared.UI.LinkLabel();
            this.chkPurgePendingMessages = new System.Windows.Forms.CheckBox();
            this.chkLogsEnabled = new System.Windows.Forms.CheckBox();
            this.panLogsFilePath = new System.Windows.Forms.Panel();
            this.cboFileEncoding = new Almevan.Shared.UI.CxComboBox();
            this.btnBrowseLogsFilePath = new Almevan.Shared.UI.CommonActionButton();
            this.ckLogFileAppend = new System.Windows.Forms.CheckBox();
            this.lblLogsFilePath = new System.Windows.Forms.Label();
            this.txtLogsFilePath = new System.Windows.Forms.TextBox();
            this.panExpectedMessageCount = new System.Windows.Forms.Panel();
            this.cboEncoding = new Almevan.Shared.UI.EncodingComboBox();
            this.lblEncoding = new System.Windows.Forms.Label();
            this.pbListenerTypeInfo = new Almevan.Shared.UI.PictureBox(this.components);
            this.lblListenerType = new System.Windows.Forms.Label();
            this.cboReceiverType = new Almevan.Shared.UI.CxComboBox();
            this.rdbListenUntilTimeout = new System.Windows.Forms.RadioButton();
            this.rdbListenCountPrefix = new System.Windows.Forms.RadioButton();
            this.lblListenToMessageCountSuffix = new System.Windows.Forms.Label();
            this.txtListenToMessageCount = new System.Windows.Forms.TextBox();
            this.lblListen = new System.Windows.Forms.Label();
            this.ckUseCustomResponse = new System.Windows.Forms.CheckBox();
            this.panMessageConfiguration = new System.Windows.Forms.Panel();
            this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.flpCustomResponseSegmentDelimiter = new System.Windows.Forms.FlowLayoutPanel();
            this.lblCustomResponseSegmentDelimiter = new System.Windows.Forms.Label();
            this.cboCustomResponseSegmentDelimiter = new Almevan.Shared.UI.CxComboBox();
            this.tlpInboundHL7Configuration.SuspendLayout();
            this.tlpNetworkConnection.SuspendLayout();
            this.panLogsFilePath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseLogsFilePath)).BeginInit();
            this.panExpectedMessageCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbListenerTypeInfo)).BeginInit();
            this.flpCustomResponseSegmentDelimiter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpInboundHL7Configuration
            // 
            this.tlpInboundHL7Configuration.AccessibleName = "tlpInboundHL7Configuration";
            this.tlpInboundHL7Configuration.AutoSize = true;
            this.tlpInboundHL7Configuration.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpInboundHL7Configuration.ColumnCount = 1;
            this.tlpInboundHL7Configuration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpInboundHL7Configuration.Controls.Add(this.flpCustomResponseSegmentDelimiter, 0, 9);
            this.tlpInboundHL7Configuration.Controls.Add(this.tlpNetworkConnection, 0, 1);
            this.tlpInboundHL7Configuration.Controls.Add(this.chkPurgePendingMessages, 0, 3);
            this.tlpInboundHL7Configuration.Controls.Add(this.chkLogsEnabled, 0, 5);
            this.tlpInboundHL7Configuration.Controls.Add(this.panLogsFilePath, 0, 6);
            this.tlpInboundHL7Configuration.Controls.Add(this.panExpectedMessageCount, 0, 4);
            this.tlpInboundHL7Configuration.Controls.Add(this.ckUseCustomResponse, 0, 7);
            this.tlpInboundHL7Configuration.Controls.Add(this.panMessageConfiguration, 0, 8);
            this.tlpInboundHL7Configuration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInboundHL7Configuration.Location = new System.Drawing.Point(0, 0);
            this.tlpInboundHL7Configuration.Name = "tlpInboundHL7Configuration";
            this.tlpInboundHL7Configuration.RowCount = 10;
            this.tlpInboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tlpInboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpInboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInboundHL7Configuration.Size = new System.Drawing.Size(707, 636);
            this.tlpInboundHL7Configuration.TabIndex = 33;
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
            this.lblNetworkConnection.Size = new System.Drawing.Size(106, 13);
            this.lblNetworkConnection.TabIndex = 26;
            this.lblNetworkConnection.Text = "Receive connection:";
            // 
            // chkUseDefaultConnection
            // 
            this.chkUseDefaultConnection.AccessibleName = "chkUseDefaultConnection";
            this.chkUseDefaultConnection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chkUseDefaultConnection.AutoSize = true;
            this.chkUseDefaultConnection.Location = new System.Drawing.Point(115, 3);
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
            this.cboNetworkConnection.Location = new System.Drawing.Point(115, 26);
            this.cboNetworkConnection.Name = "cboNetworkConnection";
            this.cboNetworkConnection.Size = new System.Drawing.Size(474, 21);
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
            // chkPurgePendingMessages
            // 
            this.chkPurgePendingMessages.AccessibleName = "chkPurgePendingMessages";
            this.chkPurgePendingMessages.AutoSize = true;
            this.chkPurgePendingMessages.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkPurgePendingMessages.Location = new System.Drawing.Point(6, 61);
            this.chkPurgePendingMessages.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.chkPurgePendingMessages.Name = "chkPurgePendingMessages";
            this.chkPurgePendingMessages.Size = new System.Drawing.Size(145, 17);
            this.chkPurgePendingMessages.TabIndex = 36;
            this.chkPurgePendingMessages.Text = "Purge pending messages";
            this.chkPurgePendingMessages.UseVisualStyleBackColor = true;
            // 
            // chkLogsEnabled
            // 
            this.chkLogsEnabled.AccessibleName = "chkLogsEnabled";
            this.chkLogsEnabled.AutoSize = true;
            this.chkLogsEnabled.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkLogsEnabled.Location = new System.Drawing.Point(6, 197);
            this.chkLogsEnabled.Margin = new System.Windows.Forms.Padding(6, 11, 3, 3);
            this.chkLogsEnabled.Name = "chkLogsEnabled";
            this.chkLogsEnabled.Size = new System.Drawing.Size(173, 17);
            this.chkLogsEnabled.TabIndex = 34;
            this.chkLogsEnabled.Text = "Save received messages to file";
            this.chkLogsEnabled.UseVisualStyleBackColor = true;
            // 
            // panLogsFilePath
            // 
            this.panLogsFilePath.AccessibleName = "panLogsFilePath";
            this.panLogsFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panLogsFilePath.AutoSize = true;
            this.panLogsFilePath.Controls.Add(this.cboFileEncoding);
            this.panLogsFilePath.Controls.Add(this.btnBrowseLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.ckLogFileAppend);
            this.panLogsFilePath.Controls.Add(this.lblLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.txtLogsFilePath);
            this.panLogsFilePath.Location = new System.Drawing.Point(0, 217);
            this.panLogsFilePath.Margin = new System.Windows.Forms.Padding(0);
            this.panLogsFilePath.Name = "panLogsFilePath";
            this.panLogsFilePath.Size = new System.Drawing.Size(707, 27);
            this.panLogsFilePath.TabIndex = 34;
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
            this.cboFileEncoding.TabIndex = 39;
            this.tipToolTip.SetToolTip(this.cboFileEncoding, "Select the required file encoding. Or type any encoding name/codepage and press [" +
        "Enter]");
            this.cboFileEncoding.SelectedValueChanged += new System.EventHandler(this.cboFileEncoding_SelectedValueChanged);
            this.cboFileEncoding.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboFileEncoding_KeyUp);
            // 
            // btnBrowseLogsFilePath
            // 
            this.btnBrowseLogsFilePath.AccessibleName = "btnBrowseLogsFilePath";
            this.btnBrowseLogsFilePath.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Find;
            this.btnBrowseLogsFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseLogsFilePath.Location = new System.Drawing.Point(488, 2);
            this.btnBrowseLogsFilePath.Name = "btnBrowseLogsFilePath";
            this.btnBrowseLogsFilePath.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowseLogsFilePath.Size = new System.Drawing.Size(22, 20);
            this.btnBrowseLogsFilePath.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowseLogsFilePath.TabIndex = 38;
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
            this.ckLogFileAppend.TabIndex = 37;
            this.ckLogFileAppend.Text = "Append";
            this.ckLogFileAppend.UseVisualStyleBackColor = true;
            // 
            // lblLogsFilePath
            // 
            this.lblLogsFilePath.AccessibleName = "lblLogsFilePath";
            this.lblLogsFilePath.AutoSize = true;
            this.lblLogsFilePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLogsFilePath.Location = new System.Drawing.Point(19, 7);
            this.lblLogsFilePath.Name = "lblLogsFilePath";
            this.lblLogsFilePath.Size = new System.Drawing.Size(50, 13);
            this.lblLogsFilePath.TabIndex = 34;
            this.lblLogsFilePath.Text = "File path:";
            // 
            // txtLogsFilePath
            // 
            this.txtLogsFilePath.AccessibleName = "txtLogsFilePath";
            this.txtLogsFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogsFilePath.Location = new System.Drawing.Point(75, 4);
            this.txtLogsFilePath.Name = "txtLogsFilePath";
            this.txtLogsFilePath.Size = new System.Drawing.Size(407, 20);
            this.txtLogsFilePath.TabIndex = 35;
            // 
            // panExpectedMessageCount
            // 
            this.panExpectedMessageCount.AccessibleName = "panExpectedMessageCount";
            this.panExpectedMessageCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panExpectedMessageCount.AutoSize = true;
            this.panExpectedMessageCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panExpectedMessageCount.Controls.Add(this.cboEncoding);
            this.panExpectedMessageCount.Controls.Add(this.lblEncoding);
            this.panExpectedMessageCount.Controls.Add(this.pbListenerTypeInfo);
            this.panExpectedMessageCount.Controls.Add(this.lblListenerType);
            this.panExpectedMessageCount.Controls.Add(this.cboReceiverType);
            this.panExpectedMessageCount.Controls.Add(this.rdbListenUntilTimeout);
            this.panExpectedMessageCount.Controls.Add(this.rdbListenCountPrefix);
            this.panExpectedMessageCount.Controls.Add(this.lblListenToMessageCountSuffix);
            this.panExpectedMessageCount.Controls.Add(this.txtListenToMessageCount);
            this.panExpectedMessageCount.Controls.Add(this.lblListen);
            this.panExpectedMessageCount.Location = new System.Drawing.Point(0, 81);
            this.panExpectedMessageCount.Margin = new System.Windows.Forms.Padding(0);
            this.panExpectedMessageCount.Name = "panExpectedMessageCount";
            this.panExpectedMessageCount.Size = new System.Drawing.Size(707, 105);
            this.panExpectedMessageCount.TabIndex = 35;
            // 
            // cboEncoding
            // 
            this.cboEncoding.AccessibleName = "cboEncoding";
            this.cboEncoding.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEncoding.FormattingEnabled = true;
            this.cboEncoding.Location = new System.Drawing.Point(136, 81);
            this.cboEncoding.Name = "cboEncoding";
            this.cboEncoding.SelectedEncoding = null;
            this.cboEncoding.Size = new System.Drawing.Size(121, 21);
            this.cboEncoding.TabIndex = 44;
            // 
            // lblEncoding
            // 
            this.lblEncoding.AccessibleName = "lblEncoding";
            this.lblEncoding.AutoSize = true;
            this.lblEncoding.Location = new System.Drawing.Point(72, 84);
            this.lblEncoding.Name = "lblEncoding";
            this.lblEncoding.Size = new System.Drawing.Size(52, 13);
            this.lblEncoding.TabIndex = 43;
            this.lblEncoding.Text = "Encoding";
            // 
            // pbListenerTypeInfo
            // 
            this.pbListenerTypeInfo.AccessibleName = "pbListenerTypeInfo";
            this.pbListenerTypeInfo.Image = ((System.Drawing.Image)(resources.GetObject("pbListenerTypeInfo.Image")));
            this.pbListenerTypeInfo.Location = new System.Drawing.Point(263, 58);
            this.pbListenerTypeInfo.Name = "pbListenerTypeInfo";
            this.pbListenerTypeInfo.Size = new System.Drawing.Size(12, 12);
            this.pbListenerTypeInfo.TabIndex = 42;
            this.pbListenerTypeInfo.TabStop = false;
            this.tipToolTip.SetToolTip(this.pbListenerTypeInfo, resources.GetString("pbListenerTypeInfo.ToolTip"));
            this.pbListenerTypeInfo.ToolTipDuration = 0;
            this.pbListenerTypeInfo.ToolTipText = "???";
            // 
            // lblListenerType
            // 
            this.lblListenerType.AccessibleName = "lblListenerType";
            this.lblListenerType.AutoSize = true;
            this.lblListenerType.Location = new System.Drawing.Point(59, 57);
            this.lblListenerType.Name = "lblListenerType";
            this.lblListenerType.Size = new System.Drawing.Size(67, 13);
            this.lblListenerType.TabIndex = 41;
            this.lblListenerType.Text = "Listener type";
            // 
            // cboReceiverType
            // 
            this.cboReceiverType.DisplayMember = "Key";
            this.cboReceiverType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboReceiverType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboReceiverType.FormattingEnabled = true;
            this.cboReceiverType.Location = new System.Drawing.Point(136, 54);
            this.cboReceiverType.Name = "cboReceiverType";
            this.cboReceiverType.Size = new System.Drawing.Size(121, 21);
            this.cboReceiverType.TabIndex = 40;
            this.cboReceiverType.ValueMember = "Value";
            // 
            // rdbListenUntilTimeout
            // 
            this.rdbListenUntilTimeout.AccessibleName = "rdbListenUntilTimeout";
            this.rdbListenUntilTimeout.AutoSize = true;
            this.rdbListenUntilTimeout.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbListenUntilTimeout.Location = new System.Drawing.Point(43, 31);
            this.rdbListenUntilTimeout.Name = "rdbListenUntilTimeout";
            this.rdbListenUntilTimeout.Size = new System.Drawing.Size(83, 17);
            this.rdbListenUntilTimeout.TabIndex = 39;
            this.rdbListenUntilTimeout.TabStop = true;
            this.rdbListenUntilTimeout.Text = "Until timeout";
            this.rdbListenUntilTimeout.UseVisualStyleBackColor = true;
            // 
            // rdbListenCountPrefix
            // 
            this.rdbListenCountPrefix.AccessibleName = "rdbListenCountPrefix";
            this.rdbListenCountPrefix.AutoSize = true;
            this.rdbListenCountPrefix.Location = new System.Drawing.Point(43, 6);
            this.rdbListenCountPrefix.Name = "rdbListenCountPrefix";
            this.rdbListenCountPrefix.Size = new System.Drawing.Size(40, 17);
            this.rdbListenCountPrefix.TabIndex = 38;
            this.rdbListenCountPrefix.TabStop = true;
            this.rdbListenCountPrefix.Text = "For";
            this.rdbListenCountPrefix.UseVisualStyleBackColor = true;
            // 
            // lblListenToMessageCountSuffix
            // 
            this.lblListenToMessageCountSuffix.AccessibleName = "lblListenToMessageCountSuffix";
            this.lblListenToMessageCountSuffix.AutoSize = true;
            this.lblListenToMessageCountSuffix.Location = new System.Drawing.Point(128, 8);
            this.lblListenToMessageCountSuffix.Name = "lblListenToMessageCountSuffix";
            this.lblListenToMessageCountSuffix.Size = new System.Drawing.Size(54, 13);
            this.lblListenToMessageCountSuffix.TabIndex = 37;
            this.lblListenToMessageCountSuffix.Text = "messages";
            // 
            // txtListenToMessageCount
            // 
            this.txtListenToMessageCount.AccessibleName = "txtListenToMessageCount";
            this.txtListenToMessageCount.Location = new System.Drawing.Point(83, 5);
            this.txtListenToMessageCount.Name = "txtListenToMessageCount";
            this.txtListenToMessageCount.Size = new System.Drawing.Size(42, 20);
            this.txtListenToMessageCount.TabIndex = 1;
            // 
            // lblListen
            // 
            this.lblListen.AccessibleName = "lblListenToPrefix";
            this.lblListen.AutoSize = true;
            this.lblListen.Location = new System.Drawing.Point(3, 8);
            this.lblListen.Name = "lblListen";
            this.lblListen.Size = new System.Drawing.Size(35, 13);
            this.lblListen.TabIndex = 0;
            this.lblListen.Text = "Listen";
            // 
            // ckUseCustomResponse
            // 
            this.ckUseCustomResponse.AccessibleName = "ckUseCustomResponse";
            this.ckUseCustomResponse.AutoSize = true;
            this.ckUseCustomResponse.Location = new System.Drawing.Point(6, 256);
            this.ckUseCustomResponse.Margin = new System.Windows.Forms.Padding(6, 12, 3, 3);
            this.ckUseCustomResponse.Name = "ckUseCustomResponse";
            this.ckUseCustomResponse.Size = new System.Drawing.Size(134, 17);
            this.ckUseCustomResponse.TabIndex = 34;
            this.ckUseCustomResponse.Text = "Send custom response";
            this.ckUseCustomResponse.UseVisualStyleBackColor = true;
            // 
            // panMessageConfiguration
            // 
            this.panMessageConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMessageConfiguration.Location = new System.Drawing.Point(3, 279);
            this.panMessageConfiguration.Name = "panMessageConfiguration";
            this.panMessageConfiguration.Size = new System.Drawing.Size(701, 327);
            this.panMessageConfiguration.TabIndex = 52;
            // 
            // flpCustomResponseSegmentDelimiter
            // 
            this.flpCustomResponseSegmentDelimiter.AccessibleName = "flpCustomResponseSegmentDelimiter";
            this.flpCustomResponseSegmentDelimiter.AutoSize = true;
            this.flpCustomResponseSegmentDelimiter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpCustomResponseSegmentDelimiter.Controls.Add(this.lblCustomResponseSegmentDelimiter);
            this.flpCustomResponseSegmentDelimiter.Controls.Add(this.cboCustomResponseSegmentDelimiter);
            this.flpCustomResponseSegmentDelimiter.Location = new System.Drawing.Point(0, 609);
            this.flpCustomResponseSegmentDelimiter.Margin = new System.Windows.Forms.Padding(0);
            this.flpCustomResponseSegmentDelimiter.Name = "flpCustomResponseSegmentDelimiter";
            this.flpCustomResponseSegmentDelimiter.Size = new System.Drawing.Size(252, 27);
            this.flpCustomResponseSegmentDelimiter.TabIndex = 54;
            this.flpCustomResponseSegmentDelimiter.WrapContents = false;
            // 
            // lblCustomResponseSegmentDelimiter
            // 
            this.lblCustomResponseSegmentDelimiter.AccessibleName = "lblCustomResponseSegmentDelimiter";
            this.lblCustomResponseSegmentDelimiter.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCustomResponseSegmentDelimiter.AutoSize = true;
            this.lblCustomResponseSegmentDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCustomResponseSegmentDelimiter.Location = new System.Drawing.Point(3, 7);
            this.lblCustomResponseSegmentDelimiter.Name = "lblCustomResponseSegmentDelimiter";
            this.lblCustomResponseSegmentDelimiter.Size = new System.Drawing.Size(93, 13);
            this.lblCustomResponseSegmentDelimiter.TabIndex = 34;
            this.lblCustomResponseSegmentDelimiter.Text = "Segment delimiter:";
            // 
            // cboCustomResponseSegmentDelimiter
            // 
            this.cboCustomResponseSegmentDelimiter.AccessibleName = "cboCustomResponseSegmentDelimiter";
            this.cboCustomResponseSegmentDelimiter.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboCustomResponseSegmentDelimiter.DisplayMember = "Name";
            this.cboCustomResponseSegmentDelimiter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboCustomResponseSegmentDelimiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCustomResponseSegmentDelimiter.FormattingEnabled = true;
            this.cboCustomResponseSegmentDelimiter.Items.AddRange(new object[] {
            "HL7 Standard (CR)"});
            this.cboCustomResponseSegmentDelimiter.Location = new System.Drawing.Point(102, 3);
            this.cboCustomResponseSegmentDelimiter.Name = "cboCustomResponseSegmentDelimiter";
            this.cboCustomResponseSegmentDelimiter.Size = new System.Drawing.Size(147, 21);
            this.cboCustomResponseSegmentDelimiter.TabIndex = 33;
            this.cboCustomResponseSegmentDelimiter.ValueMember = "Id";
            // 
            // InboundHL7TaskDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpInboundHL7Configuration);
            this.Name = "InboundHL7TaskDetailControl";
            this.Size = new System.Drawing.Size(707, 636);
            this.tlpInboundHL7Configuration.ResumeLayout(false);
            this.tlpInboundHL7Configuration.PerformLayout();
            this.tlpNetworkConnection.ResumeLayout(false);
            this.tlpNetworkConnection.PerformLayout();
            this.panLogsFilePath.ResumeLayout(false);
            this.panLogsFilePath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseLogsFilePath)).EndInit();
            this.panExpectedMessageCount.ResumeLayout(false);
            this.panExpectedMessageCount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbListenerTypeInfo)).EndInit();
            this.flpCustomResponseSegmentDelimiter.ResumeLayout(false);
            this.flpCustomResponseSegmentDelimiter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpInboundHL7Configuration;
        private System.Windows.Forms.Panel panLogsFilePath;
        private System.Windows.Forms.CheckBox chkLogsEnabled;
        private System.Windows.Forms.Label lblLogsFilePath;
        private System.Windows.Forms.TextBox txtLogsFilePath;
        private System.Windows.Forms.Panel panExpectedMessageCount;
        private System.Windows.Forms.TextBox txtListenToMessageCount;
        private System.Windows.Forms.Label lblListen;
        private System.Windows.Forms.Label lblListenToMessageCountSuffix;
        private System.Windows.Forms.CheckBox ckLogFileAppend;
        private System.Windows.Forms.RadioButton rdbListenUntilTimeout;
        private System.Windows.Forms.RadioButton rdbListenCountPrefix;
        private System.Windows.Forms.CheckBox chkPurgePendingMessages;
        private Almevan.Shared.UI.CommonActionButton btnBrowseLogsFilePath;
        private System.Windows.Forms.TableLayoutPanel tlpNetworkConnection;
        private System.Windows.Forms.Label lblNetworkConnection;
        private System.Windows.Forms.CheckBox chkUseDefaultConnection;
        private Almevan.Shared.UI.CxComboBox cboNetworkConnection;
        private Almevan.Shared.UI.LinkLabel btnEditNetworkConnections;
        private Almevan.Shared.UI.CxComboBox cboFileEncoding;
        private System.Windows.Forms.ToolTip tipToolTip;
        private System.Windows.Forms.Label lblListenerType;
        private Almevan.Shared.UI.CxComboBox cboReceiverType;
        private Almevan.Shared.UI.PictureBox pbListenerTypeInfo;
        private System.Windows.Forms.CheckBox ckUseCustomResponse;
        private System.Windows.Forms.Panel panMessageConfiguration;
        private Almevan.Shared.UI.EncodingComboBox cboEncoding;
        private System.Windows.Forms.Label lblEncoding;
        private System.Windows.Forms.FlowLayoutPanel flpCustomResponseSegmentDelimiter;
        private System.Windows.Forms.Label lblCustomResponseSegmentDelimiter;
        private Almevan.Shared.UI.CxComboBox cboCustomResponseSegmentDelimiter;
    }
}
