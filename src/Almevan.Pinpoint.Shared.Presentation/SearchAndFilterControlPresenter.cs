/*
 * Presents the search-and-filter control that loads HL7 message logs, working through a child log
 * filter selector presenter. RegisterView builds the LogFilterSelectionModel shared through the
 * view, creates the child presenter and wires both sets of events; UnregisterView reverses this.
 * Each way of bringing messages in (file name, recent file, reference selector, drag-drop, option
 * change, server login) follows the same order. It refreshes the reference specification and
 * delimiter patterns on the model, resubscribes Loading_Step once, then calls DisplayData, or
 * RefreshFileList when auto-populate is off. Help, feedback, update and about clicks are only
 * re-raised for the host presenter. The IsFilterChanged flag, set through SetFilterStatus, decides
 * when New and closing ask to save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Pinpoint.Shared.Presentation
{
    public class SearchAndFilterControlPresenter : PresenterBase
    {
        #region [Event Handler]

        /// <summary>
        /// These menu events pass view clicks on unchanged for the host presenter to act on; each
        /// is raised through its matching On method.
        /// </summary>
        public event EventHandler<EventArgs> OpenOnlineHelp_Clicked;

        public event EventHandler<EventArgs> OpenSendFeedback_Clicked;

        public event EventHandler<EventArgs> OpenAboutBox_Clicked;

        public event EventHandler<EventArgs> CheckForUpdate_Clicked;

        /// <summary>
        /// Carries the new dirty state as a boxed bool and is raised from SetFilterStatus.
        /// </summary>
        public event EventHandler<ObjectEventArgs> FilterStatus_Changed;        

        /// <summary>
        /// Raised after the parent form has closed.
        /// </summary>
        public event EventHandler<EventArgs> Quit_Clicked;

        /// <summary>
        /// Forwarded unchanged from the log filter selector presenter.
        /// </summary>
        public event EventHandler<Almevan.Shared.HL7.UI.Presentation.LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;
        #endregion

        #region [Method]

        /// <summary>
        /// Must run before the public methods, which rely on _view, the model and the child
        /// presenter created here.
        /// </summary>
        public void RegisterView(ISearchAndFilterControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base overload decides whether setup goes ahead. The adapter subscription
                // below is made even when it refuses, and UnregisterView removes that subscription
                // unconditionally.
                bool isViewRegistered = RegisterView(view, resourceManager, true);
                
                Almevan.ServerAdapter.Adapter.Instance.ConnectionStatusChanged += Adapter_ConnectionStatusChanged;

                if (isViewRegistered && view != null)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.MenuFile_DropDownOpening += View_MenuFile_DropDownOpening;
                    _view.New_Clicked += View_New_Clicked;
                    _view.OpenMessage_Clicked += View_OpenMessage_Clicked;
                    _view.OpenSearchAndFilterSettings_Clicked += View_OpenSearchAndFilterSettings_Clicked;
                    _view.SaveMessage_Clicked += View_SaveMessage_Clicked;
                    _view.SaveSearchAndFilterSettings_Clicked += View_SaveSearchAndFilterSettings_Clicked;

                    _view.OpenFind_Clicked += View_OpenFind_Clicked;
                    _view.OpenReplace_Clicked += View_OpenReplace_Clicked;
                    _view.MessagePlayer_Clicked += View_MessagePlayer_Clicked;
                    _view.OpenOptions_Clicked += View_OpenOptions_Clicked;

                    _view.OpenOnlineHelp_Clicked += View_OpenOnlineHelp_Clicked;
                    _view.OpenSendFeedback_Clicked += View_OpenSendFeedback_Clicked;
                    _view.CheckForUpdate_Clicked += View_CheckForUpdate_Clicked;
                    _view.OpenAboutBox_Clicked += View_OpenAboutBox_Clicked;

                    _view.HL7ReferenceSelector_LoadingCancel_Clicked += View_HL7ReferenceSelector_LoadingCancel_Clicked;

                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.ParentForm_Closed += View_ParentForm_Closed;

                    _view.OpenLogFileRecentFile_Clicked += View_OpenLogFileRecentFile_Clicked;
                    _view.OpenSearchAndFilterSettingsRecentFile_Clicked += View_OpenSearchAndFilterSettingsRecentFile_Clicked;

                    // Setting the filter
                    _view.LogFilterReference = new Almevan.Shared.HL7.UI.Presentation.LogFilterSelectionModel(Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionType.OpenedFiles);
                    // Starts as an empty map because no log has been opened yet.
                    _view.LogFilterReference.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();

                    // Delimiter patterns are copied from the shared context into the model. Every
                    // later path that replaces the model or changes options copies them again so
                    // loading uses the current values.
                    _view.LogFilterReference.MessageBeginningDelimiterRegex = Almevan.Shared.HL7.UI.Presentation.Context.Instance.MessageBeginningDelimiterRegex;
                    _view.LogFilterReference.MessageEndingDelimiterRegex = Almevan.Shared.HL7.UI.Presentation.Context.Instance.MessageEndingDelimiterRegex;
                    _view.LogFilterReference.SegmentEndingDelimiterRegex = Almevan.Shared.HL7.UI.Presentation.Context.Instance.SegmentEndingDelimiterRegex;

                    _view.LogFilterReference.DisplayRetrieveSelectionDataDistribution = true;
                    _view.LogFilterReference.LazyLoad = true;
                    _view.LogFilterReference.LowMemoryUsageModeVisible = true;

                    // Enable the user to paste a message
                    _view.LogFilterReference.PasteEnabled = true;


                    // display the log filter selector
                    _logFilterSelectorControlPresenter = _view.ShowLogFilterSelector();
                    _logFilterSelectorControlPresenter.Loading_Step += LogFilterSelectorControlPresenter_Loading_Step;
                    _logFilterSelectorControlPresenter.FilterSelection_Changed += LogFilterSelectorControlPresenter_FilterSelection_Changed;
                    _logFilterSelectorControlPresenter.SaveResult_Done += LogFilterSelectorControlPresenter_SaveResult_Done;
                    _logFilterSelectorControlPresenter.SaveResultEnabled_Changed += LogFilterSelectorControlPresenter_SaveResultEnabled_Changed;
                    _logFilterSelectorControlPresenter.Messages_DragDrop += LogFilterSelectorControlPresenter_Messages_DragDrop;
                    _logFilterSelectorControlPresenter.AddFilter_Clicked += LogFilterSelectorControlPresenter_AddFilter_Clicked;
                    _logFilterSelectorControlPresenter.AddOrder_Clicked += LogFilterSelectorControlPresenter_AddOrder_Clicked;
                    _logFilterSelectorControlPresenter.AddField_Clicked += LogFilterSelectorControlPresenter_AddField_Clicked;
                    _logFilterSelectorControlPresenter.LoadMessage_Clicked += LogFilterSelectorControlPresenter_LoadMessage_Clicked;
                    _logFilterSelectorControlPresenter.ShowProfileDefinition_Clicked += LogFilterSelectorControlPresenter_ShowProfileDefinition_Clicked;

                    // Replace is offered only when low-memory mode is off on the new model.
                    _view.ReplaceEnabled = !_view.LogFilterReference.LowMemoryUsageModeEnabled;

                    // The reference specification has to be on the model before the first
                    // DisplayData.
                    LoadReferenceSpecificationDefinition();

                    _logFilterSelectorControlPresenter.DisplayData(_view.LogFilterReference, false);
                }
            }
            catch (GenericException exception)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Error, exception.Title, exception.Message));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        /// <summary>
        /// Reverses RegisterView and releases the child presenter, so later handlers that test it
        /// for null do nothing. Every exception is swallowed, so teardown runs to the end.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                Almevan.ServerAdapter.Adapter.Instance.ConnectionStatusChanged -= Adapter_ConnectionStatusChanged;

                if (_view != null)
                {
                    _view.MenuFile_DropDownOpening -= View_MenuFile_DropDownOpening;
                    _view.New_Clicked -= View_New_Clicked;
                    _view.OpenMessage_Clicked -= View_OpenMessage_Clicked;
                    _view.OpenSearchAndFilterSettings_Clicked -= View_OpenSearchAndFilterSettings_Clicked;
                    _view.SaveMessage_Clicked -= View_SaveMessage_Clicked;
                    _view.SaveSearchAndFilterSettings_Clicked -= View_SaveSearchAndFilterSettings_Clicked;
                    _view.OpenFind_Clicked -= View_OpenFind_Clicked;
                    _view.OpenReplace_Clicked -= View_OpenReplace_Clicked;
                    _view.MessagePlayer_Clicked -= View_MessagePlayer_Clicked;
                    _view.OpenOptions_Clicked -= View_OpenOptions_Clicked;
                    _view.OpenOnlineHelp_Clicked -= View_OpenOnlineHelp_Clicked;
                    _view.OpenSendFeedback_Clicked -= View_OpenSendFeedback_Clicked;
                    _view.CheckForUpdate_Clicked -= View_CheckForUpdate_Clicked;
                    _view.OpenAboutBox_Clicked -= View_OpenAboutBox_Clicked;
                    _view.HL7ReferenceSelector_LoadingCancel_Clicked -= View_HL7ReferenceSelector_LoadingCancel_Clicked;
                    _view.ParentForm_Closing -= View_ParentForm_Closing;
                    _view.ParentForm_Closed -= View_ParentForm_Closed;
                    _view.OpenLogFileRecentFile_Clicked -= View_OpenLogFileRecentFile_Clicked;
                    _view.OpenSearchAndFilterSettingsRecentFile_Clicked -= View_OpenSearchAndFilterSettingsRecentFile_Clicked;
                }

                if (_logFilterSelectorControlPresenter != null)
                {
                    _logFilterSelectorControlPresenter.Loading_Step -= LogFilterSelectorControlPresenter_Loading_Step;
                    _logFilterSelectorControlPresenter.FilterSelection_Changed -= LogFilterSelectorControlPresenter_FilterSelection_Changed;
                    _logFilterSelectorControlPresenter.SaveResult_Done -= LogFilterSelectorControlPresenter_SaveResult_Done;
                    _logFilterSelectorControlPresenter.SaveResultEnabled_Changed -= LogFilterSelectorControlPresenter_SaveResultEnabled_Changed;
                    _logFilterSelectorControlPresenter.Messages_DragDrop -= LogFilterSelectorControlPresenter_Messages_DragDrop;
                    _logFilterSelectorControlPresenter.AddFilter_Clicked -= LogFilterSelectorControlPresenter_AddFilter_Clicked;
                    _logFilterSelectorControlPresenter.AddOrder_Clicked -= LogFilterSelectorControlPresenter_AddOrder_Clicked;
                    _logFilterSelectorControlPresenter.AddField_Clicked -= LogFilterSelectorControlPresenter_AddField_Clicked;
                    _logFilterSelectorControlPresenter.LoadMessage_Clicked -= LogFilterSelectorControlPresenter_LoadMessage_Clicked;
                    _logFilterSelectorControlPresenter.ShowProfileDefinition_Clicked -= LogFilterSelectorControlPresenter_ShowProfileDefinition_Clicked;
                    // The child unregisters its own view before the reference to it is cleared.
                    _logFilterSelectorControlPresenter.UnregisterView(true);
                    _logFilterSelectorControlPresenter = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Nothing opens when the file name resolves to null.
        /// </summary>
        public void OpenLog(string fileName)
        {
            var openEntry = GetOpenEntry(fileName);
            if (openEntry != null)
            {
                OpenLog(new List<OpenSaveEntry> { openEntry });
            }
        }

        public void OpenLog(List<OpenSaveEntry> openEntries)
        {
            try
            {
                // Stops when the entries can't be recorded as recent files, either because the
                // list is null or because a GenericException was already shown as a warning.
                if (false == AddRecentFile(openEntries, DocumentPackageType.HL7Messages))
                {
                    return;
                }

                // Reloads the reference so that settings changed since registration apply to this
                // log.
                LoadReferenceSpecificationDefinition();

                // Low-memory mode is decided from the local copies of all the files together.
                _view.LogFilterReference.LowMemoryUsageModeEnabled = Almevan.Shared.HL7.HL7MessageReader.ShouldUseLargeFileModeForFiles(openEntries.Select(x => x.LocalFullName).ToArray());
                // Each entry gets an empty list, and the previous file set is replaced rather than
                // merged.
                _view.LogFilterReference.FileMessages = openEntries.ToDictionary(p => p, p => new List<string>() );

                // Removing the handler before adding it keeps exactly one subscription. Without
                // the removal, each open would add another handler, and every progress step would
                // update the view once per earlier open.
                _logFilterSelectorControlPresenter.Loading_Step -= LogFilterSelectorControlPresenter_Loading_Step;
                _logFilterSelectorControlPresenter.Loading_Step += LogFilterSelectorControlPresenter_Loading_Step;

                // Auto-populate defaults to true. When it is off, RefreshFileList runs instead of
                // DisplayData.
                if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.SearchAndFilterAutoPopulateMessages, true))
                {
                    _logFilterSelectorControlPresenter.DisplayData(_view.LogFilterReference, false);
                }
                else
                {
                    _logFilterSelectorControlPresenter.RefreshFileList(_view.LogFilterReference);
                }
            }
            catch (GenericException exception)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Error, exception.Title, exception.Message));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        public void OpenSearchAndFilterSettings(string filename)
        {
            var openEntry = GetOpenEntry(filename);
            if (openEntry != null)
            {
                OpenSearchAndFilterSettings(openEntry);
            }
        }

        /// <summary>
        /// Does nothing before registration or after UnregisterView, while the child presenter is
        /// null.
        /// </summary>
        public void OpenSearchAndFilterSettings(OpenSaveEntry openEntry)
        {
            if (_logFilterSelectorControlPresenter != null)
            {
                _logFilterSelectorControlPresenter.OpenSearchAndFilterSettings(openEntry);
            }
        }

        /// <summary>
        /// The base class shows the login dialog. A successful login reaches
        /// ServerLoginPresenter_Server_LoggedIn, which reloads the reference and redisplays the
        /// messages.
        /// </summary>
        public void Login()
        {
            try
            {
                ShowServerLogin().Server_LoggedIn += ServerLoginPresenter_Server_LoggedIn;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        public void OpenLibrary()
        {
            try
            {
                // Same as Login, but the dialog is opened with library selection enabled.
                ShowServerLogin(librarySelection: true).Server_LoggedIn += ServerLoginPresenter_Server_LoggedIn;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        public void Logout()
        {
            try
            {
                // Logging out only switches the adapter off server use.
                Close();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        /// <summary>
        /// Refreshes the recent-log list for the current connection. It is called from the
        /// adapter's status event, so it re-invokes itself on the UI thread through the view when
        /// needed. The library path filter applies only in the workgroup edition; otherwise null is
        /// passed. Failures are logged, not shown.
        /// </summary>
        public override void UpdateConnectionStatus()
        {
            if (_view != null)
            {
                // Check if we need to call the UI thread or not.
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new UpdateConnectionStatusDelegate(UpdateConnectionStatus));
                }
                else
                {
                    try
                    {
                        var currentLibraryPath = ApplicationContext.Instance.IsWorkgroupEdition ? Almevan.ServerAdapter.Adapter.Instance.CurrentLibraryPath : null;

                        // Update the recent files
                        _view.LogFileRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.HL7Messages, currentLibraryPath);

                    }
                    catch (Exception ex)
                    {
                        ErrorUtil.LogError(ex);
                    }
                }
            }
        }

        #endregion

        #region [Event]

        /// <summary>
        /// Each On method below invokes its event only when it has subscribers; with none, the
        /// click has no effect.
        /// </summary>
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

        protected void OnFilterStatus_Changed(object sender, ObjectEventArgs e)
        {
            if (FilterStatus_Changed != null)
            {
                FilterStatus_Changed(sender, e);
            }
        }

        protected void OnQuit_Clicked(object sender, EventArgs e)
        {
            if (Quit_Clicked != null)
            {
                Quit_Clicked(sender, e);
            }
        }

        protected void OnShowProfileDefinition_Clicked(object sender, Almevan.Shared.HL7.UI.Presentation.LogMessageListSelectionEventArgs e)
        {
            if (ShowProfileDefinition_Clicked != null)
            {
                ShowProfileDefinition_Clicked(sender, e);
            }
        }
        #endregion

        #region [Method private]

        /// <summary>
        /// Keeps the view's flag and the host in step; MainPresenter turns the raised event into
        /// the window's change indicator.
        /// </summary>
        private void SetFilterStatus(bool filterChanged)
        {
            _view.IsFilterChanged = filterChanged;
            OnFilterStatus_Changed(this, new ObjectEventArgs(filterChanged));
        }

        #region [Server Connection]

        private void Close()
        {
            // Nothing else in this class is reset when server use is turned off.
            Almevan.ServerAdapter.Adapter.Instance.SetUseServer(false);
        }
        #endregion
        #region [Files Management]

        /// <summary>
        /// Shows the loading icon around the lookup of a file name. A GenericException is shown as
        /// an error and null is returned. Any other exception propagates with the icon still shown.
        /// </summary>
        private OpenSaveEntry GetOpenEntry(string path)
        {
            
            OpenSaveEntry openEntry = null;

            try
            {
                _view.ShowLoadingIcon();
                openEntry = Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(path);
                _view.HideLoadingIcon();
            }
            catch (GenericException genericException)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Error, genericException.Title, genericException.Message));
            }

            return openEntry;
        }

        /// <summary>
        /// Returns true only when the list is non-null and recording succeeds. Even after a
        /// failure, the finally block refreshes the view's recent list for HL7Messages or
        /// SearchAndFilterSettings, and other types refresh nothing. Exceptions other than
        /// GenericException still propagate after that refresh.
        /// </summary>
        private bool AddRecentFile(List<OpenSaveEntry> openEntries, DocumentPackageType documentPackageType)
        {
            bool success = false;

            try
            {
                if (openEntries != null)
                {
                    RecentlyOpenedFiles.AddRecentFile(documentPackageType, openEntries, Almevan.ServerAdapter.Adapter.Instance.CurrentLibraryPath);
                    success = true;
                }
            }
            catch (GenericException genericException)
            {
                _view.ShowWarning(new WarningMessage(genericException.Title, genericException.Message));
            }
            finally
            {
                var currentLibraryPath = ApplicationContext.Instance.IsWorkgroupEdition ? Almevan.ServerAdapter.Adapter.Instance.CurrentLibraryPath : null;
                if ( documentPackageType == DocumentPackageType.HL7Messages )
                {
                    _view.LogFileRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(documentPackageType, currentLibraryPath);
                }
                else if ( documentPackageType == DocumentPackageType.SearchAndFilterSettings )
                {
                    _view.SearchAndFilterSettingsRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(documentPackageType, currentLibraryPath);
                }
            }

            return success;
        }
        #endregion

        #region [Log Management]

        /// <summary>
        /// Opens the selector on the current model. Whichever handler runs unsubscribes both
        /// events, so each selector instance is held only until it is confirmed or cancelled.
        /// </summary>
        private void ShowReferenceSelector()
        {
            try
            {
                var presenter = _view.ShowHL7ReferenceSelector(_view.LogFilterReference);
                presenter.Reference_Selected += HL7ReferenceSelectorPresenter_Reference_Selected;
                presenter.Selection_Cancelled += HL7ReferenceSelectorPresenter_Selection_Cancelled;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        /// <summary>
        /// Starts the installed player, or opens its web page when the player isn't installed.
        /// </summary>
        private void ShowHL7MessagePlayer()
        {
            if (ApplicationUtil.IsApplicationInstalled(ApplicationCode.HL7MessagePlayer))
            {
                ApplicationUtil.StartApplication(ApplicationCode.HL7MessagePlayer);
            }
            else
            {
                Process.Start(MESSAGE_PLAYER_URL);
            }
        }
        #endregion

        #region [Message Log Filter Selector]

        /// <summary>
        /// Shows a box unless one of the same type is already the current one. For example,
        /// clicking Add Filter twice shows a single filter box, and Add Order then replaces the
        /// reference with an order box. A box whose type is unset is always replaced.
        /// </summary>
        private void ShowInformationBox(ToolTipType toolTipType, params StringPart[] stringParts)
        {
            if (_informationBoxPresenter == null ||
                   (_informationBoxPresenter.ToolTipType.HasValue == false || _informationBoxPresenter.ToolTipType.Value != toolTipType))
            {
                // display the searchAndFilter toolTip
                _informationBoxPresenter = _view.ShowInformationBox(toolTipType, stringParts);
            }
        }
        #endregion
        #region [Search And Filter Settings]

        private OpenSaveEntry GetOpenEntryFromFilename(string filename)
        {
            OpenSaveEntry openEntry = null;

            try
            {
                _view.ShowLoadingIcon();
                openEntry = Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(filename);
                _view.HideLoadingIcon();
            }
            catch (GenericException genericException)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Error, genericException.Title, genericException.Message));
            }
            return openEntry;
        }
        #endregion

        /// <summary>
        /// Sets or clears the reference document and definition on the model. When the reference
        /// setting is off, both become null, which clears any earlier reference. When it is on, a
        /// missing library or document also leaves them null.
        /// </summary>
        private void LoadReferenceSpecificationDefinition()
        {
            if (_view.LogFilterReference != null)
            {
                LibraryDocument referenceLibraryDocument = null;
                Almevan.Shared.HL7.Specification.SpecificationDefinition referenceSpecificationDefinition = null;

                if (Almevan.Shared.HL7.UI.Presentation.Context.Instance.UseReferenceSpecification)
                {
                    _view.ShowLoadingIcon();
                    Library library = Almevan.ServerAdapter.Adapter.Instance.ReuseOrGetLibrary();
                    if (library != null)
                    {
                        referenceLibraryDocument = library.GetDocumentById(Almevan.Shared.HL7.UI.Presentation.Context.Instance.ReferenceSpecificationId);
                        if (referenceLibraryDocument != null)
                        {
                            referenceSpecificationDefinition = Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util.GetSpecificationDefinition(referenceLibraryDocument);
                        }
                    }
                    _view.HideLoadingIcon();
                }
                _view.LogFilterReference.ReferenceLibraryDocument = referenceLibraryDocument;
                _view.LogFilterReference.ReferenceSpecificationDefinition = referenceSpecificationDefinition;
            }
        }

        /// <summary>
        /// Updates the progress indicator from a loading step, switching to the UI thread first
        /// when needed. A total of Int32.MaxValue or more is treated as unknown and shown with the
        /// unknown-count text. For example, with a total of 100, index 1 shows the indicator, 50
        /// updates it, and 100 updates and hides it.
        /// </summary>
        private void UpdateMessageLoadingStatus(LoadingProgressEventArgs progress)
        {
            try
            {
                // Check if we need to call the UI thread or not.
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateUpdateMessageLoadingStatus(UpdateMessageLoadingStatus), progress);
                }
                else if (progress != null)
                {
                    string unknownMessageNumber = ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLogUnknownNumber");
                    string message = string.Format(ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLog"), progress.IndexCurrentElement, progress.TotalElement < Int32.MaxValue ? progress.TotalElement.ToString() : unknownMessageNumber);
                    // Index 0 or 1 opens the indicator unless the step already reports Finished. A
                    // one-element load (index 1 of 1, finished) therefore goes straight to the
                    // last branch.
                    if (progress.IndexCurrentElement <= 1 && false == progress.Finished)
                    {
                        _view.ShowProgressIcon(message, progress.TotalElement);
                    }
                    else if (progress.IndexCurrentElement < progress.TotalElement)
                    {
                        _view.UpdateProgressIcon(message, progress.IndexCurrentElement, progress.TotalElement);
                    }
                    else
                    {
                        _view.UpdateProgressIcon(message, progress.IndexCurrentElement, progress.TotalElement);
                        _view.HideProgressIcon();
                    }


                    // Handles loads that end early, such as Finished at index 40 of 100, or a step
                    // with an unknown total, which the branches above only updated.
                    if (progress.Finished || progress.IndexCurrentElement == progress.TotalElement)
                    {
                        _view.HideProgressIcon();
                    }

                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }
        #endregion

        #region [Event Function]

        private void View_HL7ReferenceSelector_LoadingCancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_logFilterSelectorControlPresenter != null)
                {
                    _logFilterSelectorControlPresenter.CancelLoading();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        /// <summary>
        /// Refreshes both recent lists just before the File menu opens.
        /// </summary>
        private void View_MenuFile_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Update the recent files list
                var currentLibraryPath = ApplicationContext.Instance.IsWorkgroupEdition ? Almevan.ServerAdapter.Adapter.Instance.CurrentLibraryPath : null;
                _view.LogFileRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.HL7Messages, currentLibraryPath);
                // Update the recent files list
                _view.SearchAndFilterSettingsRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.SearchAndFilterSettings, currentLibraryPath);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        /// <summary>
        /// Clears the current work. If there are unsaved changes, the user chooses: Cancel keeps
        /// everything, Yes saves through the child presenter and then clears, and No clears without
        /// saving. Afterwards the dirty flag is reset, the host is notified and saving is disabled.
        /// </summary>
        private void View_New_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_logFilterSelectorControlPresenter != null)
                {
                    if (_view.IsFilterChanged)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlCloseWithoutSaving");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblCloseWithoutSaving");
                        DialogResult answer = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel));

                        if (DialogResult.Cancel == answer)
                        {
                            return;
                        }

                        if (DialogResult.Yes == answer)
                        {
                            if (_logFilterSelectorControlPresenter != null)
                            {
                                _logFilterSelectorControlPresenter.SaveResult();
                            }
                        }

                    }

                    // clear the messages
                    if (_logFilterSelectorControlPresenter != null)
                    {
                        _logFilterSelectorControlPresenter.ClearMessages(true);
                        _logFilterSelectorControlPresenter.ClearDataFilterDataSortDataDistributionField();
                    }

                    SetFilterStatus(false);
                    _view.SaveResultEnabled = false;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void View_OpenMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_logFilterSelectorControlPresenter != null)
                {
                    // The selector's Reference_Selected handler loads the chosen messages.
                    ShowReferenceSelector();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void View_OpenSearchAndFilterSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_logFilterSelectorControlPresenter != null)
                {
                    _logFilterSelectorControlPresenter.OpenSearchAndFilterSettings();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void View_SaveMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_logFilterSelectorControlPresenter != null)
                {
                    _logFilterSelectorControlPresenter.SaveResult();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void View_SaveSearchAndFilterSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_logFilterSelectorControlPresenter != null)
                {
                    _logFilterSelectorControlPresenter.SaveSearchAndFilterSettings();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void View_OpenFind_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_logFilterSelectorControlPresenter != null)
                {
                    _logFilterSelectorControlPresenter.ShowFind(focus: false);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void View_OpenReplace_Clicked(object sender, EventArgs e)
        {
            try
            {

                if (_logFilterSelectorControlPresenter != null)
                {
                    _logFilterSelectorControlPresenter.ShowReplace(focus: false);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void View_MessagePlayer_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowHL7MessagePlayer();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void View_OpenOptions_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_logFilterSelectorControlPresenter != null)
                {
                    // The dialog's Closed handler is detached again inside OptionPresenter_Closed.
                    _view.ShowToolOptionDialog().Closed += OptionPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        /// <summary>
        /// These four handlers only re-raise the click as this presenter's event, and the host
        /// presenter performs the action.
        /// </summary>
        private void View_OpenOnlineHelp_Clicked(object sender, EventArgs e)
        {
            OnOpenOnlineHelp_Clicked(sender, e);
        }

        private void View_OpenSendFeedback_Clicked(object sender, EventArgs e)
        {
            OnOpenSendFeedback_Clicked(sender, e);
        }

        private void View_CheckForUpdate_Clicked(object sender, EventArgs e)
        {
            OnCheckForUpdate_Clicked(sender, e);
        }

        private void View_OpenAboutBox_Clicked(object sender, EventArgs e)
        {
            OnOpenAboutBox_Clicked(sender, e);
        }

        /// <summary>
        /// The path comes in e.Object, and a null or empty path is ignored. A path that cannot be
        /// resolved triggers a warning and is removed from the recent-log list for the current
        /// library path.
        /// </summary>
        private void View_OpenLogFileRecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                string path = (e != null) ? e.Object as string : null;
                if (!string.IsNullOrEmpty(path))
                {
                    var openEntry = GetOpenEntry(path);

                    if (openEntry != null)
                    {
                        OpenLog(new List<OpenSaveEntry> { openEntry });
                    }
                    else
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlSearchAndFilterControlRecentFileNotFound");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblSearchAndFilterControlRecentFileNotFound");
                        _view.ShowWarning(new WarningMessage(title, message));
                        RecentlyOpenedFiles.RemoveRecentFile(DocumentPackageType.HL7Messages, path, Almevan.ServerAdapter.Adapter.Instance.CurrentLibraryPath);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        /// <summary>
        /// Same flow as the recent-log handler, but for settings files and the settings recent
        /// list.
        /// </summary>
        private void View_OpenSearchAndFilterSettingsRecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                string path = (e != null) ? e.Object as string : null;

                if (!string.IsNullOrEmpty(path))
                {
                    var openEntry = GetOpenEntry(path);

                    if (openEntry != null)
                    {
                        OpenSearchAndFilterSettings(openEntry);
                    }
                    else
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlSearchAndFilterControlRecentFileNotFound");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblSearchAndFilterControlRecentFileNotFound");
                        _view.ShowWarning(new WarningMessage(title, message));
                        RecentlyOpenedFiles.RemoveRecentFile(DocumentPackageType.SearchAndFilterSettings, path, Almevan.ServerAdapter.Adapter.Instance.CurrentLibraryPath);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void Adapter_ConnectionStatusChanged(object sender, EventArgs e)
        {
            // UpdateConnectionStatus does its own UI-thread marshaling, so this event may arrive
            // on any thread.
            UpdateConnectionStatus();
        }

        /// <summary>
        /// Asks only when there are unsaved changes. Yes saves and lets the form close, No clears
        /// the dirty flag and closes, and Cancel sets e.Cancel to keep the form open.
        /// </summary>
        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // confirm if the user want to quit without saving the data
                if (_logFilterSelectorControlPresenter != null)
                {
                    if (_view.IsFilterChanged)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlQuitWithoutSaving");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblQuitWithoutSaving");
                        switch (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel)))
                        {
                            case DialogResult.Yes:
                                if (_logFilterSelectorControlPresenter != null)
                                {
                                    _logFilterSelectorControlPresenter.SaveResult();
                                }
                                break;
                            case DialogResult.No:
                                SetFilterStatus(false);
                                break;
                            case DialogResult.Cancel:
                                e.Cancel = true;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void View_ParentForm_Closed(object sender, EventArgs e)
        {
            try
            {
                _view.CloseParentForm();
                // Quit is raised only after the view has closed its parent form.
                OnQuit_Clicked(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        /// <summary>
        /// Handles a confirmed reference selection: it detaches from the selector, clears the
        /// current messages and adopts the selection as the new model. Only a single-file selection
        /// is recorded in recent files, and if that fails the handler stops before loading. The
        /// reference definition is loaded only when configured and still missing. Messages are
        /// displayed when auto-populate is on or the selection is the current log; otherwise only
        /// the file list is refreshed.
        /// </summary>
        private void HL7ReferenceSelectorPresenter_Reference_Selected(object sender, Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionEventArgs e)
        {
            try
            {
                Almevan.Shared.HL7.UI.Presentation.HL7ReferenceSelectorPresenter presenter = sender as Almevan.Shared.HL7.UI.Presentation.HL7ReferenceSelectorPresenter;
                if (presenter != null)
                {
                    presenter.Reference_Selected -= HL7ReferenceSelectorPresenter_Reference_Selected;
                    presenter.Selection_Cancelled -= HL7ReferenceSelectorPresenter_Selection_Cancelled;
                }

                if (e != null && e.LogReferenceSelection != null)
                {
                    _logFilterSelectorControlPresenter.ClearMessages(false);

                    _view.LogFilterReference = e.LogReferenceSelection as Almevan.Shared.HL7.UI.Presentation.LogFilterSelectionModel;

                    if (_view.LogFilterReference.FileMessages != null && _view.LogFilterReference.FileMessages.Count == 1)
                    {
                        if (!AddRecentFile(new List<OpenSaveEntry> { _view.LogFilterReference.FileMessages.ElementAt(0).Key }, DocumentPackageType.HL7Messages))
                        {
                            return;
                        }
                    }

                    bool useReferenceSpecification = Almevan.Shared.HL7.UI.Presentation.Context.Instance.UseReferenceSpecification;
                    string referenceSpecificationId = Almevan.Shared.HL7.UI.Presentation.Context.Instance.ReferenceSpecificationId;
                    if (useReferenceSpecification && !string.IsNullOrEmpty(referenceSpecificationId) && _view.LogFilterReference.ReferenceSpecificationDefinition == null)
                    {
                        _view.ShowLoadingIcon();

                        _view.LogFilterReference.ReferenceSpecificationDefinition = Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util.GetSpecificationDefinition(referenceSpecificationId);

                        _view.HideLoadingIcon();
                    }


                    _view.LogFilterReference.MessageBeginningDelimiterRegex = Almevan.Shared.HL7.UI.Presentation.Context.Instance.MessageBeginningDelimiterRegex;
                    _view.LogFilterReference.MessageEndingDelimiterRegex = Almevan.Shared.HL7.UI.Presentation.Context.Instance.MessageEndingDelimiterRegex;
                    _view.LogFilterReference.SegmentEndingDelimiterRegex = Almevan.Shared.HL7.UI.Presentation.Context.Instance.SegmentEndingDelimiterRegex;

                    _logFilterSelectorControlPresenter.Loading_Step -= LogFilterSelectorControlPresenter_Loading_Step;
                    _logFilterSelectorControlPresenter.Loading_Step += LogFilterSelectorControlPresenter_Loading_Step;

                    if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.SearchAndFilterAutoPopulateMessages, true) 
                        || _view.LogFilterReference.SelectionType == Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionType.CurrentLog)
                    {
                        _logFilterSelectorControlPresenter.DisplayData(_view.LogFilterReference, false);
                    }
                    else
                    {
                        _logFilterSelectorControlPresenter.RefreshFileList(_view.LogFilterReference);
                    }

                }
            }
            catch (GenericException genericException)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Error, genericException.Title, genericException.Message));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        /// <summary>
        /// Cancelling only detaches from the selector; the current model and messages stay as they
        /// were.
        /// </summary>
        private void HL7ReferenceSelectorPresenter_Selection_Cancelled(object sender, EventArgs e)
        {
            try
            {
                Almevan.Shared.HL7.UI.Presentation.HL7ReferenceSelectorPresenter presenter = sender as Almevan.Shared.HL7.UI.Presentation.HL7ReferenceSelectorPresenter;
                if (presenter != null)
                {
                    presenter.Reference_Selected -= HL7ReferenceSelectorPresenter_Reference_Selected;
                    presenter.Selection_Cancelled -= HL7ReferenceSelectorPresenter_Selection_Cancelled;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void LogFilterSelectorControlPresenter_Loading_Step(object sender, LoadingProgressEventArgs e)
        {
            UpdateMessageLoadingStatus(e);
        }

        /// <summary>
        /// Marks the work dirty when messages exist and at least one condition holds: some message
        /// types or segments are deselected, a data filter exists, or a sort order exists. For
        /// example, 5 message types with 4 selected gives 5 ≠ 4, so the work is dirty. With no
        /// messages loaded it is never dirty. The selection then becomes the view's model.
        /// </summary>
        private void LogFilterSelectorControlPresenter_FilterSelection_Changed(object sender, Almevan.Shared.HL7.UI.Presentation.LogFilterSelectionEventArgs e)
        {
            try
            {
                if (e != null && e.LogFilterSelection != null)
                {
                    Almevan.Shared.HL7.UI.Presentation.LogFilterSelectionModel logFilterSelection = e.LogFilterSelection;

                    // Any null part of the segment filter makes that test false instead of
                    // throwing.
                    if (logFilterSelection.TotalMessageQuantity > 0
                        && ((logFilterSelection.LogMessageSegmentFilter != null && logFilterSelection.LogMessageSegmentFilter.SelectedMessages != null && logFilterSelection.LogMessageSegmentFilter.SelectedSegments != null && logFilterSelection.LogMessageSegmentFilter.Messages != null && logFilterSelection.LogMessageSegmentFilter.Segments != null && (logFilterSelection.LogMessageSegmentFilter.Messages.Count != logFilterSelection.LogMessageSegmentFilter.SelectedMessages.Count || logFilterSelection.LogMessageSegmentFilter.Segments.Count != logFilterSelection.LogMessageSegmentFilter.SelectedSegments.Count))
                        || (logFilterSelection.LogDataFilter != null && logFilterSelection.LogDataFilter.ContainsDataFilters)
                        || (logFilterSelection.LogDataOrder != null && logFilterSelection.LogDataOrder.ContainsDataOrders))
                    )
                    {
                        SetFilterStatus(true);
                    }
                    else
                    {
                        SetFilterStatus(false);
                    }

                    _view.LogFilterReference = logFilterSelection;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void LogFilterSelectorControlPresenter_SaveResult_Done(object sender, EventArgs e)
        {
            // A completed save clears the dirty flag.
            SetFilterStatus(false);
        }

        private void LogFilterSelectorControlPresenter_SaveResultEnabled_Changed(object sender, EnabledChangedEventArgs e)
        {
            // Copies the child presenter's save availability onto the view.
            _view.SaveResultEnabled = e.Enabled;
        }

        /// <summary>
        /// Loads dropped files the way OpenLog does, except that they are not added to recent files
        /// and the reference is loaded only when missing. e.Handled is set for every non-null
        /// argument, including drops without open entries.
        /// </summary>
        private void LogFilterSelectorControlPresenter_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    bool useReferenceSpecification = Almevan.Shared.HL7.UI.Presentation.Context.Instance.UseReferenceSpecification;
                    string referenceSpecificationId = Almevan.Shared.HL7.UI.Presentation.Context.Instance.ReferenceSpecificationId;
                    if (useReferenceSpecification && !string.IsNullOrEmpty(referenceSpecificationId) && _view.LogFilterReference.ReferenceSpecificationDefinition == null)
                    {
                        _view.ShowLoadingIcon();

                        _view.LogFilterReference.ReferenceSpecificationDefinition = Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util.GetSpecificationDefinition(referenceSpecificationId);

                        _view.HideLoadingIcon();
                    }

                    if (e.ContainsOpenEntry)
                    {
                        _view.LogFilterReference.LowMemoryUsageModeEnabled = Almevan.Shared.HL7.HL7MessageReader.ShouldUseLargeFileModeForFiles(e.OpenEntries.Select(x => x.LocalFullName).ToArray());
                        _view.LogFilterReference.SetFileMessages(e.OpenEntries);

                        _logFilterSelectorControlPresenter.Loading_Step -= LogFilterSelectorControlPresenter_Loading_Step;
                        _logFilterSelectorControlPresenter.Loading_Step += LogFilterSelectorControlPresenter_Loading_Step;

                        if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.SearchAndFilterAutoPopulateMessages, true))
                        {
                            _logFilterSelectorControlPresenter.DisplayData(_view.LogFilterReference, false);
                        }
                        else
                        {
                            _logFilterSelectorControlPresenter.RefreshFileList(_view.LogFilterReference);
                        }
                    }

                    e.Handled = true;
                }
            }
            catch (GenericException genericException)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Error, genericException.Title, genericException.Message));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void LogFilterSelectorControlPresenter_AddFilter_Clicked(object sender, EventArgs e)
        {
            // display the filter and order tooltip
            if (ToolTipUtil.IsToolTipVisible(ToolTipType.HL7DataFilter))
            {
                string part1 = ResourceUtil.GetResource(_resourceManager, "msgFilterAndOrderToolTipPart1");
                string part2 = ResourceUtil.GetResource(_resourceManager, "msgFilterAndOrderToolTipPart2");
                string part4 = ResourceUtil.GetResource(_resourceManager, "msgFilterAndOrderToolTipPart4");
                string part5 = ResourceUtil.GetResource(_resourceManager, "msgFilterAndOrderToolTipPart5");
                string part6 = ResourceUtil.GetResource(_resourceManager, "msgFilterAndOrderToolTipPart6");
                ShowInformationBox(ToolTipType.HL7DataFilter, new StringPart(part1, StringPartType.NotSpecial), new StringPart(part2, StringPartType.NotSpecial), new StringPart(part4, StringPartType.NotSpecial), new StringPart(part5, StringPartType.NotSpecial), new StringPart(part6, StringPartType.NotSpecial));
            }
        }

        private void LogFilterSelectorControlPresenter_AddOrder_Clicked(object sender, EventArgs e)
        {
            // display the sort and order tooltip
            if (ToolTipUtil.IsToolTipVisible(ToolTipType.HL7DataOrder))
            {
                string part1 = ResourceUtil.GetResource(_resourceManager, "msgFilterAndOrderToolTipPart1");
                string part3 = ResourceUtil.GetResource(_resourceManager, "msgFilterAndOrderToolTipPart3");
                string part4 = ResourceUtil.GetResource(_resourceManager, "msgFilterAndOrderToolTipPart4");
                string part6 = ResourceUtil.GetResource(_resourceManager, "msgFilterAndOrderToolTipPart6");
                ShowInformationBox(ToolTipType.HL7DataOrder, new StringPart(part1, StringPartType.NotSpecial), new StringPart(part3, StringPartType.NotSpecial), new StringPart(part4, StringPartType.NotSpecial), new StringPart(part6, StringPartType.NotSpecial));
            }
        }

        private void LogFilterSelectorControlPresenter_AddField_Clicked(object sender, EventArgs e)
        {
            // display the add field tooltip
            if (ToolTipUtil.IsToolTipVisible(ToolTipType.HL7AddField))
            {
                string part1 = ResourceUtil.GetResource(_resourceManager, "msgAddFieldToolTipPart1");
                ShowInformationBox(ToolTipType.HL7AddField, new StringPart(part1, StringPartType.NotSpecial));
            }
        }

        private void LogFilterSelectorControlPresenter_LoadMessage_Clicked(object sender, EventArgs e)
        {

            try
            {
                if (_logFilterSelectorControlPresenter != null)
                {
                    ShowReferenceSelector();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        private void LogFilterSelectorControlPresenter_ShowProfileDefinition_Clicked(object sender, Almevan.Shared.HL7.UI.Presentation.LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(sender, e);
        }

        /// <summary>
        /// Detaches from the dialog and then acts only if options changed. In that case it
        /// refreshes the recent files, and when a model exists it reloads the reference and
        /// delimiters and redisplays the messages, whatever the auto-populate setting.
        /// </summary>
        private void OptionPresenter_Closed(object sender, OptionClosedEventArgs e)
        {
            try
            {
                OptionPresenter presenter = sender as OptionPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= OptionPresenter_Closed;
                }

                if (e.OptionChanged)
                {
                    UpdateConnectionStatus();

                    if (_view.LogFilterReference != null)
                    {
                        LoadReferenceSpecificationDefinition();

                        _view.LogFilterReference.MessageBeginningDelimiterRegex = Almevan.Shared.HL7.UI.Presentation.Context.Instance.MessageBeginningDelimiterRegex;
                        _view.LogFilterReference.MessageEndingDelimiterRegex = Almevan.Shared.HL7.UI.Presentation.Context.Instance.MessageEndingDelimiterRegex;
                        _view.LogFilterReference.SegmentEndingDelimiterRegex = Almevan.Shared.HL7.UI.Presentation.Context.Instance.SegmentEndingDelimiterRegex;

                        _logFilterSelectorControlPresenter.Loading_Step -= LogFilterSelectorControlPresenter_Loading_Step;
                        _logFilterSelectorControlPresenter.Loading_Step += LogFilterSelectorControlPresenter_Loading_Step;

                        _logFilterSelectorControlPresenter.DisplayData(_view.LogFilterReference, false);
                    }
                }

            }
            catch (GenericException genericException)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Error, genericException.Title, genericException.Message));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        /// <summary>
        /// After login, reloads the reference definition whenever one is configured, even if the
        /// model already has one, and then redisplays the model.
        /// </summary>
        private void ServerLoginPresenter_Server_LoggedIn(object sender, ServerLoginEventArgs e)
        {
            try
            {
                bool useReferenceSpecification = Almevan.Shared.HL7.UI.Presentation.Context.Instance.UseReferenceSpecification;
                string referenceSpecificationId = Almevan.Shared.HL7.UI.Presentation.Context.Instance.ReferenceSpecificationId;
                if (useReferenceSpecification && !string.IsNullOrEmpty(referenceSpecificationId))
                {
                    _view.ShowLoadingIcon();

                    _view.LogFilterReference.ReferenceSpecificationDefinition = Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util.GetSpecificationDefinition(referenceSpecificationId);

                    _view.HideLoadingIcon();
                }

                _logFilterSelectorControlPresenter.Loading_Step -= LogFilterSelectorControlPresenter_Loading_Step;
                _logFilterSelectorControlPresenter.Loading_Step += LogFilterSelectorControlPresenter_Loading_Step;
                _logFilterSelectorControlPresenter.DisplayData(_view.LogFilterReference, false);
            }
            catch (GenericException genericException)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Error, genericException.Title, genericException.Message));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }
        #endregion

        #region [Delegate]

        /// <summary>
        /// Matches UpdateConnectionStatus so it can be passed to InvokeMethod.
        /// </summary>
        protected delegate void UpdateConnectionStatusDelegate();

        /// <summary>
        /// Matches UpdateMessageLoadingStatus so the progress argument can be passed to
        /// InvokeMethod.
        /// </summary>
        protected delegate void DelegateUpdateMessageLoadingStatus(LoadingProgressEventArgs progress);
        #endregion

        #region [Field]

        /// <summary>
        /// Opened by ShowHL7MessagePlayer when the player isn't installed.
        /// </summary>
        private const string MESSAGE_PLAYER_URL = "https://www.vendor.example/message-player/";

        /// <summary>
        /// Assigned in RegisterView only when base registration succeeds; most handlers assume it
        /// is set.
        /// </summary>
        private ISearchAndFilterControlView _view;
        private ResourceManager _resourceManager;

        // Log filter selector control
        private Almevan.Shared.HL7.UI.Presentation.LogFilterSelectorControlPresenter _logFilterSelectorControlPresenter;
        /// <summary>
        /// Holds the most recent information box; ShowInformationBox compares its ToolTipType so
        /// that the same box is not shown twice.
        /// </summary>
        private Almevan.Shared.UI.Presentation.InformationBoxPresenter _informationBoxPresenter;

        #endregion
    }
}
