/*
 * A WinForms user control edits a web service task model: it binds wait times, service type,
 * network connection and logging fields to the model, hosts a configuration subcontrol chosen by
 * service type, and relays user actions to listeners as events. The constructor hands the view to
 * the presenter, and the presenter then sets the model and connection list through the public
 * properties. Setting WebServiceTaskDetail rebinds every field, moves the PropertyChanged
 * subscription to the new model and rebuilds the subcontrol. The subcontrols are constructed with
 * this control, and the internal On* methods let assembly code raise the view's events. Dispose
 * reverses the wiring and unregisters the view.
 */
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    public partial class WebServiceTaskDetailControl : BaseControl, IWebServiceTaskDetailControlView
    {
        #region Fields
        /// <summary>
        /// Presenter supplied by the constructor; it is kept so that Dispose can call
        /// UnregisterView.
        /// </summary>
        private WebServiceTaskDetailControlPresenter _presenter = null;
        /// <summary>
        /// Backing field for WebServiceTaskDetail. The property setter keeps exactly one
        /// PropertyChanged subscription, on whichever model is current.
        /// </summary>
        private WebServiceTaskDetailModel _webServiceTaskDetail = null;
        #endregion

        #region Events
        /// <summary>
        /// Relays the model's PropertyChanged with the model as sender, not this control.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> WebServiceTaskDetail_PropertyChanged = null;

        public event EventHandler<EventArgs> EditNetworkConnections_Clicked = null;
        public event EventHandler<EventArgs> RefreshSOAPActions_Clicked = null;
        public event EventHandler<ObjectEventArgs> SoapAction_SelectedValueChanged = null;

        public event EventHandler<EventArgs> AddHeader_Clicked = null;
        public event EventHandler<EventArgs> DeleteHeaders_Clicked = null;
        public event EventHandler<ObjectEventArgs<WebServiceHeaderEntryModel>> DeleteHeader_Clicked = null;

        public event EventHandler<GridViewActionsNeededEventArgs> Parameters_Actions_Needed = null;
        public event EventHandler<EventArgs> AddParameter_Clicked = null;
        public event EventHandler<EventArgs> DeleteAllParameters_Clicked = null;
        public event EventHandler<TextSelectionActionsNeededEventArgs> Request_Actions_Needed = null;

        public event EventHandler<EventArgs> BrowseLogsFilePath_Clicked = null;
        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent runs first, so the designer controls exist before the view is handed
        /// to the presenter. InitializeDisplay then fills the type and encoding combo boxes.
        /// </summary>
        public WebServiceTaskDetailControl(WebServiceTaskDetailControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);

            InitializeDisplay();
        }
        #endregion

        #region Control events
        private void cboWebServiceType_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Each type change discards the current subcontrol and builds a new one, so edits
                // held only in the old subcontrol do not carry over.
                RefreshCustomConfigurationControl();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Acts only when SelectedValue is a WebServiceType. A null value or any other type leaves
        /// the panel untouched, and so does an enum value with no case in the switch. Layout is
        /// suspended so that swapping the panel contents causes a single relayout.
        /// </summary>
        private void RefreshCustomConfigurationControl()
        {
            if (cboWebServiceType.SelectedValue is WebServiceType)
            {
                tlpWebServiceConfiguration.SuspendLayout();

                switch ((WebServiceType)cboWebServiceType.SelectedValue)
                {
                    case WebServiceType.Soap:
                        // Each new subcontrol receives this control and the current model, which
                        // may be null if called while no model is set.
                        SetCustomConfigurationControl(new SoapApiTaskDetailControl(this) { WebServiceTaskDetail = WebServiceTaskDetail });
                        break;
                    case WebServiceType.Rest:
                        SetCustomConfigurationControl(new RestApiTaskDetailControl(this) { WebServiceTaskDetail = WebServiceTaskDetail });
                        break;
                    case WebServiceType.Get:
                    case WebServiceType.Post:
                        // Get and Post share one subcontrol type.
                        SetCustomConfigurationControl(new HttpTaskDetailControl(this) { WebServiceTaskDetail = WebServiceTaskDetail });
                        break;
                }

                tlpWebServiceConfiguration.ResumeLayout();
            }
        }

        /// <summary>
        /// Each old child is disposed before the collection is cleared, because Clear alone only
        /// detaches controls. Passing null just empties the panel, which is how Dispose releases
        /// the subcontrol.
        /// </summary>
        private void SetCustomConfigurationControl(Control newControl)
        {
            foreach (Control control in panCustomConfiguration.Controls)
            {
                control.Dispose();
            }

            panCustomConfiguration.Controls.Clear();

            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                panCustomConfiguration.Controls.Add(newControl);
            }
        }

        private void webServiceTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnWebServiceTaskDetail_PropertyChanged(sender, e);
        }

        private void btnEditNetworkConnections_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnEditNetworkConnections_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Forwards the button as sender, unlike the other relays, which pass this control.
        /// </summary>
        private void btnBrowseLogsFilePath_Click(object sender, EventArgs e)
        {
            OnBrowseLogsFilePath_Clicked(sender, e);
        }

        private void cboEncoding_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Pressing Return with non-empty text treats the typed text as an encoding name:
                // it is added to the list if absent and then selected.
                if(e.KeyCode == Keys.Return && !string.IsNullOrEmpty(cboEncoding.Text))
                {
                    AddAndSelectCustomEncoding(cboEncoding.Text);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        private void cboEncoding_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // With no model there is nowhere to store the choice. A selected value that is not
                // a string is stored as null.
                if (WebServiceTaskDetail != null)
                {
                    WebServiceTaskDetail.LogsFileEncoding = cboEncoding.SelectedValue as string;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setter order matters. The type handler is detached first, so rebinding SelectedValue
        /// does not rebuild the subcontrol. The old model is unsubscribed before the field changes.
        /// Then the new model is bound and subscribed, the subcontrol is rebuilt once explicitly,
        /// and the handler is reattached.
        /// </summary>
        public WebServiceTaskDetailModel WebServiceTaskDetail
        {
            get { return _webServiceTaskDetail; }
            set
            {
                cboWebServiceType.SelectedValueChanged -= new EventHandler(cboWebServiceType_SelectedValueChanged);

                if (_webServiceTaskDetail != null)
                {
                    _webServiceTaskDetail.PropertyChanged -= new PropertyChangedEventHandler(webServiceTaskDetail_PropertyChanged);
                }

                _webServiceTaskDetail = value;
                ResetWebServiceTaskDetailBindings();

                if (_webServiceTaskDetail != null)
                {
                    _webServiceTaskDetail.PropertyChanged += new PropertyChangedEventHandler(webServiceTaskDetail_PropertyChanged);
                }

                RefreshCustomConfigurationControl();
                cboWebServiceType.SelectedValueChanged += new EventHandler(cboWebServiceType_SelectedValueChanged);
            }
        }

        /// <summary>
        /// Write-only. The host binding is removed before the data source is reset, so emptying and
        /// refilling the list is not written back into the model's NetworkConnectionId. A null or
        /// empty list leaves the combo without a data source, but the binding is still restored.
        /// </summary>
        public List<NetworkConnection> NetworkConnections
        {
            set
            {
                ClearHostBinding();
                cboNetworkConnection.DataSource = null;

                if (value != null && value.Count > 0)
                {
                    cboNetworkConnection.DisplayMember = "Name";
                    cboNetworkConnection.ValueMember = "Id";
                    // Order by name
                    cboNetworkConnection.DataSource = value.OrderBy(entry => entry.Name).ToList();
                }
                AddHostBinding();
            }
        }

        /// <summary>
        /// Write-only. The value reaches a SOAP subcontrol only if one is currently in the panel;
        /// otherwise it is discarded.
        /// </summary>
        public List<string> SOAPActions
        {
            set
            {
                SoapApiTaskDetailControl soapApiTaskDetailControl = panCustomConfiguration.Controls.OfType<SoapApiTaskDetailControl>().FirstOrDefault();
                if (soapApiTaskDetailControl != null)
                {
                    soapApiTaskDetailControl.SOAPActions = value;
                }
            }
        }
        #endregion

        #region Public methods
        public NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId)
        {
            // Editor dialogs are opened against the top-level form containing this control.
            return Almevan.Shared.UI.NavigationManager.Instance.ShowNetworkConnectionEditor(this.TopForm, selectedConnectionId);
        }

        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, GeneratorModel selectedGenerator, string title)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(this.TopForm, data, selectedGenerator, title);
        }

        public TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(this.TopForm, data);
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Raises the event only when it has subscribers, passing along the original sender.
        /// </summary>
        protected void OnWebServiceTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.WebServiceTaskDetail_PropertyChanged != null)
            {
                this.WebServiceTaskDetail_PropertyChanged(sender, e);
            }
        }

        protected void OnEditNetworkConnections_Clicked(EventArgs e)
        {
            if (this.EditNetworkConnections_Clicked != null)
            {
                this.EditNetworkConnections_Clicked(this, e);
            }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// This raiser and the ones below are internal, so only code in this assembly holding the
        /// control can raise them. Each raiser sends this control as sender.
        /// </summary>
        internal void OnRefreshSOAPActions(EventArgs e)
        {
            if (RefreshSOAPActions_Clicked != null)
            {
                RefreshSOAPActions_Clicked(this, e);
            }
        }

        internal void OnSoapAction_SelectedValueChanged(ObjectEventArgs e)
        {
            if (SoapAction_SelectedValueChanged != null)
            {
                SoapAction_SelectedValueChanged(this, e);
            }
        }

        internal void OnAddHeader_Clicked(EventArgs e)
        {
            if (AddHeader_Clicked != null)
            {
                AddHeader_Clicked(this, e);
            }
        }

        internal void OnDeleteHeaders_Clicked(EventArgs e)
        {
            if (DeleteHeaders_Clicked != null)
            {
                DeleteHeaders_Clicked(this, e);
            }
        }

        internal void OnDeleteHeader_Clicked(ObjectEventArgs<WebServiceHeaderEntryModel> e)
        {
            if (DeleteHeader_Clicked != null)
            {
                DeleteHeader_Clicked(this, e);
            }
        }

        internal void OnParameters_Actions_Needed(GridViewActionsNeededEventArgs e)
        {
            if (Parameters_Actions_Needed != null)
            {
                Parameters_Actions_Needed(this, e);
            }
        }

        internal void OnAddParameter_Clicked(EventArgs e)
        {
            if (AddParameter_Clicked != null)
            {
                AddParameter_Clicked(this, e);
            }
        }

        internal void OnDeleteAllParameters_Clicked(EventArgs e)
        {
            if (DeleteAllParameters_Clicked != null)
            {
                DeleteAllParameters_Clicked(this, e);
            }
        }

        internal void OnRequest_Actions_Needed(TextSelectionActionsNeededEventArgs e)
        {
            if (Request_Actions_Needed != null)
            {
                Request_Actions_Needed(this, e);
            }
        }

        /// <summary>
        /// Passes through the sender it receives, which is the browse button when called from
        /// btnBrowseLogsFilePath_Click.
        /// </summary>
        protected void OnBrowseLogsFilePath_Clicked(object sender, EventArgs e)
        {
            if(BrowseLogsFilePath_Clicked != null)
            {
                BrowseLogsFilePath_Clicked(sender, e);
            }
        }
        #endregion

        #region Binding
        private void InitializeDisplay()
        {
            try
            {
                // Items are key/value pairs: Key is displayed, and Value becomes SelectedValue,
                // which is what the WebServiceType binding and the type switch read.
                cboWebServiceType.DisplayMember = "Key";
                cboWebServiceType.ValueMember = "Value";
                cboWebServiceType.DataSource = WebServiceTypeUtil.GetKeyValuePairs();

                // DropDown style lets the user type an encoding name that is not in the list (see
                // cboEncoding_KeyUp).
                cboEncoding.DropDownStyle = ComboBoxStyle.DropDown;
                cboEncoding.DisplayMember = "Key";
                cboEncoding.ValueMember = "Value";
                 // A BindingList is required: AddAndSelectCustomEncoding casts the data source
                 // back to this type and inserts into it, and the combo sees the insert.
                 cboEncoding.DataSource = new BindingList<KeyValuePair<string,string>>(EncodingUtil.GetEncodingList(false, true));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ClearWebServiceTaskDetailBindings()
        {
            // Every bound control goes through StopBindings before its bindings are removed.
            // cboNetworkConnection is cleared separately through ClearHostBinding.
            Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { cboNetworkConnection, txtMinWaitBeforeStart, txtMaxWaitBeforeStart, txtMinWaitAfterEnd, txtMaxWaitAfterEnd, cboWebServiceType, ckUseDefaultConnection, chkLogsEnabled, panLogsFilePath, txtLogsFilePath, ckLogFileAppend });
            ClearHostBinding();

            txtMinWaitBeforeStart.DataBindings.Clear();
            txtMaxWaitBeforeStart.DataBindings.Clear();
            txtMinWaitAfterEnd.DataBindings.Clear();
            txtMaxWaitAfterEnd.DataBindings.Clear();
            cboWebServiceType.DataBindings.Clear();
            ckUseDefaultConnection.DataBindings.Clear();

            chkLogsEnabled.DataBindings.Clear();
            panLogsFilePath.DataBindings.Clear();
            txtLogsFilePath.DataBindings.Clear();
            ckLogFileAppend.DataBindings.Clear();
        }

        /// <summary>
        /// Always clears first, so a null model leaves every field unbound. Bindings with
        /// OnPropertyChanged write to the model on each edit. Those with Never only copy model
        /// values into the control: panel visibility follows LogsEnabled, and the enabled/read-only
        /// state follows IsReadOnly.
        /// </summary>
        private void ResetWebServiceTaskDetailBindings()
        {
            ClearWebServiceTaskDetailBindings();

            if (WebServiceTaskDetail != null)
            {
                txtMinWaitBeforeStart.DataBindings.Add("Text", WebServiceTaskDetail, "MinWaitBeforeStart", false, DataSourceUpdateMode.OnPropertyChanged);
                txtMaxWaitBeforeStart.DataBindings.Add("Text", WebServiceTaskDetail, "MaxWaitBeforeStart", false, DataSourceUpdateMode.OnPropertyChanged);
                txtMinWaitAfterEnd.DataBindings.Add("Text", WebServiceTaskDetail, "MinWaitAfterEnd", false, DataSourceUpdateMode.OnPropertyChanged);
                txtMaxWaitAfterEnd.DataBindings.Add("Text", WebServiceTaskDetail, "MaxWaitAfterEnd", false, DataSourceUpdateMode.OnPropertyChanged);
                cboWebServiceType.DataBindings.Add("SelectedValue", WebServiceTaskDetail, "WebServiceType", false, DataSourceUpdateMode.OnPropertyChanged);
                ckUseDefaultConnection.DataBindings.Add("Checked", WebServiceTaskDetail, "UseDefaultConnection", false, DataSourceUpdateMode.OnPropertyChanged);

                chkLogsEnabled.DataBindings.Add("Checked", WebServiceTaskDetail, "LogsEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
                panLogsFilePath.DataBindings.Add("Visible", WebServiceTaskDetail, "LogsEnabled", false, DataSourceUpdateMode.Never);
                txtLogsFilePath.DataBindings.Add("Text", WebServiceTaskDetail, "LogsFilePath", false, DataSourceUpdateMode.OnPropertyChanged);
                ckLogFileAppend.DataBindings.Add("Checked", WebServiceTaskDetail, "LogsFileAppend", false, DataSourceUpdateMode.OnPropertyChanged);

                chkLogsEnabled.DataBindings.Add(new NegateBinding("Enabled", WebServiceTaskDetail, "IsReadOnly", DataSourceUpdateMode.Never));
                txtLogsFilePath.DataBindings.Add("ReadOnly", WebServiceTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);

                AddHostBinding();

                // The encoding is not data-bound; it is selected through the list instead. An
                // empty or null LogsFileEncoding selects "windows-1252", adding it if absent. That
                // selection reaches the model through cboEncoding_SelectedValueChanged when that
                // handler is wired.
                AddAndSelectCustomEncoding(!string.IsNullOrEmpty(WebServiceTaskDetail.LogsFileEncoding) ? WebServiceTaskDetail.LogsFileEncoding : "windows-1252");
            }
        }

        /// <summary>
        /// Kept separate because the NetworkConnections setter must drop and restore only this
        /// binding around a data source change.
        /// </summary>
        private void ClearHostBinding()
        {
            cboNetworkConnection.DataBindings.Clear();
        }

        private void AddHostBinding()
        {
            if (WebServiceTaskDetail != null)
            {
                // DataSourceNullValue = null means a combo with no selection writes null into
                // NetworkConnectionId. Enabled is bound to UseDefaultConnection through
                // NegateBinding, in one direction only.
                cboNetworkConnection.DataBindings.Add(new Binding("SelectedValue", WebServiceTaskDetail, "NetworkConnectionId", false, DataSourceUpdateMode.OnPropertyChanged) { DataSourceNullValue = null });
                cboNetworkConnection.DataBindings.Add(new NegateBinding("Enabled", WebServiceTaskDetail, "UseDefaultConnection", DataSourceUpdateMode.Never));
            }
        }

        /// <summary>
        /// Matches on Value, ignoring case. Example: with an entry whose value is "utf-8", the
        /// input "UTF-8" selects that entry. The input "ibm437", if absent, is inserted at the top
        /// as ("IBM437", "ibm437") and then selected. Failures, including a data source that is not
        /// the expected BindingList, are logged.
        /// </summary>
        private void AddAndSelectCustomEncoding(string encoding)
        {
            try
            {
                BindingList<KeyValuePair<string, string>> encodings = ((BindingList<KeyValuePair<string, string>>)cboEncoding.DataSource);
                KeyValuePair<string, string> kv = encodings.FirstOrDefault(x => x.Value.Equals(encoding, StringComparison.InvariantCultureIgnoreCase));
                // KeyValuePair is a struct, so FirstOrDefault returns the default pair rather than
                // null when nothing matches; comparing to the default pair detects the miss.
                if(kv.Equals(default(KeyValuePair<string, string>)))
                {
                    kv = new KeyValuePair<string, string>(encoding.ToUpper(), encoding.ToLower());
                    encodings.Insert(0, kv);
                }
                cboEncoding.SelectedItem = kv;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Disposable implementation
        /// <summary>
        /// Handlers are unhooked, the subcontrol is disposed and the bindings are cleared before
        /// the view is unregistered. Errors in these steps are swallowed, so components and the
        /// base class are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    cboWebServiceType.SelectedValueChanged -= new EventHandler(cboWebServiceType_SelectedValueChanged);
                    btnEditNetworkConnections.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnEditNetworkConnections_LinkClicked);
                    btnBrowseLogsFilePath.Click -= new EventHandler(btnBrowseLogsFilePath_Click);
                    cboEncoding.KeyUp -= new KeyEventHandler(cboEncoding_KeyUp);
                    cboEncoding.SelectedValueChanged -= new EventHandler(cboEncoding_SelectedValueChanged);
                    
                    if (_webServiceTaskDetail != null)
                    {
                        _webServiceTaskDetail.PropertyChanged -= new PropertyChangedEventHandler(webServiceTaskDetail_PropertyChanged);
                    }

                    SetCustomConfigurationControl(null);
                    ClearWebServiceTaskDetailBindings();

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                { }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
