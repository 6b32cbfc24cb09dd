/*
 * Drives the XML de-identification window by forwarding the view's menu and toolbar events to a
 * child de-identifier presenter. It tracks whether the settings have unsaved changes and asks
 * about them when the parent form closes. RegisterView wires every handler and creates the child
 * presenter, so it must run before the public open and start methods; UnregisterView detaches the
 * same handlers. A web service configuration dialog raises export, reset, clear-cache and
 * statistics events. Each of these opens a client channel to the entered URL, calls the matching
 * service operation under a wait icon and stores the URL once the call succeeds, while the license
 * event only shows a dialog. Each event handler routes unexpected exceptions to ManageException.
 */
namespace Almevan.CloakXml.Shared.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Resources;
    using System.ServiceModel;
    using System.Windows.Forms;
    using Almevan.Cloak.Common.Presentation;
    using Almevan.Cloak.WebService.Interface;
    using Almevan.Shared;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.Util;
    using Almevan.Shared.Xml;
    using Almevan.Shared.Xml.UI.Presentation;
    using Almevan.ServerAdapter;
    using ApplicationContext = Almevan.Shared.ApplicationContext;
    using ConfigureWebServiceEventArgs = Almevan.Shared.HL7.UI.Presentation.ConfigureWebServiceEventArgs;
    using GetStatisticsResult = Almevan.Shared.HL7.WebService.Interface.GetStatisticsResult;
    using WebServiceStatisticsModel = Almevan.Shared.HL7.UI.Presentation.WebServiceStatisticsModel;

    /// <summary>
    /// De-Identification control presenter.
    /// </summary>
    public class DeIdentificationControlPresenter : PresenterBase
    {
        /// <summary>
        /// Endpoint configuration name passed to NetworkUtil.GetClientChannel together with the URL
        /// the user entered.
        /// </summary>
        private const string WEB_SERVICE_ENDPOINT_NAME = "WebService.Interface.ICloakService";
        /// <summary>
        /// Fallback URL shown in the configuration dialog when the application settings hold none
        /// yet.
        /// </summary>
        private const string WEB_SERVICE_URL_DEFAULT_VALUE = "http://localhost:8084/CloakService.svc";

        /// <summary>
        /// Null until RegisterView succeeds; the handlers dereference it without checks, so they
        /// rely on registration having happened.
        /// </summary>
        private IDeIdentificationControlView _view;
        /// <summary>
        /// Source of the titles and messages for every prompt, warning and error this presenter
        /// shows.
        /// </summary>
        private ResourceManager _resourceManager;
        /// <summary>
        /// Created by the view in RegisterView; all document and de-identification work is
        /// delegated to it.
        /// </summary>
        private DeIdentifierControlPresenter _deIdentifierPresenter;
        /// <summary>
        /// True between a change reported by the child presenter and a successful save; read when
        /// the parent form closes to decide whether to ask about unsaved changes.
        /// </summary>
        private bool _deIdentificationSettingsChanged;

        /// <summary>
        /// Occurs when the presenter is closed.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        /// <summary>
        /// Register the view and event handlers.
        /// </summary>
        /// <param name="view">The view to register.</param>
        /// <param name="resourceManager">The resource manager to use.</param>
        public void RegisterView(IDeIdentificationControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base call decides whether registration succeeded; handlers are wired only
                // when IsViewRegistered reports true, so a rejected view gets no subscriptions and
                // no child presenter.
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.ParentForm_Closed += View_ParentForm_Closed;
                    _view.RecentMessages_Needed += View_RecentMessages_Needed;
                    _view.RecentDeIdentificationSettings_Needed += View_RecentDeIdentificationSettings_Needed;
                    _view.RecentMessage_Clicked += View_RecentMessage_Clicked;
                    _view.RecentDeIdentificationSettings_Clicked += View_RecentDeIdentificationSettings_Clicked;
                    _view.New_Clicked += View_New_Clicked;
                    _view.OpenMessage_Clicked += View_OpenMessage_Clicked;
                    _view.OpenDefaultDeIdentificationSettings_Clicked += View_OpenDefaultDeIdentificationSettings_Clicked;
                    _view.OpenDeIdentificationSettings_Clicked += View_OpenDeIdentificationSettings_Clicked;
                    _view.ImportDeIdentificationSettings_Clicked += View_ImportDeIdentificationSettings_Clicked;
                    _view.SaveDeIdentificationSettings_Clicked += View_SaveDeIdentificationSettings_Clicked;
                    _view.SaveAsDeIdentificationSettings_Clicked += View_SaveAsDeIdentificationSettings_Clicked;
                    _view.ConfigureWebService_Clicked += View_ConfigureWebService_Clicked;
                    _view.DeIdentify_Clicked += View_DeIdentify_Clicked;
                    _view.Option_Clicked += View_Option_Clicked;

                    // The child presenter exists only after this call;
                    // StartNewDeIdentificationSettings, OpenMessage and
                    // OpenDeIdentificationSettings use it without a null check.
                    _deIdentifierPresenter = _view.ShowDeIdentifier();
                    _deIdentifierPresenter.SetReferenceProfile_Clicked += DeIdentifierPresenter_SetReferenceProfile_Clicked;
                    _deIdentifierPresenter.DeIdentificationSettings_Changed += DeIdentifierPresenter_DeIdentificationSettings_Changed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        /// <summary>
        /// Unregister the view and event handlers.
        /// </summary>
        public void UnregisterView()
        {
            // Mirrors RegisterView; each block has its own null check so a partly registered
            // presenter can still be detached, and any failure is swallowed.
            try
            {
                // Remove events
                if (_view != null)
                {
                    _view.ParentForm_Closing -= View_ParentForm_Closing;
                    _view.ParentForm_Closed -= View_ParentForm_Closed;
                    _view.RecentMessages_Needed -= View_RecentMessages_Needed;
                    _view.RecentDeIdentificationSettings_Needed -= View_RecentDeIdentificationSettings_Needed;
                    _view.RecentMessage_Clicked -= View_RecentMessage_Clicked;
                    _view.RecentDeIdentificationSettings_Clicked -= View_RecentDeIdentificationSettings_Clicked;
                    _view.New_Clicked -= View_New_Clicked;
                    _view.OpenMessage_Clicked -= View_OpenMessage_Clicked;
                    _view.OpenDefaultDeIdentificationSettings_Clicked -= View_OpenDefaultDeIdentificationSettings_Clicked;
                    _view.OpenDeIdentificationSettings_Clicked -= View_OpenDeIdentificationSettings_Clicked;
                    _view.ImportDeIdentificationSettings_Clicked -= View_ImportDeIdentificationSettings_Clicked;
                    _view.SaveDeIdentificationSettings_Clicked -= View_SaveDeIdentificationSettings_Clicked;
                    _view.SaveAsDeIdentificationSettings_Clicked -= View_SaveAsDeIdentificationSettings_Clicked;
                    _view.ConfigureWebService_Clicked -= View_ConfigureWebService_Clicked;
                    _view.DeIdentify_Clicked -= View_DeIdentify_Clicked;
                    _view.Option_Clicked -= View_Option_Clicked;
                }

                if (_deIdentifierPresenter != null)
                {
                    _deIdentifierPresenter.SetReferenceProfile_Clicked -= DeIdentifierPresenter_SetReferenceProfile_Clicked;
                    _deIdentifierPresenter.DeIdentificationSettings_Changed -= DeIdentifierPresenter_DeIdentificationSettings_Changed;
                }
            }
            catch
            {
                // Do not report error when cleaning up
            }
        }

        /// <summary>
        /// Start a new de-identification settings.
        /// </summary>
        public void StartNewDeIdentificationSettings()
        {
            try
            {
                // Passes false; the default-settings handler passes true to the same call.
                _deIdentifierPresenter.StartNewDeIdentificationSettings(false);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        /// <summary>
        /// Open a message.
        /// </summary>
        /// <param name="openEntry">The open save entry referencing the message document.</param>
        public void OpenMessage(OpenSaveEntry openEntry)
        {
            try
            {
                // The child presenter takes a list, so the single entry is wrapped in a
                // one-element list.
                _deIdentifierPresenter.OpenMessages(new List<OpenSaveEntry>() { openEntry });
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        /// <summary>
        /// Open de-identification settings.
        /// </summary>
        /// <param name="openEntry">The open save entry referencing the de-identification settings document.</param>
        public void OpenDeIdentificationSettings(OpenSaveEntry openEntry)
        {
            try
            {
                _deIdentifierPresenter.OpenDeIdentificationSettings(openEntry);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Without unsaved changes the close proceeds with no prompt.
                if (_deIdentificationSettingsChanged)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControl_CloseWithoutSaving");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControl_CloseWithoutSaving");
                    // Yes saves first, No closes and discards the changes, Cancel keeps the form
                    // open.
                    DialogResult result = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel));
                    if (result != DialogResult.Cancel)
                    {
                        if (result == DialogResult.Yes)
                        {
                            // If the save returns false the close is cancelled, so the unsaved
                            // changes stay in the open form.
                            bool isSaved = _deIdentifierPresenter.SaveDeIdentificationSettings();
                            e.Cancel = !isSaved;
                        }
                    }
                    else
                    {
                        // Cancel on the prompt keeps the form open whatever the save state.
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_ParentForm_Closed(object sender, EventArgs e)
        {
            try
            {
                // Lets owners of this presenter react after the form has actually closed, unlike
                // the cancellable Closing step above.
                OnClosed(EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_RecentMessages_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                // Recent message files are filtered by document type and by the current library
                // path, so each library keeps its own list; the view fills its menu from
                // e.RecentFiles.
                e.RecentFiles.AddRange(ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.DeIdentificationMessage, Adapter.Instance.CurrentLibraryPath));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_RecentDeIdentificationSettings_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                e.RecentFiles.AddRange(ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.DeIdentificationSettings, Adapter.Instance.CurrentLibraryPath));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_RecentMessage_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The clicked item carries its path as an object; anything that is not a non-empty
                // string is ignored.
                string path = e.Object as string;
                if (!string.IsNullOrEmpty(path))
                {
                    // Null when the path no longer resolves, including when the lookup threw a
                    // GenericException and GetOpenEntry already showed that error.
                    OpenSaveEntry entry = GetOpenEntry(path);
                    if (entry != null)
                    {
                        OpenMessage(entry);
                    }
                    else
                    {
                        // The user is warned and the path is removed from the recent message list
                        // so it is not offered again.
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControl_RecentFileNotFound");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControl_RecentFileNotFound");
                        _view.ShowWarning(new WarningMessage(title, message));
                        RecentlyOpenedFiles.RemoveRecentFile(DocumentPackageType.DeIdentificationMessage, path, Adapter.Instance.CurrentLibraryPath);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_RecentDeIdentificationSettings_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                string path = e.Object as string;
                // Same flow as View_RecentMessage_Clicked, but for settings documents and the
                // settings recent list.
                if (!string.IsNullOrEmpty(path))
                {
                    OpenSaveEntry entry = GetOpenEntry(path);
                    if (entry != null)
                    {
                        OpenDeIdentificationSettings(entry);
                    }
                    else
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControl_RecentFileNotFound");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControl_RecentFileNotFound");
                        _view.ShowWarning(new WarningMessage(title, message));
                        RecentlyOpenedFiles.RemoveRecentFile(DocumentPackageType.DeIdentificationSettings, path, Adapter.Instance.CurrentLibraryPath);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_New_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A fresh settings document is started with false, as
                // StartNewDeIdentificationSettings does.
                _deIdentifierPresenter.StartNewDeIdentificationSettings(false);
                // Clears the open messages; the cast makes the null literal bind to the overload
                // taking a list of entries rather than another overload.
                _deIdentifierPresenter.OpenMessages((List<OpenSaveEntry>)null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_OpenMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                _deIdentifierPresenter.OpenMessages();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_OpenDefaultDeIdentificationSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Passing true is the only difference from the New and
                // StartNewDeIdentificationSettings paths, which pass false.
                _deIdentifierPresenter.StartNewDeIdentificationSettings(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_OpenDeIdentificationSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                _deIdentifierPresenter.OpenDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_ImportDeIdentificationSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                _deIdentifierPresenter.ImportDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_SaveDeIdentificationSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                bool saved = _deIdentifierPresenter.SaveDeIdentificationSettings();
                // Example: with unsaved changes and a successful save the flag becomes false; if
                // the save returns false it stays true; without prior changes it stays false
                // whatever the save returns.
                ManageDeIdentificationSettingsChanged(_deIdentificationSettingsChanged && !saved);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_SaveAsDeIdentificationSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Same unsaved-changes rule as the plain save.
                bool saved = _deIdentifierPresenter.SaveAsDeIdentificationSettings();
                ManageDeIdentificationSettingsChanged(_deIdentificationSettingsChanged && !saved);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_ConfigureWebService_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Prefills the dialog with the last URL stored by SaveConfigureWebServiceUrl, or
                // with the localhost fallback.
                ConfigureWebServiceModel model = new ConfigureWebServiceModel(ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.DeIdentificationControlWebServiceUrl, WEB_SERVICE_URL_DEFAULT_VALUE));
                ConfigureWebServicePresenter configureWebServicePresenter = _view.ShowConfigureWebService(model);
                // The dialog's presenter raises these events with the URL currently entered; each
                // handler opens its own channel, so no connection is kept between calls.
                configureWebServicePresenter.Export_Clicked += ConfigureWebServicePresenter_Export_Clicked;
                configureWebServicePresenter.ResetToDefault_Clicked += ConfigureWebServicePresenter_ResetToDefault_Clicked;
                configureWebServicePresenter.ClearCache_Clicked += ConfigureWebServicePresenter_ClearCache_Clicked;
                configureWebServicePresenter.GetStatistics_Clicked += ConfigureWebServicePresenter_GetStatistics_Clicked;
                configureWebServicePresenter.ManageLicense_Clicked += ConfigureWebServicePresenter_ManageLicense_Clicked;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        private void View_DeIdentify_Clicked(object sender, EventArgs e)
        {
            try
            {
                _deIdentifierPresenter.DeIdentify();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void View_Option_Clicked(object sender, EventArgs e)
        {
            try
            {
                OpenOption();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void DeIdentifierPresenter_SetReferenceProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Opens the same options dialog as the Option menu item.
                OpenOption();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void DeIdentifierPresenter_DeIdentificationSettings_Changed(object sender, EventArgs e)
        {
            try
            {
                // Any change reported by the child presenter marks the settings unsaved and
                // updates the view's change indicator.
                ManageDeIdentificationSettingsChanged(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void ConfigureWebServicePresenter_Export_Clicked(object sender, ConfigureWebServiceEventArgs e)
        {
            try
            {
                // A missing event, configuration or URL makes the click do nothing, with no
                // message.
                if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
                {
                    // The using block disposes the channel on every exit, including the early
                    // returns below.
                    using (IClientChannel service = NetworkUtil.GetClientChannel<ICloakService>(WEB_SERVICE_ENDPOINT_NAME, e.ConfigureWebService.Url))
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError");
                        // A null channel means none could be created for the URL; the error names
                        // the URL and no call is made.
                        if (service == null)
                        {
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }

                        string waitLabel = ResourceUtil.GetResource(_resourceManager, "msgDeIdentificationControlConfigureWebService_ExportDeIdentificationRules");
                        // Each catch below hides the wait icon before showing its message, because
                        // its return skips the HideWaitIcon after the try.
                        _view.ShowWaitIcon(waitLabel);
                        try
                        {
                            // The settings are taken from the child presenter at the moment of
                            // export and sent in one call; the channel was built for
                            // ICloakService, so the cast yields the service proxy.
                            DeIdentificationSettings deIdentificationSettings = _deIdentifierPresenter.GetDeIdentificationSettings();
                            (service as ICloakService).SetXmlDeIdentificationSettings(deIdentificationSettings);
                            // Reached only when the call returned, so a URL is remembered only
                            // after the service accepted the request.
                            SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                        }
                        catch (EndpointNotFoundException)
                        {
                            // The service could not be reached at this URL; the message names the
                            // URL and nothing is stored.
                            _view.HideWaitIcon();
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebService_NotFound"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }
                        catch (GenericException ex)
                        {
                            // Only this handler catches GenericException; the exception's own
                            // title and message replace the shared connection title.
                            _view.HideWaitIcon();
                            _view.ShowError(new ErrorMessage(ErrorType.System, ex.Title, ex.Message));
                            return;
                        }
                        catch (FaultException<ServiceFault> fault)
                        {
                            // A fault declared by the service contract; its message is embedded in
                            // the export error text.
                            _view.HideWaitIcon();
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotExportDeIdentificationRulesError"), fault.Message);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }
                        // Success path: the wait icon is hidden here and nothing else is shown.
                        _view.HideWaitIcon();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void ConfigureWebServicePresenter_ResetToDefault_Clicked(object sender, ConfigureWebServiceEventArgs e)
        {
            try
            {
                if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
                {
                    using (IClientChannel service = NetworkUtil.GetClientChannel<ICloakService>(WEB_SERVICE_ENDPOINT_NAME, e.ConfigureWebService.Url))
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError");
                        if (service == null)
                        {
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }

                        string waitLabel = ResourceUtil.GetResource(_resourceManager, "msgDeIdentificationControlConfigureWebService_ResetToDefault");
                        // Same channel, wait icon and error handling as the export handler,
                        // without the GenericException case.
                        _view.ShowWaitIcon(waitLabel);
                        try
                        {
                            (service as ICloakService).ResetToDefault();
                            // Stored only after the reset call completed.
                            SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                        }
                        catch (EndpointNotFoundException)
                        {
                            _view.HideWaitIcon();
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebService_NotFound"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }
                        catch (FaultException<ServiceFault> fault)
                        {
                            _view.HideWaitIcon();
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotResetToDefault"), fault.Message);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }
                        _view.HideWaitIcon();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void ConfigureWebServicePresenter_ClearCache_Clicked(object sender, ConfigureWebServiceEventArgs e)
        {
            try
            {
                if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
                {
                    using (IClientChannel service = NetworkUtil.GetClientChannel<ICloakService>(WEB_SERVICE_ENDPOINT_NAME, e.ConfigureWebService.Url))
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError");
                        if (service == null)
                        {
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }

                        string waitLabel = ResourceUtil.GetResource(_resourceManager, "msgDeIdentificationControlConfigureWebService_ClearCache");
                        // Same pattern as the reset handler; only the called operation and the
                        // message resources differ.
                        _view.ShowWaitIcon(waitLabel);
                        try
                        {
                            (service as ICloakService).ClearCache();
                            SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                        }
                        catch (EndpointNotFoundException)
                        {
                            _view.HideWaitIcon();
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebService_NotFound"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }
                        catch (FaultException<ServiceFault> fault)
                        {
                            _view.HideWaitIcon();
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotClearCache"), fault.Message);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }
                        _view.HideWaitIcon();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void ConfigureWebServicePresenter_GetStatistics_Clicked(object sender, ConfigureWebServiceEventArgs e)
        {
            try
            {
                if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
                {
                    using (IClientChannel service = NetworkUtil.GetClientChannel<ICloakService>(WEB_SERVICE_ENDPOINT_NAME, e.ConfigureWebService.Url))
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError");
                        if (service == null)
                        {
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }

                        string waitLabel = ResourceUtil.GetResource(_resourceManager, "msgDeIdentificationControlConfigureWebService_GetStatistics");
                        _view.ShowWaitIcon(waitLabel);
                        try
                        {
                            // The result is wrapped in a model for the statistics view.
                            GetStatisticsResult result = (service as ICloakService).GetStatistics();
                            // A null result shows nothing and leaves the stored URL unchanged,
                            // though the wait icon is still hidden below.
                            if (result != null)
                            {
                                _view.ShowWebServiceStatistics(new WebServiceStatisticsModel(result));
                                SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                            }
                        }
                        catch (EndpointNotFoundException)
                        {
                            _view.HideWaitIcon();
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebService_NotFound"), e.ConfigureWebService.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }
                        catch (FaultException<ServiceFault> fault)
                        {
                            _view.HideWaitIcon();
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationControlConfigureWebServiceCannotGetStatistics"), fault.Message);
                            _view.ShowError(new ErrorMessage(ErrorType.System, title, message));
                            return;
                        }
                        _view.HideWaitIcon();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void ConfigureWebServicePresenter_ManageLicense_Clicked(object sender, ConfigureWebServiceEventArgs e)
        {
            try
            {
                // No service call is made here; the license dialog receives the whole
                // configuration, and the URL is stored after that dialog is shown.
                if (e != null && e.ConfigureWebService != null && !string.IsNullOrEmpty(e.ConfigureWebService.Url))
                {
                    _view.ShowManageWebServiceLicense(e.ConfigureWebService);
                    SaveConfigureWebServiceUrl(e.ConfigureWebService.Url);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void OptionPresenter_Closed(object sender, OptionClosedEventArgs e)
        {
            try
            {
                // OpenOption subscribes on every call, so the handler detaches itself from the
                // presenter that closed.
                OptionPresenter presenter = sender as OptionPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= OptionPresenter_Closed;
                }

                // The child presenter reloads its configuration only when the options dialog
                // reports a change.
                if (e.OptionChanged)
                {
                    _deIdentifierPresenter.RefreshConfiguration();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        /// <summary>
        /// Raises the <c>Closed</c> event.
        /// </summary>
        /// <param name="e">An <c>EventArgs</c> that contains the event data.</param>
        protected void OnClosed(EventArgs e)
        {
            // With no subscribers nothing is raised.
            if (Closed != null)
            {
                Closed(this, e);
            }
        }

        private OpenSaveEntry GetOpenEntry(string path)
        {
            // Stays null when the lookup throws a GenericException; other exceptions propagate to
            // the calling handler.
            OpenSaveEntry entry = null;

            try
            {
                // The loading icon is hidden on both the success path and the GenericException
                // path.
                _view.ShowLoadingIcon();
                entry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(path);
                _view.HideLoadingIcon();
            }
            catch (GenericException ex)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.System, ex.Title, ex.Message));
            }

            return entry;
        }

        private void SaveConfigureWebServiceUrl(string url)
        {
            try
            {
                // Written into the shared application settings and saved at once, so the next
                // dialog opening prefills this URL; a failure here is reported, but the service
                // call already made is not undone.
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.DeIdentificationControlWebServiceUrl, url);
                ApplicationContext.Instance.SaveAppSettings();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        private void OpenOption()
        {
            // Shows the options dialog and listens for its close; OptionPresenter_Closed removes
            // the subscription again.
            _view.ShowOption().Closed += OptionPresenter_Closed;
        }

        private void ManageDeIdentificationSettingsChanged(bool isChanged)
        {
            // Keeps the field and the view's change indicator in step; the closing prompt reads
            // this field.
            _deIdentificationSettingsChanged = isChanged;
            _view.UpdateChangeStatus(isChanged);
        }
    }
}
