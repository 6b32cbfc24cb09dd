using System;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;
using Almevan.Shared.UI;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// Tab "Source" or "Destination" of the channel control for a file component: directory, encoding and FTP settings.
    /// </summary>
    public class ChannelFileControl : BaseControl, IChannelFileControlView
    {
        #region Fields

        private ChannelFileControlPresenter _presenter;
        private ChannelFileModel _channel;

        #endregion

        #region Controls

        private TableLayoutPanel panMain;
        private Label lblDirectory;
        private TextBox txtDirectory;
        private Label lblUseFTP;
        private CheckBox chkUseFTP;
        private Label lblFTPServer;
        private TextBox txtFTPServer;
        private Label lblFTPPort;
        private TextBox txtFTPPort;
        private Label lblFTPUsername;
        private TextBox txtFTPUsername;
        private Label lblFTPPassword;
        private TextBox txtFTPPassword;
        private Label lblFTPPath;
        private TextBox txtFTPPath;
        private MessageEncoding ctlEncoding;

        #endregion

        #region Constructors and destructors

        public ChannelFileControl(ChannelFileControlPresenter presenter)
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

        public ChannelFileModel Channel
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
            txtDirectory.DataBindings.Clear();
            chkUseFTP.DataBindings.Clear();
            txtFTPServer.DataBindings.Clear();
            txtFTPPort.DataBindings.Clear();
            txtFTPUsername.DataBindings.Clear();
            txtFTPPassword.DataBindings.Clear();
            txtFTPPath.DataBindings.Clear();
            ctlEncoding.ClearDataBindings();
        }

        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (Channel != null)
            {
                txtDirectory.DataBindings.Add("Text", Channel, "Directory", false, DataSourceUpdateMode.OnPropertyChanged);
                chkUseFTP.DataBindings.Add("Checked", Channel, "UseFTP", false, DataSourceUpdateMode.OnPropertyChanged);
                txtFTPServer.DataBindings.Add("Text", Channel, "FTPServer", false, DataSourceUpdateMode.OnPropertyChanged);
                txtFTPPort.DataBindings.Add("Text", Channel, "FTPPort", false, DataSourceUpdateMode.OnPropertyChanged);
                txtFTPUsername.DataBindings.Add("Text", Channel, "FTPUsername", false, DataSourceUpdateMode.OnPropertyChanged);
                txtFTPPassword.DataBindings.Add("Text", Channel, "FTPPassword", false, DataSourceUpdateMode.OnPropertyChanged);
                txtFTPPath.DataBindings.Add("Text", Channel, "FTPPath", false, DataSourceUpdateMode.OnPropertyChanged);
                ctlEncoding.AddSelectedFileEncodingTypeDataBindings(Channel, ChannelFileModel.PROPERTY_FILE_ENCODING_TYPE);
            }
        }

        private void InitializeComponent()
        {
            panMain = new TableLayoutPanel { Name = "panMain", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            lblDirectory = new Label { AutoSize = true, Text = "Directory:", Anchor = AnchorStyles.Left };
            txtDirectory = new TextBox { Name = "txtDirectory", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblDirectory, 0, 0);
            panMain.Controls.Add(txtDirectory, 1, 0);
            lblUseFTP = new Label { AutoSize = true, Text = "Use FTP:", Anchor = AnchorStyles.Left };
            chkUseFTP = new CheckBox { Name = "chkUseFTP", Dock = DockStyle.Fill, AutoSize = true };
            panMain.Controls.Add(lblUseFTP, 0, 1);
            panMain.Controls.Add(chkUseFTP, 1, 1);
            lblFTPServer = new Label { AutoSize = true, Text = "FTP server:", Anchor = AnchorStyles.Left };
            txtFTPServer = new TextBox { Name = "txtFTPServer", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblFTPServer, 0, 2);
            panMain.Controls.Add(txtFTPServer, 1, 2);
            lblFTPPort = new Label { AutoSize = true, Text = "FTP port:", Anchor = AnchorStyles.Left };
            txtFTPPort = new TextBox { Name = "txtFTPPort", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblFTPPort, 0, 3);
            panMain.Controls.Add(txtFTPPort, 1, 3);
            lblFTPUsername = new Label { AutoSize = true, Text = "FTP username:", Anchor = AnchorStyles.Left };
            txtFTPUsername = new TextBox { Name = "txtFTPUsername", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblFTPUsername, 0, 4);
            panMain.Controls.Add(txtFTPUsername, 1, 4);
            lblFTPPassword = new Label { AutoSize = true, Text = "FTP password:", Anchor = AnchorStyles.Left };
            txtFTPPassword = new TextBox { Name = "txtFTPPassword", Dock = DockStyle.Fill, PasswordChar = '*' };
            panMain.Controls.Add(lblFTPPassword, 0, 5);
            panMain.Controls.Add(txtFTPPassword, 1, 5);
            lblFTPPath = new Label { AutoSize = true, Text = "FTP path:", Anchor = AnchorStyles.Left };
            txtFTPPath = new TextBox { Name = "txtFTPPath", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblFTPPath, 0, 6);
            panMain.Controls.Add(txtFTPPath, 1, 6);
            ctlEncoding = new MessageEncoding { Name = "ctlEncoding", Dock = DockStyle.Fill };
            panMain.Controls.Add(ctlEncoding, 0, 7);
            panMain.SetColumnSpan(ctlEncoding, 2);
            BackColor = System.Drawing.Color.White;
            Name = "ChannelFileControl";
            Controls.Add(panMain);
        }

        #endregion
    }
}
