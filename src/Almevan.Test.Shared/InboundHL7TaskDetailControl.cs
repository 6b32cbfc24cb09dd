/*
 * Provides a WinForms view for editing an inbound HL7 task's detail model. It binds check boxes,
 * text boxes and combo boxes to the model's properties and passes model change notifications and
 * button clicks out as public events. The constructor creates the controls, fills the fixed lookup
 * lists, and only then registers the view with the presenter. Assigning the model moves the change
 * subscriptions to the new instance and rebuilds every binding, while assigning the connection
 * list rebuilds only the connection combo's bindings. The log file encoding combo has no data
 * binding and writes to the model from its own event handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using System.ComponentModel;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Test.Shared.Presentation;
using Almevan.Shared.HL7.UI;

namespace Almevan.Test.Shared
{
    public partial class InboundHL7TaskDetailControl : BaseControl, IInboundHL7TaskDetailControlView
    {
        #region private members
        /// <summary>
        /// Assigned once in the constructor and used there to register this view.
        /// </summary>
        private InboundHL7TaskDetailControlPresenter _presenter;
        /// <summary>
        /// Backing field kept so the setter can unsubscribe from the old model before switching to
        /// a new one.
        /// </summary>
        private InboundHL7TaskDetailModel _inboundHL7TaskDetail;
        #endregion

        #region constructor
        /// <summary>
        /// Order matters here: InitializeComponent creates the controls, InitializeDisplay gives
        /// the combos their lists (AddAndSelectCustomEncoding needs the file encoding BindingList),
        /// and registration comes last so the presenter sees a fully built view.
        /// </summary>
        public InboundHL7TaskDetailControl(InboundHL7TaskDetailControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        /// <summary>
        /// Forwards the model's notifications, keeping the model as sender, so subscribers of the
        /// view learn of model changes.
        /// </summary>
        private void InboundHL7TaskDetailModel_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            OnInboundHL7TaskDetail_PropertyChanging(sender, e);
        }

        private void InboundHL7TaskDetailModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnInboundHL7TaskDetail_PropertyChanged(sender, e);
        }

        /// <summary>
        /// The link label's event args are passed on as plain EventArgs.
        /// </summary>
        private void btnEditNetworkConnections_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnEditNetworkConnections_Clicked(sender, e);
        }

        private void btnBrowseLogsFilePath_Click(object sender, EventArgs e)
        {
            OnBrowseLogsFilePath_Clicked(sender, e);
        }

        /// <summary>
        /// Pressing Enter commits typed text as an encoding entry, and empty text is ignored.
        /// Errors are logged rather than thrown because this runs as a UI event handler.
        /// </summary>
        private void cboFileEncoding_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter && !string.IsNullOrEmpty(cboFileEncoding.Text))
                {
                    AddAndSelectCustomEncoding(cboFileEncoding.Text);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The file encoding combo has no data binding, so this handler copies the selection into
        /// the model by hand. The value is the pair's lower-case Value, or null if SelectedValue is
        /// not a string. Selecting an item changes SelectedValue, so a selection made by
        /// AddAndSelectCustomEncoding also reaches the model through here.
        /// </summary>
        private void cboFileEncoding_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (InboundHL7TaskDetail != null)
                {
                    InboundHL7TaskDetail.LogsFileEncoding = cboFileEncoding.SelectedValue as string;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region public IInboundHL7TaskDetailControlView implementation
        public InboundHL7TaskDetailModel InboundHL7TaskDetail
        {
            get
            {
                return _inboundHL7TaskDetail;
            }

            // Unsubscribes before replacing so the old model no longer raises events through this
            // view. Assigning the same instance again unsubscribes and then resubscribes, so
            // handlers are never doubled. A null value leaves all controls unbound.
            set
            {
                if (_inboundHL7TaskDetail != null)
                {
                    _inboundHL7TaskDetail.PropertyChanging -= InboundHL7TaskDetailModel_PropertyChanging;
                    _inboundHL7TaskDetail.PropertyChanged -= InboundHL7TaskDetailModel_PropertyChanged;
                }
                _inboundHL7TaskDetail = value;
                if (_inboundHL7TaskDetail != null)
                {
                    _inboundHL7TaskDetail.PropertyChanging += InboundHL7TaskDetailModel_PropertyChanging;
                    _inboundHL7TaskDetail.PropertyChanged += InboundHL7TaskDetailModel_PropertyChanged;
                }

                ResetAllBinding();
            }
        }

        /// <summary>
        /// The getter returns the sorted copy built by the setter, not the caller's list. It
        /// returns null when no list was set or when the list was empty.
        /// </summary>
        public List<NetworkConnection> NetworkConnections
        {
            get
            {
                return cboNetworkConnection.DataSource as List<NetworkConnection>;
            }
            set
            {
                // The SelectedConnection binding is removed while the items are replaced and is
                // added back afterwards, so the model's connection is looked up among the new
                // items.
                ClearNetworkConnectionsBinding();

                //Fill local network connection (only if some)
                cboNetworkConnection.DataSource = null;
                // A null or empty list leaves the combo with no data source at all.
                if (value != null && value.Count > 0)
                {
                    cboNetworkConnection.DisplayMember = "Name";
                    cboNetworkConnection.ValueMember = "Id";
                    // Items are shown by Name and valued by Id, so SelectedConnection binds to an
                    // Id. For example, an input of [B, A] becomes a new list [A, B].
                    cboNetworkConnection.DataSource = value.OrderBy(entry => entry.Name).ToList();
                }

                // This does nothing while no model is assigned, because
                // AddNetworkConnectionsBinding checks for one.
                AddNetworkConnectionsBinding();
            }
        }

        /// <summary>
        /// Opens the editor over the top-level form with the given connection preselected and
        /// returns the editor's presenter.
        /// </summary>
        public NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowNetworkConnectionEditor(TopForm, selectedConnectionId);
        }

        public MessageConfigurationControlPresenter ShowMessageConfigurationControl()
        {
            // Passes AddMessageConfigurationControl as the callback that hosts the created control
            // inside the panel.
            return NavigationManager.Instance.ShowMessageConfigurationControl(AddMessageConfigurationControl);
        }

        /// <summary>
        /// Requires a model, since InboundHL7TaskDetail is dereferenced without a check. The panel
        /// and the delimiter row appear only when custom responses are both allowed and used. For
        /// example, allowed=true with use=false shows the checkbox but hides the panel.
        /// </summary>
        public void SetCustomResponseVisibility()
        {
            ckUseCustomResponse.Visible = InboundHL7TaskDetail.CustomResponseAllowed;
            if (InboundHL7TaskDetail.CustomResponseAllowed && InboundHL7TaskDetail.UseCustomResponse)
            {
                panMessageConfiguration.Show();
                flpCustomResponseSegmentDelimiter.Show();
            }
            else
            {
                panMessageConfiguration.Hide();
                flpCustomResponseSegmentDelimiter.Hide();
            }
        }

        /// <summary>
        /// Disposes and removes any previous content so the panel holds only the new control.
        /// Layout is resumed in finally even when an error is logged.
        /// </summary>
        public void AddMessageConfigurationControl(BaseControl newControl)
        {
            try
            {
                panMessageConfiguration.SuspendLayout();
                foreach (Control control in panMessageConfiguration.Controls)
                {
                    control.Dispose();
                }
                panMessageConfiguration.Controls.Clear();

                newControl.Dock = DockStyle.Fill;
                panMessageConfiguration.Controls.Add(newControl);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
            finally
            {
                panMessageConfiguration.ResumeLayout();
            }
        }
        #endregion

        #region public events
        /// <summary>
        /// Raised with the model as sender whenever the bound model reports a change.
        /// </summary>
        public event EventHandler<PropertyChangingEventArgs> InboundHL7TaskDetail_PropertyChanging;
        public event EventHandler<PropertyChangedEventArgs> InboundHL7TaskDetail_PropertyChanged;

        public event EventHandler<EventArgs> EditNetworkConnections_Clicked;

        public event EventHandler<EventArgs> BrowseLogsFilePath_Clicked;
        #endregion

        #region protected methods
        /// <summary>
        /// The null check covers the case with no subscribers. The same pattern is used by the
        /// three methods below.
        /// </summary>
        protected void OnInboundHL7TaskDetail_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (InboundHL7TaskDetail_PropertyChanging != null)
            {
                InboundHL7TaskDetail_PropertyChanging(sender, e);
            }
        }

        protected void OnInboundHL7TaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (InboundHL7TaskDetail_PropertyChanged != null)
            {
                InboundHL7TaskDetail_PropertyChanged(sender, e);
            }
        }

        protected void OnEditNetworkConnections_Clicked(object sender, EventArgs e)
        {
            if (EditNetworkConnections_Clicked != null)
            {
                EditNetworkConnections_Clicked(sender, e);
            }
        }

        protected void OnBrowseLogsFilePath_Clicked(object sender, EventArgs e)
        {
            if (BrowseLogsFilePath_Clicked != null)
            {
                BrowseLogsFilePath_Clicked(sender, e);
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// The StopBindings list names the same fourteen controls that ResetAllBinding binds. Any
        /// control bound there must also be added both here and to the Clear calls.
        /// </summary>
        private void ClearAllBinding()
        {
            Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { chkUseDefaultConnection, cboNetworkConnection, cboReceiverType, chkLogsEnabled, panLogsFilePath, txtLogsFilePath, txtListenToMessageCount, rdbListenCountPrefix, rdbListenUntilTimeout, cboEncoding, ckLogFileAppend, chkPurgePendingMessages, ckUseCustomResponse, cboCustomResponseSegmentDelimiter });
            chkUseDefaultConnection.DataBindings.Clear();
            ClearNetworkConnectionsBinding();
            ClearReceiverTypeBinding();

            chkLogsEnabled.DataBindings.Clear();
            panLogsFilePath.DataBindings.Clear();

            txtLogsFilePath.DataBindings.Clear();
            txtListenToMessageCount.DataBindings.Clear();
            rdbListenCountPrefix.DataBindings.Clear();
            rdbListenUntilTimeout.DataBindings.Clear();
            cboEncoding.DataBindings.Clear();
            ckLogFileAppend.DataBindings.Clear();
            chkPurgePendingMessages.DataBindings.Clear();
            ckUseCustomResponse.DataBindings.Clear();
            cboCustomResponseSegmentDelimiter.DataBindings.Clear();
        }

        /// <summary>
        /// Clearing first is required because ControlBindingsCollection throws when the same
        /// control property is bound twice, which would happen on a second model assignment.
        /// </summary>
        private void ResetAllBinding()
        {
            ClearAllBinding();

            if (InboundHL7TaskDetail != null)
            {
                // OnPropertyChanged writes to the model as soon as the control changes, rather
                // than waiting for validation.
                chkUseDefaultConnection.DataBindings.Add(
                    "Checked", InboundHL7TaskDetail, "UseDefaultConnection", false, DataSourceUpdateMode.OnPropertyChanged);

                AddNetworkConnectionsBinding();
                AddReceiverTypeBinding();

                chkLogsEnabled.DataBindings.Add(
                    "Checked",
                    InboundHL7TaskDetail,
                    "LogsEnabled",
                    false,
                    DataSourceUpdateMode.OnPropertyChanged);

                // Never makes this a one-way binding: the panel follows LogsEnabled, and hiding
                // the panel never writes back to the model.
                panLogsFilePath.DataBindings.Add(
                    "Visible",
                    InboundHL7TaskDetail,
                    "LogsEnabled",
                    false,
                    DataSourceUpdateMode.Never);

                txtLogsFilePath.DataBindings.Add(
                    "Text",
                    InboundHL7TaskDetail,
                    "LogsFilePath",
                    false,
                    DataSourceUpdateMode.OnPropertyChanged);

                ckLogFileAppend.DataBindings.Add(
                    "Checked",
                    InboundHL7TaskDetail,
                    "LogsFileAppend",
                    false,
                    DataSourceUpdateMode.OnPropertyChanged);

                txtListenToMessageCount.DataBindings.Add(
                    "Text",
                    InboundHL7TaskDetail,
                    "ListenToMessageCount",
                    false,
                    DataSourceUpdateMode.OnPropertyChanged);
                // The count box's Enabled and the count radio button's Checked use NegateBinding
                // on ListenUntilTimeout, while the timeout radio button binds to it directly.
                txtListenToMessageCount.DataBindings.Add(new NegateBinding(
                    "Enabled",
                    InboundHL7TaskDetail,
                    "ListenUntilTimeout",
                    DataSourceUpdateMode.OnPropertyChanged));
                rdbListenCountPrefix.DataBindings.Add(new NegateBinding(
                    "Checked",
                    InboundHL7TaskDetail,
                    "ListenUntilTimeout",
                    DataSourceUpdateMode.OnPropertyChanged));
                rdbListenUntilTimeout.DataBindings.Add(
                    "Checked",
                    InboundHL7TaskDetail,
                    "ListenUntilTimeout",
                    false,
                    DataSourceUpdateMode.OnPropertyChanged);

                // The encoding control exposes a SelectedEncoding property, which is bound to the
                // model's Encoding.
                cboEncoding.DataBindings.Add(
                    "SelectedEncoding",
                    InboundHL7TaskDetail,
                    "Encoding",
                    false,
                    DataSourceUpdateMode.OnPropertyChanged);

                chkPurgePendingMessages.DataBindings.Add(
                    "Checked",
                    InboundHL7TaskDetail,
                    "PurgePendingMessages",
                    false,
                    DataSourceUpdateMode.OnPropertyChanged);

                ckUseCustomResponse.DataBindings.Add(
                    "Checked",
                    InboundHL7TaskDetail,
                    "UseCustomResponse",
                    false,
                    DataSourceUpdateMode.OnPropertyChanged);

                cboCustomResponseSegmentDelimiter.DataBindings.Add(
                    "SelectedValue",
                    InboundHL7TaskDetail,
                    "CustomResponseSegmentDelimiter",
                    false,
                    DataSourceUpdateMode.OnPropertyChanged);

                // Only these three controls follow IsReadOnly; every other bound control stays
                // enabled.
                chkUseDefaultConnection.Enabled = !InboundHL7TaskDetail.IsReadOnly;
                chkLogsEnabled.Enabled = !InboundHL7TaskDetail.IsReadOnly;
                txtLogsFilePath.Enabled = !InboundHL7TaskDetail.IsReadOnly;

                // Falls back to "utf-8-bom" when the model has no log file encoding. If that value
                // is not already in the list, it is inserted as a custom entry.
                AddAndSelectCustomEncoding(
                    !string.IsNullOrEmpty(InboundHL7TaskDetail.LogsFileEncoding) ?
                    InboundHL7TaskDetail.LogsFileEncoding :
                    "utf-8-bom");

                // Called inside the null check because SetCustomResponseVisibility dereferences
                // the model.
                SetCustomResponseVisibility();
            }
        }

        private void ClearNetworkConnectionsBinding()
        {
            cboNetworkConnection.DataBindings.Clear();
        }

        /// <summary>
        /// Binding's default DataSourceNullValue is DBNull.Value. Setting it to null makes a
        /// cleared selection write null to SelectedConnection. Enabled follows
        /// CustomConnectionEnabled in one direction only.
        /// </summary>
        private void AddNetworkConnectionsBinding()
        {
            if (InboundHL7TaskDetail != null)
            {
                cboNetworkConnection.DataBindings.Add(new Binding(
                    "SelectedValue",
                    InboundHL7TaskDetail,
                    "SelectedConnection",
                    false,
                    DataSourceUpdateMode.OnPropertyChanged) { DataSourceNullValue = null });

                cboNetworkConnection.DataBindings.Add(
                    "Enabled",
                    InboundHL7TaskDetail,
                    "CustomConnectionEnabled",
                    false,
                    DataSourceUpdateMode.Never);
            }
        }

        private void ClearReceiverTypeBinding()
        {
            cboReceiverType.DataBindings.Clear();
        }

        /// <summary>
        /// Unlike the network connection binding there is no null check here, because the only
        /// caller is ResetAllBinding after it has checked for a model.
        /// </summary>
        private void AddReceiverTypeBinding()
        {
            cboReceiverType.DataBindings.Add(
                "SelectedValue",
                InboundHL7TaskDetail,
                "ReceiverType",
                false,
                DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// DropDown style lets the user type an encoding name. The list is a BindingList so
        /// inserted entries appear in the combo without resetting DataSource. An exception logged
        /// here skips the remaining steps; for example, a failure on the delimiter list leaves
        /// cboEncoding uninitialized.
        /// </summary>
        private void InitializeDisplay()
        {
            try
            {
                cboFileEncoding.DropDownStyle = ComboBoxStyle.DropDown;
                cboFileEncoding.DisplayMember = "Key";
                cboFileEncoding.ValueMember = "Value";
                cboFileEncoding.DataSource = new BindingList<KeyValuePair<string, string>>(EncodingUtil.GetEncodingList(false, true));

                cboReceiverType.DisplayMember = "Key";
                cboReceiverType.ValueMember = "Value";
                cboReceiverType.DataSource = ReceiverTypeUtil.GetKVPs();

                this.cboCustomResponseSegmentDelimiter.DisplayMember = "Key";
                this.cboCustomResponseSegmentDelimiter.ValueMember = "Value";
                var keyValuePairs = EndOfLineDelimiterTypeUtil.GetKeyValuePairs();
                // Replaces the first delimiter entry with the default HL7 display text mapped to
                // R. This needs a non-empty list; otherwise the error is logged.
                keyValuePairs[0] = new KeyValuePair<string, EndOfLineDelimiterType>(HL7Delimiter.GetDefaultHL7SegmentDelimiterDisplayValue(), EndOfLineDelimiterType.R);
                this.cboCustomResponseSegmentDelimiter.DataSource = keyValuePairs;

                cboEncoding.InitializeComponent(true, false);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        /// <summary>
        /// The cast requires the BindingList created in InitializeDisplay. The lookup compares
        /// Value case-insensitively, and a miss is detected because FirstOrDefault returns the
        /// default pair with null Key and Value.
        /// </summary>
        private void AddAndSelectCustomEncoding(string encoding)
        {
            try
            {
                var bindingList = (BindingList<KeyValuePair<string, string>>)cboFileEncoding.DataSource;

                KeyValuePair<string, string> pair =
                    bindingList.FirstOrDefault(x => x.Value.Equals(encoding, StringComparison.InvariantCultureIgnoreCase));

                if (pair.Equals(new KeyValuePair<string, string>()))
                {
                    //Add the custom entry
                    pair = new KeyValuePair<string, string>(encoding.ToUpper(), encoding.ToLower());
                    // A new entry is inserted at the top. For example, typing "Windows-1252" adds
                    // ("WINDOWS-1252", "windows-1252"); typing "windows-1252" later matches that
                    // entry and only selects it.
                    bindingList.Insert(0, pair);
                }

                //Select fetched or new entry
                cboFileEncoding.SelectedItem = pair;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion
    }
}
