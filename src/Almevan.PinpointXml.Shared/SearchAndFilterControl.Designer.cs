using Almevan.PinpointXml.Shared.Resources;
using Almevan.Shared.UI;
using System;
using System.Windows.Forms;

namespace Almevan.PinpointXml.Shared
{
  partial class SearchAndFilterControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.mnuMenu = new System.Windows.Forms.MenuStrip();
            this.mnuMenuFile = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpenMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpenSearchAndFilterSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveSearchAndFilterSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileRecentMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileRecentSearchAndFilterSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuTools = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuToolsFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuToolsReplace = new Almevan.Shared.UI.CxToolStripMenuItem();
            this.mnuMenuToolsSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.panEmptySpaceUnderMenu = new System.Windows.Forms.Panel();
            this.panInfo = new System.Windows.Forms.Panel();
            this.panMain = new System.Windows.Forms.Panel();
            this.mnuMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMenu
            // 
            this.mnuMenu.AccessibleName = "mnuMenu";
            this.mnuMenu.AutoSize = false;
            this.mnuMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.mnuMenu.GripMargin = new System.Windows.Forms.Padding(0);
            this.mnuMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFile,
            this.mnuMenuTools});
            this.mnuMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.mnuMenu.Location = new System.Drawing.Point(0, 0);
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.Padding = new System.Windows.Forms.Padding(0);
            this.mnuMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mnuMenu.Size = new System.Drawing.Size(1008, 20);
            this.mnuMenu.TabIndex = 5;
            this.mnuMenu.Text = "menuStrip1";
            // 
            // mnuMenuFile
            // 
            this.mnuMenuFile.AccessibleName = "mnuMenuFile";
            this.mnuMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileNew,
            this.mnuMenuFileOpen,
            this.mnuMenuFileSave,
            this.mnuMenuFileSeparator1,
            this.mnuMenuFileRecentMessage,
            this.mnuMenuFileRecentSearchAndFilterSettings,
            this.mnuMenuFileSeparator3,
            this.mnuMenuFileQuit});
            this.mnuMenuFile.Name = "mnuMenuFile";
            this.mnuMenuFile.Size = new System.Drawing.Size(56, 20);
            this.mnuMenuFile.Text = "FILE";
            this.mnuMenuFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mnuMenuFile.DropDownOpening += new System.EventHandler(this.mnuMenuFile_DropDownOpening);
            // 
            // mnuMenuFileNew
            // 
            this.mnuMenuFileNew.AccessibleName = "mnuMenuFileNew";
            this.mnuMenuFileNew.Name = "mnuMenuFileNew";
            this.mnuMenuFileNew.Size = new System.Drawing.Size(231, 22);
            this.mnuMenuFileNew.Text = "New";
            this.mnuMenuFileNew.Click += new System.EventHandler(this.mnuMenuFileNew_Click);
            // 
            // mnuMenuFileOpen
            // 
            this.mnuMenuFileOpen.AccessibleName = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileOpenMessage,
            this.mnuMenuFileOpenSearchAndFilterSettings});
            this.mnuMenuFileOpen.Name = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.Size = new System.Drawing.Size(231, 22);
            this.mnuMenuFileOpen.Text = "Open";
            // 
            // mnuMenuFileOpenMessage
            // 
            this.mnuMenuFileOpenMessage.AccessibleName = "mnuMenuFileOpenMessage";
            this.mnuMenuFileOpenMessage.Name = "mnuMenuFileOpenMessage";
            this.mnuMenuFileOpenMessage.Size = new System.Drawing.Size(201, 22);
            this.mnuMenuFileOpenMessage.Text = "Messages...";
            this.mnuMenuFileOpenMessage.Click += new System.EventHandler(this.mnuMenuFileOpenMessage_Click);
            // 
            // mnuMenuFileOpenSearchAndFilterSettings
            // 
            this.mnuMenuFileOpenSearchAndFilterSettings.AccessibleName = "mnuMenuFileOpenSearchAndFilterSettings";
            this.mnuMenuFileOpenSearchAndFilterSettings.Name = "mnuMenuFileOpenSearchAndFilterSettings";
            this.mnuMenuFileOpenSearchAndFilterSettings.Size = new System.Drawing.Size(201, 22);
            this.mnuMenuFileOpenSearchAndFilterSettings.Text = "Search and Filter Rules...";
            this.mnuMenuFileOpenSearchAndFilterSettings.Click += new System.EventHandler(this.mnuMenuFileOpenSearchAndFilterSettings_Click);
            // 
            // mnuMenuFileSave
            // 
            this.mnuMenuFileSave.AccessibleName = "mnuMenuFileSave";
            this.mnuMenuFileSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileSaveMessage,
            this.mnuMenuFileSaveSearchAndFilterSettings});
            this.mnuMenuFileSave.Name = "mnuMenuFileSave";
            this.mnuMenuFileSave.Size = new System.Drawing.Size(231, 22);
            this.mnuMenuFileSave.Text = "Save";
            // 
            // mnuMenuFileSaveMessage
            // 
            this.mnuMenuFileSaveMessage.AccessibleName = "mnuMenuFileSaveMessage";
            this.mnuMenuFileSaveMessage.Name = "mnuMenuFileSaveMessage";
            this.mnuMenuFileSaveMessage.Size = new System.Drawing.Size(201, 22);
            this.mnuMenuFileSaveMessage.Text = "Messages...";
            this.mnuMenuFileSaveMessage.Click += new System.EventHandler(this.mnuMenuFileSaveMessage_Click);
            // 
            // mnuMenuFileSaveSearchAndFilterSettings
            // 
            this.mnuMenuFileSaveSearchAndFilterSettings.AccessibleName = "mnuMenuFileSaveSearchAndFilterSettings";
            this.mnuMenuFileSaveSearchAndFilterSettings.Name = "mnuMenuFileSaveSearchAndFilterSettings";
            this.mnuMenuFileSaveSearchAndFilterSettings.Size = new System.Drawing.Size(201, 22);
            this.mnuMenuFileSaveSearchAndFilterSettings.Text = "Search and Filter Rules...";
            this.mnuMenuFileSaveSearchAndFilterSettings.Click += new System.EventHandler(this.mnuMenuFileSaveSearchAndFilterSettings_Click);
            // 
            // mnuMenuFileSeparator1
            // 
            this.mnuMenuFileSeparator1.AccessibleName = "mnuMenuFileSeparator1";
            this.mnuMenuFileSeparator1.Name = "mnuMenuFileSeparator1";
            this.mnuMenuFileSeparator1.Size = new System.Drawing.Size(228, 6);
            // 
            // mnuMenuFileRecentMessage
            // 
            this.mnuMenuFileRecentMessage.AccessibleName = "mnuMenuFileRecentMessage";
            this.mnuMenuFileRecentMessage.Name = "mnuMenuFileRecentMessage";
            this.mnuMenuFileRecentMessage.Size = new System.Drawing.Size(231, 22);
            this.mnuMenuFileRecentMessage.Text = "Recent Messages";
            // 
            // mnuMenuFileRecentSearchAndFilterSettings
            // 
            this.mnuMenuFileRecentSearchAndFilterSettings.AccessibleName = "mnuMenuFileRecentSearchAndFilterSettings";
            this.mnuMenuFileRecentSearchAndFilterSettings.Name = "mnuMenuFileRecentSearchAndFilterSettings";
            this.mnuMenuFileRecentSearchAndFilterSettings.Size = new System.Drawing.Size(231, 22);
            this.mnuMenuFileRecentSearchAndFilterSettings.Text = "Recent Search and Filter Rules";
            // 
            // mnuMenuFileSeparator3
            // 
            this.mnuMenuFileSeparator3.AccessibleName = "mnuMenuFileSeparator3";
            this.mnuMenuFileSeparator3.Name = "mnuMenuFileSeparator3";
            this.mnuMenuFileSeparator3.Size = new System.Drawing.Size(228, 6);
            // 
            // mnuMenuFileQuit
            // 
            this.mnuMenuFileQuit.AccessibleName = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.Name = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.Size = new System.Drawing.Size(231, 22);
            this.mnuMenuFileQuit.Text = "Close";
            this.mnuMenuFileQuit.Click += new System.EventHandler(this.mnuMenuFileQuit_Click);
            // 
            // mnuMenuTools
            // 
            this.mnuMenuTools.AccessibleName = "mnuMenuTools";
            this.mnuMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuToolsFind,
            this.mnuMenuToolsReplace,
            this.mnuMenuToolsSeparator1,
            this.mnuMenuToolsOptions});
            this.mnuMenuTools.Name = "mnuMenuTools";
            this.mnuMenuTools.Size = new System.Drawing.Size(70, 20);
            this.mnuMenuTools.Text = "TOOLS";
            this.mnuMenuTools.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mnuMenuToolsFind
            // 
            this.mnuMenuToolsFind.AccessibleName = "mnuMenuToolsFind";
            this.mnuMenuToolsFind.Name = "mnuMenuToolsFind";
            this.mnuMenuToolsFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.mnuMenuToolsFind.Size = new System.Drawing.Size(167, 22);
            this.mnuMenuToolsFind.Text = "Find...";
            this.mnuMenuToolsFind.Click += new System.EventHandler(this.mnuMenuToolsFind_Click);
            // 
            // mnuMenuToolsReplace
            // 
            this.mnuMenuToolsReplace.AccessibleName = "mnuMenuToolsReplace";
            this.mnuMenuToolsReplace.Name = "mnuMenuToolsReplace";
            this.mnuMenuToolsReplace.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.mnuMenuToolsReplace.Size = new System.Drawing.Size(167, 22);
            this.mnuMenuToolsReplace.Text = "Replace...";
            this.mnuMenuToolsReplace.Click += new System.EventHandler(this.mnuMenuToolsReplace_Click);
            // 
            // mnuMenuToolsSeparator1
            // 
            this.mnuMenuToolsSeparator1.AccessibleName = "mnuMenuToolsSeparator1";
            this.mnuMenuToolsSeparator1.Name = "mnuMenuToolsSeparator1";
            this.mnuMenuToolsSeparator1.Size = new System.Drawing.Size(164, 6);
            // 
            // mnuMenuToolsOptions
            // 
            this.mnuMenuToolsOptions.AccessibleName = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Name = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Size = new System.Drawing.Size(167, 22);
            this.mnuMenuToolsOptions.Text = "Options...";
            this.mnuMenuToolsOptions.Click += new System.EventHandler(this.mnuMenuToolsOptions_Click);
            // 
            // panEmptySpaceUnderMenu
            // 
            this.panEmptySpaceUnderMenu.AccessibleName = "panEmptySpaceUnderMenu";
            this.panEmptySpaceUnderMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panEmptySpaceUnderMenu.Location = new System.Drawing.Point(0, 20);
            this.panEmptySpaceUnderMenu.Name = "panEmptySpaceUnderMenu";
            this.panEmptySpaceUnderMenu.Size = new System.Drawing.Size(1008, 20);
            this.panEmptySpaceUnderMenu.TabIndex = 6;
            // 
            // panInfo
            // 
            this.panInfo.AccessibleName = "panInfo";
            this.panInfo.AutoSize = true;
            this.panInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panInfo.Location = new System.Drawing.Point(0, 40);
            this.panInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panInfo.Name = "panInfo";
            this.panInfo.Padding = new System.Windows.Forms.Padding(10, 0, 10, 5);
            this.panInfo.Size = new System.Drawing.Size(1008, 5);
            this.panInfo.TabIndex = 7;
            // 
            // panMain
            // 
            this.panMain.AccessibleName = "panMain";
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(0, 45);
            this.panMain.Margin = new System.Windows.Forms.Padding(0);
            this.panMain.Name = "panMain";
            this.panMain.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panMain.Size = new System.Drawing.Size(1008, 665);
            this.panMain.TabIndex = 8;
            // 
            // SearchAndFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.panInfo);
            this.Controls.Add(this.panEmptySpaceUnderMenu);
            this.Controls.Add(this.mnuMenu);
            this.Name = "SearchAndFilterControl";
            this.Size = new System.Drawing.Size(1008, 710);
            this.mnuMenu.ResumeLayout(false);
            this.mnuMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion
    
    #region Fields

    private MenuStrip mnuMenu;
    private ImageToolStripMenuItem mnuMenuFile;
    private ToolStripMenuItem mnuMenuFileOpen;
    private ToolStripMenuItem mnuMenuFileOpenMessage;
    private ToolStripMenuItem mnuMenuFileOpenSearchAndFilterSettings;
    private ToolStripMenuItem mnuMenuFileSave;
    private ToolStripMenuItem mnuMenuFileSaveMessage;
    private ToolStripMenuItem mnuMenuFileSaveSearchAndFilterSettings;
    private ToolStripSeparator mnuMenuFileSeparator1;
    private ToolStripMenuItem mnuMenuFileRecentMessage;
    private ToolStripMenuItem mnuMenuFileRecentSearchAndFilterSettings;
    private ToolStripSeparator mnuMenuFileSeparator3;
    private ToolStripMenuItem mnuMenuFileQuit;
    private ImageToolStripMenuItem mnuMenuTools;
    private ToolStripMenuItem mnuMenuToolsFind;
    private CxToolStripMenuItem mnuMenuToolsReplace;
    private ToolStripSeparator mnuMenuToolsSeparator1;
    private ToolStripMenuItem mnuMenuToolsOptions;
    private Panel panEmptySpaceUnderMenu;
    private Panel panInfo;
    private Panel panMain;
    private ToolStripMenuItem mnuMenuFileNew;

    #endregion Fields 
  }
}
