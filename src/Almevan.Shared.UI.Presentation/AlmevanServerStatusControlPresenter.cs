/*
 * Presenter for a server status control that relays the view's login, logout, open-library and
 * manage-library clicks to its own public events, and keeps the view's connection flag in step
 * with the shared Adapter.Instance. RegisterView must run first: it stores the view, wires the
 * view handlers and the adapter's ConnectionStatusChanged handler, then pushes the current status
 * once. UnregisterView detaches those same handlers. Login clicks are forwarded only while the
 * adapter reports no connection, and user-account clicks are handled here through
 * ShowServerUserAccount instead of being relayed.
 */
using System;
using System.Resources;
using System.Windows.Forms;

using Almevan.ServerAdapter;

namespace Almevan.Shared.UI.Presentation
{
    public class AlmevanServerStatusControlPresenter : PresenterBase
    {
        #region Events
        public event EventHandler<EventArgs> Login_Clicked;
        public event EventHandler<EventArgs> Logout_Clicked;
        public event EventHandler<EventArgs> OpenLibrary_Clicked;
        public event EventHandler<EventArgs> ManageLibrary_Clicked;
        #endregion

        #region Fields
        private IAlmevanServerStatusControlView _view;
        private ResourceManager _resourceManager;
        #endregion

        #region public methods
        #region RegisterView
        public void RegisterView(IAlmevanServerStatusControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // The base call decides whether the view is accepted; if it is not, nothing is
                // stored or subscribed, and a later UnregisterView finds _view null and skips the
                // view handlers.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // events sub
                    _view.Login_Clicked += View_Login_Clicked;
                    _view.UserAccount_Clicked += View_UserAccount_Clicked;
                    _view.OpenLibrary_Clicked += View_OpenLibrary_Clicked;
                    _view.ManageLibrary_Clicked += View_ManageLibrary_Clicked;
                    _view.Logout_Clicked += View_Logout_Clicked;
                    // Subscribed only after _view is set, because the status handler reads _view.
                    Adapter.Instance.ConnectionStatusChanged += ServerAdapter_ConnectionStatusChanged;

                    // Pushes the current state at once, so the view does not wait for the
                    // adapter's next change to show it.
                    UpdateAlmevanServerStatus();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region UnregisterView
        public void UnregisterView()
        {
            // Exceptions while unsubscribing are discarded by the empty catch rather than passed
            // to ManageException.
            try
            {
                if (_view != null)
                {
                    // events unsub
                    _view.Login_Clicked -= View_Login_Clicked;
                    _view.UserAccount_Clicked -= View_UserAccount_Clicked;
                    _view.OpenLibrary_Clicked -= View_OpenLibrary_Clicked;
                    _view.ManageLibrary_Clicked -= View_ManageLibrary_Clicked;
                    _view.Logout_Clicked -= View_Logout_Clicked;
                }
                // Runs outside the null check; removing a handler that was never added leaves a C#
                // event unchanged.
                Adapter.Instance.ConnectionStatusChanged -= ServerAdapter_ConnectionStatusChanged;
            }
            catch
            {
            }
        }
        #endregion
        #endregion

        #region private methods
        #region View_Login_Clicked
        private void View_Login_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A click while connected is dropped, so subscribers see no login request during
                // an active session.
                if (!Adapter.Instance.IsConnected)
                {
                    Login_Clicked?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region View_UserAccount_Clicked
        private void View_UserAccount_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Handled inside the presenter; there is no public event for the user-account
                // click.
                ShowServerUserAccount();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region View_OpenLibrary_Clicked
        private void View_OpenLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                OpenLibrary_Clicked?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region View_ManageLibrary_Clicked
        private void View_ManageLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                ManageLibrary_Clicked?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region View_Logout_Clicked
        private void View_Logout_Clicked(object sender, EventArgs e)
        {
            try
            {
                Logout_Clicked?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region ServerAdapter_ConnectionStatusChanged
        private void ServerAdapter_ConnectionStatusChanged(object sender, EventArgs e)
        {
            try
            {
                // Reads the adapter rather than the event arguments, so the view shows IsConnected
                // as it is at refresh time.
                UpdateAlmevanServerStatus();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region UpdateAlmevanServerStatus
        private void UpdateAlmevanServerStatus()
        {
            try
            {
                // When the view says the call must be marshalled, this method queues itself
                // through InvokeMethod and returns; the assignment below only runs on a pass where
                // no marshalling is required.
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new MethodInvoker(UpdateAlmevanServerStatus));
                    return;
                }

                _view.IsConnected = Adapter.Instance.IsConnected;
            }
            catch (Exception ex)
            {
                // Errors here go to ErrorUtil.LogError instead of ManageException, so a failed
                // refresh is recorded but does not take the critical-error path used elsewhere.
                Almevan.Shared.Util.ErrorUtil.LogError(ex);
            }
        }
        #endregion
        #endregion
    }
}
