using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// Dialog choosing an interface engine connection of a given engine type (the source of an engine conversion).
    /// </summary>
    public class InterfaceEngineConnectionSelector : BaseForm, IInterfaceEngineConnectionSelectorView
    {
        #region Fields

        private readonly InterfaceEngineConnectionSelectorPresenter _presenter;
        private TableLayoutPanel tlpMain;
        private Label lblEngineType;
        private ComboBox cbxDataAccessConnection;
        private System.Windows.Forms.LinkLabel btnConnections;
        private FlowLayoutPanel flpActions;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        #endregion

        #region Constructors

        public InterfaceEngineConnectionSelector(InterfaceEngineConnectionSelectorPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> InterfaceEngineSelector_DataChanged;
        public event EventHandler<EventArgs> DataAccessConnection_SelectionChanged;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> Connections_Clicked;

        #endregion

        #region Properties

        public bool OkEnabled
        {
            set { btnOk.Enabled = value; }
        }

        public InterfaceEngineConnectionSelectorModel InterfaceEngineConnectionSelectorData { get; set; }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// The engine type the connections are of.
        /// </summary>
        public string EngineType
        {
            get { return lblEngineType.Text; }
            set { lblEngineType.Text = value; }
        }

        public DataAccessConnection SelectedDataAccessConnection
        {
            get { return cbxDataAccessConnection.SelectedItem as DataAccessConnection; }
        }

        public List<DataAccessConnection> DataAccessConnections
        {
            get { return cbxDataAccessConnection.DataSource as List<DataAccessConnection>; }
            set
            {
                cbxDataAccessConnection.DataSource = value;
                cbxDataAccessConnection.DisplayMember = "Name";
            }
        }

        #endregion

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Application.Idle += View_Load;
        }

        private void View_Load(object sender, EventArgs e)
        {
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        public DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(DataAccessConnectionEditorModel data)
        {
            return NavigationManager.Instance.ShowDataAccessConnectionEditor(this, data);
        }

        public void CloseInterfaceEngineConnectionSelector()
        {
            Close();
        }

        private void cbxSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataAccessConnection_SelectionChanged?.Invoke(this, e);
        }

        private void InitializeComponent()
        {
            lblEngineType = new Label { Name = "lblEngineType", AutoSize = true };
            cbxDataAccessConnection = new ComboBox { Name = "cbxDataAccessConnection", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            btnConnections = new System.Windows.Forms.LinkLabel { Name = "btnConnections", Text = "Connections...", AutoSize = true };
            tlpMain = new TableLayoutPanel { Name = "tlpMain", Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlpMain.Controls.Add(new Label { Text = "Engine:", AutoSize = true }, 0, 0);
            tlpMain.Controls.Add(lblEngineType, 1, 0);
            tlpMain.Controls.Add(new Label { Text = "Connection:", AutoSize = true }, 0, 1);
            tlpMain.Controls.Add(cbxDataAccessConnection, 1, 1);
            tlpMain.Controls.Add(btnConnections, 1, 2);
            btnOk = new System.Windows.Forms.Button { Name = "btnOk", Text = "OK", AutoSize = true };
            btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel", AutoSize = true };
            flpActions = new FlowLayoutPanel { Name = "flpActions", Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            flpActions.Controls.AddRange(new Control[] { btnCancel, btnOk });
            cbxDataAccessConnection.SelectedIndexChanged += cbxSelection_SelectedIndexChanged;
            btnConnections.LinkClicked += (sender, e) => Connections_Clicked?.Invoke(this, e);
            btnOk.Click += (sender, e) => Ok_Clicked?.Invoke(this, e);
            btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, e);
            Controls.Add(tlpMain);
            Controls.Add(flpActions);
            Name = "InterfaceEngineConnectionSelector";
            Text = "Interface Engine Connection";
            Size = new System.Drawing.Size(460, 200);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                cbxDataAccessConnection.SelectedIndexChanged -= cbxSelection_SelectedIndexChanged;
                _presenter?.UnregisterView();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
