/*
 * A Windows Forms dialog that serves as a passive view for a registration presenter. It shows a
 * registration panel (email, names, organization and an Activate button) or a license-key panel
 * (email, key, a read-only machine id and a Validate button). Clicks and model changes become
 * public events for listeners to handle, and panel visibility and button state are set through
 * boolean properties. On the first Load the form hands itself and the resource manager to the
 * presenter. Assigning RegistrationData binds every text control to the model, and disposal
 * unregisters the view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
    public class Registration : BaseForm, IRegistrationView
    {
        #region Fields

        /// <summary>
        /// Supplied by the constructor; used once at Load to register the view and again in Dispose
        /// to unregister it.
        /// </summary>
        RegistrationPresenter _presenter;
        /// <summary>
        /// Null until RegistrationData is assigned; AddAllBinding binds against whatever instance
        /// is held here.
        /// </summary>
        RegistrationModel _registrationData;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblLocalMachineId;
        private System.Windows.Forms.TextBox txtLocalMachineId;
        private System.Windows.Forms.Label lblRegistrationKey;
        private System.Windows.Forms.TextBox txtRegistrationKey;
        private System.Windows.Forms.TextBox txtEmail1;
        private System.Windows.Forms.Label lblEmail1;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblOrganization;
        private System.Windows.Forms.TextBox txtOrganization;
        private System.Windows.Forms.Label lblMessagePart1;
        private Button btnActivate;
        private Button btnValidateKey;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Panel panTop;
        private System.Windows.Forms.Panel panRegistration;
        private System.Windows.Forms.Panel panEnterLicenseKey;
        private System.Windows.Forms.TextBox txtEmail2;
        private System.Windows.Forms.Label lblEmail2;
        private LinkLabel btnEnterLicenseKey;
        private System.Windows.Forms.Label lblEnterLicenseKey;

        #endregion Fields

        #region Events

        /// <summary>
        /// Relays the bound model's DataChanged event, passing the model's own sender through.
        /// </summary>
        public event EventHandler<EventArgs> Registration_DataChanged;

        public event EventHandler<EventArgs> EnterLicenseKey_Clicked;

        public event EventHandler<EventArgs> Activate_Clicked;

        public event EventHandler<EventArgs> ValidateKey_Clicked;

        #endregion Events

        #region Constructors

        /// <summary>
        /// Only builds the controls; handing the view to the presenter waits until the form's first
        /// Load.
        /// </summary>
        public Registration(RegistrationPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            Load += View_Load;
        }

        #endregion Constructors

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            // Detaching first means this handler runs at most once, so the view is registered with
            // the presenter only once per instance.
            Load -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void RegistrationModel_DataChanged(object sender, EventArgs e)
        {
            OnRegistration_DataChanged(sender, e);
        }

        /// <summary>
        /// The LinkLabel-specific arguments are forwarded as plain EventArgs.
        /// </summary>
        private void btnEnterLicenseKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnEnterLicenseKey_Clicked(sender, e);
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            OnActivate_Clicked(sender, e);
        }

        private void btnValidateKey_Click(object sender, EventArgs e)
        {
            // The raising method's name differs from the event's name; it still raises
            // ValidateKey_Clicked.
            OnValidationKey_Clicked(sender, e);
        }

        /// <summary>
        /// Each of the six editable text boxes has an Enter/Leave pair that swaps between the
        /// branded focused and enabled back colors.
        /// </summary>
        private void txtEmail1_Enter(object sender, EventArgs e)
        {
            txtEmail1.BackColor = BrandedColor.TextBox_Focused_BackColor;
        }

        private void txtEmail1_Leave(object sender, EventArgs e)
        {
            txtEmail1.BackColor = BrandedColor.TextBox_Enabled_BackColor;
        }

        private void txtFirstName_Enter(object sender, EventArgs e)
        {
            txtFirstName.BackColor = BrandedColor.TextBox_Focused_BackColor;
        }

        private void txtFirstName_Leave(object sender, EventArgs e)
        {
            txtFirstName.BackColor = BrandedColor.TextBox_Enabled_BackColor;
        }

        private void txtLastName_Enter(object sender, EventArgs e)
        {
            txtLastName.BackColor = BrandedColor.TextBox_Focused_BackColor;
        }

        private void txtLastName_Leave(object sender, EventArgs e)
        {
            txtLastName.BackColor = BrandedColor.TextBox_Enabled_BackColor;
        }

        private void txtOrganization_Enter(object sender, EventArgs e)
        {
            txtOrganization.BackColor = BrandedColor.TextBox_Focused_BackColor;
        }

        private void txtOrganization_Leave(object sender, EventArgs e)
        {
            txtOrganization.BackColor = BrandedColor.TextBox_Enabled_BackColor;
        }

        private void txtEmail2_Enter(object sender, EventArgs e)
        {
            txtEmail2.BackColor = BrandedColor.TextBox_Focused_BackColor;
        }

        private void txtEmail2_Leave(object sender, EventArgs e)
        {
            txtEmail2.BackColor = BrandedColor.TextBox_Enabled_BackColor;
        }

        private void txtRegistrationKey_Enter(object sender, EventArgs e)
        {
            txtRegistrationKey.BackColor = BrandedColor.TextBox_Focused_BackColor;
        }

        private void txtRegistrationKey_Leave(object sender, EventArgs e)
        {
            txtRegistrationKey.BackColor = BrandedColor.TextBox_Enabled_BackColor;
        }

        #endregion Event Handlers

        #region Properties

        /// <summary>
        /// Showing the panel also makes Activate the AcceptButton, so pressing Enter triggers it.
        /// Hiding the panel leaves AcceptButton unchanged: with both panels set visible, the one
        /// set last owns the Enter key.
        /// </summary>
        public bool RegistrationEnabled
        {
            get
            {
                return panRegistration.Visible;
            }
            set
            {
                panRegistration.Visible = value;
                if (value) AcceptButton = btnActivate;
            }
        }

        /// <summary>
        /// Same pattern as RegistrationEnabled, but Enter is routed to btnValidateKey.
        /// </summary>
        public bool EnterLicenseKeyEnabled
        {
            get
            {
                return panEnterLicenseKey.Visible;
            }
            set
            {
                panEnterLicenseKey.Visible = value;
                if (value) AcceptButton = btnValidateKey;
            }
        }

        /// <summary>
        /// Mirrors btnActivate.Enabled directly, with no other state kept.
        /// </summary>
        public bool ActivateEnabled
        {
            get
            {
                return btnActivate.Enabled;
            }

            set
            {
                btnActivate.Enabled = value;
            }
        }

        public bool ValidateKeyEnabled
        {
            get
            {
                return btnValidateKey.Enabled;
            }

            set
            {
                btnValidateKey.Enabled = value;
            }
        }

        /// <summary>
        /// The value must not be null, because the setter dereferences it at once to hook
        /// DataChanged.
        /// </summary>
        public RegistrationModel RegistrationData
        {
            get { return _registrationData; }

            set
            {
                _registrationData = value;
                // Removing before adding keeps exactly one handler when the same model instance is
                // assigned more than once.
                _registrationData.DataChanged -= RegistrationModel_DataChanged;
                _registrationData.DataChanged += RegistrationModel_DataChanged;

                // Old bindings must be cleared first, because WinForms throws if a second binding
                // is added to the same control property.
                ClearAllBinding();
                AddAllBinding();

                Focus();
                if (EnterLicenseKeyEnabled)
                {
                    if (!string.IsNullOrEmpty(txtEmail2.Text))
                    {
                        txtRegistrationKey.Focus();
                        return;
                    }
                    txtEmail2.Focus();
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Leaves DialogResult at its current value.
        /// </summary>
        public void CloseRegistration()
        {
            Close();
        }

        /// <summary>
        /// Setting DialogResult before closing lets a ShowDialog caller receive OK.
        /// </summary>
        public void CloseRegistrationOK()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion Methods

        #region Private Methods

        protected void OnRegistration_DataChanged(object sender, EventArgs e)
        {
            // Copying to a local before the null check means a handler detached between the check
            // and the call cannot cause a null invocation.
            var handler = Registration_DataChanged;
            if (handler != null) handler(sender, e);
        }

        protected void OnEnterLicenseKey_Clicked(object sender, EventArgs e)
        {
            var handler = EnterLicenseKey_Clicked;
            if (handler != null) handler(sender, e);
        }

        protected void OnActivate_Clicked(object sender, EventArgs e)
        {
            var handler = Activate_Clicked;
            if (handler != null) handler(sender, e);
        }

        protected void OnValidationKey_Clicked(object sender, EventArgs e)
        {
            var handler = ValidateKey_Clicked;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Covers all eight bound controls so AddAllBinding can run again without duplicate
        /// bindings.
        /// </summary>
        private void ClearAllBinding()
        {
            lblDescription.DataBindings.Clear();
            txtEmail1.DataBindings.Clear();
            txtFirstName.DataBindings.Clear();
            txtLastName.DataBindings.Clear();
            txtOrganization.DataBindings.Clear();
            txtEmail2.DataBindings.Clear();
            txtRegistrationKey.DataBindings.Clear();
            txtLocalMachineId.DataBindings.Clear();
        }

        /// <summary>
        /// Every binding uses OnPropertyChanged, so each keystroke is written to the model at once,
        /// with formatting disabled.
        /// </summary>
        private void AddAllBinding()
        {
            lblDescription.DataBindings.Add("Text", _registrationData, "Description", false, DataSourceUpdateMode.OnPropertyChanged);
            txtEmail1.DataBindings.Add("Text", _registrationData, "Email", false, DataSourceUpdateMode.OnPropertyChanged);
            txtFirstName.DataBindings.Add("Text", _registrationData, "FirstName", false, DataSourceUpdateMode.OnPropertyChanged);
            txtLastName.DataBindings.Add("Text", _registrationData, "LastName", false, DataSourceUpdateMode.OnPropertyChanged);
            txtOrganization.DataBindings.Add("Text", _registrationData, "Organization", false, DataSourceUpdateMode.OnPropertyChanged);

            // txtEmail1 and txtEmail2 are bound to the same Email property, so text typed in one
            // panel shows up in the other.
            txtEmail2.DataBindings.Add("Text", _registrationData, "Email", false, DataSourceUpdateMode.OnPropertyChanged);
            txtRegistrationKey.DataBindings.Add("Text", _registrationData, "RegistrationKey", false, DataSourceUpdateMode.OnPropertyChanged);
            // txtLocalMachineId is read-only, so in practice this binding only carries the model
            // value into the box.
            txtLocalMachineId.DataBindings.Add("Text", _registrationData, "LocalMachineId", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion Private Methods

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Any exception thrown while unregistering or disposing is caught and discarded, so
            // Dispose never propagates an error.
            try
            {
                if (disposing)
                {
                    // The presenter is released only on an explicit Dispose call, not during
                    // finalization.
                    if (_presenter != null) _presenter.UnregisterView();
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch { }
        }

        #endregion Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Registration));
            this.lblLocalMachineId = new System.Windows.Forms.Label();
            this.txtLocalMachineId = new System.Windows.Forms.TextBox();
            this.lblRegistrationKey = new System.Windows.Forms.Label();
            this.txtRegistrationKey = new System.Windows.Forms.TextBox();
            this.txtEmail1 = new System.Windows.Forms.TextBox();
            this.lblEmail1 = new System.Windows.Forms.Label();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblOrganization = new System.Windows.Forms.Label();
            this.txtOrganization = new System.Windows.Forms.TextBox();
            this.lblMessagePart1 = new System.Windows.Forms.Label();
            this.btnActivate = new Button();
            this.btnValidateKey = new Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.panTop = new System.Windows.Forms.Panel();
            this.panRegistration = new System.Windows.Forms.Panel();
            this.btnEnterLicenseKey = new LinkLabel();
            this.lblEnterLicenseKey = new System.Windows.Forms.Label();
            this.panEnterLicenseKey = new System.Windows.Forms.Panel();
            this.txtEmail2 = new System.Windows.Forms.TextBox();
            this.lblEmail2 = new System.Windows.Forms.Label();
            this.panTop.SuspendLayout();
            this.panRegistration.SuspendLayout();
            this.panEnterLicenseKey.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLocalMachineId
            // 
            resources.ApplyResources(this.lblLocalMachineId, "lblLocalMachineId");
            this.lblLocalMachineId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblLocalMachineId.Name = "lblLocalMachineId";
            // 
            // txtLocalMachineId
            // 
            resources.ApplyResources(this.txtLocalMachineId, "txtLocalMachineId");
            this.txtLocalMachineId.BackColor = System.Drawing.Color.White;
            this.txtLocalMachineId.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLocalMachineId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.txtLocalMachineId.Name = "txtLocalMachineId";
            this.txtLocalMachineId.ReadOnly = true;
            // 
            // lblRegistrationKey
            // 
            resources.ApplyResources(this.lblRegistrationKey, "lblRegistrationKey");
            this.lblRegistrationKey.Name = "lblRegistrationKey";
            // 
            // txtRegistrationKey
            // 
            resources.ApplyResources(this.txtRegistrationKey, "txtRegistrationKey");
            this.txtRegistrationKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRegistrationKey.Name = "txtRegistrationKey";
            this.txtRegistrationKey.Enter += new System.EventHandler(this.txtRegistrationKey_Enter);
            this.txtRegistrationKey.Leave += new System.EventHandler(this.txtRegistrationKey_Leave);
            // 
            // txtEmail1
            // 
            resources.ApplyResources(this.txtEmail1, "txtEmail1");
            this.txtEmail1.BackColor = System.Drawing.Color.White;
            this.txtEmail1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEmail1.Name = "txtEmail1";
            this.txtEmail1.Enter += new System.EventHandler(this.txtEmail1_Enter);
            this.txtEmail1.Leave += new System.EventHandler(this.txtEmail1_Leave);
            // 
            // lblEmail1
            // 
            resources.ApplyResources(this.lblEmail1, "lblEmail1");
            this.lblEmail1.Name = "lblEmail1";
            // 
            // lblFirstName
            // 
            resources.ApplyResources(this.lblFirstName, "lblFirstName");
            this.lblFirstName.Name = "lblFirstName";
            // 
            // txtFirstName
            // 
            resources.ApplyResources(this.txtFirstName, "txtFirstName");
            this.txtFirstName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Enter += new System.EventHandler(this.txtFirstName_Enter);
            this.txtFirstName.Leave += new System.EventHandler(this.txtFirstName_Leave);
            // 
            // lblLastName
            // 
            resources.ApplyResources(this.lblLastName, "lblLastName");
            this.lblLastName.Name = "lblLastName";
            // 
            // txtLastName
            // 
            resources.ApplyResources(this.txtLastName, "txtLastName");
            this.txtLastName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Enter += new System.EventHandler(this.txtLastName_Enter);
            this.txtLastName.Leave += new System.EventHandler(this.txtLastName_Leave);
            // 
            // lblOrganization
            // 
            resources.ApplyResources(this.lblOrganization, "lblOrganization");
            this.lblOrganization.Name = "lblOrganization";
            // 
            // txtOrganization
            // 
            resources.ApplyResources(this.txtOrganization, "txtOrganization");
            this.txtOrganization.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOrganization.Name = "txtOrganization";
            this.txtOrganization.Enter += new System.EventHandler(this.txtOrganization_Enter);
            this.txtOrganization.Leave += new System.EventHandler(this.txtOrganization_Leave);
            // 
            // lblMessagePart1
            // 
            resources.ApplyResources(this.lblMessagePart1, "lblMessagePart1");
            this.lblMessagePart1.Name = "lblMessagePart1";
            // 
            // btnActivate
            // 
            resources.ApplyResources(this.btnActivate, "btnActivate");
            this.btnActivate.BackColor = System.Drawing.Color.White;
            this.btnActivate.ButtonStyle = ButtonStyle.Highlight;
            this.btnActivate.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnActivate.FlatAppearance.BorderSize = 0;
            this.btnActivate.ForeColor = System.Drawing.Color.White;
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnValidateKey
            // 
            resources.ApplyResources(this.btnValidateKey, "btnValidateKey");
            this.btnValidateKey.BackColor = System.Drawing.Color.White;
            this.btnValidateKey.ButtonStyle = ButtonStyle.Highlight;
            this.btnValidateKey.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnValidateKey.FlatAppearance.BorderSize = 0;
            this.btnValidateKey.ForeColor = System.Drawing.Color.White;
            this.btnValidateKey.Name = "btnValidateKey";
            this.btnValidateKey.UseVisualStyleBackColor = true;
            this.btnValidateKey.Click += new System.EventHandler(this.btnValidateKey_Click);
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // panTop
            // 
            resources.ApplyResources(this.panTop, "panTop");
            this.panTop.Controls.Add(this.lblDescription);
            this.panTop.Controls.Add(this.lblMessagePart1);
            this.panTop.Name = "panTop";
            // 
            // panRegistration
            // 
            resources.ApplyResources(this.panRegistration, "panRegistration");
            this.panRegistration.Controls.Add(this.btnEnterLicenseKey);
            this.panRegistration.Controls.Add(this.lblEnterLicenseKey);
            this.panRegistration.Controls.Add(this.txtEmail1);
            this.panRegistration.Controls.Add(this.txtFirstName);
            this.panRegistration.Controls.Add(this.txtLastName);
            this.panRegistration.Controls.Add(this.lblLastName);
            this.panRegistration.Controls.Add(this.btnActivate);
            this.panRegistration.Controls.Add(this.txtOrganization);
            this.panRegistration.Controls.Add(this.lblFirstName);
            this.panRegistration.Controls.Add(this.lblOrganization);
            this.panRegistration.Controls.Add(this.lblEmail1);
            this.panRegistration.Name = "panRegistration";
            // 
            // btnEnterLicenseKey
            // 
            resources.ApplyResources(this.btnEnterLicenseKey, "btnEnterLicenseKey");
            this.btnEnterLicenseKey.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnEnterLicenseKey.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnEnterLicenseKey.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnEnterLicenseKey.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnEnterLicenseKey.Name = "btnEnterLicenseKey";
            this.btnEnterLicenseKey.TabStop = true;
            this.btnEnterLicenseKey.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnEnterLicenseKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnEnterLicenseKey_LinkClicked);
            // 
            // lblEnterLicenseKey
            // 
            resources.ApplyResources(this.lblEnterLicenseKey, "lblEnterLicenseKey");
            this.lblEnterLicenseKey.Name = "lblEnterLicenseKey";
            // 
            // panEnterLicenseKey
            // 
            resources.ApplyResources(this.panEnterLicenseKey, "panEnterLicenseKey");
            this.panEnterLicenseKey.Controls.Add(this.txtEmail2);
            this.panEnterLicenseKey.Controls.Add(this.lblEmail2);
            this.panEnterLicenseKey.Controls.Add(this.txtRegistrationKey);
            this.panEnterLicenseKey.Controls.Add(this.lblLocalMachineId);
            this.panEnterLicenseKey.Controls.Add(this.txtLocalMachineId);
            this.panEnterLicenseKey.Controls.Add(this.btnValidateKey);
            this.panEnterLicenseKey.Controls.Add(this.lblRegistrationKey);
            this.panEnterLicenseKey.Name = "panEnterLicenseKey";
            // 
            // txtEmail2
            // 
            resources.ApplyResources(this.txtEmail2, "txtEmail2");
            this.txtEmail2.BackColor = System.Drawing.Color.White;
            this.txtEmail2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEmail2.Name = "txtEmail2";
            this.txtEmail2.Enter += new System.EventHandler(this.txtEmail2_Enter);
            this.txtEmail2.Leave += new System.EventHandler(this.txtEmail2_Leave);
            // 
            // lblEmail2
            // 
            resources.ApplyResources(this.lblEmail2, "lblEmail2");
            this.lblEmail2.Name = "lblEmail2";
            // 
            // Registration
            // 
            this.AcceptButton = this.btnActivate;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panEnterLicenseKey);
            this.Controls.Add(this.panRegistration);
            this.Controls.Add(this.panTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Registration";
            this.panTop.ResumeLayout(false);
            this.panTop.PerformLayout();
            this.panRegistration.ResumeLayout(false);
            this.panRegistration.PerformLayout();
            this.panEnterLicenseKey.ResumeLayout(false);
            this.panEnterLicenseKey.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// An explicit interface implementation that routes IBaseView.Show to the non-modal
        /// Form.Show.
        /// </summary>
        void IBaseView.Show() { base.Show(); }
    }
}
