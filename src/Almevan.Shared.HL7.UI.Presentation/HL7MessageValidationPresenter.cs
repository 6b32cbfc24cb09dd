/*
 * Two presenters for HL7 message validation. HL7MessageValidationPresenter connects a validation
 * window to a nested HL7MessageValidationControlPresenter that does the real work. It passes menu
 * actions through to that presenter and tracks an unsaved-changes flag that the quit prompt reads.
 * It also handles the configure-web-service dialog, opening a new service channel on each click
 * and saving the URL to app settings once a call succeeds. HL7ReferenceSelectorPresenter shows a
 * reference selector control and turns its Next, Cancel and window-close actions into the
 * Reference_Selected or Selection_Cancelled events. Both presenters expect RegisterView before any
 * view events arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.ServiceModel;
using System.Windows.Forms;
using Almevan.Server.Interface;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.WebService.Interface;
using Almevan.Shared.UI.Presentation;

using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// HL7 Message validation presenter
    /// </summary>
    public class HL7MessageValidationPresenter : PresenterBase
    {
        #region Constructors

        /// <summary>
        /// The constructor does no setup; the view, resources and control presenter are all
        /// assigned in RegisterView.
        /// </summary>
        public HL7MessageValidationPresenter()
        {
            
        }

        #endregion

        #region Fields

        /// <summary>
        /// The endpoint configuration name. Each web service handler passes it to
        /// NetworkUtil.GetClientChannel together with the URL the user entered.
        /// </summary>
        private const string WEB_SERVICE_ENDPOINT_NAME = "WebService.Interface.IHL7Service";
        /// <summary>
        /// The fallback used when app settings hold no saved service URL; it only seeds the
        /// configure dialog.
        /// </summary>
        private const string WEB_SERVICE_URL_DEFAULT_VALUE = "http://localhost:8085/HL7Service.svc";

        #endregion

        #region Events

        /// <summary>
        /// Re-raised from the control presenter's event of the same kind, keeping that presenter's
        /// original sender.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        /// <summary>
        /// Raised only at the end of a completed quit; it is not raised when the user cancels the
        /// quit prompt.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        #endregion

        #region Methods

        #region PUBLIC

        /// <summary>
        /// Handlers are wired only when the base registration reports IsViewRegistered. If it does
        /// not, nothing is subscribed, the control presenter stays null and OpenLogFile keeps
        /// deferring entries.
        /// </summary>
        public void RegisterView(IHL7MessageValidationView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.RecentFiles_Needed += View_RecentFiles_Needed;
                    _view.RecentFile_Clicked += View_RecentFile_Clicked;
                    _view.New_Clicked += View_New_Clicked;
                    _view.Open_Clicked += View_Open_Clicked;
                    _view.SaveResults_Clicked += View_SaveResults_Clicked;
                    _view.ConfigureWebService_Clicked += View_ConfigureWebService_Clicked;
                    _view.Quit_Clicked += View_Quit_Clicked;

                    // The view creates the control presenter. It must exist before its events are
                    // subscribed and before any deferred file is opened.
                    _hl7MessageValidationControlPresenter = _view.ShowHL7MessageValidationControl();
                    _hl7MessageValidationControlPresenter.MessageListChangeStatus_Changed += HL7MessageValidationControlPresenter_MessageListChangedStatus_Changed;
                    _hl7MessageValidationControlPresenter.ShowProfileDefinition_Clicked += HL7MessageValidationControlPresenter_ShowProfileDefinition_Clicked;

                    // Replays an entry that OpenLogFile stored before registration, then clears it
                    // so the same entry is not opened twice.
                    if (_openSaveEntry != null)
                    {
                        _hl7MessageValidationControlPresenter.OpenLogFile(_openSaveEntry);
                        _openSaveEntry = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Detaches the same handlers that RegisterView attached. The null checks let this run even
        /// if registration never happened. Any exception is swallowed so closing can go on.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.RecentFiles_Needed -= View_RecentFiles_Needed;
                    _view.RecentFile_Clicked -= View_RecentFile_Clicked;
                    _view.New_Clicked -= View_New_Clicked;
                    _view.Open_Clicked -= View_Open_Clicked;
                    _view.SaveResults_Clicked -= View_SaveResults_Clicked;
                    _view.ConfigureWebService_Clicked -= View_ConfigureWebService_Clicked;
                    _view.Quit_Clicked -= View_Quit_Clicked;
                }

                if (_hl7MessageValidationControlPresenter != null)
                {
                    _hl7MessageValidationControlPresenter.MessageListChangeStatus_Changed -= HL7MessageValidationControlPresenter_MessageListChangedStatus_Changed;
                    _hl7MessageValidationControlPresenter.ShowProfileDefinition_Clicked -= HL7MessageValidationControlPresenter_ShowProfileDefinition_Clicked;
                }
            }
            catch
            {
                // Ignore exception because cannot log on ValidationViewer
            }
        }

        /// <summary>
        /// Before registration there is no control presenter, so the entry is stored and opened
        /// later by RegisterView. Only one entry is kept: a second early call replaces the first.
        /// </summary>
        public void OpenLogFile(OpenSaveEntry openSaveEntry)
        {
            try
            {
                if (_hl7MessageValidationControlPresenter != null)
                {
                    _hl7MessageValidationControlPresenter.OpenLogFile(openSaveEntry);
                }
                else
                {
                    _openSaveEntry = openSaveEntry;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        #endregion

        #region PRIVATE

        #region View Event Handler

        /// <summary>
        /// Fills the list supplied by the view with recent files for this package type, filtered by
        /// the adapter's current library path.
        /// </summary>
        private void View_RecentFiles_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                e.RecentFiles.AddRange(ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.HL7MessageValidation, Adapter.Instance.CurrentLibraryPath));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// The event payload is expected to be a file path string. A non-string, null or empty
        /// payload is ignored.
        /// </summary>
        private void View_RecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var filePath = e?.Object as string;

                if (!string.IsNullOrEmpty(filePath))
                {
                    // GetOpenEntry returns null both when no entry is found and after it has shown
                    // a GenericException error. In the second case the user sees that error and
                    // then the not-found warning as well.
                    OpenSaveEntry openEntry = GetOpenEntry(filePath);

                    if (openEntry != null)
                    {
                        _hl7MessageValidationControlPresenter.OpenLogFile(openEntry);
                    }
                    else
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageValidationRecentFileNotFound");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidationRecentFileNotFound");
                        _view.ShowWarning(new WarningMessage(title, message));

                        // A path that cannot be opened is removed from the recent list so it is
                        // not offered again.
                        RemoveLogFileRecentFile(filePath);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// After StartNew the document counts as unchanged, so the change flag and its indicator
        /// are cleared.
        /// </summary>
        private void View_New_Clicked(object sender, EventArgs e)
        {
            try
            {
                _hl7MessageValidationControlPresenter.StartNew();
                SetMessageListChangeStatus(false);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Seeds the dialog with the saved URL, or the default constant if none is saved. Each
        /// click subscribes the four dialog actions on the presenter the view returns.
        /// </summary>
        private void View_ConfigureWebService_Clicked(object sender, EventArgs e)
        {
            try
            {
                //Load URL value from configuration
                string url = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.HL7MessageValidationWebServiceUrl, WEB_SERVICE_URL_DEFAULT_VALUE);

                //Open configure web service
                ConfigureWebServiceModel model = new ConfigureWebServiceModel(url);
                var configureWebServicePresenter = _view.ShowConfigureWebService(model);
                configureWebServicePresenter.Export_Clicked += ConfigureWebServicePresenter_Export_Clicked;
                configureWebServicePresenter.ResetToDefault_Clicked += ConfigureWebServicePresenter_ResetToDefault_Clicked;
                configureWebServicePresenter.GetStatistics_Clicked += ConfigureWebServicePresenter_GetStatistics_Clicked;
                configureWebServicePresenter.ManageLicense_Clicked += ConfigureWebServicePresenter_ManageLicense_Clicked;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// With unsaved changes, Yes saves and then closes, No drops the changes and closes, and
        /// Cancel returns with nothing done. Any other dialog result falls through to closing.
        /// Without changes the window closes straight away.
        /// </summary>
        private void View_Quit_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_isChanged)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlQuitHL7MessageValidationWithoutSaving");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblQuitHL7MessageValidationWithoutSaving");
                    var dr = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel));

                    if (dr == DialogResult.Yes)
                    {
                        // The result of SaveResult is not checked; closing continues once the call
                        // returns.
                        _hl7MessageValidationControlPresenter.SaveResult();
                    }
                    else if (dr == DialogResult.No)
                    {
                        SetMessageListChangeStatus(false);
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                // Validation is stopped and the flag cleared before the view closes, and Closed is
                // raised last.
                _hl7MessageValidationControlPresenter.StopValidating();
                SetMessageListChangeStatus(false);
                _view.CloseMessageValidation();

                OnClosed(EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Opening a file starts with the control presenter's reference selector rather than a file
        /// dialog here.
        /// </summary>
        private void View_Open_Clicked(object sender, EventArgs e)
        {
            try
            {
                _hl7MessageValidationControlPresenter.ShowReferenceSelector();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_SaveResults_Clicked(object sender, EventArgs e)
        {
            try
            {
                _hl7MessageValidationControlPresenter.SaveResult();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        #endregion

        #region HL7MessageValidationControlPresenter Event Handler

        /// <summary>
        /// The payload is unboxed as a bool. A null payload or one of another type throws, and the
        /// catch reports it as critical.
        /// </summary>
        private void HL7MessageValidationControlPresenter_MessageListChangedStatus_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                SetMessageListChangeStatus((bool)e.Object);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// There is no try/catch here, so an exception from a subscriber goes back to the control
        /// presenter that raised the event.
        /// </summary>
        private void HL7MessageValidationControlPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(sender, e);
        }

        #endregion

        #region ConfigureWebServicePresenter Event Handler
        /// <summary>
        /// Runs only with a non-empty URL and a registered control presenter. It opens a channel,
        /// which the using block disposes, and sends the current reference specification to the
        /// service. The wait icon is hidden on every exit: the handled catches hide it before
        /// showing an error, and the bare catch hides it before rethrowing to the outer critical
        /// handler.
        /// </summary>
        private void ConfigureWebServicePresenter_Export_Clicked(object sender, ConfigureWebServiceEventArgs e)
        {
            try
            {
                if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url) && _hl7MessageValidationControlPresenter != null)
                {
                    using (var hl7WebServiceClient = NetworkUtil.GetClientChannel<IHL7Service>(WEB_SERVICE_ENDPOINT_NAME, e.ConfigureWebService.Url))
                    {
                        // This title is shared by every error message this handler can show.
                        var ttl = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError");

                        // A null channel means no client could be built for the URL. The URL is
                        // put into the message and the handler stops before any wait icon is
                        // shown.
                        if (hl7WebServiceClient == null)
                        {
                            var lbl = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.Error, ttl, lbl, null));
                            return;
                        }

                        var waitMessage = ResourceUtil.GetResource(_resourceManager, "msgHL7MessageValidation_ConfigureWebService_ExportConfiguration");
                        _view.ShowWaitIcon(waitMessage);
                        try
                        {
                            // The specification is looked up by the control presenter's
                            // ReferenceSpecificationId. If none is found, nothing is sent, but the
                            // URL is still saved.
                            var specificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(_hl7MessageValidationControlPresenter.ReferenceSpecificationId);
                            if (specificationDefinition != null)
                            {
                                (hl7WebServiceClient as IHL7Service).SetReferenceSpecificationDefinition(new SpecificationPackage(specificationDefinition));
                            }

                            // The URL is saved only after the service call returns without
                            // throwing, so a failed export keeps the previously saved setting.
                            SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                        }
                        catch (EndpointNotFoundException)
                        {
                            // The icon is hidden before the error is shown, and the return skips
                            // the HideWaitIcon call after the try.
                            _view.HideWaitIcon();
                            var lbl = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebService_NotFound"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.Error, ttl, lbl, null));
                            return;
                        }
                        catch (GenericException gex)
                        {
                            // A GenericException carries its own title and message, so those are
                            // shown in place of the shared title.
                            _view.HideWaitIcon();
                            _view.ShowError(new ErrorMessage(ErrorType.Error, gex.Title, gex.Message, null));
                            return;
                        }
                        catch (FaultException<ServiceFault> fe)
                        {
                            _view.HideWaitIcon();
                            // The service fault's message is inserted into the localized
                            // cannot-export template.
                            var lbl = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebServiceCannotExportConfigurationError"), fe.Message);
                            _view.ShowError(new ErrorMessage(ErrorType.Error, ttl, lbl, null));
                            return;
                        }
                        catch
                        {
                            // Any other exception type is rethrown after hiding the icon and ends
                            // up in the outer catch, which reports it as critical.
                            _view.HideWaitIcon();
                            throw;
                        }

                        _view.HideWaitIcon();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Uses the same channel, wait icon and error pattern as export but does not need the
        /// control presenter. It has no GenericException branch, so such an error goes to the outer
        /// critical handler.
        /// </summary>
        private void ConfigureWebServicePresenter_ResetToDefault_Clicked(object sender, ConfigureWebServiceEventArgs e)
        {
            try
            {
                if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
                {
                    using (var hl7WebServiceClient = NetworkUtil.GetClientChannel<IHL7Service>(WEB_SERVICE_ENDPOINT_NAME, e.ConfigureWebService.Url))
                    {
                        var ttl = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError");

                        if (hl7WebServiceClient == null)
                        {
                            var lbl = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.Error, ttl, lbl, null));
                            return;
                        }

                        var waitMessage = ResourceUtil.GetResource(_resourceManager, "msgHL7MessageValidation_ConfigureWebService_ResetToDefault");
                        _view.ShowWaitIcon(waitMessage);

                        try
                        {
                            (hl7WebServiceClient as IHL7Service).ResetToDefault();
                            // Saving the URL happens only after ResetToDefault returns normally.
                            SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                        }
                        catch (EndpointNotFoundException)
                        {
                            _view.HideWaitIcon();
                            var lbl = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebService_NotFound"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.Error, ttl, lbl, null));
                            return;
                        }
                        catch (FaultException<ServiceFault> fe)
                        {
                            _view.HideWaitIcon();
                            var lbl = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebServiceCannotResetToDefault"), fe.Message);
                            _view.ShowError(new ErrorMessage(ErrorType.Error, ttl, lbl, null));
                            return;
                        }
                        catch
                        {
                            _view.HideWaitIcon();
                            throw;
                        }

                        _view.HideWaitIcon();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Fetches statistics with the same channel and error handling as the other service
        /// actions.
        /// </summary>
        private void ConfigureWebServicePresenter_GetStatistics_Clicked(object sender, ConfigureWebServiceEventArgs e)
        {
            try
            {
                if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
                {
                    using (var hl7WebServiceClient = NetworkUtil.GetClientChannel<IHL7Service>(WEB_SERVICE_ENDPOINT_NAME, e.ConfigureWebService.Url))
                    {
                        var ttl = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError");

                        if (hl7WebServiceClient == null)
                        {
                            var lbl = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.Error, ttl, lbl, null));
                            return;
                        }

                        var waitMessage = ResourceUtil.GetResource(_resourceManager, "msgHL7MessageValidation_ConfigureWebService_GetStatistics");
                        _view.ShowWaitIcon(waitMessage);

                        try
                        {
                            var getStatisticsResult = (hl7WebServiceClient as IHL7Service).GetStatistics();
                            // A null result shows nothing and leaves the saved URL unchanged. A
                            // non-null result is shown while the wait icon is still visible, and
                            // the icon is hidden after the try block.
                            if (getStatisticsResult != null)
                            {
                                _view.ShowWebServiceStatistics(new WebServiceStatisticsModel(getStatisticsResult));
                                SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                            }
                        }
                        catch (EndpointNotFoundException)
                        {
                            _view.HideWaitIcon();
                            var lbl = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebService_NotFound"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.Error, ttl, lbl, null));
                            return;
                        }
                        catch (FaultException<ServiceFault> fe)
                        {
                            _view.HideWaitIcon();
                            var lbl = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebServiceCannotGetStatistics"), fe.Message);
                            _view.ShowError(new ErrorMessage(ErrorType.Error, ttl, lbl, null));
                            return;
                        }
                        catch
                        {
                            _view.HideWaitIcon();
                            throw;
                        }

                        _view.HideWaitIcon();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Makes no service call itself. It hands the dialog's configuration to the license view,
        /// then saves the URL whatever the outcome of that view.
        /// </summary>
        private void ConfigureWebServicePresenter_ManageLicense_Clicked(object sender, ConfigureWebServiceEventArgs e)
        {
            try
            {
                if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
                {
                    //Show Manage License
                    _view.ShowManageWebServiceLicense(e.ConfigureWebService);

                    SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        #endregion

        /// <summary>
        /// Forwards the sender it was given, unlike OnClosed, which passes this presenter.
        /// </summary>
        protected void OnShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            if (ShowProfileDefinition_Clicked != null)
            {
                ShowProfileDefinition_Clicked.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Raises Closed only when there are subscribers, with this presenter as sender.
        /// </summary>
        protected void OnClosed(EventArgs e)
        {
            if (Closed != null)
            {
                Closed.Invoke(this, e);
            }
        }

        /// <summary>
        /// The loading icon is shown around the library lookup. A GenericException is shown to the
        /// user and the method returns null. Other exception types are not caught here and reach
        /// the caller's handler.
        /// </summary>
        private OpenSaveEntry GetOpenEntry(string path)
        {
            OpenSaveEntry openEntry = null;

            try
            {
                _view.ShowLoadingIcon();
                openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(path);
                _view.HideLoadingIcon();
            }
            catch (GenericException gex)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Error, gex.Title, gex.Message, null));
            }

            return openEntry;
        }

        /// <summary>
        /// The removal uses the same package type and library path as the lookup in
        /// View_RecentFiles_Needed.
        /// </summary>
        private void RemoveLogFileRecentFile(string filePath)
        {
            RecentlyOpenedFiles.RemoveRecentFile(DocumentPackageType.HL7MessageValidation, filePath, Adapter.Instance.CurrentLibraryPath);
        }

        /// <summary>
        /// Has the same signature as SetMessageListChangeStatus so the view can call that method on
        /// its own thread.
        /// </summary>
        protected delegate void DelegateSetFilterChangeStatus(bool isChanged);

        /// <summary>
        /// Writes the URL and saves settings at once. Errors are reported here and not thrown, so
        /// the calling handler still goes on to hide its wait icon.
        /// </summary>
        private void SaveConfigureWebServiceUrl(string url)
        {
            try
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.HL7MessageValidationWebServiceUrl, url);
                ApplicationContext.Instance.SaveAppSettings();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// When called off the view's thread, the method calls itself again through the view, and
        /// that second call takes the else branch. The flag and the view's change indicator are
        /// always updated together.
        /// </summary>
        private void SetMessageListChangeStatus(bool isChanged)
        {
            try
            {
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateSetFilterChangeStatus(SetMessageListChangeStatus), isChanged);
                }
                else
                {
                    _isChanged = isChanged;
                    _view.UpdateChangeStatus(isChanged);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion

        #endregion

        #region Properties

        #region Private

        /// <summary>
        /// The main window. It is set only when base registration succeeds.
        /// </summary>
        private IHL7MessageValidationView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Does the loading, validation and saving. All file and result actions are passed on to
        /// it.
        /// </summary>
        private HL7MessageValidationControlPresenter _hl7MessageValidationControlPresenter;
        /// <summary>
        /// Read by the quit handler to decide whether to ask about unsaved results.
        /// </summary>
        private bool _isChanged;
        /// <summary>
        /// An entry stored by OpenLogFile before registration. It is cleared once RegisterView
        /// opens it.
        /// </summary>
        OpenSaveEntry _openSaveEntry;

        #endregion

        #endregion
    }

    /// <summary>
    /// HL7 reference selector presenter
    /// </summary>
    public class HL7ReferenceSelectorPresenter : PresenterBase
    {
        #region Constructors

        /// <summary>
        /// The selection model is kept until RegisterView, which sets the window title from it and
        /// passes it to the control.
        /// </summary>
        public HL7ReferenceSelectorPresenter(LogReferenceSelectionModel data)
            : base()
        {
            _logReferenceSelection = data;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the selection arguments from the control when Next is clicked with a
        /// selection present.
        /// </summary>
        public event EventHandler<LogReferenceSelectionEventArgs> Reference_Selected;

        /// <summary>
        /// Raised both by the control's Cancel button and when the window is closed.
        /// </summary>
        public event EventHandler<EventArgs> Selection_Cancelled;

        #endregion

        #region Methods

        #region PUBLIC

        /// <summary>
        /// Unlike the validation presenter, this one does not check IsViewRegistered; wiring always
        /// follows the base call.
        /// </summary>
        public void RegisterView(IHL7ReferenceSelectorView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                _view.Form_Closed += View_Form_Closed;

                // The view keeps its own title unless the model supplies a non-empty one.
                if (!string.IsNullOrEmpty(_logReferenceSelection.Title ))
                {
                    _view.Title = _logReferenceSelection.Title;
                }

                _logReferenceSelectorControlPresenter = _view.ShowLogReferenceSelector();
                _logReferenceSelectorControlPresenter.Next_Clicked += LogReferenceSelectorControlPresenter_Next_Clicked;
                _logReferenceSelectorControlPresenter.Cancel_Clicked += LogReferenceSelectorControlPresenter_Cancel_Clicked;
                // The model's data is given to the control only after its Next and Cancel handlers
                // are attached.
                _logReferenceSelectorControlPresenter.DisplayData(_logReferenceSelection);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Also unregisters the nested selector presenter and clears the reference to it, so a
        /// second call skips that part.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Form_Closed -= View_Form_Closed;
                }

                if (_logReferenceSelectorControlPresenter != null)
                {
                    _logReferenceSelectorControlPresenter.Next_Clicked -= LogReferenceSelectorControlPresenter_Next_Clicked;
                    _logReferenceSelectorControlPresenter.Cancel_Clicked -= LogReferenceSelectorControlPresenter_Cancel_Clicked;
                    _logReferenceSelectorControlPresenter.UnregisterView();
                    _logReferenceSelectorControlPresenter = null;
                }
            }
            catch
            {
                // Ignore exception because cannot log on ValidationViewer
            }
        }

        #endregion

        #region PRIVATE

        #region View Event Handler

        /// <summary>
        /// Closing the window is treated as cancelling the selection.
        /// </summary>
        private void View_Form_Closed(object sender, EventArgs e)
        {
            try
            {
                OnSelection_Cancelled(e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        #endregion

        #region LogReferenceSelectorControlPresenter Event Handler

        /// <summary>
        /// Next is ignored when there is no selection. The event is raised before the window
        /// closes, so subscribers handle the selection while the selector is still open.
        /// </summary>
        private void LogReferenceSelectorControlPresenter_Next_Clicked(object sender, LogReferenceSelectionEventArgs e)
        {
            try
            {
                if (e != null && e.LogReferenceSelection != null)
                {
                    OnReference_Selected(e);
                    _view.CloseHL7ReferenceSelector();
                }

            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// The cancel event is raised first, and then the window is closed.
        /// </summary>
        private void LogReferenceSelectorControlPresenter_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                OnSelection_Cancelled(e);
                _view.CloseHL7ReferenceSelector();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Raised with this presenter as sender, not the control presenter that sent the click.
        /// </summary>
        private void OnReference_Selected(LogReferenceSelectionEventArgs e)
        {
            if (Reference_Selected != null)
            {
                Reference_Selected.Invoke(this, e);
            }
        }

        private void OnSelection_Cancelled(EventArgs e)
        {
            if (Selection_Cancelled != null)
            {
                Selection_Cancelled.Invoke(this, e);
            }
        }
        #endregion

        #endregion

        #endregion

        #region Properties

        #region Private

        /// <summary>
        /// The selector window. Its Form_Closed event is subscribed in RegisterView.
        /// </summary>
        private IHL7ReferenceSelectorView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The model passed to the constructor, used to set the title and to fill the control.
        /// </summary>
        private LogReferenceSelectionModel _logReferenceSelection;
        /// <summary>
        /// Created by the view during RegisterView and cleared by UnregisterView.
        /// </summary>
        private LogReferenceSelectorControlPresenter _logReferenceSelectorControlPresenter;

        #endregion

        #endregion
    }
}
