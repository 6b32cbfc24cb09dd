/*
 * A WinForms dialog that lists connector network connections in a grid and lets the user pick a
 * data access connection from a combo box; it is the passive view for
 * ImportNetworkConnectionPresenter. Each user action is forwarded as a public event for the
 * presenter to handle. The presenter pushes and reads data through the three list and selection
 * properties. The presenter is passed to the constructor but is registered only after Load, on the
 * first idle cycle, and it is unregistered when the form is disposed with disposing set to true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Displays a list of network connection to import from a interface engine
    /// </summary>
    public class ImportNetworkConnection : BaseForm, IImportNetworkConnectionView
    {
        // Constantes
        private const string COLUMN_HOST = "Ip";

        // Attributs
        private ImportNetworkConnectionPresenter _presenter;

        #region Constructor / Load

        /// <summary>
        /// Constructor
        /// </summary>
        public ImportNetworkConnection(ImportNetworkConnectionPresenter presenter)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // The presenter is only stored here, so it receives no view calls until View_Load
            // registers it.
            _presenter = presenter;
        }

        /// <summary>
        /// Raises the <see cref="Form.Load"/> event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // On doit limiter le presenter à l'utilisation qu'il ne doit pas y avoir de progress dialogue affiche
            // avant d'afficher la view, car l'affichage n'appartient pas a lui.
            // Pour éviter de manipuler le thread, on utilise les idles
            Application.Idle += View_Load;
        }

        /// <summary>
        /// Registers the view with the presenter once the application is idle.  This is done to prevent modal windows from being displayed before the view.
        /// </summary>
        void View_Load(object sender, EventArgs e)
        {
            // Idle fires on every idle cycle, so detaching first makes registration run only once
            // per load; without it RegisterView would repeat continuously.
            Application.Idle -= View_Load;

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Releases all resources owned by Form.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Any exception from unhooking, unregistering or base disposal is swallowed, so
            // Dispose never throws to its caller.
            try
            {
                if (disposing)
                {
                    // These remove the two Click handlers attached in InitializeComponent.
                    this.btnImport.Click -= new System.EventHandler(this.btnImport_Click);
                    this.btnCancel.Click -= new System.EventHandler(this.btnCancel_Click);

                    // Ensure that the presenter is unregistered.
                    if (_presenter != null)
                        _presenter.UnregisterView();

                    if (components != null)
                        components.Dispose();
                }
                // Base disposal runs for both values of disposing, while handlers, presenter and
                // components are touched only when disposing is true.
                base.Dispose(disposing);
            }
            catch
            { }
        }

        #endregion

        #region Events

        /// <summary>
        /// Called when the Connections link is clicked
        /// </summary>
        private void btnConnections_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // raise corresponding event
            OnConnections_Clicked(sender, e);
        }

        /// <summary>
        /// Display the data access connectors page to configure the connectors.
        /// </summary>
        private void lnkMoreInfoOnConnectors_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnMoreInfoOnConnectors_Clicked(sender, e);
        }

        /// <summary>
        /// Called when the user changes the selected connection.
        /// </summary>
        private void cbxDataAccessConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnConnection_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Called when the user clicks on the import button
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OnImport_Clicked(sender, e);
        }

        /// <summary>
        /// Called when the user clicks on the cancel button
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        #endregion

        #region Properties

        public List<DataAccessConnection> DataAccessConnections
        {
            // Returns null when the combo box is unbound or bound to something other than a
            // List<DataAccessConnection>.
            get { return cbxDataAccessConnection.DataSource as List<DataAccessConnection>; }
            set
            {
                // DisplayMember is set before DataSource so items show their Name at binding time;
                // with no ValueMember, SelectedValue is the item itself.
                this.cbxDataAccessConnection.DisplayMember = "Name";
                this.cbxDataAccessConnection.ValueMember = null;
                this.cbxDataAccessConnection.DataSource = value;

                // Gestion de la visibilité du contenu de la page Connections.
                var hasConnections = value.Count > 0;
                // value must not be null: it is bound before Count is read. For an empty list, the
                // combo is hidden, the no-connector panel is shown and Import is disabled; for
                // three items it is the reverse.
                this.cbxDataAccessConnection.Visible = hasConnections;
                this.flpNoInterfaceEngineConnector.Visible = !hasConnections;
                this.btnImport.Enabled = hasConnections;
            }
        }

        public DataAccessConnection SelectedDataAccessConnection
        {
            // Null when nothing is selected or the selected item is not a DataAccessConnection.
            get { return cbxDataAccessConnection.SelectedItem as DataAccessConnection; }
            set
            {
                cbxDataAccessConnection.SelectedItem = value;
            }
        }

        public List<ConnectorNetworkConnectionModel> ConnectorNetworkConnections
        {
            get
            {
                // Returns null unless the grid is bound through a BindingSource whose DataSource
                // is a List<ConnectorNetworkConnectionModel>.
                BindingSource bindingSource = grdConnections.DataSource as BindingSource;
                if (bindingSource != null)
                {
                    return bindingSource.DataSource as List<ConnectorNetworkConnectionModel>;
                }

                return null;
            }

            set
            {
                // A new BindingSource wraps each assigned list, and the getter unwraps it. The
                // presenter therefore reads back the same list it supplied, with grid edits
                // applied to its items.
                grdConnections.DataSource = new BindingSource { DataSource = value };
            }
        }

        #endregion

        #region Implementation IImportNetworkConnectionView

        /// <summary>
        /// Close the import view form
        /// </summary>
        public void CloseImportNetworkConnection()
        {
            // When the form was shown with Show, Close also disposes it, and that path runs
            // Dispose and unregisters the presenter.
            this.Close();
        }
        /// <summary>
        /// Show the Data Access Connection Editor view
        /// </summary>
        public DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(DataAccessConnectionEditorModel data)
        {
            // This form is passed as the first argument, and the editor's presenter is returned to
            // the caller.
            return NavigationManager.Instance.ShowDataAccessConnectionEditor(this, data);
        }

        #endregion

        #region Events Raising

        /// <summary>
        /// Raise the Connections_Clicked event
        /// </summary>
        protected void OnConnections_Clicked(object sender, EventArgs e)
        {
            // The null check skips raising when there are no subscribers; each On… method below
            // follows the same pattern.
            if (Connections_Clicked != null)
            {
                Connections_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> Connections_Clicked;

        /// <summary>
        /// Raise the MoreInfoOnConnectors_Clicked event
        /// </summary>
        protected void OnMoreInfoOnConnectors_Clicked(object sender, EventArgs e)
        {
            if (MoreInfoOnConnectors_Clicked != null)
            {
                MoreInfoOnConnectors_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> MoreInfoOnConnectors_Clicked;

        /// <summary>
        /// Raise the Connection_SelectionChanged event
        /// </summary>
        protected void OnConnection_SelectionChanged(object sender, EventArgs e)
        {
            if (Connection_SelectionChanged != null)
            {
                Connection_SelectionChanged(sender, e);
            }
        }

        public event EventHandler<EventArgs> Connection_SelectionChanged;

        /// <summary>
        /// Raise the Import_Clicked event
        /// </summary>
        protected void OnImport_Clicked(object sender, EventArgs e)
        {
            if (Import_Clicked != null)
            {
                Import_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> Import_Clicked;

        /// <summary>
        /// Raise the Cancel_Clicked event
        /// </summary>
        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region IBaseView implementation

        // Explicit implementation of the IBaseView interface.
        void IBaseView.Show()
        {
            // Calling Show through IBaseView opens the form modelessly, using the Form
            // implementation.
            base.Show();
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Almevan.Shared.UI.TabControl tabControl;
        private Almevan.Shared.UI.TabPage tabPageConnections;
        /// <summary>
        /// AutoGenerateColumns is false, so only the five designer columns appear, bound by
        /// FieldName to Enabled, Name, Ip, Port and Timeout on each row model.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdConnections;
        private System.Windows.Forms.FlowLayoutPanel flpActions;
        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.Button btnImport;
        private System.Windows.Forms.Panel panDataAccessConnections;
        private Almevan.Shared.UI.CxComboBox cbxDataAccessConnection;
        private Almevan.Shared.UI.LinkLabel btnConnections;
        /// <summary>
        /// Sits in the same panel area as the combo box; the DataAccessConnections setter shows
        /// exactly one of the two.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flpNoInterfaceEngineConnector;
        private System.Windows.Forms.Label lblNoNetworkConnectionConnector;
        /// <summary>
        /// Only characters 6 to 9 of its text act as the link, as set by LinkArea(6, 4).
        /// </summary>
        private Almevan.Shared.UI.LinkLabel lnkMoreInfoOnConnectors;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn gridViewCheckBoxColumn1;
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5;
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1;
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6;
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportNetworkConnection));
            this.tabControl = new Almevan.Shared.UI.TabControl();
            this.tabPageConnections = new Almevan.Shared.UI.TabPage();
            this.grdConnections = new Almevan.Shared.UI.CxGridView();
            this.flpActions = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.btnImport = new Almevan.Shared.UI.Button();
            this.panDataAccessConnections = new System.Windows.Forms.Panel();
            this.cbxDataAccessConnection = new Almevan.Shared.UI.CxComboBox();
            this.btnConnections = new Almevan.Shared.UI.LinkLabel();
            this.flpNoInterfaceEngineConnector = new System.Windows.Forms.FlowLayoutPanel();
            this.lblNoNetworkConnectionConnector = new System.Windows.Forms.Label();
            this.lnkMoreInfoOnConnectors = new Almevan.Shared.UI.LinkLabel();
            gridViewCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.tabControl.SuspendLayout();
            this.tabPageConnections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdConnections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdConnections.MasterTemplate)).BeginInit();
            this.flpActions.SuspendLayout();
            this.panDataAccessConnections.SuspendLayout();
            this.flpNoInterfaceEngineConnector.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.AccessibleName = "tabControl";
            this.tabControl.Controls.Add(this.tabPageConnections);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(8, 65);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedTab = this.tabPageConnections;
            this.tabControl.Size = new System.Drawing.Size(608, 338);
            this.tabControl.TabIndex = 0;
            this.tabControl.Text = "tabControl1";
            // 
            // tabPageConnections
            // 
            this.tabPageConnections.AccessibleName = "tabPageConnections";
            this.tabPageConnections.BackColor = System.Drawing.Color.White;
            this.tabPageConnections.Controls.Add(this.grdConnections);
            this.tabPageConnections.Displayed = true;
            this.tabPageConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageConnections.ImageIndex = -1;
            this.tabPageConnections.IsHighlighted = false;
            this.tabPageConnections.Location = new System.Drawing.Point(4, 30);
            this.tabPageConnections.Name = "tabPageConnections";
            this.tabPageConnections.Size = new System.Drawing.Size(600, 304);
            this.tabPageConnections.TabIndex = 0;
            this.tabPageConnections.Text = "Connections";
            // 
            // grdConnections
            // 
            this.grdConnections.AccessibleName = "grdConnections";
            this.grdConnections.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdConnections.Location = new System.Drawing.Point(0, 0);
            // 
            // grdConnections
            // 
            this.grdConnections.MasterTemplate.AllowAddNewRow = false;
            this.grdConnections.MasterTemplate.AllowCellContextMenu = false;
            this.grdConnections.MasterTemplate.AllowColumnChooser = false;
            this.grdConnections.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdConnections.MasterTemplate.AllowColumnReorder = false;
            this.grdConnections.MasterTemplate.AllowDeleteRow = false;
            this.grdConnections.MasterTemplate.AllowDragToGroup = false;
            this.grdConnections.MasterTemplate.AllowRowResize = false;
            this.grdConnections.MasterTemplate.AutoGenerateColumns = false;
            this.grdConnections.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewCheckBoxColumn1.AllowFiltering = false;
            gridViewCheckBoxColumn1.AllowSort = false;
            gridViewCheckBoxColumn1.FieldName = "Enabled";
            gridViewCheckBoxColumn1.HeaderText = "";
            gridViewCheckBoxColumn1.MaxWidth = 37;
            gridViewCheckBoxColumn1.MinWidth = 37;
            gridViewCheckBoxColumn1.Name = "Enabled";
            gridViewCheckBoxColumn1.Width = 37;
            gridViewTextBoxColumn5.FieldName = "Name";
            gridViewTextBoxColumn5.HeaderText = "NAME";
            gridViewTextBoxColumn5.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn5.MinWidth = 80;
            gridViewTextBoxColumn5.Name = "Name";
            gridViewTextBoxColumn5.Width = 219;
            gridViewComboBoxColumn1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn1.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            gridViewComboBoxColumn1.FieldName = "Ip";
            gridViewComboBoxColumn1.HeaderText = "HOST";
            gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MinWidth = 160;
            gridViewComboBoxColumn1.Name = "Ip";
            gridViewComboBoxColumn1.Width = 167;
            gridViewTextBoxColumn6.AllowResize = false;
            gridViewTextBoxColumn6.FieldName = "Port";
            gridViewTextBoxColumn6.HeaderText = "PORT";
            gridViewTextBoxColumn6.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn6.MaxWidth = 80;
            gridViewTextBoxColumn6.MinWidth = 80;
            gridViewTextBoxColumn6.Name = "Port";
            gridViewTextBoxColumn6.Width = 80;
            gridViewTextBoxColumn7.AllowResize = false;
            gridViewTextBoxColumn7.FieldName = "Timeout";
            gridViewTextBoxColumn7.HeaderText = "TIMEOUT";
            gridViewTextBoxColumn7.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn7.MaxWidth = 100;
            gridViewTextBoxColumn7.MinWidth = 100;
            gridViewTextBoxColumn7.Name = "Timeout";
            gridViewTextBoxColumn7.Width = 100;
            this.grdConnections.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewCheckBoxColumn1,
            gridViewTextBoxColumn5,
            gridViewComboBoxColumn1,
            gridViewTextBoxColumn6,
            gridViewTextBoxColumn7});
            this.grdConnections.MasterTemplate.EnableFiltering = true;
            this.grdConnections.MasterTemplate.EnableGrouping = false;
            this.grdConnections.MasterTemplate.ShowFilteringRow = false;
            this.grdConnections.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdConnections.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdConnections.Name = "grdConnections";
            this.grdConnections.ShowHeaderCellButtons = true;
            this.grdConnections.Size = new System.Drawing.Size(600, 304);
            this.grdConnections.TabIndex = 0;
            this.grdConnections.Text = "cxGridView1";
            this.grdConnections.ThemeName = "AlmevanTheme";
            // 
            // flpActions
            // 
            this.flpActions.AccessibleName = "flpActions";
            this.flpActions.AutoSize = true;
            this.flpActions.Controls.Add(this.btnImport);
            this.flpActions.Controls.Add(this.btnCancel);
            this.flpActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpActions.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpActions.Location = new System.Drawing.Point(8, 403);
            this.flpActions.Name = "flpActions";
            this.flpActions.Size = new System.Drawing.Size(608, 31);
            this.flpActions.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Location = new System.Drawing.Point(455, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnImport
            // 
            this.btnImport.AccessibleName = "btnImport";
            this.btnImport.ButtonStyle = ButtonStyle.Highlight;
            this.btnImport.Location = new System.Drawing.Point(533, 8);
            this.btnImport.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 1;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // panDataAccessConnections
            // 
            this.panDataAccessConnections.AccessibleName = "panDataAccessConnections";
            this.panDataAccessConnections.Controls.Add(this.cbxDataAccessConnection);
            this.panDataAccessConnections.Controls.Add(this.btnConnections);
            this.panDataAccessConnections.Controls.Add(this.flpNoInterfaceEngineConnector);
            this.panDataAccessConnections.Dock = System.Windows.Forms.DockStyle.Top;
            this.panDataAccessConnections.Location = new System.Drawing.Point(8, 20);
            this.panDataAccessConnections.Name = "panDataAccessConnections";
            this.panDataAccessConnections.Size = new System.Drawing.Size(608, 45);
            this.panDataAccessConnections.TabIndex = 2;
            // 
            // cbxDataAccessConnection
            // 
            this.cbxDataAccessConnection.AccessibleName = "cbxDataAccessConnection";
            this.cbxDataAccessConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxDataAccessConnection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxDataAccessConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDataAccessConnection.FormattingEnabled = true;
            this.cbxDataAccessConnection.Location = new System.Drawing.Point(0, 3);
            this.cbxDataAccessConnection.Name = "cbxDataAccessConnection";
            this.cbxDataAccessConnection.Size = new System.Drawing.Size(532, 21);
            this.cbxDataAccessConnection.TabIndex = 9;
            this.cbxDataAccessConnection.SelectedIndexChanged += new System.EventHandler(this.cbxDataAccessConnection_SelectedIndexChanged);
            // 
            // btnConnections
            // 
            this.btnConnections.AccessibleName = "btnConnections";
            this.btnConnections.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnConnections.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConnections.AutoSize = true;
            this.btnConnections.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnConnections.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnConnections.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnConnections.Location = new System.Drawing.Point(538, 5);
            this.btnConnections.Name = "btnConnections";
            this.btnConnections.Size = new System.Drawing.Size(66, 13);
            this.btnConnections.TabIndex = 8;
            this.btnConnections.TabStop = true;
            this.btnConnections.Text = "Connections";
            this.btnConnections.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnConnections.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnConnections_LinkClicked);
            // 
            // flpNoInterfaceEngineConnector
            // 
            this.flpNoInterfaceEngineConnector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpNoInterfaceEngineConnector.Controls.Add(this.lblNoNetworkConnectionConnector);
            this.flpNoInterfaceEngineConnector.Controls.Add(this.lnkMoreInfoOnConnectors);
            this.flpNoInterfaceEngineConnector.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpNoInterfaceEngineConnector.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.flpNoInterfaceEngineConnector.Location = new System.Drawing.Point(0, 5);
            this.flpNoInterfaceEngineConnector.Name = "flpNoInterfaceEngineConnector";
            this.flpNoInterfaceEngineConnector.Size = new System.Drawing.Size(213, 39);
            this.flpNoInterfaceEngineConnector.TabIndex = 7;
            this.flpNoInterfaceEngineConnector.WrapContents = false;
            // 
            // lblNoNetworkConnectionConnector
            // 
            this.lblNoNetworkConnectionConnector.AccessibleName = "lblNoNetworkConnectionConnector";
            this.lblNoNetworkConnectionConnector.AutoSize = true;
            this.lblNoNetworkConnectionConnector.Location = new System.Drawing.Point(3, 0);
            this.lblNoNetworkConnectionConnector.Name = "lblNoNetworkConnectionConnector";
            this.lblNoNetworkConnectionConnector.Size = new System.Drawing.Size(110, 13);
            this.lblNoNetworkConnectionConnector.TabIndex = 0;
            this.lblNoNetworkConnectionConnector.Text = "No connectors found.";
            // 
            // lnkMoreInfoOnConnectors
            // 
            this.lnkMoreInfoOnConnectors.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.lnkMoreInfoOnConnectors.AutoSize = true;
            this.lnkMoreInfoOnConnectors.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.lnkMoreInfoOnConnectors.LinkArea = new System.Windows.Forms.LinkArea(6, 4);
            this.lnkMoreInfoOnConnectors.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkMoreInfoOnConnectors.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.lnkMoreInfoOnConnectors.Location = new System.Drawing.Point(3, 16);
            this.lnkMoreInfoOnConnectors.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lnkMoreInfoOnConnectors.Name = "lnkMoreInfoOnConnectors";
            this.lnkMoreInfoOnConnectors.Size = new System.Drawing.Size(198, 17);
            this.lnkMoreInfoOnConnectors.TabIndex = 1;
            this.lnkMoreInfoOnConnectors.TabStop = true;
            this.lnkMoreInfoOnConnectors.Text = "Click here for more info on connectors.";
            this.lnkMoreInfoOnConnectors.UseCompatibleTextRendering = true;
            this.lnkMoreInfoOnConnectors.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.lnkMoreInfoOnConnectors.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMoreInfoOnConnectors_LinkClicked);
            // 
            // ImportNetworkConnection
            // 
            this.AccessibleName = "ImportNetworkConnection";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(624, 442);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panDataAccessConnections);
            this.Controls.Add(this.flpActions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImportNetworkConnection";
            this.Padding = new System.Windows.Forms.Padding(8, 20, 8, 8);
            this.Text = "Import Network Connections";
            this.tabControl.ResumeLayout(false);
            this.tabPageConnections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdConnections.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdConnections)).EndInit();
            this.flpActions.ResumeLayout(false);
            this.panDataAccessConnections.ResumeLayout(false);
            this.panDataAccessConnections.PerformLayout();
            this.flpNoInterfaceEngineConnector.ResumeLayout(false);
            this.flpNoInterfaceEngineConnector.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
