/*
 * Options dialog built as a passive view: button clicks, the tips link, window closing and config
 * changes become events for a presenter, which drives the form back through the IOptionView
 * members. Registration with the presenter waits for the first Application.Idle after load and is
 * undone in Dispose. Three check boxes are two-way bound to the current ConfigModel and are
 * rebound whenever Config is replaced. Tab pages receive child controls built by the navigation
 * managers, and each add first disposes the page's previous contents. Closing the window is
 * cancelled and routed through the presenter until CloseOption unhooks that handler.
 */
using Almevan.Cloak.Shared.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TabControl = Almevan.Shared.UI.TabControl;
using TabPage = Almevan.Shared.UI.TabPage;

namespace Almevan.Cloak.Shared
{
    public partial class Option: BaseForm, IOptionView, IReferenceSpecificationConfigurationControlHost        
    {
        /// <summary>
        /// Set in the constructor, registered with on the first idle after load, and unregistered
        /// in Dispose.
        /// </summary>
        private OptionPresenter _presenter = null;
        public event EventHandler<PropertyChangedEventArgs> Config_PropertyChanged;
        public event EventHandler<QuitClickedEventArgs> Quit_Clicked;
        public event EventHandler<EventArgs> ResetHiddenTips_Clicked;

        /// <summary>
        /// Model the check boxes are bound to; it is changed only through Config, so the
        /// PropertyChanged subscription always follows the current model.
        /// </summary>
        ConfigModel _config = null;

        public Option(OptionPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            // Each new dialog opens on its first tab.
            tabControlOption.SelectedIndex = 0;            
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Registration is deferred until the message queue goes idle after loading, so the
            // presenter starts working against a form that has finished its load.
            System.Windows.Forms.Application.Idle += View_Load;
        }

        void config_PropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnConfig_PropertyChanged(sender, e);
        }

        void View_Load(object sender, EventArgs e)
        {
            // Unsubscribed first because Idle fires again and again, and registration must happen
            // only once.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Almevan.Cloak.Shared.Resources.Resource.ResourceManager);

        }

        /// <summary>
        /// Every close attempt is cancelled and reported as an Abort quit, which leaves the
        /// presenter to decide whether to close through CloseOption.
        /// </summary>
        void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Close event deprecation in the phylosophy of MVP. Will cancel all automatic actions.
            e.Cancel = true;

            //Release the Presentation Layer.
            this.OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Abort));
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            this.OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.OK));
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            this.OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Cancel));
        }

        void btnResetHiddentips_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnResetHiddenTips_Clicked(this, EventArgs.Empty);
        }

        #region IOptionView members

        /// <summary>
        /// The setter detaches from the old model before the swap so its later changes no longer
        /// reach Config_PropertyChanged. Bindings are then rebuilt for the new model, and a null
        /// value leaves the check boxes unbound.
        /// </summary>
        public ConfigModel Config
        {
            get { return this._config; }
            set
            {
                if (this._config != null)
                {
                    this._config.PropertyChanged -= new PropertyChangedEventHandler(config_PropertyChanged);
                }

                this._config = value;
                this.ResetConfigBindings();

                if (this._config != null)
                {
                    this._config.PropertyChanged += new PropertyChangedEventHandler(config_PropertyChanged);
                }
            }
        }

        public Almevan.Shared.UI.Presentation.ReferenceSpecificationConfigurationControlPresenter
            ShowReferenceSpecificationConfiguration()
        {
            // The reference profile control comes from the shared library's navigation manager,
            // while the two methods below use this assembly's NavigationManager.
            return Almevan.Shared.UI.NavigationManager.Instance.ShowReferenceSpecificationConfiguration(this);
        }

        public Almevan.Shared.HL7.UI.Presentation.MessageDelimitersOptionControlPresenter ShowMessageDelimitersOption()
        {
            return NavigationManager.Instance.ShowMessageDelimitersOption(this);
        }

        public Almevan.Shared.HL7.UI.Presentation.DeIdentificationConfigurationControlPresenter ShowDeIdentificationConfiguration()
        {
            return NavigationManager.Instance.ShowDeIdentificationConfiguration(this);
        }

        public void CloseOption()
        {
            //unsubscribed before close otherwise may enter an infinite loop
            this.FormClosing -= new FormClosingEventHandler(View_FormClosing);
            
            // With View_FormClosing removed, Close goes through; otherwise that handler would
            // cancel it and raise Quit_Clicked again.
            this.Close();
        }

        /// <summary>
        /// Hides each optional preference control whose flag is false and removes the preferences
        /// tab when no flag is set.
        /// </summary>
        internal void SetControlsVisibility(OptionPreferences preferences)
        {
            chkCheckForUpdate.Visible = preferences.CheckForUpdate;
            panShowTips.Visible = preferences.ShowTips;
            chkShowDidYouKnow.Visible = preferences.ShowDidYouKnow;

            SetTabVisibility(tabControlOption, tabPagePreferences, preferences.Any);
        }

        /// <summary>
        /// ToList takes a snapshot because disposing a control removes it from its parent's
        /// collection. Disposal is explicit because Controls.Clear only detaches the children. A
        /// null newControl simply leaves the tab empty.
        /// </summary>
        public void AddReferenceSpecificationConfigurationControl(Control newControl)
        {
            foreach (var c in tabPageReferenceProfile.Controls.OfType<Control>().ToList())
                c.Dispose();

            tabPageReferenceProfile.Controls.Clear();

            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageReferenceProfile.Controls.Add(newControl);
            }
        }

        /// <summary>
        /// Same dispose, clear and fill steps, applied to the delimiters tab.
        /// </summary>
        internal void AddMessageDelimitersOption(Control newControl)
        {
            foreach (var c in tabPageDelimiters.Controls.OfType<Control>().ToList())
                c.Dispose();

            tabPageDelimiters.Controls.Clear();

            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageDelimiters.Controls.Add(newControl);
            }
        }

        /// <summary>
        /// Same dispose, clear and fill steps, applied to the settings tab.
        /// </summary>
        internal void AddDeIdentificationConfiguration(Control newControl)
        {
            foreach (var c in this.tabPageSettings.Controls.OfType<Control>().ToList())
                c.Dispose();

            this.tabPageSettings.Controls.Clear();


            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                this.tabPageSettings.Controls.Add(newControl);
            }
        }
        #endregion
        #region events raising
        /// <summary>
        /// Raised only when a handler is attached; the sender passed on is the ConfigModel, not the
        /// form.
        /// </summary>
        protected void OnConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.Config_PropertyChanged != null)
            {
                this.Config_PropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// The sender is the form, and the DialogResult in e marks OK, Cancel, or Abort for a
        /// window close.
        /// </summary>
        protected void OnQuit_Clicked(QuitClickedEventArgs e)
        {
            if (this.Quit_Clicked != null)
            {
                this.Quit_Clicked(this, e);
            }
        }

        /// <summary>
        /// The sender is the form itself, passed on from the link handler.
        /// </summary>
        protected void OnResetHiddenTips_Clicked(object sender, EventArgs e)
        {
            if (this.ResetHiddenTips_Clicked != null)
            {
                this.ResetHiddenTips_Clicked(sender, e);
            }
        }

        #endregion

        #region data binding helpers
        /// <summary>
        /// Runs before each rebinding and in Dispose, so no check box keeps a binding to an earlier
        /// model.
        /// </summary>
        void ClearConfigBindings()
        {
            this.chkCheckForUpdate.DataBindings.Clear();
            this.chkShowTips.DataBindings.Clear();
            this.chkShowDidYouKnow.DataBindings.Clear();
        }

        void ResetConfigBindings()
        {
            this.ClearConfigBindings();

            if (this.Config != null)
            {
                // OnPropertyChanged writes each tick straight into the model, which raises
                // PropertyChanged and so Config_PropertyChanged without waiting for focus to
                // leave; formatting is off.
                this.chkCheckForUpdate.DataBindings.Add("Checked", this.Config, "CheckForUpdate",
                    false, DataSourceUpdateMode.OnPropertyChanged);
                this.chkShowTips.DataBindings.Add("Checked", this.Config, "ShowTips",
                    false, DataSourceUpdateMode.OnPropertyChanged);
                this.chkShowDidYouKnow.DataBindings.Add("Checked", this.Config, "ShowDidYouKnow",
                    false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }



        /// <summary>
        /// The Contains check stops a repeated call with true from adding the page a second time.
        /// </summary>
        void SetTabVisibility(TabControl tabControl, TabPage tabPage, bool visible)
        {
            if (visible == false)
            {
                tabControl.TabPages.Remove(tabPage);
            }
            else if (tabControl.TabPages.Contains(tabPage) == false)
            {
                tabControl.TabPages.Add(tabPage);
            }
        }
        #endregion

        /// <summary>
        /// Errors during teardown are caught and dropped, so components and base disposal still
        /// run; UnregisterView here pairs with the RegisterView call in View_Load.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ClearConfigBindings();

                    this.btnOk.Click -= new EventHandler(btnOk_Click);
                    this.btnCancel.Click -= new EventHandler(btnCancel_Click);
                    btnResetHiddentips.LinkClicked -= btnResetHiddentips_LinkClicked;

                    if (this._config != null)
                    {
                        this._config.PropertyChanged -= new PropertyChangedEventHandler(config_PropertyChanged);
                    }

                    if (this._presenter != null)
                    {
                        this._presenter.UnregisterView();
                    }
                }
                catch
                {
                }

                if (components != null)
                {
                    components.Dispose();
                }


            }
            base.Dispose(disposing);
        }
    }
}
