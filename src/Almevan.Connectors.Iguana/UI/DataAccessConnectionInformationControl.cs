/*
 * A WinForms user control for editing the Url, Username and Password of a connection model,
 * through two-way data bindings on three text boxes. The constructor builds the controls and then
 * hands the control to the presenter as its view. Assigning a model rebinds the text boxes and
 * moves the PropertyChanged subscription from the old model to the new one. Model changes,
 * including those caused by typing, are then re-raised through the control's own event. Dispose
 * reverses the bindings, the presenter registration and the subscription.
 */
namespace Almevan.Connectors.Iguana.UI
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Presentation;
    using Resources;
    using Almevan.Shared.UI;

    public class DataAccessConnectionInformationControl : BaseControl, IDataAccessConnectionInformationControlView
    {
        #region Events
        /// <summary>
        /// Raised with the model as sender and the model's own event args whenever the current
        /// model reports a property change.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> DataAccessConnectionInformation_PropertyChanged;
        #endregion

        #region Attributes

        /// <summary>
        /// Set once in the constructor, and checked for null again in Dispose before unregistering.
        /// </summary>
        private DataAccessConnectionInformationControlPresenter _presenter;
        private DataAccessConnectionInformationModel _dataAccessConnectionInformation;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.TextBox txtPassword;

        #endregion

        #region Constructors and destructors

        public DataAccessConnectionInformationControl(DataAccessConnectionInformationControlPresenter presenter)
        {
            _presenter = presenter;
            // The text boxes must exist before the presenter gets the view, because setting
            // DataAccessConnectionInformation adds bindings to them and would throw on null
            // fields.
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Bindings are removed first so the text boxes stop reading and writing the
                    // model before it is detached.
                    ClearAllBinding();

                    if (_presenter != null)
                        _presenter.UnregisterView();             //Done here to avoid exception when closing parent Task.

                    // Without this the model's PropertyChanged would keep a reference to the
                    // disposed control and keep forwarding changes through it.
                    if (DataAccessConnectionInformation != null)
                        DataAccessConnectionInformation.PropertyChanged -= DataAccessConnectionInformationModel_PropertyChanged;

                    if (components != null)
                        components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch { }
        }
        #endregion
        #region Event handlers

        /// <summary>
        /// Relays the current model's change notification unchanged to subscribers of the control's
        /// event.
        /// </summary>
        private void DataAccessConnectionInformationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnDataAccessConnectionInformation_PropertyChanged(sender, e);
        }
        #endregion

        #region Properties

        public DataAccessConnectionInformationModel DataAccessConnectionInformation
        {
            get { return _dataAccessConnectionInformation; }
            // The steps run in this order: unsubscribe from the old model, store the new one,
            // rebind, then subscribe. Assigning the same instance twice leaves exactly one
            // subscription. Assigning null clears all bindings and leaves no subscription.
            set
            {
                if (_dataAccessConnectionInformation != null)
                    _dataAccessConnectionInformation.PropertyChanged -= DataAccessConnectionInformationModel_PropertyChanged;

                _dataAccessConnectionInformation = value;

                ResetAllBinding();

                if (_dataAccessConnectionInformation != null)
                    _dataAccessConnectionInformation.PropertyChanged += DataAccessConnectionInformationModel_PropertyChanged;
            }
        }
        #endregion

        #region Methods

        protected void OnDataAccessConnectionInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Guards against raising the event when no handler is attached.
            if(DataAccessConnectionInformation_PropertyChanged != null)
                DataAccessConnectionInformation_PropertyChanged(sender, e);
        }

        private void ClearAllBinding()
        {
            txtUrl.DataBindings.Clear();
            txtUsername.DataBindings.Clear();
            txtPassword.DataBindings.Clear();
        }

        private void ResetAllBinding()
        {
            // Clearing first keeps bindings from piling up, so each text box has at most one Text
            // binding after repeated model assignments.
            ClearAllBinding();

            if (DataAccessConnectionInformation != null)
            {
                // OnPropertyChanged writes the model property each time Text changes, not only
                // when the box is validated. Formatting is turned off, so the raw string is passed
                // through.
                txtUrl.DataBindings.Add("Text", DataAccessConnectionInformation, "Url", false, DataSourceUpdateMode.OnPropertyChanged);
                txtUsername.DataBindings.Add("Text", DataAccessConnectionInformation, "Username", false, DataSourceUpdateMode.OnPropertyChanged);
                txtPassword.DataBindings.Add("Text", DataAccessConnectionInformation, "Password", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The password box masks its input with '*'. Each label sits to the left of its text box,
        /// right-aligned.
        /// </summary>
        private void InitializeComponent()
        {
            lblUrl = new System.Windows.Forms.Label();
            txtUrl = new System.Windows.Forms.TextBox();
            lblUsername = new System.Windows.Forms.Label();
            lblPassword = new System.Windows.Forms.Label();
            txtUsername = new System.Windows.Forms.TextBox();
            txtPassword = new System.Windows.Forms.TextBox();
            SuspendLayout();
            // 
            // lblUrl
            // 
            lblUrl.AccessibleName = "lblUrl";
            lblUrl.AutoSize = true;
            lblUrl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lblUrl.Location = new System.Drawing.Point(36, 4);
            lblUrl.Name = "lblUrl";
            lblUrl.Size = new System.Drawing.Size(60, 13);
            lblUrl.TabIndex = 3;
            lblUrl.Text = "Service url:";
            lblUrl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtUrl
            // 
            txtUrl.AccessibleName = "txtUrl";
            txtUrl.Location = new System.Drawing.Point(102, 1);
            txtUrl.Name = "txtUrl";
            txtUrl.Size = new System.Drawing.Size(218, 20);
            txtUrl.TabIndex = 4;
            // 
            // lblUsername
            // 
            lblUsername.AccessibleName = "lblUsername";
            lblUsername.AutoSize = true;
            lblUsername.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lblUsername.Location = new System.Drawing.Point(38, 26);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new System.Drawing.Size(58, 13);
            lblUsername.TabIndex = 5;
            lblUsername.Text = "Username:";
            lblUsername.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblPassword
            // 
            lblPassword.AccessibleName = "lblPassword";
            lblPassword.AutoSize = true;
            lblPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lblPassword.Location = new System.Drawing.Point(40, 48);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new System.Drawing.Size(56, 13);
            lblPassword.TabIndex = 6;
            lblPassword.Text = "Password:";
            lblPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtUsername
            // 
            txtUsername.AccessibleName = "txtUsername";
            txtUsername.Location = new System.Drawing.Point(102, 23);
            txtUsername.Name = "txtUsername";
            txtUsername.Size = new System.Drawing.Size(218, 20);
            txtUsername.TabIndex = 7;
            // 
            // txtPassword
            // 
            txtPassword.AccessibleName = "txtPassword";
            txtPassword.Location = new System.Drawing.Point(102, 45);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new System.Drawing.Size(218, 20);
            txtPassword.TabIndex = 8;
            // 
            // DataAccessConnectionInformationControl
            // 
            AccessibleName = "DataAccessConnectionInformationControl";
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(txtPassword);
            Controls.Add(txtUsername);
            Controls.Add(lblPassword);
            Controls.Add(lblUsername);
            Controls.Add(txtUrl);
            Controls.Add(lblUrl);
            Name = "DataAccessConnectionInformationControl";
            Size = new System.Drawing.Size(402, 68);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
