using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog changing the password of the library server account: old password, new password and its confirmation.
    /// </summary>
    public class ServerChangePassword : BaseForm, IServerChangePasswordView
    {
        #region Member Variables
        private readonly ServerChangePasswordPresenter _presenter;
        private ServerChangePasswordModel _serverChangePasswordData;
        private TableLayoutPanel tlpMain;
        private TextBox txtOldPassword;
        private TextBox txtNewPassword;
        private TextBox txtConfirmPassword;
        private Panel panelMenu;
        private Button btnOk;
        private Button btnCancel;
        #endregion

        #region Events

        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        public ServerChangePassword(ServerChangePasswordPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            Load += View_Load;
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
                txtOldPassword.DataBindings.Clear();
                txtNewPassword.DataBindings.Clear();
                txtConfirmPassword.DataBindings.Clear();
                if (value != null)
                {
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

        private void InitializeControls()
        {
            tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), Name = "tlpMain" };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            txtOldPassword = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true, Name = "txtOldPassword" };
            txtNewPassword = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true, Name = "txtNewPassword" };
            txtConfirmPassword = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true, Name = "txtConfirmPassword" };
            AddRow("Old password:", txtOldPassword);
            AddRow("New password:", txtNewPassword);
            AddRow("Confirm new password:", txtConfirmPassword);

            btnOk = new Button { Text = "Ok", Name = "btnOk", Size = new Size(75, 23), Location = new Point(212, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right, ButtonStyle = ButtonStyle.Highlight };
            btnCancel = new Button { Text = "Cancel", Name = "btnCancel", Size = new Size(75, 23), Location = new Point(293, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnOk.Click += btnOk_Click;
            btnCancel.Click += btnCancel_Click;
            panelMenu = new Panel { Dock = DockStyle.Bottom, Height = 40, Name = "panelMenu" };
            panelMenu.Controls.Add(btnOk);
            panelMenu.Controls.Add(btnCancel);

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            BackColor = Color.White;
            ClientSize = new Size(380, 150);
            Controls.Add(tlpMain);
            Controls.Add(panelMenu);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ServerChangePassword";
            Text = "Change Password";
        }

        private void AddRow(string label, Control control)
        {
            int row = tlpMain.RowCount++;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpMain.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            tlpMain.Controls.Add(control, 1, row);
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Ok_Clicked?.Invoke(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(sender, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    Load -= View_Load;
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
