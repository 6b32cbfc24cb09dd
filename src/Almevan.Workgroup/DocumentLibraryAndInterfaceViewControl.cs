/*
 * Holds the work area: a menu strip built in code and a panel that hosts the document library. The
 * control does no work of its own; each menu click raises one of its public events, which the
 * presenter handles through RegisterView. Most recent-file lists are pushed in through write-only
 * properties. The diagram list and the action list are instead pulled each time their menu opens,
 * by raising a Needed event with empty args for a handler to fill. Recent-file clicks pass the
 * item's Tag, and action and connector clicks pass their MenuEntry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Workgroup.Presentation;
using Almevan.Workgroup.Resources;

namespace Almevan.Workgroup
{
    /// <summary>
    /// The Workgroup's work area: the menus of every tool of the suite (file, profile editors, gap analysis,
    /// diagrams, scenario editor, HL7 messaging, tools, actions, help) above the document library, whose editors
    /// (profiles, gap analyses, interface diagrams, scenario suites...) open inside it.
    /// </summary>
    public class DocumentLibraryAndInterfaceViewControl : BaseControl, IDocumentLibraryAndInterfaceViewControlView
    {
        #region Fields

        /// <summary>
        /// Set by the constructor, which calls its RegisterView. Dispose calls its UnregisterView.
        /// </summary>
        private DocumentLibraryAndInterfaceViewControlPresenter _presenter;

        #endregion

        #region Events

        /// <summary>
        /// Each plain click event is raised through OnClicked, so a click with no subscriber does
        /// nothing.
        /// </summary>
        public event EventHandler<EventArgs> Close_Clicked;
        public event EventHandler<EventArgs> Quit_Clicked;
        public event EventHandler<EventArgs> OpenReverseEngineering_Clicked;
        public event EventHandler<EventArgs> OpenSearchAndFilter_Clicked;
        public event EventHandler<EventArgs> OpenSearchAndFilterXml_Clicked;
        public event EventHandler<EventArgs> OpenMessageEditorXml;
        public event EventHandler<EventArgs> OpenDeIdentification_Clicked;
        public event EventHandler<EventArgs> OpenDeIdentificationXml_Clicked;
        public event EventHandler<EventArgs> ProfileEditorMenu_Opening;
        public event EventHandler<EventArgs> OpenNewProfile_Clicked;
        /// <summary>
        /// Raised with the MenuEntry taken from the Tag of the clicked connector item.
        /// </summary>
        public event EventHandler<MenuEntryEventArgs> NewProfileWithConnector_Clicked;
        public event EventHandler<EventArgs> OpenExistingProfile_Clicked;
        public event EventHandler<ObjectEventArgs> OpenRecentProfile_Clicked;
        public event EventHandler<EventArgs> MenuProfileV3_Opening;
        public event EventHandler<EventArgs> ProfileV3_NewProfile_Clicked;
        public event EventHandler<EventArgs> ProfileV3_NewProfileFromXsd_Clicked;
        public event EventHandler<EventArgs> ProfileV3_OpenExistingProfile_Clicked;
        public event EventHandler<ObjectEventArgs> ProfileV3_OpenRecentProfile_Clicked;
        public event EventHandler<EventArgs> GapAnalysisMenu_Opening;
        public event EventHandler<EventArgs> OpenNewGapAnalysis_Clicked;
        public event EventHandler<EventArgs> OpenExistingGapAnalysis_Clicked;
        public event EventHandler<ObjectEventArgs> OpenRecentGapAnalysis_Clicked;
        public event EventHandler<EventArgs> OpenMessageGapAnalysis_Clicked;
        /// <summary>
        /// Raised each time the Interface View menu opens. Subscribers put the list into the args'
        /// RecentFiles.
        /// </summary>
        public event EventHandler<RecentFilesNeededEventArgs> RecentDiagrams_Needed;
        public event EventHandler<ObjectEventArgs> RecentDiagram_Clicked;
        public event EventHandler<EventArgs> StartNewDiagram_Clicked;
        public event EventHandler<EventArgs> OpenExistingDiagram_Clicked;
        public event EventHandler<EventArgs> ScenarioEditorMenu_Opening;
        public event EventHandler<EventArgs> StartNewScenarioSuite_Clicked;
        public event EventHandler<EventArgs> OpenExistingScenarioSuite_Clicked;
        public event EventHandler<ObjectEventArgs> OpenRecentScenarioSuite_Clicked;
        public event EventHandler<EventArgs> OpenSynchronizer_Clicked;
        public event EventHandler<EventArgs> OpenHL7MessageValidation_Clicked;
        public event EventHandler<EventArgs> OpenHL7MessagePlayer_Clicked;
        public event EventHandler<EventArgs> OpenHL7MessageMaker_Clicked;
        public event EventHandler<EventArgs> OpenHL7MessageGenerator_Clicked;
        public event EventHandler<EventArgs> OpenHL7MessageEditor_Clicked;
        public event EventHandler<EventArgs> ManageExtraContent_Clicked;
        public event EventHandler<EventArgs> OpenOptions_Clicked;
        /// <summary>
        /// Raised each time the Actions menu opens. Subscribers fill the args' Actions, from which
        /// the menu is rebuilt.
        /// </summary>
        public event EventHandler<ActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<MenuEntryEventArgs> Action_Clicked;
        public event EventHandler<EventArgs> OpenOnlineHelp_Clicked;
        public event EventHandler<EventArgs> OpenSendFeedback_Clicked;
        public event EventHandler<EventArgs> CheckForUpdate_Clicked;
        public event EventHandler<EventArgs> OpenAboutBox_Clicked;
        public event EventHandler<EventArgs> OpenLocalLibrary_Clicked;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the work area and registers it with its presenter, which shows the document library in it.
        /// </summary>
        public DocumentLibraryAndInterfaceViewControl(DocumentLibraryAndInterfaceViewControlPresenter presenter)
        {
            _presenter = presenter;

            // Must run first, because the menu fields used on the next lines exist only
            // afterwards. The resource texts then replace the literal texts set in
            // InitializeComponent.
            InitializeComponent();
            mnuMenu.Renderer = MenuRenderer.Instance;
            mnuMenuProfileEditor.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentLibraryAndInterfaceViewControl_Menu_ProfileEditor");
            mnuMenuHL7Messaging.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentLibraryAndInterfaceViewControl_Menu_HL7Messaging");

            // Registration comes last, so the menus and panel already exist when the presenter
            // starts using the view.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public List<String> ProfileEditorRecentFiles
        {
            // Write-only. Each assignment passes the whole list to MenuUtil.UpdateRecentFiles with
            // this menu's separator and click handler, and the handler raises
            // OpenRecentProfile_Clicked. The next three properties do the same for their own menus
            // and events.
            set { MenuUtil.UpdateRecentFiles(mnuMenuProfileEditor, value, mnuMenuProfileEditorRecentFile_Click, mnuMenuProfileEditorSeparator, null); }
        }

        public List<String> ProfileV3RecentFiles
        {
            set { MenuUtil.UpdateRecentFiles(mnuMenuProfileV3, value, mnuMenuProfileV3RecentFile_Click, mnuMenuProfileV3Separator, null); }
        }

        public List<String> GapAnalysisRecentFiles
        {
            set { MenuUtil.UpdateRecentFiles(mnuMenuGapAnalysis, value, mnuMenuGapAnalysisRecentFile_Click, mnuMenuGapAnalysisSeparator, null); }
        }

        public List<String> ScenarioEditorRecentFiles
        {
            set { MenuUtil.UpdateRecentFiles(mnuMenuScenarioEditor, value, mnuMenuScenarioEditorRecentFile_Click, mnuMenuScenarioEditorSeparator, null); }
        }

        public Boolean MenuEnabled
        {
            set
            {
                // Enables or disables every top-level menu except File and Help, so Quit and Help
                // stay usable while the rest is off.
                foreach (ToolStripItem item in mnuMenu.Items.Cast<ToolStripItem>().Where(entry => entry != mnuMenuFile && entry != mnuMenuHelp))
                {
                    item.Enabled = value;
                }
            }
        }

        public List<MenuEntry> ProfileEditorNewWithConnectorMenuEntries
        {
            set
            {
                // Clears the old entries before adding the new ones, then hides the submenu when
                // the list is empty. For example, an empty list leaves a Count of 0, so Available
                // becomes false.
                mnuMenuProfileEditorNewWithConnector.DropDownItems.ClearToolStripItemCollection(mnuMenuProfileEditorNewWithConnector_Item_Click);
                mnuMenuProfileEditorNewWithConnector.DropDownItems.AddToolStripItemsToCollection(value, false, mnuMenuProfileEditorNewWithConnector_Item_Click);
                mnuMenuProfileEditorNewWithConnector.Available = mnuMenuProfileEditorNewWithConnector.DropDownItems.Count > 0;
            }
        }

        #endregion

        #region Methods

        public DocumentLibraryControlPresenter ShowDocumentLibrary()
        {
            // Returns the presenter that NavigationManager creates for the library shown in this
            // control.
            return NavigationManager.Instance.ShowDocumentLibrary(this);
        }

        public void ShowOptions()
        {
            // Passes the containing form as owner. FindForm returns null when the control is not
            // on a form.
            NavigationManager.Instance.ShowOptions(FindForm());
        }

        public MessageGapAnalysisControlPresenter ShowMessageGapAnalysis()
        {
            // Uses the HL7 navigation manager, not the Workgroup one used above.
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowMessageGapAnalysis(FindForm());
        }

        /// <summary>
        /// Puts the document library control in the work area, in place of the previous one.
        /// </summary>
        internal void ShowDocumentLibrary(Control documentLibraryControl)
        {
            panMain.SuspendLayout();
            // Takes a snapshot with ToList because disposing a child removes it from
            // panMain.Controls, which would disturb enumeration of the live collection. Clear then
            // empties whatever is left.
            foreach (Control entry in panMain.Controls.OfType<Control>().ToList())
            {
                entry.Dispose();
            }
            panMain.Controls.Clear();

            // Fill makes the library take all the space the menu strip leaves.
            documentLibraryControl.Dock = DockStyle.Fill;
            panMain.Controls.Add(documentLibraryControl);
            panMain.ResumeLayout();
        }

        /// <summary>
        /// Shows the profile template (extra content) menu when the setting enables it, and the XML (v3) tools
        /// only when the licence holds the XML module.
        /// </summary>
        internal void SetMenuVisibility(bool isProfileTemplateMenuEnabled, bool isModuleEnabled_Xml)
        {
            // Available, unlike Visible, also takes hidden items out of the layout, so hidden XML
            // entries and their separator leave no gap.
            mnuMenu.SuspendLayout();

            mnuMenuToolsManageExtraContent.Available = isProfileTemplateMenuEnabled;

            mnuMenuProfileV3.Available = isModuleEnabled_Xml;
            mnuMenuHL7MessagingSeparatorXml.Available = isModuleEnabled_Xml;
            mnuMenuHL7MessagingSearchAndFilterXml.Available = isModuleEnabled_Xml;
            mnuMenuHL7MessagingMessageEditorXml.Available = isModuleEnabled_Xml;
            mnuMenuHL7MessagingDeIdentificationXml.Available = isModuleEnabled_Xml;

            mnuMenu.ResumeLayout();
        }

        #endregion

        #region Menu Event Handlers

        /// <summary>
        /// The recent-file handlers differ only in the event they raise. OnRecentFile_Clicked does
        /// the work.
        /// </summary>
        private void mnuMenuProfileEditorRecentFile_Click(object sender, EventArgs e)
        {
            OnRecentFile_Clicked(OpenRecentProfile_Clicked, sender);
        }

        private void mnuMenuProfileV3RecentFile_Click(object sender, EventArgs e)
        {
            OnRecentFile_Clicked(ProfileV3_OpenRecentProfile_Clicked, sender);
        }

        private void mnuMenuGapAnalysisRecentFile_Click(object sender, EventArgs e)
        {
            OnRecentFile_Clicked(OpenRecentGapAnalysis_Clicked, sender);
        }

        private void mnuMenuScenarioEditorRecentFile_Click(object sender, EventArgs e)
        {
            OnRecentFile_Clicked(OpenRecentScenarioSuite_Clicked, sender);
        }

        private void mnuMenuDiagramRecentFile_Click(object sender, EventArgs e)
        {
            OnRecentFile_Clicked(RecentDiagram_Clicked, sender);
        }

        private void mnuMenuDiagram_DropDownOpening(object sender, EventArgs e)
        {
            // Fresh args on every opening, so the diagram list is rebuilt from current data each
            // time the menu opens.
            var args = new RecentFilesNeededEventArgs();
            if (RecentDiagrams_Needed != null)
            {
                RecentDiagrams_Needed(sender, args);
            }
            MenuUtil.UpdateRecentFiles(mnuMenuDiagram, args.RecentFiles, mnuMenuDiagramRecentFile_Click, mnuMenuDiagramSeparator, null);
        }

        private void mnuMenuActions_DropDownOpening(object sender, EventArgs e)
        {
            var args = new ActionsNeededEventArgs();
            if (Actions_Needed != null)
            {
                Actions_Needed(sender, args);
            }

            // Uses the same clear-then-add pattern as the connector entries. When no actions come
            // back, the disabled "(none)" placeholder from InitializeComponent is put back, so the
            // menu never opens empty.
            mnuMenuActions.DropDownItems.ClearToolStripItemCollection(mnuMenuActions_Item_Click);
            mnuMenuActions.DropDownItems.AddToolStripItemsToCollection(args.Actions, false, mnuMenuActions_Item_Click);
            if (mnuMenuActions.DropDownItems.Count == 0)
            {
                mnuMenuActions.DropDownItems.Add(new ToolStripMenuItem("(none)") { Enabled = false });
            }
        }

        private void mnuMenuActions_Item_Click(object sender, EventArgs e)
        {
            // Items whose Tag is not a MenuEntry are ignored.
            var entry = ((ToolStripItem)sender).Tag as MenuEntry;
            if (entry != null && Action_Clicked != null)
            {
                Action_Clicked(sender, new MenuEntryEventArgs(entry));
            }
        }

        private void mnuMenuProfileEditorNewWithConnector_Item_Click(object sender, EventArgs e)
        {
            var entry = ((ToolStripItem)sender).Tag as MenuEntry;
            if (entry != null && NewProfileWithConnector_Clicked != null)
            {
                NewProfileWithConnector_Clicked(sender, new MenuEntryEventArgs(entry));
            }
        }

        #endregion

        #region Event Raisers

        /// <summary>
        /// Receives the event's value at the moment of the click, so subscribers added after
        /// construction are still reached through the lambdas in InitializeComponent.
        /// </summary>
        private static void OnClicked(EventHandler<EventArgs> handler, object sender, EventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private static void OnRecentFile_Clicked(EventHandler<ObjectEventArgs> handler, object sender)
        {
            var menuItem = sender as ToolStripItem;
            // Ignores items without a Tag. The Tag becomes the event's payload.
            if (handler != null && menuItem != null && menuItem.Tag != null)
            {
                handler(sender, new ObjectEventArgs(menuItem.Tag));
            }
        }

        #endregion

        #region Resource Clean Up

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The call is wrapped in an empty catch so that a failing unregister cannot
                    // stop the components and the base class from being disposed.
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                { }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Init Component

        /// <summary>
        /// Nothing in this class assigns it, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MenuStrip mnuMenu;
        private Panel panMain;
        private ImageToolStripMenuItem mnuMenuFile;
        private ImageToolStripMenuItem mnuMenuProfileEditor;
        private ToolStripMenuItem mnuMenuProfileEditorNewWithConnector;
        private ToolStripSeparator mnuMenuProfileEditorSeparator;
        private ImageToolStripMenuItem mnuMenuProfileV3;
        private ToolStripSeparator mnuMenuProfileV3Separator;
        private ImageToolStripMenuItem mnuMenuGapAnalysis;
        private ToolStripSeparator mnuMenuGapAnalysisSeparator;
        private ImageToolStripMenuItem mnuMenuDiagram;
        private ToolStripSeparator mnuMenuDiagramSeparator;
        private ImageToolStripMenuItem mnuMenuScenarioEditor;
        private ToolStripSeparator mnuMenuScenarioEditorSeparator;
        private ImageToolStripMenuItem mnuMenuHL7Messaging;
        private ToolStripSeparator mnuMenuHL7MessagingSeparatorXml;
        private ToolStripMenuItem mnuMenuHL7MessagingSearchAndFilterXml;
        private ToolStripMenuItem mnuMenuHL7MessagingMessageEditorXml;
        private ToolStripMenuItem mnuMenuHL7MessagingDeIdentificationXml;
        private ImageToolStripMenuItem mnuMenuTools;
        private ToolStripMenuItem mnuMenuToolsManageExtraContent;
        private ImageToolStripMenuItem mnuMenuActions;
        private ImageToolStripMenuItem mnuMenuHelp;

        /// <summary>
        /// Builds every menu in code. Each click lambda reads its event field when the click
        /// happens, not when the item is built. The order of mnuMenu.Items gives the left-to-right
        /// order of the menus. The connector submenu starts hidden until
        /// ProfileEditorNewWithConnectorMenuEntries supplies entries, and the Actions menu starts
        /// with its disabled placeholder.
        /// </summary>
        private void InitializeComponent()
        {
            this.mnuMenu = new MenuStrip();
            this.panMain = new Panel();
            this.mnuMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMenuFile
            // 
            this.mnuMenuFile = CreateMenu("mnuMenuFile", "&File");
            this.mnuMenuFile.DropDownItems.AddRange(new ToolStripItem[]
            {
                CreateItem("mnuMenuFileOpenLibrary", "&Open local library...", (s, e) => OnClicked(OpenLocalLibrary_Clicked, s, e)),
                CreateItem("mnuMenuFileClose", "&Close", (s, e) => OnClicked(Close_Clicked, s, e)),
                new ToolStripSeparator(),
                CreateItem("mnuMenuFileQuit", "&Quit", (s, e) => OnClicked(Quit_Clicked, s, e))
            });
            // 
            // mnuMenuProfileEditor
            // 
            this.mnuMenuProfileEditor = CreateMenu("mnuMenuProfileEditor", "Profile Editor");
            this.mnuMenuProfileEditorNewWithConnector = CreateItem("mnuMenuProfileEditorNewWithConnector", "New profile with connector", null);
            this.mnuMenuProfileEditorNewWithConnector.Available = false;
            this.mnuMenuProfileEditorSeparator = new ToolStripSeparator();
            this.mnuMenuProfileEditor.DropDownItems.AddRange(new ToolStripItem[]
            {
                CreateItem("mnuMenuProfileEditorStartNew", "Start new profile", (s, e) => OnClicked(OpenNewProfile_Clicked, s, e)),
                this.mnuMenuProfileEditorNewWithConnector,
                CreateItem("mnuMenuProfileEditorOpenExisting", "Open existing profile...", (s, e) => OnClicked(OpenExistingProfile_Clicked, s, e)),
                this.mnuMenuProfileEditorSeparator
            });
            this.mnuMenuProfileEditor.DropDownOpening += (s, e) => OnClicked(ProfileEditorMenu_Opening, s, e);
            // 
            // mnuMenuProfileV3
            // 
            this.mnuMenuProfileV3 = CreateMenu("mnuMenuProfileV3", "Profile Editor XML");
            this.mnuMenuProfileV3Separator = new ToolStripSeparator();
            this.mnuMenuProfileV3.DropDownItems.AddRange(new ToolStripItem[]
            {
                CreateItem("mnuMenuProfileV3StartNew", "Start new XML profile", (s, e) => OnClicked(ProfileV3_NewProfile_Clicked, s, e)),
                CreateItem("mnuMenuProfileV3StartNewFromXsd", "Start new XML profile from an XSD...", (s, e) => OnClicked(ProfileV3_NewProfileFromXsd_Clicked, s, e)),
                CreateItem("mnuMenuProfileV3OpenExisting", "Open existing XML profile...", (s, e) => OnClicked(ProfileV3_OpenExistingProfile_Clicked, s, e)),
                this.mnuMenuProfileV3Separator
            });
            this.mnuMenuProfileV3.DropDownOpening += (s, e) => OnClicked(MenuProfileV3_Opening, s, e);
            // 
            // mnuMenuGapAnalysis
            // 
            this.mnuMenuGapAnalysis = CreateMenu("mnuMenuGapAnalysis", "Gap Analysis");
            this.mnuMenuGapAnalysisSeparator = new ToolStripSeparator();
            this.mnuMenuGapAnalysis.DropDownItems.AddRange(new ToolStripItem[]
            {
                CreateItem("mnuMenuGapAnalysisStartNew", "Start new gap analysis", (s, e) => OnClicked(OpenNewGapAnalysis_Clicked, s, e)),
                CreateItem("mnuMenuGapAnalysisOpenExisting", "Open existing gap analysis...", (s, e) => OnClicked(OpenExistingGapAnalysis_Clicked, s, e)),
                CreateItem("mnuMenuGapAnalysisMessageGapAnalysis", "Message gap analysis", (s, e) => OnClicked(OpenMessageGapAnalysis_Clicked, s, e)),
                this.mnuMenuGapAnalysisSeparator
            });
            this.mnuMenuGapAnalysis.DropDownOpening += (s, e) => OnClicked(GapAnalysisMenu_Opening, s, e);
            // 
            // mnuMenuDiagram
            // 
            this.mnuMenuDiagram = CreateMenu("mnuMenuDiagram", "Interface View");
            this.mnuMenuDiagramSeparator = new ToolStripSeparator();
            this.mnuMenuDiagram.DropDownItems.AddRange(new ToolStripItem[]
            {
                CreateItem("mnuMenuDiagramStartNew", "Start new diagram", (s, e) => OnClicked(StartNewDiagram_Clicked, s, e)),
                CreateItem("mnuMenuDiagramOpenExisting", "Open existing diagram...", (s, e) => OnClicked(OpenExistingDiagram_Clicked, s, e)),
                this.mnuMenuDiagramSeparator
            });
            this.mnuMenuDiagram.DropDownOpening += mnuMenuDiagram_DropDownOpening;
            // 
            // mnuMenuScenarioEditor
            // 
            this.mnuMenuScenarioEditor = CreateMenu("mnuMenuScenarioEditor", "Scenario Editor");
            this.mnuMenuScenarioEditorSeparator = new ToolStripSeparator();
            this.mnuMenuScenarioEditor.DropDownItems.AddRange(new ToolStripItem[]
            {
                CreateItem("mnuMenuScenarioEditorStartNew", "Start new scenario suite", (s, e) => OnClicked(StartNewScenarioSuite_Clicked, s, e)),
                CreateItem("mnuMenuScenarioEditorOpenExisting", "Open existing scenario suite...", (s, e) => OnClicked(OpenExistingScenarioSuite_Clicked, s, e)),
                this.mnuMenuScenarioEditorSeparator
            });
            this.mnuMenuScenarioEditor.DropDownOpening += (s, e) => OnClicked(ScenarioEditorMenu_Opening, s, e);
            // 
            // mnuMenuHL7Messaging
            // 
            this.mnuMenuHL7Messaging = CreateMenu("mnuMenuHL7Messaging", "HL7 Messaging");
            this.mnuMenuHL7MessagingSeparatorXml = new ToolStripSeparator();
            this.mnuMenuHL7MessagingSearchAndFilterXml = CreateItem("mnuMenuHL7MessagingSearchAndFilterXml", "Search and filter XML", (s, e) => OnClicked(OpenSearchAndFilterXml_Clicked, s, e));
            this.mnuMenuHL7MessagingMessageEditorXml = CreateItem("mnuMenuHL7MessagingMessageEditorXml", "XML message editor", (s, e) => OnClicked(OpenMessageEditorXml, s, e));
            this.mnuMenuHL7MessagingDeIdentificationXml = CreateItem("mnuMenuHL7MessagingDeIdentificationXml", "De-identification XML", (s, e) => OnClicked(OpenDeIdentificationXml_Clicked, s, e));
            this.mnuMenuHL7Messaging.DropDownItems.AddRange(new ToolStripItem[]
            {
                CreateItem("mnuMenuHL7MessagingMessageEditor", "HL7 message editor", (s, e) => OnClicked(OpenHL7MessageEditor_Clicked, s, e)),
                CreateItem("mnuMenuHL7MessagingMessageValidation", "HL7 message validation", (s, e) => OnClicked(OpenHL7MessageValidation_Clicked, s, e)),
                CreateItem("mnuMenuHL7MessagingMessagePlayer", "HL7 message player", (s, e) => OnClicked(OpenHL7MessagePlayer_Clicked, s, e)),
                CreateItem("mnuMenuHL7MessagingMessageMaker", "HL7 message maker", (s, e) => OnClicked(OpenHL7MessageMaker_Clicked, s, e)),
                CreateItem("mnuMenuHL7MessagingMessageGenerator", "HL7 message generator", (s, e) => OnClicked(OpenHL7MessageGenerator_Clicked, s, e)),
                new ToolStripSeparator(),
                CreateItem("mnuMenuHL7MessagingSearchAndFilter", "Search and filter", (s, e) => OnClicked(OpenSearchAndFilter_Clicked, s, e)),
                CreateItem("mnuMenuHL7MessagingDeIdentification", "De-identification", (s, e) => OnClicked(OpenDeIdentification_Clicked, s, e)),
                this.mnuMenuHL7MessagingSeparatorXml,
                this.mnuMenuHL7MessagingSearchAndFilterXml,
                this.mnuMenuHL7MessagingMessageEditorXml,
                this.mnuMenuHL7MessagingDeIdentificationXml
            });
            // 
            // mnuMenuTools
            // 
            this.mnuMenuTools = CreateMenu("mnuMenuTools", "&Tools");
            this.mnuMenuToolsManageExtraContent = CreateItem("mnuMenuToolsManageExtraContent", "Manage extra content", (s, e) => OnClicked(ManageExtraContent_Clicked, s, e));
            this.mnuMenuTools.DropDownItems.AddRange(new ToolStripItem[]
            {
                CreateItem("mnuMenuToolsOpenReverseEngineering", "Reverse engineering", (s, e) => OnClicked(OpenReverseEngineering_Clicked, s, e)),
                CreateItem("mnuMenuToolsSynchronize", "Synchronize profile from report...", (s, e) => OnClicked(OpenSynchronizer_Clicked, s, e)),
                this.mnuMenuToolsManageExtraContent,
                new ToolStripSeparator(),
                CreateItem("mnuMenuToolsOptions", "&Options...", (s, e) => OnClicked(OpenOptions_Clicked, s, e))
            });
            // 
            // mnuMenuActions
            // 
            this.mnuMenuActions = CreateMenu("mnuMenuActions", "&Actions");
            this.mnuMenuActions.DropDownItems.Add(new ToolStripMenuItem("(none)") { Enabled = false });
            this.mnuMenuActions.DropDownOpening += mnuMenuActions_DropDownOpening;
            // 
            // mnuMenuHelp
            // 
            this.mnuMenuHelp = CreateMenu("mnuMenuHelp", "&Help");
            this.mnuMenuHelp.DropDownItems.AddRange(new ToolStripItem[]
            {
                CreateItem("mnuMenuHelpOnlineHelp", "Online help", (s, e) => OnClicked(OpenOnlineHelp_Clicked, s, e)),
                CreateItem("mnuMenuHelpSendFeedback", "Send feedback...", (s, e) => OnClicked(OpenSendFeedback_Clicked, s, e)),
                CreateItem("mnuMenuHelpCheckForUpdate", "Check for update", (s, e) => OnClicked(CheckForUpdate_Clicked, s, e)),
                new ToolStripSeparator(),
                CreateItem("mnuMenuHelpAbout", "About...", (s, e) => OnClicked(OpenAboutBox_Clicked, s, e))
            });
            // 
            // mnuMenu
            // 
            this.mnuMenu.AccessibleName = "mnuMenu";
            this.mnuMenu.BackColor = System.Drawing.Color.FromArgb(234, 235, 235);
            this.mnuMenu.GripMargin = new Padding(0);
            this.mnuMenu.Items.AddRange(new ToolStripItem[] { this.mnuMenuFile, this.mnuMenuProfileEditor, this.mnuMenuProfileV3, this.mnuMenuGapAnalysis, this.mnuMenuDiagram, this.mnuMenuScenarioEditor, this.mnuMenuHL7Messaging, this.mnuMenuTools, this.mnuMenuActions, this.mnuMenuHelp });
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.Dock = DockStyle.Top;
            // 
            // panMain
            // 
            this.panMain.AccessibleName = "panMain";
            this.panMain.Dock = DockStyle.Fill;
            this.panMain.Margin = new Padding(0);
            this.panMain.Name = "panMain";
            // 
            // DocumentLibraryAndInterfaceViewControl
            // 
            this.AccessibleName = "DocumentLibraryAndInterfaceViewControl";
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.mnuMenu);
            this.Name = "DocumentLibraryAndInterfaceViewControl";
            this.Size = new System.Drawing.Size(1008, 667);
            this.mnuMenu.ResumeLayout(false);
            this.mnuMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static ImageToolStripMenuItem CreateMenu(string name, string text)
        {
            // Top-level menus use ImageToolStripMenuItem and reuse the name as AccessibleName.
            return new ImageToolStripMenuItem { Name = name, AccessibleName = name, Text = text };
        }

        private static ToolStripMenuItem CreateItem(string name, string text, EventHandler click)
        {
            var item = new ToolStripMenuItem { Name = name, AccessibleName = name, Text = text };
            // A null click leaves the item without a handler, as for the connector submenu, whose
            // child items get their handler when they are added.
            if (click != null)
            {
                item.Click += click;
            }
            return item;
        }

        #endregion
    }
}
