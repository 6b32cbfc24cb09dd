using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using System;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Web Service Lincence Manager 
    /// </summary>
    public partial class ManageWebServiceLicense : BaseForm, IManageWebServiceLicenseView
    {
        ManageWebServiceLicensePresenter _presenter;
        ManageWebServiceLicenseModel _serviceLicense;

        private string _registerStepsLabelText;

        /// <summary>
        /// Event raised when Validate is asked
        /// </summary>
        public event EventHandler<EventArgs> Validate_Clicked;

        /// <summary>
        /// Event raised when closing is asked
        /// </summary>
        public event EventHandler<EventArgs> Close_Clicked;

        /// <summary>
        /// Event raise when renew License is asked
        /// </summary>
        public event EventHandler Renew_Clicked;

        /// <summary>
        /// Event urasied when sending Id is rasied
        /// </summary>
        public event EventHandler Send_Clicked;

        public event EventHandler Paste_Clicked;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="presenter">web service license manager</param>
        public ManageWebServiceLicense(ManageWebServiceLicensePresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            _registerStepsLabelText = lblRegister.Text;
        }

        /// <summary>
        /// Register the view with the presenter once the application is idle.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Application.Idle += View_Load;
        }

        private void View_Load(object sender, EventArgs e)
        {
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Shared.HL7.UI.Resources.Resource.ResourceManager);
        }

        #region Events

        /// <summary>
        /// Inform the presenter that the Validate button has been clicked.
        /// </summary>
        void btnValidate_Click(object sender, EventArgs e)
        {
            OnValidate_Clicked(sender, e);
        }

        /// <summary>
        /// Inform the presenter that the Close button has been clicked.
        /// </summary>
        void btnOk_Click(object sender, EventArgs e)
        {
            OnClose_Clicked(sender, e);
        }

       

        /// <summary>
        /// Event fired when renew is clicked.
        /// We notify our parent that the link has been clicked.
        /// </summary>
        private void lnkRenew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Renew_Clicked.Raise(sender, e);
        }

        private void lnkSendId_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Send_Clicked.Raise(sender, e);
        }

        private void lnkPasteKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Paste_Clicked.Raise(sender, e);
            txtNewKey.Text = String.Empty;
            txtNewKey.Paste();
        }

        #endregion



        #region ManageServerLicenseModel

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public ManageWebServiceLicenseModel ServiceLicense
        {
            get
            {
                return _serviceLicense;
            }

            set
            {
                _serviceLicense = value;

                ResetAllBinding();
                UpdateControls();

            }
        }
        #endregion

        /// <summary>
        /// Closes the web service license manager
        /// </summary>
        public void CloseManageWebServiceLicense()
        {
            Close();
        }

        /// <summary>
        /// show a prompt to renew the license
        /// </summary>
        public void ShowRenewal()
        {
            lnkRenew.Visible = false;
            lblRegister.Visible = true;
            tlpRegister.Visible = true;

        }
        /// <summary>
        /// show a prompt to register a license
        /// </summary>
        public void ShowRegister()
        {
            lnkRenew.Visible = false;
            lblRegister.Visible = true;
            tlpRegister.Visible = true;
        }

        #region Event Raising Functions

        /// <summary>
        /// Is called when Validate is called.
        /// </summary>
        /// <param name="sender">invoker</param>
        /// <param name="e">event args</param>
        protected void OnValidate_Clicked(object sender, EventArgs e)
        {
            if (Validate_Clicked != null)
            {
                Validate_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Is called when Closing is called.
        /// </summary>
        /// <param name="sender">invoker</param>
        /// <param name="e">event args</param>
        protected void OnClose_Clicked(object sender, EventArgs e)
        {
            if (Close_Clicked != null)
            {
                Close_Clicked(sender, e);
            }
        }
        #endregion

        #region DataBinding

        #region Binding Clear

        /// <summary>
        /// Clear all the bindings
        /// </summary>
        void ClearAllBinding()
        {
            txtLicenseKey.DataBindings.Clear();
            lblLimitDate.DataBindings.Clear();
            txtServerId.DataBindings.Clear();
            txtNewKey.DataBindings.Clear();
            btnValidate.DataBindings.Clear();
        }
        #endregion

        #region ResetAllBinding
        /// <summary>
        /// Reset all binding
        /// </summary>
        void ResetAllBinding()
        {
            ClearAllBinding();
            if (ServiceLicense != null)
            {
                txtLicenseKey.DataBindings.Add("Text", ServiceLicense, "Key", false, DataSourceUpdateMode.OnPropertyChanged);
                lblLimitDate.DataBindings.Add("Text", ServiceLicense, "LimitDateDisplayValue", false, DataSourceUpdateMode.OnPropertyChanged);
                txtServerId.DataBindings.Add("Text", ServiceLicense, "ServerId", false, DataSourceUpdateMode.OnPropertyChanged);
                txtNewKey.DataBindings.Add("Text", ServiceLicense, "NewKey", false, DataSourceUpdateMode.OnPropertyChanged);
                btnValidate.DataBindings.Add("Enabled", ServiceLicense, "IsValidateEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }
        #endregion

        
        /// <summary>
        /// Update the ui based on the content of the license
        /// </summary>
        void UpdateControls()
        {
            bool hasKey = !String.IsNullOrEmpty(_serviceLicense.Key);
            lblLicenseKey.Visible = hasKey;
            txtLicenseKey.Visible = hasKey;
            lblLimitDateLabel.Visible = hasKey;
            lblLimitDate.Visible = hasKey;

            lblLimitDate.ForeColor = _serviceLicense.LimitDate < DateTime.Now ? System.Drawing.Color.FromArgb(192, 0, 0) : System.Drawing.Color.Black;

            lnkRenew.Visible = hasKey;

            string stepsRenewText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblRenewLicense");
            string stepsRegisterText = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblRegisterLicense");
            lblRegister.Text = hasKey ? stepsRenewText : stepsRegisterText;
            lblRegister.Visible =  !hasKey;
            tlpRegister.Visible = !hasKey;

        }
       #endregion

        #region IDisposable Members

        /// <summary>
        /// Bindings, events and the presenter are released when the window is closed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // unregister binding
                    ClearAllBinding();

                    // unregister events
                    this.Load -= View_Load;
                    btnValidate.Click -= btnValidate_Click;
                    btnClose.Click -= btnOk_Click;
                    lnkRenew.LinkClicked -= lnkRenew_LinkClicked;
                    lnkSendId.LinkClicked -= lnkSendId_LinkClicked;
                    lnkPasteKey.LinkClicked -= lnkPasteKey_LinkClicked;

                    // unload the presenter
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch { }


                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
