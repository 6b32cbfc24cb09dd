using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI
{
    partial class HTTPServerSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblHTTPChannelsServer;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblUseHTTPS;
        private System.Windows.Forms.Label lblCertificateFile;
        private System.Windows.Forms.Label lblPrivateKeyFile;
        private System.Windows.Forms.Label lblVerifyPeer;
        private System.Windows.Forms.Label lblCertificateAuthorityFile;
        private System.Windows.Forms.Label lblServeFilesFromDirectory;
        private System.Windows.Forms.Label lblDirectoryForFiles;
        private System.Windows.Forms.Panel panHTTPServerChoices;
        private System.Windows.Forms.RadioButton rbWebServerPort;
        private System.Windows.Forms.RadioButton rbDedicatedPort;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.CheckBox ckUseHTTPS;
        private Almevan.Shared.UI.BrowseFileControl browseCertificateFile;
        private Almevan.Shared.UI.BrowseFileControl browsePrivateKeyFile;
        private System.Windows.Forms.CheckBox ckVerifyPeers;
        private Almevan.Shared.UI.BrowseFileControl browseCertificateAuthorityFile;
        private System.Windows.Forms.CheckBox ckServeFilesFromDirectory;
        private Almevan.Shared.UI.BrowseFileControl browseDirectoryForFiles;        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources are to be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {                
                this.rbDedicatedPort.CheckedChanged -= rbDedicatedPort_CheckedChanged;
                this.ckUseHTTPS.CheckedChanged -= ckUseHTTPS_CheckedChanged;
                this.ckVerifyPeers.CheckedChanged -= ckVerifyPeers_CheckedChanged;
                this.ckServeFilesFromDirectory.CheckedChanged -= ckServeFilesFromDirectory_CheckedChanged;

                this.txtPort.DataBindings.Clear();                
                this.ckUseHTTPS.DataBindings.Clear();                
                this.ckVerifyPeers.DataBindings.Clear();                
                this.ckServeFilesFromDirectory.DataBindings.Clear();                

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.browseDirectoryForFiles = new Almevan.Shared.UI.BrowseFileControl();
            this.browseCertificateAuthorityFile = new Almevan.Shared.UI.BrowseFileControl();
            this.browsePrivateKeyFile = new Almevan.Shared.UI.BrowseFileControl();
            this.lblHTTPChannelsServer = new System.Windows.Forms.Label();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblUseHTTPS = new System.Windows.Forms.Label();
            this.lblCertificateFile = new System.Windows.Forms.Label();
            this.lblPrivateKeyFile = new System.Windows.Forms.Label();
            this.lblVerifyPeer = new System.Windows.Forms.Label();
            this.lblCertificateAuthorityFile = new System.Windows.Forms.Label();
            this.lblServeFilesFromDirectory = new System.Windows.Forms.Label();
            this.lblDirectoryForFiles = new System.Windows.Forms.Label();
            this.panHTTPServerChoices = new System.Windows.Forms.Panel();
            this.rbWebServerPort = new System.Windows.Forms.RadioButton();
            this.rbDedicatedPort = new System.Windows.Forms.RadioButton();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.ckUseHTTPS = new System.Windows.Forms.CheckBox();
            this.ckVerifyPeers = new System.Windows.Forms.CheckBox();
            this.ckServeFilesFromDirectory = new System.Windows.Forms.CheckBox();
            this.browseCertificateFile = new Almevan.Shared.UI.BrowseFileControl();
            this.tlpMain.SuspendLayout();
            this.panHTTPServerChoices.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AccessibleName = "tlpMain";
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.browseDirectoryForFiles, 1, 8);
            this.tlpMain.Controls.Add(this.browseCertificateAuthorityFile, 1, 6);
            this.tlpMain.Controls.Add(this.browsePrivateKeyFile, 1, 4);
            this.tlpMain.Controls.Add(this.lblHTTPChannelsServer, 0, 0);
            this.tlpMain.Controls.Add(this.lblPort, 0, 1);
            this.tlpMain.Controls.Add(this.lblUseHTTPS, 0, 2);
            this.tlpMain.Controls.Add(this.lblCertificateFile, 0, 3);
            this.tlpMain.Controls.Add(this.lblPrivateKeyFile, 0, 4);
            this.tlpMain.Controls.Add(this.lblVerifyPeer, 0, 5);
            this.tlpMain.Controls.Add(this.lblCertificateAuthorityFile, 0, 6);
            this.tlpMain.Controls.Add(this.lblServeFilesFromDirectory, 0, 7);
            this.tlpMain.Controls.Add(this.lblDirectoryForFiles, 0, 8);
            this.tlpMain.Controls.Add(this.panHTTPServerChoices, 1, 0);
            this.tlpMain.Controls.Add(this.txtPort, 1, 1);
            this.tlpMain.Controls.Add(this.ckUseHTTPS, 1, 2);
            this.tlpMain.Controls.Add(this.ckVerifyPeers, 1, 5);
            this.tlpMain.Controls.Add(this.ckServeFilesFromDirectory, 1, 7);
            this.tlpMain.Controls.Add(this.browseCertificateFile, 1, 3);
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 9;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(396, 272);
            this.tlpMain.TabIndex = 0;
            // 
            // browseDirectoryForFiles
            // 
            this.browseDirectoryForFiles.AccessibleName = "bfcDirectory";
            this.browseDirectoryForFiles.AfterSizeChangedEnabled = false;
            this.browseDirectoryForFiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.browseDirectoryForFiles.BackColor = System.Drawing.Color.White;

            this.browseDirectoryForFiles.BrowseFileType = BrowseFileType.None;
            this.browseDirectoryForFiles.BrowserExtension = null;
            this.browseDirectoryForFiles.BrowserFilter = null;
            this.browseDirectoryForFiles.BrowserTitle = null;
            this.browseDirectoryForFiles.Location = new System.Drawing.Point(152, 240);
            this.browseDirectoryForFiles.Name = "browseDirectoryForFiles";
            this.browseDirectoryForFiles.Path = "";
            this.browseDirectoryForFiles.Size = new System.Drawing.Size(241, 29);
            this.browseDirectoryForFiles.TabIndex = 17;
            // 
            // browseCertificateAuthorityFile
            // 
            this.browseCertificateAuthorityFile.AccessibleName = "bfcCertificateAuthority";
            this.browseCertificateAuthorityFile.AfterSizeChangedEnabled = false;
            this.browseCertificateAuthorityFile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.browseCertificateAuthorityFile.BackColor = System.Drawing.Color.White;

            this.browseCertificateAuthorityFile.BrowseFileType = BrowseFileType.None;
            this.browseCertificateAuthorityFile.BrowserExtension = null;
            this.browseCertificateAuthorityFile.BrowserFilter = null;
            this.browseCertificateAuthorityFile.BrowserTitle = null;
            this.browseCertificateAuthorityFile.Location = new System.Drawing.Point(152, 185);
            this.browseCertificateAuthorityFile.Name = "browseCertificateAuthorityFile";
            this.browseCertificateAuthorityFile.Path = "";
            this.browseCertificateAuthorityFile.Size = new System.Drawing.Size(241, 29);
            this.browseCertificateAuthorityFile.TabIndex = 16;
            // 
            // browsePrivateKeyFile
            // 
            this.browsePrivateKeyFile.AccessibleName = "bfcPrivateKey";
            this.browsePrivateKeyFile.AfterSizeChangedEnabled = false;
            this.browsePrivateKeyFile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.browsePrivateKeyFile.BackColor = System.Drawing.Color.White;

            this.browsePrivateKeyFile.BrowseFileType = BrowseFileType.None;
            this.browsePrivateKeyFile.BrowserExtension = null;
            this.browsePrivateKeyFile.BrowserFilter = null;
            this.browsePrivateKeyFile.BrowserTitle = null;
            this.browsePrivateKeyFile.Location = new System.Drawing.Point(152, 130);
            this.browsePrivateKeyFile.Name = "browsePrivateKeyFile";
            this.browsePrivateKeyFile.Path = "";
            this.browsePrivateKeyFile.Size = new System.Drawing.Size(241, 29);
            this.browsePrivateKeyFile.TabIndex = 15;
            // 
            // lblHTTPChannelsServer
            // 
            this.lblHTTPChannelsServer.AccessibleName = "lblHTTPChannelsServer";
            this.lblHTTPChannelsServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lblHTTPChannelsServer.AutoSize = true;
            this.lblHTTPChannelsServer.Location = new System.Drawing.Point(3, 16);
            this.lblHTTPChannelsServer.Name = "lblHTTPChannelsServer";
            this.lblHTTPChannelsServer.Size = new System.Drawing.Size(143, 13);
            this.lblHTTPChannelsServer.TabIndex = 0;
            this.lblHTTPChannelsServer.Text = "From HTTP Channels Server";
            // 
            // lblPort
            // 
            this.lblPort.AccessibleName = "lblPort";
            this.lblPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(120, 52);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(26, 13);
            this.lblPort.TabIndex = 1;
            this.lblPort.Text = "Port";
            // 
            // lblUseHTTPS
            // 
            this.lblUseHTTPS.AccessibleName = "lblUseHTTPS";
            this.lblUseHTTPS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lblUseHTTPS.AutoSize = true;
            this.lblUseHTTPS.Location = new System.Drawing.Point(81, 75);
            this.lblUseHTTPS.Name = "lblUseHTTPS";
            this.lblUseHTTPS.Size = new System.Drawing.Size(65, 13);
            this.lblUseHTTPS.TabIndex = 2;
            this.lblUseHTTPS.Text = "Use HTTPS";
            // 
            // lblCertificateFile
            // 
            this.lblCertificateFile.AccessibleName = "lblCertificateFile";
            this.lblCertificateFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lblCertificateFile.AutoSize = true;
            this.lblCertificateFile.Location = new System.Drawing.Point(73, 103);
            this.lblCertificateFile.Name = "lblCertificateFile";
            this.lblCertificateFile.Size = new System.Drawing.Size(73, 13);
            this.lblCertificateFile.TabIndex = 3;
            this.lblCertificateFile.Text = "Certificate File";
            // 
            // lblPrivateKeyFile
            // 
            this.lblPrivateKeyFile.AccessibleName = "lblPrivateKeyFile";
            this.lblPrivateKeyFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lblPrivateKeyFile.AutoSize = true;
            this.lblPrivateKeyFile.Location = new System.Drawing.Point(66, 138);
            this.lblPrivateKeyFile.Name = "lblPrivateKeyFile";
            this.lblPrivateKeyFile.Size = new System.Drawing.Size(80, 13);
            this.lblPrivateKeyFile.TabIndex = 4;
            this.lblPrivateKeyFile.Text = "Private Key File";
            // 
            // lblVerifyPeer
            // 
            this.lblVerifyPeer.AccessibleName = "lblVerifyPeer";
            this.lblVerifyPeer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lblVerifyPeer.AutoSize = true;
            this.lblVerifyPeer.Location = new System.Drawing.Point(88, 165);
            this.lblVerifyPeer.Name = "lblVerifyPeer";
            this.lblVerifyPeer.Size = new System.Drawing.Size(58, 13);
            this.lblVerifyPeer.TabIndex = 5;
            this.lblVerifyPeer.Text = "Verify Peer";
            // 
            // lblCertificateAuthorityFile
            // 
            this.lblCertificateAuthorityFile.AccessibleName = "lblCertificateAuthorityFile";
            this.lblCertificateAuthorityFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lblCertificateAuthorityFile.AutoSize = true;
            this.lblCertificateAuthorityFile.Location = new System.Drawing.Point(29, 193);
            this.lblCertificateAuthorityFile.Name = "lblCertificateAuthorityFile";
            this.lblCertificateAuthorityFile.Size = new System.Drawing.Size(117, 13);
            this.lblCertificateAuthorityFile.TabIndex = 6;
            this.lblCertificateAuthorityFile.Text = "Certificate Authority File";
            // 
            // lblServeFilesFromDirectory
            // 
            this.lblServeFilesFromDirectory.AccessibleName = "lblServerFiles";
            this.lblServeFilesFromDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lblServeFilesFromDirectory.AutoSize = true;
            this.lblServeFilesFromDirectory.Location = new System.Drawing.Point(7, 220);
            this.lblServeFilesFromDirectory.Name = "lblServerFiles";
            this.lblServeFilesFromDirectory.Size = new System.Drawing.Size(139, 13);
            this.lblServeFilesFromDirectory.TabIndex = 7;
            this.lblServeFilesFromDirectory.Text = "Serve Files From a Directory";
            // 
            // lblDirectoryForFiles
            // 
            this.lblDirectoryForFiles.AccessibleName = "lblDirectoryForFiles";
            this.lblDirectoryForFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lblDirectoryForFiles.AutoSize = true;
            this.lblDirectoryForFiles.Location = new System.Drawing.Point(58, 248);
            this.lblDirectoryForFiles.Name = "lblDirectoryForFiles";
            this.lblDirectoryForFiles.Size = new System.Drawing.Size(88, 13);
            this.lblDirectoryForFiles.TabIndex = 8;
            this.lblDirectoryForFiles.Text = "Directory for Files";
            // 
            // panHTTPServerChoices
            // 
            this.panHTTPServerChoices.AccessibleName = "panHTTPServerChoices";
            this.panHTTPServerChoices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.panHTTPServerChoices.AutoSize = true;
            this.panHTTPServerChoices.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panHTTPServerChoices.Controls.Add(this.rbWebServerPort);
            this.panHTTPServerChoices.Controls.Add(this.rbDedicatedPort);
            this.panHTTPServerChoices.Location = new System.Drawing.Point(149, 0);
            this.panHTTPServerChoices.Margin = new System.Windows.Forms.Padding(0);
            this.panHTTPServerChoices.Name = "panHTTPServerChoices";
            this.panHTTPServerChoices.Size = new System.Drawing.Size(126, 46);
            this.panHTTPServerChoices.TabIndex = 9;
            // 
            // rbWebServerPort
            // 
            this.rbWebServerPort.AccessibleName = "rbWebServerPort";
            this.rbWebServerPort.AutoSize = true;
            this.rbWebServerPort.Location = new System.Drawing.Point(3, 26);
            this.rbWebServerPort.Name = "rbWebServerPort";
            this.rbWebServerPort.Size = new System.Drawing.Size(120, 17);
            this.rbWebServerPort.TabIndex = 1;            
            this.rbWebServerPort.TabStop = true;
            this.rbWebServerPort.Text = "Use web server port";
            this.rbWebServerPort.UseVisualStyleBackColor = true;
            // 
            // rbDedicatedPort
            // 
            this.rbDedicatedPort.AccessibleName = "rbDedicatedPort";
            this.rbDedicatedPort.AutoSize = true;
            this.rbDedicatedPort.Location = new System.Drawing.Point(3, 3);
            this.rbDedicatedPort.Name = "rbDedicatedPort";
            this.rbDedicatedPort.Size = new System.Drawing.Size(115, 17);
            this.rbDedicatedPort.TabIndex = 0;            
            this.rbDedicatedPort.TabStop = true;
            this.rbDedicatedPort.Text = "Use dedicated port";
            this.rbDedicatedPort.UseVisualStyleBackColor = true;
            this.rbDedicatedPort.CheckedChanged += rbDedicatedPort_CheckedChanged;
            // 
            // txtPort
            // 
            this.txtPort.AccessibleName = "txtPort";
            this.txtPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.txtPort.Location = new System.Drawing.Point(152, 49);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(100, 20);
            this.txtPort.TabIndex = 10;
            //
            // ckUseHTTPS
            // 
            this.ckUseHTTPS.AccessibleName = "ckUseHTTPS";
            this.ckUseHTTPS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.ckUseHTTPS.AutoSize = true;
            this.ckUseHTTPS.Location = new System.Drawing.Point(152, 75);
            this.ckUseHTTPS.Name = "ckUseHTTPS";
            this.ckUseHTTPS.Size = new System.Drawing.Size(15, 14);
            this.ckUseHTTPS.TabIndex = 11;
            this.ckUseHTTPS.UseVisualStyleBackColor = true;
            this.ckUseHTTPS.CheckedChanged += ckUseHTTPS_CheckedChanged;
            // 
            // ckVerifyPeers
            // 
            this.ckVerifyPeers.AccessibleName = "ckVerifyPeers";
            this.ckVerifyPeers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.ckVerifyPeers.AutoSize = true;
            this.ckVerifyPeers.Location = new System.Drawing.Point(152, 165);
            this.ckVerifyPeers.Name = "ckVerifyPeers";
            this.ckVerifyPeers.Size = new System.Drawing.Size(15, 14);
            this.ckVerifyPeers.TabIndex = 12;
            this.ckVerifyPeers.UseVisualStyleBackColor = true;
            this.ckVerifyPeers.CheckedChanged += ckVerifyPeers_CheckedChanged;
            // 
            // ckServeFilesFromDirectory
            // 
            this.ckServeFilesFromDirectory.AccessibleName = "ckServeFilesFromDirectory";
            this.ckServeFilesFromDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.ckServeFilesFromDirectory.AutoSize = true;
            this.ckServeFilesFromDirectory.Location = new System.Drawing.Point(152, 220);
            this.ckServeFilesFromDirectory.Name = "ckServeFilesFromDirectory";
            this.ckServeFilesFromDirectory.Size = new System.Drawing.Size(15, 14);
            this.ckServeFilesFromDirectory.TabIndex = 13;
            this.ckServeFilesFromDirectory.UseVisualStyleBackColor = true;
            this.ckServeFilesFromDirectory.CheckedChanged += ckServeFilesFromDirectory_CheckedChanged;
            // 
            // browseCertificateFile
            // 
            this.browseCertificateFile.AccessibleName = "bfcCertificate";
            this.browseCertificateFile.AfterSizeChangedEnabled = false;
            this.browseCertificateFile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.browseCertificateFile.BackColor = System.Drawing.Color.White;

            this.browseCertificateFile.BrowseFileType = BrowseFileType.None;
            this.browseCertificateFile.BrowserExtension = null;
            this.browseCertificateFile.BrowserFilter = null;
            this.browseCertificateFile.BrowserTitle = null;
            this.browseCertificateFile.Location = new System.Drawing.Point(152, 95);
            this.browseCertificateFile.Name = "browseCertificateFile";
            this.browseCertificateFile.Path = "";
            this.browseCertificateFile.Size = new System.Drawing.Size(241, 29);
            this.browseCertificateFile.TabIndex = 14;
            // 
            // HTTPServerSettings
            // 
            this.AccessibleName = "";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "HTTPServerSettings";
            this.Size = new System.Drawing.Size(399, 275);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.panHTTPServerChoices.ResumeLayout(false);
            this.panHTTPServerChoices.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
