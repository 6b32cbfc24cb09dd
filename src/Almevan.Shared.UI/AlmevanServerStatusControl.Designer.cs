using System.Windows.Forms;
namespace Almevan.Shared.UI
{
    partial class AlmevanServerStatusControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pbAlmevanServerStatus = new Almevan.Shared.UI.MouseHoverPictureBox();
            this.mnuMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuMenuUserAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuOpenLibrary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuManageLibrary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuLogout = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pbAlmevanServerStatus)).BeginInit();
            this.mnuMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbAlmevanServerStatus
            // 
            this.pbAlmevanServerStatus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbAlmevanServerStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbAlmevanServerStatus.ImageHovered = null;
            this.pbAlmevanServerStatus.Location = new System.Drawing.Point(0, 0);
            this.pbAlmevanServerStatus.Name = "pbAlmevanServerStatus";
            this.pbAlmevanServerStatus.Size = new System.Drawing.Size(44, 36);
            this.pbAlmevanServerStatus.TabIndex = 0;
            this.pbAlmevanServerStatus.TabStop = false;
            this.pbAlmevanServerStatus.Click += new System.EventHandler(this.pbAlmevanServerStatus_Click);
            // 
            // mnuMenu
            // 
            this.mnuMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuUserAccount,
            this.mnuMenuOpenLibrary,
            this.mnuMenuManageLibrary,
            this.mnuMenuLogout});
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.Size = new System.Drawing.Size(198, 92);
            // 
            // mnuMenuUserAccount
            // 
            this.mnuMenuUserAccount.Name = "mnuMenuUserAccount";
            this.mnuMenuUserAccount.Size = new System.Drawing.Size(197, 22);
            this.mnuMenuUserAccount.Text = "User Account...";
            this.mnuMenuUserAccount.Click += new System.EventHandler(this.mnuMenuUserAccount_Click);
            // 
            // mnuMenuOpenLibrary
            // 
            this.mnuMenuOpenLibrary.Name = "mnuMenuOpenLibrary";
            this.mnuMenuOpenLibrary.Size = new System.Drawing.Size(197, 22);
            this.mnuMenuOpenLibrary.Text = "Open Another Library...";
            this.mnuMenuOpenLibrary.Click += new System.EventHandler(this.mnuMenuOpenLibrary_Click);
            // 
            // mnuMenuManageLibrary
            // 
            this.mnuMenuManageLibrary.Name = "mnuMenuManageLibrary";
            this.mnuMenuManageLibrary.Size = new System.Drawing.Size(197, 22);
            this.mnuMenuManageLibrary.Text = "Manage Library...";
            this.mnuMenuManageLibrary.Click += new System.EventHandler(this.mnuMenuManageLibrary_Click);
            // 
            // mnuMenuLogout
            // 
            this.mnuMenuLogout.Name = "mnuMenuLogout";
            this.mnuMenuLogout.Size = new System.Drawing.Size(197, 22);
            this.mnuMenuLogout.Text = "Logout";
            this.mnuMenuLogout.Click += new System.EventHandler(this.mnuMenuLogout_Click);
            // 
            // AlmevanServerStatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbAlmevanServerStatus);
            this.Name = "AlmevanServerStatusControl";
            this.Size = new System.Drawing.Size(44, 36);
            ((System.ComponentModel.ISupportInitialize)(this.pbAlmevanServerStatus)).EndInit();
            this.mnuMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private MouseHoverPictureBox pbAlmevanServerStatus;
        private ContextMenuStrip mnuMenu;
        private ToolStripMenuItem mnuMenuUserAccount;
        private ToolStripMenuItem mnuMenuOpenLibrary;
        private ToolStripMenuItem mnuMenuManageLibrary;
        private ToolStripMenuItem mnuMenuLogout;
    }
}
