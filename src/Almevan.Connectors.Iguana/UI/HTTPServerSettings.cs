using System;
using System.Windows.Forms;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// Control for settings of an HTTP Class Channel Server
    /// </summary>
    public partial class HTTPServerSettings : UserControl
    {
        /// <summary>
        /// Creates an instance of <see cref="HTTPServerSettings"/>
        /// </summary>
        public HTTPServerSettings()
        {
            InitializeComponent();

            RefreshVisibility();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rbDedicatedPort control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rbDedicatedPort_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RefreshVisibility();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the ckUseHTTPS control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ckUseHTTPS_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RefreshVisibility();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the ckVerifyPeers control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ckVerifyPeers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RefreshVisibility();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the ckServeFilesFromDirectory control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ckServeFilesFromDirectory_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RefreshVisibility();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        ///<summary>
        /// True to use the dedicated port setting instead of reusing the port of the web server.
        ///</summary>
        public bool UseDedicatedPortSelected
        {
            get
            {
                return rbDedicatedPort.Checked;
            }
            set
            {
                rbDedicatedPort.Checked = value;
            }
        }

        ///<summary>
        /// True to reuse the port of the web server.
        ///</summary>
        public bool UseWebServerPortSelected
        {
            get
            {
                return rbWebServerPort.Checked;
            }
            set
            {
                rbWebServerPort.Checked = value;
            }
        }

        /// <summary>
        /// Port to listen on (if a Dedicated Port has been specified).
        /// </summary>
        public string Port
        {
            get
            {
                return txtPort.Text;
            }
            set
            {
                txtPort.Text = value;
            }
        }  

        /// <summary>
        /// True to use HTTPS (default is HTTP)
        /// </summary>
        public bool UseHTTPS 
        { 
            get
            {
                return ckUseHTTPS.Checked;
            }
            set
            {
                ckUseHTTPS.Checked = value;
            }
        }

        /// <summary>
        /// Certificate file (the name of a .pem file to be loaded).
        /// </summary>
        public string CertificateFilePath 
        { 
            get
            {
                return browseCertificateFile.Path;
            }
            set
            {
                browseCertificateFile.Path = value;
            }
        }

        /// <summary>
        /// Private key file (empty if the private key is stored in the certificate, which it usually is)
        /// </summary>
        public string PrivateKeyFilePath 
        { 
            get
            {
                return browsePrivateKeyFile.Path;
            }
            set
            {
                browsePrivateKeyFile.Path = value;
            }
        }

        /// <summary>
        /// True means check that connecting clients have a certificate signed by the server.
        /// </summary>
        public bool VerifyPeer 
        { 
            get
            {
                return ckVerifyPeers.Checked;
            }
            set
            {
                ckVerifyPeers.Checked = value;
            }
        }

        /// <summary>
        /// Certificate Authority file to use to verify the peer certs against.
        /// </summary>
        public string CertificateAuthorityFilePath 
        { 
            get
            {
                return browseCertificateAuthorityFile.Path;
            }
            set
            {
                browseCertificateAuthorityFile.Path = value;
            }
        }

        /// <summary>
        /// Automatically serve files from a directory, and ignore Input and Output scripts.
        /// </summary>
        public bool ServeFilesFromDirectory 
        { 
            get
            {
                return ckServeFilesFromDirectory.Checked;
            }
            set
            {
                ckServeFilesFromDirectory.Checked = value;
            }
        }

        /// <summary>
        /// Directory from which files are served.
        /// </summary>
        public string DirectoryForFilesPath 
        { 
            get
            {
                return browseDirectoryForFiles.Path;
            }
            set
            {
                browseDirectoryForFiles.Path = value;
            }
        }


        /// <summary>
        /// Binds the <see cref="UseDedicatedPortSelected"/> property to a datasource via a data memeber.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataMember"></param>
        public void AddUseDedicatedPortSelectedDataBindings(object dataSource, string dataMember)
        {
            rbDedicatedPort.DataBindings.Add("Checked", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation, null);
        }

        /// <summary>
        /// Binds the <see cref="UseWebServerPortSelected"/> property to a datasource via a data memeber.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataMember"></param>
        public void AddUseWebServerPortSelectedDataBindings(object dataSource, string dataMember)
        {
            rbWebServerPort.DataBindings.Add("Checked", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation, null);
        }
        
        /// <summary>
        /// Binds the <see cref="Port"/> property to a datasource via a data memeber.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataMember"></param>
        public void AddPortDataBindings(object dataSource, string dataMember)
        {
            txtPort.DataBindings.Add("Text", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation, null);
        }
        
        /// <summary>
        /// Binds the <see cref="UseHTTPS"/> property to a datasource via a data memeber.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataMember"></param>
        public void AddUseHTTPSDataBindings(object dataSource, string dataMember)
        {
            ckUseHTTPS.DataBindings.Add("Checked", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation, null);
        }

        /// <summary>
        /// Binds the <see cref="CertificateFilePath"/> property to a datasource via a data memeber.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataMember"></param>
        public void AddCertificateFilePathDataBindings(object dataSource, string dataMember)
        {
            browseCertificateFile.DataBindings.Add("Path", dataSource, dataMember, false, DataSourceUpdateMode.OnPropertyChanged, null);
        }

        /// <summary>
        /// Binds the <see cref="PrivateKeyFilePath"/> property to a datasource via a data memeber.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataMember"></param>
        public void AddPrivateKeyFilePathDataBindings(object dataSource, string dataMember)
        {
            browsePrivateKeyFile.DataBindings.Add("Path", dataSource, dataMember, false, DataSourceUpdateMode.OnPropertyChanged, null);
        }

        /// <summary>
        /// Binds the <see cref="VerifyPeer"/> property to a datasource via a data memeber.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataMember"></param>
        public void AddVerifyPeerDataBindings(object dataSource, string dataMember)
        {
            ckVerifyPeers.DataBindings.Add("Checked", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation, null);
        }

        /// <summary>
        /// Binds the <see cref="CertificateAuthorityFilePath"/> property to a datasource via a data memeber.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataMember"></param>
        public void AddCertificateAuthorityFilePathDataBindings(object dataSource, string dataMember)
        {
            browseCertificateAuthorityFile.DataBindings.Add("Path", dataSource, dataMember, false, DataSourceUpdateMode.OnPropertyChanged, null);
        }

        /// <summary>
        /// Binds the <see cref="ServeFilesFromDirectory"/> property to a datasource via a data memeber.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataMember"></param>
        public void AddServeFilesFromDirectoryDataBindings(object dataSource, string dataMember)
        {
            ckServeFilesFromDirectory.DataBindings.Add("Checked", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation, null);
        }

        /// <summary>
        /// Binds the <see cref="DirectoryForFilesPath"/> property to a datasource via a data memeber.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataMember"></param>
        public void AddDirectoryForFilesPathDataBindings(object dataSource, string dataMember)
        {
            browseDirectoryForFiles.DataBindings.Add("Path", dataSource, dataMember, false, DataSourceUpdateMode.OnPropertyChanged, null);
        }

        private void RefreshVisibility()
        {            
            lblPort.Visible = rbDedicatedPort.Checked;
            txtPort.Visible = rbDedicatedPort.Checked;
            lblUseHTTPS.Visible = rbDedicatedPort.Checked;
            ckUseHTTPS.Visible = rbDedicatedPort.Checked;
            lblCertificateFile.Visible = rbDedicatedPort.Checked && ckUseHTTPS.Checked;
            browseCertificateFile.Visible = rbDedicatedPort.Checked && ckUseHTTPS.Checked;
            lblPrivateKeyFile.Visible = rbDedicatedPort.Checked && ckUseHTTPS.Checked;
            browsePrivateKeyFile.Visible = rbDedicatedPort.Checked && ckUseHTTPS.Checked;
            lblVerifyPeer.Visible = rbDedicatedPort.Checked && ckUseHTTPS.Checked;
            ckVerifyPeers.Visible = rbDedicatedPort.Checked && ckUseHTTPS.Checked;            
            lblCertificateAuthorityFile.Visible = rbDedicatedPort.Checked && ckUseHTTPS.Checked && ckVerifyPeers.Checked;
            browseCertificateAuthorityFile.Visible = rbDedicatedPort.Checked && ckUseHTTPS.Checked && ckVerifyPeers.Checked;
            lblServeFilesFromDirectory.Visible = rbDedicatedPort.Checked;
            ckServeFilesFromDirectory.Visible = rbDedicatedPort.Checked;            
            lblDirectoryForFiles.Visible = rbDedicatedPort.Checked && ckServeFilesFromDirectory.Checked;
            browseDirectoryForFiles.Visible = rbDedicatedPort.Checked && ckServeFilesFromDirectory.Checked;

        }
    }
}
