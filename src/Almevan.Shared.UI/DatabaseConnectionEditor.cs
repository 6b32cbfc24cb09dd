/*
 * Provides a Windows Forms view for editing a list of database connections, driven by a presenter
 * in a model-view-presenter arrangement. The view only raises events for user actions and exposes
 * setter properties, and the presenter decides what happens. The presenter gets the view through
 * RegisterView on the first Application.Idle after load, and releases it through UnregisterView in
 * Dispose. Setting SelectedDatabaseConnection removes every data binding from the detail controls
 * and binds them again to the new model, so the detail tab always edits exactly one connection or
 * is hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// The form holds no editing logic of its own: the presenter subscribes to the public events
    /// and writes back through the setter properties and methods of the view interface.
    /// </summary>
    public class DatabaseConnectionEditor : BaseForm, IDatabaseConnectionEditorView
    {
        #region Private members
        /// <summary>
        /// Combined in lstConnection_MouseDown as 0x02 | 0x04 = 0x06, so a single mouse_event call
        /// gives a full left press and release.
        /// </summary>
        private const int MOUSEEVENTF_LEFTDOWN = 0x02; //Left mouse button down
        private const int MOUSEEVENTF_LEFTUP = 0x04; //Left mouse button up

        /// <summary>
        /// Passed in by the caller and never replaced. It is handed this view in View_Load and told
        /// to let go of it in Dispose.
        /// </summary>
        private readonly DatabaseConnectionEditorPresenter _presenter;

        /// <summary>
        /// Holds the whole editor model, whose DatabaseConnections list feeds lstConnection.
        /// </summary>
        private DatabaseConnectionEditorModel _databaseConnectionEditorData;
        /// <summary>
        /// The connection the detail controls are bound to. When it is null, AddAllBinding hides
        /// every detail control.
        /// </summary>
        private DatabaseConnectionModel _selectedDatabaseConnection;

        /// <summary>
        /// Owns the components built with it, such as the context menu, and is disposed in Dispose
        /// after the bindings and handlers are released.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Win32 input injection from user32, used only to turn a right click on the connection
        /// list into a synthetic left click.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, int dx, int dy, uint cButtons, UIntPtr dwExtraInfo);
        #endregion Private members

        #region Public members
        /// <summary>
        /// Raised through the matching On* methods. The sender passed on is the control that fired,
        /// not the form.
        /// </summary>
        public event EventHandler<EventArgs> DatabaseConnection_SelectedIndexChanged;
        public event EventHandler<EventArgs> DatabaseType_SelectedIndexChanged;
        public event EventHandler<EventArgs> New_Clicked;
        public event EventHandler<EventArgs> Delete_Clicked;
        public event EventHandler<EventArgs> Test_Clicked;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        /// <summary>
        /// Raised from the form's own FormClosed event, so it also fires when the form is closed by
        /// the window frame or by CloseDatabaseConnectionEditor.
        /// </summary>
        public event EventHandler<EventArgs> Form_Closed;

        /// <summary>
        /// The presenter is only stored here. Registration waits until the form has loaded and the
        /// message queue is idle.
        /// </summary>
        public DatabaseConnectionEditor(DatabaseConnectionEditorPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            // Subscribed after InitializeComponent and removed again in Dispose.
            FormClosed += View_FormClosed;
        }

        /// <summary>
        /// Write-only. It keeps the New button and the New item of the context menu in step.
        /// </summary>
        public bool NewEnabled
        {
            set
            {
                btnNew.Enabled = value;
                ctxConnectionNew.Enabled = value;
            }
        }

        /// <summary>
        /// Delete is hidden in the context menu, together with the separator above it, rather than
        /// disabled. When this is false, the menu shows only New.
        /// </summary>
        public bool DeleteEnabled
        {
            set
            {
                btnDelete.Enabled = value;
                ctxConnectionDelete.Visible = value;
                sprConnectionContext1.Visible = value;
            }
        }

        public bool TestEnabled
        {
            set
            {
                btnTestConnection.Enabled = value;
            }
        }

        /// <summary>
        /// The value must not be null, because its DatabaseConnections is read at once to build the
        /// list source.
        /// </summary>
        public DatabaseConnectionEditorModel DatabaseConnectionEditorData
        {
            get
            {
                return _databaseConnectionEditorData;
            }

            set
            {
                _databaseConnectionEditorData = value;

                // DisplayMember is set before DataSource so the list shows each connection's Name
                // from the first bind.
                lstConnection.DisplayMember = "Name";
                // A new BindingSource wraps the list on each assignment, so replacing the model
                // rebinds lstConnection completely.
                lstConnection.DataSource = new BindingSource { DataSource = _databaseConnectionEditorData.DatabaseConnections };
            }
        }

        /// <summary>
        /// Reads and writes the ListBox selection directly; -1 means no item is selected. Setting
        /// it raises SelectedIndexChanged, which passes on to
        /// DatabaseConnection_SelectedIndexChanged.
        /// </summary>
        public int SelectedDatabaseConnectionIndex
        {
            get
            {
                return lstConnection.SelectedIndex;
            }

            set
            {
                lstConnection.SelectedIndex = value;
            }
        }        

        /// <summary>
        /// Setting this clears the old bindings before storing the new model. Without that step the
        /// controls would keep writing into the previous connection while the new bindings are
        /// added. A null value is accepted and hides the detail controls.
        /// </summary>
        public DatabaseConnectionModel SelectedDatabaseConnection
        {
            get
            {
                return _selectedDatabaseConnection;
            }
            set
            {
                ClearAllBinding();

                _selectedDatabaseConnection = value;

                AddAllBinding();
            }
        }

        [SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "DataSource will be disposed by the controler")]
        public void InitializeDisplay()
        {
            // One entry per DatabaseType value: the display name is shown (Key) and the enum value
            // is stored (Value).
            var types = new List<KeyValuePair<string, DatabaseType>>();
            foreach (DatabaseType type in Enum.GetValues(typeof(DatabaseType)))
            {
                types.Add(
                    new KeyValuePair<string, DatabaseType>(DatabaseTypeUtil.GetDisplayName(type), type));
            }

            // The handler is detached while DataSource is assigned. Assigning the list selects its
            // first item, and that would otherwise send DatabaseType_SelectedIndexChanged to the
            // presenter before any connection is bound.
            cboDatabaseType.SelectedIndexChanged -= cboDatabaseType_SelectedIndexChanged;

            cboDatabaseType.DisplayMember = "Key";
            cboDatabaseType.ValueMember = "Value";
            cboDatabaseType.DataSource = types;

            cboDatabaseType.SelectedIndexChanged += cboDatabaseType_SelectedIndexChanged;

            // Driver names are shown as they are, but the stored value is wrapped in braces. For
            // example, "{{{0}}}" turns the name SQL Server into {SQL Server}, the form a Driver
            // entry takes in an ODBC connection string.
            var newDataSources = new List<KeyValuePair<string, string>>();
            foreach (string driver in Almevan.Shared.Util.SystemUtil.GetSystemODBCDrivers())
            {
                newDataSources.Add(
                    new KeyValuePair<string, string>(driver,
                        String.Format("{{{0}}}", driver)));
            }
            cboDriver.DisplayMember = "Key";
            cboDriver.ValueMember = "Value";
            cboDriver.DataSource = newDataSources;

            // DSN entries use the data source name as both display text and value, and cboDSN
            // writes that value into the model's DataSource.
            var dsn = new List<KeyValuePair<string, string>>();
            foreach (ODBCDataSource item in Almevan.Shared.Util.SystemUtil.GetAllODBCDataSources())
            {
                dsn.Add(new KeyValuePair<string, string>(item.Name, item.Name));
            }
            cboDSN.DisplayMember = "Key";
            cboDSN.ValueMember = "Value";
            cboDSN.DataSource = dsn;
        }

        /// <summary>
        /// Closing raises FormClosed, so the presenter also receives Form_Closed.
        /// </summary>
        public void CloseDatabaseConnectionEditor()
        {
            Close();
        }

        /// <summary>
        /// Explicit interface implementation, so calls through the view interface show the form
        /// modelessly through Form.Show.
        /// </summary>
        void IBaseView.Show()
        {
            base.Show();
        }

        /// <summary>
        /// Each On* raiser checks for subscribers first, so an action taken before the presenter
        /// subscribes is simply dropped.
        /// </summary>
        protected void OnDatabaseConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DatabaseConnection_SelectedIndexChanged != null)
            {
                DatabaseConnection_SelectedIndexChanged(sender, e);
            }
        }

        protected void OnDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DatabaseType_SelectedIndexChanged != null)
            {
                DatabaseType_SelectedIndexChanged(sender, e);
            }
        }

        protected void OnNew_Clicked(object sender, EventArgs e)
        {
            if (New_Clicked != null)
            {
                New_Clicked(sender, e);
            }
        }

        protected void OnDelete_Clicked(object sender, EventArgs e)
        {
            if (Delete_Clicked != null)
            {
                Delete_Clicked(sender, e);
            }
        }

        protected void OnTest_Clicked(object sender, EventArgs e)
        {
            if (Test_Clicked != null)
            {
                Test_Clicked(sender, e);
            }
        }

        protected void OnOk_Clicked(object sender, EventArgs e)
        {
            if (Ok_Clicked != null)
            {
                Ok_Clicked(sender, e);
            }
        }

        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }

        protected void OnForm_Closed(object sender, EventArgs e)
        {
            if (Form_Closed != null)
            {
                Form_Closed(sender, e);
            }
        }
        #endregion Public members

        #region Private methods
        /// <summary>
        /// Registration is deferred to Application.Idle, so the presenter first sees the view after
        /// the load messages have been handled and the form is up.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Application.Idle += View_Load;
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Application.Idle fires again each time the queue empties, so the handler removes
            // itself first to run only once. Because the event is static, a subscription left in
            // place would also keep the form reachable.
            Application.Idle -= View_Load;

            ctxConnectionContext.RenderMode = ToolStripRenderMode.Professional;
            ctxConnectionContext.Renderer = Util.MenuRenderer.Instance;

            // From here on the presenter drives the view. It receives the shared resource manager
            // together with the view.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        private void View_FormClosed(object sender, FormClosedEventArgs e)
        {
            OnForm_Closed(sender, e);
        }

        private void cboDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnDatabaseType_SelectedIndexChanged(sender, e);
        }

        private void lstConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnDatabaseConnection_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// A right click alone does not move the ListBox selection. Injecting a left click makes
        /// the item under the pointer selected before New or Delete is chosen from the context
        /// menu.
        /// </summary>
        private void lstConnection_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Without the move flag, dx and dy are ignored, so the click lands where the
                // cursor already is.
                mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, Cursor.Position.X, Cursor.Position.Y, 0, UIntPtr.Zero);
            }
        }

        /// <summary>
        /// The context menu items and the buttons raise the same events, so the presenter handles
        /// New and Delete once for both sources.
        /// </summary>
        private void ctxConnectionNew_Click(object sender, EventArgs e)
        {
            OnNew_Clicked(sender, e);
        }

        private void ctxConnectionDelete_Click(object sender, EventArgs e)
        {
            OnDelete_Clicked(sender, e);
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            OnNew_Clicked(sender, e);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            OnDelete_Clicked(sender, e);
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            OnTest_Clicked(sender, e);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            OnOk_Clicked(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        /// <summary>
        /// Every detail control is cleared, including labels and controls that only some connection
        /// types bind. A control missed here would get a second binding on the same property in
        /// AddAllBinding.
        /// </summary>
        private void ClearAllBinding()
        {
            // Under Mono a binding cleared from its control still follows the control's events: it is first set to update nothing
            Util.FormUtil.StopBindings(tabDetailConfiguration.Controls);
            lblName.DataBindings.Clear();
            txtName.DataBindings.Clear();
            lblDatabaseType.DataBindings.Clear();
            cboDatabaseType.DataBindings.Clear();
            lblDSN.DataBindings.Clear();
            cboDSN.DataBindings.Clear();
            lblDriver.DataBindings.Clear();
            cboDriver.DataBindings.Clear();
            lblDataSource.DataBindings.Clear();
            txtDataSource.DataBindings.Clear();
            lblPort.DataBindings.Clear();
            txtPort.DataBindings.Clear();
            lblInitialCatalog.DataBindings.Clear();
            txtInitialCatalog.DataBindings.Clear();
            lblUserId.DataBindings.Clear();
            txtUserId.DataBindings.Clear();
            lblPassword.DataBindings.Clear();
            txtPassword.DataBindings.Clear();
            lblConnectionString.DataBindings.Clear();
            txtConnectionString.DataBindings.Clear();
            chkRequireSSL.DataBindings.Clear();
        }

        /// <summary>
        /// All detail controls are first shown or hidden according to whether a connection is
        /// selected. The per-field Visible bindings further down then narrow this to the fields the
        /// connection type uses.
        /// </summary>
        private void AddAllBinding()
        {
            lblName.Visible = _selectedDatabaseConnection != null;
            txtName.Visible = _selectedDatabaseConnection != null;
            lblDatabaseType.Visible = _selectedDatabaseConnection != null;
            cboDatabaseType.Visible = _selectedDatabaseConnection != null;
            lblDSN.Visible = _selectedDatabaseConnection != null;
            cboDSN.Visible = _selectedDatabaseConnection != null;
            lblDriver.Visible = _selectedDatabaseConnection != null;
            cboDriver.Visible = _selectedDatabaseConnection != null;
            lblDataSource.Visible = _selectedDatabaseConnection != null;
            txtDataSource.Visible = _selectedDatabaseConnection != null;
            lblPort.Visible = _selectedDatabaseConnection != null;
            txtPort.Visible = _selectedDatabaseConnection != null;
            lblInitialCatalog.Visible = _selectedDatabaseConnection != null;
            txtInitialCatalog.Visible = _selectedDatabaseConnection != null;
            lblUserId.Visible = _selectedDatabaseConnection != null;
            txtUserId.Visible = _selectedDatabaseConnection != null;
            lblPassword.Visible = _selectedDatabaseConnection != null;
            txtPassword.Visible = _selectedDatabaseConnection != null;
            lblConnectionString.Visible = _selectedDatabaseConnection != null;
            txtConnectionString.Visible = _selectedDatabaseConnection != null;
            chkRequireSSL.Visible = _selectedDatabaseConnection != null;

            if (_selectedDatabaseConnection != null)
            {
                // The two labels take their text from the model, so the caption of a field can
                // change with the connection.
                lblDataSource.DataBindings.Add("Text", _selectedDatabaseConnection, "DataSourceLabel", false, DataSourceUpdateMode.OnPropertyChanged);
                lblInitialCatalog.DataBindings.Add("Text", _selectedDatabaseConnection, "InitialCatalogLabel", false, DataSourceUpdateMode.OnPropertyChanged);

                // Text boxes write back OnValidation, that is, when focus leaves the control. The
                // combos and the checkbox write back as soon as their value changes, so a new
                // database type reaches the model at once.
                txtName.DataBindings.Add("Text", _selectedDatabaseConnection, "Name", false, DataSourceUpdateMode.OnValidation);
                cboDatabaseType.DataBindings.Add("SelectedValue", _selectedDatabaseConnection, "DatabaseType", false, DataSourceUpdateMode.OnPropertyChanged);
                // cboDSN and txtDataSource both write the model's DataSource. Which of the two is
                // shown depends on IsDSNVisible and IsDataSourceVisible.
                cboDSN.DataBindings.Add("SelectedValue", _selectedDatabaseConnection, "DataSource", false, DataSourceUpdateMode.OnPropertyChanged);
                // DataSourceNullValue is set to null, so a combo with no selected driver writes
                // null into Driver.
                cboDriver.DataBindings.Add(new Binding("SelectedValue", _selectedDatabaseConnection, "Driver", false, DataSourceUpdateMode.OnValidation) { DataSourceNullValue = null });
                txtDataSource.DataBindings.Add("Text", _selectedDatabaseConnection, "DataSource", false, DataSourceUpdateMode.OnValidation);
                txtPort.DataBindings.Add("Text", _selectedDatabaseConnection, "Port", false, DataSourceUpdateMode.OnValidation);
                txtInitialCatalog.DataBindings.Add("Text", _selectedDatabaseConnection, "InitialCatalog", false, DataSourceUpdateMode.OnValidation);
                txtUserId.DataBindings.Add("Text", _selectedDatabaseConnection, "UserId", false, DataSourceUpdateMode.OnValidation);
                txtPassword.DataBindings.Add("Text", _selectedDatabaseConnection, "Password", false, DataSourceUpdateMode.OnValidation);
                txtConnectionString.DataBindings.Add("Text", _selectedDatabaseConnection, "ConnectionString", false, DataSourceUpdateMode.OnValidation);
                chkRequireSSL.DataBindings.Add("Checked", _selectedDatabaseConnection, "RequireSSL", false, DataSourceUpdateMode.OnPropertyChanged);

                // These bindings use the IsReadOnly value itself as the source with no member, so
                // the boolean is captured now. A later change to IsReadOnly shows only after
                // SelectedDatabaseConnection is set again and the controls are rebound.
                txtName.DataBindings.Add("ReadOnly", _selectedDatabaseConnection.IsReadOnly, null, false, DataSourceUpdateMode.OnPropertyChanged);
                // The combo has no ReadOnly property, so the negated flag drives Enabled instead,
                // and DataSourceUpdateMode.Never keeps the control from writing back into that
                // value.
                cboDatabaseType.DataBindings.Add("Enabled", !_selectedDatabaseConnection.IsReadOnly, null, false, DataSourceUpdateMode.Never);
                txtDataSource.DataBindings.Add("ReadOnly", _selectedDatabaseConnection.IsReadOnly, null, false, DataSourceUpdateMode.OnPropertyChanged);
                txtUserId.DataBindings.Add("ReadOnly", _selectedDatabaseConnection.IsReadOnly, null, false, DataSourceUpdateMode.OnPropertyChanged);
                txtPassword.DataBindings.Add("ReadOnly", _selectedDatabaseConnection.IsReadOnly, null, false, DataSourceUpdateMode.OnPropertyChanged);
                txtConnectionString.DataBindings.Add("ReadOnly", _selectedDatabaseConnection.IsReadOnly, null, false, DataSourceUpdateMode.OnPropertyChanged);

                // Port and initial catalog get the read-only flag only when their field is enabled
                // at bind time. When it is not, the Enabled bindings below already disable them.
                if (_selectedDatabaseConnection.IsPortEnabled)
                {
                    txtPort.DataBindings.Add("ReadOnly", _selectedDatabaseConnection.IsReadOnly, null, false, DataSourceUpdateMode.OnPropertyChanged);
                }

                if (_selectedDatabaseConnection.IsInitalCatalogEnabled)
                {
                    txtInitialCatalog.DataBindings.Add("ReadOnly", _selectedDatabaseConnection.IsReadOnly, null, false, DataSourceUpdateMode.OnPropertyChanged);
                }

                // Visible bound here overrides the blanket visibility set at the top of the
                // method, field by field, from the model's Is*Visible properties.
                lblConnectionString.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsConnectionStringVisible", false, DataSourceUpdateMode.OnPropertyChanged);               
                txtConnectionString.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsConnectionStringVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                lblDSN.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsDSNVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                cboDSN.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsDSNVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                lblDriver.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsDriverVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                cboDriver.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsDriverVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                lblDataSource.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsDataSourceVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                txtDataSource.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsDataSourceVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                lblPort.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsPortVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                txtPort.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsPortVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                lblInitialCatalog.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsInitialCatalogVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                txtInitialCatalog.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsInitialCatalogVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                lblUserId.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsUserIdVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                txtUserId.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsUserIdVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                lblPassword.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsPasswordVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                txtPassword.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsPasswordVisible", false, DataSourceUpdateMode.OnPropertyChanged);

                // The label and its input share one Enabled source, so they are always disabled
                // together.
                lblDriver.DataBindings.Add("Enabled", _selectedDatabaseConnection, "IsDriverEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
                cboDriver.DataBindings.Add("Enabled", _selectedDatabaseConnection, "IsDriverEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
                lblPort.DataBindings.Add("Enabled", _selectedDatabaseConnection, "IsPortEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
                txtPort.DataBindings.Add("Enabled", _selectedDatabaseConnection, "IsPortEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
                lblInitialCatalog.DataBindings.Add("Enabled", _selectedDatabaseConnection, "IsInitalCatalogEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
                txtInitialCatalog.DataBindings.Add("Enabled", _selectedDatabaseConnection, "IsInitalCatalogEnabled", false, DataSourceUpdateMode.OnPropertyChanged);

                chkRequireSSL.DataBindings.Add("Visible", _selectedDatabaseConnection, "IsRequireSSLVisible", false, DataSourceUpdateMode.OnPropertyChanged);
                
            }
        }

        /// <summary>
        /// The inner try makes sure a failure while detaching bindings, handlers or the presenter
        /// still lets the components and the base form be disposed. The outer catch lets no
        /// exception leave Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    try
                    {
                        // Bindings go first, so no control writes into the model while the form is
                        // torn down.
                        ClearAllBinding();

                        FormClosed -= View_FormClosed;
                        
                        cboDatabaseType.SelectedIndexChanged -= cboDatabaseType_SelectedIndexChanged;
                        lstConnection.SelectedIndexChanged -= lstConnection_SelectedIndexChanged;
                        lstConnection.MouseDown -= lstConnection_MouseDown;
                        
                        ctxConnectionNew.Click -= ctxConnectionNew_Click;
                        ctxConnectionDelete.Click -= ctxConnectionDelete_Click;
                        
                        btnNew.Click -= btnNew_Click;
                        btnDelete.Click -= btnDelete_Click;
                        btnTestConnection.Click -= btnTestConnection_Click;
                        btnOk.Click -= btnOk_Click;
                        btnCancel.Click -= btnCancel_Click;
                        
                        if (_presenter != null)
                        {
                            // The presenter is asked to drop its reference to this view and
                            // whatever it holds for it.
                            _presenter.UnregisterView();
                        }
                    }
                    catch
                    {/* Dispose method*/}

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

        /// <summary>
        /// Builds the control tree. ApplyResources takes the localized text, size and position of
        /// each control from the form's resource file. It also wires every handler that Dispose
        /// unhooks, attaches ctxConnectionContext to lstConnection, and sets btnOk as AcceptButton
        /// and btnCancel as CancelButton, with DialogResult.Cancel on the cancel button.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Microsoft overriden code")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseConnectionEditor));
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.ctxConnectionContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxConnectionNew = new System.Windows.Forms.ToolStripMenuItem();
            this.sprConnectionContext1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxConnectionDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tabDetail = new TabControl();
            this.tabDetailConfiguration = new TabPage();            
            this.chkRequireSSL = new System.Windows.Forms.CheckBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblDatabaseType = new System.Windows.Forms.Label();
            this.cboDatabaseType = new CxComboBox();
            this.lblDSN = new System.Windows.Forms.Label();
            this.lblDriver = new System.Windows.Forms.Label();
            this.lblConnectionString = new System.Windows.Forms.Label();            
            this.cboDriver = new CxComboBox();
            this.cboDSN = new CxComboBox();
            this.lblDataSource = new System.Windows.Forms.Label();
            this.txtDataSource = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.lblInitialCatalog = new System.Windows.Forms.Label();
            this.txtInitialCatalog = new System.Windows.Forms.TextBox();
            this.lblUserId = new System.Windows.Forms.Label();
            this.txtUserId = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtConnectionString = new System.Windows.Forms.TextBox();
            this.btnNew = new Button();
            this.btnDelete = new Button();
            this.btnTestConnection = new Button();
            this.tabConnection = new TabControl();
            this.tabConnectionPage = new TabPage();
            this.lstConnection = new System.Windows.Forms.ListBox();
            this.ctxConnectionContext.SuspendLayout();
            this.tabDetail.SuspendLayout();
            this.tabDetailConfiguration.SuspendLayout();
            this.tabConnection.SuspendLayout();
            this.tabConnectionPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnOk.ButtonStyle = ButtonStyle.Highlight;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ctxConnectionContext
            // 
            resources.ApplyResources(this.ctxConnectionContext, "ctxConnectionContext");
            this.ctxConnectionContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxConnectionNew,
            this.sprConnectionContext1,
            this.ctxConnectionDelete});
            this.ctxConnectionContext.Name = "ctxTableContext";
            // 
            // ctxConnectionNew
            // 
            resources.ApplyResources(this.ctxConnectionNew, "ctxConnectionNew");
            this.ctxConnectionNew.Name = "ctxConnectionNew";
            this.ctxConnectionNew.Click += new System.EventHandler(this.ctxConnectionNew_Click);
            // 
            // sprConnectionContext1
            // 
            resources.ApplyResources(this.sprConnectionContext1, "sprConnectionContext1");
            this.sprConnectionContext1.Name = "sprConnectionContext1";
            // 
            // ctxConnectionDelete
            // 
            resources.ApplyResources(this.ctxConnectionDelete, "ctxConnectionDelete");
            this.ctxConnectionDelete.Name = "ctxConnectionDelete";
            this.ctxConnectionDelete.Click += new System.EventHandler(this.ctxConnectionDelete_Click);
            // 
            // tabDetail
            // 
            resources.ApplyResources(this.tabDetail, "tabDetail");
            this.tabDetail.Controls.Add(this.tabDetailConfiguration);
            this.tabDetail.Name = "tabDetail";
            this.tabDetail.SelectedIndex = 0;
            this.tabDetail.SelectedTab = this.tabDetailConfiguration;
            // 
            // tabDetailConfiguration
            // 
            resources.ApplyResources(this.tabDetailConfiguration, "tabDetailConfiguration");
            this.tabDetailConfiguration.BackColor = System.Drawing.Color.White;
            this.tabDetailConfiguration.Controls.Add(this.chkRequireSSL);
            this.tabDetailConfiguration.Controls.Add(this.lblName);
            this.tabDetailConfiguration.Controls.Add(this.txtName);
            this.tabDetailConfiguration.Controls.Add(this.lblDatabaseType);
            this.tabDetailConfiguration.Controls.Add(this.cboDatabaseType);
            this.tabDetailConfiguration.Controls.Add(this.lblDSN);
            this.tabDetailConfiguration.Controls.Add(this.lblDriver);
            this.tabDetailConfiguration.Controls.Add(this.lblConnectionString);
            this.tabDetailConfiguration.Controls.Add(this.cboDriver);
            this.tabDetailConfiguration.Controls.Add(this.cboDSN);
            this.tabDetailConfiguration.Controls.Add(this.lblDataSource);
            this.tabDetailConfiguration.Controls.Add(this.txtDataSource);
            this.tabDetailConfiguration.Controls.Add(this.lblPort);
            this.tabDetailConfiguration.Controls.Add(this.txtPort);
            this.tabDetailConfiguration.Controls.Add(this.lblInitialCatalog);
            this.tabDetailConfiguration.Controls.Add(this.txtInitialCatalog);
            this.tabDetailConfiguration.Controls.Add(this.lblUserId);
            this.tabDetailConfiguration.Controls.Add(this.txtUserId);
            this.tabDetailConfiguration.Controls.Add(this.lblPassword);
            this.tabDetailConfiguration.Controls.Add(this.txtPassword);
            this.tabDetailConfiguration.Controls.Add(this.txtConnectionString);
            this.tabDetailConfiguration.Displayed = true;
            this.tabDetailConfiguration.ImageIndex = -1;
            this.tabDetailConfiguration.IsHighlighted = false;
            this.tabDetailConfiguration.Name = "tabDetailConfiguration";
            // 
            // chkRequireSSL
            // 
            resources.ApplyResources(this.chkRequireSSL, "chkRequireSSL");
            this.chkRequireSSL.Name = "chkRequireSSL";
            this.chkRequireSSL.UseVisualStyleBackColor = true;
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // lblDatabaseType
            // 
            resources.ApplyResources(this.lblDatabaseType, "lblDatabaseType");
            this.lblDatabaseType.Name = "lblDatabaseType";
            // 
            // cboDatabaseType
            // 
            resources.ApplyResources(this.cboDatabaseType, "cboDatabaseType");
            this.cboDatabaseType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDatabaseType.FormattingEnabled = true;
            this.cboDatabaseType.Name = "cboDatabaseType";
            this.cboDatabaseType.SelectedIndexChanged += new System.EventHandler(this.cboDatabaseType_SelectedIndexChanged);
            // 
            // lblDSN
            // 
            resources.ApplyResources(this.lblDSN, "lblDSN");
            this.lblDSN.Name = "lblDSN";
            // 
            // lblDriver
            // 
            resources.ApplyResources(this.lblDriver, "lblDriver");
            this.lblDriver.Name = "lblDriver";
            // 
            // lblConnectionString
            // 
            resources.ApplyResources(this.lblConnectionString, "lblConnectionString");
            this.lblConnectionString.Name = "lblConnectionString";
            // 
            // cboDriver
            // 
            resources.ApplyResources(this.cboDriver, "cboDriver");
            this.cboDriver.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboDriver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDriver.FormattingEnabled = true;
            this.cboDriver.Name = "cboDriver";
            // 
            // cboDSN
            // 
            resources.ApplyResources(this.cboDSN, "cboDSN");
            this.cboDSN.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboDSN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDSN.FormattingEnabled = true;
            this.cboDSN.Name = "cboDSN";
            // 
            // lblDataSource
            // 
            resources.ApplyResources(this.lblDataSource, "lblDataSource");
            this.lblDataSource.Name = "lblDataSource";
            // 
            // txtDataSource
            // 
            resources.ApplyResources(this.txtDataSource, "txtDataSource");
            this.txtDataSource.Name = "txtDataSource";
            // 
            // lblPort
            // 
            resources.ApplyResources(this.lblPort, "lblPort");
            this.lblPort.Name = "lblPort";
            // 
            // txtPort
            // 
            resources.ApplyResources(this.txtPort, "txtPort");
            this.txtPort.Name = "txtPort";
            // 
            // lblInitialCatalog
            // 
            resources.ApplyResources(this.lblInitialCatalog, "lblInitialCatalog");
            this.lblInitialCatalog.Name = "lblInitialCatalog";
            // 
            // txtInitialCatalog
            // 
            resources.ApplyResources(this.txtInitialCatalog, "txtInitialCatalog");
            this.txtInitialCatalog.Name = "txtInitialCatalog";
            // 
            // lblUserId
            // 
            resources.ApplyResources(this.lblUserId, "lblUserId");
            this.lblUserId.Name = "lblUserId";
            // 
            // txtUserId
            // 
            resources.ApplyResources(this.txtUserId, "txtUserId");
            this.txtUserId.Name = "txtUserId";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            // 
            // txtConnectionString
            // 
            resources.ApplyResources(this.txtConnectionString, "txtConnectionString");
            this.txtConnectionString.Name = "txtConnectionString";
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.BackColor = System.Drawing.Color.Transparent;
            this.btnNew.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnNew.FlatAppearance.BorderSize = 0;
            this.btnNew.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnNew.ForeColor = System.Drawing.Color.White;
            this.btnNew.Name = "btnNew";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnTestConnection
            // 
            resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
            this.btnTestConnection.BackColor = System.Drawing.Color.Transparent;
            this.btnTestConnection.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnTestConnection.FlatAppearance.BorderSize = 0;
            this.btnTestConnection.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnTestConnection.ForeColor = System.Drawing.Color.White;
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // tabConnection
            // 
            resources.ApplyResources(this.tabConnection, "tabConnection");
            this.tabConnection.Controls.Add(this.tabConnectionPage);
            this.tabConnection.Name = "tabConnection";
            this.tabConnection.SelectedIndex = 0;
            this.tabConnection.SelectedTab = this.tabConnectionPage;
            // 
            // tabConnectionPage
            // 
            resources.ApplyResources(this.tabConnectionPage, "tabConnectionPage");
            this.tabConnectionPage.BackColor = System.Drawing.Color.White;
            this.tabConnectionPage.Controls.Add(this.lstConnection);
            this.tabConnectionPage.Displayed = true;
            this.tabConnectionPage.ImageIndex = -1;
            this.tabConnectionPage.IsHighlighted = false;
            this.tabConnectionPage.Name = "tabConnectionPage";
            // 
            // lstConnection
            // 
            resources.ApplyResources(this.lstConnection, "lstConnection");
            this.lstConnection.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstConnection.ContextMenuStrip = this.ctxConnectionContext;
            this.lstConnection.FormattingEnabled = true;
            this.lstConnection.Name = "lstConnection";
            this.lstConnection.SelectedIndexChanged += new System.EventHandler(this.lstConnection_SelectedIndexChanged);
            this.lstConnection.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstConnection_MouseDown);
            // 
            // DatabaseConnectionEditor
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.tabConnection);
            this.Controls.Add(this.tabDetail);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDelete);
            this.Name = "DatabaseConnectionEditor";
            this.ctxConnectionContext.ResumeLayout(false);
            this.tabDetail.ResumeLayout(false);
            this.tabDetailConfiguration.ResumeLayout(false);
            this.tabDetailConfiguration.PerformLayout();
            this.tabConnection.ResumeLayout(false);
            this.tabConnectionPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Private methods

        #region Buttons
        /// <summary>
        /// OK and Cancel only forward their clicks. Closing the form is left to the presenter
        /// through CloseDatabaseConnectionEditor.
        /// </summary>
        private Button btnOk;
        private Button btnCancel;
        #endregion Buttons

        #region Context menu
        /// <summary>
        /// Shown on right click over lstConnection. NewEnabled and DeleteEnabled set which items it
        /// shows.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip ctxConnectionContext;
        private System.Windows.Forms.ToolStripMenuItem ctxConnectionNew;
        private System.Windows.Forms.ToolStripMenuItem ctxConnectionDelete;
        private System.Windows.Forms.ToolStripSeparator sprConnectionContext1;
        #endregion Context menu

        #region Tabs
        /// <summary>
        /// tabDetailConfiguration is the container that ClearAllBinding passes to StopBindings, so
        /// the detail controls must stay direct children of it.
        /// </summary>
        private TabControl tabDetail;
        private TabPage tabDetailConfiguration;
        private TabControl tabConnection;
        private TabPage tabConnectionPage;
        #endregion Tabs

        #region Labels
        private System.Windows.Forms.Label lblDataSource;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUserId;
        private System.Windows.Forms.TextBox txtConnectionString;
        private System.Windows.Forms.TextBox txtInitialCatalog;
        private System.Windows.Forms.Label lblConnectionString;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserId;
        private System.Windows.Forms.Label lblInitialCatalog;
        private System.Windows.Forms.Label lblDatabaseType;
        private Button btnTestConnection;
        private Button btnNew;
        private Button btnDelete;
        /// <summary>
        /// Bound to DatabaseConnectionEditorData, and its selection is exposed through
        /// SelectedDatabaseConnectionIndex.
        /// </summary>
        private System.Windows.Forms.ListBox lstConnection;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtDataSource;
        private System.Windows.Forms.Label lblDriver;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblDSN;
        /// <summary>
        /// These combos are bound to the model through SelectedValue, so their value lists come
        /// from InitializeDisplay.
        /// </summary>
        private CxComboBox cboDatabaseType;
        private CxComboBox cboDSN;
        private CxComboBox cboDriver;
        private System.Windows.Forms.CheckBox chkRequireSSL;
        #endregion Labels
    }
}
