/*
 * Acts as the presenter for a main window that hosts a document library, and routes that window's
 * menu commands. RegisterView subscribes to the view's menu events and gets the child library
 * presenter from the view. Most handlers then pass the command to that child presenter.
 * Menu-opening handlers fill recent-file lists for the current library. Quit and online-help
 * clicks are re-raised as this class's own events for the host to handle. DisplayData, and
 * ParseArguments through it, use the child presenter, so RegisterView must run first; they show
 * the library tree and then open whatever the start-up arguments name.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;

namespace Almevan.Workgroup.Presentation
{
    /// <summary>
    /// Handlers wrap their work in try/catch and report failures through ManageException as
    /// warnings. A failing menu command is reported instead of propagating into the view's event
    /// loop. The quit and help forwarders are the exception and have no such wrapping.
    /// </summary>
    public class DocumentLibraryAndInterfaceViewControlPresenter : PresenterBase
    {
        #region Fields

        /// <summary>
        /// Assigned only after the base registration succeeds. It stays null until then, which is
        /// why UnregisterView tests it before detaching handlers.
        /// </summary>
        private IDocumentLibraryAndInterfaceViewControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Child presenter returned by the view's ShowDocumentLibrary, and the target of most menu
        /// commands. Handlers and DisplayData call it directly, so they expect RegisterView to have
        /// run. A null reference there is caught and reported as a warning.
        /// </summary>
        private DocumentLibraryControlPresenter _documentLibraryPresenter = null;

        #endregion

        #region Events

        /// <summary>
        /// Not handled in this class: the view's help click is re-raised here so the hosting code
        /// can decide what to open.
        /// </summary>
        public event EventHandler<EventArgs> OpenOnlineHelp_Clicked;
        /// <summary>
        /// Re-raised from the view's quit click so the host can end the application; this presenter
        /// does not close anything itself on quit.
        /// </summary>
        public event EventHandler<EventArgs> Quit_Clicked;

        #endregion

        #region Public Methods

        /// <summary>
        /// Registration runs in order: base registration, then field assignment, then event wiring,
        /// then creation of the child library presenter. Any exception along the way is reported as
        /// a warning and not rethrown, so the view may end up partly wired.
        /// </summary>
        public void RegisterView(IDocumentLibraryAndInterfaceViewControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base call decides IsViewRegistered. If it refuses the view, nothing below
                // runs and _view and _documentLibraryPresenter stay null.
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _resourceManager = resourceManager;
                    _view = view;

                    // Close and quit are wired first. The close handler clears the shared library
                    // root; the quit handler only forwards to Quit_Clicked.
                    _view.Close_Clicked += View_Close_Clicked;
                    _view.Quit_Clicked += View_Quit_Clicked;

                    _view.OpenReverseEngineering_Clicked += View_OpenReverseEngineering_Clicked;
                    _view.OpenSearchAndFilter_Clicked += View_OpenSearchAndFilter_Clicked;
                    _view.OpenSearchAndFilterXml_Clicked += View_OpenSearchAndFilterXml_Clicked;
                    _view.OpenMessageEditorXml += View_OpenMessageEditorXml;

                    _view.OpenDeIdentification_Clicked += View_OpenDeIdentification_Clicked;
                    _view.OpenDeIdentificationXml_Clicked += View_OpenDeIdentificationXml_Clicked;

                    // Each editor menu has an Opening event. It refreshes that menu's recent-file
                    // list every time the menu drops down, so the list follows changes of the
                    // current library path.
                    _view.ProfileEditorMenu_Opening += View_ProfileEditorMenu_Opening;
                    _view.OpenNewProfile_Clicked += View_OpenNewProfile_Clicked;
                    _view.NewProfileWithConnector_Clicked += View_NewProfileWithConnector_Clicked;
                    _view.OpenExistingProfile_Clicked += View_OpenExistingProfile_Clicked;
                    _view.OpenRecentProfile_Clicked += View_OpenRecentProfile_Clicked;

                    _view.MenuProfileV3_Opening += View_MenuProfileV3_Opening;
                    _view.ProfileV3_NewProfile_Clicked += View_ProfileV3_NewProfile_Clicked;
                    _view.ProfileV3_NewProfileFromXsd_Clicked += View_ProfileV3_NewProfileFromXsd_Clicked;
                    _view.ProfileV3_OpenExistingProfile_Clicked += View_ProfileV3_OpenExistingProfile_Clicked;
                    _view.ProfileV3_OpenRecentProfile_Clicked += View_ProfileV3_OpenRecentProfile_Clicked;

                    _view.GapAnalysisMenu_Opening += View_GapAnalysisMenu_Opening;
                    _view.OpenNewGapAnalysis_Clicked += View_OpenNewGapAnalysis_Clicked;
                    _view.OpenExistingGapAnalysis_Clicked += View_OpenExistingGapAnalysis_Clicked;
                    _view.OpenRecentGapAnalysis_Clicked += View_OpenRecentGapAnalysis_Clicked;
                    _view.OpenMessageGapAnalysis_Clicked += View_OpenMessageGapAnalysis_Clicked;

                    // RecentDiagrams_Needed works by pulling data: the handler appends into a list
                    // carried by the event args instead of setting a view property like the other
                    // recent-file menus.
                    _view.RecentDiagrams_Needed += View_RecentDiagrams_Needed;
                    _view.RecentDiagram_Clicked += View_RecentDiagram_Clicked;
                    _view.StartNewDiagram_Clicked += View_StartNewDiagram_Clicked;
                    _view.OpenExistingDiagram_Clicked += View_OpenExistingDiagram_Clicked;

                    _view.ScenarioEditorMenu_Opening += View_ScenarioEditorMenu_Opening;
                    _view.StartNewScenarioSuite_Clicked += View_StartNewScenarioSuite_Clicked;
                    _view.OpenExistingScenarioSuite_Clicked += View_OpenExistingScenarioSuite_Clicked;
                    _view.OpenRecentScenarioSuite_Clicked += View_OpenRecentScenarioSuite_Clicked;

                    _view.OpenSynchronizer_Clicked += View_OpenSynchronizer_Clicked;
                    _view.OpenHL7MessageValidation_Clicked += View_OpenHL7MessageValidation_Clicked;
                    _view.OpenHL7MessagePlayer_Clicked += View_OpenHL7MessagePlayer_Clicked;
                    _view.OpenHL7MessageMaker_Clicked += View_OpenHL7MessageMaker_Clicked;
                    _view.OpenHL7MessageGenerator_Clicked += View_OpenHL7MessageGenerator_Clicked;
                    _view.OpenHL7MessageEditor_Clicked += View_OpenHL7MessageEditor_Clicked;
                    _view.ManageExtraContent_Clicked += View_ManageExtraContent_Clicked;

                    _view.OpenOptions_Clicked += View_OpenOptions_Clicked;
                    // Actions_Needed also pulls: the available actions are added to the args'
                    // list, and Action_Clicked sends the chosen entry back to the child presenter.
                    _view.Actions_Needed += View_Actions_Needed;
                    _view.Action_Clicked += View_Action_Clicked;
                    _view.OpenOnlineHelp_Clicked += View_OpenOnlineHelp_Clicked;
                    _view.OpenSendFeedback_Clicked += View_OpenSendFeedback_Clicked;
                    _view.CheckForUpdate_Clicked += View_CheckForUpdate_Clicked;
                    _view.OpenAboutBox_Clicked += View_OpenAboutBox_Clicked;

                    _view.OpenLocalLibrary_Clicked += View_OpenLocalLibrary_Clicked;

                    // The view creates and shows the library control and hands back its presenter.
                    // Subscribing to CurrentLibrary_Changed right away makes menu enabling follow
                    // library changes from this point on.
                    _documentLibraryPresenter = _view.ShowDocumentLibrary();
                    _documentLibraryPresenter.CurrentLibrary_Changed += DocumentLibraryPresenter_CurrentLibrary_Changed;

                    // The list of connector menu entries is built once, here, for the Sender
                    // boundary type with a null second argument. Unlike the recent-file lists, it
                    // is not rebuilt when a menu opens.
                    _view.ProfileEditorNewWithConnectorMenuEntries = _documentLibraryPresenter.GetConnectorsMenuEntries(DocumentBoundaryType.Sender, null);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Detaches the view and child-presenter handlers so those objects stop calling into this
        /// presenter. Removing a handler that was never attached is a no-op in C#, so calling this
        /// before RegisterView or twice does not throw. The fields themselves are not cleared.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if(_view != null)
                {
                    _view.Close_Clicked -= View_Close_Clicked;
                    _view.Quit_Clicked -= View_Quit_Clicked;

                    _view.OpenReverseEngineering_Clicked -= View_OpenReverseEngineering_Clicked;
                    _view.OpenSearchAndFilter_Clicked -= View_OpenSearchAndFilter_Clicked;
                    _view.OpenSearchAndFilterXml_Clicked -= View_OpenSearchAndFilterXml_Clicked;
                    _view.OpenMessageEditorXml -= View_OpenMessageEditorXml;

                    _view.OpenDeIdentification_Clicked -= View_OpenDeIdentification_Clicked;
                    _view.OpenDeIdentificationXml_Clicked -= View_OpenDeIdentificationXml_Clicked;

                    _view.ProfileEditorMenu_Opening -= View_ProfileEditorMenu_Opening;
                    _view.OpenNewProfile_Clicked -= View_OpenNewProfile_Clicked;
                    _view.NewProfileWithConnector_Clicked -= View_NewProfileWithConnector_Clicked;
                    _view.OpenExistingProfile_Clicked -= View_OpenExistingProfile_Clicked;
                    _view.OpenRecentProfile_Clicked -= View_OpenRecentProfile_Clicked;

                    _view.MenuProfileV3_Opening -= View_MenuProfileV3_Opening;
                    _view.ProfileV3_NewProfile_Clicked -= View_ProfileV3_NewProfile_Clicked;
                    _view.ProfileV3_NewProfileFromXsd_Clicked -= View_ProfileV3_NewProfileFromXsd_Clicked;
                    _view.ProfileV3_OpenExistingProfile_Clicked -= View_ProfileV3_OpenExistingProfile_Clicked;
                    _view.ProfileV3_OpenRecentProfile_Clicked -= View_ProfileV3_OpenRecentProfile_Clicked;

                    _view.GapAnalysisMenu_Opening -= View_GapAnalysisMenu_Opening;
                    _view.OpenNewGapAnalysis_Clicked -= View_OpenNewGapAnalysis_Clicked;
                    _view.OpenExistingGapAnalysis_Clicked -= View_OpenExistingGapAnalysis_Clicked;
                    _view.OpenRecentGapAnalysis_Clicked -= View_OpenRecentGapAnalysis_Clicked;

                    _view.RecentDiagrams_Needed -= View_RecentDiagrams_Needed;
                    _view.RecentDiagram_Clicked -= View_RecentDiagram_Clicked;
                    _view.StartNewDiagram_Clicked -= View_StartNewDiagram_Clicked;
                    _view.OpenExistingDiagram_Clicked -= View_OpenExistingDiagram_Clicked;

                    _view.ScenarioEditorMenu_Opening -= View_ScenarioEditorMenu_Opening;
                    _view.StartNewScenarioSuite_Clicked -= View_StartNewScenarioSuite_Clicked;
                    _view.OpenExistingScenarioSuite_Clicked -= View_OpenExistingScenarioSuite_Clicked;
                    _view.OpenRecentScenarioSuite_Clicked -= View_OpenRecentScenarioSuite_Clicked;

                    _view.OpenSynchronizer_Clicked -= View_OpenSynchronizer_Clicked;
                    _view.OpenHL7MessageValidation_Clicked -= View_OpenHL7MessageValidation_Clicked;
                    _view.OpenHL7MessagePlayer_Clicked -= View_OpenHL7MessagePlayer_Clicked;
                    _view.OpenHL7MessageMaker_Clicked -= View_OpenHL7MessageMaker_Clicked;
                    _view.OpenHL7MessageGenerator_Clicked -= View_OpenHL7MessageGenerator_Clicked;
                    _view.OpenHL7MessageEditor_Clicked -= View_OpenHL7MessageEditor_Clicked;
                    _view.ManageExtraContent_Clicked -= View_ManageExtraContent_Clicked;

                    _view.OpenOptions_Clicked -= View_OpenOptions_Clicked;
                    _view.Actions_Needed -= View_Actions_Needed;
                    _view.Action_Clicked -= View_Action_Clicked;
                    _view.OpenOnlineHelp_Clicked -= View_OpenOnlineHelp_Clicked;
                    _view.OpenSendFeedback_Clicked -= View_OpenSendFeedback_Clicked;
                    _view.CheckForUpdate_Clicked -= View_CheckForUpdate_Clicked;
                    _view.OpenAboutBox_Clicked -= View_OpenAboutBox_Clicked;
                }

                // Checked separately from _view because the child presenter is assigned later in
                // RegisterView and may be null even when _view is set.
                if (_documentLibraryPresenter != null)
                {
                    _documentLibraryPresenter.CurrentLibrary_Changed -= DocumentLibraryPresenter_CurrentLibrary_Changed;
                }
            }
            catch
            {
                // Avoid Popup window when closing the app
            }
        }


        /// <summary>
        /// Set the current presenter in the state it was then become disconnected from the library
        /// </summary>
        public void DisplayData()
        {
            // Must follow RegisterView, since it calls the child presenter unconditionally. A
            // failure anywhere in the sequence is reported as a warning and skips the remaining
            // steps.
            try
            {
                _documentLibraryPresenter.DisplayData();
                // After the tree is shown (it selects its first node): the element of "-i <id>" stays selected.
                ParseArguments(ApplicationContext.Instance.StartApplicationArgs);
                // Runs after ParseArguments, so any library opened from the start-up arguments is
                // already in place when the connection status is updated.
                UpdateConnectionStatus();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Only clears the shared DocumentLibraryRoot held by the UI Context singleton. It always
        /// returns true and leaves event subscriptions to UnregisterView.
        /// </summary>
        public bool Close()
        {
            Almevan.Shared.UI.Presentation.Context.Instance.DocumentLibraryRoot = null;
            return true;
        }

        /// <summary>
        /// Two argument shapes are accepted. A single argument is a file name, opened by its
        /// document type. Two or more arguments are scanned for "-i", "-l" and "-s" switches. The
        /// method returns true only when a library or document open was started.
        /// </summary>
        public bool ParseArguments(string[] args)
        {
            if (args != null)
            {
                // Single-argument form: the sole element is treated as a path whose document type
                // is taken from its name.
                if (args.Length == 1)
                {
                    var fileName = args[0];
                    DocumentPackageType documentPackageType = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(fileName);
                    // A name typed as SearchAndFilterXml counts as a library only if
                    // Library.IsLibraryFile also accepts it. Otherwise it falls through and is
                    // later opened as a Search and Filter XML document.
                    if (documentPackageType == DocumentPackageType.DocumentLibrary || (documentPackageType == DocumentPackageType.SearchAndFilterXml && Library.IsLibraryFile(fileName)))
                    {
                        // Opening a library file needs no existing library, so it returns before
                        // any server connection is tried.
                        _documentLibraryPresenter.OpenLocalLibrary(fileName);
                        return true;
                    }
                    else
                    {
                        // Every other document type is opened inside a library, so a library is
                        // located first, starting with the one the adapter already holds.
                        Library library = Adapter.Instance.Info.Library;

                        if (library == null)
                        {
                            var useServer = Adapter.Instance.UseServer;
                            var usedLocalLibraryAsDefault = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.UseLocalLibraryAsDefault);
                            // The server is tried when the adapter already uses it or when the
                            // "local library as default" setting is off. Example: UseServer false
                            // and the setting true skips the server entirely.
                            if (useServer || !usedLocalLibraryAsDefault)
                            {
                                // Server mode is switched on before the fetch, so the adapter
                                // stays in server mode even if GetLibrary returns null.
                                Adapter.Instance.SetUseServer(true);

                                // The loading icon is shown around the GetLibrary call and hidden
                                // once it returns.
                                _view.ShowLoadingIcon();
                                library = Adapter.Instance.GetLibrary();
                                _view.HideLoadingIcon();
                            }

                            // Falls back to the configured local library only when no server
                            // library was obtained, the local-default setting is on, and the file
                            // at LocalLibraryPath exists.
                            if (library == null && usedLocalLibraryAsDefault && File.Exists(Adapter.Instance.LocalLibraryPath))
                            {
                                _documentLibraryPresenter.OpenLocalLibrary(Adapter.Instance.LocalLibraryPath);
                            }

                            // The library is re-read from Adapter.Info instead of using
                            // GetLibrary's result. This picks up the local-library fallback too,
                            // which returns nothing here.
                            library = Adapter.Instance.Info.Library;
                        }

                        // With still no library, none of the branches below run and the method
                        // returns false at the end of this block.
                        if (library != null)
                        {
                            // Chooses the opener by document type. Types not listed here,
                            // including DocumentLibrary handled above, open nothing and yield
                            // false.
                            if (documentPackageType == DocumentPackageType.GapAnalysis)
                            {
                                _documentLibraryPresenter.OpenGapAnalysisFromFileName(fileName);
                                return true;
                            }
                            else if (documentPackageType == DocumentPackageType.DeIdentification)
                            {
                                _documentLibraryPresenter.OpenDeIdentificationFromFileName(fileName);
                                return true;
                            }
                            else if (documentPackageType == DocumentPackageType.DeIdentificationSettingsXml)
                            {
                                _documentLibraryPresenter.OpenDeIdentificationSettingsXmlFromFileName(fileName);
                                return true;
                            }
                            else if (documentPackageType == DocumentPackageType.ScenarioSuite)
                            {
                                _documentLibraryPresenter.OpenScenarioSuiteFromFileName(fileName);
                                return true;
                            }
                            else if (documentPackageType == DocumentPackageType.MessageProfile)
                            {
                                _documentLibraryPresenter.OpenProfileFromFileName(fileName);
                                return true;
                            }
                            else if (documentPackageType == DocumentPackageType.MessageProfileXml)
                            {
                                _documentLibraryPresenter.OpenProfileXmlFromFileName(fileName);
                                return true;
                            }
                            else if (documentPackageType == DocumentPackageType.SearchAndFilter || documentPackageType == DocumentPackageType.RulesFilter)
                            {
                                // Plain Search and Filter and Rules Filter documents share one
                                // opener.
                                _documentLibraryPresenter.OpenSearchAndFilterFromFileName(fileName);
                                return true;
                            }
                            else if (documentPackageType == DocumentPackageType.SearchAndFilterXml || documentPackageType == DocumentPackageType.RulesFilterXml)
                            {
                                // Reached for SearchAndFilterXml names that IsLibraryFile rejected
                                // above, and for Rules Filter XML.
                                _documentLibraryPresenter.OpenSearchAndFilterXmlFromFileName(fileName);
                                return true;
                            }
                            else if (documentPackageType == DocumentPackageType.SenderReceiverDiagram)
                            {
                                _documentLibraryPresenter.OpenDiagramFromFileName(fileName);
                                return true;
                            }
                            else if (documentPackageType == DocumentPackageType.MessageGeneratorSettingsXml)
                            {
                                _documentLibraryPresenter.OpenMessageGeneratorSettingsFromFileName(fileName);
                                return true;
                            }
                        }
                    }

                    // Reached when no library could be found or the document type has no opener.
                    return false;
                }
                else if (args.Length > 1)
                {
                    // Array.IndexOf gives -1 for an absent switch and the first position for a
                    // repeated one. Later duplicates are ignored.
                    int idArgPos = Array.IndexOf(args, "-i");
                    int libArgPos = Array.IndexOf(args, "-l");

                    string id = null;
                    string libraryPath = null;
                    // A switch counts only when a value follows it. Example: {"-l","P","-i"} gives
                    // idArgPos 2 with Length 3, which is not greater than 3, so nothing opens and
                    // the method returns false.
                    if (idArgPos >= 0 && args.Length > idArgPos + 1)
                    {
                        id = args[idArgPos + 1];
                        // "-l" is read only when "-i" is valid. A library path given without an
                        // element id is ignored.
                        if (libArgPos >= 0 && args.Length > libArgPos + 1)
                        {
                            int serverArgPos = Array.IndexOf(args, "-s");
                            libraryPath = args[libArgPos + 1];
                            // Example: {"-i","A","-l","P","-s","U"} opens server library P at URL
                            // U and then selects element A.
                            if (serverArgPos >= 0 && args.Length > serverArgPos + 1)
                            {
                                string serverUrl = args[serverArgPos + 1];
                                _documentLibraryPresenter.OpenServerLibrary(libraryPath, serverUrl);
                                // The element is selected only if the server connection succeeded.
                                // Otherwise control falls through to the final return false.
                                if (Adapter.Instance.IsConnected)
                                {
                                    _documentLibraryPresenter.SelectElementById(id, true);
                                    return true;
                                }
                            }
                            else
                            {
                                // Without "-s", the "-l" path is opened as a local library and the
                                // id is selected in it. This path returns true whether or not the
                                // element is found.
                                _documentLibraryPresenter.OpenLocalLibrary(libraryPath);
                                _documentLibraryPresenter.SelectElementById(id, true);
                                return true;
                            }
                        }
                        else
                        {
                            // With "-i" but no usable "-l", the current library's tree is
                            // displayed again and the id is looked up there.
                            _documentLibraryPresenter.DisplayData();
                            _documentLibraryPresenter.SelectElementById(id, true);
                            return true;
                        }
                    }
                }
            }

            // Covers null or empty args, and multi-argument input without a usable "-i" switch.
            return false;
        }

        /// <summary>
        /// The null-conditional call makes this a no-op before RegisterView has created the child
        /// presenter.
        /// </summary>
        public void Login()
        {
            _documentLibraryPresenter?.Login();
        }

        /// <summary>
        /// Logs out through the child presenter, if any, and then clears the shared library root
        /// through Close. Close's result is not used.
        /// </summary>
        public void LogoutAndClose()
        {
            _documentLibraryPresenter?.Logout();
            Close();
        }

        /// <summary>
        /// Calls the parameterless OpenServerLibrary, unlike the command-line path, which passes a
        /// library path and server URL.
        /// </summary>
        public void OpenLibrary()
        {
            _documentLibraryPresenter?.OpenServerLibrary();
        }

        public void ManageLibrary()
        {
            _documentLibraryPresenter?.ManageLibrary();
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Close is wrapped in try/catch like the other handlers, even though Close as written only
        /// assigns a field.
        /// </summary>
        private void View_Close_Clicked(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// No try/catch here. An exception thrown by a Quit_Clicked subscriber reaches the view
        /// that raised the event.
        /// </summary>
        private void View_Quit_Clicked(object sender, EventArgs e)
        {
            OnQuit_Clicked(sender, e);
        }

        private void View_OpenReverseEngineering_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The null is cast to MenuEntryEventArgs so the call binds to the
                // OpenReverseEngineering overload that takes that type.
                _documentLibraryPresenter.OpenReverseEngineering((MenuEntryEventArgs)null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenSearchAndFilter_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.OpenSearchAndFilter();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenSearchAndFilterXml_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.OpenSearchAndFilterXml();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenMessageEditorXml(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.OpenMessageEditorXml();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenDeIdentification_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.OpenDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenDeIdentificationXml_Clicked(object sender, EventArgs e)
        {
            try
            {
                // OpenDeIdentificationXml returns an object on which a new settings document is
                // started at once. A null return would be caught below and reported as a warning.
                _documentLibraryPresenter.OpenDeIdentificationXml().StartNewDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Refreshes the menu's recent-file list on every opening, limited to message profiles and
        /// the current library path.
        /// </summary>
        private void View_ProfileEditorMenu_Opening(object sender, EventArgs e)
        {
            try
            {
                _view.ProfileEditorRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.MessageProfile, Adapter.Instance.CurrentLibraryPath);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenNewProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.StartNewProfile();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_NewProfileWithConnector_Clicked(object sender, MenuEntryEventArgs e)
        {
            try
            {
                _documentLibraryPresenter.ImportSpecificationWithConnector(e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenExistingProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.OpenExistingProfile();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenRecentProfile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The payload is expected to be a string. A non-string, null or empty payload is
                // silently ignored.
                var fileName = e.Object as string;
                if (!string.IsNullOrEmpty(fileName))
                {
                    // Classic profiles are reopened by root name and name. Version 3 recent
                    // entries below are reopened by file name instead.
                    _documentLibraryPresenter.OpenProfileFromRootNameAndName(fileName);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_MenuProfileV3_Opening(object sender, EventArgs e)
        {
            try
            {
                // Same refresh as the classic profile menu, but for MessageProfileXml files, which
                // the V3 menu lists.
                _view.ProfileV3RecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.MessageProfileXml, Adapter.Instance.CurrentLibraryPath);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_ProfileV3_NewProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.CreateNewProfileV3();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_ProfileV3_NewProfileFromXsd_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.CreateProfileV3FromXsd();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_ProfileV3_OpenExistingProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.OpenExistingProfileV3();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_ProfileV3_OpenRecentProfile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var fileName = e.Object as string;
                if (!string.IsNullOrEmpty(fileName))
                {
                    _documentLibraryPresenter.OpenProfileXmlFromFileName(fileName);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_GapAnalysisMenu_Opening(object sender, EventArgs e)
        {
            try
            {
                // Gap-analysis recent files, filtered the same way by type and current library
                // path.
                _view.GapAnalysisRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.GapAnalysis, Adapter.Instance.CurrentLibraryPath);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenNewGapAnalysis_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Passes null, starting a gap analysis without a preset argument. Diagrams and
                // scenario suites do the same below.
                _documentLibraryPresenter.StartNewGapAnalysis(null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenExistingGapAnalysis_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.OpenExistingGapAnalysis();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenRecentGapAnalysis_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var fileName = e.Object as string;
                if (!string.IsNullOrEmpty(fileName))
                {
                    _documentLibraryPresenter.OpenGapAnalysisFromFileName(fileName);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenMessageGapAnalysis_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The view opens message gap analysis itself; the child presenter is not involved.
                _view.ShowMessageGapAnalysis();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_RecentDiagrams_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                // Appends to the list supplied in the args and assigns nothing, so entries already
                // in that list are kept.
                e.RecentFiles.AddRange(ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.SenderReceiverDiagram, Adapter.Instance.CurrentLibraryPath));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_RecentDiagram_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // Non-string or empty payloads are ignored, as in the other recent-file click
                // handlers.
                var fileName = e.Object as string;
                if (!string.IsNullOrEmpty(fileName))
                {
                    _documentLibraryPresenter.OpenDiagramFromFileName(fileName);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_StartNewDiagram_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.StartNewDiagram(null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenExistingDiagram_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.OpenExistingDiagram();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_ScenarioEditorMenu_Opening(object sender, EventArgs e)
        {
            try
            {
                // Scenario-suite recent files, filtered by type and current library path like the
                // other editor menus.
                _view.ScenarioEditorRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.ScenarioSuite, Adapter.Instance.CurrentLibraryPath);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_StartNewScenarioSuite_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.StartNewScenarioSuite(null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenExistingScenarioSuite_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.OpenExistingScenarioSuite();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenRecentScenarioSuite_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var fileName = e.Object as string;
                if (!string.IsNullOrEmpty(fileName))
                {
                    _documentLibraryPresenter.OpenScenarioSuiteFromFileName(fileName);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenSynchronizer_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.OpenSynchronizer();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenHL7MessageValidation_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.ShowHL7MessageValidation();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenHL7MessagePlayer_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.ShowHL7MessagePlayer();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenHL7MessageMaker_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.ShowHL7MessageMaker();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenHL7MessageGenerator_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.ShowHL7MessageGenerator();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenHL7MessageEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryPresenter.OpenHL7MessageEditor();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_ManageExtraContent_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The extra-content command opens the custom template editor with true as its
                // argument.
                _documentLibraryPresenter.OpenCustomTemplateEditor(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenOptions_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The view shows the options itself, without going through the child presenter.
                _view.ShowOptions();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_Actions_Needed(object sender, ActionsNeededEventArgs e)
        {
            try
            {
                // Adds to the list passed in the args, so the view decides how to present the
                // returned actions.
                e.Actions.AddRange(_documentLibraryPresenter.GetActions());
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_Action_Clicked(object sender, MenuEntryEventArgs e)
        {
            try
            {
                // The clicked menu entry goes back unchanged to the child presenter that supplied
                // it through GetActions.
                _documentLibraryPresenter.PerformAction(e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenOnlineHelp_Clicked(object sender, EventArgs e)
        {
            // Forwarded without try/catch. A subscriber's exception surfaces in the view that
            // raised the click.
            OnOpenOnlineHelp_Clicked(sender, e);
        }

        private void View_OpenSendFeedback_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowSendFeedback();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_CheckForUpdate_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Passes true to the CheckForUpdate method this class inherits.
                CheckForUpdate(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenAboutBox_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowAboutBox();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_OpenLocalLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Unlike most handlers, this one checks for a missing child presenter, which makes
                // the click a no-op.
                if (_documentLibraryPresenter != null)
                {
                    _documentLibraryPresenter.OpenLocalLibrary();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void DocumentLibraryPresenter_CurrentLibrary_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                // Menus are enabled only when the event carries a non-empty string. Example: null,
                // "" or a non-string payload disables them.
                _view.MenuEnabled = !string.IsNullOrEmpty(e.Object as string);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Raises the event only when at least one handler is attached. Invoking a null delegate
        /// would throw a NullReferenceException.
        /// </summary>
        protected void OnOpenOnlineHelp_Clicked(object sender, EventArgs e)
        {
            if (OpenOnlineHelp_Clicked != null)
            {
                OpenOnlineHelp_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Same pattern for quit. Protected, so derived presenters can raise it too.
        /// </summary>
        protected void OnQuit_Clicked(object sender, EventArgs e)
        {
            if (Quit_Clicked != null)
            {
                Quit_Clicked(sender, e);
            }
        }
        #endregion
    }
}
