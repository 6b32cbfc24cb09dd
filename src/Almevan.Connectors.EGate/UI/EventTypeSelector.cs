/*
 * Dialog that shows event types in a multi-select grid and reports the user's choice through
 * events instead of acting on it itself. The presenter passed to the constructor is registered
 * once the form has loaded. It then fills the grid through EventTypes and reads SelectedEventTypes
 * when Import is raised.
 */
namespace Almevan.Connectors.EGate.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Almevan.Connectors.EGate.UI.Presentation;
    using Almevan.Shared.UI;

    public partial class EventTypeSelector : BaseForm, IEventTypeSelectorView
    {
        #region Events
        public event EventHandler<EventArgs> Import_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        #endregion

        #region Private Members

        private EventTypeSelectorPresenter _presenter;
        private EventTypeModel _eventTypes;

        #endregion

        #region Constructor

        public EventTypeSelector(EventTypeSelectorPresenter presenter)
        {
            this._presenter = presenter;
            this.InitializeComponent();
        }

        #endregion

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registration waits until the application next goes idle after loading, instead of
            // happening inside OnLoad.
            Application.Idle += this.View_Load;
        }

        #endregion

        #region Event Handlers

        //Events
        private void View_Load(object sender, EventArgs e)
        {
            // Unsubscribes first because Idle fires repeatedly and the view must be registered
            // only once.
            Application.Idle -= this.View_Load;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close attempt is vetoed and passed on as a cancel request, so only
            // CloseEventTypeSelector can really close the form.
            e.Cancel = true;
            this.OnCancel_Clicked(sender, e);
        }

        //Grid
        private void grdEventTypes_SelectionChanged(object sender, EventArgs e)
        {
            // Import starts disabled and is enabled only while at least one row is selected.
            this.btnImport.Enabled = this.grdEventTypes.SelectedRows.Count > 0;
        }

        //Buttons
        private void btnImport_Click(object sender, EventArgs e)
        {
            this.OnImport_Clicked(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.OnCancel_Clicked(sender, e);
        }

        #endregion

        #region Properties

        public EventTypeModel EventTypes
        {
            get
            {
                return this._eventTypes;
            }
            set
            {
                this._eventTypes = value;
                // Reads value.Entries directly, so value must not be null, and each assignment
                // binds a fresh BindingSource.
                this.grdEventTypes.DataSource = new BindingSource { DataSource = value.Entries };
            }
        }

        public List<EventTypeEntryModel> SelectedEventTypes
        {
            // Builds a new list on each read, skipping selected items that are not
            // EventTypeEntryModel, and is empty when no row is selected.
            get { return this.grdEventTypes.SelectedDataBoundItems.OfType<EventTypeEntryModel>().ToList(); }
        }
        #endregion

        #region Methods

        public void CloseEventTypeSelector()
        {
            // The veto handler is removed first, or Close would be cancelled and turned back into
            // a cancel request.
            this.FormClosing -= this.View_FormClosing;
            base.Close();
        }

        #endregion

        #region Protected Methods

        protected void OnImport_Clicked(object sender, EventArgs e)
        {
            // With no subscriber the click is dropped.
            if (this.Import_Clicked != null)
            {
                this.Import_Clicked(sender, e);
            }
        }

        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (this.Cancel_Clicked != null)
            {
                this.Cancel_Clicked(sender, e);
            }
        }

        #endregion
    }
}
