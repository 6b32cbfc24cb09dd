using System;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;
using Almevan.Shared.UI;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// Tab "Source" or "Destination" of the channel control for a database component: database API, data source, login and reconnection.
    /// </summary>
    public class ChannelDatabaseControl : BaseControl, IChannelDatabaseControlView
    {
        #region Fields

        private ChannelDatabaseControlPresenter _presenter;
        private ChannelDatabaseModel _channel;

        #endregion

        #region Controls

        private TableLayoutPanel panMain;
        private Label lblDatabaseAPI;
        private ComboBox cboDatabaseAPI;
        private Label lblDataSource;
        private TextBox txtDataSource;
        private Label lblUsername;
        private TextBox txtUsername;
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblGeneratorVMDPath;
        private TextBox txtGeneratorVMDPath;
        private ReconnectSettings ctlReconnect;

        #endregion

        #region Constructors and destructors

        public ChannelDatabaseControl(ChannelDatabaseControlPresenter presenter)
        {
            InitializeComponent();
            _presenter = presenter;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearAllBindings();
                if (_presenter != null)
                {
                    _presenter.UnregisterView();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        public ChannelDatabaseModel Channel
        {
            get { return _channel; }
            set
            {
                _channel = value;
                ResetAllBindings();
            }
        }

        #endregion

        #region Methods

        private void ClearAllBindings()
        {
            cboDatabaseAPI.DataBindings.Clear();
            txtDataSource.DataBindings.Clear();
            txtUsername.DataBindings.Clear();
            txtPassword.DataBindings.Clear();
            txtGeneratorVMDPath.DataBindings.Clear();
            ctlReconnect.ClearDataBindings();
        }

        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (Channel != null)
            {
                cboDatabaseAPI.DataBindings.Add("SelectedItem", Channel, "DatabaseAPI", false, DataSourceUpdateMode.OnPropertyChanged);
                txtDataSource.DataBindings.Add("Text", Channel, "DataSource", false, DataSourceUpdateMode.OnPropertyChanged);
                txtUsername.DataBindings.Add("Text", Channel, "Username", false, DataSourceUpdateMode.OnPropertyChanged);
                txtPassword.DataBindings.Add("Text", Channel, "Password", false, DataSourceUpdateMode.OnPropertyChanged);
                txtGeneratorVMDPath.DataBindings.Add("Text", Channel, "GeneratorVMDPath", false, DataSourceUpdateMode.OnPropertyChanged);
                ctlReconnect.AddMaxReconnectsTypeDataBinding(Channel, ChannelDatabaseModel.PROPERTY_MAX_RECONNECTS_TYPE);
                ctlReconnect.AddTimeDataBinding(Channel, ChannelDatabaseModel.PROPERTY_MAX_RECONNECTS);
                ctlReconnect.AddIntervalDataBinding(Channel, ChannelDatabaseModel.PROPERTY_RECONNECT_INTERVAL);
            }
        }

        private void InitializeComponent()
        {
            panMain = new TableLayoutPanel { Name = "panMain", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            lblDatabaseAPI = new Label { AutoSize = true, Text = "Database API:", Anchor = AnchorStyles.Left };
            cboDatabaseAPI = new ComboBox { Name = "cboDatabaseAPI", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            panMain.Controls.Add(lblDatabaseAPI, 0, 0);
            panMain.Controls.Add(cboDatabaseAPI, 1, 0);
            cboDatabaseAPI.DataSource = Enum.GetValues(typeof(DatabaseAPI));
            lblDataSource = new Label { AutoSize = true, Text = "Data source:", Anchor = AnchorStyles.Left };
            txtDataSource = new TextBox { Name = "txtDataSource", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblDataSource, 0, 1);
            panMain.Controls.Add(txtDataSource, 1, 1);
            lblUsername = new Label { AutoSize = true, Text = "Username:", Anchor = AnchorStyles.Left };
            txtUsername = new TextBox { Name = "txtUsername", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblUsername, 0, 2);
            panMain.Controls.Add(txtUsername, 1, 2);
            lblPassword = new Label { AutoSize = true, Text = "Password:", Anchor = AnchorStyles.Left };
            txtPassword = new TextBox { Name = "txtPassword", Dock = DockStyle.Fill, PasswordChar = '*' };
            panMain.Controls.Add(lblPassword, 0, 3);
            panMain.Controls.Add(txtPassword, 1, 3);
            lblGeneratorVMDPath = new Label { AutoSize = true, Text = "VMD file:", Anchor = AnchorStyles.Left };
            txtGeneratorVMDPath = new TextBox { Name = "txtGeneratorVMDPath", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblGeneratorVMDPath, 0, 4);
            panMain.Controls.Add(txtGeneratorVMDPath, 1, 4);
            ctlReconnect = new ReconnectSettings { Name = "ctlReconnect", Dock = DockStyle.Fill };
            panMain.Controls.Add(ctlReconnect, 0, 5);
            panMain.SetColumnSpan(ctlReconnect, 2);
            BackColor = System.Drawing.Color.White;
            Name = "ChannelDatabaseControl";
            Controls.Add(panMain);
        }

        #endregion
    }
}
