/*
 * Shows and edits the signed-in server user's profile. RegisterView fills the view with a copy of
 * the user held by the server adapter, when one is available. Update sends first name, last name
 * and organization to the server only if one of them differs from the adapter's copy. Whether or
 * not anything was sent, it then raises UserAccount_Changed with the view's user and closes the
 * view. Cancel closes the view without raising the event, and Change Password hands off to
 * ShowServerChangePassword.
 */
using Almevan.Server.Interface;
using Almevan.ServerAdapter;
using Almevan.Shared.Util;
using System;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation {
    public class ServerUserAccountPresenter : PresenterBase {
        private IServerUserAccountView _view;
        private System.Resources.ResourceManager _resourceManager;

        public event EventHandler<ServerUserAccountEventArgs> UserAccount_Changed;

        public void RegisterView(IServerUserAccountView view, System.Resources.ResourceManager resourceManager) {
            try {
                base.RegisterView(view, resourceManager);

                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.Update_Clicked += View_Update_Clicked;
                    _view.ChangePassword_Clicked += View_ChangePassword_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;

                    // Without adapter info or a user, the view is left without a user model.
                    if ((Adapter.Instance.Info != null) && (Adapter.Instance.Info.User != null)) {
                        _view.User = new UserEntryModel(new User(Adapter.Instance.Info.User), false, false, true);
                    }
                }
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        public void UnregisterView() {
            try {
                if (_view != null) {
                    _view.Update_Clicked -= View_Update_Clicked;
                    _view.ChangePassword_Clicked -= View_ChangePassword_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }
            catch { }
        }

        private void View_Update_Clicked(object sender, EventArgs e) {
            try {
                // Compared with the adapter's current user. For example, if only the organization
                // was edited, the condition is true and the profile update is sent.
                var serverUser = Adapter.Instance.Info.User;
                if ((_view.User.FirstName != serverUser.FirstName) ||
                    (_view.User.LastName != serverUser.LastName) ||
                    (_view.User.Organization != serverUser.Organization)) {

                    _view.ShowSavingIcon();
                    // If this call throws, the saving icon stays visible, the event is not raised
                    // and the view stays open; the exception goes to ManageException.
                    Adapter.Instance.UpdateUserProfile(_view.User.FirstName, _view.User.LastName, _view.User.Organization);

                    _view.HideSavingIcon();
                }

                // Raised even when nothing changed, so listeners receive the view's user in both
                // cases.
                OnUserAccount_Changed(this, new ServerUserAccountEventArgs(_view.User));

                _view.CloseServerUserAccount();
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void View_ChangePassword_Clicked(object sender, EventArgs e) {
            try {
                ShowServerChangePassword();
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e) {
            try {
                _view.CloseServerUserAccount();
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        protected void OnUserAccount_Changed(object sender, ServerUserAccountEventArgs e) {
            if (UserAccount_Changed != null) {
                UserAccount_Changed(sender, e);
            }
        }
    }
}
