/*
 * Hosts the menu strip and main panel of the HL7 de-identification screen and acts as a passive
 * view for its presenter. Menu clicks are passed on unchanged as public events for the presenter
 * to handle. The presenter drives the view back through write-only properties that enable, show or
 * fill menu items, and through Show methods that open dialogs via the navigation managers. The
 * constructor builds the menus, subscribes to the shared progress cancel event and registers with
 * the presenter; CloseCloak and Dispose undo these links. ChangeControl swaps what the main panel
 * displays.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Cloak.Common.Presentation;
using Almevan.Cloak.Shared.Presentation;
using Almevan.Cloak.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using ConfigureWebServicePresenter = Almevan.Cloak.Common.Presentation.ConfigureWebServicePresenter;

namespace Almevan.Cloak.Shared
{
    /// <summary>
    /// HL7 de-identification control of Cloak (and of Workgroup's de-identification window): the menus of the
    /// rules and of the message log, and the log de-identifier (rules, messages before and after) in its main panel.
    /// </summary>
    public class DeIdentificationControl : GenericDialogControl, IDeIdentificationControl
    {
        #region Private Attributes

        /// <summary>
        /// Set once by the constructor and used at disposal to unregister this view; a null check
        /// there guards the unregister call.
        /// </summary>
        private DeIdentificationControlPresenter _presenter;
        /// <summary>
        /// Only stored and returned by the LogDeIdentifier property; nothing else in this class
        /// reads it.
        /// </summary>
        private LogDeIdentifierModel _logDeIdentifier;

        /// <summary>
        /// Disposed in Dispose only when not null; nothing in this class assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructors

        public DeIdentificationControl(DeIdentificationControlPresenter presenter, string title)
        {
            _presenter = presenter;

            // The menu items must exist before anything touches them, so InitializeComponent runs
            // before the renderer is applied and before the presenter sees the view.
            InitializeComponent();
            InitializeDisplay();
            this.Text = title;
            // ProgressUtil.Cancel_Clicked is static, so this subscription keeps the control
            // reachable until it is removed again in CloseCloak or Dispose.
            ProgressUtil.Cancel_Clicked += ProgressUtil_Cancel_Clicked;
            // Registration comes last, so anything the presenter does with the view during
            // registration finds the menus built and the title set.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Controller Events Handlers

        /// <summary>
        /// Turns a cancel on the shared progress display into this view's
        /// HL7ReferenceSelector_LoadingCancel_Clicked event.
        /// </summary>
        private void ProgressUtil_Cancel_Clicked(object sender, EventArgs e)
        {
            OnHL7ReferenceSelector_LoadingCancel_Clicked(sender, e);
        }

        private void mnuMenuFile_DropDownOpening(object sender, EventArgs e)
        {
            OnMenuFile_DropDownOpening(sender, e);
        }

        private void mnuMenuFile_RecentMessage_Clicked(object sender, EventArgs e)
        {
            // Recent-file items are built by MenuUtil.UpdateRecentFiles; the clicked item's Tag
            // becomes the ObjectEventArgs payload, so the presenter receives whatever value that
            // item carries.
            OnLogFileRecentFile_Clicked(sender, new ObjectEventArgs(((ToolStripMenuItem)sender).Tag));
        }

        private void mnuMenuFile_RecentDeIdentificationSettings_Clicked(object sender, EventArgs e)
        {
            OnDeIdentificationSettingsRecentFile_Clicked(sender, new ObjectEventArgs(((ToolStripMenuItem)sender).Tag));
        }

        private void mnuMenuFileNew_Click(object sender, EventArgs e)
        {
            // Each menu handler below calls OnClicked, which does nothing when no one has
            // subscribed to the event.
            OnClicked(New_Clicked, sender, e);
        }

        private void mnuMenuFileOpenMessage_Click(object sender, EventArgs e)
        {
            OnClicked(OpenLog_Clicked, sender, e);
        }

        private void mnuMenuFileOpenDefaultDeIdentificationSettings_Click(object sender, EventArgs e)
        {
            OnClicked(OpenDefaultDeIdentificationSettings_Clicked, sender, e);
        }

        private void mnuMenuFileOpenDeIdentificationSettings_Click(object sender, EventArgs e)
        {
            OnClicked(OpenDeIdentificationSettings_Clicked, sender, e);
        }

        private void mnuMenuFileImportDeIdentificationSettings_Click(object sender, EventArgs e)
        {
            OnClicked(ImportDeIdentificationSettings_Clicked, sender, e);
        }

        private void mnuMenuFileSaveDeIdentificationSettings_Click(object sender, EventArgs e)
        {
            OnClicked(SaveDeIdentificationSettings_Clicked, sender, e);
        }

        private void mnuMenuFileSaveAsDeIdentificationSettings_Click(object sender, EventArgs e)
        {
            OnClicked(SaveAsDeIdentificationSettings_Clicked, sender, e);
        }

        private void mnuMenuFileConfigureWebService_Click(object sender, EventArgs e)
        {
            OnClicked(ConfigureWebService_Clicked, sender, e);
        }

        private void mnuMenuFileDeIdentify_Click(object sender, EventArgs e)
        {
            OnClicked(DeIdentify_Clicked, sender, e);
        }

        private void mnuMenuFileQuit_Click(object sender, EventArgs e)
        {
            // Errors while closing the hosting form are logged and swallowed, so a failed close
            // does not escape the menu click handler.
            try
            {
                this.CloseForm();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void mnuMenuToolsOptions_Click(object sender, EventArgs e)
        {
            OnClicked(OpenOptions_Clicked, sender, e);
        }

        private void mnuMenuHelpOnlineHelp_Click(object sender, EventArgs e)
        {
            OnClicked(OpenOnlineHelp_Clicked, sender, e);
        }

        private void mnuMenuHelpSendFeedback_Click(object sender, EventArgs e)
        {
            OnClicked(OpenSendFeedback_Clicked, sender, e);
        }

        private void mnuMenuHelpCheckForUpdate_Click(object sender, EventArgs e)
        {
            OnClicked(CheckForUpdate_Clicked, sender, e);
        }

        private void mnuMenuHelpAbout_Click(object sender, EventArgs e)
        {
            OnClicked(OpenAboutBox_Clicked, sender, e);
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> MenuFile_DropDownOpening;
        public event EventHandler<EventArgs> New_Clicked;
        public event EventHandler<EventArgs> OpenDefaultDeIdentificationSettings_Clicked;
        public event EventHandler<EventArgs> OpenDeIdentificationSettings_Clicked;
        public event EventHandler<EventArgs> ImportDeIdentificationSettings_Clicked;
        public event EventHandler<EventArgs> SaveDeIdentificationSettings_Clicked;
        public event EventHandler<EventArgs> SaveAsDeIdentificationSettings_Clicked;
        public event EventHandler<EventArgs> OpenLog_Clicked;
        public event EventHandler<ObjectEventArgs> LogFileRecentFile_Clicked;
        public event EventHandler<EventArgs> ConfigureWebService_Clicked;
        public event EventHandler<EventArgs> DeIdentify_Clicked;
        public event EventHandler<ObjectEventArgs> DeIdentificationSettingsRecentFile_Clicked;
        public event EventHandler<EventArgs> OpenOptions_Clicked;
        public event EventHandler<EventArgs> OpenOnlineHelp_Clicked;
        public event EventHandler<EventArgs> OpenSendFeedback_Clicked;
        public event EventHandler<EventArgs> CheckForUpdate_Clicked;
        public event EventHandler<EventArgs> OpenAboutBox_Clicked;
        public event EventHandler<EventArgs> HL7ReferenceSelector_LoadingCancel_Clicked;

        #endregion

        #region Public Properties

        /// <summary>
        /// These properties are write-only; the presenter sets them to switch menu items on or off,
        /// and the view keeps no copy of the values.
        /// </summary>
        public bool CloakWebServiceEnabled
        {
            set { this.mnuMenuFileConfigureWebService.Enabled = value; }
        }

        public bool CloakWebServiceVisible
        {
            set
            {
                this.mnuMenuFileConfigureWebService.Visible = value;
                // The separator stays visible while at least one of the two items next to it is
                // visible. For example, hiding the web service item while De-identify is visible
                // keeps the separator; hiding De-identify afterwards removes it.
                this.mnuMenuFileSeparator2.Visible = value || this.mnuMenuFileDeIdentify.Visible;
            }
        }

        public bool DeIdentifyVisible
        {
            set
            {
                this.mnuMenuFileDeIdentify.Visible = value;
                // Mirrors the rule in CloakWebServiceVisible, so the two setters can be called in
                // either order.
                this.mnuMenuFileSeparator2.Visible = value || this.mnuMenuFileConfigureWebService.Visible;
            }
        }

        public bool OpenEnabled
        {
            // mnuMenuFileOpen is the Open submenu, so this enables or disables all three of its
            // entries at once.
            set { this.mnuMenuFileOpen.Enabled = value; }
        }

        public bool OpenDeIdentificationSettingsEnabled
        {
            set { this.mnuMenuFileOpenDeIdentificationSettings.Enabled = value; }
        }

        public bool DeIdentifyEnabled
        {
            // The De-identify item starts disabled in InitializeComponent and stays so until the
            // presenter sets this to true.
            set { this.mnuMenuFileDeIdentify.Enabled = value; }
        }

        public bool OpenToolsOptionsEnabled
        {
            set { this.mnuMenuToolsOptions.Enabled = value; }
        }

        public bool SaveDeIdentificationSettingsEnabled
        {
            set { this.mnuMenuFileSaveDeIdentificationSettings.Enabled = value; }
        }

        public LogDeIdentifierModel LogDeIdentifier
        {
            get { return _logDeIdentifier; }
            set { _logDeIdentifier = value; }
        }

        public List<string> DeIdentificationSettingsRecentFiles
        {
            set
            {
                // Rebuilds the Recent De-id Rules submenu from the list, wiring each entry to the
                // handler that raises DeIdentificationSettingsRecentFile_Clicked.
                MenuUtil.UpdateRecentFiles(this.mnuMenuFileRecentDeIdentificationSettings, value, mnuMenuFile_RecentDeIdentificationSettings_Clicked, null, null);
            }
        }

        public List<string> LogFileRecentFiles
        {
            set
            {
                // Same as above for the Recent Messages submenu, whose entries raise
                // LogFileRecentFile_Clicked.
                MenuUtil.UpdateRecentFiles(this.mnuMenuFileRecentMessage, value, mnuMenuFile_RecentMessage_Clicked, null, null);
            }
        }

        #endregion

        #region Public Methods

        public OptionPresenter ShowToolOptionDialog()
        {
            // The Show methods return the presenter of the window they open. Dialogs are owned by
            // TopForm, the form that hosts this control.
            return NavigationManager.Instance.ShowToolOptionDialog(this.TopForm);
        }

        /// <summary>
        /// Stops listening to the progress icon once the hosting form has closed.
        /// </summary>
        public void CloseCloak()
        {
            // Only the static progress subscription is removed here; the presenter link and the
            // menu bindings are released in Dispose.
            ProgressUtil.Cancel_Clicked -= ProgressUtil_Cancel_Clicked;
        }

        public LogDeIdentifierControlPresenter ShowLogDeIdentifierControl()
        {
            // Unlike the dialogs, this passes the control itself, since the log de-identifier is
            // shown inside it rather than in a separate window.
            return NavigationManager.Instance.ShowLogDeIdentifierControl(this);
        }

        public HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data)
        {
            return NavigationManager.Instance.ShowHL7ReferenceSelector(data, this.TopForm);
        }

        public ConfigureWebServicePresenter ShowConfigureWebService(ConfigureWebServiceModel data)
        {
            // The web service windows come from the Cloak.Common navigation manager, not the
            // shared one used above.
            return Almevan.Cloak.Common.NavigationManager.Instance.ShowConfigureWebService(data, this.TopForm);
        }

        public WebServiceStatisticsPresenter ShowWebServiceStatistics(WebServiceStatisticsModel data)
        {
            return Almevan.Cloak.Common.NavigationManager.Instance.ShowWebServiceStatistics(data, this.TopForm);
        }

        public ManageWebServiceLicensePresenter ShowManageWebServiceLicense(ConfigureWebServiceModel data)
        {
            return Almevan.Cloak.Common.NavigationManager.Instance.ShowManageWebServiceLicense(data, this.TopForm);
        }

        /// <summary>
        /// Shows or hides the help menu (hidden where the hosting program has its own).
        /// </summary>
        public void SetMenuVisibility(bool helpVisible)
        {
            // Available both hides the item and removes it from the menu strip's layout.
            this.mnuMenuHelp.Available = helpVisible;
        }

        /// <summary>
        /// Shows a control in the main panel, in place of the one of the same type.
        /// </summary>
        public void ChangeControl(Control control)
        {
            // A null control is ignored and the panel is left unchanged.
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                // The controls are copied into a list first, because removing items while
                // enumerating panMain.Controls directly would disturb the enumeration.
                foreach (Control item in CollectionUtil.GetListFromEnumerator<Control>(this.panMain.Controls.GetEnumerator()))
                {
                    // Only exact type equality matches, so a control of a derived or unrelated
                    // type stays in the panel. Each match is removed and disposed, and the caller
                    // must not reuse it.
                    if (item.GetType() == control.GetType())
                    {
                        this.panMain.Controls.Remove(item);
                        item.Dispose();
                    }
                }
                // The new control is added after the old ones are removed, so at most one control
                // of its type remains.
                this.panMain.Controls.Add(control);
            }
        }

        #endregion

        #region Event Invocations

        /// <summary>
        /// Common raise helper: it checks for subscribers and then calls the handler with the
        /// caller's sender and arguments.
        /// </summary>
        private void OnClicked(EventHandler<EventArgs> handler, object sender, EventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnMenuFile_DropDownOpening(object sender, EventArgs e)
        {
            OnClicked(MenuFile_DropDownOpening, sender, e);
        }

        protected void OnHL7ReferenceSelector_LoadingCancel_Clicked(object sender, EventArgs e)
        {
            OnClicked(HL7ReferenceSelector_LoadingCancel_Clicked, sender, e);
        }

        /// <summary>
        /// The two recent-file events carry ObjectEventArgs, so they cannot use OnClicked, which
        /// takes EventHandler&lt;EventArgs&gt;; they repeat its null check instead.
        /// </summary>
        protected void OnLogFileRecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            if (LogFileRecentFile_Clicked != null)
            {
                LogFileRecentFile_Clicked(sender, e);
            }
        }

        protected void OnDeIdentificationSettingsRecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            if (DeIdentificationSettingsRecentFile_Clicked != null)
            {
                DeIdentificationSettingsRecentFile_Clicked(sender, e);
            }
        }

        #endregion

        #region Private methods

        private void InitializeDisplay()
        {
            // MenuRenderer.Instance is a single renderer shared by every control that uses it.
            this.mnuMenu.Renderer = MenuRenderer.Instance;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Removing these links first stops a disposed control from receiving the
                    // progress cancel event, recent-menu clicks or presenter calls.
                    ProgressUtil.Cancel_Clicked -= ProgressUtil_Cancel_Clicked;
                    MenuUtil.UnbindEvent(mnuMenuFileRecentMessage, mnuMenuFile_RecentMessage_Clicked);
                    MenuUtil.UnbindEvent(mnuMenuFileRecentDeIdentificationSettings, mnuMenuFile_RecentDeIdentificationSettings_Clicked);

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch { }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows controller generated code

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
            this.mnuMenuFileOpenDefaultDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpenDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpenMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileImportDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveAsDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileConfigureWebService = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileDeIdentify = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileRecentDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileRecentMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuTools = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelp = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuHelpOnlineHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpSendFeedback = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpCheckForUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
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
            this.mnuMenuTools,
            this.mnuMenuHelp});
            this.mnuMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.mnuMenu.Location = new System.Drawing.Point(0, 0);
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.Padding = new System.Windows.Forms.Padding(0);
            this.mnuMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mnuMenu.Size = new System.Drawing.Size(1008, 20);
            this.mnuMenu.TabIndex = 6;
            this.mnuMenu.Text = "menuStrip1";
            // 
            // mnuMenuFile
            // 
            this.mnuMenuFile.AccessibleName = "mnuMenuFile";
            this.mnuMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileNew,
            this.mnuMenuFileOpen,
            this.mnuMenuFileImportDeIdentificationSettings,
            this.mnuMenuFileSaveDeIdentificationSettings,
            this.mnuMenuFileSaveAsDeIdentificationSettings,
            this.mnuMenuFileSeparator1,
            this.mnuMenuFileConfigureWebService,
            this.mnuMenuFileDeIdentify,
            this.mnuMenuFileSeparator2,
            this.mnuMenuFileRecentDeIdentificationSettings,
            this.mnuMenuFileRecentMessage,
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
            this.mnuMenuFileNew.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileNew.Text = "New";
            this.mnuMenuFileNew.Click += new System.EventHandler(this.mnuMenuFileNew_Click);
            // 
            // mnuMenuFileOpen
            // 
            this.mnuMenuFileOpen.AccessibleName = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileOpenDefaultDeIdentificationSettings,
            this.mnuMenuFileOpenDeIdentificationSettings,
            this.mnuMenuFileOpenMessage});
            this.mnuMenuFileOpen.Name = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileOpen.Text = "Open";
            // 
            // mnuMenuFileOpenDefaultDeIdentificationSettings
            // 
            this.mnuMenuFileOpenDefaultDeIdentificationSettings.AccessibleName = "mnuMenuFileOpenDefaultDeIdentificationSettings";
            this.mnuMenuFileOpenDefaultDeIdentificationSettings.Name = "mnuMenuFileOpenDefaultDeIdentificationSettings";
            this.mnuMenuFileOpenDefaultDeIdentificationSettings.Size = new System.Drawing.Size(175, 22);
            this.mnuMenuFileOpenDefaultDeIdentificationSettings.Text = "Default De-id Rules";
            this.mnuMenuFileOpenDefaultDeIdentificationSettings.Click += new System.EventHandler(this.mnuMenuFileOpenDefaultDeIdentificationSettings_Click);
            // 
            // mnuMenuFileOpenDeIdentificationSettings
            // 
            this.mnuMenuFileOpenDeIdentificationSettings.AccessibleName = "mnuMenuFileOpenDeIdentificationSettings";
            this.mnuMenuFileOpenDeIdentificationSettings.Name = "mnuMenuFileOpenDeIdentificationSettings";
            this.mnuMenuFileOpenDeIdentificationSettings.Size = new System.Drawing.Size(175, 22);
            this.mnuMenuFileOpenDeIdentificationSettings.Text = "De-id Rules...";
            this.mnuMenuFileOpenDeIdentificationSettings.Click += new System.EventHandler(this.mnuMenuFileOpenDeIdentificationSettings_Click);
            // 
            // mnuMenuFileOpenMessage
            // 
            this.mnuMenuFileOpenMessage.AccessibleName = "mnuMenuFileOpenMessage";
            this.mnuMenuFileOpenMessage.Name = "mnuMenuFileOpenMessage";
            this.mnuMenuFileOpenMessage.Size = new System.Drawing.Size(175, 22);
            this.mnuMenuFileOpenMessage.Text = "Messages...";
            this.mnuMenuFileOpenMessage.Click += new System.EventHandler(this.mnuMenuFileOpenMessage_Click);
            // 
            // mnuMenuFileImportDeIdentificationSettings
            // 
            this.mnuMenuFileImportDeIdentificationSettings.AccessibleName = "mnuMenuFileImportDeIdentificationSettings";
            this.mnuMenuFileImportDeIdentificationSettings.Name = "mnuMenuFileImportDeIdentificationSettings";
            this.mnuMenuFileImportDeIdentificationSettings.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileImportDeIdentificationSettings.Text = "Import De-id Rules...";
            this.mnuMenuFileImportDeIdentificationSettings.Click += new System.EventHandler(this.mnuMenuFileImportDeIdentificationSettings_Click);
            // 
            // mnuMenuFileSaveDeIdentificationSettings
            // 
            this.mnuMenuFileSaveDeIdentificationSettings.AccessibleName = "mnuMenuFileSaveDeIdentificationSettings";
            this.mnuMenuFileSaveDeIdentificationSettings.Name = "mnuMenuFileSaveDeIdentificationSettings";
            this.mnuMenuFileSaveDeIdentificationSettings.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileSaveDeIdentificationSettings.Text = "Save De-id Rules";
            this.mnuMenuFileSaveDeIdentificationSettings.Click += new System.EventHandler(this.mnuMenuFileSaveDeIdentificationSettings_Click);
            // 
            // mnuMenuFileSaveAsDeIdentificationSettings
            // 
            this.mnuMenuFileSaveAsDeIdentificationSettings.AccessibleName = "mnuMenuFileSaveAsDeIdentificationSettings";
            this.mnuMenuFileSaveAsDeIdentificationSettings.Name = "mnuMenuFileSaveAsDeIdentificationSettings";
            this.mnuMenuFileSaveAsDeIdentificationSettings.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileSaveAsDeIdentificationSettings.Text = "Save De-id Rules As...";
            this.mnuMenuFileSaveAsDeIdentificationSettings.Click += new System.EventHandler(this.mnuMenuFileSaveAsDeIdentificationSettings_Click);
            // 
            // mnuMenuFileSeparator1
            // 
            this.mnuMenuFileSeparator1.AccessibleName = "mnuMenuFileSeparator1";
            this.mnuMenuFileSeparator1.Name = "mnuMenuFileSeparator1";
            this.mnuMenuFileSeparator1.Size = new System.Drawing.Size(197, 6);
            // 
            // mnuMenuFileConfigureWebService
            // 
            this.mnuMenuFileConfigureWebService.AccessibleName = "mnuMenuFileConfigureWebService";
            this.mnuMenuFileConfigureWebService.Name = "mnuMenuFileConfigureWebService";
            this.mnuMenuFileConfigureWebService.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileConfigureWebService.Text = "Configure WebService...";
            this.mnuMenuFileConfigureWebService.Click += new System.EventHandler(this.mnuMenuFileConfigureWebService_Click);
            // 
            // mnuMenuFileDeIdentify
            // 
            this.mnuMenuFileDeIdentify.AccessibleName = "mnuMenuFileDeIdentify";
            this.mnuMenuFileDeIdentify.Enabled = false;
            this.mnuMenuFileDeIdentify.Name = "mnuMenuFileDeIdentify";
            this.mnuMenuFileDeIdentify.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileDeIdentify.Text = "De-identify...";
            this.mnuMenuFileDeIdentify.Click += new System.EventHandler(this.mnuMenuFileDeIdentify_Click);
            // 
            // mnuMenuFileSeparator2
            // 
            this.mnuMenuFileSeparator2.AccessibleName = "mnuMenuFileSeparator2";
            this.mnuMenuFileSeparator2.Name = "mnuMenuFileSeparator2";
            this.mnuMenuFileSeparator2.Size = new System.Drawing.Size(197, 6);
            // 
            // mnuMenuFileRecentDeIdentificationSettings
            // 
            this.mnuMenuFileRecentDeIdentificationSettings.AccessibleName = "mnuMenuFileRecentDeIdentificationSettings";
            this.mnuMenuFileRecentDeIdentificationSettings.Name = "mnuMenuFileRecentDeIdentificationSettings";
            this.mnuMenuFileRecentDeIdentificationSettings.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileRecentDeIdentificationSettings.Text = "Recent De-id Rules";
            // 
            // mnuMenuFileRecentMessage
            // 
            this.mnuMenuFileRecentMessage.AccessibleName = "mnuMenuFileRecentMessage";
            this.mnuMenuFileRecentMessage.Name = "mnuMenuFileRecentMessage";
            this.mnuMenuFileRecentMessage.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileRecentMessage.Text = "Recent Messages";
            // 
            // mnuMenuFileSeparator3
            // 
            this.mnuMenuFileSeparator3.AccessibleName = "mnuMenuFileSeparator3";
            this.mnuMenuFileSeparator3.Name = "mnuMenuFileSeparator3";
            this.mnuMenuFileSeparator3.Size = new System.Drawing.Size(197, 6);
            // 
            // mnuMenuFileQuit
            // 
            this.mnuMenuFileQuit.AccessibleName = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.Name = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileQuit.Text = "Close";
            this.mnuMenuFileQuit.Click += new System.EventHandler(this.mnuMenuFileQuit_Click);
            // 
            // mnuMenuTools
            // 
            this.mnuMenuTools.AccessibleName = "mnuMenuTools";
            this.mnuMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuToolsOptions});
            this.mnuMenuTools.Name = "mnuMenuTools";
            this.mnuMenuTools.Size = new System.Drawing.Size(72, 20);
            this.mnuMenuTools.Text = "TOOLS";
            this.mnuMenuTools.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mnuMenuToolsOptions
            // 
            this.mnuMenuToolsOptions.AccessibleName = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Name = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Size = new System.Drawing.Size(125, 22);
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
            this.mnuMenuHelp.Size = new System.Drawing.Size(64, 20);
            this.mnuMenuHelp.Text = "HELP";
            this.mnuMenuHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mnuMenuHelpOnlineHelp
            // 
            this.mnuMenuHelpOnlineHelp.AccessibleName = "mnuMenuHelpOnlineHelp";
            this.mnuMenuHelpOnlineHelp.Name = "mnuMenuHelpOnlineHelp";
            this.mnuMenuHelpOnlineHelp.Size = new System.Drawing.Size(170, 22);
            this.mnuMenuHelpOnlineHelp.Text = "Online Help";
            this.mnuMenuHelpOnlineHelp.Click += new System.EventHandler(this.mnuMenuHelpOnlineHelp_Click);
            // 
            // mnuMenuHelpSendFeedback
            // 
            this.mnuMenuHelpSendFeedback.AccessibleName = "mnuMenuHelpSendFeedback";
            this.mnuMenuHelpSendFeedback.Name = "mnuMenuHelpSendFeedback";
            this.mnuMenuHelpSendFeedback.Size = new System.Drawing.Size(170, 22);
            this.mnuMenuHelpSendFeedback.Text = "Send Feedback...";
            this.mnuMenuHelpSendFeedback.Click += new System.EventHandler(this.mnuMenuHelpSendFeedback_Click);
            // 
            // mnuMenuHelpCheckForUpdate
            // 
            this.mnuMenuHelpCheckForUpdate.AccessibleName = "mnuMenuHelpCheckForUpdate";
            this.mnuMenuHelpCheckForUpdate.Name = "mnuMenuHelpCheckForUpdate";
            this.mnuMenuHelpCheckForUpdate.Size = new System.Drawing.Size(170, 22);
            this.mnuMenuHelpCheckForUpdate.Text = "Check for Update...";
            this.mnuMenuHelpCheckForUpdate.Click += new System.EventHandler(this.mnuMenuHelpCheckForUpdate_Click);
            // 
            // mnuMenuHelpAbout
            // 
            this.mnuMenuHelpAbout.AccessibleName = "mnuMenuHelpAbout";
            this.mnuMenuHelpAbout.Name = "mnuMenuHelpAbout";
            this.mnuMenuHelpAbout.Size = new System.Drawing.Size(170, 22);
            this.mnuMenuHelpAbout.Text = "About...";
            this.mnuMenuHelpAbout.Click += new System.EventHandler(this.mnuMenuHelpAbout_Click);
            // 
            // panMain
            // 
            this.panMain.AccessibleName = "panMain";
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(0, 20);
            this.panMain.Name = "panMain";
            this.panMain.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.panMain.Size = new System.Drawing.Size(1008, 690);
            this.panMain.TabIndex = 7;
            // 
            // DeIdentificationControl
            // 
            this.AccessibleName = "DeIdentificationControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.mnuMenu);
            this.Name = "DeIdentificationControl";
            this.Size = new System.Drawing.Size(1008, 710);
            this.mnuMenu.ResumeLayout(false);
            this.mnuMenu.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The menu and panel fields are created and wired in InitializeComponent. Open, the Recent
        /// submenus and the separators have no Click handler of their own.
        /// </summary>
        private System.Windows.Forms.MenuStrip mnuMenu;
        private ImageToolStripMenuItem mnuMenuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileNew;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpenDefaultDeIdentificationSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpenDeIdentificationSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpenMessage;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileImportDeIdentificationSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveDeIdentificationSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveAsDeIdentificationSettings;
        private System.Windows.Forms.ToolStripSeparator mnuMenuFileSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileConfigureWebService;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileDeIdentify;
        private System.Windows.Forms.ToolStripSeparator mnuMenuFileSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileRecentDeIdentificationSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileRecentMessage;
        private System.Windows.Forms.ToolStripSeparator mnuMenuFileSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileQuit;
        private ImageToolStripMenuItem mnuMenuTools;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuToolsOptions;
        private ImageToolStripMenuItem mnuMenuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpOnlineHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpSendFeedback;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpCheckForUpdate;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuHelpAbout;
        private System.Windows.Forms.Panel panMain;

        #endregion
    }
}
