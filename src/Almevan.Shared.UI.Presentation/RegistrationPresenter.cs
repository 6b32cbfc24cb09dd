/*
 * Drives the registration dialog in two modes: activation, where the contact details are sent
 * through the adapter and the returned key is written locally, and manual entry, where a typed key
 * is checked against the email. The constructor fixes the starting mode and the reason shown.
 * RegisterView must then be called: it subscribes the view's events, fills a new RegistrationModel
 * and sets the button states. Each Registration_DataChanged from the view recomputes which buttons
 * are enabled. Both paths end in CloseIfLicenseValid, which closes the dialog with OK only when
 * RegistrationUtil.ValidateLicenseInfo succeeds.
 */
using System;
using System.Resources;
using Almevan.ServerAdapter;
using Almevan.Server.License.Interface;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter of the registration dialog: activates the licence through the licence service, or validates a key
    /// the user enters against the local licence file. The dialog closes with OK only when the local licence is valid.
    /// </summary>
    public class RegistrationPresenter : PresenterBase
    {
        #region Variables

        /// <summary>
        /// This is fixed at construction; clicking EnterLicenseKey switches the view into key entry
        /// but leaves this field unchanged.
        /// </summary>
        private readonly bool _enterLicenseKey;
        /// <summary>
        /// The enum's name is appended to a resource key, so a value named X reads the text
        /// "lblRegistrationErrorType_X".
        /// </summary>
        private readonly RegistrationErrorType _registrationErrorType;
        private IRegistrationView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RegistrationPresenter"/> class.
        /// </summary>
        /// <param name="enterLicenseKey">if set to <c>true</c> the dialog opens on the entry of a licence key.</param>
        /// <param name="registrationErrorType">Why the registration is asked.</param>
        public RegistrationPresenter(bool enterLicenseKey, RegistrationErrorType registrationErrorType)
        {
            _enterLicenseKey = enterLicenseKey;
            _registrationErrorType = registrationErrorType;
        }

        #endregion

        #region Methods

        public void RegisterView(IRegistrationView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.Registration_DataChanged += View_Registration_DataChanged;
                _view.EnterLicenseKey_Clicked += View_EnterLicenseKey_Clicked;
                _view.Activate_Clicked += View_Activate_Clicked;
                _view.ValidateKey_Clicked += View_ValidateKey_Clicked;

                // The two modes exclude each other: enabling key entry disables the registration
                // fields, and disabling it enables them.
                _view.EnterLicenseKeyEnabled = _enterLicenseKey;
                _view.RegistrationEnabled = !_enterLicenseKey;
                // The model is new, so nothing is subscribed to it while the initializer sets its
                // properties, and no DataChanged reaches the presenter from these assignments.
                _view.RegistrationData = new RegistrationModel
                {
                    Description = ResourceUtil.GetResource(_resourceManager, "lblRegistrationErrorType_" + _registrationErrorType),
                    Email = RegistrationUtil.FindEmail(),
                    FirstName = RegistrationUtil.FindFirstName(),
                    LastName = RegistrationUtil.FindLastName(),
                    Organization = RegistrationUtil.FindOrganization(),
                    LocalMachineId = RegistrationUtil.GetMachineIdWithDate()
                };

                // The buttons are computed explicitly here, because filling the model above
                // triggered no update.
                UpdateButtons();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.Registration_DataChanged -= View_Registration_DataChanged;
                _view.EnterLicenseKey_Clicked -= View_EnterLicenseKey_Clicked;
                _view.Activate_Clicked -= View_Activate_Clicked;
                _view.ValidateKey_Clicked -= View_ValidateKey_Clicked;
            }
        }

        private void UpdateButtons()
        {
            RegistrationModel data = _view.RegistrationData;
            // Activate needs all four contact fields to be non-empty; the email format is checked
            // only when Activate is clicked. ValidateKey needs an email and a key that passes the
            // structure check.
            _view.ActivateEnabled = data != null && !string.IsNullOrEmpty(data.Email) && !string.IsNullOrEmpty(data.FirstName)
                                    && !string.IsNullOrEmpty(data.LastName) && !string.IsNullOrEmpty(data.Organization);
            _view.ValidateKeyEnabled = data != null && !string.IsNullOrEmpty(data.Email)
                                       && RegistrationUtil.ValidateLicenseKeyStructure(data.RegistrationKey);
        }

        /// <summary>
        /// Closes the dialog with OK when the local licence is valid; otherwise tells why.
        /// </summary>
        private void CloseIfLicenseValid(string titleResource, string messageResource)
        {
            // The out parameter carries the reason for a failure, which picks the error text
            // below.
            RegistrationErrorType registrationErrorType;
            if (RegistrationUtil.ValidateLicenseInfo(out registrationErrorType))
            {
                _view.ShowInformation(new InformationMessage(ResourceUtil.GetResource(_resourceManager, titleResource),
                                                             ResourceUtil.GetResource(_resourceManager, messageResource)));
                _view.CloseRegistrationOK();
            }
            else
            {
                // On failure the dialog stays open and shows the text for the returned reason.
                _view.ShowError(new ErrorMessage(ErrorType.Dialog,
                                                 ResourceUtil.GetResource(_resourceManager, "ttlRegistrationview_ValidateKey_ClickedError"),
                                                 ResourceUtil.GetResource(_resourceManager, "lblRegistrationErrorType_" + registrationErrorType), null));
            }
        }

        private void ShowActivateError(string resourceSuffix, Exception exception)
        {
            RegistrationModel data = _view.RegistrationData;
            // The keys are built from a prefix and a suffix: "Expired" reads
            // "ttlRegistrationActivateExpired" and "lblRegistrationActivateExpired". The format
            // fills {0} with the email and {1} with an empty string.
            _view.ShowError(new ErrorMessage(ErrorType.Dialog,
                                             ResourceUtil.GetResource(_resourceManager, "ttlRegistrationActivate" + resourceSuffix),
                                             string.Format(ResourceUtil.GetResource(_resourceManager, "lblRegistrationActivate" + resourceSuffix), data.Email, string.Empty),
                                             exception));
        }

        #endregion

        #region Handlers

        private void View_Registration_DataChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateButtons();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_EnterLicenseKey_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Switches to key entry and recomputes the buttons, since ValidateKey depends on
                // the key field.
                _view.EnterLicenseKeyEnabled = true;
                _view.RegistrationEnabled = false;
                UpdateButtons();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Asks the licence service for a licence and keeps its answer as it comes.
        /// </summary>
        private void View_Activate_Clicked(object sender, EventArgs e)
        {
            RegistrationModel data = _view.RegistrationData;

            // The email format is checked before any call to the adapter; on an invalid address a
            // warning is shown and the dialog stays open.
            if (!FormatUtil.IsValidEmail(data.Email))
            {
                _view.ShowWarning(new WarningMessage(ResourceUtil.GetResource(_resourceManager, "ttlRegistrationInvalidEmailAddress"),
                                                     ResourceUtil.GetResource(_resourceManager, "lblRegistrationInvalidEmailAddress")));
                return;
            }

            try
            {
                _view.ShowLoadingIcon();
                // The returned key is stored with the machine id and the email before
                // CloseIfLicenseValid checks the licence.
                string licenseKey = Adapter.Instance.Activate(data.Email, data.FirstName, data.LastName, data.Organization);
                RegistrationUtil.WriteRegistrationInfo(data.LocalMachineId, licenseKey, data.Email);
                // The loading icon is hidden on each path: here on success, and at the start of
                // both catch blocks.
                _view.HideLoadingIcon();

                CloseIfLicenseValid("ttlRegistrationActivateSucceeded", "lblRegistrationActivateSucceeded");
            }
            catch (LicenseServerAdapterException ex)
            {
                _view.HideLoadingIcon();
                // Each known server error maps to a resource suffix; any other error type falls to
                // "InvalidRequest".
                switch (ex.ErrorType)
                {
                    case ServerExceptionType.UnreachableServer:
                        ShowActivateError("ServerUnreachable", ex);
                        break;
                    case ServerExceptionType.Expired:
                        ShowActivateError("Expired", ex);
                        break;
                    case ServerExceptionType.UpdateNeeded:
                        ShowActivateError("UpdateNeeded", ex);
                        break;
                    case ServerExceptionType.UnauthorizedConnector:
                        ShowActivateError("UnauthorizedConnector", ex);
                        break;
                    case ServerExceptionType.UpgradeExpired:
                        ShowActivateError("UpgradeExpired", ex);
                        break;
                    case ServerExceptionType.EnterKeyManually:
                        ShowActivateError("EnterKeyManually", ex);
                        // Besides the error, this case reuses the click handler to switch the
                        // dialog into key entry.
                        View_EnterLicenseKey_Clicked(sender, e);
                        break;
                    default:
                        ShowActivateError("InvalidRequest", ex);
                        break;
                }
            }
            catch (Exception ex)
            {
                _view.HideLoadingIcon();
                // Other failures show the exception's own message under a general title.
                _view.ShowError(new ErrorMessage(ErrorType.Dialog, ResourceUtil.GetResource(_resourceManager, "ttlRegistrationview_Activate_ClickedError"), ex.Message, ex));
            }
        }

        /// <summary>
        /// Checks the key entered against the local licence file.
        /// </summary>
        private void View_ValidateKey_Clicked(object sender, EventArgs e)
        {
            RegistrationModel data = _view.RegistrationData;

            try
            {
                // ValidateLicenseKey reports a bad key by throwing; any exception shows the
                // failure message and returns before the licence check.
                RegistrationUtil.ValidateLicenseKey(data.RegistrationKey, data.Email);
            }
            catch (Exception ex)
            {
                _view.ShowError(new ErrorMessage(ErrorType.Dialog,
                                                 ResourceUtil.GetResource(_resourceManager, "ttlRegistrationValidateKeyOnServerFailed"),
                                                 ResourceUtil.GetResource(_resourceManager, "lblRegistrationValidateKeyOnServerFailed"), ex));
                return;
            }

            // A separate try sends a failure of the licence check itself to ManageException, so it
            // is not shown as a key validation failure.
            try
            {
                CloseIfLicenseValid("ttlRegistrationValidateKeySucceeded", "lblRegistrationValidateKeySucceeded");
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        #endregion
    }
}
