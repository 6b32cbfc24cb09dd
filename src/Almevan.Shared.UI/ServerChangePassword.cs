/*
 * Password change dialog built on a base account dialog: three masked text boxes are bound to the
 * model, and OK is only re-raised as Ok_Clicked. The bindings update the model at each keystroke,
 * so a handler of Ok_Clicked finds current values in ServerChangePasswordData. Registration with
 * the presenter is done through overrides of the base dialog's hooks, and the base dialog decides
 * when they run.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog changing the password of the library server account: old password, new password and its confirmation.
    /// </summary>
    public class ServerChangePassword : BaseServerAccountDialog, IServerChangePasswordView
    {
        #region Member Variables
        private readonly ServerChangePasswordPresenter _presenter;
        private ServerChangePasswordModel _serverChangePasswordData;
        private TextBox txtOldPassword;
        private TextBox txtNewPassword;
        private TextBox txtConfirmPassword;
        #endregion

        #region Events

        public event EventHandler<EventArgs> Ok_Clicked;

        #endregion

        #region Constructor

        public ServerChangePassword(ServerChangePasswordPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the passwords edited.
        /// </summary>
        public ServerChangePasswordModel ServerChangePasswordData
        {
            get
            {
                return _serverChangePasswordData;
            }
            set
            {
                _serverChangePasswordData = value;
                // Old bindings are removed first, so the boxes never stay bound to a previous
                // model; null leaves them unbound.
                txtOldPassword.DataBindings.Clear();
                txtNewPassword.DataBindings.Clear();
                txtConfirmPassword.DataBindings.Clear();
                if (value != null)
                {
                    // formattingEnabled is false, and OnPropertyChanged writes each change of Text
                    // into the model at once.
                    txtOldPassword.DataBindings.Add("Text", value, "OldPassword", false, DataSourceUpdateMode.OnPropertyChanged);
                    txtNewPassword.DataBindings.Add("Text", value, "NewPassword", false, DataSourceUpdateMode.OnPropertyChanged);
                    txtConfirmPassword.DataBindings.Add("Text", value, "ConfirmPassword", false, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
        }

        #endregion

        #region Methods

        public void CloseServerChangePassword()
        {
            Close();
        }

        /// <summary>
        /// Hook for the base dialog, which has no access to this dialog's presenter.
        /// </summary>
        protected override void RegisterWithPresenter()
        {
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        protected override void UnregisterFromPresenter()
        {
            _presenter?.UnregisterView();
        }

        private void InitializeControls()
        {
            txtOldPassword = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true, Name = "txtOldPassword" };
            txtNewPassword = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true, Name = "txtNewPassword" };
            txtConfirmPassword = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true, Name = "txtConfirmPassword" };
            // The rows appear in the order they are added.
            AddRow("Old password:", txtOldPassword);
            AddRow("New password:", txtNewPassword);
            AddRow("Confirm new password:", txtConfirmPassword);
            // Finishes the dialog and wires btnOk_Click to its button.
            InitializeDialog("ServerChangePassword", "Change Password", 150, "btnOk", "Ok", btnOk_Click);
        }

        #endregion

        #region Event Handlers

        private void btnOk_Click(object sender, EventArgs e)
        {
            Ok_Clicked?.Invoke(sender, e);
        }

        #endregion
    }
}
