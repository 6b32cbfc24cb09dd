/*
 * Options dialog with two check boxes bound to a ConfigModel and a tab for the reference
 * specification configuration. Each change in the model is passed on as Config_PropertyChanged,
 * and every way of leaving (OK, Cancel or the window's close button) is reported as Quit_Clicked
 * with a DialogResult. The view never closes itself on those events: the presenter decides and
 * calls CloseOption. The presenter is registered on the first idle moment after the form loads.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.PinpointXml.Shared.Presentation;
using Almevan.PinpointXml.Shared.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.PinpointXml.Shared
{
    public partial class Option : BaseForm, IOptionView, IBaseView, IReferenceSpecificationConfigurationControlHost
    {
        #region Attributes
        private OptionPresenter _presenter;

        private ConfigModel _config;
        #endregion

        #region constructors
        public Option(OptionPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
        }
        #endregion

        #region Events handling
        void config_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnConfig_PropertyChanged(sender, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Waiting for Application.Idle puts registration after the load has finished and
            // pending messages are handled; the handler removes itself so it runs once.
            Application.Idle += View_Load;
        }
        void View_Load(object sender, EventArgs e)
        {
            Application.Idle -= View_Load;

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is cancelled and reported as Abort, so closing from the title bar goes
            // through the same presenter decision as the buttons.
            e.Cancel = true;

            OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Abort));

        }

        void btnOK_Click(object sender, EventArgs e)
        {
            OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.OK));
        }
        void btnCancel_Click(object sender, EventArgs e)
        {
            OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Cancel));
        }
        #endregion

        #region Users Interaction Callback
        public event EventHandler<PropertyChangedEventArgs> Config_PropertyChanged;    
        public event EventHandler<QuitClickedEventArgs>     Quit_Clicked;

        public ConfigModel Config
        {
            get { return _config; }
            // The old model's handler is removed before switching, so a replaced model no longer
            // raises events here and a model set twice is not subscribed twice; null leaves the
            // boxes unbound.
            set
            {
                if (_config != null)
                {
                    _config.PropertyChanged -= config_PropertyChanged;
                }

                _config = value;
                ResetConfigBindings();

                if (_config != null)
                {
                    _config.PropertyChanged += config_PropertyChanged;
                }
            }
        }
        #endregion

        public void CloseOption()
        {
           // Removing the cancelling handler first is what lets this Close actually close the
           // form.
           FormClosing  -= View_FormClosing;

            Close();
        }

        public ReferenceSpecificationConfigurationControlPresenter ShowReferenceSpecificationConfiguration()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowReferenceSpecificationConfiguration(this);
        }

        public void AddReferenceSpecificationConfigurationControl(Control newControl)
        {
            // A copy is enumerated because disposing a child removes it from its parent's Controls
            // collection.
            foreach (Control control in tabPageReferenceProfile.Controls.OfType<Control>().ToList())
            {
                control.Dispose();
            }

            tabPageReferenceProfile.Controls.Clear();
            // Passing null just empties the tab.
            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageReferenceProfile.Controls.Add(newControl);
            }
        }

        protected void OnConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Config_PropertyChanged != null)
                Config_PropertyChanged(sender, e);
        }

        protected void OnQuit_Clicked(QuitClickedEventArgs e)
        {
            if (Quit_Clicked != null)
                Quit_Clicked(this, e);
        }

        void ClearConfigBindings()
        {
            ckCaseSensitive.DataBindings.Clear();
            ckAutoApplyChange.DataBindings.Clear();
        }
        void ResetConfigBindings()
        {
            // Old bindings are cleared first, because WinForms throws if a second binding is added
            // for the same Checked property.
            ClearConfigBindings();

            if (Config != null)
            {
                // OnPropertyChanged writes each click straight into the model, which then raises
                // PropertyChanged and, through this form, Config_PropertyChanged.
                ckCaseSensitive.DataBindings.Add("Checked", Config, "CaseSensitiveDataFilter", false, DataSourceUpdateMode.OnPropertyChanged);

                ckAutoApplyChange.DataBindings.Add("Checked", Config, "AutoApplyChanges", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
              
                // Exceptions while detaching are ignored so that components are still disposed and
                // the base disposal runs.
                try
                {
                    ClearConfigBindings();

                    // Unsubscribe UI
                    FormClosing      -= View_FormClosing;
                    btnOK.Click      -= btnOK_Click;
                    btnCancel.Click  -= btnCancel_Click;

                    // Unsubscribe Config
                    if (_config != null)
                    {
                        _config.PropertyChanged -= config_PropertyChanged;
                    }

                    // Release the presenter
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch { /* Ensure a graceful disposal */}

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
