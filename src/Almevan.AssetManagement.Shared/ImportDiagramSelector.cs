/*
 * Shows an imported diagram as tables inside a dialog, and turns the Import and Cancel clicks into
 * events for the presenter. The presenter is registered on the first idle tick after load. It can
 * ask for a table view through ShowTableView, and AddTableViewControl then places the resulting
 * control in the central panel, replacing any earlier one. On dispose the button handlers are
 * detached and the presenter is unregistered.
 */
using System;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared.UI;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// Dialog showing an imported diagram as tables, to check the systems and dataflows to add to the diagram.
    /// </summary>
    public class ImportDiagramSelector : BaseForm, IImportDiagramSelectorView
    {
        #region Fields

        private readonly ImportDiagramSelectorPresenter _presenter;
        private Panel panTableView;
        private FlowLayoutPanel flpActions;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnCancel;

        #endregion

        #region Constructors

        public ImportDiagramSelector(ImportDiagramSelectorPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> Import_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registration is deferred to Application.Idle, so the presenter only starts after the
            // form has loaded.
            Application.Idle += View_Load;
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Unsubscribes before registering, because Idle fires repeatedly and the presenter
            // must be registered once.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        /// <summary>
        /// Delegates creation of the table view to the navigation manager, with this form as owner,
        /// and returns the presenter that the manager gives back.
        /// </summary>
        public TableViewControlPresenter ShowTableView(TableViewModel data)
        {
            return NavigationManager.Instance.ShowTableViewControl(this, data);
        }

        /// <summary>
        /// Shows the tables of the imported diagram.
        /// </summary>
        internal void AddTableViewControl(TableViewControl control)
        {
            // Clearing first means the panel holds at most one table view, so a second call
            // replaces the first.
            panTableView.Controls.Clear();
            // Docking to Fill makes the table view take all of the panel above the action buttons.
            control.Dock = DockStyle.Fill;
            panTableView.Controls.Add(control);
        }

        public void CloseImportDiagramSelector()
        {
            Close();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            Import_Clicked?.Invoke(this, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(this, e);
        }

        private void InitializeComponent()
        {
            panTableView = new Panel { Name = "panTableView", Dock = DockStyle.Fill };
            btnImport = new System.Windows.Forms.Button { Name = "btnImport", Text = "Import", AutoSize = true };
            btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel", AutoSize = true };
            flpActions = new FlowLayoutPanel { Name = "flpActions", Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            flpActions.Controls.AddRange(new Control[] { btnCancel, btnImport });
            btnImport.Click += btnImport_Click;
            btnCancel.Click += btnCancel_Click;
            Controls.Add(panTableView);
            Controls.Add(flpActions);
            Name = "ImportDiagramSelector";
            Text = "Import Diagram";
            Size = new System.Drawing.Size(1024, 700);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The click handlers are removed before the presenter is unregistered and the base
                // form is disposed.
                btnImport.Click -= btnImport_Click;
                btnCancel.Click -= btnCancel_Click;
                _presenter?.UnregisterView();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
