/*
 * A WinForms options dialog that works as a passive view for OptionPresenter. User actions go out
 * as events: setting changes, OK, Cancel, window close and browse clicks. The presenter drives the
 * form back through the IOptionView members. The view registers itself with the presenter on the
 * first idle tick after loading, not in the constructor. Assigning Config re-subscribes to the
 * model's change notifications and rebuilds the data bindings between the controls and ConfigModel
 * properties. Closing the window is turned into a quit request, and only CloseOption really closes
 * the form.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.CloakXml.Shared.Presentation;
using Almevan.CloakXml.Shared.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.CloakXml.Shared
{
    /// <summary>
    /// Implements IReferenceSpecificationConfigurationControlHost so the navigation manager can
    /// place a reference-specification control inside the Reference Profile tab.
    /// </summary>
    public class Option : BaseForm, IOptionView, IReferenceSpecificationConfigurationControlHost
    {
        /// <summary>
        /// Kept for the whole form lifetime so Dispose can unregister the view.
        /// </summary>
        OptionPresenter _presenter;
        /// <summary>
        /// Holds the model whose PropertyChanged this form is subscribed to, so the setter and
        /// Dispose can unsubscribe the same instance.
        /// </summary>
        ConfigModel _config;

        private System.ComponentModel.IContainer components = null;
        private Almevan.Shared.UI.TabControl tabControl;
        private Almevan.Shared.UI.TabPage tabPageReferenceProfile;
        private Almevan.Shared.UI.TabPage tabPageSettings;
        private System.Windows.Forms.FlowLayoutPanel flpSettings;
        private System.Windows.Forms.Panel panActions;
        private Almevan.Shared.UI.Button btnOK;
        private Almevan.Shared.UI.Button btnCancel;
        private System.Windows.Forms.CheckBox chkGenerateValueOnEmptyField;
        private System.Windows.Forms.CheckBox chkIncludeLeadingZeros;
        private System.Windows.Forms.Label chkIncludeLeadingZerosExample;
        private System.Windows.Forms.CheckBox chkPersistDeIdentificationContext;
        private System.Windows.Forms.Label lblPersistDeIdentificationContext;
        private System.Windows.Forms.Panel panPersistDeIdentificationContextPath;
        private System.Windows.Forms.Label lblPersistDeIdentificationContextPath;
        private System.Windows.Forms.TextBox txtPersistDeIdentificationContextPath;
        private Almevan.Shared.UI.CommonActionButton btnBrowsePersistDeIdentificationContextPath;
        private System.Windows.Forms.CheckBox chkWriteXmlContentInCData;
        private System.Windows.Forms.Label lblSaveFrequency;
        private System.Windows.Forms.Panel panSaveFrequencyAlways;
        private Almevan.Shared.UI.CxRadioButton radSaveFrequencyAlways;
        private System.Windows.Forms.Panel panSaveFrequencyOnce;
        private Almevan.Shared.UI.CxRadioButton radSaveFrequencyOnce;
        private System.Windows.Forms.ToolTip toolTip;

        public event EventHandler<PropertyChangedEventArgs> Config_PropertyChanged;
        public event EventHandler<QuitClickedEventArgs> Quit_Clicked;
        public event EventHandler<EventArgs> BrowsePersistDeIdentificationContextPath_Clicked;

        /// <summary>
        /// Only stores the presenter and builds the controls. Registration waits until the form has
        /// loaded.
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
            // Deferring to Application.Idle lets RegisterView run once the load and the message
            // queue have settled, rather than during OnLoad itself.
            Application.Idle += View_Load;
            base.OnLoad(e);
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Idle fires on every idle period, so the handler detaches itself first to make
            // registration happen exactly once.
            Application.Idle -= View_Load;

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling keeps the form open and leaves the decision to the presenter. Abort tells
            // a window close apart from OK and Cancel.
            e.Cancel = true;
            this.OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Abort));
        }

        #region Controls Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.OK));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Cancel));
        }

        private void btnBrowsePersistDeIdentificationContextPath_Click(object sender, EventArgs e)
        {
            OnBrowsePersistDeIdentificationContextPath_Clicked(EventArgs.Empty);
        }

        #endregion


        #region IOptionView Members

        public ConfigModel Config
        {
            get { return _config; }
            set
            {
                // The old model is unhooked so its later changes no longer reach this view's
                // Config_PropertyChanged subscribers.
                if (_config != null)
                {
                    _config.PropertyChanged -= new PropertyChangedEventHandler(config_PropertyChanged);
                }

                // Must be assigned before ResetConfigBindings, which binds through the Config
                // getter. A null value leaves every control unbound.
                _config = value;
                ResetConfigBindings();

                if (_config != null)
                {
                    _config.PropertyChanged += new PropertyChangedEventHandler(config_PropertyChanged);
                }
            }
        }

        public void CloseOption()
        {
            // Without removing this handler, Close would be cancelled by View_FormClosing and
            // would raise another Abort quit request instead of closing.
            this.FormClosing -= new FormClosingEventHandler(View_FormClosing);
            this.Close();
        }

        public ReferenceSpecificationConfigurationControlPresenter ShowReferenceSpecificationConfiguration()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowReferenceSpecificationConfiguration(this);
        }

        public void AddReferenceSpecificationConfigurationControl(Control newControl)
        {
            // ToList takes a snapshot because disposing a child removes it from the Controls
            // collection during enumeration.
            foreach (var item in this.tabPageReferenceProfile.Controls.OfType<Control>().ToList())
            {
                item.Dispose();
            }
            this.tabPageReferenceProfile.Controls.Clear();

            // A null control simply leaves the Reference Profile tab empty.
            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                this.tabPageReferenceProfile.Controls.Add(newControl);
            }
        }

        #endregion


        #region IOptionView Events

        protected void OnConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raised only when someone has subscribed, so a view with no presenter wired yet
            // ignores the change.
            if (Config_PropertyChanged != null)
                Config_PropertyChanged(sender, e);
        }

        protected void OnQuit_Clicked(QuitClickedEventArgs e)
        {
            if (Quit_Clicked != null)
                Quit_Clicked(this, e);
        }

        protected void OnBrowsePersistDeIdentificationContextPath_Clicked(EventArgs e)
        {
            if (BrowsePersistDeIdentificationContextPath_Clicked != null)
                BrowsePersistDeIdentificationContextPath_Clicked(this, e);
        }

        #endregion

        /// <summary>
        /// Must clear every control that ResetConfigBindings binds. WinForms throws when a second
        /// binding is added for the same control property.
        /// </summary>
        private void ClearConfigBindings()
        {
            chkGenerateValueOnEmptyField.DataBindings.Clear();
            chkWriteXmlContentInCData.DataBindings.Clear();
            chkIncludeLeadingZeros.DataBindings.Clear();
            chkPersistDeIdentificationContext.DataBindings.Clear();
            this.txtPersistDeIdentificationContextPath.DataBindings.Clear();
            this.panPersistDeIdentificationContextPath.DataBindings.Clear();
            this.radSaveFrequencyAlways.DataBindings.Clear();
            this.radSaveFrequencyOnce.DataBindings.Clear();
        }

        void ResetConfigBindings()
        {
            ClearConfigBindings();

            if (Config != null)
            {
                // OnPropertyChanged pushes each check change into the model immediately.
                chkGenerateValueOnEmptyField.DataBindings.Add("Checked", Config, "GenerateValueOnEmptyField", false, DataSourceUpdateMode.OnPropertyChanged);
                chkWriteXmlContentInCData.DataBindings.Add("Checked", Config, "WriteXmlContentInCData", false, DataSourceUpdateMode.OnPropertyChanged);
                chkIncludeLeadingZeros.DataBindings.Add("Checked", Config, "IncludeLeadingZeros", false, DataSourceUpdateMode.OnPropertyChanged);
                chkPersistDeIdentificationContext.DataBindings.Add("Checked", Config, "PersistDeIdentificationContext", false, DataSourceUpdateMode.OnPropertyChanged);
                // OnValidation writes the path only when the text box validates, typically when
                // focus leaves it, not on every keystroke.
                this.txtPersistDeIdentificationContextPath.DataBindings.Add("Text", Config, "PersistDeIdentificationContextPath", false, DataSourceUpdateMode.OnValidation);
                // A one-way binding, so the path and save-frequency panel is enabled only while
                // the model's PersistDeIdentificationContext is true. It follows the model when
                // the checkbox changes it.
                this.panPersistDeIdentificationContextPath.DataBindings.Add("Enabled", Config, "PersistDeIdentificationContext", false, DataSourceUpdateMode.Never);
                // The two radio buttons bind to separate boolean properties, so the model has to
                // keep SaveFrequencyAlwaysSelected and SaveFrequencyOnceSelected consistent.
                this.radSaveFrequencyAlways.DataBindings.Add("Checked", Config, "SaveFrequencyAlwaysSelected", false, DataSourceUpdateMode.OnPropertyChanged);
                this.radSaveFrequencyOnce.DataBindings.Add("Checked", Config, "SaveFrequencyOnceSelected", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The empty catch stops an error while unhooking from skipping the disposal of
                // components and the base form.
                try
                {
                    ClearConfigBindings();
                    this.FormClosing -= new FormClosingEventHandler(View_FormClosing);
                    this.btnOK.Click -= new EventHandler(btnOK_Click);
                    this.btnCancel.Click -= new EventHandler(btnCancel_Click);
                    this.btnBrowsePersistDeIdentificationContextPath.Click -= new EventHandler(btnBrowsePersistDeIdentificationContextPath_Click);

                    if (_config != null)
                    {
                        _config.PropertyChanged -= new PropertyChangedEventHandler(config_PropertyChanged);
                    }
                    if (_presenter != null)
                    {
                        // Lets the presenter drop its reference to this view once the form is
                        // disposed.
                        _presenter.UnregisterView();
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. The persistence path panel starts disabled until its binding enables
        /// it, and the leading-zeros checkbox and its example label are hidden. The FormClosing
        /// handler that CloseOption removes is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Option));
            this.tabControl = new Almevan.Shared.UI.TabControl();
            this.tabPageReferenceProfile = new Almevan.Shared.UI.TabPage();
            this.tabPageSettings = new Almevan.Shared.UI.TabPage();
            this.flpSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.chkGenerateValueOnEmptyField = new System.Windows.Forms.CheckBox();
            this.chkWriteXmlContentInCData = new System.Windows.Forms.CheckBox();
            this.chkIncludeLeadingZeros = new System.Windows.Forms.CheckBox();
            this.chkIncludeLeadingZerosExample = new System.Windows.Forms.Label();
            this.chkPersistDeIdentificationContext = new System.Windows.Forms.CheckBox();
            this.lblPersistDeIdentificationContext = new System.Windows.Forms.Label();
            this.panPersistDeIdentificationContextPath = new System.Windows.Forms.Panel();
            this.btnBrowsePersistDeIdentificationContextPath = new Almevan.Shared.UI.CommonActionButton();
            this.lblPersistDeIdentificationContextPath = new System.Windows.Forms.Label();
            this.txtPersistDeIdentificationContextPath = new System.Windows.Forms.TextBox();
            this.lblSaveFrequency = new System.Windows.Forms.Label();
            this.panSaveFrequencyAlways = new System.Windows.Forms.Panel();
            this.radSaveFrequencyAlways = new Almevan.Shared.UI.CxRadioButton();
            this.panSaveFrequencyOnce = new System.Windows.Forms.Panel();
            this.radSaveFrequencyOnce = new Almevan.Shared.UI.CxRadioButton();
            this.panActions = new System.Windows.Forms.Panel();
            this.btnOK = new Almevan.Shared.UI.Button();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.flpSettings.SuspendLayout();
            this.panPersistDeIdentificationContextPath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowsePersistDeIdentificationContextPath)).BeginInit();
            this.panSaveFrequencyAlways.SuspendLayout();
            this.panSaveFrequencyOnce.SuspendLayout();
            this.panActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.AccessibleName = "tabControl";
            this.tabControl.Controls.Add(this.tabPageReferenceProfile);
            this.tabControl.Controls.Add(this.tabPageSettings);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(8, 8);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedTab = this.tabPageReferenceProfile;
            this.tabControl.Size = new System.Drawing.Size(578, 325);
            this.tabControl.TabIndex = 0;
            this.tabControl.Text = "tabControl1";
            // 
            // tabPageReferenceProfile
            // 
            this.tabPageReferenceProfile.AccessibleName = "tabPageReferenceProfile";
            this.tabPageReferenceProfile.BackColor = System.Drawing.Color.White;
            this.tabPageReferenceProfile.Displayed = true;
            this.tabPageReferenceProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageReferenceProfile.ImageIndex = -1;
            this.tabPageReferenceProfile.IsHighlighted = false;
            this.tabPageReferenceProfile.Location = new System.Drawing.Point(4, 30);
            this.tabPageReferenceProfile.Name = "tabPageReferenceProfile";
            this.tabPageReferenceProfile.Size = new System.Drawing.Size(570, 291);
            this.tabPageReferenceProfile.TabIndex = 0;
            this.tabPageReferenceProfile.Text = "Reference Profile";
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.AccessibleName = "tabPageSettings";
            this.tabPageSettings.BackColor = System.Drawing.Color.White;
            this.tabPageSettings.Controls.Add(this.flpSettings);
            this.tabPageSettings.Displayed = true;
            this.tabPageSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageSettings.ImageIndex = -1;
            this.tabPageSettings.IsHighlighted = false;
            this.tabPageSettings.Location = new System.Drawing.Point(4, 30);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new System.Drawing.Size(570, 291);
            this.tabPageSettings.TabIndex = 1;
            this.tabPageSettings.Text = "Settings";
            // 
            // flpSettings
            // 
            this.flpSettings.AccessibleName = "flpSettings";
            this.flpSettings.Controls.Add(this.chkGenerateValueOnEmptyField);
            this.flpSettings.Controls.Add(this.chkWriteXmlContentInCData);
            this.flpSettings.Controls.Add(this.chkIncludeLeadingZeros);
            this.flpSettings.Controls.Add(this.chkIncludeLeadingZerosExample);
            this.flpSettings.Controls.Add(this.chkPersistDeIdentificationContext);
            this.flpSettings.Controls.Add(this.lblPersistDeIdentificationContext);
            this.flpSettings.Controls.Add(this.panPersistDeIdentificationContextPath);
            this.flpSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpSettings.Location = new System.Drawing.Point(0, 0);
            this.flpSettings.Name = "flpSettings";
            this.flpSettings.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.flpSettings.Size = new System.Drawing.Size(570, 291);
            this.flpSettings.TabIndex = 0;
            // 
            // chkGenerateValueOnEmptyField
            // 
            this.chkGenerateValueOnEmptyField.AccessibleName = "chkGenerateValueOnEmptyField";
            this.chkGenerateValueOnEmptyField.AutoSize = true;
            this.chkGenerateValueOnEmptyField.Location = new System.Drawing.Point(7, 7);
            this.chkGenerateValueOnEmptyField.Name = "chkGenerateValueOnEmptyField";
            this.chkGenerateValueOnEmptyField.Size = new System.Drawing.Size(167, 17);
            this.chkGenerateValueOnEmptyField.TabIndex = 0;
            this.chkGenerateValueOnEmptyField.Text = "Generate value on empty field";
            this.chkGenerateValueOnEmptyField.UseVisualStyleBackColor = true;
            // 
            // chkWriteXmlContentInCData
            // 
            this.chkWriteXmlContentInCData.AccessibleName = "chkWriteXmlContentInCData";
            this.chkWriteXmlContentInCData.AutoSize = true;
            this.chkWriteXmlContentInCData.Checked = true;
            this.chkWriteXmlContentInCData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWriteXmlContentInCData.Location = new System.Drawing.Point(7, 30);
            this.chkWriteXmlContentInCData.Name = "chkWriteXmlContentInCData";
            this.chkWriteXmlContentInCData.Size = new System.Drawing.Size(210, 17);
            this.chkWriteXmlContentInCData.TabIndex = 6;
            this.chkWriteXmlContentInCData.Text = "Write HTML content in CData element.";
            this.chkWriteXmlContentInCData.UseVisualStyleBackColor = true;
            // 
            // chkIncludeLeadingZeros
            // 
            this.chkIncludeLeadingZeros.AccessibleName = "chkIncludeLeadingZeros";
            this.chkIncludeLeadingZeros.AutoSize = true;
            this.chkIncludeLeadingZeros.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkIncludeLeadingZeros.Location = new System.Drawing.Point(7, 53);
            this.chkIncludeLeadingZeros.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.chkIncludeLeadingZeros.Name = "chkIncludeLeadingZeros";
            this.chkIncludeLeadingZeros.Size = new System.Drawing.Size(224, 17);
            this.chkIncludeLeadingZeros.TabIndex = 1;
            this.chkIncludeLeadingZeros.Text = "Include leading zeros in numeric identifiers";
            this.chkIncludeLeadingZeros.UseVisualStyleBackColor = true;
            this.chkIncludeLeadingZeros.Visible = false;
            // 
            // chkIncludeLeadingZerosExample
            // 
            this.chkIncludeLeadingZerosExample.AccessibleName = "chkIncludeLeadingZerosExample";
            this.chkIncludeLeadingZerosExample.AutoSize = true;
            this.chkIncludeLeadingZerosExample.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
            this.chkIncludeLeadingZerosExample.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.chkIncludeLeadingZerosExample.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkIncludeLeadingZerosExample.Location = new System.Drawing.Point(24, 70);
            this.chkIncludeLeadingZerosExample.Margin = new System.Windows.Forms.Padding(20, 0, 0, 3);
            this.chkIncludeLeadingZerosExample.Name = "chkIncludeLeadingZerosExample";
            this.chkIncludeLeadingZerosExample.Size = new System.Drawing.Size(425, 13);
            this.chkIncludeLeadingZerosExample.TabIndex = 2;
            this.chkIncludeLeadingZerosExample.Text = "If unchecked, the process will ignore leading zeros (001234 will be recognized as 1234).";
            this.chkIncludeLeadingZerosExample.Visible = false;
            // 
            // chkPersistDeIdentificationContext
            // 
            this.chkPersistDeIdentificationContext.AccessibleName = "chkPersistDeIdentificationContext";
            this.chkPersistDeIdentificationContext.AutoSize = true;
            this.chkPersistDeIdentificationContext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkPersistDeIdentificationContext.Location = new System.Drawing.Point(7, 89);
            this.chkPersistDeIdentificationContext.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.chkPersistDeIdentificationContext.Name = "chkPersistDeIdentificationContext";
            this.chkPersistDeIdentificationContext.Size = new System.Drawing.Size(292, 17);
            this.chkPersistDeIdentificationContext.TabIndex = 3;
            this.chkPersistDeIdentificationContext.Text = "Re-apply rules and replacement data across multiple files";
            this.chkPersistDeIdentificationContext.UseVisualStyleBackColor = true;
            // 
            // lblPersistDeIdentificationContext
            // 
            this.lblPersistDeIdentificationContext.AccessibleName = "lblPersistDeIdentificationContext";
            this.lblPersistDeIdentificationContext.AutoSize = true;
            this.lblPersistDeIdentificationContext.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
            this.lblPersistDeIdentificationContext.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.lblPersistDeIdentificationContext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPersistDeIdentificationContext.Location = new System.Drawing.Point(24, 106);
            this.lblPersistDeIdentificationContext.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.lblPersistDeIdentificationContext.Name = "lblPersistDeIdentificationContext";
            this.lblPersistDeIdentificationContext.Size = new System.Drawing.Size(517, 26);
            this.lblPersistDeIdentificationContext.TabIndex = 4;
            this.lblPersistDeIdentificationContext.Text = resources.GetString("lblPersistDeIdentificationContext.Text");
            // 
            // panPersistDeIdentificationContextPath
            // 
            this.panPersistDeIdentificationContextPath.AccessibleName = "panPersistDeIdentificationContextPath";
            this.panPersistDeIdentificationContextPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panPersistDeIdentificationContextPath.Controls.Add(this.btnBrowsePersistDeIdentificationContextPath);
            this.panPersistDeIdentificationContextPath.Controls.Add(this.lblPersistDeIdentificationContextPath);
            this.panPersistDeIdentificationContextPath.Controls.Add(this.txtPersistDeIdentificationContextPath);
            this.panPersistDeIdentificationContextPath.Controls.Add(this.lblSaveFrequency);
            this.panPersistDeIdentificationContextPath.Controls.Add(this.panSaveFrequencyAlways);
            this.panPersistDeIdentificationContextPath.Controls.Add(this.panSaveFrequencyOnce);
            this.panPersistDeIdentificationContextPath.Enabled = false;
            this.panPersistDeIdentificationContextPath.Location = new System.Drawing.Point(24, 132);
            this.panPersistDeIdentificationContextPath.Margin = new System.Windows.Forms.Padding(20, 0, 0, 3);
            this.panPersistDeIdentificationContextPath.Name = "panPersistDeIdentificationContextPath";
            this.panPersistDeIdentificationContextPath.Size = new System.Drawing.Size(517, 52);
            this.panPersistDeIdentificationContextPath.TabIndex = 5;
            // 
            // btnBrowsePersistDeIdentificationContextPath
            // 
            this.btnBrowsePersistDeIdentificationContextPath.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowsePersistDeIdentificationContextPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowsePersistDeIdentificationContextPath.Location = new System.Drawing.Point(492, 2);
            this.btnBrowsePersistDeIdentificationContextPath.Name = "btnBrowsePersistDeIdentificationContextPath";
            this.btnBrowsePersistDeIdentificationContextPath.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowsePersistDeIdentificationContextPath.Size = new System.Drawing.Size(22, 20);
            this.btnBrowsePersistDeIdentificationContextPath.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowsePersistDeIdentificationContextPath.TabIndex = 13;
            this.btnBrowsePersistDeIdentificationContextPath.TabStop = false;
            this.btnBrowsePersistDeIdentificationContextPath.ToolTipDuration = 1500;
            this.btnBrowsePersistDeIdentificationContextPath.Click += new System.EventHandler(this.btnBrowsePersistDeIdentificationContextPath_Click);
            // 
            // lblPersistDeIdentificationContextPath
            // 
            this.lblPersistDeIdentificationContextPath.AccessibleName = "lblPersistDeIdentificationContextPath";
            this.lblPersistDeIdentificationContextPath.AutoSize = true;
            this.lblPersistDeIdentificationContextPath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPersistDeIdentificationContextPath.Location = new System.Drawing.Point(3, 5);
            this.lblPersistDeIdentificationContextPath.Name = "lblPersistDeIdentificationContextPath";
            this.lblPersistDeIdentificationContextPath.Size = new System.Drawing.Size(26, 13);
            this.lblPersistDeIdentificationContextPath.TabIndex = 0;
            this.lblPersistDeIdentificationContextPath.Text = "File:";
            // 
            // txtPersistDeIdentificationContextPath
            // 
            this.txtPersistDeIdentificationContextPath.AccessibleName = "txtPersistDeIdentificationContextPath";
            this.txtPersistDeIdentificationContextPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPersistDeIdentificationContextPath.Location = new System.Drawing.Point(41, 2);
            this.txtPersistDeIdentificationContextPath.Name = "txtPersistDeIdentificationContextPath";
            this.txtPersistDeIdentificationContextPath.Size = new System.Drawing.Size(445, 20);
            this.txtPersistDeIdentificationContextPath.TabIndex = 1;
            // 
            // lblSaveFrequency
            // 
            this.lblSaveFrequency.AutoSize = true;
            this.lblSaveFrequency.Location = new System.Drawing.Point(4, 30);
            this.lblSaveFrequency.Name = "lblSaveFrequency";
            this.lblSaveFrequency.Size = new System.Drawing.Size(85, 13);
            this.lblSaveFrequency.TabIndex = 51;
            this.lblSaveFrequency.Text = "Save frequency:";
            // 
            // panSaveFrequencyAlways
            // 
            this.panSaveFrequencyAlways.AutoSize = true;
            this.panSaveFrequencyAlways.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panSaveFrequencyAlways.Controls.Add(this.radSaveFrequencyAlways);
            this.panSaveFrequencyAlways.Location = new System.Drawing.Point(92, 28);
            this.panSaveFrequencyAlways.Name = "panSaveFrequencyAlways";
            this.panSaveFrequencyAlways.Size = new System.Drawing.Size(58, 17);
            this.panSaveFrequencyAlways.TabIndex = 52;
            // 
            // radSaveFrequencyAlways
            // 
            this.radSaveFrequencyAlways.AutoSize = true;
            this.radSaveFrequencyAlways.Location = new System.Drawing.Point(0, 0);
            this.radSaveFrequencyAlways.Margin = new System.Windows.Forms.Padding(0);
            this.radSaveFrequencyAlways.Name = "radSaveFrequencyAlways";
            this.radSaveFrequencyAlways.Size = new System.Drawing.Size(58, 17);
            this.radSaveFrequencyAlways.TabIndex = 0;
            this.radSaveFrequencyAlways.TabStop = true;
            this.radSaveFrequencyAlways.Text = "Always";
            this.toolTip.SetToolTip(this.radSaveFrequencyAlways, "Optimizes for safety over speed by saving to the disk after every data replacement.");
            this.radSaveFrequencyAlways.UseVisualStyleBackColor = true;
            // 
            // panSaveFrequencyOnce
            // 
            this.panSaveFrequencyOnce.AutoSize = true;
            this.panSaveFrequencyOnce.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panSaveFrequencyOnce.Controls.Add(this.radSaveFrequencyOnce);
            this.panSaveFrequencyOnce.Location = new System.Drawing.Point(156, 28);
            this.panSaveFrequencyOnce.Name = "panSaveFrequencyOnce";
            this.panSaveFrequencyOnce.Size = new System.Drawing.Size(51, 17);
            this.panSaveFrequencyOnce.TabIndex = 53;
            // 
            // radSaveFrequencyOnce
            // 
            this.radSaveFrequencyOnce.AutoSize = true;
            this.radSaveFrequencyOnce.Location = new System.Drawing.Point(0, 0);
            this.radSaveFrequencyOnce.Margin = new System.Windows.Forms.Padding(0);
            this.radSaveFrequencyOnce.Name = "radSaveFrequencyOnce";
            this.radSaveFrequencyOnce.Size = new System.Drawing.Size(51, 17);
            this.radSaveFrequencyOnce.TabIndex = 0;
            this.radSaveFrequencyOnce.TabStop = true;
            this.radSaveFrequencyOnce.Text = "Once";
            this.toolTip.SetToolTip(this.radSaveFrequencyOnce, "Optimizes for speed over safety by saving to the disk only after the de-identification is completed.");
            this.radSaveFrequencyOnce.UseVisualStyleBackColor = true;
            // 
            // panActions
            // 
            this.panActions.AccessibleName = "panActions";
            this.panActions.Controls.Add(this.btnOK);
            this.panActions.Controls.Add(this.btnCancel);
            this.panActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panActions.Location = new System.Drawing.Point(8, 333);
            this.panActions.Name = "panActions";
            this.panActions.Size = new System.Drawing.Size(578, 31);
            this.panActions.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleName = "btnOK";
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnOK.Location = new System.Drawing.Point(503, 8);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(425, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 20000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // Option
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(594, 372);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panActions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Option";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "Option";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
            this.tabControl.ResumeLayout(false);
            this.tabPageSettings.ResumeLayout(false);
            this.flpSettings.ResumeLayout(false);
            this.flpSettings.PerformLayout();
            this.panPersistDeIdentificationContextPath.ResumeLayout(false);
            this.panPersistDeIdentificationContextPath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowsePersistDeIdentificationContextPath)).EndInit();
            this.panSaveFrequencyAlways.ResumeLayout(false);
            this.panSaveFrequencyAlways.PerformLayout();
            this.panSaveFrequencyOnce.ResumeLayout(false);
            this.panSaveFrequencyOnce.PerformLayout();
            this.panActions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }

}
