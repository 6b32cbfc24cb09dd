/*
 * Builds the file settings tab of an Iguana channel and binds it to a ChannelFileModel: a local
 * directory, optional FTP details and a message encoding. Controls are created and laid out first,
 * and then the view is registered with its presenter using the UI resource manager. Simple fields
 * are bound with Bind, while the encoding control binds itself to the file encoding type, so
 * clearing must cover both.
 */
using System;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// Tab "Source" or "Destination" of the channel control for a file component: directory, encoding and FTP settings.
    /// </summary>
    public class ChannelFileControl : ChannelTabControl<ChannelFileModel>, IChannelFileControlView
    {
        #region Fields

        private ChannelFileControlPresenter _presenter;

        #endregion

        #region Controls

        private TextBox txtDirectory;
        private CheckBox chkUseFTP;
        private TextBox txtFTPServer;
        private TextBox txtFTPPort;
        private TextBox txtFTPUsername;
        private TextBox txtFTPPassword;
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
            // Needed because the encoding control adds its bindings itself, and the base class
            // does not remove them.
            ctlEncoding.ClearDataBindings();
        }

        protected override void AddBindings()
        {
            Bind(txtDirectory, "Text", "Directory");
            Bind(chkUseFTP, "Checked", "UseFTP");
            Bind(txtFTPServer, "Text", "FTPServer");
            Bind(txtFTPPort, "Text", "FTPPort");
            Bind(txtFTPUsername, "Text", "FTPUsername");
            Bind(txtFTPPassword, "Text", "FTPPassword");
            Bind(txtFTPPath, "Text", "FTPPath");
            // The encoding control gets the model and the property constant and sets up its own
            // binding on the same Channel as the rows above.
            ctlEncoding.AddSelectedFileEncodingTypeDataBindings(Channel, ChannelFileModel.PROPERTY_FILE_ENCODING_TYPE);
        }

        private void InitializeComponent()
        {
            txtDirectory = AddRow("Directory:", new TextBox { Name = "txtDirectory", Dock = DockStyle.Fill });
            chkUseFTP = AddRow("Use FTP:", new CheckBox { Name = "chkUseFTP", Dock = DockStyle.Fill, AutoSize = true });
            txtFTPServer = AddRow("FTP server:", new TextBox { Name = "txtFTPServer", Dock = DockStyle.Fill });
            txtFTPPort = AddRow("FTP port:", new TextBox { Name = "txtFTPPort", Dock = DockStyle.Fill });
            txtFTPUsername = AddRow("FTP username:", new TextBox { Name = "txtFTPUsername", Dock = DockStyle.Fill });
            txtFTPPassword = AddRow("FTP password:", new TextBox { Name = "txtFTPPassword", Dock = DockStyle.Fill, PasswordChar = '*' });
            txtFTPPath = AddRow("FTP path:", new TextBox { Name = "txtFTPPath", Dock = DockStyle.Fill });
            ctlEncoding = AddWideRow(new MessageEncoding { Name = "ctlEncoding", Dock = DockStyle.Fill });
            Name = "ChannelFileControl";
        }

        #endregion
    }
}
