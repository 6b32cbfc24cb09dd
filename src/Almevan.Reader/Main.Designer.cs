namespace Almevan.Reader
{
    partial class Main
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.mnuMenu = new System.Windows.Forms.MenuStrip();
            this.mnuMenuFile = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuFileOpenLibrary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.sprMenuFile1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuActions = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuTools = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelp = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuHelpOnlineHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpSendFeedback = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpCheckForUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.panHeader = new System.Windows.Forms.Panel();
            this.panAlmevanServerStatus = new System.Windows.Forms.Panel();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.panMenuBar = new System.Windows.Forms.Panel();
            this.panMain = new System.Windows.Forms.Panel();
            this.mnuMenu.SuspendLayout();
            this.panHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.panMenuBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMenu
            // 
            resources.ApplyResources(this.mnuMenu, "mnuMenu");
            this.mnuMenu.BackColor = System.Drawing.Color.FromArgb(234, 235, 235);
            this.mnuMenu.GripMargin = new System.Windows.Forms.Padding(0);
            this.mnuMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFile,
            this.mnuMenuActions,
            this.mnuMenuTools,
            this.mnuMenuHelp});
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // mnuMenuFile
            // 
            resources.ApplyResources(this.mnuMenuFile, "mnuMenuFile");
            this.mnuMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileOpenLibrary,
            this.mnuMenuFileClose,
            this.sprMenuFile1,
            this.mnuMenuFileQuit});
            this.mnuMenuFile.Name = "mnuMenuFile";
            // 
            // mnuMenuFileOpenLibrary
            // 
            resources.ApplyResources(this.mnuMenuFileOpenLibrary, "mnuMenuFileOpenLibrary");
            this.mnuMenuFileOpenLibrary.Name = "mnuMenuFileOpenLibrary";
            this.mnuMenuFileOpenLibrary.Click += new System.EventHandler(this.mnuMenuFileOpenLibrary_Click);
            // 
            // mnuMenuFileClose
            // 
            resources.ApplyResources(this.mnuMenuFileClose, "mnuMenuFileClose");
            this.mnuMenuFileClose.Name = "mnuMenuFileClose";
            this.mnuMenuFileClose.Click += new System.EventHandler(this.mnuMenuFileClose_Click);
            // 
            // sprMenuFile1
            // 
            resources.ApplyResources(this.sprMenuFile1, "sprMenuFile1");
            this.sprMenuFile1.Name = "sprMenuFile1";
            // 
            // mnuMenuFileQuit
            // 
            resources.ApplyResources(this.mnuMenuFileQuit, "mnuMenuFileQuit");
            this.mnuMenuFileQuit.Name = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.Click += new System.EventHandler(this.mnuMenuFileQuit_Click);
            // 
            // mnuMenuActions
            // 
            resources.ApplyResources(this.mnuMenuActions, "mnuMenuActions");
            this.mnuMenuActions.Name = "mnuMenuActions";
            // 
            // mnuMenuTools
            // 
            resources.ApplyResources(this.mnuMenuTools, "mnuMenuTools");
            this.mnuMenuTools.BackColor = System.Drawing.Color.Transparent;
            this.mnuMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuToolsOptions});
            this.mnuMenuTools.Name = "mnuMenuTools";
            // 
            // mnuMenuToolsOptions
            // 
            resources.ApplyResources(this.mnuMenuToolsOptions, "mnuMenuToolsOptions");
            this.mnuMenuToolsOptions.Name = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Click += new System.EventHandler(this.mnuMenuToolsOptions_Click);
            // 
            // mnuMenuHelp
            // 
            resources.ApplyResources(this.mnuMenuHelp, "mnuMenuHelp");
            this.mnuMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuHelpOnlineHelp,
            this.mnuMenuHelpSendFeedback,
            this.mnuMenuHelpCheckForUpdate,
            this.mnuMenuHelpAbout});
            this.mnuMenuHelp.Name = "mnuMenuHelp";
            // 
            // mnuMenuHelpOnlineHelp
            // 
            resources.ApplyResources(this.mnuMenuHelpOnlineHelp, "mnuMenuHelpOnlineHelp");
            this.mnuMenuHelpOnlineHelp.Name = "mnuMenuHelpOnlineHelp";
            this.mnuMenuHelpOnlineHelp.Click += new System.EventHandler(this.mnuMenuHelpOnlineHelp_Click);
            // 
            // mnuMenuHelpSendFeedback
            // 
            resources.ApplyResources(this.mnuMenuHelpSendFeedback, "mnuMenuHelpSendFeedback");
            this.mnuMenuHelpSendFeedback.Name = "mnuMenuHelpSendFeedback";
            this.mnuMenuHelpSendFeedback.Click += new System.EventHandler(this.mnuMenuHelpSendFeedback_Click);
            // 
            // mnuMenuHelpCheckForUpdate
            // 
            resources.ApplyResources(this.mnuMenuHelpCheckForUpdate, "mnuMenuHelpCheckForUpdate");
            this.mnuMenuHelpCheckForUpdate.Name = "mnuMenuHelpCheckForUpdate";
            this.mnuMenuHelpCheckForUpdate.Click += new System.EventHandler(this.mnuMenuHelpCheckForUpdate_Click);
            // 
            // mnuMenuHelpAbout
            // 
            resources.ApplyResources(this.mnuMenuHelpAbout, "mnuMenuHelpAbout");
            this.mnuMenuHelpAbout.Name = "mnuMenuHelpAbout";
            this.mnuMenuHelpAbout.Click += new System.EventHandler(this.mnuMenuHelpAbout_Click);
            // 
            // panHeader
            // 
            this.panHeader.BackColor = System.Drawing.Color.White;
            this.panHeader.Controls.Add(this.panAlmevanServerStatus);
            this.panHeader.Controls.Add(this.pictureBoxLogo);
            resources.ApplyResources(this.panHeader, "panHeader");
            this.panHeader.Name = "panHeader";
            // 
            // panAlmevanServerStatus
            // 
            resources.ApplyResources(this.panAlmevanServerStatus, "panAlmevanServerStatus");
            this.panAlmevanServerStatus.Name = "panAlmevanServerStatus";
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = global::Almevan.Reader.Properties.Resources.MainLogo;
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.TabStop = false;
            // 
            // panMenuBar
            // 
            resources.ApplyResources(this.panMenuBar, "panMenuBar");
            this.panMenuBar.BackColor = System.Drawing.Color.White;
            this.panMenuBar.Controls.Add(this.mnuMenu);
            this.panMenuBar.Name = "panMenuBar";
            // 
            // panMain
            // 
            resources.ApplyResources(this.panMain, "panMain");
            this.panMain.Name = "panMain";
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.panHeader);
            this.Controls.Add(this.panMenuBar);
            this.Name = "Main";
            this.UseAutoSizeSetting = true;
            this.mnuMenu.ResumeLayout(false);
            this.mnuMenu.PerformLayout();
            this.panHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.panMenuBar.ResumeLayout(false);
            this.panMenuBar.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MenuStrip mnuMenu;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuFile;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpenLibrary;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileClose;
        private System.Windows.Forms.ToolStripSeparator sprMenuFile1;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileQuit;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuActions;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpAbout;
        private System.Windows.Forms.Panel panHeader;
        private System.Windows.Forms.Panel panMenuBar;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpOnlineHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpSendFeedback;
        private System.Windows.Forms.Panel panMain;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpCheckForUpdate;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuTools;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuToolsOptions;
        private System.Windows.Forms.Panel panAlmevanServerStatus;
    }
}
