using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Connectors.EGate.UI.Presentation;
using Almevan.Shared.UI;

namespace Almevan.Connectors.EGate.UI
{
    /// <summary>
    /// Control editing the eGate data access connection: the eGate client working directory and the registry.
    /// </summary>
    public class DataAccessConnectionInformationControl : BaseControl, IDataAccessConnectionInformationControlView
    {
        #region Fields

        private DataAccessConnectionInformationControlPresenter _presenter;
        private DataAccessConnectionInformationModel _dataAccessConnectionInformation;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblWorkingPath;
        private System.Windows.Forms.TextBox txtWorkingPath;
        private System.Windows.Forms.Label lblRegistryHost;
        private System.Windows.Forms.TextBox txtRegistryHost;
        private System.Windows.Forms.Label lblSchemaName;
        private System.Windows.Forms.TextBox txtSchemaName;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnBrowse;

        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> DataAccessConnectionInformation_PropertyChanged;

        public event EventHandler<EventArgs> Browse_Clicked;

        #endregion

        #region Constructors

        public DataAccessConnectionInformationControl(DataAccessConnectionInformationControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public DataAccessConnectionInformationModel DataAccessConnectionInformation
        {
            get
            {
                return _dataAccessConnectionInformation;
            }
            set
            {
                if (_dataAccessConnectionInformation != null)
                {
                    _dataAccessConnectionInformation.PropertyChanged -= DataAccessConnectionInformationModel_PropertyChanged;
                }
                _dataAccessConnectionInformation = value;
                ResetAllBinding();
                if (_dataAccessConnectionInformation != null)
                {
                    _dataAccessConnectionInformation.PropertyChanged += DataAccessConnectionInformationModel_PropertyChanged;
                }
            }
        }

        #endregion

        #region Event Handlers

        private void DataAccessConnectionInformationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: the box reads the working path Browse chose again.
            ReadBindings(txtWorkingPath);
            OnDataAccessConnectionInformation_PropertyChanged(sender, e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OnBrowse_Clicked(sender, e);
        }

        protected void OnDataAccessConnectionInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (DataAccessConnectionInformation_PropertyChanged != null)
            {
                DataAccessConnectionInformation_PropertyChanged(sender, e);
            }
        }

        protected void OnBrowse_Clicked(object sender, EventArgs e)
        {
            if (Browse_Clicked != null)
            {
                Browse_Clicked(sender, e);
            }
        }

        #endregion

        #region Private Methods

        private void ClearAllBinding()
        {
            txtWorkingPath.DataBindings.Clear();
            txtRegistryHost.DataBindings.Clear();
            txtSchemaName.DataBindings.Clear();
            txtUsername.DataBindings.Clear();
            txtPassword.DataBindings.Clear();
        }

        private void ResetAllBinding()
        {
            ClearAllBinding();
            if (DataAccessConnectionInformation != null)
            {
                txtWorkingPath.DataBindings.Add("Text", DataAccessConnectionInformation, "WorkingPath", false, DataSourceUpdateMode.OnPropertyChanged);
                txtRegistryHost.DataBindings.Add("Text", DataAccessConnectionInformation, "RegistryHost", false, DataSourceUpdateMode.OnPropertyChanged);
                txtSchemaName.DataBindings.Add("Text", DataAccessConnectionInformation, "SchemaName", false, DataSourceUpdateMode.OnPropertyChanged);
                txtUsername.DataBindings.Add("Text", DataAccessConnectionInformation, "Username", false, DataSourceUpdateMode.OnPropertyChanged);
                txtPassword.DataBindings.Add("Text", DataAccessConnectionInformation, "Password", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion

        #region BaseControl Members

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    btnBrowse.Click -= btnBrowse_Click;
                    ClearAllBinding();
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                    if (_dataAccessConnectionInformation != null)
                    {
                        _dataAccessConnectionInformation.PropertyChanged -= DataAccessConnectionInformationModel_PropertyChanged;
                    }
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            SuspendLayout();
            lblWorkingPath = new System.Windows.Forms.Label { Name = "lblWorkingPath", AutoSize = true, Text = "Working path:", Location = new System.Drawing.Point(3, 6) };
            txtWorkingPath = new System.Windows.Forms.TextBox { Name = "txtWorkingPath", Location = new System.Drawing.Point(102, 3), Size = new System.Drawing.Size(218, 21), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(lblWorkingPath);
            Controls.Add(txtWorkingPath);
            lblRegistryHost = new System.Windows.Forms.Label { Name = "lblRegistryHost", AutoSize = true, Text = "Registry host:", Location = new System.Drawing.Point(3, 33) };
            txtRegistryHost = new System.Windows.Forms.TextBox { Name = "txtRegistryHost", Location = new System.Drawing.Point(102, 30), Size = new System.Drawing.Size(285, 21), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(lblRegistryHost);
            Controls.Add(txtRegistryHost);
            lblSchemaName = new System.Windows.Forms.Label { Name = "lblSchemaName", AutoSize = true, Text = "Schema:", Location = new System.Drawing.Point(3, 60) };
            txtSchemaName = new System.Windows.Forms.TextBox { Name = "txtSchemaName", Location = new System.Drawing.Point(102, 57), Size = new System.Drawing.Size(285, 21), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(lblSchemaName);
            Controls.Add(txtSchemaName);
            lblUsername = new System.Windows.Forms.Label { Name = "lblUsername", AutoSize = true, Text = "Username:", Location = new System.Drawing.Point(3, 87) };
            txtUsername = new System.Windows.Forms.TextBox { Name = "txtUsername", Location = new System.Drawing.Point(102, 84), Size = new System.Drawing.Size(285, 21), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(lblUsername);
            Controls.Add(txtUsername);
            lblPassword = new System.Windows.Forms.Label { Name = "lblPassword", AutoSize = true, Text = "Password:", Location = new System.Drawing.Point(3, 114) };
            txtPassword = new System.Windows.Forms.TextBox { Name = "txtPassword", Location = new System.Drawing.Point(102, 111), Size = new System.Drawing.Size(285, 21), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, UseSystemPasswordChar = true };
            Controls.Add(lblPassword);
            Controls.Add(txtPassword);
            btnBrowse = new System.Windows.Forms.Button { Name = "btnBrowse", Text = "...", Location = new System.Drawing.Point(322, 2), Size = new System.Drawing.Size(65, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnBrowse.Click += btnBrowse_Click;
            Controls.Add(btnBrowse);
            AccessibleName = "DataAccessConnectionInformationControl";
            BackColor = System.Drawing.Color.White;
            Name = "DataAccessConnectionInformationControl";
            Size = new System.Drawing.Size(402, 138);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
