/*
 * Runs the server login dialog over an Adapter, either the shared instance or a separate one whose
 * info is copied into Adapter.Instance when the login finishes. RegisterView wires the handlers,
 * fills a ServerLoginModel from the adapter's URL, username and remember flag, and enables the
 * login section. Each DataChanged from the view then re-evaluates which buttons are enabled. Ok
 * and Create user both go through Login, which pushes the entered account into the adapter and
 * checks access. On success the dialog either moves on to choosing or creating a library, or
 * finishes by raising Server_LoggedIn with the model and closing. Exceptions in server steps are
 * shown as an error dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.ServerAdapter;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter of the server login dialog: logs in to the library server (creating the account when asked),
    /// resets a password, and chooses or creates the library to work in.
    /// </summary>
    public class ServerLoginPresenter : PresenterBase
    {
        #region Variables

        /// <summary>
        /// Every server call of the dialog goes through this adapter.
        /// </summary>
        private readonly Adapter _adapter;
        /// <summary>
        /// When true, a successful login shows the library list instead of closing the dialog.
        /// </summary>
        private readonly bool _librarySelection;
        private IServerLoginView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Logs in to the shared adapter without library selection.
        /// </summary>
        public ServerLoginPresenter()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerLoginPresenter"/> class.
        /// </summary>
        /// <param name="librarySelection">if set to <c>true</c> the user chooses the library after logging in.</param>
        public ServerLoginPresenter(bool librarySelection)
        {
            _adapter = Adapter.Instance;
            _librarySelection = librarySelection;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerLoginPresenter"/> class on another adapter (a copy of the
        /// application's); the application's adapter takes its connection once logged in.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        public ServerLoginPresenter(Adapter adapter)
        {
            // A null argument falls back to the shared instance, so LoggedIn then has nothing to
            // copy. This constructor always asks for a library.
            _adapter = adapter ?? Adapter.Instance;
            _librarySelection = true;
        }

        #endregion

        #region Events

        public event EventHandler<ServerLoginEventArgs> Server_LoggedIn;

        #endregion

        #region Methods

        public void RegisterView(IServerLoginView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.ServerLogin_DataChanged += View_ServerLogin_DataChanged;
                _view.Ok_Clicked += View_Ok_Clicked;
                _view.SelectLibrary_Clicked += View_SelectLibrary_Clicked;
                _view.RefreshAvailableLibraries_Clicked += View_RefreshAvailableLibraries_Clicked;
                _view.CreateLibrary_Clicked += View_CreateLibrary_Clicked;
                _view.Register_Clicked += View_Register_Clicked;
                _view.CannotAccessAccount_Clicked += View_CannotAccessAccount_Clicked;
                _view.CreateUser_Clicked += View_CreateUser_Clicked;
                _view.ResetPassword_Clicked += View_ResetPassword_Clicked;
                _view.OnlineHelp_Clicked += View_OnlineHelp_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;

                _view.Title = ResourceUtil.GetResource(_resourceManager, "ttlServerLogin");
                // NewLibraryName starts with a default text from the resources, so Create Library
                // is enabled before the user types anything.
                _view.ServerLoginData = new ServerLoginModel
                {
                    Url = _adapter.Url,
                    Username = _adapter.Info.Username,
                    NewLibraryName = ResourceUtil.GetResource(_resourceManager, "lblServerLoginNewLibraryNameDefault"),
                    RememberMe = _adapter.Info.SaveChanges
                };
                _view.LoginSectionEnabled = true;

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
                _view.ServerLogin_DataChanged -= View_ServerLogin_DataChanged;
                _view.Ok_Clicked -= View_Ok_Clicked;
                _view.SelectLibrary_Clicked -= View_SelectLibrary_Clicked;
                _view.RefreshAvailableLibraries_Clicked -= View_RefreshAvailableLibraries_Clicked;
                _view.CreateLibrary_Clicked -= View_CreateLibrary_Clicked;
                _view.Register_Clicked -= View_Register_Clicked;
                _view.CannotAccessAccount_Clicked -= View_CannotAccessAccount_Clicked;
                _view.CreateUser_Clicked -= View_CreateUser_Clicked;
                _view.ResetPassword_Clicked -= View_ResetPassword_Clicked;
                _view.OnlineHelp_Clicked -= View_OnlineHelp_Clicked;
                _view.Cancel_Clicked -= View_Cancel_Clicked;
            }
        }

        private void UpdateButtons()
        {
            ServerLoginModel data = _view.ServerLoginData;
            // Example: URL and username filled but password empty enables Reset password and
            // leaves Login disabled.
            bool hasAccount = !string.IsNullOrEmpty(data.Url) && !string.IsNullOrEmpty(data.Username);

            _view.LoginEnabled = hasAccount && !string.IsNullOrEmpty(data.Password);
            _view.ResetPasswordEnabled = hasAccount;
            _view.UserInfoEnabled = true;
            // Creating a user needs both password fields and both names. Organization is optional,
            // and equality of the passwords is checked only on click.
            _view.CreateUserEnabled = hasAccount && !string.IsNullOrEmpty(data.Password) && !string.IsNullOrEmpty(data.ConfirmPassword)
                                      && !string.IsNullOrEmpty(data.FirstName) && !string.IsNullOrEmpty(data.LastName);
            _view.CreateLibraryEnabled = !string.IsNullOrEmpty(data.NewLibraryName);
        }

        /// <summary>
        /// Gives the adapter the server and account entered.
        /// </summary>
        private void SetAccount()
        {
            ServerLoginModel data = _view.ServerLoginData;
            // The remember flag is given to the adapter before the account fields are set.
            _adapter.Info.SaveChanges = data.RememberMe;
            _adapter.SetUseServer(true);
            _adapter.SetUrl(data.Url);
            _adapter.SetUsername(data.Username);
            _adapter.SetPassword(data.Password);
        }

        /// <summary>
        /// Logs in (creating the user's profile when the details are given); then offers the libraries or ends.
        /// </summary>
        private void Login(string firstName, string lastName, string organization)
        {
            _view.ShowLoadingIcon();
            SetAccount();
            // Null names mean a plain login. Given names make the server create the user's
            // profile.
            bool succeeded = _adapter.CheckUserAccess(firstName, lastName, organization);
            // If the call throws, this line is skipped, and the caller's ShowServerError hides the
            // icon instead.
            _view.HideLoadingIcon();

            if (!succeeded)
            {
                // A refused Create user (the names given): the account exists already.
                ShowMessage("ttlServerLoginUnauthorized", firstName == null ? "lblServerLoginUnauthorized" : "lblServerLoginUnauthorizedUserAlreadyExists");
            }
            else if (_librarySelection)
            {
                ShowLibraries();
            }
            else
            {
                LoggedIn();
            }
        }

        private void ShowLibraries()
        {
            _view.ShowLoadingIcon();
            // A null list from the adapter is treated as empty.
            List<LibraryInfo> libraries = _adapter.GetAvailableLibraries() ?? new List<LibraryInfo>();
            _view.HideLoadingIcon();

            // The select-library section is enabled before the empty case is handled, so a refresh
            // that finds libraries uses the same path.
            _view.AvailableLibraries = libraries;
            _view.SelectLibrarySectionEnabled = true;
            _view.Title = ResourceUtil.GetResource(_resourceManager, "ttlServerLoginSelectLibrary");

            if (libraries.Count == 0)
            {
                // Nothing to select: the dialog offers to create a library (its only section with Create Library).
                ShowMessage("ttlServerLoginNoLibraryAvailable", "lblServerLoginNoLibraryAvailable");
                _view.NewLibrarySectionEnabled = true;
                _view.Title = ResourceUtil.GetResource(_resourceManager, "ttlServerLoginCreateNewLibrary");
            }
            else if (string.IsNullOrEmpty(_view.ServerLoginData.Library))
            {
                // Preselects the first library only when none is chosen, so a refresh keeps the
                // user's choice. The model's Library holds a library path.
                _view.ServerLoginData.Library = libraries[0].Path;
            }
        }

        private void LoggedIn()
        {
            // Compares references. A separate adapter hands its login state to the shared one.
            if (_adapter != Adapter.Instance)
            {
                Adapter.Instance.UpdateInfo(_adapter);
            }

            if (Server_LoggedIn != null)
            {
                // The event fires before the view closes, so handlers can still read the model.
                Server_LoggedIn(this, new ServerLoginEventArgs(_view.ServerLoginData));
            }

            _view.CloseServerLogin();
        }

        private void ShowMessage(string titleResource, string messageResource)
        {
            _view.ShowWarning(new WarningMessage(ResourceUtil.GetResource(_resourceManager, titleResource),
                                                 ResourceUtil.GetResource(_resourceManager, messageResource)));
        }

        private void ShowServerError(Exception ex)
        {
            _view.HideLoadingIcon();
            _view.ShowError(new ErrorMessage(ErrorType.Dialog, ResourceUtil.GetResource(_resourceManager, "ttlServerLoginError"),
                                             ResourceUtil.GetResource(_resourceManager, "lblServerLoginError"), ex));
        }

        #endregion

        #region Handlers

        private void View_ServerLogin_DataChanged(object sender, EventArgs e)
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

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                Login(null, null, null);
            }
            catch (Exception ex)
            {
                ShowServerError(ex);
            }
        }

        private void View_CreateUser_Clicked(object sender, EventArgs e)
        {
            ServerLoginModel data = _view.ServerLoginData;
            // Checked before any server call. On a mismatch no login is tried and the dialog stays
            // open.
            if (data.Password != data.ConfirmPassword)
            {
                ShowMessage("ttlServerLogin_PasswordAndConfirmPasswordDifferent", "lblServerLogin_PasswordAndConfirmPasswordDifferent");
                return;
            }

            try
            {
                Login(data.FirstName, data.LastName, data.Organization);
            }
            catch (Exception ex)
            {
                ShowServerError(ex);
            }
        }

        private void View_SelectLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Finds the listed library whose path matches the one chosen. With no match
                // nothing happens and the dialog stays open.
                LibraryInfo library = (_view.AvailableLibraries ?? new List<LibraryInfo>()).FirstOrDefault(entry => entry.Path == _view.ServerLoginData.Library);
                if (library != null)
                {
                    _adapter.SetLibrary(library);
                    LoggedIn();
                }
            }
            catch (Exception ex)
            {
                ShowServerError(ex);
            }
        }

        private void View_RefreshAvailableLibraries_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowLibraries();
            }
            catch (Exception ex)
            {
                ShowServerError(ex);
            }
        }

        private void View_CreateLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Normally the first click only reveals the new-library section and the second
                // creates the library. After ShowLibraries has found no libraries, the section is
                // already enabled, so the first click creates it.
                if (!_view.NewLibrarySectionEnabled)
                {
                    _view.NewLibrarySectionEnabled = true;
                    _view.Title = ResourceUtil.GetResource(_resourceManager, "ttlServerLoginCreateNewLibrary");
                    return;
                }

                _view.ShowLoadingIcon();
                LibraryInfo library = _adapter.CreateNewLibrary(_view.ServerLoginData.NewLibraryName);
                _view.HideLoadingIcon();

                // A null result shows a warning and leaves the dialog open, with no library set on
                // the adapter.
                if (library == null)
                {
                    ShowMessage("ttlServerLoginCreateError", "lblServerLoginCreateError");
                    return;
                }

                // The created library becomes the working one without passing through the
                // selection list.
                _adapter.SetLibrary(library);
                LoggedIn();
            }
            catch (Exception ex)
            {
                ShowServerError(ex);
            }
        }

        private void View_Register_Clicked(object sender, EventArgs e)
        {
            // Opens the registration section and re-evaluates buttons for its fields.
            _view.RegisterSectionEnabled = true;
            _view.Title = ResourceUtil.GetResource(_resourceManager, "ttlServerLoginRegister");
            UpdateButtons();
        }

        private void View_CannotAccessAccount_Clicked(object sender, EventArgs e)
        {
            // Opens the section for resetting the password, whose button needs only URL and
            // username.
            _view.CantAccessAccountSectionEnabled = true;
            _view.Title = ResourceUtil.GetResource(_resourceManager, "ttlServerLoginCantAccessAccount");
            UpdateButtons();
        }

        private void View_ResetPassword_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The entered account, remember flag included, is pushed into the adapter first,
                // so the reset targets that server and user.
                SetAccount();
                _view.ShowLoadingIcon();
                bool succeeded = _adapter.ResetPassword();
                _view.HideLoadingIcon();

                if (succeeded)
                {
                    _view.ShowInformation(new InformationMessage(ResourceUtil.GetResource(_resourceManager, "ttlServerLogin_ResetPasswordSucceeded"),
                                                                 ResourceUtil.GetResource(_resourceManager, "lblServerLogin_ResetPasswordSucceeded")));
                    // After a successful reset the user is returned to the login section.
                    _view.LoginSectionEnabled = true;
                }
                else
                {
                    ShowMessage("ttlServerLogin_ResetPasswordError", "lblServerLogin_ResetPasswordError");
                }
            }
            catch (Exception ex)
            {
                ShowServerError(ex);
            }
        }

        private void View_OnlineHelp_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowServerLoginHelp();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            // Closes without raising Server_LoggedIn. The adapter keeps whatever account
            // SetAccount last wrote into it.
            _view.CloseServerLogin();
        }

        #endregion
    }
}
