/*
 * Builds the database settings tab of an Iguana channel and binds its fields to a
 * ChannelDatabaseModel. The constructor lays out the controls before registering with the
 * presenter, which receives this view and the UI resource manager. AddBindings ties each simple
 * field to a model property named by a string. The reconnect settings control receives its own
 * bindings, so ClearAllBindings must clear both kinds.
 */
using System;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// Tab "Source" or "Destination" of the channel control for a database component: database API, data source, login and reconnection.
    /// </summary>
    public class ChannelDatabaseControl : ChannelTabControl<ChannelDatabaseModel>, IChannelDatabaseControlView
    {
        #region Fields

        private ChannelDatabaseControlPresenter _presenter;

        #endregion

        #region Controls

        private ComboBox cboDatabaseAPI;
        private TextBox txtDataSource;
        private TextBox txtUsername;
        private TextBox txtPassword;
        private TextBox txtGeneratorVMDPath;
        private ReconnectSettings ctlReconnect;

        #endregion

        #region Constructors and destructors

        public ChannelDatabaseControl(ChannelDatabaseControlPresenter presenter)
        {
            InitializeComponent();
            _presenter = presenter;
            // Registration comes after InitializeComponent so the presenter gets a view whose
            // controls already exist.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Methods

        protected override void UnregisterPresenter()
        {
            if (_presenter != null)
            {
                _presenter.UnregisterView();
            }
        }

        protected override void ClearAllBindings()
        {
            base.ClearAllBindings();
            // The reconnect control's bindings are added through its own methods rather than Bind,
            // so the base clear alone would leave them in place.
            ctlReconnect.ClearDataBindings();
        }

        protected override void AddBindings()
        {
            // The combo box lists DatabaseAPI values, so SelectedItem carries an enum value rather
            // than text; the string names must follow any rename of the model properties.
            Bind(cboDatabaseAPI, "SelectedItem", "DatabaseAPI");
            Bind(txtDataSource, "Text", "DataSource");
            Bind(txtUsername, "Text", "Username");
            Bind(txtPassword, "Text", "Password");
            Bind(txtGeneratorVMDPath, "Text", "GeneratorVMDPath");
            ctlReconnect.AddMaxReconnectsTypeDataBinding(Channel, ChannelDatabaseModel.PROPERTY_MAX_RECONNECTS_TYPE);
            ctlReconnect.AddTimeDataBinding(Channel, ChannelDatabaseModel.PROPERTY_MAX_RECONNECTS);
            ctlReconnect.AddIntervalDataBinding(Channel, ChannelDatabaseModel.PROPERTY_RECONNECT_INTERVAL);
        }

        /// <summary>
        /// Rows appear in the order they are added, and the drop-down list style lets the user pick
        /// only the listed DatabaseAPI values.
        /// </summary>
        private void InitializeComponent()
        {
            cboDatabaseAPI = AddRow("Database API:", new ComboBox { Name = "cboDatabaseAPI", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList });
            txtDataSource = AddRow("Data source:", new TextBox { Name = "txtDataSource", Dock = DockStyle.Fill });
            txtUsername = AddRow("Username:", new TextBox { Name = "txtUsername", Dock = DockStyle.Fill });
            txtPassword = AddRow("Password:", new TextBox { Name = "txtPassword", Dock = DockStyle.Fill, PasswordChar = '*' });
            txtGeneratorVMDPath = AddRow("VMD file:", new TextBox { Name = "txtGeneratorVMDPath", Dock = DockStyle.Fill });
            cboDatabaseAPI.DataSource = Enum.GetValues(typeof(DatabaseAPI));
            ctlReconnect = AddWideRow(new ReconnectSettings { Name = "ctlReconnect", Dock = DockStyle.Fill });
            Name = "ChannelDatabaseControl";
        }

        #endregion
    }
}
