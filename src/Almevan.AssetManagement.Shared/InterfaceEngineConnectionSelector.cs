/*
 * Lets the user pick an interface engine connection whose engine type is shown in a label, reusing
 * the base selector layout with an OK button. The presenter drives the dialog through properties:
 * Title sets the window caption, EngineType sets the label, and OkEnabled switches the OK button.
 * The OK click is re-raised as Ok_Clicked. The presenter is registered through the base class
 * override and unregistered on dispose.
 */
using System;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// Dialog choosing an interface engine connection of a given engine type (the source of an engine conversion).
    /// </summary>
    public class InterfaceEngineConnectionSelector : BaseInterfaceConnectionSelector, IInterfaceEngineConnectionSelectorView
    {
        #region Fields

        private readonly InterfaceEngineConnectionSelectorPresenter _presenter;
        private Label lblEngineType;
        private System.Windows.Forms.Button btnOk;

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
        public event EventHandler<EventArgs> Ok_Clicked;

        #endregion

        #region Properties

        /// <summary>
        /// Write-only, so the presenter can enable OK only once a valid connection is chosen.
        /// </summary>
        public bool OkEnabled
        {
            set { btnOk.Enabled = value; }
        }

        public InterfaceEngineConnectionSelectorModel InterfaceEngineConnectionSelectorData { get; set; }

        /// <summary>
        /// Reads and writes the form's caption, so setting Title renames the window.
        /// </summary>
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
            // The value lives only in the label's text; reading it back returns whatever was last
            // shown.
            get { return lblEngineType.Text; }
            set { lblEngineType.Text = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Override invoked from the base selector to register this view with the presenter.
        /// </summary>
        protected override void RegisterView()
        {
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        public void CloseInterfaceEngineConnectionSelector()
        {
            Close();
        }

        private void InitializeComponent()
        {
            lblEngineType = new Label { Name = "lblEngineType", AutoSize = true };
            btnOk = new System.Windows.Forms.Button { Name = "btnOk", Text = "OK", AutoSize = true };
            InitializeSelector("Engine:", lblEngineType, btnOk, "InterfaceEngineConnectionSelector", "Interface Engine Connection");
            btnOk.Click += (sender, e) => Ok_Clicked?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null-conditional call lets disposal proceed even if no presenter was
                // supplied.
                _presenter?.UnregisterView();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
