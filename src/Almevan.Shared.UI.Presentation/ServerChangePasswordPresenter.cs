/*
 * Validates and submits a server password change that the user enters in a dialog view.
 * RegisterView subscribes to OK and Cancel and gives the view a new ServerChangePasswordModel. The
 * OK handler later reads the old, new and confirm values from that model. On OK the input is
 * checked locally, then the old password is set on the shared Adapter.Instance and ChangePassword
 * is called. The outcome is shown through the view and reported through PasswordChanged, while
 * Cancel only closes the dialog.
 */
using System;
using System.Resources;
using Almevan.Server.Interface;
using Almevan.ServerAdapter;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class ServerChangePasswordPresenter : PresenterBase
    {
        private IServerChangePasswordView _view;
        private ResourceManager _resourceManager;

        public event EventHandler<ServerChangePasswordEventArgs> PasswordChanged;

        public void RegisterView(IServerChangePasswordView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.Ok_Clicked += View_Ok_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;

                // Each registration gets a new model, so values from an earlier use of the view
                // are not carried into this one.
                _view.ServerChangePasswordData = new ServerChangePasswordModel();
            }
            catch (Exception Ex)
            {
                ManageException(ErrorType.Operation, Ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // Method-group removal matches the handlers added in RegisterView; any failure
                    // during unsubscription is discarded.
                    _view.Ok_Clicked -= View_Ok_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }
            catch
            {
            }
        }

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The confirmation match is checked before the format rules, so a mismatch is
                // reported even when the new password is also too short; both checks return early,
                // leaving the dialog open and raising no PasswordChanged.
                if (_view.ServerChangePasswordData.NewPassword != _view.ServerChangePasswordData.ConfirmPassword)
                {
                    String title = ResourceUtil.GetResource(_resourceManager, "ttlServerChangePasswordDifferentConfirmPasswordError");
                    String message = ResourceUtil.GetResource(_resourceManager, "lblServerChangePasswordDifferentConfirmPasswordError");
                    _view.ShowError(new ErrorMessage(ErrorType.FunctionalWarning, title, message));
                    return;
                }

                // Accepted passwords are 8 to 15 characters inclusive with no space: 8 and 15
                // pass, 7 and 16 fail, and a 10-character value containing a space fails. A null
                // NewPassword that matches a null ConfirmPassword reaches Length and throws, and
                // the outer catch sends that to ManageException.
                if (_view.ServerChangePasswordData.NewPassword.Length < 8 || _view.ServerChangePasswordData.NewPassword.Length > 15 || _view.ServerChangePasswordData.NewPassword.Contains(" "))
                {
                    String title = ResourceUtil.GetResource(_resourceManager, "ttlServerChangePasswordValueError");
                    String message = ResourceUtil.GetResource(_resourceManager, "lblServerChangePasswordValueError");
                    _view.ShowError(new ErrorMessage(ErrorType.FunctionalWarning, title, message));
                    return;
                }

                try
                {
                    // The shared adapter is given the old password and switched to server use
                    // before ChangePassword is called.
                    Adapter.Instance.SetPassword(_view.ServerChangePasswordData.OldPassword);
                    Adapter.Instance.SetUseServer(true);
                    bool result = Adapter.Instance.ChangePassword(_view.ServerChangePasswordData.NewPassword);
                    // A false result shows nothing, raises no event and leaves the dialog open.
                    if (result)
                    {
                        // After success the adapter keeps the new password for its later calls.
                        Adapter.Instance.SetPassword(_view.ServerChangePasswordData.NewPassword);
                        String title = ResourceUtil.GetResource(_resourceManager, "ttlServerChangePasswordSuccess");
                        String message = ResourceUtil.GetResource(_resourceManager, "lblServerChangePasswordSuccess");
                        _view.ShowInformation(new InformationMessage(title, message));

                        // On success the steps run in this order: adapter updated, information
                        // shown, PasswordChanged raised with both passwords and a true flag, and
                        // then the dialog closed.
                        var eventArgs = new ServerChangePasswordEventArgs(_view.ServerChangePasswordData.OldPassword, _view.ServerChangePasswordData.NewPassword, true);
                        OnPasswordChanged(this, eventArgs);
                        _view.CloseServerChangePassword();
                    }
                }
                catch (ServerAdapterException adpEx)
                {
                    // Unauthorized and expired-session errors close the dialog. Unreachable-server
                    // and other errors leave it open so the user can try again, and only the last
                    // case adds the adapter message and exception to the error.
                    if (adpEx.ErrorType == ServerExceptionType.UnauthorizedUser)
                    {
                        String title = ResourceUtil.GetResource(_resourceManager, "ttlServerChangePasswordUnauthorized");
                        String message = ResourceUtil.GetResource(_resourceManager, "lblServerChangePasswordUnauthorized");
                        _view.ShowError(new ErrorMessage(ErrorType.FunctionalWarning, title, message));
                        _view.CloseServerChangePassword();
                    }
                    else if (adpEx.ErrorType == ServerExceptionType.SessionHaveExpired)
                    {
                        String title = ResourceUtil.GetResource(_resourceManager, "ttlServerChangePasswordSessionExpired");
                        String message = ResourceUtil.GetResource(_resourceManager, "lblServerChangePasswordSessionExpired");
                        _view.ShowError(new ErrorMessage(ErrorType.FunctionalWarning, title, message));
                        _view.CloseServerChangePassword();
                    }
                    else if (adpEx.ErrorType == ServerExceptionType.UnreachableServer)
                    {
                        String title = ResourceUtil.GetResource(_resourceManager, "ttlServerChangePasswordUnreachableServer");
                        String message = ResourceUtil.GetResource(_resourceManager, "lblServerChangePasswordUnreachableServer");
                        _view.ShowError(new ErrorMessage(ErrorType.FunctionalWarning, title, message));
                    }
                    else
                    {
                        String title = ResourceUtil.GetResource(_resourceManager, "ttlServerChangePasswordError");
                        String message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblServerChangePasswordError"), adpEx.Message);
                        _view.ShowError(new ErrorMessage(ErrorType.FunctionalWarning, title, message, adpEx));
                    }

                    // Every ServerAdapterException branch ends by raising PasswordChanged with
                    // failure-only args; any other exception skips this and goes to
                    // ManageException.
                    var eventArgs = new ServerChangePasswordEventArgs(false);
                    OnPasswordChanged(this, eventArgs);
                }
            }
            catch (Exception Ex)
            {
                ManageException(ErrorType.Operation, Ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseServerChangePassword();
            }
            catch (Exception Ex)
            {
                ManageException(ErrorType.Operation, Ex);
            }
        }

        /// <summary>
        /// The sender parameter is ignored, and subscribers always receive this presenter as
        /// sender.
        /// </summary>
        private void OnPasswordChanged(object sender, ServerChangePasswordEventArgs e)
        {
            if (PasswordChanged != null)
            {
                PasswordChanged(this, e);
            }
        }
    }
}
