using Almevan.Shared.UI;

namespace Almevan.PinpointXml.Shared
{
    partial class Option
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TabControl tabControl;
        private TabPage tabPageReferenceProfile;
        private TabPage tabPageSettings;
        private System.Windows.Forms.Panel panel1;
        private Button btnOK;
        private Button btnCancel;
        private System.Windows.Forms.FlowLayoutPanel flpSettings;
        private System.Windows.Forms.CheckBox ckCaseSensitive;
        private System.Windows.Forms.CheckBox ckAutoApplyChange;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new Almevan.Shared.UI.TabControl();
            this.tabPageReferenceProfile = new Almevan.Shared.UI.TabPage();
            this.tabPageSettings = new Almevan.Shared.UI.TabPage();
            this.flpSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.ckCaseSensitive = new System.Windows.Forms.CheckBox();
            this.ckAutoApplyChange = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOK = new Almevan.Shared.UI.Button();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.tabControl.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.flpSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.AccessibleName = "tabControl";
            this.tabControl.Controls.Add(this.tabPageReferenceProfile);
            this.tabControl.Controls.Add(this.tabPageSettings);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(8, 8);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedTab = this.tabPageReferenceProfile;
            this.tabControl.Size = new System.Drawing.Size(578, 325);
            this.tabControl.TabIndex = 0;
            this.tabControl.Text = "tabControl1";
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
            this.tabPageReferenceProfile.Size = new System.Drawing.Size(570, 291);
            this.tabPageReferenceProfile.TabIndex = 0;
            this.tabPageReferenceProfile.Text = "Reference Profile";
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.AccessibleName = "tabPageSettings";
            this.tabPageSettings.BackColor = System.Drawing.Color.White;
            this.tabPageSettings.Controls.Add(this.flpSettings);
            this.tabPageSettings.Displayed = true;
            this.tabPageSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageSettings.ImageIndex = -1;
            this.tabPageSettings.IsHighlighted = false;
            this.tabPageSettings.Location = new System.Drawing.Point(4, 30);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new System.Drawing.Size(560, 281);
            this.tabPageSettings.TabIndex = 1;
            this.tabPageSettings.Text = "Settings";
            // 
            // flpSettings
            // 
            this.flpSettings.AccessibleName = "flpSettings";
            this.flpSettings.Controls.Add(this.ckCaseSensitive);
            this.flpSettings.Controls.Add(this.ckAutoApplyChange);
            this.flpSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpSettings.Location = new System.Drawing.Point(0, 0);
            this.flpSettings.Name = "flpSettings";
            this.flpSettings.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.flpSettings.Size = new System.Drawing.Size(560, 281);
            this.flpSettings.TabIndex = 0;
            // 
            // ckCaseSensitive
            // 
            this.ckCaseSensitive.AccessibleName = "ckCaseSensitive";
            this.ckCaseSensitive.AutoSize = true;
            this.ckCaseSensitive.Location = new System.Drawing.Point(7, 7);
            this.ckCaseSensitive.Name = "ckCaseSensitive";
            this.ckCaseSensitive.Size = new System.Drawing.Size(169, 17);
            this.ckCaseSensitive.TabIndex = 0;
            this.ckCaseSensitive.Text = "Make data filter case-sensitive";
            this.ckCaseSensitive.UseVisualStyleBackColor = true;
            // 
            // ckAutoApplyChange
            // 
            this.ckAutoApplyChange.AccessibleName = "ckAutoApplyChange";
            this.ckAutoApplyChange.AutoSize = true;
            this.ckAutoApplyChange.Location = new System.Drawing.Point(7, 30);
            this.ckAutoApplyChange.Name = "ckAutoApplyChange";
            this.ckAutoApplyChange.Size = new System.Drawing.Size(160, 17);
            this.ckAutoApplyChange.TabIndex = 1;
            this.ckAutoApplyChange.Text = "Automatically apply changes";
            this.ckAutoApplyChange.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(8, 333);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(578, 31);
            this.panel1.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleName = "btnOK";
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Member;
            this.btnOK.Location = new System.Drawing.Point(511, 341);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(425, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Option
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(594, 372);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Option";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "Option";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
            this.tabControl.ResumeLayout(false);
            this.tabPageSettings.ResumeLayout(false);
            this.flpSettings.ResumeLayout(false);
            this.flpSettings.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        
    }
}
