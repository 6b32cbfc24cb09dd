/*
 * Drives a scenario-suite editor. It connects the view's menu, tree and tab events to handlers
 * that create, open, reload, save and close a suite, and keeps the suite tree, the save buttons,
 * the file-name header and the environment list in step with the loaded suite. RegisterView must
 * run before anything else: it hides the detail panels, subscribes to the view events and the
 * adapter's connection-status event, and loads the reference specification. UnregisterView removes
 * the same view subscriptions and tears down the child presenters. The open, new-suite and
 * form-closing handlers check IsRunning first and otherwise ask ConfirmClose before calling
 * CloseScenarioSuite. Tree nodes are drawn with their element's running status and an
 * execution-error tooltip cut to a fixed number of lines.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Resources;
using System.ComponentModel;

using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.UI;
using Almevan.Test.BusinessObject;
using Almevan.Test.BusinessObject.Util;
using Almevan.Report.ScenarioSuite;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;

using Almevan.Shared.Xml;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.HL7.Specification;
using Almevan.ServerAdapter;
using System.Threading;
using System.Windows.Forms;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Server.Interface;
using Almevan.Shared.Json;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared.Json.UI.Presentation;
using Adapter = Almevan.ServerAdapter.Adapter;
using Task = System.Threading.Tasks.Task;

namespace Almevan.Test.Shared.Presentation
{
    public partial class ScenarioEditorControlPresenter : PresenterBase
    {
        #region Constatnts

        /// <summary>
        /// Opened by View_OpenOnlineHelp_Clicked through Process.Start, which hands the address to
        /// the system's default handler.
        /// </summary>
        private const string ONLINE_HELP_URL = "https://vendor.example/help-center/v3/test/";

        #endregion Constatnts

        #region Variables

        /// <summary>
        /// The view to be represented by the presenter.
        /// </summary>
        private IScenarioEditorControlView _view = null;

        /// <summary>
        /// Assigned in RegisterView. Every title and message lookup through
        /// ResourceUtil.GetResource in this class passes this manager.
        /// </summary>
        private ResourceManager _resourceManager = null;

        private Thread _runningThread = null;
        /// <summary>
        /// Marked volatile, so a write on one thread is seen by reads on other threads without
        /// cached values. ClearExecutor runs as part of UnregisterView.
        /// </summary>
        private volatile ScenarioSuiteExecutor _executor = null;

        /// <summary>
        /// Entry for the suite file being edited. CreateNewSuite sets it to null, and while it is
        /// null ReloadDocument returns at once. OpenSuite assigns it before the file is read.
        /// </summary>
        private OpenSaveEntry _currentScenarioSuiteFile = null;

        /// <summary>
        /// Stored by CreateNewSuite even in read-only mode. View_NewSuite_Clicked passes null.
        /// </summary>
        private LibraryFolder _defaultFolder = null;

        private DestinationType _newScenarioMessagesSelectedDestination = DestinationType.None;
        private DestinationType? _newScenarioMessagesCurrentDestination = null;
        private List<Almevan.Shared.HL7.Message.Message> _sendingMessages = null;
        private List<Almevan.Shared.HL7.Message.Message> _receivingMessages = null;

        private bool _clearClipboardAfterPaste = false;
        /// <summary>
        /// Keyed by arbitrary objects and emptied at the end of UnregisterView, so selections from
        /// one registration do not carry into the next.
        /// </summary>
        private Dictionary<object, TabSelection> _tabSelection = new Dictionary<object, TabSelection>();

        /// <summary>
        /// View_Save_Clicked reads and resets its DocumentationDetailDataChanged flag before
        /// saving.
        /// </summary>
        private DocumentationDetailControlPresenter _documentationDetailControlPresenter = null;
        /// <summary>
        /// View_Save_Clicked resets its ConfigurationDetailDataChanged flag before saving, without
        /// any further step.
        /// </summary>
        private ConfigurationDetailControlPresenter _configurationDetailControlPresenter = null;
        private FakeExecutionDetailControlPresenter _fakeExecutionDetailPresenter = null;
        private ValidationDetailControlPresenter _validationDetailPresenter = null;
        private ExecutionDetailControlPresenter _executionDetailPresenter = null;

        private TaskTypeControlPresenter _taskTypeControlPresenter = null;

        private DestinationSelectorPresenter _destinationSelectorPresenter = null;
        private HL7MessageMakerPresenter _HL7MessageMakerPresenter = null;
        /// <summary>
        /// UnregisterView detaches GeneratorsDetailPresenter_Closed from it when it is set.
        /// </summary>
        private GeneratorsDetailPresenter _generatorsDetailPresenter = null;
        /// <summary>
        /// UnregisterView detaches EnvironmentEditorPresenter_Closed from it when it is set.
        /// </summary>
        private EnvironmentEditorControlPresenter _environmentEditorPresenter = null;

        /// <summary>
        /// Maximum number of execution-error lines shown in a tree-node tooltip. Longer errors are
        /// cut to this count and followed by a truncation notice.
        /// </summary>
        private const short MAX_EXCEPTION_MESSAGE_LINES = 15;

        public event EventHandler<UpdateLibraryDocumentStatusEventArgs> UpdateLibraryDocumentStatus_Required = null;
        public event EventHandler<UpdateDocumentPackageEventArgs> UpdateDocumentPackage_Required = null;
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked = null;
        /// <summary>
        /// Raised through OnClosed after the parent form has closed and the suite and test view
        /// have been closed.
        /// </summary>
        public event EventHandler<EventArgs> Closed = null;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Does no setup. The presenter has no view, resources or event wiring until RegisterView
        /// is called.
        /// </summary>
        public ScenarioEditorControlPresenter()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Hides all five detail panels, registers the view with the base presenter, and, only if
        /// the base accepts it, stores the view and resource manager, subscribes to every view
        /// event and loads the reference specification. A GenericException is shown to the user as
        /// a report error. Any other exception goes to ManageException.
        /// </summary>
        public void RegisterView(IScenarioEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                if (view != null)
                {
                    // The panels are hidden before base registration, so they start hidden even if
                    // registration is refused.
                    view.HideDocumentationDetailControl();
                    view.HideConfigurationDetailControl();
                    view.HideFakeExecutionDetailControl();
                    view.HideValidationDetailControl();
                    view.HideExecutionDetailControl();
                }

                // The base class sets IsViewRegistered. No subscription below happens unless it is
                // true.
                base.RegisterView(view, resourceManager);
                if (this.IsViewRegistered)
                {
                    // This subscription is made whenever registration succeeds, before and
                    // independent of the view null check.
                    Adapter.Instance.ConnectionStatusChanged += Adapter_ConnectionStatusChanged;

                    if (view != null)
                    {
                        // Clears processed-element state before the new view is stored and wired.
                        ResetProcessedElements();

                        _view = view;
                        _resourceManager = resourceManager;

                        _view.ParentForm_Closing += View_ParentForm_Closing;
                        _view.ParentForm_Closed += View_ParentForm_Closed;

                        _view.Menu_Activated += View_Menu_Activated;

                        _view.RecentScenarioSuite_Needed += View_RecentScenarioSuite_Needed;
                        _view.Open_Clicked += View_Open_Clicked;

                        _view.Save_Clicked += View_Save_Clicked;
                        _view.SaveAs_Clicked += View_SaveAs_Clicked;
                        _view.SaveReport_Clicked += View_SaveReport_Clicked;

                        _view.OpenOptions_Clicked += View_OpenOptions_Clicked;
                        _view.OpenHL7MessageMaker_Clicked += View_OpenMessageMaker_Cliked;
                        _view.OpenConformance_Clicked += View_OpenConformance_Clicked;
                        _view.OpenOnlineHelp_Clicked += View_OpenOnlineHelp_Clicked;
                        _view.OpenSendFeedback_Clicked += View_OpenSendFeedback_Clicked;
                        _view.CheckForUpdate_Clicked += View_CheckForUpdate_Clicked;
                        _view.OpenAboutBox_Clicked += View_OpenAboutBox_Clicked;

                        _view.NewScenarioSuite_Clicked += View_NewSuite_Clicked;
                        _view.SuiteSource_DrawNode += View_SuiteSource_DrawNode;
                        _view.SuiteSource_MouseDown += View_SuiteSource_MouseDown;
                        _view.SuiteSource_AfterLabelEdit += View_SuiteSource_AfterLabelEdit;
                        _view.SuiteSource_DragDrop += View_SuiteSource_DragDrop;

                        _view.TabDetail_SelectedIndexChanged += View_TabDetail_SelectedIndexChanged;

                        _view.OpenRecentFile_Clicked += View_OpenRecentFile_Clicked;
                        _view.Actions_Needed += View_Actions_Needed;
                        _view.EditVariable_Clicked += View_EditVariable_Clicked;

                        _view.EditEnvironments_Clicked += View_EditEnvironments_Clicked;
                        _view.ActiveEnvironment_ValueChanged += View_ActiveEnvironment_ValueChanged;

                        // Clearing the read-only flag lets CreateNewSuite, which checks it, build
                        // a suite after registration.
                        Context.Instance.IsReadOnly = false;

                        // The loading icon brackets the specification load. The GenericException
                        // handler hides it again if the load throws.
                        _view.ShowLoadingIcon();
                        Almevan.Shared.HL7.UI.Presentation.Context.Instance.GetReferenceSpecification();
                        _view.HideLoadingIcon();
                    }
                }
            }
            catch (GenericException ge)
            {
                // GenericException carries its own title and message, which are shown as they are
                // rather than routed to ManageException.
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Report, ge.Title, ge.Message));
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Removes the view subscriptions made by RegisterView, then clears the executor,
        /// unregisters the child detail presenters, detaches dialog Closed handlers and empties the
        /// tab selections. Any exception is swallowed, so a failing step ends the teardown without
        /// notice.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // The view handlers are removed only when a view was stored. The teardown after
                // this block runs either way.
                if (_view != null)
                {
                    _view.ParentForm_Closing -= View_ParentForm_Closing;
                    _view.ParentForm_Closed -= View_ParentForm_Closed;

                    _view.Menu_Activated -= View_Menu_Activated;

                    _view.RecentScenarioSuite_Needed -= View_RecentScenarioSuite_Needed;
                    _view.Open_Clicked -= View_Open_Clicked;

                    _view.Save_Clicked -= View_Save_Clicked;
                    _view.SaveAs_Clicked -= View_SaveAs_Clicked;
                    _view.SaveReport_Clicked -= View_SaveReport_Clicked;

                    _view.OpenOptions_Clicked -= View_OpenOptions_Clicked;
                    _view.OpenHL7MessageMaker_Clicked -= View_OpenMessageMaker_Cliked;
                    _view.OpenConformance_Clicked -= View_OpenConformance_Clicked;
                    _view.OpenOnlineHelp_Clicked -= View_OpenOnlineHelp_Clicked;
                    _view.OpenSendFeedback_Clicked -= View_OpenSendFeedback_Clicked;
                    _view.CheckForUpdate_Clicked -= View_CheckForUpdate_Clicked;
                    _view.OpenAboutBox_Clicked -= View_OpenAboutBox_Clicked;

                    _view.NewScenarioSuite_Clicked -= View_NewSuite_Clicked;
                    _view.SuiteSource_DrawNode -= View_SuiteSource_DrawNode;
                    _view.SuiteSource_MouseDown -= View_SuiteSource_MouseDown;
                    _view.SuiteSource_AfterLabelEdit -= View_SuiteSource_AfterLabelEdit;
                    _view.SuiteSource_DragDrop -= View_SuiteSource_DragDrop;

                    _view.TabDetail_SelectedIndexChanged -= View_TabDetail_SelectedIndexChanged;

                    _view.OpenRecentFile_Clicked -= View_OpenRecentFile_Clicked;
                    _view.Actions_Needed -= View_Actions_Needed;
                    _view.EditVariable_Clicked -= View_EditVariable_Clicked;

                    _view.EditEnvironments_Clicked -= View_EditEnvironments_Clicked;
                    _view.ActiveEnvironment_ValueChanged -= View_ActiveEnvironment_ValueChanged;
                }

                // The executor is cleared before the child presenters are unregistered.
                ClearExecutor();
                UnregisterDocumentationDetailPresenter();
                UnregisterConfigurationDetailPresenter();
                UnregisterFakeExecutionDetailPresenter();
                UnregisterTaskTypePresenter();
                UnregisterValidationDetailPresenter();
                UnregisterExecutionDetailPresenter();

                if (_generatorsDetailPresenter != null)
                {
                    _generatorsDetailPresenter.Closed -= GeneratorsDetailPresenter_Closed;
                }

                if (_environmentEditorPresenter != null)
                {
                    _environmentEditorPresenter.Closed -= EnvironmentEditorPresenter_Closed;
                }

                _tabSelection.Clear();
            }
            catch
            {
            }
        }

        #region PublicMethods

        /// <summary>
        /// Builds an unsaved suite with a localized default name, holding one scenario with one
        /// action, shows it expanded and focused, and enables both save commands. Apart from
        /// storing the default folder, it does nothing when the context is read-only.
        /// </summary>
        public void CreateNewSuite(LibraryFolder defaultFolder)
        {
            _defaultFolder = defaultFolder;

            if (!Context.Instance.IsReadOnly)
            {
                // With no file entry, ReloadDocument ignores this suite.
                _currentScenarioSuiteFile = null;

                var scenarioSuite = new ScenarioSuiteDefinition
                {
                    Name = ResourceUtil.GetResource(_resourceManager, "lblNewScenarioSuiteName")
                };

                // A new suite starts with one scenario that contains one action, so the tree never
                // opens empty.
                var scenario = CreateNewScenario(scenarioSuite);
                CreateNewAction(scenario);

                // The old tree is cleared before CreateTree, so nodes from the previous suite do
                // not remain.
                _view.ScenarioSuiteTree.Clear();
                _view.ScenarioSuiteTree.CreateTree(scenarioSuite);
                _view.ExpandAllSuiteSourceNodes();

                _view.FocusSuite();

                // Both are enabled unconditionally here, unlike OpenSuite, which asks
                // GetSaveAvailability for Save.
                _view.SaveEnabled = true;
                _view.SaveAsEnabled = true;

                ResetProcessedElements();

                // An empty header marks the suite as not yet saved to a file.
                _view.UpdateFileNameHeader(string.Empty);

                _view.Environments = scenarioSuite.Environments;

                // Tab visibility is recalculated once the new tree and its focus are in place.
                ProcessTabDetailVisibility();
            }
        }

        /// <summary>
        /// Loads the suite from the entry's local path and, on success, rebuilds the tree, marks
        /// the suite unchanged, sets the save commands, records the file as recent and updates the
        /// header and environments. A missing file, or a file rejected as invalid XML or format,
        /// produces an error message and removes the entry from the recent list.
        /// </summary>
        public void OpenSuite(OpenSaveEntry openSaveEntry)
        {
            if (File.Exists(openSaveEntry.LocalFullName))
            {
                try
                {
                    // Assigned before loading, so it names this entry even if the load then fails.
                    _currentScenarioSuiteFile = openSaveEntry;

                    ScenarioSuiteDefinition scenarioSuite = null;

                    try
                    {
                        // The unknown-version handler is attached only for this load. The finally
                        // block detaches it whether the load returns or throws.
                        ScenarioSuiteUtil.UnknownVersionReading += ScenarioSuiteUtil_UnknownVersionReading;
                        _view.ShowLoadingIcon();
                        scenarioSuite = ScenarioSuiteUtil.LoadScenarioSuite(openSaveEntry.LocalFullName);
                        _view.HideLoadingIcon();
                    }
                    catch (ScenarioSuiteReaderException ex)
                    {
                        _view.HideLoadingIcon();

                        // Only format errors are handled here: logged, reported and dropped from
                        // the recent list. Other reader errors are rethrown to the outer handlers.
                        if (ex.ErrorType == ScenarioSuiteReaderErrorType.XmlFormat)
                        {
                            ErrorUtil.LogError(ex);

                            var title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControlInvalidScenarioSuiteFile");
                            var message = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlInvalidScenarioSuiteFile");
                            _view.ShowError(new ErrorMessage(ErrorType.Report, title, message));

                            RemoveRecentFile(openSaveEntry);

                            return;
                        }
                        else
                        {
                            throw;
                        }
                    }
                    finally
                    {
                        ScenarioSuiteUtil.UnknownVersionReading -= ScenarioSuiteUtil_UnknownVersionReading;
                    }

                    // A null result leaves the current tree and state untouched.
                    if (scenarioSuite != null)
                    {
                        _view.ScenarioSuiteTree.Clear();
                        _view.ScenarioSuiteTree.CreateTree(scenarioSuite);
                        _view.ExpandSuite();
                        _view.FocusSuite();

                        // A freshly loaded suite starts with no unsaved changes.
                        SetScenarioSuiteChangeStatus(false);

                        // Save As depends only on the read-only flag. Save also depends on
                        // GetSaveAvailability, which this class also uses after document metadata
                        // changes.
                        _view.SaveAsEnabled = !Context.Instance.IsReadOnly;
                        _view.SaveEnabled = GetSaveAvailability();

                        ProcessTabDetailVisibility();

                        // The file is added to the recent list only after a successful load, while
                        // every failure path removes it.
                        AddRecentFile(openSaveEntry);

                        _view.UpdateFileNameHeader(openSaveEntry.DisplayName);
                        _view.Environments = scenarioSuite.Environments;

                        ResetProcessedElements();
                    }
                }
                catch (System.Xml.XmlException ex)
                {
                    // XmlException and ArgumentNullException from the load get the same treatment:
                    // an invalid-file message, a log entry and removal from the recent list.
                    ShowInvalidFileException();
                    ErrorUtil.LogError(ex);
                    RemoveRecentFile(openSaveEntry);
                }
                catch (ArgumentNullException ex)
                {
                    ShowInvalidFileException();
                    ErrorUtil.LogError(ex);
                    RemoveRecentFile(openSaveEntry);
                }
                catch (Exception ex)
                {
                    base.ManageException(ErrorType.Application, ex);
                }
            }
            else
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControlFileNotFound");
                // The not-found message is formatted with the entry's display name, not its local
                // path.
                var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlFileNotFound"), openSaveEntry.DisplayName);
                _view.ShowError(new ErrorMessage(ErrorType.Report, title, message));

                RemoveRecentFile(openSaveEntry);
            }
        }

        /// <summary>
        /// Handles a newer copy of the open library document. It asks whether to reload and, on
        /// Yes, exports the package to the temporary library path and reopens the suite from its
        /// entry. It returns at once when no package is given or no file is open.
        /// </summary>
        public void ReloadDocument(LibraryDocument libraryDocument, DocumentPackage documentPackage)
        {
            if (documentPackage == null || _currentScenarioSuiteFile == null)
            {
                return;
            }

            // An empty or null last contributor is replaced by a localized default so the question
            // never names a blank person.
            var lastContributor = !string.IsNullOrEmpty(libraryDocument.LastContributor)
                ? libraryDocument.LastContributor
                : ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlLastContributorDefaultValue");

            var title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControlReloadDocumentQuestion");
            var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlReloadDocumentQuestion"), lastContributor);

            // Only Yes reloads. On No, the user keeps editing the current content.
            if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == System.Windows.Forms.DialogResult.Yes)
            {
                DocumentLibraryUtil.ExportDocumentToLocalFolder(_currentScenarioSuiteFile.LibraryFile.LibraryDocument, documentPackage, LibraryUtil.TempPath);
                OpenSuite(_currentScenarioSuiteFile);
            }

            // The metadata is copied whatever the answer, so the lock owner and read-only state
            // match the library even when the user declines the reload.
            var currentDocument = _currentScenarioSuiteFile.LibraryFile.LibraryDocument;
            currentDocument.LastModifiedDate = libraryDocument.LastModifiedDate;
            currentDocument.LockOwner = libraryDocument.LockOwner;
            currentDocument.IsReadOnly = libraryDocument.IsReadOnly;
            currentDocument.LastContributor = libraryDocument.LastContributor;

            // Save availability is recomputed from the metadata just copied.
            _view.SaveEnabled = GetSaveAvailability();
        }

        public void Login()
        {
            try
            {
                // Subscribes to Server_LoggedIn on the presenter returned by ShowServerLogin, so
                // the login result comes back through ServerLoginPresenter_Server_LoggedIn.
                ShowServerLogin().Server_LoggedIn += ServerLoginPresenter_Server_LoggedIn;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        public void OpenLibrary()
        {
            try
            {
                // Same as Login, but passes true to ShowServerLogin.
                ShowServerLogin(true).Server_LoggedIn += ServerLoginPresenter_Server_LoggedIn;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        public void Logout()
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Removes the entry from the recent list of test scenario suites under the adapter's
        /// current library path, so each library keeps its own list.
        /// </summary>
        public static void RemoveRecentFile(string file)
        {
            RecentlyOpenedFiles.RemoveRecentFile(DocumentPackageType.TestScenarioSuite, file, Adapter.Instance.CurrentLibraryPath);
        }

        #endregion PublicMethods

        #region Event handling

        /// <summary>
        /// While a run is in progress, it warns and always cancels the close. Otherwise it cancels
        /// only when ConfirmClose returns false.
        /// </summary>
        private void View_ParentForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));

                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = !ConfirmClose();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// The form has already closed, so a running state can only produce a warning. Cleanup and
        /// the Closed event are skipped in that case.
        /// </summary>
        private void View_ParentForm_Closed(object sender, EventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else
                {
                    // The suite is closed first, then the test view, and only then are listeners
                    // told through Closed.
                    CloseScenarioSuite();
                    _view.CloseTest();
                    OnClosed(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_Menu_Activated(object sender, EventArgs e)
        {
            try
            {
                // Re-evaluated each time the menu activates, so the Conformance command follows
                // the current installation state.
                _view.ConformanceEnabled = IsConformanceInstalled;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_RecentScenarioSuite_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                // Appends to the list supplied by the view instead of replacing it. Entries are
                // filtered to test scenario suites in the current library path.
                e.RecentFiles.AddRange(Almevan.Shared.ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.TestScenarioSuite, Adapter.Instance.CurrentLibraryPath));
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_Open_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else if (ConfirmClose())
                {
                    // The current suite is closed before the dialog appears, so cancelling the
                    // dialog leaves no suite open.
                    CloseScenarioSuite();

                    var title = ResourceUtil.GetResource(_resourceManager, "ttlOpenSuiteDialog");
                    var result = _view.ShowOpenDialog(title, DocumentPackageType.TestScenarioSuite, OpenDialogType.FromLocalMachineOnly);
                    // A null result or an empty local path opens nothing.
                    if (result != null && !string.IsNullOrEmpty(result.LocalFullName) == true)
                    {
                        OpenSuite(result.OpenEntry);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_SaveAs_Clicked(object sender, EventArgs e)
        {
            try
            {
                SaveAs();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_Save_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A pending documentation edit resets its flag and renames the selected tree node
                // before saving, so the tree shows the edited name.
                if (_documentationDetailControlPresenter != null && _documentationDetailControlPresenter.DocumentationDetailDataChanged == true)
                {
                    _documentationDetailControlPresenter.DocumentationDetailDataChanged = false;
                    ChangeNodeName(_view.SelectedSuiteSourceNode);
                    _view.RefreshSuiteSource();
                }

                if (_configurationDetailControlPresenter != null && _configurationDetailControlPresenter.ConfigurationDetailDataChanged == true)
                {
                    _configurationDetailControlPresenter.ConfigurationDetailDataChanged = false;
                }

                // Saving happens after both change flags are reset.
                SaveScenarioSuite();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_SaveReport_Clicked(object sender, EventArgs e)
        {
            try
            {
                CreateReport();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_Quit_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else if (ConfirmClose())
                {
                    CloseScenarioSuite();
                    _view.CloseTest();
                    OnClosed(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_OpenOptions_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Subscribes to the Closed event of the options presenter returned by ShowOptions.
                _view.ShowOptions().Closed += OptionPresenter_Closed;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_OpenMessageMaker_Cliked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowMessageMakerDialog(null);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_OpenConformance_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens when Conformance is not installed. GetConformanceLaunchPath is
                // concatenated directly with the executable name, so it must end with a path
                // separator.
                if (IsConformanceInstalled == true)
                {
                    System.Diagnostics.Process.Start($"{GetConformanceLaunchPath()}Conformance.exe");
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_OpenOnlineHelp_Clicked(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(ONLINE_HELP_URL);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_OpenSendFeedback_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowSendFeedback();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_CheckForUpdate_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Passes true to CheckForUpdate.
                CheckForUpdate(true);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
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
                base.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_NewSuite_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else if (ConfirmClose())
                {
                    // Closes the current suite, then creates the new one with a null default
                    // folder.
                    CloseScenarioSuite();
                    CreateNewSuite(null);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Finds the running status of the drawn node's element and builds a tooltip when that
        /// element recorded an execution error. A scenario node passes only itself, an action node
        /// also resolves its parent scenario, and a task node resolves its action and scenario. Any
        /// other tag passes all three as null.
        /// </summary>
        private void View_SuiteSource_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                RunningStatus status = null;
                var node = e.Node;

                if (node != null)
                {
                    var scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
                    ScenarioDefinition scenario = null;
                    ActionDefinition action = null;
                    BaseTaskDefinition task = null;

                    if (node.Tag is ScenarioDefinition)
                    {
                        scenario = node.Tag as ScenarioDefinition;
                    }
                    else if (node.Tag is ActionDefinition)
                    {
                        action = node.Tag as ActionDefinition;
                        // Resolves the owning scenario within the current suite so the status
                        // lookup gets the full path.
                        ActionDefinition.FindActionParent(action, out scenario, scenarioSuite);
                    }
                    else if (node.Tag is BaseTaskDefinition)
                    {
                        task = node.Tag as BaseTaskDefinition;
                        BaseTaskDefinition.FindTaskParent(task, out action, out scenario, scenarioSuite);
                    }

                    // The suite is always passed, even when the node matched none of the three tag
                    // types.
                    status = RunningElementModel.GetRunningStatus(scenarioSuite, scenario, action, task);
                }

                string nodeToolTipText = null;

                // A tooltip is built only for a non-empty error. Otherwise null is passed and the
                // view draws the node without one.
                if (status != null && string.IsNullOrEmpty(status.ExecutionError) == false)
                {
                    var exceptionPrefix = ResourceUtil.GetResource(_resourceManager, "lblExecutionErrorToolTipPrefix");
                    // The tooltip starts with the node text and a blank line, then the localized
                    // prefix and the error text.
                    var builder = new StringBuilder(e.Node.Text).AppendLine().AppendLine();
                    var originalLenght = status.ExecutionError.Length;
                    var truncatedExecutionError = StringUtil.TruncateToMaxLines(status.ExecutionError, MAX_EXCEPTION_MESSAGE_LINES);
                    builder.AppendLine(exceptionPrefix);
                    builder.AppendLine(truncatedExecutionError);

                    // A result shorter than the original means lines were dropped. For example, a
                    // 20-line error is cut to 15 lines and gets the truncation notice, while an
                    // error of 15 or fewer lines keeps its full length and gets none.
                    if (truncatedExecutionError.Length < originalLenght)
                    {
                        builder.AppendLine();
                        builder.Append(ResourceUtil.GetResource(_resourceManager, "lblTruncatedToolTipEllipsis"));
                    }

                    nodeToolTipText = builder.ToString();
                }

                // The status and tooltip are handed to the view, which does the actual drawing.
                _view.DrawNode(e, status, nodeToolTipText);
            }
            catch (Exception ex)
            {
                // This handler uses the ManageException overload without an error type.
                base.ManageException(ex);
            }
        }

        private void View_SuiteSource_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Each mouse press in the suite tree recalculates which detail tabs are shown,
                // since the press may change the selected node.
                ProcessTabDetailVisibility();
            }
            catch (Exception ex)
            {
                base.ManageException(ex);
            }
        }

        #endregion Event handling

        #endregion Methods
    }
}
