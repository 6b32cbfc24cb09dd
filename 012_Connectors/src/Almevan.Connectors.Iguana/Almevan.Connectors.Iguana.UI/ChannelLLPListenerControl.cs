using System;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;
using Almevan.Shared.UI;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// Tab "Source" of the channel control for an LLP listener: port, encoding, remote host check and connection timeout.
    /// </summary>
    public class ChannelLLPListenerControl : BaseControl, IChannelLLPListenerControlView
    {
        #region Fields

        private ChannelLLPListenerControlPresenter _presenter;
        private ChannelLLPListenerModel _channel;

        #endregion

        #region Controls

        private TableLayoutPanel panMain;
        private Label lblPort;
        private TextBox txtPort;
        private Label lblCheckRemoteHost;
        private CheckBox chkCheckRemoteHost;
        private Label lblRemoteHost;
        private TextBox txtRemoteHost;
        private Label lblUseConnectionTimeout;
        private CheckBox chkUseConnectionTimeout;
        private Label lblConnectionTimeout;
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

        public ChannelLLPListenerModel Channel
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
            txtPort.DataBindings.Clear();
            chkCheckRemoteHost.DataBindings.Clear();
            txtRemoteHost.DataBindings.Clear();
            chkUseConnectionTimeout.DataBindings.Clear();
            txtConnectionTimeout.DataBindings.Clear();
            ctlEncoding.ClearDataBindings();
        }

        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (Channel != null)
            {
                txtPort.DataBindings.Add("Text", Channel, "Port", false, DataSourceUpdateMode.OnPropertyChanged);
                chkCheckRemoteHost.DataBindings.Add("Checked", Channel, "CheckRemoteHost", false, DataSourceUpdateMode.OnPropertyChanged);
                txtRemoteHost.DataBindings.Add("Text", Channel, "RemoteHost", false, DataSourceUpdateMode.OnPropertyChanged);
                chkUseConnectionTimeout.DataBindings.Add("Checked", Channel, "UseConnectionTimeout", false, DataSourceUpdateMode.OnPropertyChanged);
                txtConnectionTimeout.DataBindings.Add("Text", Channel, "ConnectionTimeout", false, DataSourceUpdateMode.OnPropertyChanged);
                ctlEncoding.AddSelectedFileEncodingTypeDataBindings(Channel, ChannelLLPListenerModel.PROPERTY_FILE_ENCODING_TYPE);
            }
        }

        private void InitializeComponent()
        {
            panMain = new TableLayoutPanel { Name = "panMain", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            lblPort = new Label { AutoSize = true, Text = "Port:", Anchor = AnchorStyles.Left };
            txtPort = new TextBox { Name = "txtPort", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblPort, 0, 0);
            panMain.Controls.Add(txtPort, 1, 0);
            lblCheckRemoteHost = new Label { AutoSize = true, Text = "Check remote host:", Anchor = AnchorStyles.Left };
            chkCheckRemoteHost = new CheckBox { Name = "chkCheckRemoteHost", Dock = DockStyle.Fill, AutoSize = true };
            panMain.Controls.Add(lblCheckRemoteHost, 0, 1);
            panMain.Controls.Add(chkCheckRemoteHost, 1, 1);
            lblRemoteHost = new Label { AutoSize = true, Text = "Remote host:", Anchor = AnchorStyles.Left };
            txtRemoteHost = new TextBox { Name = "txtRemoteHost", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblRemoteHost, 0, 2);
            panMain.Controls.Add(txtRemoteHost, 1, 2);
            lblUseConnectionTimeout = new Label { AutoSize = true, Text = "Use connection timeout:", Anchor = AnchorStyles.Left };
            chkUseConnectionTimeout = new CheckBox { Name = "chkUseConnectionTimeout", Dock = DockStyle.Fill, AutoSize = true };
            panMain.Controls.Add(lblUseConnectionTimeout, 0, 3);
            panMain.Controls.Add(chkUseConnectionTimeout, 1, 3);
            lblConnectionTimeout = new Label { AutoSize = true, Text = "Connection timeout:", Anchor = AnchorStyles.Left };
            txtConnectionTimeout = new TextBox { Name = "txtConnectionTimeout", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblConnectionTimeout, 0, 4);
            panMain.Controls.Add(txtConnectionTimeout, 1, 4);
            ctlEncoding = new MessageEncoding { Name = "ctlEncoding", Dock = DockStyle.Fill };
            panMain.Controls.Add(ctlEncoding, 0, 5);
            panMain.SetColumnSpan(ctlEncoding, 2);
            BackColor = System.Drawing.Color.White;
            Name = "ChannelLLPListenerControl";
            Controls.Add(panMain);
        }

        #endregion
    }
}
