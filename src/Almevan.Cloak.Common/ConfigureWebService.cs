/*
 * Presents a Cloak web service configuration whose URL box is bound two-way to the model, and
 * relays five link-label clicks as events for the presenter. Each link's LinkClicked handler calls
 * a matching On… method, which raises the public event with the link label as sender. Setting
 * ConfigureWebServiceData rebinds the URL box, so the presenter's model receives typed changes
 * directly. Presenter registration waits for the first idle tick after load. Dispose detaches the
 * handlers and the binding before unregistering the presenter.
 */
using System;
using System.Windows.Forms;
using Almevan.Cloak.Common.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Resources;

namespace Almevan.Cloak.Common
{
    public partial class ConfigureWebService : BaseForm, IConfigureWebServiceView
    {
        #region Fields

        /// <summary>
        /// Supplied by the constructor and used only for registering and unregistering the view.
        /// </summary>
        ConfigureWebServicePresenter _presenter;

        /// <summary>
        /// Backing store for ConfigureWebServiceData; the URL box is bound to this object.
        /// </summary>
        ConfigureWebServiceModel _configureWebService;

        #endregion

        #region Public Events

        public event EventHandler<EventArgs> Export_Clicked;
        public event EventHandler<EventArgs> ResetToDefault_Clicked;
        public event EventHandler<EventArgs> ClearCache_Clicked;
        public event EventHandler<EventArgs> GetStatistics_Clicked;
        public event EventHandler<EventArgs> ManageLicense_Clicked;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="presenter">Configure web service presenter</param>
        public ConfigureWebService(ConfigureWebServicePresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registration is deferred to Application.Idle so the presenter starts after the form
            // has loaded.
            Application.Idle += View_Load;
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Removed first so the presenter is registered only once, even though Idle keeps
            // firing.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void btnExport_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link label, not the form, is passed on as the event's sender.
            OnExport_Clicked(sender, e);
        }

        private void btnResetToDefault_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnResetToDefault_Clicked(sender, e);
        }

        private void btnClearCache_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnClearCache_Clicked(sender, e);
        }

        private void btnGetStatistics_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnGetStatistics_Clicked(sender, e);
        }

        private void btnManageLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnManageLicense_Clicked(sender, e);
        }

        #endregion

        #region IConfigureWebServiceView Members

        /// <summary>
        /// Configure WebService data.
        /// </summary>
        public ConfigureWebServiceModel ConfigureWebServiceData
        {
            set
            {
                // The field is stored before rebinding, because ResetAllBinding reads the data
                // back through the property getter.
                _configureWebService = value;
                ResetAllBinding();
            }
            get { return _configureWebService; }
        }

        /// <summary>
        /// Close the view
        /// </summary>
        public void CloseConfigureWebService()
        {
            Close();
        }

        /// <summary>
        /// Raise event export clicked
        /// </summary>
        protected void OnExport_Clicked(object sender, EventArgs e)
        {
            // The null check avoids invoking an event that has no subscribers; without it the call
            // would throw NullReferenceException.
            if (Export_Clicked != null)
                Export_Clicked(sender, e);
        }

        /// <summary>
        /// Raise event reset to default clicked
        /// </summary>
        protected void OnResetToDefault_Clicked(object sender, EventArgs e)
        {
            if (ResetToDefault_Clicked != null)
                ResetToDefault_Clicked(sender, e);
        }

        /// <summary>
        /// Raise event clear cache clicked
        /// </summary>
        protected void OnClearCache_Clicked(object sender, EventArgs e)
        {
            if (ClearCache_Clicked != null)
                ClearCache_Clicked(sender, e);
        }

        /// <summary>
        /// Raise event get statistics clicked
        /// </summary>
        protected void OnGetStatistics_Clicked(object sender, EventArgs e)
        {
            if (GetStatistics_Clicked != null)
                GetStatistics_Clicked(sender, e);
        }

        /// <summary>
        /// Raise event manage license clicked
        /// </summary>
        protected void OnManageLicense_Clicked(object sender, EventArgs e)
        {
            if (ManageLicense_Clicked != null)
                ManageLicense_Clicked(sender, e);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only the URL box carries a binding, so clearing it detaches the view from the model.
        /// </summary>
        private void ClearAllBinding()
        {
            txtUrl.DataBindings.Clear();
        }

        /// <summary>
        /// Existing bindings are cleared first, because adding a second Text binding to the same
        /// box would throw.
        /// </summary>
        private void ResetAllBinding()
        {
            ClearAllBinding();
            if (ConfigureWebServiceData != null)
            {
                // OnPropertyChanged writes each keystroke to the model's Url, so readers of the
                // model see the edited value without any explicit save.
                txtUrl.DataBindings.Add("Text", this.ConfigureWebServiceData, "Url", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases the unmanaged resources used by the Form and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Any exception raised during disposal, including from base.Dispose, is caught and
            // discarded, so Dispose never throws.
            try
            {
                if (disposing)
                {
                    // Removing a fresh delegate works because delegates compare equal when they
                    // share the same target and method.
                    btnExport.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnExport_Click);
                    btnResetToDefault.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnResetToDefault_Click);
                    btnClearCache.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnClearCache_Click);
                    btnGetStatistics.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnGetStatistics_LinkClicked);
                    btnManageLicense.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnManageLicense_LinkClicked);

                    // The binding is dropped before unregistering, so the model is no longer
                    // linked to a control that is going away.
                    ClearAllBinding();
                    if (_presenter != null)
                        _presenter.UnregisterView();

                    // components holds designer-created components and is null when none were
                    // created.
                    if (components != null)
                        components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch
            { }
        }

        #endregion
    }
}
