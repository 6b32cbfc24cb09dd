/*
 * Options dialog that acts as a passive view: it shows settings, raises events, and leaves every
 * decision to the OptionPresenter it is given. It waits for the first idle moment after load
 * before registering itself with that presenter. Assigning Config rebinds five preference
 * checkboxes two-way and forwards the model's PropertyChanged out as Config_PropertyChanged. The
 * title-bar close, OK and Cancel each cancel or skip the real close and only raise Quit_Clicked;
 * the window actually closes only through CloseOption. Three tab pages are filled with controls
 * returned through NavigationManager, and each fill disposes the page's previous content.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Pinpoint.Shared.Presentation;
using Almevan.Pinpoint.Shared.Resources;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Pinpoint.Shared
{
    /// <summary>
    /// Implements IOptionView for the presenter and acts as the host that NavigationManager fills
    /// with configuration controls.
    /// </summary>
    public class Option : BaseForm, IOptionView, IReferenceSpecificationConfigurationControlHost
    {
        #region Attributes

        /// <summary>
        /// Receives RegisterView once the form is idle and UnregisterView on disposal.
        /// </summary>
        private OptionPresenter _presenter;
        /// <summary>
        /// Current model bound to the checkboxes; while it is non-null this form is subscribed to
        /// its PropertyChanged.
        /// </summary>
        private ConfigModel _config;

        #endregion

        #region Controls

        private IContainer components;
        private Almevan.Shared.UI.Button btnOk;
        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.TabControl tabControlOption;
        private Almevan.Shared.UI.TabPage tabPageSettings;
        private Almevan.Shared.UI.TabPage tabPageReferenceProfile;
        private System.Windows.Forms.Label chkCaseSensitiveDataFilterExample;
        private Almevan.Shared.UI.TabPage tabPageDelimiters;
        private Almevan.Shared.UI.TabPage tabPagePreferences;
        private System.Windows.Forms.CheckBox chkCheckForUpdate;
        private System.Windows.Forms.Panel panTabReferencePadding;
        private System.Windows.Forms.CheckBox chkDisplayElementCount;
        private System.Windows.Forms.CheckBox chkDisplayElementPercentage;
        private System.Windows.Forms.FlowLayoutPanel flpPreferences;
        private System.Windows.Forms.Panel panShowTips;
        private System.Windows.Forms.CheckBox chkShowTips;
        private Almevan.Shared.UI.LinkLabel btnResetHiddentips;
        private System.Windows.Forms.FlowLayoutPanel flpSettings;
        private System.Windows.Forms.CheckBox chkShowDidYouKnow;

        #endregion

        /// <summary>
        /// InitializeComponent also hooks View_FormClosing, so from construction on every close
        /// request is cancelled until CloseOption runs.
        /// </summary>
        public Option(OptionPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        private void config_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnConfig_PropertyChanged(sender, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //@note: Delay the view loading so BindingNavigator can use the Properties.Settings' DataBindings queue.
            Application.Idle += View_Load;
        }

        /// <summary>
        /// Application.Idle fires repeatedly, so the handler removes itself first; without that,
        /// RegisterView would run again on every idle pass.
        /// </summary>
        private void View_Load(object sender, EventArgs e)
        {
			Application.Idle -= View_Load;

            //@note: Delayed the view registration so we can use Surface Coordinates for advanced Balloon Tooltip positioning.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        /// <summary>
        /// The close is always cancelled; Abort lets Quit_Clicked handlers tell a window close
        /// apart from the Cancel button.
        /// </summary>
        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Abort));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.OK));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Cancel));
        }

        private void btnResetHiddentips_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnResetHiddenTips_Clicked(this, EventArgs.Empty);
        }

        #region IOptionView Members

        public event EventHandler<PropertyChangedEventArgs> Config_PropertyChanged;
        public event EventHandler<QuitClickedEventArgs> Quit_Clicked;
        public event EventHandler<EventArgs> ResetHiddenTips_Clicked;
        /// <summary>
        /// Steps run in order: detach from the old model, store the new one, rebind, attach.
        /// ResetConfigBindings reads the Config getter, so _config must be stored first. Null
        /// leaves the checkboxes unbound and unsubscribed. Assigning the same instance detaches,
        /// then reattaches, so it gets no duplicate subscription.
        /// </summary>
        public ConfigModel Config
        {
            get
            {
                return _config;
            }

            set
            {
                //@note: Deregister the current's Config's event
                if (_config != null)
                {
                    _config.PropertyChanged -= new PropertyChangedEventHandler(config_PropertyChanged);
                }

                //@note: Update the Config
                _config = value;
                ResetConfigBindings();

                //@note: Register the new Config's event
                if (_config != null)
                {
                    _config.PropertyChanged += new PropertyChangedEventHandler(config_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// The handler stays removed, so after this call any later close of the form is no longer
        /// cancelled.
        /// </summary>
        public void CloseOption()
        {
            //@note: Unregistering the FormClosing event prevents from blocking the close operation.
            this.FormClosing -= View_FormClosing;
            this.Close();
        }

        /// <summary>
        /// Passes this form as the host; the returned presenter belongs to the control placed on
        /// the Reference Profile tab.
        /// </summary>
        public ReferenceSpecificationConfigurationControlPresenter ShowReferenceSpecificationConfiguration()
        {
            //@note: Explicit type definition of this method to avoid the exposure of the NavigationManager.
            //       This allows mocking from Unit Test Project.
            return Almevan.Shared.UI.NavigationManager.Instance.ShowReferenceSpecificationConfiguration(this);
        }

        public MessageDelimitersOptionControlPresenter ShowMessageDelimitersOption()
        {
            //@note: Explicit type definition of this method to avoid the exposure of the NavigationManager.
            //       This allows mocking from Unit Test Project.
            return NavigationManager.Instance.ShowMessageDelimitersOption(this);
        }

        public SearchAndFilterConfigurationControlPresenter ShowSearchAndFilterConfiguration()
        {
            //@note: Explicit type definition of this method to avoid the exposure of the NavigationManager.
            //       This allows mocking from Unit Test Project.
            return NavigationManager.Instance.ShowSearchAndFilterConfiguration(this);
        }

        /// <summary>
        /// Hiding panShowTips hides the reset-tips link with the Show tips checkbox. When
        /// preferences.Any is false, the whole Preferences tab is taken out of the tab control
        /// rather than hidden, and a later call with Any true adds it back.
        /// </summary>
        public void SetControlsVisibility(OptionPreferences preferences)
        {
            chkCheckForUpdate.Visible = preferences.CheckForUpdate;
            panShowTips.Visible = preferences.ShowTips;
            chkShowDidYouKnow.Visible = preferences.ShowDidYouKnow;
            chkDisplayElementCount.Visible = preferences.DisplayElementCount;
            chkDisplayElementPercentage.Visible = preferences.DisplayElementPercentage;

            SetTabVisibility(tabControlOption, tabPagePreferences, preferences.Any);
        }

        #endregion

        #region IReferenceSpecificationConfigurationControlHost Members

        /// <summary>
        /// ToList takes a snapshot because disposing a child control removes it from its parent's
        /// Controls, which would change the collection during enumeration. The first call disposes
        /// panTabReferencePadding from the designer. A null newControl just leaves the tab empty.
        /// </summary>
        public void AddReferenceSpecificationConfigurationControl(Control newControl)
        {
            //@note: Dispose existing Tab Pages content and clear all controls
            foreach (Control control in tabPageReferenceProfile.Controls.OfType<Control>().ToList())
            { control.Dispose(); }
            tabPageReferenceProfile.Controls.Clear();

            //@note: Add new control
            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageReferenceProfile.Controls.Add(newControl);
            }
        }

        /// <summary>
        /// Same dispose-then-replace pattern as AddReferenceSpecificationConfigurationControl,
        /// applied to the HL7 Parser Configuration tab.
        /// </summary>
        internal void AddMessageDelimitersOption(Control newControl)
        {
            //@note: Dispose existing Tab Pages content and clear all controls
            foreach (Control control in tabPageDelimiters.Controls.OfType<Control>().ToList())
            { control.Dispose(); }
            tabPageDelimiters.Controls.Clear();

            //@note: Add new control
            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageDelimiters.Controls.Add(newControl);
            }
        }

        /// <summary>
        /// Same pattern on the Settings tab; the first call disposes the designer's flpSettings and
        /// the case-sensitivity example label.
        /// </summary>
        internal void AddSearchAndFilterConfiguration(Control newControl)
        {
            //@note: Dispose existing Tab Pages content and clear all controls
            foreach (Control control in tabPageSettings.Controls.OfType<Control>().ToList())
            { control.Dispose(); }
            tabPageSettings.Controls.Clear();

            //@note: Add new control
            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageSettings.Controls.Add(newControl);
            }
        }

        #endregion

        #region Presentation Event Triggers

        /// <summary>
        /// Forwards the original sender, the ConfigModel, rather than this form, so handlers can
        /// tell which model raised the change.
        /// </summary>
        protected void OnConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Config_PropertyChanged != null)
            {
                Config_PropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Unlike the other triggers, the sender is always this form. With no subscriber the dialog
        /// cannot be closed except through CloseOption.
        /// </summary>
        protected void OnQuit_Clicked(QuitClickedEventArgs e)
        {
            if (Quit_Clicked != null)
            {
                Quit_Clicked(this, e);
            }
        }

        protected void OnResetHiddenTips_Clicked(object sender, EventArgs e)
        {
            if (ResetHiddenTips_Clicked != null)
            {
                ResetHiddenTips_Clicked(sender, e);
            }
        }

        #endregion

        #region Bindings

        /// <summary>
        /// Must run before rebinding: WinForms rejects a second binding on the same Checked
        /// property of a control.
        /// </summary>
        private void ClearConfigBindings()
        {
            chkCheckForUpdate.DataBindings.Clear();
            chkShowTips.DataBindings.Clear();
            chkShowDidYouKnow.DataBindings.Clear();
            chkDisplayElementCount.DataBindings.Clear();
            chkDisplayElementPercentage.DataBindings.Clear();
        }

        /// <summary>
        /// OnPropertyChanged writes into the model as soon as a box is toggled, not when the dialog
        /// closes. Without a Config the checkboxes keep whatever state they last had.
        /// </summary>
        private void ResetConfigBindings()
        {
            ClearConfigBindings();

            if (Config != null)
            {
                chkCheckForUpdate.DataBindings.Add("Checked", Config, "CheckForUpdate", false, DataSourceUpdateMode.OnPropertyChanged);
                chkShowTips.DataBindings.Add("Checked", Config, "ShowTips", false, DataSourceUpdateMode.OnPropertyChanged);
                chkShowDidYouKnow.DataBindings.Add("Checked", Config, "ShowDidYouKnow", false, DataSourceUpdateMode.OnPropertyChanged);
                chkDisplayElementCount.DataBindings.Add("Checked", Config, "DisplayElementCount", false, DataSourceUpdateMode.OnPropertyChanged);
                chkDisplayElementPercentage.DataBindings.Add("Checked", Config, "DisplayElementPercentage", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion

        #region Utils

        /// <summary>
        /// The Contains check keeps the same page from being added twice when visibility is set to
        /// true repeatedly.
        /// </summary>
        private void SetTabVisibility(Almevan.Shared.UI.TabControl tabControl, Almevan.Shared.UI.TabPage tabPage, bool visible)
        {
            if (visible)
            {
                if (!tabControl.TabPages.Contains(tabPage))
                    tabControl.TabPages.Add(tabPage);
            }
            else
            {
                tabControl.TabPages.Remove(tabPage);
            }
        }

        #endregion

        /// <summary>
        /// Exceptions while unhooking are swallowed so that components and the base form are still
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    //@note: Release Bindings
                    ClearConfigBindings();
                    
                    //@note: Release Events
                    this.btnOk.Click -= new System.EventHandler(this.btnOk_Click);
                    this.btnCancel.Click -= new System.EventHandler(this.btnCancel_Click);
                    this.btnResetHiddentips.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnResetHiddentips_LinkClicked);
                    if (_config != null)
                    {
                        _config.PropertyChanged -= config_PropertyChanged;
                    }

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

        #region Designer

        /// <summary>
        /// Besides layout, this wires the OK, Cancel and reset-link handlers and FormClosing.
        /// LinkArea(1, 5) makes only "Reset" in "(Reset hidden tips)" clickable.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Option));
            this.btnOk = new Almevan.Shared.UI.Button();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.tabControlOption = new Almevan.Shared.UI.TabControl();
            this.tabPageReferenceProfile = new Almevan.Shared.UI.TabPage();
            this.panTabReferencePadding = new System.Windows.Forms.Panel();
            this.tabPageDelimiters = new Almevan.Shared.UI.TabPage();
            this.tabPageSettings = new Almevan.Shared.UI.TabPage();
            this.flpSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.chkCaseSensitiveDataFilterExample = new System.Windows.Forms.Label();
            this.tabPagePreferences = new Almevan.Shared.UI.TabPage();
            this.flpPreferences = new System.Windows.Forms.FlowLayoutPanel();
            this.chkCheckForUpdate = new System.Windows.Forms.CheckBox();
            this.panShowTips = new System.Windows.Forms.Panel();
            this.chkShowTips = new System.Windows.Forms.CheckBox();
            this.btnResetHiddentips = new Almevan.Shared.UI.LinkLabel();
            this.chkShowDidYouKnow = new System.Windows.Forms.CheckBox();
            this.chkDisplayElementCount = new System.Windows.Forms.CheckBox();
            this.chkDisplayElementPercentage = new System.Windows.Forms.CheckBox();
            ((System.Windows.Forms.Control)(this.tabControlOption)).SuspendLayout();
            ((System.Windows.Forms.Control)(this.tabPageReferenceProfile)).SuspendLayout();
            ((System.Windows.Forms.Control)(this.tabPageSettings)).SuspendLayout();
            ((System.Windows.Forms.Control)(this.tabPagePreferences)).SuspendLayout();
            this.flpPreferences.SuspendLayout();
            this.panShowTips.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AccessibleName = "btnOk";
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Fill;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(511, 403);
            this.btnOk.Margin = new System.Windows.Forms.Padding(0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 24);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(434, 403);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabControlOption
            // 
            this.tabControlOption.AccessibleName = "tabControlOption";
            this.tabControlOption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlOption.Controls.Add(this.tabPageReferenceProfile);
            this.tabControlOption.Controls.Add(this.tabPageDelimiters);
            this.tabControlOption.Controls.Add(this.tabPageSettings);
            this.tabControlOption.Controls.Add(this.tabPagePreferences);
            this.tabControlOption.Location = new System.Drawing.Point(6, 2);
            this.tabControlOption.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlOption.Name = "tabControlOption";
            this.tabControlOption.SelectedIndex = 0;
            this.tabControlOption.SelectedTab = this.tabPageReferenceProfile;
            this.tabControlOption.Size = new System.Drawing.Size(583, 389);
            this.tabControlOption.TabIndex = 6;
            // 
            // tabPageReferenceProfile
            // 
            this.tabPageReferenceProfile.AccessibleName = "tabPageReferenceProfile";
            this.tabPageReferenceProfile.BackColor = System.Drawing.Color.White;
            this.tabPageReferenceProfile.Controls.Add(this.panTabReferencePadding);
            this.tabPageReferenceProfile.Displayed = true;
            this.tabPageReferenceProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageReferenceProfile.ImageIndex = -1;
            this.tabPageReferenceProfile.IsHighlighted = false;
            this.tabPageReferenceProfile.Location = new System.Drawing.Point(4, 30);
            this.tabPageReferenceProfile.Name = "tabPageReferenceProfile";
            this.tabPageReferenceProfile.Size = new System.Drawing.Size(575, 355);
            this.tabPageReferenceProfile.TabIndex = 0;
            this.tabPageReferenceProfile.Text = "Reference Profile";
            // 
            // panTabReferencePadding
            // 
            this.panTabReferencePadding.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panTabReferencePadding.Location = new System.Drawing.Point(0, 0);
            this.panTabReferencePadding.Name = "panTabReferencePadding";
            this.panTabReferencePadding.Padding = new System.Windows.Forms.Padding(28, 0, 8, 8);
            this.panTabReferencePadding.Size = new System.Drawing.Size(575, 355);
            this.panTabReferencePadding.TabIndex = 7;
            // 
            // tabPageDelimiters
            // 
            this.tabPageDelimiters.AccessibleName = "tabPageDelimiters";
            this.tabPageDelimiters.BackColor = System.Drawing.Color.White;
            this.tabPageDelimiters.Displayed = true;
            this.tabPageDelimiters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDelimiters.ImageIndex = -1;
            this.tabPageDelimiters.IsHighlighted = false;
            this.tabPageDelimiters.Location = new System.Drawing.Point(4, 30);
            this.tabPageDelimiters.Name = "tabPageDelimiters";
            this.tabPageDelimiters.Size = new System.Drawing.Size(575, 380);
            this.tabPageDelimiters.TabIndex = 2;
            this.tabPageDelimiters.Text = "HL7 Parser Configuration";
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.AccessibleName = "tabPageSettings";
            this.tabPageSettings.BackColor = System.Drawing.Color.White;
            this.tabPageSettings.Controls.Add(this.flpSettings);
            this.tabPageSettings.Controls.Add(this.chkCaseSensitiveDataFilterExample);
            this.tabPageSettings.Displayed = true;
            this.tabPageSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageSettings.ImageIndex = -1;
            this.tabPageSettings.IsHighlighted = false;
            this.tabPageSettings.Location = new System.Drawing.Point(4, 30);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new System.Drawing.Size(575, 291);
            this.tabPageSettings.TabIndex = 1;
            this.tabPageSettings.Text = "Settings";
            // 
            // flpSettings
            // 
            this.flpSettings.AccessibleName = "flpSettings";
            this.flpSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpSettings.Location = new System.Drawing.Point(0, 0);
            this.flpSettings.Name = "flpSettings";
            this.flpSettings.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.flpSettings.Size = new System.Drawing.Size(575, 291);
            this.flpSettings.TabIndex = 22;
            // 
            // chkCaseSensitiveDataFilterExample
            // 
            this.chkCaseSensitiveDataFilterExample.AccessibleName = "chkCaseSensitiveDataFilterExample";
            this.chkCaseSensitiveDataFilterExample.AutoSize = true;
            this.chkCaseSensitiveDataFilterExample.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
            this.chkCaseSensitiveDataFilterExample.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.chkCaseSensitiveDataFilterExample.Location = new System.Drawing.Point(24, 297);
            this.chkCaseSensitiveDataFilterExample.Margin = new System.Windows.Forms.Padding(0);
            this.chkCaseSensitiveDataFilterExample.Name = "chkCaseSensitiveDataFilterExample";
            this.chkCaseSensitiveDataFilterExample.Size = new System.Drawing.Size(310, 13);
            this.chkCaseSensitiveDataFilterExample.TabIndex = 9;
            this.chkCaseSensitiveDataFilterExample.Text = "Example: John Smith is different than john smith or JOHN SMITH.";
            // 
            // tabPagePreferences
            // 
            this.tabPagePreferences.AccessibleName = "tabPagePreferences";
            this.tabPagePreferences.BackColor = System.Drawing.Color.White;
            this.tabPagePreferences.Controls.Add(this.flpPreferences);
            this.tabPagePreferences.Displayed = true;
            this.tabPagePreferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPagePreferences.ImageIndex = -1;
            this.tabPagePreferences.IsHighlighted = false;
            this.tabPagePreferences.Location = new System.Drawing.Point(4, 30);
            this.tabPagePreferences.Name = "tabPagePreferences";
            this.tabPagePreferences.Size = new System.Drawing.Size(563, 294);
            this.tabPagePreferences.TabIndex = 3;
            this.tabPagePreferences.Text = "Preferences";
            // 
            // flpPreferences
            // 
            this.flpPreferences.AccessibleName = "flpPreferences";
            this.flpPreferences.Controls.Add(this.chkCheckForUpdate);
            this.flpPreferences.Controls.Add(this.panShowTips);
            this.flpPreferences.Controls.Add(this.chkShowDidYouKnow);
            this.flpPreferences.Controls.Add(this.chkDisplayElementCount);
            this.flpPreferences.Controls.Add(this.chkDisplayElementPercentage);
            this.flpPreferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpPreferences.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpPreferences.Location = new System.Drawing.Point(0, 0);
            this.flpPreferences.Name = "flpPreferences";
            this.flpPreferences.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.flpPreferences.Size = new System.Drawing.Size(563, 294);
            this.flpPreferences.TabIndex = 24;
            // 
            // chkCheckForUpdate
            // 
            this.chkCheckForUpdate.AccessibleName = "chkCheckForUpdate";
            this.chkCheckForUpdate.AutoSize = true;
            this.chkCheckForUpdate.Location = new System.Drawing.Point(7, 7);
            this.chkCheckForUpdate.Name = "chkCheckForUpdate";
            this.chkCheckForUpdate.Size = new System.Drawing.Size(175, 17);
            this.chkCheckForUpdate.TabIndex = 20;
            this.chkCheckForUpdate.Text = "Check for updates upon startup";
            this.chkCheckForUpdate.UseVisualStyleBackColor = true;
            // 
            // panShowTips
            // 
            this.panShowTips.AccessibleName = "panShowTips";
            this.panShowTips.AutoSize = true;
            this.panShowTips.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panShowTips.Controls.Add(this.chkShowTips);
            this.panShowTips.Controls.Add(this.btnResetHiddentips);
            this.panShowTips.Location = new System.Drawing.Point(7, 30);
            this.panShowTips.Name = "panShowTips";
            this.panShowTips.Size = new System.Drawing.Size(169, 18);
            this.panShowTips.TabIndex = 27;
            // 
            // chkShowTips
            // 
            this.chkShowTips.AccessibleName = "chkShowTips";
            this.chkShowTips.AutoSize = true;
            this.chkShowTips.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkShowTips.Location = new System.Drawing.Point(0, 0);
            this.chkShowTips.Margin = new System.Windows.Forms.Padding(0);
            this.chkShowTips.Name = "chkShowTips";
            this.chkShowTips.Size = new System.Drawing.Size(72, 17);
            this.chkShowTips.TabIndex = 2;
            this.chkShowTips.Text = "Show tips";
            this.chkShowTips.UseVisualStyleBackColor = true;
            // 
            // btnResetHiddentips
            // 
            this.btnResetHiddentips.AccessibleName = "btnResetHiddentips";
            this.btnResetHiddentips.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnResetHiddentips.AutoSize = true;
            this.btnResetHiddentips.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnResetHiddentips.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnResetHiddentips.LinkArea = new System.Windows.Forms.LinkArea(1, 5);
            this.btnResetHiddentips.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnResetHiddentips.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnResetHiddentips.Location = new System.Drawing.Point(70, 1);
            this.btnResetHiddentips.Margin = new System.Windows.Forms.Padding(0);
            this.btnResetHiddentips.Name = "btnResetHiddentips";
            this.btnResetHiddentips.Size = new System.Drawing.Size(99, 17);
            this.btnResetHiddentips.TabIndex = 22;
            this.btnResetHiddentips.TabStop = true;
            this.btnResetHiddentips.Text = "(Reset hidden tips)";
            this.btnResetHiddentips.UseCompatibleTextRendering = true;
            this.btnResetHiddentips.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnResetHiddentips.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnResetHiddentips_LinkClicked);
            // 
            // chkShowDidYouKnow
            // 
            this.chkShowDidYouKnow.AccessibleName = "chkShowDidYouKnow";
            this.chkShowDidYouKnow.AutoSize = true;
            this.chkShowDidYouKnow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkShowDidYouKnow.Location = new System.Drawing.Point(7, 54);
            this.chkShowDidYouKnow.Name = "chkShowDidYouKnow";
            this.chkShowDidYouKnow.Size = new System.Drawing.Size(124, 17);
            this.chkShowDidYouKnow.TabIndex = 28;
            this.chkShowDidYouKnow.Text = "Show Did You Know";
            this.chkShowDidYouKnow.UseVisualStyleBackColor = true;
            // 
            // chkDisplayElementCount
            // 
            this.chkDisplayElementCount.AccessibleName = "chkDisplayElementCount";
            this.chkDisplayElementCount.AutoSize = true;
            this.chkDisplayElementCount.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkDisplayElementCount.Location = new System.Drawing.Point(7, 77);
            this.chkDisplayElementCount.Name = "chkDisplayElementCount";
            this.chkDisplayElementCount.Size = new System.Drawing.Size(213, 17);
            this.chkDisplayElementCount.TabIndex = 22;
            this.chkDisplayElementCount.Text = "Display trigger events / segments count";
            this.chkDisplayElementCount.UseVisualStyleBackColor = true;
            // 
            // chkDisplayElementPercentage
            // 
            this.chkDisplayElementPercentage.AccessibleName = "chkDisplayElementPercentage";
            this.chkDisplayElementPercentage.AutoSize = true;
            this.chkDisplayElementPercentage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkDisplayElementPercentage.Location = new System.Drawing.Point(7, 100);
            this.chkDisplayElementPercentage.Name = "chkDisplayElementPercentage";
            this.chkDisplayElementPercentage.Size = new System.Drawing.Size(240, 17);
            this.chkDisplayElementPercentage.TabIndex = 25;
            this.chkDisplayElementPercentage.Text = "Display trigger events / segments percentage";
            this.chkDisplayElementPercentage.UseVisualStyleBackColor = true;
            // 
            // Option
            // 
            this.AccessibleName = "Option";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(594, 436);
            this.Controls.Add(this.tabControlOption);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Option";
            this.Text = "Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
            ((System.Windows.Forms.Control)(this.tabControlOption)).ResumeLayout(false);
            ((System.Windows.Forms.Control)(this.tabPageReferenceProfile)).ResumeLayout(false);
            ((System.Windows.Forms.Control)(this.tabPageSettings)).ResumeLayout(false);
            ((System.Windows.Forms.Control)(this.tabPageSettings)).PerformLayout();
            ((System.Windows.Forms.Control)(this.tabPagePreferences)).ResumeLayout(false);
            this.flpPreferences.ResumeLayout(false);
            this.flpPreferences.PerformLayout();
            this.panShowTips.ResumeLayout(false);
            this.panShowTips.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
