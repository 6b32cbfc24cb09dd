using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog showing the library server account of the user (name, organization) with its update and
    /// the change of its password.
    /// </summary>
    public class ServerUserAccount : BaseForm, IServerUserAccountView
    {
        #region Member Variables
        private readonly ServerUserAccountPresenter _presenter;
        private UserEntryModel _user;
        private TableLayoutPanel tlpMain;
        private TextBox txtFirstName;
        private TextBox txtLastName;
        private TextBox txtOrganization;
        private System.Windows.Forms.LinkLabel lnkChangePassword;
        private Panel panelMenu;
        private Button btnUpdate;
        private Button btnCancel;
        #endregion

        #region Events

        public event EventHandler<EventArgs> Update_Clicked;
        public event EventHandler<EventArgs> ChangePassword_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        public ServerUserAccount(ServerUserAccountPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            Load += View_Load;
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
                txtFirstName.DataBindings.Clear();
                txtLastName.DataBindings.Clear();
                txtOrganization.DataBindings.Clear();
                if (value != null)
                {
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

        private void InitializeControls()
        {
            tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), Name = "tlpMain" };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            txtFirstName = new TextBox { Dock = DockStyle.Fill, Name = "txtFirstName" };
            txtLastName = new TextBox { Dock = DockStyle.Fill, Name = "txtLastName" };
            txtOrganization = new TextBox { Dock = DockStyle.Fill, Name = "txtOrganization" };
            lnkChangePassword = new System.Windows.Forms.LinkLabel { AutoSize = true, Text = "Change password", Name = "lnkChangePassword" };
            lnkChangePassword.LinkClicked += lnkChangePassword_LinkClicked;
            AddRow("First name:", txtFirstName);
            AddRow("Last name:", txtLastName);
            AddRow("Organization:", txtOrganization);
            AddRow(string.Empty, lnkChangePassword);

            btnUpdate = new Button { Text = "Update", Name = "btnUpdate", Size = new Size(75, 23), Location = new Point(212, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right, ButtonStyle = ButtonStyle.Highlight };
            btnCancel = new Button { Text = "Cancel", Name = "btnCancel", Size = new Size(75, 23), Location = new Point(293, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnUpdate.Click += btnUpdate_Click;
            btnCancel.Click += btnCancel_Click;
            panelMenu = new Panel { Dock = DockStyle.Bottom, Height = 40, Name = "panelMenu" };
            panelMenu.Controls.Add(btnUpdate);
            panelMenu.Controls.Add(btnCancel);

            AcceptButton = btnUpdate;
            CancelButton = btnCancel;
            BackColor = Color.White;
            ClientSize = new Size(380, 180);
            Controls.Add(tlpMain);
            Controls.Add(panelMenu);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ServerUserAccount";
            Text = "User Account";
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

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            Update_Clicked?.Invoke(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(sender, e);
        }

        private void lnkChangePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangePassword_Clicked?.Invoke(sender, e);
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
