namespace Almevan.Pinpoint.Shared
{
    using Almevan.Pinpoint.Shared.Presentation;
    using Almevan.Shared;
    using Almevan.Shared.HL7.UI.Presentation;
    using Almevan.Shared.UI;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.UI.Util;
    using Almevan.Shared.Util;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class SearchAndFilterControl : GenericDialogControl, Almevan.Pinpoint.Shared.Presentation.ISearchAndFilterControlView
    {
        public event System.EventHandler<System.EventArgs> MenuFile_DropDownOpening;
        public event System.EventHandler<System.EventArgs> New_Clicked;
        public event System.EventHandler<System.EventArgs> OpenMessage_Clicked;
        public event System.EventHandler<System.EventArgs> OpenSearchAndFilterSettings_Clicked;
        public event System.EventHandler<System.EventArgs> SaveMessage_Clicked;
        public event System.EventHandler<System.EventArgs> SaveSearchAndFilterSettings_Clicked;
        public event System.EventHandler<System.EventArgs> OpenFind_Clicked;
        public event System.EventHandler<System.EventArgs> OpenReplace_Clicked;
        public event System.EventHandler<System.EventArgs> MessagePlayer_Clicked;
        public event System.EventHandler<System.EventArgs> OpenOptions_Clicked;
        public event System.EventHandler<System.EventArgs> OpenOnlineHelp_Clicked;
        public event System.EventHandler<System.EventArgs> OpenSendFeedback_Clicked;
        public event System.EventHandler<System.EventArgs> CheckForUpdate_Clicked;
        public event System.EventHandler<System.EventArgs> OpenAboutBox_Clicked;
        public event System.EventHandler<System.EventArgs> HL7ReferenceSelector_LoadingCancel_Clicked;
        public event System.EventHandler<ObjectEventArgs> OpenLogFileRecentFile_Clicked;
        public event System.EventHandler<ObjectEventArgs> OpenSearchAndFilterSettingsRecentFile_Clicked;

        private SearchAndFilterControlPresenter _presenter;
        private LogFilterSelectionModel _logFilterReference;
        private bool _isFilterChanged;
        private bool _handleClose;

        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initial load
        /// </summary>
        public SearchAndFilterControl(SearchAndFilterControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();
            ProgressUtil.Cancel_Clicked += new System.EventHandler<EventArgs>(ProgressUtil_Cancel_Clicked);
            _presenter.RegisterView(this, Almevan.Pinpoint.Shared.Resources.Resource.ResourceManager);
        }

        private void ProgressUtil_Cancel_Clicked(object sender, EventArgs e)
        {
            this.OnHL7ReferenceSelector_LoadingCancel_Clicked(sender, e);
        }


        protected void OnHL7ReferenceSelector_LoadingCancel_Clicked(object sender, EventArgs e)
        {
            if (HL7ReferenceSelector_LoadingCancel_Clicked != null)
            {
                HL7ReferenceSelector_LoadingCancel_Clicked.Invoke(sender, e);
            }
        }
 
        #region Events Handler

        private void mnuMenuFile_DropDownOpening(object sender, System.EventArgs e)
        {
            this.OnMenuFile_DropDownOpening(sender, e);
        }

        private void mnuMenuFileNew_Click(object sender, System.EventArgs e)
        {
            this.OnNew_Clicked(sender, e);
        }

        private void mnuMenuFileOpenMessage_Click(object sender, System.EventArgs e)
        {
            this.OnOpenMessage_Clicked(sender, e);
        }

        private void mnuMenuFileOpenSearchAndFilterSettings_Click(object sender, System.EventArgs e)
        {
            this.OnOpenSearchAndFilterSettings_Clicked(sender, e);
        }

        private void mnuMenuFileSaveMessage_Click(object sender, System.EventArgs e)
        {
            this.OnSaveMessage_Clicked(sender, e);
        }

        private void mnuMenuFileSaveSearchAndFilterSettings_Click(object sender, System.EventArgs e)
        {
            this.OnSaveSearchAndFilterSettings_Clicked(sender, e);
        }

        private void mnuMenuFileQuit_Click(object sender, System.EventArgs e)
        {
            try
            {
                CloseForm();
            }
            catch (System.Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void mnuMenuToolsFind_Click(object sender, System.EventArgs e)
        {
            this.OnOpenFind_Clicked(sender, e);
        }

        private void mnuMenuToolsReplace_Click(object sender, System.EventArgs e)
        {
            this.OnOpenReplace_Clicked(sender, e);
        }

        private void mnuMenuToolsMessagePlayer_Click(object sender, System.EventArgs e)
        {
            this.OnMessagePlayer_Clicked(sender, e);
        }

        private void mnuMenuToolsOptions_Click(object sender, System.EventArgs e)
        {
            this.OnOpenOptions_Clicked(sender, e);
        }

        private void mnuMenuHelpOnlineHelp_Click(object sender, System.EventArgs e)
        {
            this.OnOpenOnlineHelp_Clicked(sender, e);
        }

        private void mnuMenuHelpSendFeedback_Click(object sender, System.EventArgs e)
        {
            this.OnOpenSendFeedback_Clicked(sender, e);
        }

        private void mnuMenuHelpCheckForUpdate_Click(object sender, System.EventArgs e)
        {
            this.OnCheckForUpdate_Clicked(sender, e);
        }

        private void mnuMenuHelpAbout_Click(object sender, System.EventArgs e)
        {
            this.OnOpenAboutBox_Clicked(sender, e);
        }

        private void mnuMenuFileLogFileRecentFile_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            
            this.OnOpenLogFileRecentFile_Clicked(sender, new ObjectEventArgs(menuItem.Text));
        }

        private void mnuMenuFileSearchAndFilterSettingsRecentFile_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            
            this.OnOpenSearchAndFilterSettingsRecentFile_Clicked(sender, new ObjectEventArgs(menuItem.Text));
        }

        /// <summary>
        /// Fire event MenuFile_DropDownOpening.
        /// </summary>
        protected void OnMenuFile_DropDownOpening(object sender, System.EventArgs e)
        {
            if (this.MenuFile_DropDownOpening != null)
            {
                this.MenuFile_DropDownOpening(sender, e);
            }
        }

        /// <summary>
        /// Fire event New_Clicked.
        /// </summary>
        protected void OnNew_Clicked(object sender, System.EventArgs e)
        {
            if (this.New_Clicked != null)
            {
                this.New_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event OpenMessage_Clicked.
        /// </summary>
        protected void OnOpenMessage_Clicked(object sender, System.EventArgs e)
        {
            if (this.OpenMessage_Clicked != null)
            {
                this.OpenMessage_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event OpenSearchAndFilterSettings_Clicked.
        /// </summary>
        protected void OnOpenSearchAndFilterSettings_Clicked(object sender, EventArgs e)
        {
            if (this.OpenSearchAndFilterSettings_Clicked != null)
            {
                this.OpenSearchAndFilterSettings_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event SaveMessage_Clicked.
        /// </summary>
        protected void OnSaveMessage_Clicked(object sender, System.EventArgs e)
        {
            if (this.SaveMessage_Clicked != null)
            {
                this.SaveMessage_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event SaveSearchAndFilterSettings_Clicked.
        /// </summary>
        protected void OnSaveSearchAndFilterSettings_Clicked(object sender, EventArgs e)
        {
            if (this.SaveSearchAndFilterSettings_Clicked != null)
            {
                this.SaveSearchAndFilterSettings_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event OpenFind_Clicked.
        /// </summary>
        protected void OnOpenFind_Clicked(object sender, EventArgs e)
        {
            if (this.OpenFind_Clicked != null)
            {
                this.OpenFind_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event OpenReplace_Clicked.
        /// </summary>
        protected void OnOpenReplace_Clicked(object sender, EventArgs e)
        {
            if (this.OpenReplace_Clicked != null)
            {
                this.OpenReplace_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event MessagePlayer_Clicked.
        /// </summary>
        protected void OnMessagePlayer_Clicked(object sender, System.EventArgs e)
        {
            if (this.MessagePlayer_Clicked != null)
            {
                this.MessagePlayer_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event OpenOptions_Clicked.
        /// </summary>
        protected void OnOpenOptions_Clicked(object sender, System.EventArgs e)
        {
            if (this.OpenOptions_Clicked != null)
            {
                this.OpenOptions_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event OpenOnlineHelp_Clicked.
        /// </summary>
        protected void OnOpenOnlineHelp_Clicked(object sender, System.EventArgs e)
        {
            if (this.OpenOnlineHelp_Clicked != null)
            {
                this.OpenOnlineHelp_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event OpenSendFeedback_Clicked.
        /// </summary>
        protected void OnOpenSendFeedback_Clicked(object sender, EventArgs e)
        {
            if (this.OpenSendFeedback_Clicked != null)
            {
                this.OpenSendFeedback_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event CheckForUpdate_Clicked.
        /// </summary>
        protected void OnCheckForUpdate_Clicked(object sender, System.EventArgs e)
        {
            if (this.CheckForUpdate_Clicked != null)
            {
                this.CheckForUpdate_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event OpenAboutBox_Clicked.
        /// </summary>
        protected void OnOpenAboutBox_Clicked(object sender, System.EventArgs e)
        {
            if (this.OpenAboutBox_Clicked != null)
            {
                this.OpenAboutBox_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event OpenLogFileRecentFile_Clicked.
        /// </summary>
        protected void OnOpenLogFileRecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            if (this.OpenLogFileRecentFile_Clicked != null)
            {
                this.OpenLogFileRecentFile_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fire event OpenSearchAndFilterSettingsRecentFile_Clicked.
        /// </summary>
        private void OnOpenSearchAndFilterSettingsRecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            if (this.OpenSearchAndFilterSettingsRecentFile_Clicked != null)
            {
                this.OpenSearchAndFilterSettingsRecentFile_Clicked(sender, e);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Set or retrieve IsFilterChanged value
        /// </summary>
        public bool IsFilterChanged
        {
            get { return _isFilterChanged; }
            set { _isFilterChanged = value; }
        }

        /// <summary>
        /// Sets flag which instructs whether Save Result button should be enabled
        /// </summary>
        public bool SaveResultEnabled
        {
            set { this.mnuMenuFileSaveMessage.Enabled = value; }
        }

        /// <summary>
        /// Sets flag which instructs whether the ReplaceTool should be availables
        /// </summary>
        public bool ReplaceEnabled
        {
            set { this.mnuMenuToolsReplace.Visible = value; }
        }

        /// <summary>
        /// Get or sets the LogFilterReference
        /// </summary>
       
        public LogFilterSelectionModel LogFilterReference
        {
            get { return _logFilterReference; }
            set
            {
                _logFilterReference = value;
                ResetAllBindings();
            }
        }

        public List<string> LogFileRecentFiles
        {
            set
            {
                this.mnuMenuFileRecentMessage.Available = value.Count > 0;
                mnuMenuFileSeparator1.Available = this.mnuMenuFileRecentMessage.Available || this.mnuMenuFileRecentSearchAndFilterSettings.Available;
                MenuUtil.UpdateRecentFiles(this.mnuMenuFileRecentMessage, value, 
                    new EventHandler(mnuMenuFileLogFileRecentFile_Click), null, null);
            }
        }

        public List<string> SearchAndFilterSettingsRecentFiles
        {
            set
            {
                this.mnuMenuFileRecentSearchAndFilterSettings.Available = value.Count > 0;
                this.mnuMenuFileSeparator1.Available = this.mnuMenuFileRecentMessage.Available || this.mnuMenuFileRecentSearchAndFilterSettings.Available;
                MenuUtil.UpdateRecentFiles(this.mnuMenuFileRecentSearchAndFilterSettings, value,
                    new EventHandler(mnuMenuFileSearchAndFilterSettingsRecentFile_Click), null, null);
            }
        }

        /// <summary>
        /// Close Form of this control
        /// </summary>
        public void CloseParentForm()
        {
            _handleClose = true;
            this.CloseForm();
        }

        /// <summary>
        /// Show InformationBox
        /// </summary>
        public InformationBoxPresenter ShowInformationBox(ToolTipType toolTipType, StringPart[] stringParts)
        {
            var informationBoxPresenter = new InformationBoxPresenter(toolTipType);
            var informationBox = new InformationBox(informationBoxPresenter, this.panInfo.Size, 25);
            informationBox.StringParts = stringParts;
            this.AddInformationBox(informationBox);
            return informationBoxPresenter;
        }
        /// <summary>
        /// Hide InformationBox
        /// </summary>
        public void HideInformationBox()
        {
            foreach (var control in CollectionUtil.GetListFromEnumerator<Control>(this.panInfo.Controls.GetEnumerator()))
            {
                control.Dispose();
            }
            this.panInfo.Controls.Clear();
        }

        public OptionPresenter ShowToolOptionDialog()
        {
            return NavigationManager.Instance.ShowToolOptionDialog(this.TopForm);
        }

        public LogFilterSelectorControlPresenter ShowLogFilterSelector()
        {
            return NavigationManager.Instance.ShowLogFilterSelector(this);
        }

        public HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data)
        {
            return NavigationManager.Instance.ShowHL7ReferenceSelector(data, this.TopForm);
        }

        public void ChangeControl(Control control)
        {
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
				foreach (var c in new System.Collections.Generic.List<Control>(CollectionUtil.GetListFromEnumerator<Control>(this.panMain.Controls.GetEnumerator())))
                {
                    if (c.GetType() == control.GetType())
                    {
                        c.Dispose();
                        this.panMain.Controls.Remove(c);
                    }
                }
                this.panMain.Controls.Add(control);
            }
        }

        /// <summary>
        /// Set visibility of menu items
        /// </summary>
        public void SetMenuVisibility(bool pinpointWebServiceVisible, bool messagePlayerEnabled, bool helpVisible)
        {
            mnuMenu.SuspendLayout();

            mnuMenuFileExport.Available = pinpointWebServiceVisible;
            mnuMenuFileSeparator2.Available = pinpointWebServiceVisible;
            mnuMenuToolsMessagePlayer.Available = messagePlayerEnabled;
            mnuMenuHelp.Available = helpVisible;

            mnuMenu.ResumeLayout();
        }

        #endregion

        #region Private Methods

        private void InitializeDisplay()
        {
            this.mnuMenu.Renderer = MenuRenderer.Instance;

            //adapt menu text according the active edition
            if (!Almevan.Shared.ApplicationContext.Instance.IsWorkgroupEdition)
            {
                mnuMenuFileQuit.Text = ResourceUtil.GetResource(Almevan.Pinpoint.Shared.Resources.Resource.ResourceManager, "lblSearchAndFilterControl_Quit");
            }

        }

        /// <summary>
        /// Add InformationBox
        /// </summary>
        private void AddInformationBox(InformationBox informationBox)
        {
            if (informationBox != null)
            {
                this.SuspendLayout();
                this.HideInformationBox();
                informationBox.Location = new System.Drawing.Point(10, 0);
                this.panInfo.Controls.Add(informationBox);
                this.ResumeLayout();
                this.panInfo.SizeChanged += new System.EventHandler(informationBox.panelInfo_SizeChanged);
            }
        }


        private void ClearAllBindings()
        {
            this.mnuMenuToolsReplace.DataBindings.Clear();
        }

        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (this.LogFilterReference != null)
            {
                mnuMenuToolsReplace.DataBindings.Add(new NegateBinding("Available", this.LogFilterReference, LogReferenceSelectionModel.PROPERTY_LOW_MEMORY_USAGE_MODE_ENABLED, DataSourceUpdateMode.OnPropertyChanged));
                mnuMenuToolsReplace.DataBindings.Add(new NegateBinding("Enabled", this.LogFilterReference, LogReferenceSelectionModel.PROPERTY_LOW_MEMORY_USAGE_MODE_ENABLED, DataSourceUpdateMode.OnPropertyChanged));
            }
        }

        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ClearAllBindings();

                    ProgressUtil.Cancel_Clicked -= new System.EventHandler<EventArgs>(ProgressUtil_Cancel_Clicked);
                    MenuUtil.UnbindEvent(mnuMenuFileRecentMessage, new EventHandler(this.mnuMenuFileLogFileRecentFile_Click));
                    MenuUtil.UnbindEvent(mnuMenuFileRecentSearchAndFilterSettings, new EventHandler(this.mnuMenuFileSearchAndFilterSettingsRecentFile_Click));

                    this.mnuMenuFile.DropDownOpening -= new System.EventHandler(this.mnuMenuFile_DropDownOpening);
                    this.mnuMenuFileNew.Click -= new System.EventHandler(this.mnuMenuFileNew_Click);
                    this.mnuMenuFileOpenMessage.Click -= new System.EventHandler(this.mnuMenuFileOpenMessage_Click);
                    this.mnuMenuFileOpenSearchAndFilterSettings.Click -= new System.EventHandler(this.mnuMenuFileOpenSearchAndFilterSettings_Click);
                    this.mnuMenuFileSaveMessage.Click -= new System.EventHandler(this.mnuMenuFileSaveMessage_Click);
                    this.mnuMenuFileSaveSearchAndFilterSettings.Click -= new System.EventHandler(this.mnuMenuFileSaveSearchAndFilterSettings_Click);
                    this.mnuMenuFileQuit.Click -= new System.EventHandler(this.mnuMenuFileQuit_Click);
                    this.mnuMenuToolsFind.Click -= new System.EventHandler(this.mnuMenuToolsFind_Click);
                    this.mnuMenuToolsReplace.Click -= new System.EventHandler(this.mnuMenuToolsReplace_Click);
                    this.mnuMenuToolsMessagePlayer.Click -= new System.EventHandler(this.mnuMenuToolsMessagePlayer_Click);
                    this.mnuMenuToolsOptions.Click -= new System.EventHandler(this.mnuMenuToolsOptions_Click);
                    this.mnuMenuHelpOnlineHelp.Click -= new System.EventHandler(this.mnuMenuHelpOnlineHelp_Click);
                    this.mnuMenuHelpSendFeedback.Click -= new System.EventHandler(this.mnuMenuHelpSendFeedback_Click);
                    this.mnuMenuHelpCheckForUpdate.Click -= new System.EventHandler(this.mnuMenuHelpCheckForUpdate_Click);
                    this.mnuMenuHelpAbout.Click -= new System.EventHandler(this.mnuMenuHelpAbout_Click);

                    if (_presenter != null)
                    {
                        this._presenter.UnregisterView();
                    }
                    this._logFilterReference = null;
                    this.panMain.Dispose();
                    this.panMain = null;
                }
                catch { }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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
            this.mnuMenuFileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuTools = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuToolsFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuToolsReplace = new Almevan.Shared.UI.CxToolStripMenuItem();
            this.mnuMenuToolsMessagePlayer = new System.Windows.Forms.ToolStripMenuItem();
            this.sprMenuTools1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelp = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuHelpOnlineHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpSendFeedback = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpCheckForUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.panMain = new System.Windows.Forms.Panel();
            this.panInfo = new System.Windows.Forms.Panel();
            this.panEmptySpaceUnderMenu = new System.Windows.Forms.Panel();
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
            this.mnuMenuTools,
            this.mnuMenuHelp});
            this.mnuMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.mnuMenu.Location = new System.Drawing.Point(0, 0);
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.Padding = new System.Windows.Forms.Padding(0);
            this.mnuMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mnuMenu.Size = new System.Drawing.Size(1008, 20);
            this.mnuMenu.TabIndex = 4;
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
            this.mnuMenuFileSeparator2,
            this.mnuMenuFileExport,
            this.mnuMenuFileSeparator3,
            this.mnuMenuFileQuit});
            this.mnuMenuFile.Name = "mnuMenuFile";
            this.mnuMenuFile.Size = new System.Drawing.Size(56, 20);
            this.mnuMenuFile.Text = "FILE";
            this.mnuMenuFile.DropDownOpening += new System.EventHandler(this.mnuMenuFile_DropDownOpening);
            // 
            // mnuMenuFileNew
            // 
            this.mnuMenuFileNew.AccessibleName = "mnuMenuFileNew";
            this.mnuMenuFileNew.Name = "mnuMenuFileNew";
            this.mnuMenuFileNew.Size = new System.Drawing.Size(316, 22);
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
            this.mnuMenuFileOpen.Size = new System.Drawing.Size(316, 22);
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
            this.mnuMenuFileSave.Size = new System.Drawing.Size(316, 22);
            this.mnuMenuFileSave.Text = "Save";
            // 
            // mnuMenuFileSaveMessage
            // 
            this.mnuMenuFileSaveMessage.AccessibleName = "mnuMenuFileSaveMessage";
            this.mnuMenuFileSaveMessage.Enabled = false;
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
            this.mnuMenuFileSeparator1.Size = new System.Drawing.Size(313, 6);
            // 
            // mnuMenuFileRecentMessage
            // 
            this.mnuMenuFileRecentMessage.AccessibleName = "mnuMenuFileRecentMessage";
            this.mnuMenuFileRecentMessage.Name = "mnuMenuFileRecentMessage";
            this.mnuMenuFileRecentMessage.Size = new System.Drawing.Size(316, 22);
            this.mnuMenuFileRecentMessage.Text = "Recent Messages";
            // 
            // mnuMenuFileRecentSearchAndFilterSettings
            // 
            this.mnuMenuFileRecentSearchAndFilterSettings.AccessibleName = "mnuMenuFileRecentSearchAndFilterSettings";
            this.mnuMenuFileRecentSearchAndFilterSettings.Name = "mnuMenuFileRecentSearchAndFilterSettings";
            this.mnuMenuFileRecentSearchAndFilterSettings.Size = new System.Drawing.Size(316, 22);
            this.mnuMenuFileRecentSearchAndFilterSettings.Text = "Recent Search and Filter Rules";
            // 
            // mnuMenuFileSeparator2
            // 
            this.mnuMenuFileSeparator2.AccessibleName = "mnuMenuFileSeparator2";
            this.mnuMenuFileSeparator2.Name = "mnuMenuFileSeparator2";
            this.mnuMenuFileSeparator2.Size = new System.Drawing.Size(313, 6);
            // 
            // mnuMenuFileExport
            // 
            this.mnuMenuFileExport.AccessibleName = "mnuMenuFileExport";
            this.mnuMenuFileExport.Enabled = false;
            this.mnuMenuFileExport.Name = "mnuMenuFileExport";
            this.mnuMenuFileExport.Size = new System.Drawing.Size(316, 22);
            this.mnuMenuFileExport.Text = "Export Search and Filter Rules to WebService...";
            this.mnuMenuFileExport.Visible = false;
            // 
            // mnuMenuFileSeparator3
            // 
            this.mnuMenuFileSeparator3.AccessibleName = "mnuMenuFileSeparator3";
            this.mnuMenuFileSeparator3.Name = "mnuMenuFileSeparator3";
            this.mnuMenuFileSeparator3.Size = new System.Drawing.Size(313, 6);
            // 
            // mnuMenuFileQuit
            // 
            this.mnuMenuFileQuit.AccessibleName = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.Name = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.Size = new System.Drawing.Size(316, 22);
            this.mnuMenuFileQuit.Text = "Close";
            this.mnuMenuFileQuit.Click += new System.EventHandler(this.mnuMenuFileQuit_Click);
            // 
            // mnuMenuTools
            // 
            this.mnuMenuTools.AccessibleName = "mnuMenuTools";
            this.mnuMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuToolsFind,
            this.mnuMenuToolsReplace,
            this.mnuMenuToolsMessagePlayer,
            this.sprMenuTools1,
            this.mnuMenuToolsOptions});
            this.mnuMenuTools.Name = "mnuMenuTools";
            this.mnuMenuTools.Size = new System.Drawing.Size(70, 20);
            this.mnuMenuTools.Text = "TOOLS";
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
            // mnuMenuToolsMessagePlayer
            // 
            this.mnuMenuToolsMessagePlayer.AccessibleName = "mnuMenuToolsMessagePlayer";
            this.mnuMenuToolsMessagePlayer.Name = "mnuMenuToolsMessagePlayer";
            this.mnuMenuToolsMessagePlayer.Size = new System.Drawing.Size(167, 22);
            this.mnuMenuToolsMessagePlayer.Text = "Message Player...";
            this.mnuMenuToolsMessagePlayer.Click += new System.EventHandler(this.mnuMenuToolsMessagePlayer_Click);
            // 
            // sprMenuTools1
            // 
            this.sprMenuTools1.AccessibleName = "sprMenuTools1";
            this.sprMenuTools1.Name = "sprMenuTools1";
            this.sprMenuTools1.Size = new System.Drawing.Size(164, 6);
            // 
            // mnuMenuToolsOptions
            // 
            this.mnuMenuToolsOptions.AccessibleName = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Name = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Size = new System.Drawing.Size(167, 22);
            this.mnuMenuToolsOptions.Text = "Options...";
            this.mnuMenuToolsOptions.Click += new System.EventHandler(this.mnuMenuToolsOptions_Click);
            // 
            // mnuMenuHelp
            // 
            this.mnuMenuHelp.AccessibleName = "mnuMenuHelp";
            this.mnuMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuHelpOnlineHelp,
            this.mnuMenuHelpSendFeedback,
            this.mnuMenuHelpCheckForUpdate,
            this.mnuMenuHelpAbout});
            this.mnuMenuHelp.Name = "mnuMenuHelp";
            this.mnuMenuHelp.Size = new System.Drawing.Size(73, 20);
            this.mnuMenuHelp.Text = "ABOUT";
            // 
            // mnuMenuHelpOnlineHelp
            // 
            this.mnuMenuHelpOnlineHelp.AccessibleName = "mnuMenuHelpOnlineHelp";
            this.mnuMenuHelpOnlineHelp.Name = "mnuMenuHelpOnlineHelp";
            this.mnuMenuHelpOnlineHelp.Size = new System.Drawing.Size(206, 22);
            this.mnuMenuHelpOnlineHelp.Text = "Online Help...";
            this.mnuMenuHelpOnlineHelp.Click += new System.EventHandler(this.mnuMenuHelpOnlineHelp_Click);
            // 
            // mnuMenuHelpSendFeedback
            // 
            this.mnuMenuHelpSendFeedback.AccessibleName = "mnuMenuHelpSendFeedback";
            this.mnuMenuHelpSendFeedback.Name = "mnuMenuHelpSendFeedback";
            this.mnuMenuHelpSendFeedback.Size = new System.Drawing.Size(206, 22);
            this.mnuMenuHelpSendFeedback.Text = "Send Feedback...";
            this.mnuMenuHelpSendFeedback.Click += new System.EventHandler(this.mnuMenuHelpSendFeedback_Click);
            // 
            // mnuMenuHelpCheckForUpdate
            // 
            this.mnuMenuHelpCheckForUpdate.AccessibleName = "mnuMenuHelpCheckForUpdate";
            this.mnuMenuHelpCheckForUpdate.Name = "mnuMenuHelpCheckForUpdate";
            this.mnuMenuHelpCheckForUpdate.Size = new System.Drawing.Size(206, 22);
            this.mnuMenuHelpCheckForUpdate.Text = "Check for Updates";
            this.mnuMenuHelpCheckForUpdate.Click += new System.EventHandler(this.mnuMenuHelpCheckForUpdate_Click);
            // 
            // mnuMenuHelpAbout
            // 
            this.mnuMenuHelpAbout.AccessibleName = "mnuMenuHelpAbout";
            this.mnuMenuHelpAbout.Name = "mnuMenuHelpAbout";
            this.mnuMenuHelpAbout.Size = new System.Drawing.Size(206, 22);
            this.mnuMenuHelpAbout.Text = "About Almevan Pinpoint...";
            this.mnuMenuHelpAbout.Click += new System.EventHandler(this.mnuMenuHelpAbout_Click);
            // 
            // panMain
            // 
            this.panMain.AccessibleName = "panMainLiquid";
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(0, 45);
            this.panMain.Margin = new System.Windows.Forms.Padding(0);
            this.panMain.Name = "panMain";
            this.panMain.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panMain.Size = new System.Drawing.Size(1008, 665);
            this.panMain.TabIndex = 5;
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
            this.panInfo.TabIndex = 3;
            // 
            // panEmptySpaceUnderMenu
            // 
            this.panEmptySpaceUnderMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panEmptySpaceUnderMenu.Location = new System.Drawing.Point(0, 20);
            this.panEmptySpaceUnderMenu.Name = "panEmptySpaceUnderMenu";
            this.panEmptySpaceUnderMenu.Size = new System.Drawing.Size(1008, 20);
            this.panEmptySpaceUnderMenu.TabIndex = 0;
            // 
            // SearchAndFilterControl
            // 
            this.AccessibleName = "SearchAndFilterControl";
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

        private System.Windows.Forms.MenuStrip mnuMenu;
        private ImageToolStripMenuItem mnuMenuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpenMessage;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveMessage;
        private System.Windows.Forms.ToolStripSeparator mnuMenuFileSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileExport;
        private System.Windows.Forms.ToolStripSeparator mnuMenuFileSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileQuit;
        private ImageToolStripMenuItem mnuMenuTools;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuToolsFind;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuToolsMessagePlayer;
        private System.Windows.Forms.ToolStripSeparator sprMenuTools1;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuToolsOptions;
        private ImageToolStripMenuItem mnuMenuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpOnlineHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpSendFeedback;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpCheckForUpdate;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpAbout;
        private System.Windows.Forms.Panel panMain;
        private System.Windows.Forms.Panel panInfo;
        private CxToolStripMenuItem mnuMenuToolsReplace;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSave;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpenSearchAndFilterSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveSearchAndFilterSettings;
        private ToolStripMenuItem mnuMenuFileRecentMessage;
        private ToolStripMenuItem mnuMenuFileRecentSearchAndFilterSettings;
        private ToolStripSeparator mnuMenuFileSeparator3;
        private Panel panEmptySpaceUnderMenu;
        private ToolStripMenuItem mnuMenuFileNew;
    }
}
