namespace Almevan.Cloak.Common
{
    partial class ConfigureWebService
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureWebService));
            this.lblUrl = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.btnExport = new Almevan.Shared.UI.LinkLabel();
            this.btnResetToDefault = new Almevan.Shared.UI.LinkLabel();
            this.btnClearCache = new Almevan.Shared.UI.LinkLabel();
            this.btnGetStatistics = new Almevan.Shared.UI.LinkLabel();
            this.btnManageLicense = new Almevan.Shared.UI.LinkLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUrl
            // 
            this.lblUrl.AccessibleName = "lblUrl";
            this.lblUrl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblUrl.AutoSize = true;
            this.lblUrl.Location = new System.Drawing.Point(3, 6);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(71, 13);
            this.lblUrl.TabIndex = 15;
            this.lblUrl.Text = "Service URL:";
            // 
            // txtUrl
            // 
            this.txtUrl.AccessibleName = "txtUrl";
            this.txtUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUrl.Location = new System.Drawing.Point(80, 3);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(388, 20);
            this.txtUrl.TabIndex = 17;
            // 
            // btnExport
            // 
            this.btnExport.AccessibleName = "btnExport";
            this.btnExport.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnExport.AutoSize = true;
            this.btnExport.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnExport.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnExport.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnExport.Location = new System.Drawing.Point(3, 40);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(211, 13);
            this.btnExport.TabIndex = 23;
            this.btnExport.TabStop = true;
            this.btnExport.Text = "Export current configuration to WebService";
            this.btnExport.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnExport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnExport_Click);
            // 
            // btnResetToDefault
            // 
            this.btnResetToDefault.AccessibleName = "btnResetToDefault";
            this.btnResetToDefault.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnResetToDefault.AutoSize = true;
            this.btnResetToDefault.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnResetToDefault.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnResetToDefault.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnResetToDefault.Location = new System.Drawing.Point(240, 40);
            this.btnResetToDefault.Margin = new System.Windows.Forms.Padding(3);
            this.btnResetToDefault.Name = "btnResetToDefault";
            this.btnResetToDefault.Size = new System.Drawing.Size(208, 13);
            this.btnResetToDefault.TabIndex = 24;
            this.btnResetToDefault.TabStop = true;
            this.btnResetToDefault.Text = "Reset WebService to default configuration";
            this.btnResetToDefault.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnResetToDefault.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnResetToDefault_Click);
            // 
            // btnClearCache
            // 
            this.btnClearCache.AccessibleName = "btnClearCache";
            this.btnClearCache.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnClearCache.AutoSize = true;
            this.btnClearCache.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnClearCache.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnClearCache.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnClearCache.Location = new System.Drawing.Point(240, 59);
            this.btnClearCache.Margin = new System.Windows.Forms.Padding(3);
            this.btnClearCache.Name = "btnClearCache";
            this.btnClearCache.Size = new System.Drawing.Size(205, 13);
            this.btnClearCache.TabIndex = 25;
            this.btnClearCache.TabStop = true;
            this.btnClearCache.Text = "Clear patient De-Identification mapping file";
            this.btnClearCache.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnClearCache.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnClearCache_Click);
            // 
            // btnGetStatistics
            // 
            this.btnGetStatistics.AccessibleName = "btnGetStatistics";
            this.btnGetStatistics.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnGetStatistics.AutoSize = true;
            this.btnGetStatistics.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnGetStatistics.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnGetStatistics.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnGetStatistics.Location = new System.Drawing.Point(3, 59);
            this.btnGetStatistics.Margin = new System.Windows.Forms.Padding(3);
            this.btnGetStatistics.Name = "btnGetStatistics";
            this.btnGetStatistics.Size = new System.Drawing.Size(69, 13);
            this.btnGetStatistics.TabIndex = 26;
            this.btnGetStatistics.TabStop = true;
            this.btnGetStatistics.Text = "Get Statistics";
            this.btnGetStatistics.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnGetStatistics.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnGetStatistics_LinkClicked);
            // 
            // btnManageLicense
            // 
            this.btnManageLicense.AccessibleName = "btnManageLicense";
            this.btnManageLicense.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnManageLicense.AutoSize = true;
            this.btnManageLicense.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnManageLicense.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnManageLicense.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnManageLicense.Location = new System.Drawing.Point(3, 78);
            this.btnManageLicense.Margin = new System.Windows.Forms.Padding(3);
            this.btnManageLicense.Name = "btnManageLicense";
            this.btnManageLicense.Size = new System.Drawing.Size(86, 13);
            this.btnManageLicense.TabIndex = 27;
            this.btnManageLicense.TabStop = true;
            this.btnManageLicense.Text = "Manage License";
            this.btnManageLicense.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnManageLicense.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnManageLicense_LinkClicked);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 3);
            this.flowLayoutPanel1.Controls.Add(this.lblUrl);
            this.flowLayoutPanel1.Controls.Add(this.txtUrl);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 8);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(471, 26);
            this.flowLayoutPanel1.TabIndex = 28;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnManageLicense, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnExport, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnGetStatistics, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnResetToDefault, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnClearCache, 2, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 13);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(477, 94);
            this.tableLayoutPanel1.TabIndex = 29;
            // 
            // ConfigureWebService
            // 
            this.AccessibleName = "ConfigureWebService";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(667, 173);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureWebService";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "Configure WebService";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.TextBox txtUrl;
        private Almevan.Shared.UI.LinkLabel btnExport;
        private Almevan.Shared.UI.LinkLabel btnResetToDefault;
        private Almevan.Shared.UI.LinkLabel btnClearCache;
        private Almevan.Shared.UI.LinkLabel btnGetStatistics;
        private Almevan.Shared.UI.LinkLabel btnManageLicense;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
