/*
 * Hosts the WinForms detail editor for an outbound HL7 file task: it binds its text boxes, check
 * boxes, radio buttons and combo boxes to an OutboundHL7FileTaskDetailModel and forwards user
 * clicks and model changes as events to its presenter. The presenter registers itself in the
 * constructor and is expected to assign OutboundHL7FileTaskDetail and NetworkConnections, and each
 * assignment rebuilds the relevant data bindings. The logs file encoding combo is not data bound;
 * it is synchronised by hand through key-up and selection handlers and AddAndSelectCustomEncoding.
 * Dispose clears every binding, detaches handlers and unregisters the view so neither model nor
 * presenter keeps calling into a dead control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;

using Almevan;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI;
using Almevan.Shared.Xml.UI.Presentation;

using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

using Telerik.WinControls.UI;
using MessageEditorControlPresenter = Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter;


namespace Almevan.Test.Shared
{
    public partial class OutboundHL7FileTaskDetailControl : BaseControl, IOutboundHL7FileTaskDetailControlView
    {
        #region Fields

        /// <summary>
        /// Presenter.
        /// </summary>
        private OutboundHL7FileTaskDetailControlPresenter _presenter;
        /// <summary>
        /// Outbound HL7 File Task detail model.
        /// </summary>
        private OutboundHL7FileTaskDetailModel _outboundHL7FileTaskDetail = null;
        /// <summary>
        /// Indicates if XMl format is enabled.
        /// </summary>
        private bool _xmlFormatEnabled = false;

        #endregion

        #region Events

        /// <summary>
        /// OutboundHL7FileTaskDetail property changed event.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> OutboundHL7FileTaskDetail_PropertyChanged = null;
        /// <summary>
        /// Edit network connections event.
        /// </summary>
        public event EventHandler<EventArgs> EditNetworkConnections_Clicked;
        /// <summary>
        /// Browse logs file path event.
        /// </summary>
        public event EventHandler<EventArgs> BrowseLogsFilePath_Clicked;
        /// <summary>
        /// Browse file event.
        /// </summary>
        public event EventHandler<EventArgs> Browse_Clicked;
        /// <summary>
        /// Edit file event.
        /// </summary>
        public event EventHandler<EventArgs> EditFile_Clicked = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="presenter">Presenter.</param>
        public OutboundHL7FileTaskDetailControl(OutboundHL7FileTaskDetailControlPresenter presenter) : base()
        {
            // Stored before InitializeComponent so the field is set even if designer-created
            // controls fire events during setup.
            _presenter = presenter;

            // Designer controls must exist before InitializeDisplay fills their data sources and
            // before the presenter touches the view.
            InitializeComponent();
            // Runs before RegisterView, so the segment delimiter and encoding combos already have
            // their lists when the presenter assigns a model and ResetAllBinding binds
            // SelectedValue against them.
            InitializeDisplay();
            // Registration comes last so the presenter receives a fully prepared view; it passes
            // the same resource manager used for tooltips.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handle the property changed event of the Out bound HL7 File Task detail model.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void OutboundHL7FileTaskDetailModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises the model's PropertyChanged with the model as sender, letting the
            // presenter react to edits made through the bindings without subscribing to the model
            // itself.
            OnOutboundHL7FileTaskDetail_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Handle the edit network connection event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void btnEditNetworkConnections_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link label is passed through as sender, unlike OnEditFile_Clicked which always
            // reports this control.
            OnEditNetworkConnections_Clicked(sender, e);
        }

        /// <summary>
        /// Handle the browse logs file path event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void btnBrowseLogsFilePath_Click(object sender, EventArgs e)
        {
            // Only signals the click; choosing the path and writing it to the model is left to
            // subscribers.
            OnBrowseLogsFilePath_Clicked(sender, e);
        }

        /// <summary>
        /// Handle the browse event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Same pass-through pattern as the other buttons: the original button is the sender.
            OnBrowse_Clicked(sender, e);
        }

        /// <summary>
        /// Handle the Edit File button click event
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void btnEditFile_Click(object sender, EventArgs e)
        {
            // The original sender and args are dropped; subscribers see this control as sender and
            // EventArgs.Empty.
            OnEditFile_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Handle the key up event of the logs file encoding ComboBox.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void cboEncoding_KeyUp(object sender, KeyEventArgs e)
        {
            // Exceptions are logged rather than thrown so a bad encoding entry cannot crash the UI
            // thread.
            try
            {
                //Add and select the newly entered encoding.
                if (e.KeyCode == Keys.Enter && !string.IsNullOrEmpty(cboFileEncoding.Text))
                {
                    // The user can type any encoding name into the editable drop-down; pressing
                    // Enter with non-empty text adds it to the list if absent and selects it,
                    // which in turn reaches cboEncoding_SelectedValueChanged.
                    AddAndSelectCustomEncoding(cboFileEncoding.Text);
                }
            }
            catch (Exception exception)
            {
                ErrorUtil.LogError(exception);
            }
        }

        /// <summary>
        /// Handle the selected value changed event of the file encoding ComboBox.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void cboEncoding_SelectedValueChanged(object sender, EventArgs e)
        {
            // Wired to cboFileEncoding, the logs file encoding combo, despite the handler name;
            // that combo has no data binding, so this handler is the only path from its selection
            // to the model.
            try
            {
                // Selection can change while InitializeDisplay assigns the data source, before any
                // model has been set, so the null check skips that case.
                if (this.OutboundHL7FileTaskDetail != null)
                {
                    // SelectedValue is the pair's Value (the lower-cased name for custom entries);
                    // the as-cast yields null when nothing is selected.
                    this.OutboundHL7FileTaskDetail.LogsFileEncoding = cboFileEncoding.SelectedValue as string;
                }
            }
            catch (Exception exception)
            {
                ErrorUtil.LogError(exception);
            }
        }

        /// <summary>
        /// Show the network connection editor.
        /// </summary>
        /// <param name="selectedConnectionId">Selected connection id to show or null.</param>
        /// <returns>Network connection editor presenter.</returns>
        public NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId)
        {
            // The returned presenter lets the caller follow the editor's outcome, for example to
            // refresh NetworkConnections afterwards.
            NetworkConnectionEditorPresenter presenter = null;

            // TopForm is used as the owner so the editor is parented to the window hosting this
            // control rather than to the control itself.
            presenter = Almevan.Shared.UI.NavigationManager.Instance.ShowNetworkConnectionEditor(this.TopForm, selectedConnectionId);

            return presenter;
        }

        /// <summary>
        /// Show the HL7 message editor.
        /// </summary>
        /// <param name="data">Editor data.</param>
        /// <returns>Message editor presenter.</returns>
        public HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data)
        {
            HL7MessageEditorPresenter presenter = null;

            // Uses the HL7 namespace's NavigationManager singleton, separate from the shared UI
            // one used for network connections.
            presenter = Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowHL7MessageEditor(this.TopForm, data);

            return presenter;
        }

        /// <summary>
        /// Show the XML message editor.
        /// </summary>
        /// <returns>Message editor presenter.</returns>
        public MessageEditorControlPresenter ShowXMLMessageEditor()
        {
            MessageEditorControlPresenter presenter = null;

            // The XML editor is opened without any model argument; the caller configures it
            // through the returned presenter.
            presenter = Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowMessageEditor(this.TopForm, false, true);

            return presenter;
        }

        /// <summary>
        /// Получение или задание модели детальной страницы файла задачи Out bound HL7.
        /// </summary>
        public OutboundHL7FileTaskDetailModel OutboundHL7FileTaskDetail
        {
            // Returns the model last assigned, or null before the presenter sets one.
            get
            {
                return _outboundHL7FileTaskDetail;
            }
            set
            {
                // Unsubscribing the previous model stops it from forwarding changes to this
                // control and from keeping a reference to it.
                if (_outboundHL7FileTaskDetail != null)
                {
                    _outboundHL7FileTaskDetail.PropertyChanged -= new PropertyChangedEventHandler(OutboundHL7FileTaskDetailModel_PropertyChanged);
                }

                _outboundHL7FileTaskDetail = value;
                // The control owns this subscription; Dispose removes it again.
                _outboundHL7FileTaskDetail.PropertyChanged += new PropertyChangedEventHandler(OutboundHL7FileTaskDetailModel_PropertyChanged);
                // Every control is unbound and rebound against the new model so no binding keeps
                // pointing at the old instance.
                ResetAllBinding();
            }
        }
        /// <summary>
        /// Network connections.
        /// </summary>
        public List<NetworkConnection> NetworkConnections
        {
            get
            {
                // Returns the sorted copy built by the setter, not the list that was assigned, and
                // null when an empty or null list was given.
                return cboNetworkConnection.DataSource as List<NetworkConnection>;
            }
            set
            {
                // The SelectedValue binding is removed before the data source is swapped so the
                // intermediate selection changes are not written into the model's
                // SelectedConnection.
                ClearNetworkConnectionsBinding();
                cboNetworkConnection.DataSource = null;

                // With a null or empty list the combo stays without a data source, and the getter
                // then reports null.
                if (value != null && value.Count > 0)
                {
                    // DisplayMember and ValueMember are set before DataSource so SelectedValue
                    // maps to connection Ids as soon as items exist.
                    cboNetworkConnection.DisplayMember = nameof(NetworkConnection.Name);
                    cboNetworkConnection.ValueMember = nameof(NetworkConnection.Id);
                    // Sorted by name for display, e.g. connections named B, A, C appear as A, B,
                    // C; the copy means later changes to the caller's list are not reflected.
                    cboNetworkConnection.DataSource = value.OrderBy(entry => entry.Name).ToList();
                }

                // Rebinding after the new items exist lets SelectedConnection select the matching
                // Id in the refreshed list.
                AddNetworkConnectionsBinding();
            }
        }
        /// <summary>
        /// Indicates if XMl format is enabled.
        /// </summary>
        public bool XmlFormatEnabled
        {
            // Only reflects what was last set; nothing else in this control changes it.
            get
            {
                return _xmlFormatEnabled;
            }
            set
            {
                // The radio button bindings stay in place; only the visibility of the format
                // choice panel changes.
                _xmlFormatEnabled = value;
                this.flpMessageFormat.Visible = value;
            }
        }

        /// <summary>
        /// Raises the <see cref="OutboundHL7FileTaskDetail_PropertyChanged"/> event.
        /// </summary>
        protected void OnOutboundHL7FileTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raisers check for null subscribers because the events are declared without a default
            // handler list.
            if (OutboundHL7FileTaskDetail_PropertyChanged != null)
            {
                OutboundHL7FileTaskDetail_PropertyChanged(sender, e);
            }
        }
        /// <summary>
        /// Raises the <see cref="EditNetworkConnections_Clicked"/> event.
        /// </summary>
        protected void OnEditNetworkConnections_Clicked(object sender, EventArgs e)
        {
            // Subscribers get the original link label as sender rather than this control.
            if (EditNetworkConnections_Clicked != null)
            {
                EditNetworkConnections_Clicked(sender, e);
            }
        }
        /// <summary>
        /// Raises the <see cref="BrowseLogsFilePath_Clicked"/> event.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected void OnBrowseLogsFilePath_Clicked(object sender, EventArgs e)
        {
            // Passes through the sender from btnBrowseLogsFilePath_Click unchanged.
            if (BrowseLogsFilePath_Clicked != null)
            {
                BrowseLogsFilePath_Clicked(sender, e);
            }
        }
        /// <summary>
        /// Raises the <see cref="Browse_Clicked"/> event.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected void OnBrowse_Clicked(object sender, EventArgs e)
        {
            // Passes through the sender from btnBrowse_Click unchanged.
            if (Browse_Clicked != null)
            {
                Browse_Clicked(sender, e);
            }
        }
        /// <summary>
        /// Raises the edit file event.
        /// </summary>
        /// <param name="e"></param>
        protected void OnEditFile_Clicked(EventArgs e)
        {
            // Unlike the other raisers, this one fixes the sender to this control.
            if (EditFile_Clicked != null)
            {
                EditFile_Clicked(this, e);
            }
        }

        /// <summary>
        /// Clears all data binding.
        /// </summary>
        private void ClearAllBinding()
        {
            // Bindings are stopped on all listed controls before the clears below; cboFileEncoding
            // is absent because it is synchronised by handlers rather than bound.
            Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { txtMinWaitBeforeStart, txtMaxWaitBeforeStart, txtMinWaitAfterEnd, txtMaxWaitAfterEnd, chkUseDefaultConnection, cboNetworkConnection, txtConnectionAttempts, ckWaitForResponse, chkLogsEnabled, panLogsFilePath, txtLogsFilePath, ckLogFileAppend, flpSegmentDelimiter, radUseER7Format, radUseXmlFormat, txtFilePath, cboSegmentDelimiter, cboEncoding });
            txtMinWaitBeforeStart.DataBindings.Clear();
            txtMaxWaitBeforeStart.DataBindings.Clear();
            txtMinWaitAfterEnd.DataBindings.Clear();
            txtMaxWaitAfterEnd.DataBindings.Clear();
            chkUseDefaultConnection.DataBindings.Clear();
            // Delegated so the NetworkConnections setter can clear just this combo's bindings
            // without touching the rest.
            ClearNetworkConnectionsBinding();
            txtConnectionAttempts.DataBindings.Clear();
            ckWaitForResponse.DataBindings.Clear();
            chkLogsEnabled.DataBindings.Clear();
            panLogsFilePath.DataBindings.Clear();
            txtLogsFilePath.DataBindings.Clear();
            ckLogFileAppend.DataBindings.Clear();
            flpSegmentDelimiter.DataBindings.Clear();
            radUseER7Format.DataBindings.Clear();
            radUseXmlFormat.DataBindings.Clear();
            txtFilePath.DataBindings.Clear();
            cboSegmentDelimiter.DataBindings.Clear();
            // After this every listed control is detached from the model, which Dispose relies on
            // before the model can outlive the control.
            cboEncoding.DataBindings.Clear();
        }
        /// <summary>
        /// Resets all data binding.
        /// </summary>
        private void ResetAllBinding()
        {
            // Clearing first keeps DataBindings.Add from failing on a property that already has a
            // binding from the previous model.
            ClearAllBinding();

            // With no model all controls stay unbound.
            if (this.OutboundHL7FileTaskDetail != null)
            {
                // OnPropertyChanged pushes each keystroke into the model immediately, so model
                // PropertyChanged and the forwarded event fire while the user types.
                txtMinWaitBeforeStart.DataBindings.Add("Text", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.MinWaitBeforeStart), false, DataSourceUpdateMode.OnPropertyChanged);
                txtMaxWaitBeforeStart.DataBindings.Add("Text", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.MaxWaitBeforeStart), false, DataSourceUpdateMode.OnPropertyChanged);
                txtMinWaitAfterEnd.DataBindings.Add("Text", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.MinWaitAfterEnd), false, DataSourceUpdateMode.OnPropertyChanged);
                txtMaxWaitAfterEnd.DataBindings.Add("Text", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.MaxWaitAfterEnd), false, DataSourceUpdateMode.OnPropertyChanged);
                chkUseDefaultConnection.DataBindings.Add("Checked", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.UseDefaultConnection), false, DataSourceUpdateMode.OnPropertyChanged);
                // Reuses the same helper the NetworkConnections setter calls, so both paths bind
                // the connection combo identically.
                AddNetworkConnectionsBinding();
                txtConnectionAttempts.DataBindings.Add("Text", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.ConnectionAttempts), false, DataSourceUpdateMode.OnPropertyChanged);
                ckWaitForResponse.DataBindings.Add("Checked", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.WaitForResponse), false, DataSourceUpdateMode.OnPropertyChanged);
                // The two format radio buttons bind to separate model flags, UseER7Format and
                // UseXmlFormat; keeping them exclusive depends on the model.
                radUseER7Format.DataBindings.Add("Checked", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.UseER7Format), false, DataSourceUpdateMode.OnPropertyChanged);
                radUseXmlFormat.DataBindings.Add("Checked", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.UseXmlFormat), false, DataSourceUpdateMode.OnPropertyChanged);
                txtFilePath.DataBindings.Add("Text", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.DisplayFilePath), false, DataSourceUpdateMode.OnPropertyChanged);
                // Enabled is bound through NegateBinding to IsReadOnly with updates Never, so the
                // control state follows the model but never writes back.
                cboSegmentDelimiter.DataBindings.Add(new NegateBinding("Enabled", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.IsReadOnly), DataSourceUpdateMode.Never));
                // SelectedValue is an EndOfLineDelimiterType because InitializeDisplay set
                // ValueMember to the pairs' Value.
                cboSegmentDelimiter.DataBindings.Add("SelectedValue", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.SegmentDelimiter), false, DataSourceUpdateMode.OnPropertyChanged);
                chkLogsEnabled.DataBindings.Add("Checked", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.LogsEnabled), false, DataSourceUpdateMode.OnPropertyChanged);
                // The logs path panel shows and hides with LogsEnabled; Never keeps the hidden
                // state from being written back.
                panLogsFilePath.DataBindings.Add("Visible", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.LogsEnabled), false, DataSourceUpdateMode.Never);
                txtLogsFilePath.DataBindings.Add("Text", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.LogsFilePath), false, DataSourceUpdateMode.OnPropertyChanged);
                ckLogFileAppend.DataBindings.Add("Checked", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.LogsFileAppend), false, DataSourceUpdateMode.OnPropertyChanged);
                // Text boxes take IsReadOnly directly as ReadOnly, while check boxes, radio
                // buttons and combos use the negated Enabled binding instead.
                txtMinWaitBeforeStart.DataBindings.Add(nameof(TextBox.ReadOnly), this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.IsReadOnly), false, DataSourceUpdateMode.Never);
                txtMaxWaitBeforeStart.DataBindings.Add(nameof(TextBox.ReadOnly), this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.IsReadOnly), false, DataSourceUpdateMode.Never);
                txtMinWaitAfterEnd.DataBindings.Add(nameof(TextBox.ReadOnly), this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.IsReadOnly), false, DataSourceUpdateMode.Never);
                txtMaxWaitAfterEnd.DataBindings.Add(nameof(TextBox.ReadOnly), this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.IsReadOnly), false, DataSourceUpdateMode.Never);
                chkUseDefaultConnection.DataBindings.Add(new NegateBinding("Enabled", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.IsReadOnly), DataSourceUpdateMode.Never));
                // The segment delimiter choice is visible only while UseER7Format is true.
                flpSegmentDelimiter.DataBindings.Add(nameof(FlowLayoutPanel.Visible), this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.UseER7Format), false, DataSourceUpdateMode.Never);
                // cboEncoding binds the model's Encoding, which is distinct from LogsFileEncoding
                // handled by cboFileEncoding.
                cboEncoding.DataBindings.Add("SelectedEncoding", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.Encoding), false, DataSourceUpdateMode.OnPropertyChanged);
                radUseER7Format.DataBindings.Add(new NegateBinding("Enabled", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.IsReadOnly), DataSourceUpdateMode.Never));
                radUseXmlFormat.DataBindings.Add(new NegateBinding("Enabled", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.IsReadOnly), DataSourceUpdateMode.Never));
                txtFilePath.DataBindings.Add(nameof(TextBox.ReadOnly), this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.IsReadOnly), false, DataSourceUpdateMode.Never);
                chkLogsEnabled.DataBindings.Add(new NegateBinding("Enabled", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.IsReadOnly), DataSourceUpdateMode.Never));
                txtLogsFilePath.DataBindings.Add(nameof(TextBox.ReadOnly), this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.IsReadOnly), false, DataSourceUpdateMode.Never);

                //Select the earlier configured logs file encoding
                AddAndSelectCustomEncoding(string.IsNullOrEmpty(this.OutboundHL7FileTaskDetail.LogsFileEncoding) ? "utf-8-bom" : this.OutboundHL7FileTaskDetail.LogsFileEncoding);
            }
        }

        /// <summary>
        /// Clears the network connections binding.
        /// </summary>
        private void ClearNetworkConnectionsBinding()
        {
            // Only the connection combo is cleared, so the setter can swap its data source without
            // rebuilding other bindings.
            cboNetworkConnection.DataBindings.Clear();
        }

        /// <summary>
        /// Adds the network connections binding.
        /// </summary>
        private void AddNetworkConnectionsBinding()
        {
            // Without a model there is nothing to bind, so the combo stays unbound after the
            // NetworkConnections setter runs.
            if (this.OutboundHL7FileTaskDetail != null)
            {
                // DataSourceNullValue is set to null so an empty selection writes null into
                // SelectedConnection instead of the binding's default DBNull.
                cboNetworkConnection.DataBindings.Add(new Binding("SelectedValue", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.SelectedConnection), false, DataSourceUpdateMode.OnPropertyChanged) { DataSourceNullValue = null });
                // Enabled follows CustomConnectionEnabled one way, so the combo locks when the
                // model disallows a custom connection.
                cboNetworkConnection.DataBindings.Add("Enabled", this.OutboundHL7FileTaskDetail, nameof(OutboundHL7FileTaskDetailModel.CustomConnectionEnabled), false, DataSourceUpdateMode.Never);
            }
        }

        /// <summary>
        /// Fills the list-based controls once at construction; errors are logged and leave the
        /// control usable with whatever was filled.
        /// </summary>
        private void InitializeDisplay()
        {
            try
            {
                // Key is shown and Value stored, so SelectedValue yields the delimiter type bound
                // in ResetAllBinding.
                this.cboSegmentDelimiter.DisplayMember = "Key";
                this.cboSegmentDelimiter.ValueMember = "Value";

                // Index 0 is then overwritten, so this list must have at least one entry.
                var entries = EndOfLineDelimiterTypeUtil.GetKeyValuePairs();

                //Localize the default message.
                entries[0] = new KeyValuePair<string, EndOfLineDelimiterType>(HL7Delimiter.GetDefaultHL7SegmentDelimiterDisplayValue(), EndOfLineDelimiterType.R);
                // Assigned after the replacement so the combo shows the localized label from the
                // start.
                this.cboSegmentDelimiter.DataSource = entries;

                btnBrowse.ToolTipText = ResourceUtil.GetResource(Resource.ResourceManager, "lblOutboundHL7FileTaskDetailControl_BrowseFile");
                btnEditFile.ToolTipText = ResourceUtil.GetResource(Resource.ResourceManager, "lblOutboundHL7FileTaskDetailControl_EditFile");

                //Initialize the displayed encodings in the encoding ComboBox along with few custom encodings.
                cboFileEncoding.DropDownStyle = ComboBoxStyle.DropDown;
                // The DropDown style set above lets users type names not in the list, which
                // cboEncoding_KeyUp then adds.
                cboFileEncoding.DisplayMember = "Key";
                cboFileEncoding.ValueMember = "Value";
                // A BindingList is required: AddAndSelectCustomEncoding casts DataSource to it and
                // inserts into it, and the combo refreshes on insert.
                cboFileEncoding.DataSource = new BindingList<KeyValuePair<string, string>>(EncodingUtil.GetEncodingList(false, true));

                // Prepares cboEncoding's own list before ResetAllBinding binds its
                // SelectedEncoding.
                cboEncoding.InitializeComponent(true, false);
            }
            catch (Exception exception)
            {
                // A failure leaves later steps undone, e.g. cboFileEncoding without a BindingList,
                // which makes AddAndSelectCustomEncoding log and return.
                ErrorUtil.LogError(exception);
            }
        }

        /// <summary>
        /// Adds the custom encoding if not already available in the file encoding ComboBox and selects the same.
        /// </summary>
        /// <param name="encoding">The encoding name/value that has to be added and selected.</param>
        private void AddAndSelectCustomEncoding(string encoding)
        {
            // Called from both the Enter key handler and ResetAllBinding; any failure is logged
            // and the selection left as it was.
            try
            {
                //Add the custom entered encoding if not already available.
                var items = ((BindingList<KeyValuePair<string, string>>)this.cboFileEncoding.DataSource);
                // Matching is case-insensitive on Value, so typing UTF-8 finds an existing utf-8
                // entry instead of adding a duplicate.
                var intendedItem = items.FirstOrDefault(
                    x => x.Value.Equals(encoding, StringComparison.InvariantCultureIgnoreCase));
                // FirstOrDefault on a struct list returns the default pair (null key, null value)
                // when nothing matched, which is what this test detects.
                if (intendedItem.Equals(default(KeyValuePair<string, string>)))
                {
                    // A new entry shows upper case and stores lower case: typing Windows-1252
                    // inserts key WINDOWS-1252 with value windows-1252, and later lookups match
                    // either case.
                    intendedItem = new KeyValuePair<string, string>(encoding.ToUpper(), encoding.ToLower());
                    // Inserted at the top so custom entries appear before the built-in list.
                    items.Insert(0, intendedItem);
                }

                // Select the custom added encoding
                this.cboFileEncoding.SelectedItem = intendedItem;
            }
            catch (Exception exception)
            {
                // Errors are swallowed after logging so a bad encoding value never breaks binding
                // a model.
                ErrorUtil.LogError(exception);
            }
        }

        /// <summary>
        /// Libère les ressources non managées utilisées et supprime les ressources managées.
        /// </summary>
        /// <param name="disposing">true pour libérer les ressources managées et non managées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only on explicit disposal, not from a finalizer.
            if (disposing)
            {
                // Cleanup errors are swallowed so components and the base class are still
                // disposed.
                try
                {
                    //Clear the data-binding
                    ClearAllBinding();

                    //Unbind Events
                    this.btnEditNetworkConnections.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnEditNetworkConnections_LinkClicked);
                    // Handlers are detached from each button explicitly, matching the designer
                    // wiring.
                    this.btnBrowseLogsFilePath.Click -= new EventHandler(btnBrowseLogsFilePath_Click);
                    // Browse and edit-file buttons are detached the same way as the logs path
                    // button above.
                    this.btnBrowse.Click -= new EventHandler(btnBrowse_Click);
                    // Detaching prevents any late click from raising EditFile_Clicked on a
                    // disposed control.
                    this.btnEditFile.Click -= new EventHandler(btnEditFile_Click);
                    // Both encoding handlers are wired on cboFileEncoding, not cboEncoding, so
                    // they are removed from that combo.
                    this.cboFileEncoding.KeyUp -= new KeyEventHandler(cboEncoding_KeyUp);
                    // Removing this prevents the logs encoding combo from writing into the model
                    // while it is torn down.
                    this.cboFileEncoding.SelectedValueChanged -= new EventHandler(cboEncoding_SelectedValueChanged);

                    // Unbind events
                    if (_outboundHL7FileTaskDetail != null)
                    {
                        // Mirrors the subscription made in the OutboundHL7FileTaskDetail setter so
                        // the model no longer references this control.
                        _outboundHL7FileTaskDetail.PropertyChanged -= new PropertyChangedEventHandler(OutboundHL7FileTaskDetailModel_PropertyChanged);
                    }
                    if (_presenter != null)
                    {
                        // Lets the presenter drop its reference to this view.
                        _presenter.UnregisterView();
                    }
                }
                catch
                {}

                //Free resources.
                if (components != null)
                {
                    // Disposes designer-created components that are not child controls.
                    components.Dispose();
                }
            }

            // Always called, whether or not disposing is true, so the base control releases its
            // own resources.
            base.Dispose(disposing);
        }


        #endregion

    }
}
