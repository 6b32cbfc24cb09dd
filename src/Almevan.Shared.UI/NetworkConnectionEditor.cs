/*
 * Acts as a passive view for editing a list of network connections. It binds the model's
 * Connections list to the grid and turns grid, link and button clicks into public events for a
 * presenter to handle. Registration with the presenter is put off until the first idle moment
 * after the form loads. Closing through the window frame is always cancelled and reported as a
 * quit with Abort, so the form only really closes through CloseNetworkConnectionEditor. Picking
 * and clearing the mTLS client certificate are the only edits this form makes to a connection
 * itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;

using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    public partial class NetworkConnectionEditor : BaseForm, INetworkConnectionEditorView
    {
        #region Constants
        //---------------------------------------
        // Constants
        //---------------------------------------
        private const string COLUMN_HOST = "Ip";
        /// <summary>
        /// Both constants must equal the Name values given to the host combo column ("Ip") and the
        /// image column ("UseCertificate") in InitializeComponent; if either changes, the handlers
        /// that compare column names quietly stop matching.
        /// </summary>
        private const string COLUMN_USE_CERTIFICATE = "UseCertificate";
        #endregion

        #region Class members
        //---------------------------------------
        // Class members
        //---------------------------------------
        private NetworkConnectionEditorPresenter _presenter;
        /// <summary>
        /// Backing field for NetworkConnectionEditorModel; it is only assigned through that
        /// property's setter, which also rebinds the grid.
        /// </summary>
        private NetworkConnectionEditorModel _networkConnectionEditorModel;
        #endregion

        #region Controls
        //---------------------------------------
        // Controls
        //---------------------------------------
        private System.ComponentModel.IContainer components;
        private TabControl tabControl;
        private TabPage tabPageConnections;
        private CxGridView grdConnections;
        private Button btnCancel;
        private Button btnOk;
        /// <summary>
        /// A link label whose visibility is driven by UpdateImportedConnectionsEnabled; column 0 of
        /// tlpBottom autosizes, so hiding it frees that space.
        /// </summary>
        private LinkLabel btnUpdateImportedConnections;
        private System.Windows.Forms.TableLayoutPanel tlpBottom;
        #endregion

        #region Events handling
        //---------------------------------------
        // Events handling
        //---------------------------------------
        public event EventHandler<EventArgs> AddConnection_Clicked;
        public event EventHandler<EventArgs> ImportConnection_Clicked;
        /// <summary>
        /// Carries the grid's selected data-bound item as an object, which may be null or not a
        /// NetworkConnectionModel; the subscriber must check it.
        /// </summary>
        public event EventHandler<ObjectEventArgs> DeleteConnection_Clicked;
        public event EventHandler<EventArgs> DeleteConnections_Clicked;
        public event EventHandler<EventArgs> UpdateImportedConnections_Clicked;
        /// <summary>
        /// The DialogResult is OK or Cancel from the buttons, or Abort when the window is closed
        /// any other way while View_FormClosing is attached.
        /// </summary>
        public event EventHandler<QuitClickedEventArgs> Quit_Clicked;
        #endregion

        #region Constructor
        //---------------------------------------
        // Constructor
        //---------------------------------------
        public NetworkConnectionEditor(NetworkConnectionEditorPresenter presenter)
        {
            // Controls exist only after this call; the presenter is stored here but not registered
            // until View_Load runs.
            InitializeComponent();

            // -> UPDATE BY PRESENTER
            _presenter = presenter;
        }
        #endregion

        #region View events
        //---------------------------------------
        // View events
        //---------------------------------------
        #region Load & Close

        /// <summary>
        /// This method is triggered by the View (Form) on its Loading phase.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // View_Load runs at the next idle of the message loop and detaches itself on that
            // first run, so RegisterView is called once per form. The removal with a new delegate
            // works because delegates compare equal when their target and method match.
            Application.Idle += new EventHandler(View_Load);
        }

        /// <summary>
        /// This method is triggered by the View (Form) on its "Load" event.
        /// </summary>
        private void View_Load(object sender, EventArgs e)
        {
            // -> Avoid multiple event subscribing by removing previously subscribed
            Application.Idle -= new EventHandler(View_Load);

            // -> REGISTER VIEW BY PRESENTER
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        /// <summary>
        /// by default, closing the form is refused.
        /// </summary>
        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close request is refused while this handler is attached; the subscriber to
            // Quit_Clicked decides whether to call CloseNetworkConnectionEditor.
            e.Cancel = true;
            OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Abort));
        }

        #endregion

        #region Control events

        #region GridView

        /// <summary>
        /// Builds the row's context-menu entries; a row whose bound item is not a
        /// NetworkConnectionModel, including null, gets none.
        /// </summary>
        private void grdConnections_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                if (e.DataBoundItem is NetworkConnectionModel networkConnection)
                {
                    // The lambda captures networkConnection, so the action applies to the row the
                    // menu was built for even if the selection moves before it is clicked.
                    e.Actions.Add(new MenuEntry
                    {
                        Enabled = true,
                        DisplayName = "Select mTLS Client Certificate",
                        EventHandler = (MenuEntryEventArgs args) => SelectClientCertificate(networkConnection)
                    });

                    // "Clear" is offered only when the connection already reports a client
                    // certificate; "Select" is always offered.
                    if (networkConnection.UseClientCertificate)
                    {
                        e.Actions.Add(new MenuEntry
                        {
                            Enabled = true,
                            DisplayName = "Clear Client Certificate",
                            EventHandler = (MenuEntryEventArgs args) => ClearClientCertificate(networkConnection)
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failure here leaves the menu with
                // whatever entries were added before it.
                ErrorUtil.LogError(ex);
            }
        }

        private void grdConnections_AddClick(object sender, EventArgs e)
        {
            this.OnAddConnection_Clicked(sender, e);
        }

        private void grdConnections_ImportClick(object sender, EventArgs e)
        {
            this.OnImportConnection_Clicked(sender, e);
        }

        /// <summary>
        /// The Delete button of a line is clicked.
        /// </summary>
        private void grdConnections_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            // The deleted item is taken from the grid's selection, not from the row in e.
            this.OnDeleteConnection_Clicked(sender, new ObjectEventArgs(this.grdConnections.SelectedDataBoundItem));
        }

        private void grdConnections_DeleteAll_Clicked(object sender, EventArgs e)
        {
            this.OnDeleteConnections_Clicked(sender, e);
        }


        private void grdConnections_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            try
            {
                // Only a double-click on the mTLS image column opens the certificate picker; other
                // columns and rows without a NetworkConnectionModel do nothing.
                if (e.Column.Name == COLUMN_USE_CERTIFICATE)
                {
                    if (e.Row.DataBoundItem is NetworkConnectionModel networkConnection)
                    {
                        this.SelectClientCertificate(networkConnection);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdConnections_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                // The event is triggered even when the editor is a TextBox
                if (e.ActiveEditor is RadDropDownListEditor dropDownListEditor)
                {
                    // Check that the editor is a DropDownList.
                    if (dropDownListEditor.EditorElement is RadDropDownListEditorElement dropDownListEditorElement)
                    {
                        // Only the host column gets suggestions; other drop-down editors are left
                        // untouched.
                        if (e.Column.Name == COLUMN_HOST)
                        {
                            // Union removes duplicates: local addresses {a, b} and connection
                            // hosts {b, c} give {a, b, c}. If the model is null, reading
                            // Connections throws, and the catch below logs it.
                            var hosts = NetworkUtil.GetIpAddresses().Union(NetworkConnectionEditorModel.Connections.Select(entry => entry.Ip));
                            dropDownListEditorElement.Items.AddRange(hosts);
                            // Preselects the cell's current value; a value that is not a string
                            // gives null.
                            dropDownListEditorElement.SelectedText = e.Value as string;

                            // Disable AutoCommit on value changed and subscribe to CellEndEdit.
                            // AutoCommit is enabled, since a data with valid and invalid values cannot be correctly assigned.

                            grdConnections.AutoCommitOnValueChanged = false;
                            // Auto-commit is turned off only while the host is being edited.
                            // Removing before adding keeps at most one CellEndEdit subscription
                            // even if the editor is initialized again before the edit ends.
                            grdConnections.CellEndEdit -= new GridViewCellEventHandler(grdConnections_CellEndEdit);
                            grdConnections.CellEndEdit += new GridViewCellEventHandler(grdConnections_CellEndEdit);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdConnections_CellEndEdit(object sender, GridViewCellEventArgs e)
        {
            // Undoes what grdConnections_CellEditorInitialized set up and then detaches itself, so
            // it runs once per host edit; it fires for whichever cell's edit ends first while it
            // is attached.
            grdConnections.AutoCommitOnValueChanged = true;
            grdConnections.CellEndEdit -= new GridViewCellEventHandler(grdConnections_CellEndEdit);
        }

        /// <summary>
        /// Format the image of the certificate cell elements.
        /// </summary>
        private void grdConnections_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            try
            {
                // The mTLS column has no FieldName, so its icon comes only from this handler.
                if (e.Column.Name == COLUMN_USE_CERTIFICATE)
                {
                    if (e.CellElement is GridImageCellElement imageCellElement)
                    {
                        if (e.Row.DataBoundItem is NetworkConnectionModel networkConnection)
                        {
                            // Null is assigned explicitly so that a cell element reused from
                            // another row does not keep a stale icon.
                            imageCellElement.Image = networkConnection.UseClientCertificate ? ResourceBranding.EnhancedEncryption : null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Footer
        /// <summary>
        /// Called when the link to update the imported connections is clicked.
        /// </summary>
        private void btnUpdateImportedConnections_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link arguments are passed on as plain EventArgs.
            this.OnUpdateImportedConnections_Clicked(sender, e); 
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // OK and Cancel do not close the form themselves; they only raise Quit_Clicked with
            // their result.
            OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.OK));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Cancel));
        }

        #endregion

        #endregion

        #endregion

        #region INetworkConnectionEditorView
        //---------------------------------------
        // INetworkConnectionEditorView
        //---------------------------------------

        public NetworkConnectionEditorModel NetworkConnectionEditorModel
        {
            get
            {
                return _networkConnectionEditorModel;
            }
            set
            {
                _networkConnectionEditorModel = value;
                // Every assignment rebuilds the binding, even if the same instance is set again;
                // assigning null leaves the grid empty.
                this.ResetNetworkConnectionEditorBindings();
            }
        }

        public NetworkConnectionModel SelectedConnection
        {
            // Returns null when there is no current row or its item is not a
            // NetworkConnectionModel.
            get { return this.grdConnections.GetCurrentDataBoundItem() as NetworkConnectionModel; }
            set { this.grdConnections.SetCurrentDataboundItem(value); }
        }

        /// <summary>
        /// Set "Update Imported Connections" control visibility. 
        /// </summary>
        public bool UpdateImportedConnectionsEnabled
        {
            // Write-only; this hides the link rather than disabling it.
            set { this.btnUpdateImportedConnections.Visible = value; }
        }

        /// <summary>
        /// Closes the NetworkConnectionEditor window.
        /// </summary>
        public void CloseNetworkConnectionEditor()
        {
            // Detaching first stops View_FormClosing from cancelling this Close and raising
            // another Quit_Clicked with Abort.
            this.FormClosing -= new FormClosingEventHandler(View_FormClosing);
            this.Close();
        }

        public ImportNetworkConnectionPresenter ShowImportNetworkConnection()
        {
            // This form's TopForm is passed as the owner of the import dialog, and the dialog's
            // presenter is returned to the caller.
            return NavigationManager.Instance.ShowImportNetworkConnection(this.TopForm);
            
        }

        #endregion

        #region Events triggering
        //---------------------------------------
        // Events triggering
        //---------------------------------------
        protected void OnAddConnection_Clicked(object sender, EventArgs e)
        {
            // Each On method checks for subscribers first, so with none attached the click is
            // dropped without error.
            if (this.AddConnection_Clicked != null)
            {
                this.AddConnection_Clicked(sender, e);
            }
        }

        protected void OnImportConnection_Clicked(object sender, EventArgs e)
        {
            if (this.ImportConnection_Clicked != null)
            {
                this.ImportConnection_Clicked(sender, e);
            }
        }

        protected void OnDeleteConnection_Clicked(object sender, ObjectEventArgs e)
        {
            if (this.DeleteConnection_Clicked != null)
            {
                this.DeleteConnection_Clicked(sender, e);
            }
        }

        protected void OnDeleteConnections_Clicked(object sender, EventArgs e)
        {
            if (this.DeleteConnections_Clicked != null)
            {
                this.DeleteConnections_Clicked(sender, e);
            }
        }

        protected void OnUpdateImportedConnections_Clicked(object sender, EventArgs e)
        {
            if (this.UpdateImportedConnections_Clicked != null)
            {
                this.UpdateImportedConnections_Clicked(sender, e);
            }
        }

        protected void OnQuit_Clicked(QuitClickedEventArgs e)
        {
            if (Quit_Clicked != null)
            {
                // Unlike the other raisers, the sender is always this form, not the control that
                // was clicked.
                Quit_Clicked(this, e);
            }
        }

        #endregion

        #region Private methods
        //---------------------------------------
        // Private methods
        //---------------------------------------

        private void ClearNetworkConnectionEditorBindings()
        {
            this.grdConnections.DataSource = null;
        }

        /// <summary>
        /// Model has been updated, update the controls accordingly
        /// </summary>
        private void ResetNetworkConnectionEditorBindings()
        {
            // Clearing first makes the grid drop the old BindingSource before a new one is
            // attached.
            this.ClearNetworkConnectionEditorBindings();

            if (this.NetworkConnectionEditorModel != null)
            {
                // The grid edits the model's Connections list directly through a new BindingSource
                // created on each reset.
                this.grdConnections.DataSource = new BindingSource { DataSource = this.NetworkConnectionEditorModel.Connections };
            }
        }

        private void SelectClientCertificate(NetworkConnectionModel networkConnection)
        {
            try
            {
                // Offers certificates from the current user's personal store; null, as when no
                // certificate is chosen, leaves the connection unchanged.
                var cert = CertificateUtil.SelectCertificateFromCollection(StoreName.My, StoreLocation.CurrentUser);

                if (cert != null)
                {
                    // Only the serial number is stored, not the certificate. RefreshData makes
                    // CellFormatting redraw the mTLS icon.
                    networkConnection.ClientCertificate = cert.SerialNumber;
                    this.grdConnections.RefreshData();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ClearClientCertificate(NetworkConnectionModel networkConnection)
        {
            try
            {
                // Setting null removes the certificate; the refresh then redraws the row's icon.
                networkConnection.ClientCertificate = null;
                this.grdConnections.RefreshData();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Events unsubscribing
                    this.FormClosing -= new FormClosingEventHandler(View_FormClosing);
                    // Detaches every handler hooked in InitializeComponent, plus CellEndEdit,
                    // which stays attached if a host edit began and never ended.
                    grdConnections.Actions_Needed -= new EventHandler<GridViewActionsNeededEventArgs>(grdConnections_Actions_Needed);
                    grdConnections.AddClick -= new EventHandler<EventArgs>(grdConnections_AddClick);
                    grdConnections.CellEditorInitialized -= new GridViewCellEventHandler(grdConnections_CellEditorInitialized);
                    grdConnections.CellEndEdit -= new GridViewCellEventHandler(grdConnections_CellEndEdit);
                    grdConnections.CellFormatting -= new CellFormattingEventHandler(grdConnections_CellFormatting);
                    grdConnections.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdConnections_DeleteAll_Clicked);
                    grdConnections.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdConnections_DeleteClick);
                    grdConnections.ImportClick -= new EventHandler<EventArgs>(grdConnections_ImportClick);
                    btnUpdateImportedConnections.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnUpdateImportedConnections_LinkClicked);
                    btnOk.Click -= new EventHandler(btnOk_Click);
                    btnCancel.Click -= new EventHandler(btnCancel_Click);

                    // Unbind all Bindings
                    this.ClearNetworkConnectionEditorBindings();

                    // Unregister the View from the Presenter.
                    if (_presenter != null)
                    {
                        // UnregisterView is called only when a presenter was given. The empty
                        // catch below swallows any failure so that components and the base form
                        // are still disposed.
                        _presenter.UnregisterView();
                    }
                }
                catch { }
        
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
