/*
 * Presenter for the document library panel. It wires the view's tree, search, drag and menu events
 * to handlers, and it opens or closes libraries from a local package, a server login or a single
 * standalone specification. It also launches the editors for profiles, gap analyses, diagrams,
 * scenario suites, search and de-identification. Library state is shared through the
 * `Adapter.Instance` singleton, which holds server-or-local mode and the local library path.
 * `RegisterView` must run before anything else, because the other methods dereference `_view` and
 * `_openedDocuments`. Most public methods catch exceptions and report them through
 * `ManageException` instead of throwing.
 */
using System;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared;
using Almevan.Shared.UI;
using System.Collections.Generic;
using Almevan.ServerAdapter;
using Almevan.Pinpoint.Shared.Presentation;
using System.IO;
using Almevan.Shared.Util;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using System.Windows.Forms;
using Almevan.ServerAdapter.HL7;
using Almevan.Connectors.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Connectors;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;
using Almevan.Connectors.HL7.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    public partial class DocumentLibraryControlPresenter : BaseEditorControlPresenter
    {
        //ATTRIBUTES
        #region Attributes

        private IDocumentLibraryControlView _view;
        /// <summary>
        /// Backing field for the lazily built `FileWatcher` property; read it through that property
        /// so the change handler is attached.
        /// </summary>
        private FileWatcher _fileWatcher;
        protected long _lastRefreshLoop;
        /// <summary>
        /// Presenters of opened documents, keyed by string. Created in `RegisterView`, so it stays
        /// null until the view is registered.
        /// </summary>
        private Dictionary<String, PresenterBase> _openedDocuments;
        /// <summary>
        /// Kept as a field so `UnregisterView` can detach its four handlers; it may never be
        /// created, hence the null check there.
        /// </summary>
        private SearchResultsControlPresenter _searchResultsControlPresenter;
        /// <summary>
        /// Kept so `UnregisterView` can detach the filter-selected handler; null when no filter
        /// selector was opened.
        /// </summary>
        private SpecificationFilterSelectorPresenter _specificationFilterSelectorPresenter;
        private ISpecificationDefinitionExporterConnector _specificationDefinitionExporterConnector;

        #endregion
        //EVENTS
        #region Events
        public event System.EventHandler<ConformanceAvailableActionEventArgs> AvailableAction_Changed;
        public event System.EventHandler<ObjectEventArgs> CurrentLibrary_Changed;
        /// <summary>
        /// Raised by `Quit` only after locks are released, library entries refreshed and the
        /// refresh loop suspended.
        /// </summary>
        public event System.EventHandler<System.EventArgs> Quit_Clicked;

        #endregion
        //PRIVATES
        #region Privates

        private FileWatcher FileWatcher
        {
            get
            {
                // Created on first read. The handler is attached only at creation, so later reads
                // reuse the same watcher without subscribing again.
                if (_fileWatcher == null)
                {
                    _fileWatcher = new FileWatcher();
                    _fileWatcher.FileWatcherHandler = this.FileWatcher_FileChanged;
                }
                return _fileWatcher;
            }
        }

        #endregion
        //SETTINGS
        #region Settings

        public Boolean ReverseEngineeringEnabled { get; set; }

        #endregion


        //METHODS
        #region Methods

        #region View

        public void RegisterView(IDocumentLibraryControlView view, System.Resources.ResourceManager resourceManager)
        {
            // The whole registration is guarded, so a failure while wiring is reported through
            // `ManageException` rather than thrown to the caller.
            try
            {
                // Base registration runs before any view-specific wiring.
                base.RegisterView(view, resourceManager);
                _view = view;

                // Each subscription in this list has a matching unsubscription in
                // `UnregisterView`. Adding a view event here means removing it there too, or the
                // view keeps calling this presenter.
                _view.Item_Drag += View_Item_Drag;
                _view.Drag_Over += View_Drag_Over;
                _view.Drag_Drop += View_Drag_Drop;
                _view.Library_NodeMouseClick += View_Library_NodeMouseClick;
                _view.Library_AfterLabelEdit += View_Library_AfterLabelEdit;
                _view.Library_DrawNode += View_Library_DrawNode;
                _view.Library_NodeMouseDoubleClick += View_Library_NodeMouseDoubleClick;
                _view.Library_KeyDown += View_Library_KeyDown;
                _view.Search_Closed += View_Search_Closed;
                _view.Search_Clicked += View_Search_Clicked;
                _view.Search_ContextMenuItem_Clicked += View_Search_ContextMenuItem_Clicked;
                _view.DocumentLibrary_MenuEntry_Clicked += View_DocumentLibrary_MenuEntry_Clicked;
                _view.Breadcrumb_Clicked += View_Breadcrumb_Clicked;
                _view.DocumentLibrary_ContextMenu_Needed += View_DocumentLibrary_ContextMenu_Needed;
                _view.OpenLibrary_Clicked += View_OpenLibrary_Clicked;
                _view.NodeExpanded_Changed += View_NodeExpanded_Changed;
                _view.ChangeShortcutPath_Clicked += View_ChangeShortcutPath_Clicked;

                ((IBaseEditorControlView)_view).InitializeSpecificationResources();

                // The adapter is a long-lived singleton, and its event holds a reference to this
                // presenter. `UnregisterView` removes the handler so the presenter can be
                // released.
                Adapter.Instance.ConnectionStatusChanged += this.ServerAdapter_ConnectionStatusChanged;
                SetSearchBoxContextMenuItems();
                // Created last. Methods that use the opened-documents map need a completed
                // `RegisterView`.
                _openedDocuments = new Dictionary<String, PresenterBase>();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public override void UnregisterView()
        {
            // Runs outside the try block below, so an exception from the base teardown still
            // reaches the caller.
            base.UnregisterView();

            // Everything from here on is wrapped in an empty catch, so this part of the teardown
            // never throws.
            try
            {
                // The refresh loop is suspended before the adapter handler and view handlers are
                // detached.
                SuspendRefreshLoop();
                Adapter.Instance.ConnectionStatusChanged -= this.ServerAdapter_ConnectionStatusChanged;

                // The null check lets `UnregisterView` be called even when no view was ever
                // registered.
                if (_view != null)
                {
                    _view.Item_Drag -= View_Item_Drag;
                    _view.Drag_Over -= View_Drag_Over;
                    _view.Drag_Drop -= View_Drag_Drop;
                    _view.Library_NodeMouseClick -= View_Library_NodeMouseClick;
                    _view.Library_AfterLabelEdit -= View_Library_AfterLabelEdit;
                    _view.Library_DrawNode -= View_Library_DrawNode;
                    _view.Library_NodeMouseDoubleClick -= View_Library_NodeMouseDoubleClick;
                    _view.Library_KeyDown -= View_Library_KeyDown;
                    _view.Search_Closed -= View_Search_Closed;
                    _view.Search_Clicked -= View_Search_Clicked;
                    _view.Search_ContextMenuItem_Clicked -= View_Search_ContextMenuItem_Clicked;
                    _view.DocumentLibrary_MenuEntry_Clicked -= View_DocumentLibrary_MenuEntry_Clicked;
                    _view.Breadcrumb_Clicked -= View_Breadcrumb_Clicked;
                    _view.DocumentLibrary_ContextMenu_Needed -= View_DocumentLibrary_ContextMenu_Needed;
                    _view.OpenLibrary_Clicked -= View_OpenLibrary_Clicked;
                    _view.NodeExpanded_Changed -= View_NodeExpanded_Changed;
                    _view.ChangeShortcutPath_Clicked -= View_ChangeShortcutPath_Clicked;
                }

                // The search results presenter is only created on demand, so its four handlers are
                // detached only when it exists.
                if (_searchResultsControlPresenter != null)
                {
                    _searchResultsControlPresenter.SearchResult_ContextMenu_Needed -= this.SearchResultsControlPresenter_SearchResult_ContextMenu_Needed;
                    _searchResultsControlPresenter.SearchResult_ContextMenu_Clicked -= SearchResultsControlPresenter_SearchResult_ContextMenu_Clicked;
                    _searchResultsControlPresenter.SearchResult_DoubleClicked -= SearchResultsControlPresenter_SearchResult_DoubleClicked;
                    _searchResultsControlPresenter.SearchResult_Clicked -= SearchResultsControlPresenter_SearchResult_Clicked;
                }
                if (_specificationFilterSelectorPresenter != null)
                {
                    _specificationFilterSelectorPresenter.Filter_Seleted -= SpecificationFilterSelectorPresenter_ExportSpecificationWithConnector_Seleted;
                }
            }
            catch { }
        }

        #endregion

        #region Document Library Folder Navigation
        /// <summary>
        /// Display the list of standard
        /// </summary>
        public void DisplayData()
        {
            // An empty name skips folder navigation: the tree is rebuilt, the first node is
            // selected and the about control is refreshed.
            DisplayData(String.Empty);
        }

        /// <summary>
        /// Display the list of standard in the folder corresponding to the folder root name and name passed in param
        /// for example ; 6.0_03_COMPLETE will open the library default folder, and 5.0B1_08_01_PCD_01 will open PCD_01 located in 08_MEDICATION folder
        /// </summary>
        /// <param name="folderRootNameAndName"></param>
        public void DisplayData(String folderRootNameAndName)
        {
            try
            {
                // The tree is always rebuilt first, so navigation searches the freshly loaded
                // library.
                InitializeLibraryTree();
                if (!String.IsNullOrEmpty(folderRootNameAndName))
                {
                    // Only a folder node changes anything. A document node, or no match, leaves
                    // the tree at its top level.
                    TreeNode nodeToSelect = _view.DocumentSelectionTree.GetFolder(folderRootNameAndName, true);
                    if (DocumentSelectionTreeModel.IsFolderNode(nodeToSelect))
                    {
                        LibraryFolder folderToOpen = (nodeToSelect.Tag as FolderTreeTag).LibraryFolder;
                        // The chosen folder becomes the shared context's library root before
                        // browsing into it, so other readers of `Context.Instance` see the same
                        // root.
                        Almevan.Shared.UI.Presentation.Context.Instance.DocumentLibraryRoot = folderToOpen;
                        BrowseInFolder(folderToOpen);
                    }
                }
                // The first node is selected whether or not folder navigation happened.
                _view.DocumentSelectionTree.SelectFirstNode();
                RefreshAboutControl();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Does nothing for an empty id or for an id the tree cannot find; `expand` only opens the
        /// found node itself.
        /// </summary>
        public void SelectElementById(String id, Boolean expand)
        {
            try
            {
                if (!String.IsNullOrEmpty(id))
                {
                    TreeNode nodeToSelect = _view.DocumentSelectionTree.GetElementById(id);
                    if (nodeToSelect != null)
                    {
                        _view.SelectedNode = nodeToSelect;
                        // The tree is focused so the selection is shown; a WinForms `TreeView`
                        // hides its selection while unfocused unless `HideSelection` is off.
                        if (!_view.SelectedNode.TreeView.Focused)
                        {
                            _view.SelectedNode.TreeView.Focus();
                        }
                        // `EnsureVisible` expands collapsed parents and scrolls the node into view
                        // before the optional expand.
                        nodeToSelect.EnsureVisible();
                        if (expand)
                        {
                            nodeToSelect.Expand();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void OpenLocalLibrary()
        {
            try
            {
                // The local open dialog is titled from resources and filtered to library packages.
                OpenSaveLibraryItemModel dialogModel = new OpenSaveLibraryItemModel() { 
                    Title = ResourceUtil.GetResource(_resourceManager, "ttlOpenLibraryDialog"), 
                    Filter = DocumentPackageType.LibraryPackage };
                OpenDialogResult result = _view.ShowLocalOpenDialog(dialogModel);

                // A cancelled dialog gives a null result or an empty path, and then nothing is
                // opened.
                if (result != null && !String.IsNullOrEmpty(result.LocalFullName))
                {
                    OpenLocalLibrary(result.LocalFullName);                    
                }
            }
            catch(Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void OpenLocalLibrary(String fileName)
        {
            try
            {
                // The current local path is captured before any change, so it can be restored if
                // the new library fails to load.
                String previousLibrary = Adapter.Instance.LocalLibraryPath;
                if (!String.IsNullOrEmpty(fileName))
                {
                    // Only an existing file switches the adapter to local mode with the new path.
                    // Otherwise the library is still closed and reloaded from the adapter's
                    // current settings.
                    if (File.Exists(fileName))
                    {
                        Adapter.Instance.SetUseServer(false);
                        Adapter.Instance.SetLocalLibraryPath(fileName);
                    }
                }
                // The old library is closed before the tree is rebuilt from the adapter's path.
                CloseLibrary();
                InitializeLibraryTree();
                // If the tree could not load the chosen file, the previous path is restored and
                // loaded again. Example: picking a package the tree cannot read leaves
                // `IsLibraryLoaded` false, so the library from `previousLibrary` comes back.
                if (!_view.DocumentSelectionTree.IsLibraryLoaded)
                {
                    // Restore previous library
                    Adapter.Instance.SetUseServer(false);
                    Adapter.Instance.SetLocalLibraryPath(previousLibrary);
                    InitializeLibraryTree();
                }
                RefreshAboutControl();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }


        public void OpenServerLibrary()
        {
            try
            {
                // The login dialog is shown only in server mode with a live connection. In any
                // other state this method does nothing.
                if(Adapter.Instance.UseServer && Adapter.Instance.IsConnected)
                {
                    // The logged-in handler is attached to the login presenter returned by the
                    // view; it continues the server open once login succeeds.
                    _view.ShowServerLogin(true).Server_LoggedIn += new EventHandler<ServerLoginEventArgs>(this.ServerLoginPresenter_Server_LoggedIn);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void OpenStandAloneSpecification(String fileName)
        { 
            // The short overload never loads the local library, so the specification opens in a
            // bare read-only tree.
            OpenStandAloneSpecification(fileName, false);
        }

        public void OpenStandAloneSpecification(String fileName, bool loadLocalLibrary)
        {
            try
            {
                if (!String.IsNullOrEmpty(fileName))
                {
                    if (File.Exists(fileName))
                    {
                        // The loading icon is hidden on the success path and in both catch blocks.
                        _view.ShowLoadingIcon();
                        Adapter.Instance.SetUseServer(false);
                        // Server mode is turned off and the current library is closed before a new
                        // tree is built.
                        CloseLibrary();
                        bool isInitialized = false;
                        // The real local library is loaded only when requested and when the stored
                        // path exists on disk. Otherwise an empty library marked as library
                        // manager hosts the single document.
                        if (loadLocalLibrary && !string.IsNullOrEmpty(Adapter.Instance.LocalLibraryPath) && File.Exists(Adapter.Instance.LocalLibraryPath))
                        {
                            InitializeLibraryTree();
                            isInitialized = true;
                        }
                        else
                        {
                            Library libraryToUse = new Library();
                            libraryToUse.IsLibraryManager = true;
                            _view.DocumentSelectionTree.CreateTree(libraryToUse);
                        }                        
                        // Read-only follows from whether a real library was loaded. Example:
                        // `loadLocalLibrary` false gives `isInitialized` false, so `IsReadOnly` is
                        // true and the opened document is read-only too.
                        IsReadOnly = !isInitialized;
                        FileInfo fileToOpen = new FileInfo(fileName);
                        SpecificationDefinition specificationDefinition = null;
                        // Builds the document inside the tree's library and returns the parsed
                        // definition through the out parameter. A null document means nothing is
                        // opened, but the icon is still hidden.
                        LibraryDocument libraryDocument = DocumentLibraryHL7Util.CreateLibraryDocument(_view.DocumentSelectionTree.Library, fileToOpen, out specificationDefinition);
                        if (libraryDocument != null)
                        {
                            libraryDocument.IsReadOnly = IsReadOnly;
                            // The parsed definition is wrapped in a `SpecificationPackage` and
                            // opened with a null third argument.
                            OpenDocumentPackage(libraryDocument, new SpecificationPackage(specificationDefinition), null);
                        }
                        _view.HideLoadingIcon();
                    }
                }
            }
            catch (GenericException gex)
            {
                // A `GenericException` is shown to the user as a message-type error with its own
                // title. Any other exception goes through `ManageException` as an error.
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Message, gex.Title, gex.Message, gex));
            }
            catch (Exception ex)
            {
                _view.HideLoadingIcon();
                ManageException(ErrorType.Error, ex);
            }
        }

        public void Close()
        {
            try
            {
                // Locks held on the current library are released before switching off server mode
                // and closing.
                ReleaseLocks(_view.DocumentSelectionTree.Library);
                Adapter.Instance.SetUseServer(false);
                CloseLibrary();
                // The global autoload setting decides whether the local library tree is rebuilt
                // after closing; if it is off, the panel stays empty.
                if(ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<Boolean>(AppSettingType.GlobalAutoloadLocalLib))
                {                    
                    InitializeLibraryTree();
                }                
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void Quit()
        {
            try
            {
                // The order matters: locks are released, entries refreshed and the loop suspended
                // before `Quit_Clicked` is raised, so subscribers see a presenter that has stopped
                // working.
                this.ReleaseLocks(_view.DocumentSelectionTree.Library);
                this.RefreshLibraryEntries();
                this.SuspendRefreshLoop();
                OnQuit_Clicked(this, new System.EventArgs());
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region Profile - Select

        public void OpenCustomTemplateEditor(Boolean showTemplateList)
        {
            try
            {
                // Both custom template entry points use the custom-controls type. The selector
                // receives it as the enum's name string.
                OpenCustomTemplateEditor(showTemplateList, SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void OpenCustomTemplateSelector(MenuEntryEventArgs e)
        {
            try
            {
                OpenCustomTemplateSelector(SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString());
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        
        public void OpenReverseEngineering(MenuEntryEventArgs e)
        {
            LibraryFolder libraryFolder = null;
            // The selected node is used as the target folder only if it is a folder node.
            // Otherwise a null folder is passed on.
            if (DocumentSelectionTreeModel.IsFolderNode(_view.SelectedNode))
            {
                libraryFolder = (_view.SelectedNode.Tag as FolderTreeTag).LibraryFolder;
            }
            OpenReverseEngineering(libraryFolder);
        }

        public void ImportSpecificationWithConnector(MenuEntryEventArgs e)
        {
            try
            {
                // The connector is taken from the menu entry's value. A null event, a null entry
                // or a value of another type all pass null.
                ISpecificationDefinitionImporterConnector specificationDefinitionImporterConnector = e != null && e.MenuEntry != null ? e.MenuEntry.Value as ISpecificationDefinitionImporterConnector : null;
                ImportSpecificationWithConnector(specificationDefinitionImporterConnector);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void OpenReverseEngineering(LibraryFolder libraryFolder)
        {
            try
            {
                ReverseEngineeringModel model = null;
                // A model is built only for a given folder. With a null folder the view receives a
                // null model.
                if (libraryFolder != null)
                {
                    model = new ReverseEngineeringModel();
                    model.LibraryFolder = libraryFolder;
                }
                // The completion handler is attached to the reverse engineering presenter returned
                // by the view.
                _view.ShowReverseEngineering(model).ReverseEngineering_Completed += ReverseEngineeringPresenter_ReverseEngineering_Completed;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }



        #endregion

        #region Search And Filter


        public SearchAndFilterControlPresenter OpenSearchAndFilter()
        {
            // Stays null if showing the control fails, so callers must handle a null result after
            // the error has been reported.
            SearchAndFilterControlPresenter searchAndFilterControlPresenter = null;
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlSearchAndFilterFormTitle");
                searchAndFilterControlPresenter = _view.ShowSearchAndFilterControl(title);
                // Both handlers are attached to the newly shown presenter before it is returned.
                searchAndFilterControlPresenter.Quit_Clicked += SearchAndFilterPresenter_Quit_Clicked;
                searchAndFilterControlPresenter.ShowProfileDefinition_Clicked += SearchAndFilterPresenter_ShowProfileDefinition_Clicked;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
            return searchAndFilterControlPresenter;
        }

        public Almevan.PinpointXml.Shared.Presentation.SearchAndFilterControlPresenter OpenSearchAndFilterXml()
        {
            try
            {
                Almevan.PinpointXml.Shared.Presentation.SearchAndFilterControlPresenter filterControlPresenter = _view.ShowSearchAndFilterXml();
                // The closed handler is attached before returning; on failure the method reports
                // the error and returns null.
                filterControlPresenter.Closed += SearchAndFilterPresenter_Closed;
                return filterControlPresenter;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
            return null;
        }

        public Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter OpenMessageEditorXml()
        {
            try
            {
                var messageEditorPresenter = _view.ShowMessageEditorXml();
                // Same pattern as the XML search: attach the closed handler, return the presenter,
                // or return null after reporting an error.
                messageEditorPresenter.Closed += MessageEditorPresenterXml_Closed;
                return messageEditorPresenter;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
            return null;
        }

        public void OpenDeIdentificationSettings()
        {
            try
            {
                // Opens the de-identification control and immediately starts a new settings
                // session on the presenter it returns.
                OpenDeIdentificationControl().StartNewDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public Almevan.CloakXml.Shared.Presentation.DeIdentificationControlPresenter OpenDeIdentificationXml()
        {
            try
            {
                var deIdentificationPresenter = _view.ShowDeIdentificationXml();
                // The closed handler is attached before returning; a failure returns null after
                // being reported.
                deIdentificationPresenter.Closed += DeIdentificationPresenterXml_Closed;
                return deIdentificationPresenter;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
            return null;
        }
        #endregion

        #region Profile V2.5.1
        public void StartNewProfile()
        {
            // The profile editor starts on the current tree library, with the other three
            // arguments left null for a new profile.
            OpenProfileEditor().DisplayData(_view.DocumentSelectionTree.Library, null, null, null);
        }

        public void OpenExistingProfile()
        {
            string title = ResourceUtil.GetResource(_resourceManager, "ttlOpenProfileDialog");

            // The library open dialog is limited to conformance profile packages and also allows
            // browsing local files.
            OpenSaveLibraryItemModel dialogModel = new OpenSaveLibraryItemModel() { 
                Title = title, 
                Filter = DocumentPackageType.ConformanceProfilePackage,
                OpenType = OpenDialogType.OpenDocument,
                BrowseLocalVisible = true
            };
            OpenDialogResult result = _view.ShowLibraryOpenDialog(dialogModel);
            // Only a dialog result with an entry opens a profile; cancelling does nothing.
            if (result != null && result.OpenEntry != null)
            {
                OpenProfile(result.OpenEntry);
            }
        }
        
        public Boolean OpenProfileFromRootNameAndName(String rootNameAndName)
        {
            // Resolves a recent-file key to a library entry. If it is not found, the user is
            // warned, the key is removed from the profile recent list and false is returned.
            OpenSaveEntry openEntry = GetOpenSaveEntryFromRootNameAndName(rootNameAndName);
            if (openEntry != null)
            {
                OpenProfile(openEntry);
                return true;
            }
            else
            {
                string ttl = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                string lbl = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");
                _view.ShowWarning(new WarningMessage(ttl, lbl));
                ProfileEditorControlPresenter.RemoveRecentFile(rootNameAndName);
                return false;
            }
        }

        public Boolean OpenProfileFromFileName(String fileName)
        {
            // Resolves a file name to an entry. If it fails, the user is warned and false is
            // returned.
            OpenSaveEntry openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileName);
            if (openEntry != null)
            {
                OpenProfile(openEntry);
                return true;
            }
            else
            {
                string ttl = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                string lbl = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");
                _view.ShowWarning(new WarningMessage(ttl, lbl));
                return false;
            }
        }
        #endregion

        #region Profile V3
        public void CreateNewProfileV3()
        {
            // Opens the XML profile editor and starts an empty profile.
            OpenProfileEditorXml().StartNewProfile();
        }

        public void CreateProfileV3FromXsd()
        {
            // Opens the XML profile editor and starts a profile built from an XML schema.
            OpenProfileEditorXml().StartNewProfileFromXmlSchema();
        }

        public void OpenExistingProfileV3()
        {
            string title = ResourceUtil.GetResource(_resourceManager, "ttlOpenProfileDialog");

            // Same dialog settings as the older profile open, but filtered to the V3 profile
            // package type.
            OpenSaveLibraryItemModel dialogModel = new OpenSaveLibraryItemModel() { 
                Title = title, 
                Filter = DocumentPackageType.ConformanceProfilePackageV3,
                OpenType = OpenDialogType.OpenDocument,
                BrowseLocalVisible = true
            };
            OpenDialogResult result = _view.ShowLibraryOpenDialog(dialogModel);
            if (result != null && result.OpenEntry != null)
            {
                OpenProfileEditorXml(result.OpenEntry);
            }
        }
        #endregion

        #region Gap Analysis
        public void StartNewGapAnalysis(LibraryFolder defaultFolder)
        {
            // A null entry means a new gap analysis, placed in the given default folder.
            OpenGapAnalysis(null, defaultFolder);
        }

        public void OpenExistingGapAnalysis()
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlOpenGapAnalysisDialog");
                // Uses the plain open dialog filtered to gap analysis packages, not the library
                // open dialog with local browsing.
                OpenDialogResult result = _view.ShowOpenDialog(title, DocumentPackageType.GapAnalysisPackage, OpenDialogType.OpenDocument);
                if (result != null && result.OpenEntry != null)
                {
                    OpenGapAnalysis(result.OpenEntry, null);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public Boolean OpenGapAnalysisFromFileName(String fileName)
        {
            OpenSaveEntry openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileName);
            if (openEntry != null)
            {
                OpenGapAnalysis(openEntry, null);
                return true;
            }
            else
            {
                string ttl = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                string lbl = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");
                _view.ShowWarning(new WarningMessage(ttl, lbl));
                // The missing file is dropped from the gap analysis recent list, keyed by package
                // type and file name.
                GapAnalysisPresenter.RemoveRecentFile(DocumentPackageType.GapAnalysisPackage, fileName);
                return false;
            }
        }

        #endregion
        #region Diagram Editor

        public void StartNewDiagram(LibraryFolder defaultFolder)
        {
            // A null entry opens an empty diagram editor, which then starts a new diagram.
            OpenDiagramEditor(null).StartNewDiagram();
        }

        public Boolean OpenDiagramFromFileName(String fileName)
        {
            OpenSaveEntry openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileName);
            if (openEntry != null)
            {
                OpenDiagramEditor(openEntry);
                return true;
            }
            else
            {
                string ttl = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                string lbl = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");
                _view.ShowWarning(new WarningMessage(ttl, lbl));
                // Diagram recent files are keyed by package type, file name and the adapter's
                // current library path, so the removal is scoped to the open library.
                RecentlyOpenedFiles.RemoveRecentFile(DocumentPackageType.DiagramPackage, fileName, Adapter.Instance.CurrentLibraryPath);
                return false;
            }
        }

        public void OpenExistingDiagram()
        {
            string title = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControl_OpenDiagram");
            OpenDialogResult result = _view.ShowLibraryOpenDialog(title, DocumentPackageType.DiagramPackage, OpenDialogType.OpenDocument);
            if (result != null && result.OpenEntry != null)
            {
                OpenDiagramEditor(result.OpenEntry);
            }
        }

        public void OpenDiagram(OpenSaveEntry openEntry)
        {
            OpenDiagramEditor(openEntry);
        }


        #endregion
        #region Scenario Suite
        public void StartNewScenarioSuite(LibraryFolder libraryFolder)
        {
            // The new suite is created in the given library folder.
            OpenScenarioEditor().CreateNewSuite(libraryFolder);
        }

        public void OpenExistingScenarioSuite()
        {
            string title = ResourceUtil.GetResource(_resourceManager, "ttlOpenScenarioSuiteDialog");
            OpenDialogResult result = _view.ShowOpenDialog(title, DocumentPackageType.ScenarioSuitePackage, OpenDialogType.OpenDocument);
            // Any non-null dialog result is passed straight to the scenario editor with its entry.
            if (result != null)
            {
                OpenScenarioEditor(result.OpenEntry);
            }
        }

        public Boolean OpenScenarioSuiteFromFileName(String fileName)
        {
            OpenSaveEntry openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileName);
            if (openEntry != null)
            {
                OpenScenarioEditor(openEntry);
                return true;
            }
            else
            {
                string ttl = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                string lbl = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");
                _view.ShowWarning(new WarningMessage(ttl, lbl));
                // The missing file is removed from the scenario editor's recent list before false
                // is returned.
                Almevan.Test.Shared.Presentation.ScenarioEditorControlPresenter.RemoveRecentFile(fileName);
                return false;
            }
        }
        #endregion
        #region Message Synchronizer

        public void OpenSynchronizer()
        {
            try
            {
                // The dialog filter, title and default file name all come from resources. Only a
                // non-empty local path is passed to `SynchronizeReport`.
                string filter = ResourceUtil.GetResource(_resourceManager, "fltOpenReportDialog");
                string ttl = ResourceUtil.GetResource(_resourceManager, "ttlOpenReportDialog");
                string forDefaultFileName = ResourceUtil.GetResource(_resourceManager, "ffrOpenReportDialog");
                OpenDialogResult result = _view.ShowOpenDialog(ttl, filter, forDefaultFileName, OpenDialogType.OpenDocument);
                if (result != null && !String.IsNullOrEmpty(result.LocalFullName))
                {
                    SynchronizeReport(result.LocalFullName);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion
        #endregion
    }
}
