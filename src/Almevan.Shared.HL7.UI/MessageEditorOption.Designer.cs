using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI
{
    public partial class MessageEditorOption
    {
        private System.ComponentModel.IContainer components = null;

        private Almevan.Shared.UI.TabControl tabControl;
        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.TabPage tabPageDelimiters;
        private Almevan.Shared.UI.TabPage tabPageSettings;
        private Almevan.Shared.UI.Button btnOK;
        private System.Windows.Forms.GroupBox panSettingsDeIdentification;
        private System.Windows.Forms.GroupBox panSettingsSearchAndFilter;
        private System.Windows.Forms.Panel panSettingsSeparator2;
        private System.Windows.Forms.Panel panSettingsSeparator1;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ClearMessageEditorOptionBindings();
                    this.FormClosing -= View_FormClosing;
                    this.btnOK.Click -= btnOK_Click;
                    this.btnCancel.Click -= btnCancel_Click;
        
                    if (this._messageEditorOption != null)
                        this._messageEditorOption.PropertyChanged -= messageEditorOption_PropertyChanged;

                    if (this._presenter != null)
                        this._presenter.UnregisterView();
                }
                catch { }

                if (this.components != null)
                    this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.tabControl = new Almevan.Shared.UI.TabControl();
            this.tabPageDelimiters = new Almevan.Shared.UI.TabPage();
            this.tabPageSettings = new Almevan.Shared.UI.TabPage();
            this.panSettingsDeIdentification = new System.Windows.Forms.GroupBox();
            this.panSettingsSeparator2 = new System.Windows.Forms.Panel();
            this.panSettingsSearchAndFilter = new System.Windows.Forms.GroupBox();
            this.panSettingsSeparator1 = new System.Windows.Forms.Panel();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.btnOK = new Almevan.Shared.UI.Button();
            this.tabControl.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.AccessibleName = "tabControl";
            this.tabControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageDelimiters);
            this.tabControl.Controls.Add(this.tabPageSettings);
            this.tabControl.Location = new System.Drawing.Point(6, 2);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedTab = this.tabPageDelimiters;
            this.tabControl.Size = new System.Drawing.Size(583, 389);
            this.tabControl.TabIndex = 0;
            this.tabControl.Text = "tabControl1";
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
            this.tabPageDelimiters.Size = new System.Drawing.Size(575, 355);
            this.tabPageDelimiters.TabIndex = 0;
            this.tabPageDelimiters.Text = "HL7 Parser Configuration";
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.AccessibleName = "tabPageSettings";
            this.tabPageSettings.AutoScroll = true;
            this.tabPageSettings.BackColor = System.Drawing.Color.White;
            this.tabPageSettings.Controls.Add(this.panSettingsDeIdentification);
            this.tabPageSettings.Controls.Add(this.panSettingsSeparator2);
            this.tabPageSettings.Controls.Add(this.panSettingsSearchAndFilter);
            this.tabPageSettings.Controls.Add(this.panSettingsSeparator1);
            this.tabPageSettings.Displayed = true;
            this.tabPageSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageSettings.ImageIndex = -1;
            this.tabPageSettings.IsHighlighted = false;
            this.tabPageSettings.Location = new System.Drawing.Point(4, 30);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new System.Drawing.Size(575, 291);
            this.tabPageSettings.TabIndex = 1;
            this.tabPageSettings.Text = "Settings";
            // 
            // panSettingsDeIdentification
            // 
            this.panSettingsDeIdentification.AccessibleName = "panSettingsDeIdentification";
            this.panSettingsDeIdentification.AutoSize = true;
            this.panSettingsDeIdentification.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSettingsDeIdentification.Location = new System.Drawing.Point(0, 36);
            this.panSettingsDeIdentification.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.panSettingsDeIdentification.MinimumSize = new System.Drawing.Size(0, 20);
            this.panSettingsDeIdentification.Name = "panSettingsDeIdentification";
            this.panSettingsDeIdentification.Size = new System.Drawing.Size(575, 20);
            this.panSettingsDeIdentification.TabIndex = 1;
            this.panSettingsDeIdentification.TabStop = false;
            this.panSettingsDeIdentification.Text = "De-identification";
            // 
            // panSettingsSeparator2
            // 
            this.panSettingsSeparator2.AccessibleName = "panSettingsSeparator2";
            this.panSettingsSeparator2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSettingsSeparator2.Location = new System.Drawing.Point(0, 28);
            this.panSettingsSeparator2.Name = "panSettingsSeparator2";
            this.panSettingsSeparator2.Size = new System.Drawing.Size(575, 8);
            this.panSettingsSeparator2.TabIndex = 3;
            // 
            // panSettingsSearchAndFilter
            // 
            this.panSettingsSearchAndFilter.AccessibleName = "panSettingsSearchAndFilter";
            this.panSettingsSearchAndFilter.AutoSize = true;
            this.panSettingsSearchAndFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSettingsSearchAndFilter.Location = new System.Drawing.Point(0, 8);
            this.panSettingsSearchAndFilter.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.panSettingsSearchAndFilter.MinimumSize = new System.Drawing.Size(0, 20);
            this.panSettingsSearchAndFilter.Name = "panSettingsSearchAndFilter";
            this.panSettingsSearchAndFilter.Size = new System.Drawing.Size(575, 20);
            this.panSettingsSearchAndFilter.TabIndex = 0;
            this.panSettingsSearchAndFilter.TabStop = false;
            this.panSettingsSearchAndFilter.Text = "Search and Filter";
            // 
            // panSettingsSeparator1
            // 
            this.panSettingsSeparator1.AccessibleName = "panSettingsSeparator1";
            this.panSettingsSeparator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSettingsSeparator1.Location = new System.Drawing.Point(0, 0);
            this.panSettingsSeparator1.Name = "panSettingsSeparator1";
            this.panSettingsSeparator1.Size = new System.Drawing.Size(575, 8);
            this.panSettingsSeparator1.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(429, 403);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleName = "btnOK";
            this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOK.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Default;
            this.btnOK.Location = new System.Drawing.Point(510, 403);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // MessageEditorOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(594, 436);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageEditorOption";
            this.Text = "MessageEditorOption";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(View_FormClosing);
            this.tabControl.ResumeLayout(false);
            this.tabPageSettings.ResumeLayout(false);
            this.tabPageSettings.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
