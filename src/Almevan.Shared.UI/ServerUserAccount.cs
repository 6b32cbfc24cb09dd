/*
 * Edits the server account's first name, last name and organization by binding three text boxes to
 * a UserEntryModel. It re-raises the Update button and the change-password link as events. The
 * rows and the Update button are handed to the base dialog's AddRow and InitializeDialog. The
 * bound boxes write into the model on each change, so a handler of Update_Clicked reads the edited
 * values from User.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog showing the library server account of the user (name, organization) with its update and
    /// the change of its password.
    /// </summary>
    public class ServerUserAccount : BaseServerAccountDialog, IServerUserAccountView
    {
        #region Member Variables
        private readonly ServerUserAccountPresenter _presenter;
        private UserEntryModel _user;
        private TextBox txtFirstName;
        private TextBox txtLastName;
        private TextBox txtOrganization;
        private System.Windows.Forms.LinkLabel lnkChangePassword;
        #endregion

        #region Events

        public event EventHandler<EventArgs> Update_Clicked;
        public event EventHandler<EventArgs> ChangePassword_Clicked;

        #endregion

        #region Constructor

        public ServerUserAccount(ServerUserAccountPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the account shown.
        /// </summary>
        public UserEntryModel User
        {
            get
            {
                return _user;
            }
            set
            {
                _user = value;
                // Bindings are cleared before new ones are added, because adding a second Text
                // binding to the same box throws. A null user leaves the three boxes without any
                // binding.
                txtFirstName.DataBindings.Clear();
                txtLastName.DataBindings.Clear();
                txtOrganization.DataBindings.Clear();
                if (value != null)
                {
                    // OnPropertyChanged pushes every keystroke into the model at once, not only
                    // when the box is left.
                    txtFirstName.DataBindings.Add("Text", value, "FirstName", false, DataSourceUpdateMode.OnPropertyChanged);
                    txtLastName.DataBindings.Add("Text", value, "LastName", false, DataSourceUpdateMode.OnPropertyChanged);
                    txtOrganization.DataBindings.Add("Text", value, "Organization", false, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
        }

        #endregion

        #region Methods

        public void CloseServerUserAccount()
        {
            Close();
        }

        protected override void RegisterWithPresenter()
        {
            // Unlike UnregisterFromPresenter, this uses the presenter without a null check, so it
            // needs a non-null presenter.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        protected override void UnregisterFromPresenter()
        {
            _presenter?.UnregisterView();
        }

        private void InitializeControls()
        {
            txtFirstName = new TextBox { Dock = DockStyle.Fill, Name = "txtFirstName" };
            txtLastName = new TextBox { Dock = DockStyle.Fill, Name = "txtLastName" };
            txtOrganization = new TextBox { Dock = DockStyle.Fill, Name = "txtOrganization" };
            lnkChangePassword = new System.Windows.Forms.LinkLabel { AutoSize = true, Text = "Change password", Name = "lnkChangePassword" };
            lnkChangePassword.LinkClicked += lnkChangePassword_LinkClicked;
            AddRow("First name:", txtFirstName);
            AddRow("Last name:", txtLastName);
            AddRow("Organization:", txtOrganization);
            AddRow(string.Empty, lnkChangePassword);
            // The Update button is not a field of this class. Its click reaches this code only
            // through the btnUpdate_Click handler passed here.
            InitializeDialog("ServerUserAccount", "User Account", 180, "btnUpdate", "Update", btnUpdate_Click);
        }

        #endregion

        #region Event Handlers

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Re-raised with the original sender and arguments. Nothing happens when there are no
            // subscribers.
            Update_Clicked?.Invoke(sender, e);
        }

        private void lnkChangePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangePassword_Clicked?.Invoke(sender, e);
        }

        #endregion
    }
}
