/*
 * A Windows Forms dialog that acts as a passive view for its presenter and lets the user choose an
 * import source: messages, an Excel file, or an interface engine connection. The radio buttons are
 * data-bound to a model object, and the model's property changes are re-raised as a view event.
 * Button and link clicks are forwarded as events for the presenter to handle. The presenter is
 * attached on the first idle after load and detached in Dispose. DiagramConnectorsAvailable
 * switches between the connection picker and a "no connectors" notice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

using Almevan.AssetManagement.Shared.Presentation;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.AssetManagement.Shared
{
    public class ImportInterfaceEngineSelector : BaseForm, IImportInterfaceEngineSelectorView
    {

        #region private members

        /// <summary>
        /// Supplied by the constructor; it is registered with this view once the form first goes
        /// idle and unregistered in Dispose.
        /// </summary>
        private ImportInterfaceEngineSelectorPresenter _presenter;

        /// <summary>
        /// The model currently bound to the radio buttons; its PropertyChanged is subscribed only
        /// while it is the current value.
        /// </summary>
        private ImportInterfaceEngineSelectorModel _importInterfaceEngineSelector;

        #endregion

        #region events

        public event EventHandler<EventArgs> InterfaceEngineSelector_DataChanged;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> Connections_Clicked;
        public event EventHandler<EventArgs> MoreInfoOnConnectors_Clicked;
        #endregion

        #region constructor

        public ImportInterfaceEngineSelector(ImportInterfaceEngineSelectorPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registration is deferred to Application.Idle so it runs after OnLoad returns and
            // pending messages are processed, when the controls are fully created.
            Application.Idle += View_Load;
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Idle fires repeatedly, so the handler removes itself first; without this the
            // presenter would be registered on every idle cycle.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }


        #region Methods

        private void InterfaceEngineSelector_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnInterfaceEngineSelector_DataChanged(sender, e);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            OnOk_Clicked(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        private void btnConnections_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnConnections_Clicked(sender, e);
        }

        private void lnkMoreInfoOnConnectors_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Unlike the other forwarders, this one does not pass the link's sender and arguments;
            // it raises with the form as sender and EventArgs.Empty.
            OnMoreInfoOnConnectors_Clicked();
        }
        #endregion

        #region Properties
        public bool OkEnabled
        {
            set
            {
                btnOk.Enabled = value;
            }
        }

        public ImportInterfaceEngineSelectorModel ImportInterfaceEngineSelectorData
        {
            get
            {
                return _importInterfaceEngineSelector;
            }
            set
            {
                // The old model is detached before replacement so that its later changes no longer
                // raise InterfaceEngineSelector_DataChanged through this form.
                if (_importInterfaceEngineSelector != null)
                    _importInterfaceEngineSelector.PropertyChanged -= InterfaceEngineSelector_PropertyChanged;

                _importInterfaceEngineSelector = value;
                // Rebinding happens between the unsubscribe and the subscribe; assigning null
                // leaves every binding cleared and no model subscribed.
                ResetAllBinding();

                if (_importInterfaceEngineSelector != null)
                    _importInterfaceEngineSelector.PropertyChanged += InterfaceEngineSelector_PropertyChanged;

            }
        }


        public List<DataAccessConnection> DataAccessConnections
        {
            get
            {
                // Returns null when the data source is not a List<DataAccessConnection>, for
                // example before any list has been assigned.
                return cbxDataAccessConnection.DataSource as List<DataAccessConnection>;
            }
            set
            {
                cbxDataAccessConnection.DataSource = value;
                // Each item is shown by its Name property; with ValueMember null, the items
                // themselves serve as values.
                cbxDataAccessConnection.DisplayMember = "Name";
                cbxDataAccessConnection.ValueMember = null;
            }
        }

        public DataAccessConnection SelectedDataAccessConnection
        {
            get
            {
                return cbxDataAccessConnection.SelectedItem as DataAccessConnection;
            }
            set
            {
                cbxDataAccessConnection.SelectedItem = value;
            }
        }

        public bool DiagramConnectorsAvailable
        {
            set
            {
                // A control cannot carry two bindings for the same property, and ResetAllBinding
                // may already have added a Checked binding, so the existing one is cleared before
                // it is re-added on the bound model.
                rdbFromInterfaceEngine.DataBindings.Clear();

                // When value is false, the radio button is disabled, the combo box and Connections
                // link are hidden, and the "no connectors" panel is shown instead; true does the
                // reverse.
                rdbFromInterfaceEngine.Enabled = value;
                cbxDataAccessConnection.Visible = value;
                btnConnections.Visible = value;
                flpNoInterfaceEngineConnector.Visible = !value;

                rdbFromInterfaceEngine.DataBindings.Add("Checked", ImportInterfaceEngineSelectorData, ImportInterfaceEngineSelectorModel.PROPERTY_IS_INTERFACE_ENGINE_SELECTION, false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }
        #endregion

        #region Dialogs

        public DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(DataAccessConnectionEditorModel data)
        {
            return NavigationManager.Instance.ShowDataAccessConnectionEditor(this, data);
        }

        public HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data)
        {
            // The reference selector is owned by TopForm, while the connection editor is owned by
            // this form.
            return NavigationManager.Instance.ShowHL7ReferenceSelector(this.TopForm, data);
        }

        public void CloseExportInterfaceEngineSelector()
        {
            this.Close();
        }

        #endregion

        #region events
        protected void OnInterfaceEngineSelector_DataChanged(object sender, EventArgs e)
        {
            // Each On… method raises its event only when a handler is attached, so the form works
            // with no presenter subscribed.
            if (InterfaceEngineSelector_DataChanged != null)
            {
                InterfaceEngineSelector_DataChanged(sender, e);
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

        protected void OnConnections_Clicked(object sender, EventArgs e)
        {
            if (Connections_Clicked != null)
            {
                Connections_Clicked(sender, e);
            }
        }

        protected void OnMoreInfoOnConnectors_Clicked()
        {
            if (MoreInfoOnConnectors_Clicked != null)
            {
                MoreInfoOnConnectors_Clicked(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Data binding
        /// <summary>
        /// Covers all five controls that ResetAllBinding binds; it is used before rebinding and
        /// during disposal.
        /// </summary>
        private void ClearAllBinding()
        {
            rdbFromMessages.DataBindings.Clear();
            rdbFromExcelFile.DataBindings.Clear();
            rdbFromInterfaceEngine.DataBindings.Clear();
            cbxDataAccessConnection.DataBindings.Clear();
            btnConnections.DataBindings.Clear();
        }

        private void ResetAllBinding()
        {
            ClearAllBinding();
            // With a null model, only the clearing runs, so the controls keep their current states
            // but no longer track any model.
            if (ImportInterfaceEngineSelectorData != null)
            {
                // OnPropertyChanged writes each Checked change to the model immediately, not on
                // validation, so the presenter sees selection changes as they happen.
                rdbFromMessages.DataBindings.Add("Checked", ImportInterfaceEngineSelectorData, ImportInterfaceEngineSelectorModel.PROPERTY_IS_MESSAGES_SELECTION, false, DataSourceUpdateMode.OnPropertyChanged);
                rdbFromExcelFile.DataBindings.Add("Checked", ImportInterfaceEngineSelectorData, ImportInterfaceEngineSelectorModel.PROPERTY_IS_EXCEL_FILE_SELECTION, false, DataSourceUpdateMode.OnPropertyChanged);
                rdbFromInterfaceEngine.DataBindings.Add("Checked", ImportInterfaceEngineSelectorData, ImportInterfaceEngineSelectorModel.PROPERTY_IS_INTERFACE_ENGINE_SELECTION, false, DataSourceUpdateMode.OnPropertyChanged);
                // This is a control-to-control binding: for example, checking "From messages"
                // unchecks the interface engine option, its Checked becomes false, and the combo
                // box and Connections link are disabled with it.
                cbxDataAccessConnection.DataBindings.Add("Enabled", rdbFromInterfaceEngine, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
                btnConnections.DataBindings.Add("Enabled", rdbFromInterfaceEngine, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Teardown order: bindings, control handlers, model subscription, presenter, then
                // components, all before base.Dispose.
                if (disposing)
                {
                    ClearAllBinding();

                    btnCancel.Click -= btnCancel_Click;
                    btnOk.Click -= btnOk_Click;
                    btnConnections.LinkClicked -= btnConnections_LinkClicked;
                    lnkMoreInfoOnConnectors.LinkClicked -= lnkMoreInfoOnConnectors_LinkClicked;

                    if (_importInterfaceEngineSelector != null)
                        _importInterfaceEngineSelector.PropertyChanged -= InterfaceEngineSelector_PropertyChanged;

                    // Unregistering stops the presenter from driving a view that is being
                    // disposed.
                    if (_presenter != null)
                        _presenter.UnregisterView();
                    
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // The surrounding catch discards any exception thrown during teardown, including
                // from base.Dispose.
                base.Dispose(disposing);
            }
            catch
            {
            }
        }
        #endregion IDisposable

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds designer-created components and is disposed in Dispose when non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.Button btnOk;
        private System.Windows.Forms.RadioButton rdbFromInterfaceEngine;
        private System.Windows.Forms.RadioButton rdbFromExcelFile;
        private System.Windows.Forms.RadioButton rdbFromMessages;
        private Almevan.Shared.UI.LinkLabel lnkMoreInfoOnConnectors;
        private System.Windows.Forms.Label lblNoDiagramConnector;
        private System.Windows.Forms.FlowLayoutPanel flpNoInterfaceEngineConnector;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.FlowLayoutPanel flpButtons;
        private Almevan.Shared.UI.LinkLabel btnConnections;
        private Almevan.Shared.UI.CxComboBox cbxDataAccessConnection;
        private System.Windows.Forms.Panel panFromExcelFile;
        private System.Windows.Forms.Panel panFromMessages;
        private System.Windows.Forms.Panel panFromInterfaceEngine;

        /// <summary>
        /// Builds the layout. The interface engine option starts disabled and "From messages"
        /// starts checked. Each radio button sits in its own panel, so WinForms does not group them
        /// and checking one does not uncheck the others through the controls. Their Checked states
        /// follow the bound model properties.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportInterfaceEngineSelector));
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.btnOk = new Almevan.Shared.UI.Button();
            this.rdbFromInterfaceEngine = new System.Windows.Forms.RadioButton();
            this.rdbFromExcelFile = new System.Windows.Forms.RadioButton();
            this.rdbFromMessages = new System.Windows.Forms.RadioButton();
            this.lnkMoreInfoOnConnectors = new Almevan.Shared.UI.LinkLabel();
            this.lblNoDiagramConnector = new System.Windows.Forms.Label();
            this.flpNoInterfaceEngineConnector = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.panFromInterfaceEngine = new System.Windows.Forms.Panel();
            this.panFromExcelFile = new System.Windows.Forms.Panel();
            this.panFromMessages = new System.Windows.Forms.Panel();
            this.cbxDataAccessConnection = new Almevan.Shared.UI.CxComboBox();
            this.btnConnections = new Almevan.Shared.UI.LinkLabel();
            this.flpButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.flpNoInterfaceEngineConnector.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.panFromInterfaceEngine.SuspendLayout();
            this.panFromExcelFile.SuspendLayout();
            this.panFromMessages.SuspendLayout();
            this.flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(411, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.AccessibleName = "btnOk";
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(491, 8);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 24);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // rdbFromInterfaceEngine
            // 
            this.rdbFromInterfaceEngine.AccessibleName = "rdbFromInterfaceEngine";
            this.rdbFromInterfaceEngine.AutoSize = true;
            this.rdbFromInterfaceEngine.Enabled = false;
            this.rdbFromInterfaceEngine.Location = new System.Drawing.Point(0, 0);
            this.rdbFromInterfaceEngine.Name = "rdbFromInterfaceEngine";
            this.rdbFromInterfaceEngine.Size = new System.Drawing.Size(127, 17);
            this.rdbFromInterfaceEngine.TabIndex = 2;
            this.rdbFromInterfaceEngine.Text = "From interface engine";
            this.rdbFromInterfaceEngine.UseVisualStyleBackColor = true;
            // 
            // rdbFromExcelFile
            // 
            this.rdbFromExcelFile.AccessibleName = "rdbFromExcelFile";
            this.rdbFromExcelFile.AutoSize = true;
            this.rdbFromExcelFile.Location = new System.Drawing.Point(0, 0);
            this.rdbFromExcelFile.Name = "rdbFromExcelFile";
            this.rdbFromExcelFile.Size = new System.Drawing.Size(93, 17);
            this.rdbFromExcelFile.TabIndex = 0;
            this.rdbFromExcelFile.Text = "From Excel file";
            this.rdbFromExcelFile.UseVisualStyleBackColor = true;
            // 
            // rdbFromMessages
            // 
            this.rdbFromMessages.AccessibleName = "rdbFromMessages";
            this.rdbFromMessages.AutoSize = true;
            this.rdbFromMessages.Checked = true;
            this.rdbFromMessages.Location = new System.Drawing.Point(0, 0);
            this.rdbFromMessages.Name = "rdbFromMessages";
            this.rdbFromMessages.Size = new System.Drawing.Size(98, 17);
            this.rdbFromMessages.TabIndex = 1;
            this.rdbFromMessages.TabStop = true;
            this.rdbFromMessages.Text = "From messages";
            this.rdbFromMessages.UseVisualStyleBackColor = true;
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
            // lblNoDiagramConnector
            // 
            this.lblNoDiagramConnector.AccessibleName = "lblNoDiagramConnector";
            this.lblNoDiagramConnector.AutoSize = true;
            this.lblNoDiagramConnector.Location = new System.Drawing.Point(3, 0);
            this.lblNoDiagramConnector.Name = "lblNoDiagramConnector";
            this.lblNoDiagramConnector.Size = new System.Drawing.Size(189, 13);
            this.lblNoDiagramConnector.TabIndex = 0;
            this.lblNoDiagramConnector.Text = "No interface engine connectors found.";
            // 
            // flpNoInterfaceEngineConnector
            // 
            this.flpNoInterfaceEngineConnector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.flpNoInterfaceEngineConnector.Controls.Add(this.lblNoDiagramConnector);
            this.flpNoInterfaceEngineConnector.Controls.Add(this.lnkMoreInfoOnConnectors);
            this.flpNoInterfaceEngineConnector.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpNoInterfaceEngineConnector.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.flpNoInterfaceEngineConnector.Location = new System.Drawing.Point(146, 69);
            this.flpNoInterfaceEngineConnector.Name = "flpNoInterfaceEngineConnector";
            this.flpNoInterfaceEngineConnector.Size = new System.Drawing.Size(213, 39);
            this.flpNoInterfaceEngineConnector.TabIndex = 4;
            this.flpNoInterfaceEngineConnector.WrapContents = false;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.panFromInterfaceEngine);
            this.pnlMain.Controls.Add(this.panFromExcelFile);
            this.pnlMain.Controls.Add(this.panFromMessages);
            this.pnlMain.Controls.Add(this.cbxDataAccessConnection);
            this.pnlMain.Controls.Add(this.btnConnections);
            this.pnlMain.Controls.Add(this.flpNoInterfaceEngineConnector);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(573, 160);
            this.pnlMain.TabIndex = 0;
            // 
            // panFromInterfaceEngine
            // 
            this.panFromInterfaceEngine.AccessibleName = "panFromInterfaceEngine";
            this.panFromInterfaceEngine.Controls.Add(this.rdbFromInterfaceEngine);
            this.panFromInterfaceEngine.Location = new System.Drawing.Point(13, 67);
            this.panFromInterfaceEngine.Name = "panFromInterfaceEngine";
            this.panFromInterfaceEngine.Size = new System.Drawing.Size(130, 23);
            this.panFromInterfaceEngine.TabIndex = 1;
            // 
            // panFromExcelFile
            // 
            this.panFromExcelFile.AccessibleName = "panFromExcelFile";
            this.panFromExcelFile.Controls.Add(this.rdbFromExcelFile);
            this.panFromExcelFile.Location = new System.Drawing.Point(13, 41);
            this.panFromExcelFile.Name = "panFromExcelFile";
            this.panFromExcelFile.Size = new System.Drawing.Size(106, 20);
            this.panFromExcelFile.TabIndex = 2;
            // 
            // panFromMessages
            // 
            this.panFromMessages.AccessibleName = "panFromMessages";
            this.panFromMessages.Controls.Add(this.rdbFromMessages);
            this.panFromMessages.Location = new System.Drawing.Point(14, 15);
            this.panFromMessages.Name = "panFromMessages";
            this.panFromMessages.Size = new System.Drawing.Size(116, 20);
            this.panFromMessages.TabIndex = 7;
            // 
            // cbxDataAccessConnection
            // 
            this.cbxDataAccessConnection.AccessibleName = "cbxDataAccessConnection";
            this.cbxDataAccessConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxDataAccessConnection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxDataAccessConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDataAccessConnection.FormattingEnabled = true;
            this.cbxDataAccessConnection.Location = new System.Drawing.Point(146, 67);
            this.cbxDataAccessConnection.Name = "cbxDataAccessConnection";
            this.cbxDataAccessConnection.Size = new System.Drawing.Size(342, 21);
            this.cbxDataAccessConnection.TabIndex = 6;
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
            this.btnConnections.Location = new System.Drawing.Point(494, 71);
            this.btnConnections.Name = "btnConnections";
            this.btnConnections.Size = new System.Drawing.Size(66, 13);
            this.btnConnections.TabIndex = 5;
            this.btnConnections.TabStop = true;
            this.btnConnections.Text = "Connections";
            this.btnConnections.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnConnections.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnConnections_LinkClicked);
            // 
            // flpButtons
            // 
            this.flpButtons.Controls.Add(this.btnOk);
            this.flpButtons.Controls.Add(this.btnCancel);
            this.flpButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpButtons.Location = new System.Drawing.Point(0, 114);
            this.flpButtons.Name = "flpButtons";
            this.flpButtons.Size = new System.Drawing.Size(573, 46);
            this.flpButtons.TabIndex = 1;
            // 
            // ImportInterfaceEngineSelector
            // 
            this.AccessibleName = "ImportInterfaceEngineSelector";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(573, 160);
            this.Controls.Add(this.flpButtons);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImportInterfaceEngineSelector";
            this.Text = "Import Dataflows";
            this.flpNoInterfaceEngineConnector.ResumeLayout(false);
            this.flpNoInterfaceEngineConnector.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.panFromInterfaceEngine.ResumeLayout(false);
            this.panFromInterfaceEngine.PerformLayout();
            this.panFromExcelFile.ResumeLayout(false);
            this.panFromExcelFile.PerformLayout();
            this.panFromMessages.ResumeLayout(false);
            this.panFromMessages.PerformLayout();
            this.flpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
