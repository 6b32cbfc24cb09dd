/*
 * Drives a license management view for a remote service. Registering a view wires four view events
 * to handlers and immediately fetches the current server license through a client channel built
 * from the model's URL. Validate sends the key entered in the view to the service and, on success,
 * fetches the license again. Send starts a formatted resource string carrying the server id, and
 * Renew and Close hand off to the view. RegisterView must succeed before any handler runs, since
 * the handlers rely on _view and _resourceManager. Each event handler routes exceptions it does
 * not handle itself to base.ManageException as Unexpected.
 */
using Almevan.Shared.HL7.WebService.Interface;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class ManageWebServiceLicensePresenter : PresenterBase
    {
        /// <summary>
        /// Endpoint configuration name given to NetworkUtil.GetClientChannel together with the
        /// model URL, in both places where a channel is requested.
        /// </summary>
        const string WEB_SERVICE_ENDPOINT_NAME = "WebService.Interface.IHL7Service";

        /// <summary>
        /// Null until RegisterView sees IsViewRegistered. Handlers read it without a null check
        /// because they are only attached after it is set.
        /// </summary>
        IManageWebServiceLicenseView _view;
        ResourceManager _resourceManager;
        /// <summary>
        /// Supplied by the constructor and possibly null. Every read of it checks for null first.
        /// </summary>
        ConfigureWebServiceModel _data;

        public ManageWebServiceLicensePresenter(ConfigureWebServiceModel data)
        {
            this._data = data;
        }

        public void RegisterView(IManageWebServiceLicenseView view, ResourceManager resourceManager)
        {
            try
            {
                // The base class decides whether the view is accepted. A refused view gets no
                // fields set, no event handlers and no license fetch.
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    this._view.Validate_Clicked += new EventHandler<EventArgs>(View_Validate_Clicked);
                    this._view.Close_Clicked += new EventHandler<EventArgs>(View_Close_Clicked);
                    this._view.Renew_Clicked += new EventHandler(View_Renew_Clicked);
                    this._view.Send_Clicked += view_Send_Clicked;
                    // Runs after the handlers are attached, so the view is already wired when the
                    // fetch shows errors or closes it. Exceptions that RefreshServerLicense does
                    // not catch land in the catch below.
                    RefreshServerLicense();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // Removing a freshly created delegate works because delegate equality compares
                    // target and method, so this detaches the handler added in RegisterView.
                    this._view.Validate_Clicked -= new EventHandler<EventArgs>(View_Validate_Clicked);
                    this._view.Close_Clicked -= new EventHandler<EventArgs>(View_Close_Clicked);
                    this._view.Renew_Clicked -= new EventHandler(View_Renew_Clicked);
                    this._view.Send_Clicked -= view_Send_Clicked;
                }
            }
            catch
            {
            }
        }

        void View_Validate_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens, and no message is shown, unless there is a model, a non-empty
                // URL, and the view's license allows validation.
                if (_data != null && !String.IsNullOrEmpty(_data.Url) && _view.ServiceLicense.IsValidateEnabled)
                {
                    using (var iHL7Service = NetworkUtil.GetClientChannel<IHL7Service>(WEB_SERVICE_ENDPOINT_NAME, _data.Url))
                    {
                        // This title is reused for the connection error and for both set-license
                        // failure messages. It is replaced only on success.
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError");

                        // A null channel means none could be created. The URL is formatted into
                        // the resource text so the user sees which address failed.
                        if (iHL7Service == null)
                        {
                            string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError"), _data.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.User, title, message, null));
                        }
                        else
                        {
                            string message = ResourceUtil.GetResource(_resourceManager, "msgHL7MessageValidation_ConfigureWebService_GetServerLicense");
                            _view.ShowWaitIcon(message);

                            try
                            {
                                var result = (iHL7Service as IHL7Service).SetServerLicense(new SetServerLicenseParam(_view.ServiceLicense.NewKey));
                                // The wait icon is hidden before either outcome message is shown.
                                // The fault catch below hides it separately.
                                _view.HideWaitIcon();

                                if (result.Succeeded)
                                {
                                    // The license is refreshed before the success message, so the
                                    // view already shows the server's new license. The refresh
                                    // shows and hides its own wait icon.
                                    RefreshServerLicense();
                                    title = ResourceUtil.GetResource(_resourceManager, "ttlManageWebServiceLicense_SetServerLicenseSucceeded");
                                    string succeededMsg = ResourceUtil.GetResource(_resourceManager, "lblManageWebServiceLicense_SetServerLicenseSucceeded");
                                    _view.ShowInformation(new InformationMessage(title, succeededMsg));
                                }
                                else
                                {
                                    // The service's ErrorMessage fills the placeholder of the
                                    // failure text. For example, a result with ErrorMessage
                                    // "expired" yields that resource text with "expired" inserted.
                                    string setKeyFailedMsg = String.Format(ResourceUtil.GetResource(_resourceManager, "lblManageWebServiceLicense_SetServerLicenseFailed"), result.ErrorMessage);
                                    _view.ShowError(new ErrorMessage(ErrorType.User, title, setKeyFailedMsg, null));
                                }
                            }
                            catch (System.ServiceModel.FaultException<ServiceFault> serviceFault)
                            {
                                _view.HideWaitIcon();
                                string setKeyFailedMsg = String.Format(ResourceUtil.GetResource(_resourceManager, "lblManageWebServiceLicense_SetServerLicenseFailed"), serviceFault.Message);
                                _view.ShowError(new ErrorMessage(ErrorType.User, title, setKeyFailedMsg, null));
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        void View_Close_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseManageWebServiceLicense();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        void View_Renew_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowRenewal();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        void view_Send_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A license on the view means one was fetched earlier, so its server id can be
                // formatted into the resource string passed to Process.Start.
                if (_view.ServiceLicense != null)
                {
                    Process.Start(String.Format(ResourceUtil.GetResource(_resourceManager, "registerCloakWebServiceByMail"), _view.ServiceLicense.ServerId));
                }
                else
                {
                    // When there is no model, the literal "url" takes the place of the address in
                    // the connection error text.
                    string serverUrl = _data != null ? _data.Url : "url";

                    string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError");
                    string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError"), serverUrl);
                    _view.ShowError(new ErrorMessage(ErrorType.User, title, message, null));
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        /// <summary>
        /// Fetches the server's license and, when the service returns one, wraps it in a
        /// ManageWebServiceLicenseModel on the view. If the result or its license is null, the
        /// view's license is left as it was. Only the two service exceptions below are caught here,
        /// so callers' catch blocks handle the rest.
        /// </summary>
        void RefreshServerLicense()
        {
            if (_data != null && !String.IsNullOrEmpty(_data.Url))
            {
                using (var iHL7Service = NetworkUtil.GetClientChannel<IHL7Service>(WEB_SERVICE_ENDPOINT_NAME, _data.Url))
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError");

                    // Same connection error as in Validate, with the URL filled into the message.
                    if (iHL7Service == null)
                    {
                        string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError"), _data.Url);
                        _view.ShowError(new ErrorMessage(ErrorType.User, title, message, null));
                    }
                    else
                    {
                        string message = ResourceUtil.GetResource(_resourceManager, "msgHL7MessageValidation_ConfigureWebService_GetServerLicense");
                        _view.ShowWaitIcon(message);

                        try
                        {
                            var getResult = (iHL7Service as IHL7Service).GetServerLicense(new GetServerLicenseParam());
                            if (getResult != null && getResult.ServerLicense != null)
                            {
                                _view.ServiceLicense = new ManageWebServiceLicenseModel(getResult.ServerLicense);
                            }
                        }
                        catch (System.ServiceModel.EndpointNotFoundException)
                        {
                            _view.HideWaitIcon();
                            string noRespondingMessage = String.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidation_ConfigureWebServiceCannotConnectToWebServiceError"), _data.Url);
                            _view.ShowError(new ErrorMessage(ErrorType.User, title, noRespondingMessage, null));
                            _view.CloseManageWebServiceLicense();
                            return;
                        }
                        catch (System.ServiceModel.FaultException<ServiceFault> serviceFault)
                        {
                            _view.HideWaitIcon();
                            string noRespondingMessage = String.Format(ResourceUtil.GetResource(_resourceManager, "lblManageWebServiceLicense_CannotGetServerLicense"), serviceFault.Message);
                            _view.ShowError(new ErrorMessage(ErrorType.User, title, noRespondingMessage, null));
                            return;
                        }

                        // Normal path only. Both catch blocks hide the wait icon themselves before
                        // returning.
                        _view.HideWaitIcon();
                    }
                }
            }
        }
    }
}
