using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// Dialog choosing the dataflow to export and the interface engine connection to export it to.
    /// </summary>
    public class ExportInterfaceSelector : BaseForm, IExportInterfaceSelectorView
    {
        #region Fields

        private readonly ExportInterfaceSelectorPresenter _presenter;
        private TableLayoutPanel tlpMain;
        private ComboBox cbxDataflow;
        private ComboBox cbxDataAccessConnection;
        private System.Windows.Forms.LinkLabel btnConnections;
        private FlowLayoutPanel flpActions;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnCancel;

        #endregion

        #region Constructors

        public ExportInterfaceSelector(ExportInterfaceSelectorPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> DataAccessConnection_SelectionChanged;
        public event EventHandler<EventArgs> Export_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> Connections_Clicked;

        #endregion

        #region Properties

        public bool ExportEnabled
        {
            set { btnExport.Enabled = value; }
        }

        public ExportInterfaceSelectorModel ExportInterfaceSelectorData { get; set; }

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

        public Dataflow SelectedDataflow
        {
            get { return cbxDataflow.SelectedItem as Dataflow; }
            set { cbxDataflow.SelectedItem = value; }
        }

        public List<Dataflow> Dataflows
        {
            get { return cbxDataflow.DataSource as List<Dataflow>; }
            set
            {
                cbxDataflow.DataSource = value;
                cbxDataflow.DisplayMember = "Name";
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

        public void CloseExportInterfaceSelector()
        {
            Close();
        }

        private void cbxSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataAccessConnection_SelectionChanged?.Invoke(this, e);
        }

        private void InitializeComponent()
        {
            cbxDataflow = new ComboBox { Name = "cbxDataflow", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            cbxDataAccessConnection = new ComboBox { Name = "cbxDataAccessConnection", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            btnConnections = new System.Windows.Forms.LinkLabel { Name = "btnConnections", Text = "Connections...", AutoSize = true };
            tlpMain = new TableLayoutPanel { Name = "tlpMain", Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlpMain.Controls.Add(new Label { Text = "Dataflow:", AutoSize = true }, 0, 0);
            tlpMain.Controls.Add(cbxDataflow, 1, 0);
            tlpMain.Controls.Add(new Label { Text = "Connection:", AutoSize = true }, 0, 1);
            tlpMain.Controls.Add(cbxDataAccessConnection, 1, 1);
            tlpMain.Controls.Add(btnConnections, 1, 2);
            btnExport = new System.Windows.Forms.Button { Name = "btnExport", Text = "Export", AutoSize = true };
            btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel", AutoSize = true };
            flpActions = new FlowLayoutPanel { Name = "flpActions", Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            flpActions.Controls.AddRange(new Control[] { btnCancel, btnExport });
            cbxDataflow.SelectedIndexChanged += cbxSelection_SelectedIndexChanged;
            cbxDataAccessConnection.SelectedIndexChanged += cbxSelection_SelectedIndexChanged;
            btnConnections.LinkClicked += (sender, e) => Connections_Clicked?.Invoke(this, e);
            btnExport.Click += (sender, e) => Export_Clicked?.Invoke(this, e);
            btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, e);
            Controls.Add(tlpMain);
            Controls.Add(flpActions);
            Name = "ExportInterfaceSelector";
            Text = "Export Dataflow";
            Size = new System.Drawing.Size(460, 200);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                cbxDataflow.SelectedIndexChanged -= cbxSelection_SelectedIndexChanged;
                cbxDataAccessConnection.SelectedIndexChanged -= cbxSelection_SelectedIndexChanged;
                _presenter?.UnregisterView();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
