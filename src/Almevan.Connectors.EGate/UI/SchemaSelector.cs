/*
 * Dialog that lets the user pick a data access connection from a drop-down and reports Connect,
 * Cancel and the Connections link through events rather than acting on them itself. It registers
 * with its presenter when the application first goes idle after loading. It vetoes every close
 * attempt, passing each one on as a cancel request, so it really closes only through
 * CloseSchemaSelector. The presenter fills the list through DataAccessConnections, reads
 * SelectedDataAccessConnection and opens the connection editor through
 * ShowDataAccessConnectionEditor.
 */
namespace Almevan.Connectors.EGate.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Almevan.Connectors.EGate.UI.Presentation;
    using Almevan.Shared.UI;
    using Almevan.Shared.UI.Presentation;
    public partial class SchemaSelector : BaseForm, ISchemaSelectorView
    {
        #region Events
        public event EventHandler<EventArgs> OpenDataAccessConnectionEditor_Clicked;
        public event EventHandler<EventArgs> Connect_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        #endregion

        #region Private Members

        private SchemaSelectorPresenter _presenter;

        #endregion

        #region Constructor

        public SchemaSelector(SchemaSelectorPresenter presenter)
        {
            this._presenter = presenter;
            this.InitializeComponent();
        }

        #endregion

        #region LifeCycle
        //Overrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registration is deferred to the next idle tick so it runs after loading has
            // finished.
            Application.Idle += this.View_Load;
        }

        #endregion

        #region Event Handlers

        //Events
        private void View_Load(object sender, EventArgs e)
        {
            // Removes itself first so the presenter is registered only once, although Idle is
            // raised again and again.
            Application.Idle -= this.View_Load;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is cancelled and turned into Cancel_Clicked, leaving the subscriber to
            // decide whether to call CloseSchemaSelector.
            e.Cancel = true;
            this.OnCancel_Clicked(sender, e);
        }

        //Buttons and LinkLabels
        private void btnOpenDataAccessConnectionEditor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnOpenDataAccessConnectionEditor_Clicked(sender, e);
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            this.OnConnect_Clicked(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.OnCancel_Clicked(sender, e);
        }

        #endregion

        #region Properties

        public List<BaseDataAccessConnection> DataAccessConnections
        {
            get
            {
                // Yields null when the combo box is bound to anything other than a
                // List<BaseDataAccessConnection>.
                return this.cbxDataAccessConnection.DataSource as List<BaseDataAccessConnection>;
            }
            set
            {
                // DisplayMember is set before binding so items show their Name property.
                this.cbxDataAccessConnection.DisplayMember = "Name";
                this.cbxDataAccessConnection.DataSource = value;
            }
        }

        public BaseDataAccessConnection SelectedDataAccessConnection
        {
            get
            {
                // Null when nothing is selected or the selected item is not a
                // BaseDataAccessConnection.
                return this.cbxDataAccessConnection.SelectedItem as BaseDataAccessConnection;
            }
            set
            {
                this.cbxDataAccessConnection.SelectedItem = value;
            }
        }
        #endregion

        #region Methods

        public void CloseSchemaSelector()
        {
            // Unhooks the veto first, otherwise Close would be cancelled and raise Cancel_Clicked
            // again.
            this.FormClosing -= this.View_FormClosing;
            base.Close();
        }

        public DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(DataAccessConnectionEditorModel data)
        {
            // Passes this form to the navigation manager along with the data and returns the
            // editor's presenter to the caller.
            return NavigationManager.Instance.ShowDataAccessConnectionEditor(this, data);
        }

        #endregion

        #region Protected Methods

        protected void OnOpenDataAccessConnectionEditor_Clicked(object sender, EventArgs e)
        {
            // Raising with no subscriber does nothing.
            if (this.OpenDataAccessConnectionEditor_Clicked != null)
            {
                this.OpenDataAccessConnectionEditor_Clicked(sender, e);
            }
        }

        protected void OnConnect_Clicked(object sender, EventArgs e)
        {
            if (this.Connect_Clicked != null)
            {
                this.Connect_Clicked(sender, e);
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
