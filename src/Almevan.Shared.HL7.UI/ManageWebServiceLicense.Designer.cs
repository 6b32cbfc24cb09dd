namespace Almevan.Shared.HL7.UI
{
    partial class ManageWebServiceLicense
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Shared.UI.Button btnClose;

        private System.Windows.Forms.TextBox txtServerId;

        private System.Windows.Forms.Label lblServerId;

        private System.Windows.Forms.TextBox txtLicenseKey;

        private System.Windows.Forms.Label lblLimitDate;

        private System.Windows.Forms.Label lblLimitDateLabel;

        private System.Windows.Forms.Label lblLicenseKey;

        private Almevan.Shared.UI.Button btnValidate;

        private System.Windows.Forms.TableLayoutPanel tlpLicenseInfo;

        private System.Windows.Forms.Label lblRegister;

        private System.Windows.Forms.TextBox txtNewKey;

        private Almevan.Shared.UI.LinkLabel lnkRenew;

        private Almevan.Shared.UI.LinkLabel lnkSendId;

        private System.Windows.Forms.PictureBox picFormatTip;

        private System.Windows.Forms.FlowLayoutPanel flpMain;

        private System.Windows.Forms.FlowLayoutPanel flpSendServerId;

        private System.Windows.Forms.FlowLayoutPanel flpValidateKey;

        private System.Windows.Forms.Label lblCopyKey;

        private Almevan.Shared.UI.LinkLabel lnkPasteKey;

        private System.Windows.Forms.PictureBox picStep1;

        private System.Windows.Forms.PictureBox picStep2;

        private System.Windows.Forms.PictureBox picStep3;

        private System.Windows.Forms.TableLayoutPanel tlpRegister;

        private System.Windows.Forms.TableLayoutPanel tlpBottomButtons;

        private System.Windows.Forms.ToolTip tipInfo;

        #region Methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageWebServiceLicense));
            this.btnClose = new Almevan.Shared.UI.Button();
            this.txtServerId = new System.Windows.Forms.TextBox();
            this.lblServerId = new System.Windows.Forms.Label();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.lblLimitDate = new System.Windows.Forms.Label();
            this.lblLimitDateLabel = new System.Windows.Forms.Label();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.btnValidate = new Almevan.Shared.UI.Button();
            this.tlpLicenseInfo = new System.Windows.Forms.TableLayoutPanel();
            this.lblRegister = new System.Windows.Forms.Label();
            this.txtNewKey = new System.Windows.Forms.TextBox();
            this.lnkRenew = new Almevan.Shared.UI.LinkLabel();
            this.lnkSendId = new Almevan.Shared.UI.LinkLabel();
            this.picFormatTip = new System.Windows.Forms.PictureBox();
            this.flpMain = new System.Windows.Forms.FlowLayoutPanel();
            this.tlpRegister = new System.Windows.Forms.TableLayoutPanel();
            this.flpSendServerId = new System.Windows.Forms.FlowLayoutPanel();
            this.lblCopyKey = new System.Windows.Forms.Label();
            this.flpValidateKey = new System.Windows.Forms.FlowLayoutPanel();
            this.lnkPasteKey = new Almevan.Shared.UI.LinkLabel();
            this.picStep3 = new System.Windows.Forms.PictureBox();
            this.picStep2 = new System.Windows.Forms.PictureBox();
            this.picStep1 = new System.Windows.Forms.PictureBox();
            this.tlpBottomButtons = new System.Windows.Forms.TableLayoutPanel();
            this.tipInfo = new System.Windows.Forms.ToolTip(this.components);
            this.tlpLicenseInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFormatTip)).BeginInit();
            this.flpMain.SuspendLayout();
            this.tlpRegister.SuspendLayout();
            this.flpSendServerId.SuspendLayout();
            this.flpValidateKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStep3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStep2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStep1)).BeginInit();
            this.tlpBottomButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "btnOk";
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(525, 8);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtServerId
            // 
            this.txtServerId.AccessibleName = "txtServerId";
            this.txtServerId.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtServerId.BackColor = System.Drawing.Color.White;
            this.txtServerId.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtServerId.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.txtServerId.Location = new System.Drawing.Point(95, 73);
            this.txtServerId.Name = "txtServerId";
            this.txtServerId.ReadOnly = true;
            this.txtServerId.Size = new System.Drawing.Size(502, 13);
            this.txtServerId.TabIndex = 5;
            // 
            // lblServerId
            // 
            this.lblServerId.AccessibleName = "lblServerId";
            this.lblServerId.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblServerId.AutoSize = true;
            this.lblServerId.BackColor = System.Drawing.Color.Transparent;
            this.lblServerId.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServerId.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.lblServerId.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblServerId.Location = new System.Drawing.Point(34, 73);
            this.lblServerId.Margin = new System.Windows.Forms.Padding(3);
            this.lblServerId.Name = "lblServerId";
            this.lblServerId.Size = new System.Drawing.Size(55, 14);
            this.lblServerId.TabIndex = 4;
            this.lblServerId.Text = "Server ID:";
            this.lblServerId.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.AccessibleName = "txtLicenseKey";
            this.txtLicenseKey.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtLicenseKey.BackColor = System.Drawing.Color.White;
            this.txtLicenseKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLicenseKey.Location = new System.Drawing.Point(95, 3);
            this.txtLicenseKey.Multiline = true;
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.ReadOnly = true;
            this.txtLicenseKey.Size = new System.Drawing.Size(510, 45);
            this.txtLicenseKey.TabIndex = 1;
            // 
            // lblLimitDate
            // 
            this.lblLimitDate.AccessibleName = "lblLimitDate";
            this.lblLimitDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLimitDate.AutoSize = true;
            this.lblLimitDate.BackColor = System.Drawing.Color.Transparent;
            this.lblLimitDate.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.lblLimitDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLimitDate.Location = new System.Drawing.Point(95, 54);
            this.lblLimitDate.Margin = new System.Windows.Forms.Padding(3);
            this.lblLimitDate.Name = "lblLimitDate";
            this.lblLimitDate.Size = new System.Drawing.Size(61, 13);
            this.lblLimitDate.TabIndex = 3;
            this.lblLimitDate.Text = "2020-12-31";
            // 
            // lblLimitDateLabel
            // 
            this.lblLimitDateLabel.AccessibleName = "lblLimitDateLabel";
            this.lblLimitDateLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLimitDateLabel.AutoSize = true;
            this.lblLimitDateLabel.BackColor = System.Drawing.Color.Transparent;
            this.lblLimitDateLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLimitDateLabel.Location = new System.Drawing.Point(13, 54);
            this.lblLimitDateLabel.Margin = new System.Windows.Forms.Padding(3);
            this.lblLimitDateLabel.Name = "lblLimitDateLabel";
            this.lblLimitDateLabel.Size = new System.Drawing.Size(76, 13);
            this.lblLimitDateLabel.TabIndex = 2;
            this.lblLimitDateLabel.Text = "Renewal date:";
            this.lblLimitDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.AccessibleName = "lblLicenseKey";
            this.lblLicenseKey.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblLicenseKey.AutoSize = true;
            this.lblLicenseKey.BackColor = System.Drawing.Color.Transparent;
            this.lblLicenseKey.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLicenseKey.Location = new System.Drawing.Point(3, 3);
            this.lblLicenseKey.Margin = new System.Windows.Forms.Padding(3);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(86, 13);
            this.lblLicenseKey.TabIndex = 0;
            this.lblLicenseKey.Text = "Registration key:";
            this.lblLicenseKey.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnValidate
            // 
            this.btnValidate.AccessibleName = "btnValidate";
            this.btnValidate.BackColor = System.Drawing.Color.White;
            this.btnValidate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnValidate.ButtonStyle = Almevan.Shared.UI.ButtonStyle.DialogBox;
            this.btnValidate.Enabled = false;
            this.btnValidate.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnValidate.FlatAppearance.BorderSize = 0;
            this.btnValidate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnValidate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnValidate.ForeColor = System.Drawing.Color.White;
            this.btnValidate.Location = new System.Drawing.Point(508, 8);
            this.btnValidate.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(75, 23);
            this.btnValidate.TabIndex = 58;
            this.btnValidate.Text = "Validate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // tlpLicenseInfo
            // 
            this.tlpLicenseInfo.AutoSize = true;
            this.tlpLicenseInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpLicenseInfo.ColumnCount = 2;
            this.tlpLicenseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpLicenseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpLicenseInfo.Controls.Add(this.lblLicenseKey, 0, 0);
            this.tlpLicenseInfo.Controls.Add(this.lblLimitDateLabel, 0, 1);
            this.tlpLicenseInfo.Controls.Add(this.lblServerId, 0, 2);
            this.tlpLicenseInfo.Controls.Add(this.txtLicenseKey, 1, 0);
            this.tlpLicenseInfo.Controls.Add(this.lblLimitDate, 1, 1);
            this.tlpLicenseInfo.Controls.Add(this.txtServerId, 1, 2);
            this.tlpLicenseInfo.Location = new System.Drawing.Point(6, 11);
            this.tlpLicenseInfo.Name = "tlpLicenseInfo";
            this.tlpLicenseInfo.RowCount = 3;
            this.tlpLicenseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLicenseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLicenseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLicenseInfo.Size = new System.Drawing.Size(608, 90);
            this.tlpLicenseInfo.TabIndex = 1;
            // 
            // lblRegister
            // 
            this.lblRegister.AutoSize = true;
            this.lblRegister.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRegister.Location = new System.Drawing.Point(6, 104);
            this.lblRegister.Name = "lblRegister";
            this.lblRegister.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.lblRegister.Size = new System.Drawing.Size(99, 24);
            this.lblRegister.TabIndex = 2;
            this.lblRegister.Text = "Registration Steps";
            this.lblRegister.Visible = false;
            // 
            // txtNewKey
            // 
            this.txtNewKey.AccessibleName = "txtLicenseKey";
            this.txtNewKey.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtNewKey.BackColor = System.Drawing.Color.White;
            this.txtNewKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNewKey.Location = new System.Drawing.Point(0, 3);
            this.txtNewKey.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.txtNewKey.Multiline = true;
            this.txtNewKey.Name = "txtNewKey";
            this.txtNewKey.Size = new System.Drawing.Size(502, 45);
            this.txtNewKey.TabIndex = 68;
            // 
            // lnkRenew
            // 
            this.lnkRenew.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.lnkRenew.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lnkRenew.AutoSize = true;
            this.lnkRenew.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.lnkRenew.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkRenew.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.lnkRenew.Location = new System.Drawing.Point(3, 10);
            this.lnkRenew.Name = "lnkRenew";
            this.lnkRenew.Padding = new System.Windows.Forms.Padding(3);
            this.lnkRenew.Size = new System.Drawing.Size(87, 19);
            this.lnkRenew.TabIndex = 1;
            this.lnkRenew.TabStop = true;
            this.lnkRenew.Text = "Renew License";
            this.lnkRenew.Visible = false;
            this.lnkRenew.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.lnkRenew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRenew_LinkClicked);
            // 
            // lnkSendId
            // 
            this.lnkSendId.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.lnkSendId.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lnkSendId.AutoSize = true;
            this.lnkSendId.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.lnkSendId.LinkArea = new System.Windows.Forms.LinkArea(9, 4);
            this.lnkSendId.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkSendId.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.lnkSendId.Location = new System.Drawing.Point(0, 3);
            this.lnkSendId.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lnkSendId.Name = "lnkSendId";
            this.lnkSendId.Size = new System.Drawing.Size(145, 17);
            this.lnkSendId.TabIndex = 70;
            this.lnkSendId.TabStop = true;
            this.lnkSendId.Text = "Click to send your Server ID";
            this.lnkSendId.UseCompatibleTextRendering = true;
            this.lnkSendId.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.lnkSendId.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSendId_LinkClicked);
            // 
            // picFormatTip
            // 
            this.picFormatTip.AccessibleName = "picFormatTip";
            this.picFormatTip.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picFormatTip.ErrorImage = null;
            this.picFormatTip.Image = global::Almevan.Shared.HL7.UI.Properties.Resources.Info_ToolTip;
            this.picFormatTip.InitialImage = null;
            this.picFormatTip.Location = new System.Drawing.Point(151, 2);
            this.picFormatTip.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.picFormatTip.Name = "picFormatTip";
            this.picFormatTip.Size = new System.Drawing.Size(16, 16);
            this.picFormatTip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picFormatTip.TabIndex = 71;
            this.picFormatTip.TabStop = false;
            // 
            // flpMain
            // 
            this.flpMain.AutoSize = true;
            this.flpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpMain.Controls.Add(this.tlpLicenseInfo);
            this.flpMain.Controls.Add(this.lblRegister);
            this.flpMain.Controls.Add(this.tlpRegister);
            this.flpMain.Controls.Add(this.tlpBottomButtons);
            this.flpMain.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpMain.Location = new System.Drawing.Point(0, 0);
            this.flpMain.Name = "flpMain";
            this.flpMain.Padding = new System.Windows.Forms.Padding(3, 8, 3, 0);
            this.flpMain.Size = new System.Drawing.Size(620, 291);
            this.flpMain.TabIndex = 0;
            this.flpMain.WrapContents = false;
            // 
            // tlpRegister
            // 
            this.tlpRegister.AutoSize = true;
            this.tlpRegister.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpRegister.ColumnCount = 2;
            this.tlpRegister.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpRegister.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpRegister.Controls.Add(this.flpSendServerId, 1, 0);
            this.tlpRegister.Controls.Add(this.lblCopyKey, 1, 1);
            this.tlpRegister.Controls.Add(this.flpValidateKey, 1, 3);
            this.tlpRegister.Controls.Add(this.lnkPasteKey, 1, 2);
            this.tlpRegister.Controls.Add(this.picStep3, 0, 2);
            this.tlpRegister.Controls.Add(this.picStep2, 0, 1);
            this.tlpRegister.Controls.Add(this.picStep1, 0, 0);
            this.tlpRegister.Location = new System.Drawing.Point(3, 128);
            this.tlpRegister.Margin = new System.Windows.Forms.Padding(0);
            this.tlpRegister.Name = "tlpRegister";
            this.tlpRegister.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.tlpRegister.RowCount = 4;
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpRegister.Size = new System.Drawing.Size(614, 118);
            this.tlpRegister.TabIndex = 3;
            // 
            // flpSendServerId
            // 
            this.flpSendServerId.AutoSize = true;
            this.flpSendServerId.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpSendServerId.Controls.Add(this.lnkSendId);
            this.flpSendServerId.Controls.Add(this.picFormatTip);
            this.flpSendServerId.Location = new System.Drawing.Point(22, 0);
            this.flpSendServerId.Margin = new System.Windows.Forms.Padding(0);
            this.flpSendServerId.Name = "flpSendServerId";
            this.flpSendServerId.Size = new System.Drawing.Size(170, 23);
            this.flpSendServerId.TabIndex = 73;
            this.flpSendServerId.WrapContents = false;
            // 
            // lblCopyKey
            // 
            this.lblCopyKey.AutoSize = true;
            this.lblCopyKey.Location = new System.Drawing.Point(22, 26);
            this.lblCopyKey.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblCopyKey.Name = "lblCopyKey";
            this.lblCopyKey.Size = new System.Drawing.Size(487, 13);
            this.lblCopyKey.TabIndex = 76;
            this.lblCopyKey.Text = "Within a few days, you will receive an e-mail containing your license key. Copy t" +
    "he key from the e-mail.";
            // 
            // flpValidateKey
            // 
            this.flpValidateKey.AutoSize = true;
            this.flpValidateKey.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpValidateKey.Controls.Add(this.txtNewKey);
            this.flpValidateKey.Controls.Add(this.btnValidate);
            this.flpValidateKey.Location = new System.Drawing.Point(25, 67);
            this.flpValidateKey.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.flpValidateKey.Name = "flpValidateKey";
            this.flpValidateKey.Size = new System.Drawing.Size(586, 51);
            this.flpValidateKey.TabIndex = 74;
            this.flpValidateKey.WrapContents = false;
            // 
            // lnkPasteKey
            // 
            this.lnkPasteKey.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.lnkPasteKey.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lnkPasteKey.AutoSize = true;
            this.lnkPasteKey.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.lnkPasteKey.LinkArea = new System.Windows.Forms.LinkArea(0, 5);
            this.lnkPasteKey.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkPasteKey.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.lnkPasteKey.Location = new System.Drawing.Point(22, 49);
            this.lnkPasteKey.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.lnkPasteKey.Name = "lnkPasteKey";
            this.lnkPasteKey.Size = new System.Drawing.Size(176, 17);
            this.lnkPasteKey.TabIndex = 77;
            this.lnkPasteKey.TabStop = true;
            this.lnkPasteKey.Text = "Paste it here and click on validate:";
            this.lnkPasteKey.UseCompatibleTextRendering = true;
            this.lnkPasteKey.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.lnkPasteKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPasteKey_LinkClicked);
            // 
            // picStep3
            // 
            this.picStep3.AccessibleName = "picFormatTip";
            this.picStep3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picStep3.ErrorImage = null;
            this.picStep3.Image = global::Almevan.Shared.HL7.UI.Properties.Resources.StepArrow;
            this.picStep3.InitialImage = null;
            this.picStep3.Location = new System.Drawing.Point(6, 48);
            this.picStep3.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.picStep3.Name = "picStep3";
            this.picStep3.Size = new System.Drawing.Size(16, 16);
            this.picStep3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picStep3.TabIndex = 78;
            this.picStep3.TabStop = false;
            // 
            // picStep2
            // 
            this.picStep2.AccessibleName = "picFormatTip";
            this.picStep2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picStep2.ErrorImage = null;
            this.picStep2.Image = global::Almevan.Shared.HL7.UI.Properties.Resources.StepArrow;
            this.picStep2.InitialImage = null;
            this.picStep2.Location = new System.Drawing.Point(6, 26);
            this.picStep2.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.picStep2.Name = "picStep2";
            this.picStep2.Size = new System.Drawing.Size(16, 16);
            this.picStep2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picStep2.TabIndex = 78;
            this.picStep2.TabStop = false;
            // 
            // picStep1
            // 
            this.picStep1.AccessibleName = "picFormatTip";
            this.picStep1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picStep1.ErrorImage = null;
            this.picStep1.Image = global::Almevan.Shared.HL7.UI.Properties.Resources.StepArrow;
            this.picStep1.InitialImage = null;
            this.picStep1.Location = new System.Drawing.Point(6, 3);
            this.picStep1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.picStep1.Name = "picStep1";
            this.picStep1.Size = new System.Drawing.Size(16, 16);
            this.picStep1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picStep1.TabIndex = 78;
            this.picStep1.TabStop = false;
            // 
            // tlpBottomButtons
            // 
            this.tlpBottomButtons.AutoSize = true;
            this.tlpBottomButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpBottomButtons.ColumnCount = 3;
            this.tlpBottomButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottomButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomButtons.Controls.Add(this.lnkRenew, 0, 0);
            this.tlpBottomButtons.Controls.Add(this.btnClose, 2, 0);
            this.tlpBottomButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBottomButtons.Location = new System.Drawing.Point(6, 249);
            this.tlpBottomButtons.Name = "tlpBottomButtons";
            this.tlpBottomButtons.RowCount = 1;
            this.tlpBottomButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBottomButtons.Size = new System.Drawing.Size(608, 39);
            this.tlpBottomButtons.TabIndex = 0;
            // 
            // tipInfo
            // 
            this.tipInfo.AutomaticDelay = 250;
            this.tipInfo.AutoPopDelay = 10000;
            this.tipInfo.InitialDelay = 250;
            this.tipInfo.ReshowDelay = 50;
            // 
            // ManageWebServiceLicense
            // 
            this.AcceptButton = this.btnClose;
            this.AccessibleName = "ManageServerLicense";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(633, 310);
            this.Controls.Add(this.flpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ManageWebServiceLicense";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manage Web Service License";
            this.tlpLicenseInfo.ResumeLayout(false);
            this.tlpLicenseInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFormatTip)).EndInit();
            this.flpMain.ResumeLayout(false);
            this.flpMain.PerformLayout();
            this.tlpRegister.ResumeLayout(false);
            this.tlpRegister.PerformLayout();
            this.flpSendServerId.ResumeLayout(false);
            this.flpSendServerId.PerformLayout();
            this.flpValidateKey.ResumeLayout(false);
            this.flpValidateKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStep3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStep2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStep1)).EndInit();
            this.tlpBottomButtons.ResumeLayout(false);
            this.tlpBottomButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
