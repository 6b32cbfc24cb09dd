/*
 * Lets the user pick a dataflow from a combo and export it through an interface connection,
 * building on the shared selector layout of its base class. The combo, the export button and the
 * dialog captions go to InitializeSelector. Selection changes in the combo go to the inherited
 * cbxSelection_SelectedIndexChanged handler, and the Export click is re-raised as Export_Clicked.
 * The presenter sets the data and enables or disables the button through the view properties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// Dialog choosing the dataflow to export and the interface engine connection to export it to.
    /// </summary>
    public class ExportInterfaceSelector : BaseInterfaceConnectionSelector, IExportInterfaceSelectorView
    {
        #region Fields

        private readonly ExportInterfaceSelectorPresenter _presenter;
        private ComboBox cbxDataflow;
        private System.Windows.Forms.Button btnExport;

        #endregion

        #region Constructors

        public ExportInterfaceSelector(ExportInterfaceSelectorPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> Export_Clicked;

        #endregion

        #region Properties

        /// <summary>
        /// Write-only: the presenter can switch the Export button on or off, but it cannot read its
        /// state back.
        /// </summary>
        public bool ExportEnabled
        {
            set { btnExport.Enabled = value; }
        }

        public ExportInterfaceSelectorModel ExportInterfaceSelectorData { get; set; }

        public Dataflow SelectedDataflow
        {
            // Returns null when nothing is selected or the selected item is not a Dataflow.
            get { return cbxDataflow.SelectedItem as Dataflow; }
            set { cbxDataflow.SelectedItem = value; }
        }

        public List<Dataflow> Dataflows
        {
            // Returns null if the combo's DataSource is not a List<Dataflow>.
            get { return cbxDataflow.DataSource as List<Dataflow>; }
            set
            {
                cbxDataflow.DataSource = value;
                // Items are shown by their Name property.
                cbxDataflow.DisplayMember = "Name";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Override invoked from the base selector; it hands this view and the resource strings to
        /// the presenter.
        /// </summary>
        protected override void RegisterView()
        {
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        public void CloseExportInterfaceSelector()
        {
            Close();
        }

        private void InitializeComponent()
        {
            cbxDataflow = new ComboBox { Name = "cbxDataflow", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            btnExport = new System.Windows.Forms.Button { Name = "btnExport", Text = "Export", AutoSize = true };
            InitializeSelector("Dataflow:", cbxDataflow, btnExport, "ExportInterfaceSelector", "Export Dataflow");
            cbxDataflow.SelectedIndexChanged += cbxSelection_SelectedIndexChanged;
            btnExport.Click += (sender, e) => Export_Clicked?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the selection handler attached in InitializeComponent before the
                // presenter is unregistered.
                cbxDataflow.SelectedIndexChanged -= cbxSelection_SelectedIndexChanged;
                _presenter?.UnregisterView();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
