using System;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Workgroup.Resources;

namespace Almevan.Workgroup
{
    public partial class Option : BaseForm, IOptionView
    {
        #region Private Members
        
        private OptionPresenter _presenter;
        private ConfigModel _config;

        #endregion

        #region Constructors

        /// <summary>
        /// initializes a new instance of the <see cref="Option"/> class.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        public Option(OptionPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        #endregion End Constructors area

        #region Events

        /// <summary>
        /// Fired when between form load and when the message loop begins.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Application.Idle += View_Load;
        }

        /// <summary>
        /// Views the load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_Load(object sender, EventArgs e)
        {
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            OnOk_Clicked(sender, e);
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        /// <summary>
        /// Handles the Click event of the btnResetHiddentips control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
        private void btnResetHiddentips_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnResetHiddenTips_Clicked(this, EventArgs.Empty);
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the Config.
        /// </summary>
        /// <value>The config.</value>
        public ConfigModel Config
        {
            get
            {
                return _config;
            }
            set
            {
                _config = value;
                ResetAllBinding();
            }
        }

        #endregion

        #region IOptionView Members

        /// <summary>
        /// Close Form from presenter
        /// </summary>
        public void CloseOption()
        {
            Close();
        }

        /// <summary>
        /// occurs when Ok button is clicked.
        /// </summary>
        public event EventHandler<EventArgs> Ok_Clicked;
        protected void OnOk_Clicked(object sender, EventArgs e)
        {
            if (Ok_Clicked != null)
            {
                Ok_Clicked(sender, e);
            }
        }

        /// <summary>
        /// occurs when Cancel button is clicked.
        /// </summary>
        public event EventHandler<EventArgs> Cancel_Clicked;
        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }

        /// <summary>
        /// occurs when Reset hidden tips button is clicked.
        /// </summary>
        public event EventHandler<EventArgs> ResetHiddenTips_Clicked;
        protected void OnResetHiddenTips_Clicked(object sender, EventArgs e)
        {
            if (ResetHiddenTips_Clicked != null)
            {
                ResetHiddenTips_Clicked(sender, e);
            }
        }
        #endregion

        #region Clean resources

        /// <summary>
        /// Clears all databinding.
        /// </summary>
        private void ClearAllBinding()
        {
            chkCheckForUpdate.DataBindings.Clear();
            chkShowTips.DataBindings.Clear();
            chkShowDidYouKnow.DataBindings.Clear();
            chkAlwaysShowDeleteConfirmation.DataBindings.Clear();
            chkAlwaysShowChangeConfirmation.DataBindings.Clear();
        }

        /// <summary>
        /// Resets all binding.
        /// </summary>
        private void ResetAllBinding()
        {
            ClearAllBinding();
            if (Config != null)
            {
                chkCheckForUpdate.DataBindings.Add("Checked", Config, ConfigModel.PROPERTY_CHECK_FOR_UPDATE, false,
                                                   DataSourceUpdateMode.OnPropertyChanged);
                chkShowTips.DataBindings.Add("Checked", Config, ConfigModel.PROPERTY_SHOW_TIPS, false,
                                             DataSourceUpdateMode.OnPropertyChanged);
                chkShowDidYouKnow.DataBindings.Add("Checked", Config, ConfigModel.PROPERTY_SHOW_DID_YOU_KNOW, false,
                                                   DataSourceUpdateMode.OnPropertyChanged);
                chkAlwaysShowDeleteConfirmation.DataBindings.Add("Checked", Config,
                                                                 ConfigModel.PROPERTY_ALWAYS_SHOW_DELETE_CONFIRMATION,
                                                                 false,
                                                                 DataSourceUpdateMode.OnPropertyChanged);
                chkAlwaysShowChangeConfirmation.DataBindings.Add("Checked", Config,
                                                                 ConfigModel.PROPERTY_ALWAYS_SHOW_CHANGE_CONFIRMATION,
                                                                 false,
                                                                 DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        /// <summary>
        /// Release allocated resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearAllBinding();
                    btnOk.Click -= btnOk_Click;
                    btnCancel.Click -= btnCancel_Click;
                    btnResetHiddentips.LinkClicked -= btnResetHiddentips_LinkClicked;
                    
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch { }

                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
