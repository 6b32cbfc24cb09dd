using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Almevan.Conformance;
using Almevan.Conformance.Presentation;
using Almevan.Conformance.Resources;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using PictureBox = System.Windows.Forms.PictureBox;

namespace Almevan.Conformance
{
    public partial class Main : BaseForm, IMainView
    {
        private System.ComponentModel.IContainer components = null;
        private MenuStrip mnuMenu;
        private ImageToolStripMenuItem mnuMenuFile;
        private ImageToolStripMenuItem mnuMenuHelp;
        private ToolStripMenuItem mnuMenuFileOpenLibrary;
        private ToolStripMenuItem mnuMenuFileClose;
        private ToolStripSeparator sprMenuFile1;
        private ToolStripMenuItem mnuMenuFileQuit;
        private ImageToolStripMenuItem mnuMenuActions;
        private ToolStripMenuItem mnuMenuToolsOpenReverseEngineering;
        private ToolStripMenuItem mnuMenuToolsSynchronize;
        private ToolStripMenuItem mnuMenuToolsGapAnalysis;
        private ToolStripMenuItem mnuMenuHelpAbout;
        private Panel panHeader;
        private Panel panMenuBar;
        private PictureBox pictureBoxLogo;
        private ToolStripMenuItem mnuMenuHelpOnlineHelp;
        private ImageToolStripMenuItem mnuMenuTools;
        private ToolStripMenuItem mnuMenuToolsGapAnalysisStartNew;
        private ToolStripMenuItem mnuMenuToolsGapAnalysisOpenExisting;
        private ToolStripMenuItem mnuMenuToolsOpenHL7MessageValidation;
        private ToolStripMenuItem mnuMenuHelpSendFeedback;
        private Panel panMain;
        private ToolStripMenuItem mnuMenuHelpCheckForUpdate;
        private ToolStripMenuItem mnuMenuToolsOpenPinpoint;
        private ToolStripMenuItem mnuMenuToolsManageExtraContent;
        private ToolStripSeparator mnuMenuToolsSeparator1;
        private ToolStripMenuItem mnuMenuToolsOptions;
        private ToolStripMenuItem mnuMenuToolsProfileEditor;
        private ToolStripMenuItem mnuMenuToolsProfileEditorStartNew;
        private ToolStripMenuItem mnuMenuToolsProfileEditorOpenExisting;
        private Panel panAlmevanServerStatus;

        #region Event declarations

        public event EventHandler<EventArgs> Menu_Activated;
        public event EventHandler<EventArgs> OpenLibrary_Clicked;
        public event EventHandler<EventArgs> Close_Clicked;
        public event EventHandler<EventArgs> Quit_Clicked;

        public event EventHandler<EventArgs> OpenReverseEngineering_Clicked;

        public event EventHandler<EventArgs> ProfileEditorMenu_Opening;
        public event EventHandler<EventArgs> OpenNewProfile_Clicked;
        public event EventHandler<EventArgs> OpenExistingProfile_Clicked;
        public event EventHandler<ObjectEventArgs> OpenRecentProfile_Clicked;

        public event EventHandler<EventArgs> GapAnalysisMenu_Opening;
        public event EventHandler<EventArgs> OpenNewGapAnalysis_Clicked;
        public event EventHandler<EventArgs> OpenExistingGapAnalysis_Clicked;
        public event EventHandler<ObjectEventArgs> OpenRecentGapAnalysis_Clicked;

        public event EventHandler<EventArgs> OpenSynchronizer_Clicked;
        public event EventHandler<EventArgs> OpenHL7MessageValidation_Clicked;
        public event EventHandler<EventArgs> OpenPinpoint_Clicked;
        public event EventHandler<EventArgs> ManageExtraContent_Clicked;
        public event EventHandler<EventArgs> OpenOptions_Clicked;

        public event EventHandler<MenuEntryEventArgs> MenuEntry_Clicked;

        public event EventHandler<EventArgs> OpenOnlineHelp_Clicked;
        public event EventHandler<EventArgs> OpenSendFeedback_Clicked;
        public event EventHandler<EventArgs> CheckForUpdate_Clicked;
        public event EventHandler<EventArgs> OpenAboutBox_Clicked;

        #endregion

        #region Properties

        public bool CloseEnabled
        {
            set { mnuMenuFileClose.Enabled = value; }
        }

        public bool ReverseEngineeringEnabled
        {
            set { mnuMenuToolsOpenReverseEngineering.Enabled = value; }
        }

        public bool GapAnalysisEnabled
        {
            set { mnuMenuToolsGapAnalysis.Enabled = value; }
        }

        public bool SynchronizeProfileEnabled
        {
            set { mnuMenuToolsSynchronize.Enabled = value; }
        }

        public bool MessageValidationEnabled
        {
            set { mnuMenuToolsOpenHL7MessageValidation.Enabled = value; }
        }

        public bool OpenPinpointEnabled
        {
            set { mnuMenuToolsOpenPinpoint.Enabled = value; }
        }

        public bool ManageExtraContentEnabled
        {
            set { mnuMenuToolsManageExtraContent.Enabled = value; }
        }

        public List<MenuEntry> MenuEntries_Actions
        {
            set
            {
                MenuUtil.ClearToolStripItemCollection(mnuMenuActions.DropDownItems, mnuMenuActions_Item_Click);
                MenuUtil.AddToolStripItemsToCollection(mnuMenuActions.DropDownItems, value, false, mnuMenuActions_Item_Click);
            }
        }

        public List<String> ProfileEditorRecentFiles
        {
            set
            {
                MenuUtil.UpdateRecentFiles(mnuMenuToolsProfileEditor, value, mnuMenuToolsProfileEditorRecentFile_Click, mnuMenuToolsProfileEditorOpenExisting, null);
            }
        }

        public List<String> GapAnalysisRecentFiles
        {
            set
            {
                MenuUtil.UpdateRecentFiles(mnuMenuToolsGapAnalysis, value, mnuMenuToolsGapAnalysisRecentFile_Click, mnuMenuToolsGapAnalysisOpenExisting, null);
            }
        }

        #endregion

        #region  Methods

        public void CloseConformance()
        {
            _handleClose = true;
            Close();
        }

        public void ShowOptions()
        {
            NavigationManager.Instance.ShowOptions(this);
        }

        public virtual DocumentLibraryControlPresenter ShowDocumentLibraryControl()
        {
            return NavigationManager.Instance.ShowDocumentLibraryControl(this);
        }

        public AlmevanServerStatusControlPresenter ShowAlmevanServerStatus()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowAlmevanServerStatus(true, new Action<AlmevanServerStatusControl>(AddAlmevanServerStatusControl));
        }

        public void UpdateLibraryNameHeader(string name)
        {
            UpdateFileNameHeader(name);
        }
        #endregion

        #region Protected Methods

        public void AddControl(Control control)
        {
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                foreach (Control c in CollectionUtil.GetListFromEnumerator<Control>(panMain.Controls.GetEnumerator()))
                {
                    c.Dispose();
                }
                panMain.Controls.Clear();
                panMain.Controls.Add(control);
            }
        }

        internal void AddAlmevanServerStatusControl(AlmevanServerStatusControl newControl)
        {
            panAlmevanServerStatus.Controls.Add(newControl);
        }

        #endregion

        #region Events

        protected void OnMenu_Activated(object sender, EventArgs e)
        {
            if (Menu_Activated != null)
            {
                Menu_Activated(sender, e);
            }
        }

        protected void OnOpenLibrary_Clicked(object sender, EventArgs e)
        {
            if (OpenLibrary_Clicked != null)
            {
                OpenLibrary_Clicked(sender, e);
            }
        }

        protected void OnClose_Clicked(object sender, EventArgs e)
        {
            if (Close_Clicked != null)
            {
                Close_Clicked(sender, e);
            }
        }

        protected void OnQuit_Clicked(object sender, EventArgs e)
        {
            if (Quit_Clicked != null)
            {
                Quit_Clicked(sender, e);
            }
        }

        protected void OnOpenReverseEngineering_Clicked(object sender, EventArgs e)
        {
            if (OpenReverseEngineering_Clicked != null)
            {
                OpenReverseEngineering_Clicked(sender, e);
            }
        }

        protected void OnProfileEditorMenu_Opening(object sender, EventArgs e)
        {
            if (ProfileEditorMenu_Opening != null)
            {
                ProfileEditorMenu_Opening(sender, e);
            }
        }

        protected void OnOpenNewProfile_Clicked(object sender, EventArgs e)
        {
            if (OpenNewProfile_Clicked != null)
            {
                OpenNewProfile_Clicked(sender, e);
            }
        }

        protected void OnOpenExistingProfile_Clicked(object sender, EventArgs e)
        {
            if (OpenExistingProfile_Clicked != null)
            {
                OpenExistingProfile_Clicked(sender, e);
            }
        }

        protected void OnOpenRecentProfile_Clicked(object sender, ObjectEventArgs e)
        {
            if (OpenRecentProfile_Clicked != null)
            {
                OpenRecentProfile_Clicked(sender, e);
            }
        }

        protected void OnGapAnalysisMenu_Opening(object sender, EventArgs e)
        {
            if (GapAnalysisMenu_Opening != null)
            {
                GapAnalysisMenu_Opening(sender, e);
            }
        }

        protected void OnOpenNewGapAnalysis_Clicked(object sender, EventArgs e)
        {
            if (OpenNewGapAnalysis_Clicked != null)
            {
                OpenNewGapAnalysis_Clicked(sender, e);
            }
        }

        protected void OnOpenExistingGapAnalysis_Clicked(object sender, EventArgs e)
        {
            if (OpenExistingGapAnalysis_Clicked != null)
            {
                OpenExistingGapAnalysis_Clicked(sender, e);
            }
        }

        protected void OnOpenRecentGapAnalysis_Clicked(object sender, ObjectEventArgs e)
        {
            if (OpenRecentGapAnalysis_Clicked != null)
            {
                OpenRecentGapAnalysis_Clicked(sender, e);
            }
        }

        protected void OnOpenSynchronizer_Clicked(object sender, EventArgs e)
        {
            if (OpenSynchronizer_Clicked != null)
            {
                OpenSynchronizer_Clicked(sender, e);
            }
        }

        protected void OnOpenHL7MessageValidation_Clicked(object sender, EventArgs e)
        {
            if (OpenHL7MessageValidation_Clicked != null)
            {
                OpenHL7MessageValidation_Clicked(sender, e);
            }
        }

        protected void OnOpenPinpoint_Clicked(object sender, EventArgs e)
        {
            if (OpenPinpoint_Clicked != null)
            {
                OpenPinpoint_Clicked(sender, e);
            }
        }

        protected void OnManageExtraContent_Clicked(object sender, EventArgs e)
        {
            if (ManageExtraContent_Clicked != null)
            {
                ManageExtraContent_Clicked(sender, e);
            }
        }

        protected void OnOpenOptions_Clicked(object sender, EventArgs e)
        {
            if (OpenOptions_Clicked != null)
            {
                OpenOptions_Clicked(sender, e);
            }
        }

        protected void OnOpenOnlineHelp_Clicked(object sender, EventArgs e)
        {
            if (OpenOnlineHelp_Clicked != null)
            {
                OpenOnlineHelp_Clicked(sender, e);
            }
        }

        protected void OnOpenSendFeedback_Clicked(object sender, EventArgs e)
        {
            if (OpenSendFeedback_Clicked != null)
            {
                OpenSendFeedback_Clicked(sender, e);
            }
        }

        protected void OnCheckForUpdate_Clicked(object sender, EventArgs e)
        {
            if (CheckForUpdate_Clicked != null)
            {
                CheckForUpdate_Clicked(sender, e);
            }
        }

        protected void OnOpenAboutBox_Clicked(object sender, EventArgs e)
        {
            if (OpenAboutBox_Clicked != null)
            {
                OpenAboutBox_Clicked(sender, e);
            }
        }

        protected void OnMenuEntry_Clicked(MenuEntry action)
        {
            if (MenuEntry_Clicked != null)
            {
                MenuEntry_Clicked(this, new MenuEntryEventArgs(action));
            }
        }
        #endregion  Events

        #region Argument parsing

        public event EventHandler<ArgumentsReceivedEventArgs> Arguments_Received;

        protected void OnArguments_Received(object sender, ArgumentsReceivedEventArgs e)
        {
            if (Arguments_Received != null)
            {
                Arguments_Received(sender, e);
            }
        }

        internal void ParseArguments(string[] args)
        {
            OnArguments_Received(this, new ArgumentsReceivedEventArgs { Args = args });
        }

        #endregion Argument parsing

        #region Destructor
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    MenuUtil.ClearToolStripItemCollection(mnuMenuActions.DropDownItems, mnuMenuActions_Item_Click);
                    MenuUtil.UnbindEvent(mnuMenuToolsProfileEditor, mnuMenuToolsProfileEditorRecentFile_Click);
                    MenuUtil.UnbindEvent(mnuMenuToolsGapAnalysis, mnuMenuToolsGapAnalysisRecentFile_Click);

                    FormClosing -= View_FormClosing;
                    mnuMenu.MenuActivate -= mnuMenu_MenuActivate;
                    mnuMenuFileOpenLibrary.Click -= mnuMenuFileOpenLibrary_Click;
                    mnuMenuFileClose.Click -= mnuMenuFileClose_Click;
                    mnuMenuFileQuit.Click -= mnuMenuFileQuit_Click;

                    mnuMenuToolsOpenReverseEngineering.Click -= mnuMenuToolsOpenReverseEngineering_Click;
                    mnuMenuToolsProfileEditor.DropDownOpening -= mnuMenuToolsProfileEditor_DropDownOpening;
                    mnuMenuToolsProfileEditorStartNew.Click -= mnuMenuToolsProfileEditorStartNew_Click;
                    mnuMenuToolsProfileEditorOpenExisting.Click -= mnuMenuToolsProfileEditorOpenExisting_Click;
                    mnuMenuToolsGapAnalysis.DropDownOpening -= mnuMenuToolsGapAnalysis_DropDownOpening;
                    mnuMenuToolsGapAnalysisStartNew.Click -= mnuMenuToolsGapAnalysisStartNew_Click;
                    mnuMenuToolsGapAnalysisOpenExisting.Click -= mnuMenuToolsGapAnalysisOpenExisting_Click;
                    mnuMenuToolsSynchronize.Click -= mnuMenuToolsSynchronize_Click;
                    mnuMenuToolsOpenHL7MessageValidation.Click -= mnuMenuToolsOpenHL7MessageValidation_Click;
                    mnuMenuToolsManageExtraContent.Click -= mnuMenuToolsManageExtraContent_Click;
                    mnuMenuToolsOpenPinpoint.Click -= mnuMenuToolsOpenPinpoint_Click;

                    mnuMenuToolsOptions.Click -= mnuMenuToolsOptions_Click;

                    mnuMenuHelpOnlineHelp.Click -= mnuMenuHelpOnlineHelp_Click;
                    mnuMenuHelpSendFeedback.Click -= mnuMenuHelpSendFeedback_Click;
                    mnuMenuHelpCheckForUpdate.Click -= mnuMenuHelpCheckForUpdate_Click;

                    mnuMenuHelpAbout.Click -= mnuMenuHelpAbout_Click;

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                    // We don't care if we can't unit hook all the event correctly
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Destructor

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            mnuMenu = new MenuStrip();
            mnuMenuFile = new ImageToolStripMenuItem();
            mnuMenuFileOpenLibrary = new ToolStripMenuItem();
            mnuMenuFileClose = new ToolStripMenuItem();
            sprMenuFile1 = new ToolStripSeparator();
            mnuMenuFileQuit = new ToolStripMenuItem();
            mnuMenuTools = new ImageToolStripMenuItem();
            mnuMenuToolsOpenReverseEngineering = new ToolStripMenuItem();
            mnuMenuToolsProfileEditor = new ToolStripMenuItem();
            mnuMenuToolsProfileEditorStartNew = new ToolStripMenuItem();
            mnuMenuToolsProfileEditorOpenExisting = new ToolStripMenuItem();
            mnuMenuToolsGapAnalysis = new ToolStripMenuItem();
            mnuMenuToolsGapAnalysisStartNew = new ToolStripMenuItem();
            mnuMenuToolsGapAnalysisOpenExisting = new ToolStripMenuItem();
            mnuMenuToolsSynchronize = new ToolStripMenuItem();
            mnuMenuToolsOpenHL7MessageValidation = new ToolStripMenuItem();
            mnuMenuToolsManageExtraContent = new ToolStripMenuItem();
            mnuMenuToolsOpenPinpoint = new ToolStripMenuItem();
            mnuMenuToolsSeparator1 = new ToolStripSeparator();
            mnuMenuToolsOptions = new ToolStripMenuItem();
            mnuMenuActions = new ImageToolStripMenuItem();
            mnuMenuHelp = new ImageToolStripMenuItem();
            mnuMenuHelpOnlineHelp = new ToolStripMenuItem();
            mnuMenuHelpSendFeedback = new ToolStripMenuItem();
            mnuMenuHelpCheckForUpdate = new ToolStripMenuItem();
            mnuMenuHelpAbout = new ToolStripMenuItem();
            panHeader = new Panel();
            panAlmevanServerStatus = new Panel();
            pictureBoxLogo = new PictureBox();
            panMenuBar = new Panel();
            panMain = new Panel();
            mnuMenu.SuspendLayout();
            panHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).BeginInit();
            panMenuBar.SuspendLayout();
            SuspendLayout();
            // 
            // mnuMenu
            // 
            resources.ApplyResources(mnuMenu, "mnuMenu");
            mnuMenu.BackColor = System.Drawing.Color.FromArgb(234, 235, 235);
            mnuMenu.GripMargin = new Padding(0);
            mnuMenu.Items.AddRange(new ToolStripItem[] { mnuMenuFile, mnuMenuTools, mnuMenuActions, mnuMenuHelp });
            mnuMenu.Name = "mnuMenu";
            mnuMenu.RenderMode = ToolStripRenderMode.Professional;
            mnuMenu.MenuActivate += mnuMenu_MenuActivate;
            // 
            // mnuMenuFile
            // 
            resources.ApplyResources(mnuMenuFile, "mnuMenuFile");
            mnuMenuFile.DropDownItems.AddRange(new ToolStripItem[] { mnuMenuFileOpenLibrary, mnuMenuFileClose, sprMenuFile1, mnuMenuFileQuit });
            mnuMenuFile.Name = "mnuMenuFile";
            // 
            // mnuMenuFileOpenLibrary
            // 
            resources.ApplyResources(mnuMenuFileOpenLibrary, "mnuMenuFileOpenLibrary");
            mnuMenuFileOpenLibrary.Name = "mnuMenuFileOpenLibrary";
            mnuMenuFileOpenLibrary.Click += mnuMenuFileOpenLibrary_Click;
            // 
            // mnuMenuFileClose
            // 
            resources.ApplyResources(mnuMenuFileClose, "mnuMenuFileClose");
            mnuMenuFileClose.Name = "mnuMenuFileClose";
            mnuMenuFileClose.Click += mnuMenuFileClose_Click;
            // 
            // sprMenuFile1
            // 
            resources.ApplyResources(sprMenuFile1, "sprMenuFile1");
            sprMenuFile1.Name = "sprMenuFile1";
            // 
            // mnuMenuFileQuit
            // 
            resources.ApplyResources(mnuMenuFileQuit, "mnuMenuFileQuit");
            mnuMenuFileQuit.Name = "mnuMenuFileQuit";
            mnuMenuFileQuit.Click += mnuMenuFileQuit_Click;
            // 
            // mnuMenuTools
            // 
            resources.ApplyResources(mnuMenuTools, "mnuMenuTools");
            mnuMenuTools.DropDownItems.AddRange(new ToolStripItem[] { mnuMenuToolsOpenReverseEngineering, mnuMenuToolsProfileEditor, mnuMenuToolsGapAnalysis, mnuMenuToolsSynchronize, mnuMenuToolsOpenHL7MessageValidation, mnuMenuToolsManageExtraContent, mnuMenuToolsOpenPinpoint, mnuMenuToolsSeparator1, mnuMenuToolsOptions });
            mnuMenuTools.Name = "mnuMenuTools";
            // 
            // mnuMenuToolsOpenReverseEngineering
            // 
            resources.ApplyResources(mnuMenuToolsOpenReverseEngineering, "mnuMenuToolsOpenReverseEngineering");
            mnuMenuToolsOpenReverseEngineering.Name = "mnuMenuToolsOpenReverseEngineering";
            mnuMenuToolsOpenReverseEngineering.Click += mnuMenuToolsOpenReverseEngineering_Click;
            // 
            // mnuMenuToolsProfileEditor
            // 
            resources.ApplyResources(mnuMenuToolsProfileEditor, "mnuMenuToolsProfileEditor");
            mnuMenuToolsProfileEditor.DropDownItems.AddRange(new ToolStripItem[] { mnuMenuToolsProfileEditorStartNew, mnuMenuToolsProfileEditorOpenExisting });
            mnuMenuToolsProfileEditor.Name = "mnuMenuToolsProfileEditor";
            mnuMenuToolsProfileEditor.DropDownOpening += mnuMenuToolsProfileEditor_DropDownOpening;
            // 
            // mnuMenuToolsProfileEditorStartNew
            // 
            resources.ApplyResources(mnuMenuToolsProfileEditorStartNew, "mnuMenuToolsProfileEditorStartNew");
            mnuMenuToolsProfileEditorStartNew.Name = "mnuMenuToolsProfileEditorStartNew";
            mnuMenuToolsProfileEditorStartNew.Click += mnuMenuToolsProfileEditorStartNew_Click;
            // 
            // mnuMenuToolsProfileEditorOpenExisting
            // 
            resources.ApplyResources(mnuMenuToolsProfileEditorOpenExisting, "mnuMenuToolsProfileEditorOpenExisting");
            mnuMenuToolsProfileEditorOpenExisting.Name = "mnuMenuToolsProfileEditorOpenExisting";
            mnuMenuToolsProfileEditorOpenExisting.Click += mnuMenuToolsProfileEditorOpenExisting_Click;
            // 
            // mnuMenuToolsGapAnalysis
            // 
            resources.ApplyResources(mnuMenuToolsGapAnalysis, "mnuMenuToolsGapAnalysis");
            mnuMenuToolsGapAnalysis.DropDownItems.AddRange(new ToolStripItem[] { mnuMenuToolsGapAnalysisStartNew, mnuMenuToolsGapAnalysisOpenExisting });
            mnuMenuToolsGapAnalysis.Name = "mnuMenuToolsGapAnalysis";
            mnuMenuToolsGapAnalysis.DropDownOpening += mnuMenuToolsGapAnalysis_DropDownOpening;
            // 
            // mnuMenuToolsGapAnalysisStartNew
            // 
            resources.ApplyResources(mnuMenuToolsGapAnalysisStartNew, "mnuMenuToolsGapAnalysisStartNew");
            mnuMenuToolsGapAnalysisStartNew.Name = "mnuMenuToolsGapAnalysisStartNew";
            mnuMenuToolsGapAnalysisStartNew.Click += mnuMenuToolsGapAnalysisStartNew_Click;
            // 
            // mnuMenuToolsGapAnalysisOpenExisting
            // 
            resources.ApplyResources(mnuMenuToolsGapAnalysisOpenExisting, "mnuMenuToolsGapAnalysisOpenExisting");
            mnuMenuToolsGapAnalysisOpenExisting.Name = "mnuMenuToolsGapAnalysisOpenExisting";
            mnuMenuToolsGapAnalysisOpenExisting.Click += mnuMenuToolsGapAnalysisOpenExisting_Click;
            // 
            // mnuMenuToolsSynchronize
            // 
            resources.ApplyResources(mnuMenuToolsSynchronize, "mnuMenuToolsSynchronize");
            mnuMenuToolsSynchronize.Name = "mnuMenuToolsSynchronize";
            mnuMenuToolsSynchronize.Click += mnuMenuToolsSynchronize_Click;
            // 
            // mnuMenuToolsOpenHL7MessageValidation
            // 
            resources.ApplyResources(mnuMenuToolsOpenHL7MessageValidation, "mnuMenuToolsOpenHL7MessageValidation");
            mnuMenuToolsOpenHL7MessageValidation.Name = "mnuMenuToolsOpenHL7MessageValidation";
            mnuMenuToolsOpenHL7MessageValidation.Click += mnuMenuToolsOpenHL7MessageValidation_Click;
            // 
            // mnuMenuToolsManageExtraContent
            // 
            resources.ApplyResources(mnuMenuToolsManageExtraContent, "mnuMenuToolsManageExtraContent");
            mnuMenuToolsManageExtraContent.Name = "mnuMenuToolsManageExtraContent";
            mnuMenuToolsManageExtraContent.Click += mnuMenuToolsManageExtraContent_Click;
            // 
            // mnuMenuToolsOpenPinpoint
            // 
            resources.ApplyResources(mnuMenuToolsOpenPinpoint, "mnuMenuToolsOpenPinpoint");
            mnuMenuToolsOpenPinpoint.Name = "mnuMenuToolsOpenPinpoint";
            mnuMenuToolsOpenPinpoint.Click += mnuMenuToolsOpenPinpoint_Click;
            // 
            // mnuMenuToolsSeparator1
            // 
            resources.ApplyResources(mnuMenuToolsSeparator1, "mnuMenuToolsSeparator1");
            mnuMenuToolsSeparator1.Name = "mnuMenuToolsSeparator1";
            // 
            // mnuMenuToolsOptions
            // 
            resources.ApplyResources(mnuMenuToolsOptions, "mnuMenuToolsOptions");
            mnuMenuToolsOptions.Name = "mnuMenuToolsOptions";
            mnuMenuToolsOptions.Click += mnuMenuToolsOptions_Click;
            // 
            // mnuMenuActions
            // 
            resources.ApplyResources(mnuMenuActions, "mnuMenuActions");
            mnuMenuActions.Name = "mnuMenuActions";
            // 
            // mnuMenuHelp
            // 
            resources.ApplyResources(mnuMenuHelp, "mnuMenuHelp");
            mnuMenuHelp.DropDownItems.AddRange(new ToolStripItem[] { mnuMenuHelpOnlineHelp, mnuMenuHelpSendFeedback, mnuMenuHelpCheckForUpdate, mnuMenuHelpAbout });
            mnuMenuHelp.Name = "mnuMenuHelp";
            // 
            // mnuMenuHelpOnlineHelp
            // 
            resources.ApplyResources(mnuMenuHelpOnlineHelp, "mnuMenuHelpOnlineHelp");
            mnuMenuHelpOnlineHelp.Name = "mnuMenuHelpOnlineHelp";
            mnuMenuHelpOnlineHelp.Click += mnuMenuHelpOnlineHelp_Click;
            // 
            // mnuMenuHelpSendFeedback
            // 
            resources.ApplyResources(mnuMenuHelpSendFeedback, "mnuMenuHelpSendFeedback");
            mnuMenuHelpSendFeedback.Name = "mnuMenuHelpSendFeedback";
            mnuMenuHelpSendFeedback.Click += mnuMenuHelpSendFeedback_Click;
            // 
            // mnuMenuHelpCheckForUpdate
            // 
            resources.ApplyResources(mnuMenuHelpCheckForUpdate, "mnuMenuHelpCheckForUpdate");
            mnuMenuHelpCheckForUpdate.Name = "mnuMenuHelpCheckForUpdate";
            mnuMenuHelpCheckForUpdate.Click += mnuMenuHelpCheckForUpdate_Click;
            // 
            // mnuMenuHelpAbout
            // 
            resources.ApplyResources(mnuMenuHelpAbout, "mnuMenuHelpAbout");
            mnuMenuHelpAbout.Name = "mnuMenuHelpAbout";
            mnuMenuHelpAbout.Click += mnuMenuHelpAbout_Click;
            // 
            // panHeader
            // 
            panHeader.BackColor = System.Drawing.Color.White;
            panHeader.Controls.Add(panAlmevanServerStatus);
            panHeader.Controls.Add(pictureBoxLogo);
            resources.ApplyResources(panHeader, "panHeader");
            panHeader.Name = "panHeader";
            // 
            // panAlmevanServerStatus
            // 
            resources.ApplyResources(panAlmevanServerStatus, "panAlmevanServerStatus");
            panAlmevanServerStatus.Name = "panAlmevanServerStatus";
            // 
            // pictureBoxLogo
            // 
            resources.ApplyResources(pictureBoxLogo, "pictureBoxLogo");
            pictureBoxLogo.Name = "pictureBoxLogo";
            pictureBoxLogo.TabStop = false;
            // 
            // panMenuBar
            // 
            resources.ApplyResources(panMenuBar, "panMenuBar");
            panMenuBar.BackColor = System.Drawing.Color.White;
            panMenuBar.Controls.Add(mnuMenu);
            panMenuBar.Name = "panMenuBar";
            // 
            // panMain
            // 
            resources.ApplyResources(panMain, "panMain");
            panMain.Name = "panMain";
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(panMain);
            Controls.Add(panHeader);
            Controls.Add(panMenuBar);
            Name = "Main";
            UseAutoSizeSetting = true;
            mnuMenu.ResumeLayout(false);
            mnuMenu.PerformLayout();
            panHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).EndInit();
            panMenuBar.ResumeLayout(false);
            panMenuBar.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
