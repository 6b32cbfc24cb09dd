namespace Almevan.Shared.UI
{
    partial class MessageBox
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.CheckBox chkDontAskMeAgain;
        private System.Windows.Forms.Label lblContactAlmevan;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblMessage;
        private Button btn1;
        private Button btn2;
        private Button btn3;
        private System.Windows.Forms.Panel panelContact;
        private LinkLabel linkEMail;
        private System.Windows.Forms.Panel panelMessage;
        private System.Windows.Forms.FlowLayoutPanel flpActions;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBox));
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.chkDontAskMeAgain = new System.Windows.Forms.CheckBox();
            this.lblContactAlmevan = new System.Windows.Forms.Label();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.panelMessage = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.panelContact = new System.Windows.Forms.Panel();
            this.linkEMail = new LinkLabel();
            this.flpActions = new System.Windows.Forms.FlowLayoutPanel();
            this.btn3 = new Button();
            this.btn2 = new Button();
            this.btn1 = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.panelMessage.SuspendLayout();
            this.panelContact.SuspendLayout();
            this.flpActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            resources.ApplyResources(this.picIcon, "picIcon");
            this.picIcon.Name = "picIcon";
            this.picIcon.TabStop = false;
            // 
            // chkDontAskMeAgain
            // 
            resources.ApplyResources(this.chkDontAskMeAgain, "chkDontAskMeAgain");
            this.tlpMain.SetColumnSpan(this.chkDontAskMeAgain, 2);
            this.chkDontAskMeAgain.Name = "chkDontAskMeAgain";
            this.chkDontAskMeAgain.CheckedChanged += new System.EventHandler(this.chkDontAskMeAgain_CheckedChanged);
            // 
            // lblContactAlmevan
            // 
            resources.ApplyResources(this.lblContactAlmevan, "lblContactAlmevan");
            this.lblContactAlmevan.Name = "lblContactAlmevan";
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.picIcon, 0, 0);
            this.tlpMain.Controls.Add(this.panelMessage, 1, 0);
            this.tlpMain.Controls.Add(this.panelContact, 1, 1);
            this.tlpMain.Controls.Add(this.chkDontAskMeAgain, 0, 2);
            this.tlpMain.Controls.Add(this.flpActions, 2, 2);
            this.tlpMain.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpMain.Name = "tlpMain";
            // 
            // panelMessage
            // 
            resources.ApplyResources(this.panelMessage, "panelMessage");
            this.tlpMain.SetColumnSpan(this.panelMessage, 2);
            this.panelMessage.Controls.Add(this.lblMessage);
            this.panelMessage.Name = "panelMessage";
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // panelContact
            // 
            resources.ApplyResources(this.panelContact, "panelContact");
            this.tlpMain.SetColumnSpan(this.panelContact, 2);
            this.panelContact.Controls.Add(this.linkEMail);
            this.panelContact.Controls.Add(this.lblContactAlmevan);
            this.panelContact.Name = "panelContact";
            // 
            // linkEMail
            // 
            this.linkEMail.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 179, 0);
            resources.ApplyResources(this.linkEMail, "linkEMail");
            this.linkEMail.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.linkEMail.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkEMail.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.linkEMail.Name = "linkEMail";
            this.linkEMail.TabStop = true;
            this.linkEMail.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.linkEMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEMail_LinkClicked);
            // 
            // flpActions
            // 
            resources.ApplyResources(this.flpActions, "flpActions");
            this.flpActions.Controls.Add(this.btn3);
            this.flpActions.Controls.Add(this.btn2);
            this.flpActions.Controls.Add(this.btn1);
            this.flpActions.Name = "flpActions";
            // 
            // btn3
            // 
            resources.ApplyResources(this.btn3, "btn3");
            this.btn3.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
            this.btn3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn3.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btn3.FlatAppearance.BorderSize = 0;
            this.btn3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
            this.btn3.ForeColor = System.Drawing.Color.White;
            this.btn3.Name = "btn3";
            this.btn3.UseVisualStyleBackColor = true;
            this.btn3.Click += new System.EventHandler(this.btn3_Click);
            // 
            // btn2
            // 
            resources.ApplyResources(this.btn2, "btn2");
            this.btn2.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
            this.btn2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn2.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btn2.FlatAppearance.BorderSize = 0;
            this.btn2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
            this.btn2.ForeColor = System.Drawing.Color.White;
            this.btn2.Name = "btn2";
            this.btn2.UseVisualStyleBackColor = true;
            this.btn2.Click += new System.EventHandler(this.btn2_Click);
            // 
            // btn1
            // 
            resources.ApplyResources(this.btn1, "btn1");
            this.btn1.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
            this.btn1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn1.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btn1.FlatAppearance.BorderSize = 0;
            this.btn1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
            this.btn1.ForeColor = System.Drawing.Color.White;
            this.btn1.Name = "btn1";
            this.btn1.UseVisualStyleBackColor = true;
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            // 
            // MessageBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.panelMessage.ResumeLayout(false);
            this.panelMessage.PerformLayout();
            this.panelContact.ResumeLayout(false);
            this.panelContact.PerformLayout();
            this.flpActions.ResumeLayout(false);
            this.flpActions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
