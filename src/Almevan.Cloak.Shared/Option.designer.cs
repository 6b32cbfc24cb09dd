namespace Almevan.Cloak.Shared
{
    partial class Option
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Almevan.Shared.UI.Button btnOk;
        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.TabControl tabControlOption;
        private Almevan.Shared.UI.TabPage tabPageSettings;
        private Almevan.Shared.UI.TabPage tabPageReferenceProfile;
        private Almevan.Shared.UI.TabPage tabPageDelimiters;
        private System.Windows.Forms.CheckBox chkCheckForUpdate;
        private Almevan.Shared.UI.TabPage tabPagePreferences;
        private System.Windows.Forms.FlowLayoutPanel flpPreferences;
        private System.Windows.Forms.CheckBox chkShowTips;
        private System.Windows.Forms.Panel panShowTips;
        private Almevan.Shared.UI.LinkLabel btnResetHiddentips;
        private System.Windows.Forms.CheckBox chkShowDidYouKnow;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Option));
            this.btnOk = new Almevan.Shared.UI.Button();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.tabControlOption = new Almevan.Shared.UI.TabControl();
            this.tabPageReferenceProfile = new Almevan.Shared.UI.TabPage();
            this.tabPageDelimiters = new Almevan.Shared.UI.TabPage();
            this.tabPageSettings = new Almevan.Shared.UI.TabPage();
            this.tabPagePreferences = new Almevan.Shared.UI.TabPage();
            this.flpPreferences = new System.Windows.Forms.FlowLayoutPanel();
            this.chkCheckForUpdate = new System.Windows.Forms.CheckBox();
            this.panShowTips = new System.Windows.Forms.Panel();
            this.chkShowTips = new System.Windows.Forms.CheckBox();
            this.btnResetHiddentips = new Almevan.Shared.UI.LinkLabel();
            this.chkShowDidYouKnow = new System.Windows.Forms.CheckBox();
            this.tabControlOption.SuspendLayout();
            this.tabPagePreferences.SuspendLayout();
            this.flpPreferences.SuspendLayout();
            this.panShowTips.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AccessibleName = "btnOk";
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Standard;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(511, 403);
            this.btnOk.Margin = new System.Windows.Forms.Padding(0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 24);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(434, 403);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabControlOption
            // 
            this.tabControlOption.AccessibleName = "tabControlOption";
            this.tabControlOption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlOption.Controls.Add(this.tabPageReferenceProfile);
            this.tabControlOption.Controls.Add(this.tabPageDelimiters);
            this.tabControlOption.Controls.Add(this.tabPageSettings);
            this.tabControlOption.Controls.Add(this.tabPagePreferences);
            this.tabControlOption.Location = new System.Drawing.Point(6, 2);
            this.tabControlOption.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlOption.Name = "tabControlOption";
            this.tabControlOption.Padding = new System.Windows.Forms.Padding(3);
            this.tabControlOption.SelectedIndex = 0;
            this.tabControlOption.SelectedTab = this.tabPageReferenceProfile;
            this.tabControlOption.Size = new System.Drawing.Size(583, 389);
            this.tabControlOption.TabIndex = 9;
            this.tabControlOption.Text = "tabControl1";
            // 
            // tabPageReferenceProfile
            // 
            this.tabPageReferenceProfile.AccessibleName = "tabPageReferenceProfile";
            this.tabPageReferenceProfile.BackColor = System.Drawing.Color.White;
            this.tabPageReferenceProfile.Displayed = true;
            this.tabPageReferenceProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageReferenceProfile.ImageIndex = -1;
            this.tabPageReferenceProfile.IsHighlighted = false;
            this.tabPageReferenceProfile.Location = new System.Drawing.Point(4, 30);
            this.tabPageReferenceProfile.Name = "tabPageReferenceProfile";
            this.tabPageReferenceProfile.Size = new System.Drawing.Size(575, 354);
            this.tabPageReferenceProfile.TabIndex = 0;
            this.tabPageReferenceProfile.Text = "Reference Profile";
            // 
            // tabPageDelimiters
            // 
            this.tabPageDelimiters.AccessibleName = "tabPageDelimiters";
            this.tabPageDelimiters.BackColor = System.Drawing.Color.White;
            this.tabPageDelimiters.Displayed = true;
            this.tabPageDelimiters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDelimiters.ImageIndex = -1;
            this.tabPageDelimiters.IsHighlighted = false;
            this.tabPageDelimiters.Location = new System.Drawing.Point(4, 30);
            this.tabPageDelimiters.Name = "tabPageDelimiters";
            this.tabPageDelimiters.Size = new System.Drawing.Size(575, 380);
            this.tabPageDelimiters.TabIndex = 3;
            this.tabPageDelimiters.Text = "HL7 Parser Configuration";
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.AccessibleName = "tabPageSettings";
            this.tabPageSettings.BackColor = System.Drawing.Color.White;
            this.tabPageSettings.Displayed = true;
            this.tabPageSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageSettings.ImageIndex = -1;
            this.tabPageSettings.IsHighlighted = false;
            this.tabPageSettings.Location = new System.Drawing.Point(4, 30);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new System.Drawing.Size(575, 291);
            this.tabPageSettings.TabIndex = 2;
            this.tabPageSettings.Text = "Settings";
            // 
            // tabPagePreferences
            // 
            this.tabPagePreferences.AccessibleName = "tabPagePreferences";
            this.tabPagePreferences.BackColor = System.Drawing.Color.White;
            this.tabPagePreferences.Controls.Add(this.flpPreferences);
            this.tabPagePreferences.Displayed = true;
            this.tabPagePreferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPagePreferences.ImageIndex = -1;
            this.tabPagePreferences.IsHighlighted = false;
            this.tabPagePreferences.Location = new System.Drawing.Point(4, 30);
            this.tabPagePreferences.Name = "tabPagePreferences";
            this.tabPagePreferences.Size = new System.Drawing.Size(563, 294);
            this.tabPagePreferences.TabIndex = 4;
            this.tabPagePreferences.Text = "Preferences";
            // 
            // flpPreferences
            // 
            this.flpPreferences.AccessibleName = "flpPreferences";
            this.flpPreferences.Controls.Add(this.chkCheckForUpdate);
            this.flpPreferences.Controls.Add(this.panShowTips);
            this.flpPreferences.Controls.Add(this.chkShowDidYouKnow);
            this.flpPreferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpPreferences.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpPreferences.Location = new System.Drawing.Point(0, 0);
            this.flpPreferences.Name = "flpPreferences";
            this.flpPreferences.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.flpPreferences.Size = new System.Drawing.Size(563, 294);
            this.flpPreferences.TabIndex = 25;
            // 
            // chkCheckForUpdate
            // 
            this.chkCheckForUpdate.AccessibleName = "chkCheckForUpdate";
            this.chkCheckForUpdate.AutoSize = true;
            this.chkCheckForUpdate.Location = new System.Drawing.Point(7, 7);
            this.chkCheckForUpdate.Name = "chkCheckForUpdate";
            this.chkCheckForUpdate.Size = new System.Drawing.Size(175, 17);
            this.chkCheckForUpdate.TabIndex = 1;
            this.chkCheckForUpdate.Text = "Check for updates upon startup";
            this.chkCheckForUpdate.UseVisualStyleBackColor = true;
            // 
            // panShowTips
            // 
            this.panShowTips.AccessibleName = "panShowTips";
            this.panShowTips.AutoSize = true;
            this.panShowTips.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panShowTips.Controls.Add(this.chkShowTips);
            this.panShowTips.Controls.Add(this.btnResetHiddentips);
            this.panShowTips.Location = new System.Drawing.Point(7, 30);
            this.panShowTips.Name = "panShowTips";
            this.panShowTips.Size = new System.Drawing.Size(169, 18);
            this.panShowTips.TabIndex = 26;
            // 
            // chkShowTips
            // 
            this.chkShowTips.AccessibleName = "chkShowTips";
            this.chkShowTips.AutoSize = true;
            this.chkShowTips.Location = new System.Drawing.Point(0, 0);
            this.chkShowTips.Margin = new System.Windows.Forms.Padding(0);
            this.chkShowTips.Name = "chkShowTips";
            this.chkShowTips.Size = new System.Drawing.Size(72, 17);
            this.chkShowTips.TabIndex = 2;
            this.chkShowTips.Text = "Show tips";
            this.chkShowTips.UseVisualStyleBackColor = true;
            // 
            // btnResetHiddentips
            // 
            this.btnResetHiddentips.AccessibleName = "btnResetHiddentips";
            this.btnResetHiddentips.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnResetHiddentips.AutoSize = true;
            this.btnResetHiddentips.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnResetHiddentips.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnResetHiddentips.LinkArea = new System.Windows.Forms.LinkArea(1, 5);
            this.btnResetHiddentips.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnResetHiddentips.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnResetHiddentips.Location = new System.Drawing.Point(70, 1);
            this.btnResetHiddentips.Margin = new System.Windows.Forms.Padding(0);
            this.btnResetHiddentips.Name = "btnResetHiddentips";
            this.btnResetHiddentips.Size = new System.Drawing.Size(99, 17);
            this.btnResetHiddentips.TabIndex = 22;
            this.btnResetHiddentips.TabStop = true;
            this.btnResetHiddentips.Text = "(Reset hidden tips)";
            this.btnResetHiddentips.UseCompatibleTextRendering = true;
            this.btnResetHiddentips.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnResetHiddentips.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnResetHiddentips_LinkClicked);
            // 
            // chkShowDidYouKnow
            // 
            this.chkShowDidYouKnow.AccessibleName = "chkShowDidYouKnow";
            this.chkShowDidYouKnow.AutoSize = true;
            this.chkShowDidYouKnow.Location = new System.Drawing.Point(7, 54);
            this.chkShowDidYouKnow.Name = "chkShowDidYouKnow";
            this.chkShowDidYouKnow.Size = new System.Drawing.Size(124, 17);
            this.chkShowDidYouKnow.TabIndex = 24;
            this.chkShowDidYouKnow.Text = "Show Did You Know";
            // 
            // Option
            // 
            this.AccessibleName = "Option";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(594, 436);
            this.Controls.Add(this.tabControlOption);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Option";
            this.Text = "Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
            this.tabControlOption.ResumeLayout(false);
            this.tabPagePreferences.ResumeLayout(false);
            this.flpPreferences.ResumeLayout(false);
            this.flpPreferences.PerformLayout();
            this.panShowTips.ResumeLayout(false);
            this.panShowTips.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
