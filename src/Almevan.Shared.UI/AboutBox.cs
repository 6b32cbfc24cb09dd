/*
 * Builds the about dialog in code and serves as a passive view: the presenter given to the
 * constructor is registered on Load and unregistered in Dispose. Data comes in through setters
 * (AboutInfo, the connector list and two visibility switches), and user actions go out as
 * Ok_Clicked and EnterLicenseKey_Clicked without the form acting on them itself. CloseAboutBox and
 * ShowRegistration are how the other side closes the box or opens registration.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// About box of a program: product, version and copyright, the connectors loaded, and the link to enter a licence key.
    /// </summary>
    public class AboutBox : BaseForm, IAboutBoxView
    {
        #region Member Variables
        /// <summary>
        /// Kept for the whole life of the form: registered on Load, unregistered in Dispose.
        /// </summary>
        private readonly AboutBoxPresenter _presenter;
        private AboutBoxModel _aboutInfo;
        private PictureBox picLogo;
        private Label lblProduct;
        private Label lblVersion;
        private Label lblCopyright;
        private Label lblConnectors;
        private ListBox lstConnectors;
        private System.Windows.Forms.LinkLabel lnkEnterLicenseKey;
        private Panel panelMenu;
        private Button btnOk;
        #endregion

        #region Events

        /// <summary>
        /// Both events pass on the clicked control as sender, not the form.
        /// </summary>
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> EnterLicenseKey_Clicked;

        #endregion

        #region Constructor

        public AboutBox(AboutBoxPresenter presenter)
        {
            _presenter = presenter;
            // Controls are built before Load is hooked, so every label and list already exists
            // when the presenter is registered.
            InitializeControls();
            Load += View_Load;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets what the box tells about the program.
        /// </summary>
        public AboutBoxModel AboutInfo
        {
            get
            {
                return _aboutInfo;
            }
            set
            {
                _aboutInfo = value;
                // A null model blanks the caption and the three labels rather than leaving the
                // previous texts.
                Text = value != null ? value.Title : string.Empty;
                lblProduct.Text = value != null ? value.Product : string.Empty;
                lblVersion.Text = value != null ? value.Version : string.Empty;
                lblCopyright.Text = value != null ? value.Copyright : string.Empty;
            }
        }

        public bool EnterLicenseKeyEnabled
        {
            set { lnkEnterLicenseKey.Visible = value; }
        }

        public bool ConnectorEnabled
        {
            set
            {
                // The caption and the list are hidden or shown together; the list keeps its items
                // either way.
                lblConnectors.Visible = value;
                lstConnectors.Visible = value;
            }
        }

        public List<string> Connectors
        {
            set
            {
                // Each set replaces the whole list, and null leaves it empty: setting {"A","B"}
                // then {"C"} shows only C.
                lstConnectors.Items.Clear();
                foreach (string connector in value ?? new List<string>())
                {
                    lstConnectors.Items.Add(connector);
                }
            }
        }

        #endregion

        #region Methods

        public void CloseAboutBox()
        {
            Close();
        }

        /// <summary>
        /// Show the registration to enter a licence key.
        /// </summary>
        public void ShowRegistration()
        {
            NavigationManager.Instance.ShowRegistration(this, true);
        }

        private void InitializeControls()
        {
            picLogo = new PictureBox { Image = ResourceBranding.AlmevanLogo, SizeMode = PictureBoxSizeMode.Zoom, Location = new Point(10, 10), Size = new Size(64, 64), Name = "picLogo" };
            // The text column starts at x = 85, past the 64-pixel logo at x = 10, whose right edge
            // is at 74; rows sit at y 12, 36 and 56.
            lblProduct = new Label { AutoSize = true, Font = new Font("Arial", 11.25F, FontStyle.Bold), Location = new Point(85, 12), Name = "lblProduct" };
            lblVersion = new Label { AutoSize = true, Location = new Point(85, 36), Name = "lblVersion" };
            lblCopyright = new Label { AutoSize = true, Location = new Point(85, 56), Name = "lblCopyright" };
            lblConnectors = new Label { AutoSize = true, Location = new Point(10, 86), Text = "Connectors:", Name = "lblConnectors" };
            // Anchored on all four sides, so the list takes any extra size on resize; at 380 × 236
            // it ends at y 184, 12 pixels above the 40-pixel bottom panel (236 − 40 = 196).
            lstConnectors = new ListBox { Location = new Point(10, 104), Size = new Size(360, 80), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom, IntegralHeight = false, Name = "lstConnectors" };
            lnkEnterLicenseKey = new System.Windows.Forms.LinkLabel { AutoSize = true, Location = new Point(10, 14), Text = "Enter a license key", Name = "lnkEnterLicenseKey" };
            lnkEnterLicenseKey.LinkClicked += lnkEnterLicenseKey_LinkClicked;
            // Its right edge sits at 295 + 75 = 370, 10 pixels inside the 380-wide panel; the Top
            // | Right anchor keeps that gap when the form widens.
            btnOk = new Button { Text = "Ok", Name = "btnOk", Size = new Size(75, 23), Location = new Point(295, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right, ButtonStyle = ButtonStyle.Highlight };
            btnOk.Click += btnOk_Click;
            panelMenu = new Panel { Dock = DockStyle.Bottom, Size = new Size(380, 40), Name = "panelMenu" };
            panelMenu.Controls.Add(lnkEnterLicenseKey);
            panelMenu.Controls.Add(btnOk);

            // With the same button as accept and cancel, both Enter and Escape act as Ok and raise
            // Ok_Clicked.
            AcceptButton = btnOk;
            CancelButton = btnOk;
            BackColor = Color.White;
            ClientSize = new Size(380, 236);
            Controls.Add(picLogo);
            Controls.Add(lblProduct);
            Controls.Add(lblVersion);
            Controls.Add(lblCopyright);
            Controls.Add(lblConnectors);
            Controls.Add(lstConnectors);
            Controls.Add(panelMenu);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutBox";
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            // Registration waits for Load rather than the constructor; RegisterView also receives
            // the shared resource manager.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only raises the event; closing is left to its handler, for example through
            // CloseAboutBox.
            Ok_Clicked?.Invoke(sender, e);
        }

        private void lnkEnterLicenseKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EnterLicenseKey_Clicked?.Invoke(sender, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Any exception from unregistering or from the base disposal is caught and dropped, so
            // Dispose does not throw.
            try
            {
                if (disposing)
                {
                    Load -= View_Load;
                    // Load is unhooked and the presenter detached before the base disposal, while
                    // the controls still exist.
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
