namespace Almevan.Shared.HL7.UI
{
    partial class MessageGeneratorControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.panMessageGeneratorRules = new System.Windows.Forms.Panel();
            this.panActions = new System.Windows.Forms.Panel();
            this.lblMessageCount = new System.Windows.Forms.Label();
            this.txtMessageCount = new System.Windows.Forms.TextBox();
            this.btnGenerateMessages = new Almevan.Shared.UI.Button();
            this.sptMessage = new System.Windows.Forms.SplitContainer();
            this.tabControlSource = new Almevan.Shared.UI.TabControl();
            this.tabPageMessageTemplate = new Almevan.Shared.UI.TabPage();
            this.btnViewExample = new System.Windows.Forms.PictureBox();
            this.tabControlResult = new Almevan.Shared.UI.TabControl();
            this.tabPageGeneratedMessage = new Almevan.Shared.UI.TabPage();
            this.mnuMenu = new System.Windows.Forms.MenuStrip();
            this.mnuMenuFile = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpenRules = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpenMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveRules = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileRecentRules = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileRecentMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuTools = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelp = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuHelpOnlineHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpSendFeedback = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpCheckForUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.panMenu = new System.Windows.Forms.Panel();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.panActions.SuspendLayout();
            this.sptMessage.Panel1.SuspendLayout();
            this.sptMessage.Panel2.SuspendLayout();
            this.sptMessage.SuspendLayout();
            this.tabControlSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnViewExample)).BeginInit();
            this.tabControlResult.SuspendLayout();
            this.mnuMenu.SuspendLayout();
            this.panMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // sptMain
            // 
            this.sptMain.AccessibleName = "sptMain";
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.Location = new System.Drawing.Point(0, 30);
            this.sptMain.Name = "sptMain";
            // 
            // sptMain.Panel1
            // 
            this.sptMain.Panel1.Controls.Add(this.panMessageGeneratorRules);
            this.sptMain.Panel1.Controls.Add(this.panActions);
            // 
            // sptMain.Panel2
            // 
            this.sptMain.Panel2.Controls.Add(this.sptMessage);
            this.sptMain.Size = new System.Drawing.Size(819, 564);
            this.sptMain.SplitterDistance = 376;
            this.sptMain.TabIndex = 0;
            // 
            // panMessageGeneratorRules
            // 
            this.panMessageGeneratorRules.AccessibleName = "panMessageGeneratorRules";
            this.panMessageGeneratorRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMessageGeneratorRules.Location = new System.Drawing.Point(0, 0);
            this.panMessageGeneratorRules.Name = "panMessageGeneratorRules";
            this.panMessageGeneratorRules.Size = new System.Drawing.Size(376, 518);
            this.panMessageGeneratorRules.TabIndex = 0;
            // 
            // panActions
            // 
            this.panActions.AccessibleName = "panActions";
            this.panActions.BackColor = System.Drawing.Color.White;
            this.panActions.Controls.Add(this.lblMessageCount);
            this.panActions.Controls.Add(this.txtMessageCount);
            this.panActions.Controls.Add(this.btnGenerateMessages);
            this.panActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panActions.Location = new System.Drawing.Point(0, 518);
            this.panActions.Name = "panActions";
            this.panActions.Size = new System.Drawing.Size(376, 46);
            this.panActions.TabIndex = 1;
            // 
            // lblMessageCount
            // 
            this.lblMessageCount.AccessibleName = "lblMessageCount";
            this.lblMessageCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessageCount.AutoSize = true;
            this.lblMessageCount.Location = new System.Drawing.Point(338, 18);
            this.lblMessageCount.Name = "lblMessageCount";
            this.lblMessageCount.Size = new System.Drawing.Size(31, 13);
            this.lblMessageCount.TabIndex = 2;
            this.lblMessageCount.Text = "times";
            // 
            // txtMessageCount
            // 
            this.txtMessageCount.AccessibleName = "txtMessageCount";
            this.txtMessageCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessageCount.Location = new System.Drawing.Point(292, 15);
            this.txtMessageCount.Name = "txtMessageCount";
            this.txtMessageCount.Size = new System.Drawing.Size(40, 20);
            this.txtMessageCount.TabIndex = 1;
            // 
            // btnGenerateMessages
            // 
            this.btnGenerateMessages.AccessibleName = "btnGenerateMessages";
            this.btnGenerateMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGenerateMessages.Location = new System.Drawing.Point(211, 13);
            this.btnGenerateMessages.Name = "btnGenerateMessages";
            this.btnGenerateMessages.Size = new System.Drawing.Size(75, 23);
            this.btnGenerateMessages.TabIndex = 0;
            this.btnGenerateMessages.Text = "Generate";
            this.btnGenerateMessages.UseVisualStyleBackColor = true;
            this.btnGenerateMessages.Click += new System.EventHandler(this.btnGenerateMessages_Click);
            // 
            // sptMessage
            // 
            this.sptMessage.AccessibleName = "sptMessage";
            this.sptMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMessage.Location = new System.Drawing.Point(0, 0);
            this.sptMessage.Name = "sptMessage";
            this.sptMessage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptMessage.Panel1
            // 
            this.sptMessage.Panel1.Controls.Add(this.tabControlSource);
            // 
            // sptMessage.Panel2
            // 
            this.sptMessage.Panel2.Controls.Add(this.btnViewExample);
            this.sptMessage.Panel2.Controls.Add(this.tabControlResult);
            this.sptMessage.Size = new System.Drawing.Size(439, 564);
            this.sptMessage.SplitterDistance = 269;
            this.sptMessage.TabIndex = 0;
            // 
            // tabControlSource
            // 
            this.tabControlSource.Controls.Add(this.tabPageMessageTemplate);
            this.tabControlSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlSource.Location = new System.Drawing.Point(0, 0);
            this.tabControlSource.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlSource.Name = "tabControlSource";
            this.tabControlSource.SelectedIndex = 0;
            this.tabControlSource.SelectedTab = this.tabPageMessageTemplate;
            this.tabControlSource.Size = new System.Drawing.Size(439, 269);
            this.tabControlSource.TabIndex = 0;
            this.tabControlSource.Text = "tabControl1";
            // 
            // tabPageMessageTemplate
            // 
            this.tabPageMessageTemplate.AccessibleName = "tabPageMessageTemplate";
            this.tabPageMessageTemplate.BackColor = System.Drawing.Color.White;
            this.tabPageMessageTemplate.Displayed = true;
            this.tabPageMessageTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageMessageTemplate.ImageIndex = -1;
            this.tabPageMessageTemplate.IsHighlighted = false;
            this.tabPageMessageTemplate.Location = new System.Drawing.Point(4, 30);
            this.tabPageMessageTemplate.Name = "tabPageMessageTemplate";
            this.tabPageMessageTemplate.Size = new System.Drawing.Size(431, 235);
            this.tabPageMessageTemplate.TabIndex = 0;
            this.tabPageMessageTemplate.Text = "Messages Template";
            // 
            // btnViewExample
            // 
            this.btnViewExample.AccessibleName = "btnViewExample";
            this.btnViewExample.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewExample.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnViewExample.Image = global::Almevan.Shared.HL7.UI.Properties.Resources.Refresh;
            this.btnViewExample.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnViewExample.Location = new System.Drawing.Point(415, 4);
            this.btnViewExample.Name = "btnViewExample";
            this.btnViewExample.Size = new System.Drawing.Size(20, 20);
            this.btnViewExample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnViewExample.TabIndex = 11;
            this.btnViewExample.TabStop = false;
            this.btnViewExample.Click += new System.EventHandler(this.btnViewExample_Click);
            // 
            // tabControlResult
            // 
            this.tabControlResult.Controls.Add(this.tabPageGeneratedMessage);
            this.tabControlResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlResult.Location = new System.Drawing.Point(0, 0);
            this.tabControlResult.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlResult.Name = "tabControlResult";
            this.tabControlResult.SelectedIndex = 0;
            this.tabControlResult.SelectedTab = this.tabPageGeneratedMessage;
            this.tabControlResult.Size = new System.Drawing.Size(439, 291);
            this.tabControlResult.TabIndex = 0;
            this.tabControlResult.Text = "tabControl1";
            // 
            // tabPageGeneratedMessage
            // 
            this.tabPageGeneratedMessage.AccessibleName = "tabPageGeneratedMessage";
            this.tabPageGeneratedMessage.BackColor = System.Drawing.Color.White;
            this.tabPageGeneratedMessage.Displayed = true;
            this.tabPageGeneratedMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageGeneratedMessage.ImageIndex = -1;
            this.tabPageGeneratedMessage.IsHighlighted = false;
            this.tabPageGeneratedMessage.Location = new System.Drawing.Point(4, 30);
            this.tabPageGeneratedMessage.Name = "tabPageGeneratedMessage";
            this.tabPageGeneratedMessage.Size = new System.Drawing.Size(431, 257);
            this.tabPageGeneratedMessage.TabIndex = 0;
            this.tabPageGeneratedMessage.Text = "Generated Messages Example";
            // 
            // mnuMenu
            // 
            this.mnuMenu.AutoSize = false;
            this.mnuMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(235)))));
            this.mnuMenu.GripMargin = new System.Windows.Forms.Padding(0);
            this.mnuMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFile,
            this.mnuMenuTools,
            this.mnuMenuHelp});
            this.mnuMenu.Location = new System.Drawing.Point(0, 0);
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.Padding = new System.Windows.Forms.Padding(0);
            this.mnuMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mnuMenu.Size = new System.Drawing.Size(819, 20);
            this.mnuMenu.TabIndex = 1;
            this.mnuMenu.Text = "menuStrip1";
            // 
            // mnuMenuFile
            // 
            this.mnuMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileNew,
            this.mnuMenuFileOpen,
            this.mnuMenuFileSave,
            this.mnuMenuFileSeparator1,
            this.mnuMenuFileRecentRules,
            this.mnuMenuFileRecentMessage,
            this.toolStripSeparator1,
            this.mnuMenuFileClose});
            this.mnuMenuFile.Name = "mnuMenuFile";
            this.mnuMenuFile.Size = new System.Drawing.Size(74, 20);
            this.mnuMenuFile.Text = "FILE";
            this.mnuMenuFile.DropDownOpening += new System.EventHandler(this.mnuMenuFile_DropDownOpening);
            // 
            // mnuMenuFileNew
            // 
            this.mnuMenuFileNew.Name = "mnuMenuFileNew";
            this.mnuMenuFileNew.Size = new System.Drawing.Size(206, 22);
            this.mnuMenuFileNew.Text = "New";
            this.mnuMenuFileNew.Click += new System.EventHandler(this.mnuMenuFileNew_Click);
            // 
            // mnuMenuFileOpen
            // 
            this.mnuMenuFileOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileOpenRules,
            this.mnuMenuFileOpenMessage});
            this.mnuMenuFileOpen.Name = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.Size = new System.Drawing.Size(206, 22);
            this.mnuMenuFileOpen.Text = "Open";
            // 
            // mnuMenuFileOpenRules
            // 
            this.mnuMenuFileOpenRules.Name = "mnuMenuFileOpenRules";
            this.mnuMenuFileOpenRules.Size = new System.Drawing.Size(178, 22);
            this.mnuMenuFileOpenRules.Text = "Generator Rules...";
            this.mnuMenuFileOpenRules.Click += new System.EventHandler(this.mnuMenuFileOpenRules_Click);
            // 
            // mnuMenuFileOpenMessage
            // 
            this.mnuMenuFileOpenMessage.Name = "mnuMenuFileOpenMessage";
            this.mnuMenuFileOpenMessage.Size = new System.Drawing.Size(178, 22);
            this.mnuMenuFileOpenMessage.Text = "Messages Template...";
            this.mnuMenuFileOpenMessage.Click += new System.EventHandler(this.mnuMenuFileOpenMessage_Click);
            // 
            // mnuMenuFileSave
            // 
            this.mnuMenuFileSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileSaveRules,
            this.mnuMenuFileSaveMessage});
            this.mnuMenuFileSave.Name = "mnuMenuFileSave";
            this.mnuMenuFileSave.Size = new System.Drawing.Size(206, 22);
            this.mnuMenuFileSave.Text = "Save";
            // 
            // mnuMenuFileSaveRules
            // 
            this.mnuMenuFileSaveRules.Name = "mnuMenuFileSaveRules";
            this.mnuMenuFileSaveRules.Size = new System.Drawing.Size(187, 22);
            this.mnuMenuFileSaveRules.Text = "Generator Rules...";
            this.mnuMenuFileSaveRules.Click += new System.EventHandler(this.mnuMenuFileSaveRules_Click);
            // 
            // mnuMenuFileSaveMessage
            // 
            this.mnuMenuFileSaveMessage.Name = "mnuMenuFileSaveMessage";
            this.mnuMenuFileSaveMessage.Size = new System.Drawing.Size(187, 22);
            this.mnuMenuFileSaveMessage.Text = "Generated Messages...";
            this.mnuMenuFileSaveMessage.Click += new System.EventHandler(this.mnuMenuFileSaveMessage_Click);
            // 
            // mnuMenuFileSeparator1
            // 
            this.mnuMenuFileSeparator1.Name = "mnuMenuFileSeparator1";
            this.mnuMenuFileSeparator1.Size = new System.Drawing.Size(203, 6);
            // 
            // mnuMenuFileRecentRules
            // 
            this.mnuMenuFileRecentRules.Name = "mnuMenuFileRecentRules";
            this.mnuMenuFileRecentRules.Size = new System.Drawing.Size(206, 22);
            this.mnuMenuFileRecentRules.Text = "Recent Generator Rules";
            // 
            // mnuMenuFileRecentMessage
            // 
            this.mnuMenuFileRecentMessage.Name = "mnuMenuFileRecentMessage";
            this.mnuMenuFileRecentMessage.Size = new System.Drawing.Size(206, 22);
            this.mnuMenuFileRecentMessage.Text = "Recent Messages Template";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(203, 6);
            // 
            // mnuMenuFileClose
            // 
            this.mnuMenuFileClose.Name = "mnuMenuFileClose";
            this.mnuMenuFileClose.Size = new System.Drawing.Size(206, 22);
            this.mnuMenuFileClose.Text = "Close";
            this.mnuMenuFileClose.Click += new System.EventHandler(this.mnuMenuFileClose_Click);
            // 
            // mnuMenuTools
            // 
            this.mnuMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuToolsOptions});
            this.mnuMenuTools.Name = "mnuMenuTools";
            this.mnuMenuTools.Size = new System.Drawing.Size(74, 20);
            this.mnuMenuTools.Text = "TOOLS";
            // 
            // mnuMenuToolsOptions
            // 
            this.mnuMenuToolsOptions.Name = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Size = new System.Drawing.Size(120, 22);
            this.mnuMenuToolsOptions.Text = "Options...";
            this.mnuMenuToolsOptions.Click += new System.EventHandler(this.mnuMenuToolsOptions_Click);
            // 
            // mnuMenuHelp
            // 
            this.mnuMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuHelpOnlineHelp,
            this.mnuMenuHelpSendFeedback,
            this.mnuMenuHelpCheckForUpdate,
            this.mnuMenuHelpAbout});
            this.mnuMenuHelp.Name = "mnuMenuHelp";
            this.mnuMenuHelp.Size = new System.Drawing.Size(74, 20);
            this.mnuMenuHelp.Text = "ABOUT";
            // 
            // mnuMenuHelpOnlineHelp
            // 
            this.mnuMenuHelpOnlineHelp.Name = "mnuMenuHelpOnlineHelp";
            this.mnuMenuHelpOnlineHelp.Size = new System.Drawing.Size(229, 22);
            this.mnuMenuHelpOnlineHelp.Text = "Online Help...";
            this.mnuMenuHelpOnlineHelp.Click += new System.EventHandler(this.mnuMenuHelpOnlineHelp_Click);
            // 
            // mnuMenuHelpSendFeedback
            // 
            this.mnuMenuHelpSendFeedback.Name = "mnuMenuHelpSendFeedback";
            this.mnuMenuHelpSendFeedback.Size = new System.Drawing.Size(229, 22);
            this.mnuMenuHelpSendFeedback.Text = "Send Feedback...";
            this.mnuMenuHelpSendFeedback.Click += new System.EventHandler(this.mnuMenuHelpSendFeedback_Click);
            // 
            // mnuMenuHelpCheckForUpdate
            // 
            this.mnuMenuHelpCheckForUpdate.Name = "mnuMenuHelpCheckForUpdate";
            this.mnuMenuHelpCheckForUpdate.Size = new System.Drawing.Size(229, 22);
            this.mnuMenuHelpCheckForUpdate.Text = "Check for Updates";
            this.mnuMenuHelpCheckForUpdate.Click += new System.EventHandler(this.mnuMenuHelpCheckForUpdate_Click);
            // 
            // mnuMenuHelpAbout
            // 
            this.mnuMenuHelpAbout.Name = "mnuMenuHelpAbout";
            this.mnuMenuHelpAbout.Size = new System.Drawing.Size(229, 22);
            this.mnuMenuHelpAbout.Text = "About Almevan Message Maker...";
            this.mnuMenuHelpAbout.Click += new System.EventHandler(this.mnuMenuHelpAbout_Click);
            // 
            // panMenu
            // 
            this.panMenu.Controls.Add(this.mnuMenu);
            this.panMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panMenu.Location = new System.Drawing.Point(0, 0);
            this.panMenu.Name = "panMenu";
            this.panMenu.Size = new System.Drawing.Size(819, 30);
            this.panMenu.TabIndex = 2;
            // 
            // MessageGeneratorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sptMain);
            this.Controls.Add(this.panMenu);
            this.Name = "MessageGeneratorControl";
            this.Size = new System.Drawing.Size(819, 594);
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.ResumeLayout(false);
            this.panActions.ResumeLayout(false);
            this.panActions.PerformLayout();
            this.sptMessage.Panel1.ResumeLayout(false);
            this.sptMessage.Panel2.ResumeLayout(false);
            this.sptMessage.ResumeLayout(false);
            this.tabControlSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnViewExample)).EndInit();
            this.tabControlResult.ResumeLayout(false);
            this.mnuMenu.ResumeLayout(false);
            this.mnuMenu.PerformLayout();
            this.panMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private LogMessageListControl messageTemplateControl;
        private LogMessageListControl generatedMessageControl;
        private System.Windows.Forms.SplitContainer sptMain;
        private System.Windows.Forms.SplitContainer sptMessage;
        private Almevan.Shared.UI.TabControl tabControlSource;
        private Almevan.Shared.UI.TabPage tabPageMessageTemplate;
        private Almevan.Shared.UI.TabControl tabControlResult;
        private Almevan.Shared.UI.TabPage tabPageGeneratedMessage;
        private System.Windows.Forms.Panel panMessageGeneratorRules;
        private System.Windows.Forms.Panel panActions;
        private System.Windows.Forms.Label lblMessageCount;
        private System.Windows.Forms.TextBox txtMessageCount;
        private Almevan.Shared.UI.Button btnGenerateMessages;
        private System.Windows.Forms.MenuStrip mnuMenu;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuFile;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuTools;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuHelp;
        private System.Windows.Forms.Panel panMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileNew;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSave;
        private System.Windows.Forms.ToolStripSeparator mnuMenuFileSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileClose;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpenRules;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpenMessage;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveRules;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveMessage;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileRecentRules;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileRecentMessage;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuToolsOptions;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpOnlineHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpSendFeedback;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpCheckForUpdate;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpAbout;
        private System.Windows.Forms.PictureBox btnViewExample;
    }
}
