/*
 * Builds the LLP listener source tab of an Iguana channel and binds it to a
 * ChannelLLPListenerModel: port, an optional remote host check, an optional connection timeout and
 * the message encoding. As in the other channel tabs, controls are laid out before the presenter
 * registers this view with the UI resource manager. Each checkbox and its text field are separate
 * bindings, so each flag and its value live in distinct model properties.
 */
using System;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// Tab "Source" of the channel control for an LLP listener: port, encoding, remote host check and connection timeout.
    /// </summary>
    public class ChannelLLPListenerControl : ChannelTabControl<ChannelLLPListenerModel>, IChannelLLPListenerControlView
    {
        #region Fields

        private ChannelLLPListenerControlPresenter _presenter;

        #endregion

        #region Controls

        private TextBox txtPort;
        private CheckBox chkCheckRemoteHost;
        private TextBox txtRemoteHost;
        private CheckBox chkUseConnectionTimeout;
        private TextBox txtConnectionTimeout;
        private MessageEncoding ctlEncoding;

        #endregion

        #region Constructors and destructors

        public ChannelLLPListenerControl(ChannelLLPListenerControlPresenter presenter)
        {
            InitializeComponent();
            _presenter = presenter;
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
            // The encoding control keeps its own bindings, which the base class does not clear.
            ctlEncoding.ClearDataBindings();
        }

        protected override void AddBindings()
        {
            Bind(txtPort, "Text", "Port");
            Bind(chkCheckRemoteHost, "Checked", "CheckRemoteHost");
            Bind(txtRemoteHost, "Text", "RemoteHost");
            Bind(chkUseConnectionTimeout, "Checked", "UseConnectionTimeout");
            Bind(txtConnectionTimeout, "Text", "ConnectionTimeout");
            // The encoding control is given the model and the property name and sets up its own
            // binding.
            ctlEncoding.AddSelectedFileEncodingTypeDataBindings(Channel, ChannelLLPListenerModel.PROPERTY_FILE_ENCODING_TYPE);
        }

        private void InitializeComponent()
        {
            txtPort = AddRow("Port:", new TextBox { Name = "txtPort", Dock = DockStyle.Fill });
            chkCheckRemoteHost = AddRow("Check remote host:", new CheckBox { Name = "chkCheckRemoteHost", Dock = DockStyle.Fill, AutoSize = true });
            txtRemoteHost = AddRow("Remote host:", new TextBox { Name = "txtRemoteHost", Dock = DockStyle.Fill });
            chkUseConnectionTimeout = AddRow("Use connection timeout:", new CheckBox { Name = "chkUseConnectionTimeout", Dock = DockStyle.Fill, AutoSize = true });
            txtConnectionTimeout = AddRow("Connection timeout:", new TextBox { Name = "txtConnectionTimeout", Dock = DockStyle.Fill });
            ctlEncoding = AddWideRow(new MessageEncoding { Name = "ctlEncoding", Dock = DockStyle.Fill });
            Name = "ChannelLLPListenerControl";
        }

        #endregion
    }
}
