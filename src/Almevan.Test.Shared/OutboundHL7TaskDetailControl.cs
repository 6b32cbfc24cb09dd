/*
 * A WinForms user control that edits an outbound HL7 task. It covers wait ranges, the connection
 * choice and attempts, waiting for a response, message format, profile, message, encoding and
 * saving sent messages to a file. The constructor builds the controls, fills the combo box lists
 * and then registers with the presenter it was given. After that, control clicks and model
 * property changes are re-raised as this view's own events. Assigning OutboundHL7TaskDetail
 * rebinds every control to the new model, while NetworkConnections swaps only the connection list
 * and its binding. Dispose undoes the handlers, bindings and the presenter registration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Xml.UI.Presentation;

using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;
using MessageEditorControlPresenter = Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter;

namespace Almevan.Test.Shared
{
    /// <summary>
    /// View side of a presenter pair. It holds no task logic of its own, only bindings to the
    /// model, visibility switches and event forwarding.
    /// </summary>
    public class OutboundHL7TaskDetailControl : BaseControl, IOutboundHL7TaskDetailControlView
    {
        /// <summary>
        /// Re-raised for each PropertyChanged of the current model, with the model (not this
        /// control) as sender.
        /// </summary>
        public event System.EventHandler<PropertyChangedEventArgs> OutboundHL7TaskDetail_PropertyChanged = null;

        public event System.EventHandler<System.EventArgs> EditNetworkConnections_Clicked = null;

        public event System.EventHandler<System.EventArgs> GenerateMessage_Clicked = null;
        
        public event System.EventHandler<System.EventArgs> Edit_Clicked = null;

        public event System.EventHandler<System.EventArgs> BrowseLogsFilePath_Clicked = null;

        /// <summary>
        /// Raised while the free-text context menu opens. Listeners fill Actions, or set Cancel to
        /// keep the menu closed.
        /// </summary>
        public event System.EventHandler<ActionsNeededEventArgs> FreeTextActions_Needed = null;

        public event System.EventHandler<System.EventArgs> BrowseProfile_Clicked = null;

        /// <summary>
        /// Set once in the constructor; unregistered from in Dispose.
        /// </summary>
        private OutboundHL7TaskDetailControlPresenter _presenter = null;
        /// <summary>
        /// Current model; null means every control is unbound.
        /// </summary>
        private OutboundHL7TaskDetailModel _outboundHL7TaskDetail = null;
        private bool _xmlFormatEnabled = false;

        /// <summary>
        /// InitializeComponent must run first because InitializeDisplay uses the controls it
        /// creates. Registration comes last, so anything it sets on this view finds the controls
        /// and combo lists ready.
        /// </summary>
        public OutboundHL7TaskDetailControl(OutboundHL7TaskDetailControlPresenter presenter)
        {
            _presenter = presenter;

            this.InitializeComponent();
            this.InitializeDisplay();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #region Event Handling
        /// <summary>
        /// Passes the original sender through, so listeners see the model as the source.
        /// </summary>
        private void OutboundHL7TaskDetailModel_PropertyChanged(object sender, PropertyChangedEventArgs e) { this.OnOutboundHL7TaskDetail_PropertyChanged(sender, e); }

        private void btnEditNetworkConnections_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) { this.OnEditNetworkConnections_Clicked(sender, e); }

        private void btnGenerateMessage_Click(object sender, EventArgs e) { OnGenerateMessage_Clicked(sender, e); }

        private void btnEdit_Click(object sender, EventArgs e) { OnEdit_Clicked(sender, e); }

        private void btnBrowseLogsFilePath_Click(object sender, EventArgs e) { OnBrowseLogsFilePath_Clicked(sender, e); }
        
        /// <summary>
        /// Old items are removed, with their click handler detached, before listeners are asked
        /// again, so items never pile up across openings. If a listener cancels, the menu does not
        /// show. An exception is logged and the opening is left uncancelled.
        /// </summary>
        private void ctxActions_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                ActionsNeededEventArgs freeTextActions = new ActionsNeededEventArgs();
                MenuUtil.ClearToolStripItemCollection(ctxActions.Items, new System.EventHandler(ctxActions_Item_Clicked));
                if (OnFreeTextActions_Needed(freeTextActions))
                {
                    MenuUtil.AddToolStripItemsToCollection(ctxActions.Items, freeTextActions.Actions, false, new EventHandler(ctxActions_Item_Clicked));
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Only items whose Tag is a MenuEntry run an action; any other sender or tag is ignored.
        /// </summary>
        private void ctxActions_Item_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                ToolStripItem selectedItem = sender as ToolStripItem;
                if (selectedItem != null
                    && selectedItem.Tag is MenuEntry)
                {
                    ((MenuEntry)selectedItem.Tag).PerformAction();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void btnBrowseProfile_Click(object sender, EventArgs e) { OnBrowseProfile_Clicked(sender, e); }
        #endregion

        #region Properties

        /// <summary>
        /// Assigning null is allowed and leaves every control unbound.
        /// </summary>
        public OutboundHL7TaskDetailModel OutboundHL7TaskDetail
        {
            get { return _outboundHL7TaskDetail; }
            set
            {
                // The old model is unhooked first, so it stops forwarding changes to this view
                // once replaced.
                if (_outboundHL7TaskDetail != null)
                {
                    _outboundHL7TaskDetail.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OutboundHL7TaskDetailModel_PropertyChanged);
                }

                _outboundHL7TaskDetail = value;
                // Bindings are rebuilt before subscribing, so change notifications raised while
                // the controls bind are not forwarded.
                this.ResetAllBindings();

                if (_outboundHL7TaskDetail != null)
                {
                    _outboundHL7TaskDetail.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OutboundHL7TaskDetailModel_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// The getter returns the sorted copy held by the combo box, not the list that was
        /// assigned. It returns null when the last assigned list was null or empty.
        /// </summary>
        public List<NetworkConnection> NetworkConnections
        {
            get { return (List<NetworkConnection>)cboNetworkConnection.DataSource; }
            set
            {
                // The SelectedValue binding is two-way with OnPropertyChanged. Detaching it first
                // keeps the selection churn from swapping DataSource from being written into
                // SelectedConnection.
                ClearNetworkConnectionsBinding();

                cboNetworkConnection.DataSource = null;
                if (value != null && value.Count > 0)
                {
                    cboNetworkConnection.DisplayMember = "Name";
                    cboNetworkConnection.ValueMember = "Id";

                    // A new list ordered by Name. For example, connections named "B" and "A" show
                    // as A, B.
                    cboNetworkConnection.DataSource = value.OrderBy(entry => entry.Name).ToList();
                }

                // Rebinding after the list is in place lets SelectedValue pick up the model's
                // SelectedConnection from the new items.
                AddNetworkConnectionsBinding();
            }
        }

        /// <summary>
        /// Only shows or hides the format radio buttons; the chosen format itself stays in the
        /// model's UseER7Format and UseXmlFormat.
        /// </summary>
        public bool XmlFormatEnabled
        {
            get { return _xmlFormatEnabled; }
            set
            {
                _xmlFormatEnabled = value;
                flpMessageFormat.Visible = value;
            }
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Each of these dialog openers parents the dialog to TopForm and returns the presenter the
        /// navigation manager gives back.
        /// </summary>
        public HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data)
        {
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowHL7MessageEditor(this.TopForm, data);
        }

        public SelectMessagePresenter ShowSelectMessage(string selectedSpecificationId)
        {
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowSelectMessage(this.TopForm, selectedSpecificationId);
        }

        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, Almevan.Shared.UI.Presentation.GeneratorModel selectedGenerator, string title)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(this.TopForm, data, selectedGenerator, title);
        }

        public NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowNetworkConnectionEditor(this.TopForm, selectedConnectionId);
        }
        
        /// <summary>
        /// ER7 layout: the message list panel shows with Generate, the segment delimiter and Edit.
        /// AddMessageListControl is handed over to place the created list control into
        /// panMessageList.
        /// </summary>
        public LogMessageListControlPresenter ShowMessageListEr7()
        {
            txtMessageFreeText.Visible = false;
            panMessageList.Visible = true;
            btnGenerateMessage.Visible = true;
            lblSegmentDelimiter.Visible = true;
            cboSegmentDelimiter.Visible = true;
            btnEdit.Visible = true;
            return NavigationManager.Instance.ShowLogMessageListControl(AddMessageListControl);
        }

        /// <summary>
        /// XML layout: the same list panel and Edit, but Generate and the segment delimiter are
        /// hidden.
        /// </summary>
        public MessageListControlPresenter ShowMessageListXml()
        {
            txtMessageFreeText.Visible = false;
            panMessageList.Visible = true;
            btnGenerateMessage.Visible = false;
            lblSegmentDelimiter.Visible = false;
            cboSegmentDelimiter.Visible = false;
            btnEdit.Visible = true;
            return NavigationManager.Instance.ShowMessageListControl(AddMessageListControl);
        }

        /// <summary>
        /// Free-text layout: only the read-only text box shows, bound one way to the model's
        /// Message. All list-related buttons are hidden.
        /// </summary>
        public void ShowMessageFreeText()
        {
            panMessageList.Visible = false;
            txtMessageFreeText.Visible = true;
            btnGenerateMessage.Visible = false;
            lblSegmentDelimiter.Visible = false;
            cboSegmentDelimiter.Visible = false;
            btnEdit.Visible = false;
        }
        
        public MessageEditorControlPresenter ShowMessageEditorXml()
        {
            return Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowMessageEditor(this.TopForm, false, false);
        }

        public TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(this.TopForm, data);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Replaces whatever sits in panMessageList with newControl, filling the panel; null just
        /// empties it. Layout is suspended so the swap is laid out once.
        /// </summary>
        internal void AddMessageListControl(System.Windows.Forms.Control newControl)
        {
            panMessageList.SuspendLayout();

            // The snapshot via ToList is needed because disposing a child removes it from Controls
            // while it is being walked. Clear alone would detach old controls without disposing
            // them.
            foreach (var control in panMessageList.Controls.OfType<System.Windows.Forms.Control>().ToList())
            {
                control.Dispose();
            }

            panMessageList.Controls.Clear();

            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                panMessageList.Controls.Add(newControl);
            }

            panMessageList.ResumeLayout();
        }

        #endregion

        #region Event Triggering Methods
        
        /// <summary>
        /// Each On* method raises its event only when someone subscribed; with no listeners a click
        /// does nothing.
        /// </summary>
        protected void OnOutboundHL7TaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.OutboundHL7TaskDetail_PropertyChanged != null)
            {
                this.OutboundHL7TaskDetail_PropertyChanged(sender, e);
            }
        }

        protected void OnEditNetworkConnections_Clicked(object sender, EventArgs e)
        {
            if (this.EditNetworkConnections_Clicked != null)
            {
                this.EditNetworkConnections_Clicked(sender, e);
            }
        }

        protected void OnGenerateMessage_Clicked(object sender, EventArgs e)
        {
            if (this.GenerateMessage_Clicked != null)
            {
                this.GenerateMessage_Clicked(sender, e);
            }
        }

        protected void OnEdit_Clicked(object sender, EventArgs e)
        {
            if (this.Edit_Clicked != null)
            {
                this.Edit_Clicked(sender, e);
            }
        }

        protected void OnBrowseLogsFilePath_Clicked(object sender, EventArgs e)
        {
            if (this.BrowseLogsFilePath_Clicked != null)
            {
                this.BrowseLogsFilePath_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Passes this control as sender. True means the menu may open. With no subscriber the
        /// result is just the negation of Cancel as the arguments were created.
        /// </summary>
        protected bool OnFreeTextActions_Needed(ActionsNeededEventArgs e)
        {
            if (this.FreeTextActions_Needed != null)
            {
                this.FreeTextActions_Needed(this, e);
            }
            return !e.Cancel;
        }

        protected void OnBrowseProfile_Clicked(object sender, EventArgs e)
        {
            if (this.BrowseProfile_Clicked != null)
            {
                this.BrowseProfile_Clicked(sender, e);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Every bound control is first passed to StopBindings, then its binding collection is
        /// emptied. cboFileEncoding is absent because it is never bound; its value moves through
        /// its own event handlers.
        /// </summary>
        private void ClearAllBinding()
        {
            FormUtil.StopBindings(new Control[] { cboNetworkConnection, txtMinWaitBeforeStart, txtMaxWaitBeforeStart, txtMinWaitAfterEnd, txtMaxWaitAfterEnd, chkUseDefaultConnection, txtConnectionAttempts, ckWaitForResponse, radUseER7Format, radUseXmlFormat, lblBrowseProfileValue, txtMessageFreeText, cboSegmentDelimiter, btnEdit, btnGenerateMessage, cboEncoding, chkLogsEnabled, panLogsFilePath, txtLogsFilePath, ckLogFileAppend });
            ClearNetworkConnectionsBinding();
            txtMinWaitBeforeStart.DataBindings.Clear();
            txtMaxWaitBeforeStart.DataBindings.Clear();
            txtMinWaitAfterEnd.DataBindings.Clear();
            txtMaxWaitAfterEnd.DataBindings.Clear();
            chkUseDefaultConnection.DataBindings.Clear();
            ClearNetworkConnectionsBinding();
            txtConnectionAttempts.DataBindings.Clear();
            ckWaitForResponse.DataBindings.Clear();
            radUseER7Format.DataBindings.Clear();
            radUseXmlFormat.DataBindings.Clear();
            lblBrowseProfileValue.DataBindings.Clear();
            txtMessageFreeText.DataBindings.Clear();
            cboSegmentDelimiter.DataBindings.Clear();
            btnEdit.DataBindings.Clear();
            btnGenerateMessage.DataBindings.Clear();
            cboEncoding.DataBindings.Clear();
            chkLogsEnabled.DataBindings.Clear();
            panLogsFilePath.DataBindings.Clear();
            txtLogsFilePath.DataBindings.Clear();
            ckLogFileAppend.DataBindings.Clear();
        }

        /// <summary>
        /// Clears first so a model swap never leaves bindings to the previous model. Then, only
        /// when a model is set, rebuilds them.
        /// </summary>
        private void ResetAllBindings()
        {
            ClearAllBinding();

            if (OutboundHL7TaskDetail != null)
            {
                // Editable fields use OnPropertyChanged, so the model updates as the user types or
                // clicks rather than on leaving the control.
                txtMinWaitBeforeStart.DataBindings.Add("Text", OutboundHL7TaskDetail, "MinWaitBeforeStart", false, DataSourceUpdateMode.OnPropertyChanged);
                txtMaxWaitBeforeStart.DataBindings.Add("Text", OutboundHL7TaskDetail, "MaxWaitBeforeStart", false, DataSourceUpdateMode.OnPropertyChanged);
                txtMinWaitAfterEnd.DataBindings.Add("Text", OutboundHL7TaskDetail, "MinWaitAfterEnd", false, DataSourceUpdateMode.OnPropertyChanged);
                txtMaxWaitAfterEnd.DataBindings.Add("Text", OutboundHL7TaskDetail, "MaxWaitAfterEnd", false, DataSourceUpdateMode.OnPropertyChanged);
                chkUseDefaultConnection.DataBindings.Add("Checked", OutboundHL7TaskDetail, "UseDefaultConnection", false, DataSourceUpdateMode.OnPropertyChanged);

                AddNetworkConnectionsBinding();

                txtConnectionAttempts.DataBindings.Add("Text", OutboundHL7TaskDetail, "ConnectionAttempts", false, DataSourceUpdateMode.OnPropertyChanged);
                ckWaitForResponse.DataBindings.Add("Checked", OutboundHL7TaskDetail, "WaitForResponse", false, DataSourceUpdateMode.OnPropertyChanged);
                radUseER7Format.DataBindings.Add("Checked", OutboundHL7TaskDetail, "UseER7Format", false, DataSourceUpdateMode.OnPropertyChanged);
                radUseXmlFormat.DataBindings.Add("Checked", OutboundHL7TaskDetail, "UseXmlFormat", false, DataSourceUpdateMode.OnPropertyChanged);
                // Profile name, message text and log panel visibility are display-only (Never):
                // the model drives them and the controls never write back.
                lblBrowseProfileValue.DataBindings.Add("Text", OutboundHL7TaskDetail, "SpecificationName", false, DataSourceUpdateMode.Never);
                txtMessageFreeText.DataBindings.Add("Text", OutboundHL7TaskDetail, "Message", false, DataSourceUpdateMode.Never);
                chkLogsEnabled.DataBindings.Add("Checked", OutboundHL7TaskDetail, "LogsEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
                panLogsFilePath.DataBindings.Add("Visible", OutboundHL7TaskDetail, "LogsEnabled", false, DataSourceUpdateMode.Never);
                txtLogsFilePath.DataBindings.Add("Text", OutboundHL7TaskDetail, "LogsFilePath", false, DataSourceUpdateMode.OnPropertyChanged);
                ckLogFileAppend.DataBindings.Add("Checked", OutboundHL7TaskDetail, "LogsFileAppend", false, DataSourceUpdateMode.OnPropertyChanged);

                // Text boxes follow IsReadOnly through ReadOnly. The NegateBinding entries below
                // bind Enabled to IsReadOnly for controls that have no ReadOnly property.
                txtMinWaitBeforeStart.DataBindings.Add("ReadOnly", OutboundHL7TaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);
                txtMaxWaitBeforeStart.DataBindings.Add("ReadOnly", OutboundHL7TaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);
                txtMinWaitAfterEnd.DataBindings.Add("ReadOnly", OutboundHL7TaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);
                txtMaxWaitAfterEnd.DataBindings.Add("ReadOnly", OutboundHL7TaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);
                chkUseDefaultConnection.DataBindings.Add(new NegateBinding("Enabled", OutboundHL7TaskDetail, "IsReadOnly", DataSourceUpdateMode.Never));
                radUseER7Format.DataBindings.Add(new NegateBinding("Enabled", OutboundHL7TaskDetail, "IsReadOnly", DataSourceUpdateMode.Never));
                radUseXmlFormat.DataBindings.Add(new NegateBinding("Enabled", OutboundHL7TaskDetail, "IsReadOnly", DataSourceUpdateMode.Never));
                cboSegmentDelimiter.DataBindings.Add(new NegateBinding("Enabled", OutboundHL7TaskDetail, "IsReadOnly", DataSourceUpdateMode.Never));
                // Values here are the EndOfLineDelimiterType entries that InitializeDisplay
                // loaded.
                cboSegmentDelimiter.DataBindings.Add("SelectedValue", OutboundHL7TaskDetail, "SegmentDelimiter", false, DataSourceUpdateMode.OnPropertyChanged);
                btnEdit.DataBindings.Add(new NegateBinding("Enabled", OutboundHL7TaskDetail, "IsReadOnly", DataSourceUpdateMode.Never));
                btnGenerateMessage.DataBindings.Add(new NegateBinding("Enabled", OutboundHL7TaskDetail, "IsReadOnly", DataSourceUpdateMode.Never));
                // This is the message encoding (Encoding), separate from the log file encoding
                // handled by cboFileEncoding.
                cboEncoding.DataBindings.Add("SelectedEncoding", OutboundHL7TaskDetail, "Encoding", false, DataSourceUpdateMode.OnPropertyChanged);
                chkLogsEnabled.DataBindings.Add(new NegateBinding("Enabled", OutboundHL7TaskDetail, "IsReadOnly", DataSourceUpdateMode.Never));
                txtLogsFilePath.DataBindings.Add("ReadOnly", OutboundHL7TaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);

                // A null or empty LogsFileEncoding is shown as "utf-8-bom". Selecting an entry can
                // raise SelectedValueChanged, which writes the selected value back into
                // LogsFileEncoding.
                AddAndSelectCustomEncoding(!string.IsNullOrEmpty(OutboundHL7TaskDetail.LogsFileEncoding) ? OutboundHL7TaskDetail.LogsFileEncoding : "utf-8-bom");
            }
        }

        /// <summary>
        /// Kept apart from ClearAllBinding because the NetworkConnections setter also needs to
        /// detach just this combo box.
        /// </summary>
        private void ClearNetworkConnectionsBinding()
        {
            cboNetworkConnection.DataBindings.Clear();
        }

        /// <summary>
        /// Does nothing while no model is set; the NetworkConnections setter relies on that.
        /// </summary>
        private void AddNetworkConnectionsBinding()
        {
            if (OutboundHL7TaskDetail != null)
            {
                // DataSourceNullValue is set to null so an empty selection writes null into
                // SelectedConnection instead of the Binding default of DBNull.Value.
                cboNetworkConnection.DataBindings.Add(new Binding("SelectedValue", OutboundHL7TaskDetail, "SelectedConnection", false, DataSourceUpdateMode.OnPropertyChanged) { DataSourceNullValue = null });
                // One-way: the model's CustomConnectionEnabled decides whether the combo box can
                // be used.
                cboNetworkConnection.DataBindings.Add("Enabled", OutboundHL7TaskDetail, "CustomConnectionEnabled", false, DataSourceUpdateMode.Never);
            }
        }

        /// <summary>
        /// Fills the combo box lists once, overriding designer member names with Key and Value. Any
        /// exception is logged and leaves the remaining lists unset.
        /// </summary>
        private void InitializeDisplay()
        {
            try
            {
                this.ctxActions.Renderer = MenuRenderer.Instance;
                this.cboSegmentDelimiter.DisplayMember = "Key";
                this.cboSegmentDelimiter.ValueMember = "Value";
                var dataCl = EndOfLineDelimiterTypeUtil.GetKeyValuePairs();
                // The first delimiter entry is replaced by the default HL7 display text paired
                // with R. This assumes the list has at least one entry; otherwise the indexer
                // throws and the error is logged.
                dataCl[0] = new KeyValuePair<string, EndOfLineDelimiterType>(HL7Delimiter.GetDefaultHL7SegmentDelimiterDisplayValue(), EndOfLineDelimiterType.R);
                this.cboSegmentDelimiter.DataSource = dataCl;

                // DropDown, not the designer's DropDownList, so a custom encoding name can be
                // typed.
                cboFileEncoding.DropDownStyle = ComboBoxStyle.DropDown;
                cboFileEncoding.DisplayMember = "Key";
                cboFileEncoding.ValueMember = "Value";
                // A BindingList so AddAndSelectCustomEncoding can insert entries that the combo
                // box picks up.
                cboFileEncoding.DataSource = new BindingList<KeyValuePair<string, string>>(EncodingUtil.GetEncodingList(false, true).ToList());

                cboEncoding.InitializeComponent(true, false);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Selects the entry whose Value matches encoding, ignoring case. An unmatched name is
        /// added at the top and then selected.
        /// </summary>
        private void AddAndSelectCustomEncoding(string encoding)
        {
            try
            {
                var datasource = (BindingList<KeyValuePair<string, string>>)cboFileEncoding.DataSource;
                var customEncoding = datasource.FirstOrDefault(x => x.Value.Equals(encoding, StringComparison.InvariantCultureIgnoreCase));
                // FirstOrDefault on a struct returns a pair with null Key and Value when nothing
                // matches, so equality with default means not found.
                if (customEncoding.Equals(default(KeyValuePair<string, string>)))
                {
                    // For example, a missing "Windows-1252" is added as Key "WINDOWS-1252" and
                    // Value "windows-1252".
                    customEncoding = new KeyValuePair<string, string>(encoding.ToUpper(), encoding.ToLower());
                    datasource.Insert(0, customEncoding);
                }
                cboFileEncoding.SelectedItem = customEncoding;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region "Windows Form Designer generated code "

        /// <summary>
        /// On disposing, the menu items, bindings, click and link handlers, encoding handlers,
        /// model subscription and presenter registration are undone. Any exception there is
        /// swallowed so components and the base class are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Almevan.Shared.UI.Util.MenuUtil.ClearToolStripItemCollection(ctxActions.Items, new System.EventHandler(ctxActions_Item_Clicked));
                    this.ClearAllBinding();
                    this.btnGenerateMessage.Click -= new System.EventHandler(this.btnGenerateMessage_Click);
                    this.btnEdit.Click -= new System.EventHandler(this.btnEdit_Click);
                    this.btnEditNetworkConnections.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnEditNetworkConnections_LinkClicked);
                    this.btnBrowseLogsFilePath.Click -= new System.EventHandler(this.btnBrowseLogsFilePath_Click);
                    this.btnBrowseProfile.Click -= new System.EventHandler(this.btnBrowseProfile_Click);

                    this.cboFileEncoding.KeyUp -= this.cboEncoding_KeyUp;
                    this.cboFileEncoding.SelectedValueChanged -= this.cboEncoding_SelectedValueChanged;

                    if (_outboundHL7TaskDetail != null)
                    {
                        _outboundHL7TaskDetail.PropertyChanged -= new PropertyChangedEventHandler(this.OutboundHL7TaskDetailModel_PropertyChanged);
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter with non-empty text treats the typed text as an encoding name or code page and
        /// adds or selects it.
        /// </summary>
        private void cboEncoding_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Return && !string.IsNullOrEmpty(this.cboFileEncoding.Text))
                {
                    this.AddAndSelectCustomEncoding(this.cboFileEncoding.Text);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The model is the only receiver of the log file encoding. A selection that is missing or
        /// not a string writes null.
        /// </summary>
        private void cboEncoding_SelectedValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (this.OutboundHL7TaskDetail != null)
                {
                    this.OutboundHL7TaskDetail.LogsFileEncoding = this.cboFileEncoding.SelectedValue as string;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Lays out the wait ranges docked on top, with the main table filling the rest. The main
        /// table's row 7 is at 100 percent for panMessageList. ctxActions is attached to
        /// txtMessageFreeText, so the actions menu only opens from the free-text box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblMessageFormat = new System.Windows.Forms.Label();
            this.btnEdit = new Almevan.Shared.UI.Button();
            this.chkUseDefaultConnection = new System.Windows.Forms.CheckBox();
            this.radUseER7Format = new System.Windows.Forms.RadioButton();
            this.radUseXmlFormat = new System.Windows.Forms.RadioButton();
            this.btnGenerateMessage = new Almevan.Shared.UI.Button();
            this.lblNetworkConnection = new System.Windows.Forms.Label();
            this.btnEditNetworkConnections = new Almevan.Shared.UI.LinkLabel();
            this.cboNetworkConnection = new Almevan.Shared.UI.CxComboBox();
            this.cboSegmentDelimiter = new Almevan.Shared.UI.CxComboBox();
            this.lblSegmentDelimiter = new System.Windows.Forms.Label();
            this.tlpOutboundHL7Configuration = new System.Windows.Forms.TableLayoutPanel();
            this.tlpNetworkConnection = new System.Windows.Forms.TableLayoutPanel();
            this.flpMessageFormat = new System.Windows.Forms.FlowLayoutPanel();
            this.panMessageList = new System.Windows.Forms.Panel();
            this.panBottom = new System.Windows.Forms.Panel();
            this.chkLogsEnabled = new System.Windows.Forms.CheckBox();
            this.panLogsFilePath = new System.Windows.Forms.Panel();
            this.cboFileEncoding = new Almevan.Shared.UI.CxComboBox();
            this.lblLogsFilePath = new System.Windows.Forms.Label();
            this.txtLogsFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowseLogsFilePath = new Almevan.Shared.UI.CommonActionButton();
            this.ckLogFileAppend = new System.Windows.Forms.CheckBox();
            this.flpConnectionAttempts = new System.Windows.Forms.FlowLayoutPanel();
            this.lblConnectionAttempts = new System.Windows.Forms.Label();
            this.txtConnectionAttempts = new System.Windows.Forms.TextBox();
            this.txtMessageFreeText = new System.Windows.Forms.TextBox();
            this.ctxActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ckWaitForResponse = new System.Windows.Forms.CheckBox();
            this.flpBrowseProfile = new System.Windows.Forms.FlowLayoutPanel();
            this.lblBrowseProfile = new System.Windows.Forms.Label();
            this.lblBrowseProfileValue = new System.Windows.Forms.Label();
            this.btnBrowseProfile = new Almevan.Shared.UI.CommonActionButton();
            this.panEncoding = new System.Windows.Forms.Panel();
            this.cboEncoding = new Almevan.Shared.UI.EncodingComboBox();
            this.lblEncoding = new System.Windows.Forms.Label();
            this.tlpWaitConfiguration = new System.Windows.Forms.TableLayoutPanel();
            this.lblBeforeStartPart1 = new System.Windows.Forms.Label();
            this.txtMinWaitBeforeStart = new System.Windows.Forms.TextBox();
            this.lblBeforeStartPart2 = new System.Windows.Forms.Label();
            this.txtMaxWaitBeforeStart = new System.Windows.Forms.TextBox();
            this.lblBeforeStartPart3 = new System.Windows.Forms.Label();
            this.lblAfterEndPart1 = new System.Windows.Forms.Label();
            this.txtMinWaitAfterEnd = new System.Windows.Forms.TextBox();
            this.lblAfterEndPart2 = new System.Windows.Forms.Label();
            this.txtMaxWaitAfterEnd = new System.Windows.Forms.TextBox();
            this.lblAfterEndPart3 = new System.Windows.Forms.Label();
            this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tlpOutboundHL7Configuration.SuspendLayout();
            this.tlpNetworkConnection.SuspendLayout();
            this.flpMessageFormat.SuspendLayout();
            this.panBottom.SuspendLayout();
            this.panLogsFilePath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseLogsFilePath)).BeginInit();
            this.flpConnectionAttempts.SuspendLayout();
            this.flpBrowseProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseProfile)).BeginInit();
            this.panEncoding.SuspendLayout();
            this.tlpWaitConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessageFormat
            // 
            this.lblMessageFormat.AccessibleName = "lblMessageFormat";
            this.lblMessageFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMessageFormat.AutoSize = true;
            this.lblMessageFormat.Location = new System.Drawing.Point(3, 2);
            this.lblMessageFormat.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblMessageFormat.Name = "lblMessageFormat";
            this.lblMessageFormat.Size = new System.Drawing.Size(109, 13);
            this.lblMessageFormat.TabIndex = 8;
            this.lblMessageFormat.Text = "Sent message format:";
            // 
            // btnEdit
            // 
            this.btnEdit.AccessibleName = "btnEdit";
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
            this.btnEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEdit.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEdit.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnEdit.ForeColor = System.Drawing.Color.White;
            this.btnEdit.Location = new System.Drawing.Point(633, 2);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(74, 24);
            this.btnEdit.TabIndex = 20;
            this.btnEdit.Text = "Edit...";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // chkUseDefaultConnection
            // 
            this.chkUseDefaultConnection.AccessibleName = "chkUseDefaultConnection";
            this.chkUseDefaultConnection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chkUseDefaultConnection.AutoSize = true;
            this.chkUseDefaultConnection.Location = new System.Drawing.Point(97, 3);
            this.chkUseDefaultConnection.Name = "chkUseDefaultConnection";
            this.chkUseDefaultConnection.Size = new System.Drawing.Size(136, 17);
            this.chkUseDefaultConnection.TabIndex = 21;
            this.chkUseDefaultConnection.Text = "Use default connection";
            this.chkUseDefaultConnection.UseVisualStyleBackColor = true;
            // 
            // radUseER7Format
            // 
            this.radUseER7Format.AccessibleName = "radUseER7Format";
            this.radUseER7Format.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radUseER7Format.AutoSize = true;
            this.radUseER7Format.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radUseER7Format.Location = new System.Drawing.Point(112, 0);
            this.radUseER7Format.Margin = new System.Windows.Forms.Padding(0);
            this.radUseER7Format.Name = "radUseER7Format";
            this.radUseER7Format.Size = new System.Drawing.Size(68, 18);
            this.radUseER7Format.TabIndex = 23;
            this.radUseER7Format.TabStop = true;
            this.radUseER7Format.Text = "HL7 v2.x";
            this.radUseER7Format.UseVisualStyleBackColor = true;
            // 
            // radUseXmlFormat
            // 
            this.radUseXmlFormat.AccessibleName = "radUseXmlFormat";
            this.radUseXmlFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radUseXmlFormat.AutoSize = true;
            this.radUseXmlFormat.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radUseXmlFormat.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radUseXmlFormat.Location = new System.Drawing.Point(180, 0);
            this.radUseXmlFormat.Margin = new System.Windows.Forms.Padding(0);
            this.radUseXmlFormat.Name = "radUseXmlFormat";
            this.radUseXmlFormat.Size = new System.Drawing.Size(46, 18);
            this.radUseXmlFormat.TabIndex = 24;
            this.radUseXmlFormat.TabStop = true;
            this.radUseXmlFormat.Text = "XML";
            this.radUseXmlFormat.UseVisualStyleBackColor = true;
            // 
            // btnGenerateMessage
            // 
            this.btnGenerateMessage.AccessibleName = "btnGenerateMessage";
            this.btnGenerateMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGenerateMessage.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
            this.btnGenerateMessage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnGenerateMessage.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnGenerateMessage.FlatAppearance.BorderSize = 0;
            this.btnGenerateMessage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
            this.btnGenerateMessage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGenerateMessage.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnGenerateMessage.ForeColor = System.Drawing.Color.White;
            this.btnGenerateMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnGenerateMessage.Location = new System.Drawing.Point(430, 2);
            this.btnGenerateMessage.Name = "btnGenerateMessage";
            this.btnGenerateMessage.Size = new System.Drawing.Size(200, 24);
            this.btnGenerateMessage.TabIndex = 25;
            this.btnGenerateMessage.Text = "Generate message from Profile...";
            this.btnGenerateMessage.UseVisualStyleBackColor = true;
            this.btnGenerateMessage.Click += new System.EventHandler(this.btnGenerateMessage_Click);
            // 
            // lblNetworkConnection
            // 
            this.lblNetworkConnection.AccessibleName = "lblNetworkConnection";
            this.lblNetworkConnection.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNetworkConnection.AutoSize = true;
            this.lblNetworkConnection.Location = new System.Drawing.Point(3, 3);
            this.lblNetworkConnection.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblNetworkConnection.Name = "lblNetworkConnection";
            this.lblNetworkConnection.Size = new System.Drawing.Size(88, 13);
            this.lblNetworkConnection.TabIndex = 26;
            this.lblNetworkConnection.Text = "Sent connection:";
            // 
            // btnEditNetworkConnections
            // 
            this.btnEditNetworkConnections.AccessibleName = "btnEditNetworkConnections";
            this.btnEditNetworkConnections.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnEditNetworkConnections.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnEditNetworkConnections.AutoSize = true;
            this.btnEditNetworkConnections.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnEditNetworkConnections.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnEditNetworkConnections.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnEditNetworkConnections.Location = new System.Drawing.Point(595, 30);
            this.btnEditNetworkConnections.Name = "btnEditNetworkConnections";
            this.btnEditNetworkConnections.Size = new System.Drawing.Size(109, 13);
            this.btnEditNetworkConnections.TabIndex = 27;
            this.btnEditNetworkConnections.TabStop = true;
            this.btnEditNetworkConnections.Text = "Network Connections";
            this.btnEditNetworkConnections.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnEditNetworkConnections.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnEditNetworkConnections_LinkClicked);
            // 
            // cboNetworkConnection
            // 
            this.cboNetworkConnection.AccessibleName = "cboNetworkConnection";
            this.cboNetworkConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboNetworkConnection.DisplayMember = "Name";
            this.cboNetworkConnection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboNetworkConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNetworkConnection.FormattingEnabled = true;
            this.cboNetworkConnection.Location = new System.Drawing.Point(97, 26);
            this.cboNetworkConnection.Name = "cboNetworkConnection";
            this.cboNetworkConnection.Size = new System.Drawing.Size(492, 21);
            this.cboNetworkConnection.TabIndex = 28;
            this.cboNetworkConnection.ValueMember = "Id";
            // 
            // cboSegmentDelimiter
            // 
            this.cboSegmentDelimiter.AccessibleName = "cboSegmentDelimiter";
            this.cboSegmentDelimiter.DisplayMember = "Name";
            this.cboSegmentDelimiter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboSegmentDelimiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSegmentDelimiter.FormattingEnabled = true;
            this.cboSegmentDelimiter.Location = new System.Drawing.Point(102, 4);
            this.cboSegmentDelimiter.Name = "cboSegmentDelimiter";
            this.cboSegmentDelimiter.Size = new System.Drawing.Size(147, 21);
            this.cboSegmentDelimiter.TabIndex = 31;
            this.cboSegmentDelimiter.ValueMember = "Id";
            // 
            // lblSegmentDelimiter
            // 
            this.lblSegmentDelimiter.AccessibleName = "lblSegmentDelimiter";
            this.lblSegmentDelimiter.AutoSize = true;
            this.lblSegmentDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSegmentDelimiter.Location = new System.Drawing.Point(3, 8);
            this.lblSegmentDelimiter.Name = "lblSegmentDelimiter";
            this.lblSegmentDelimiter.Size = new System.Drawing.Size(93, 13);
            this.lblSegmentDelimiter.TabIndex = 32;
            this.lblSegmentDelimiter.Text = "Segment delimiter:";
            // 
            // tlpOutboundHL7Configuration
            // 
            this.tlpOutboundHL7Configuration.AccessibleName = "tlpOutboundHL7Configuration";
            this.tlpOutboundHL7Configuration.ColumnCount = 1;
            this.tlpOutboundHL7Configuration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpOutboundHL7Configuration.Controls.Add(this.tlpNetworkConnection, 0, 0);
            this.tlpOutboundHL7Configuration.Controls.Add(this.flpMessageFormat, 0, 4);
            this.tlpOutboundHL7Configuration.Controls.Add(this.panMessageList, 0, 7);
            this.tlpOutboundHL7Configuration.Controls.Add(this.panBottom, 0, 9);
            this.tlpOutboundHL7Configuration.Controls.Add(this.chkLogsEnabled, 0, 11);
            this.tlpOutboundHL7Configuration.Controls.Add(this.panLogsFilePath, 0, 12);
            this.tlpOutboundHL7Configuration.Controls.Add(this.flpConnectionAttempts, 0, 1);
            this.tlpOutboundHL7Configuration.Controls.Add(this.txtMessageFreeText, 0, 6);
            this.tlpOutboundHL7Configuration.Controls.Add(this.ckWaitForResponse, 0, 2);
            this.tlpOutboundHL7Configuration.Controls.Add(this.flpBrowseProfile, 0, 5);
            this.tlpOutboundHL7Configuration.Controls.Add(this.panEncoding, 0, 10);
            this.tlpOutboundHL7Configuration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpOutboundHL7Configuration.Location = new System.Drawing.Point(0, 62);
            this.tlpOutboundHL7Configuration.Name = "tlpOutboundHL7Configuration";
            this.tlpOutboundHL7Configuration.RowCount = 13;
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7Configuration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutboundHL7Configuration.Size = new System.Drawing.Size(707, 574);
            this.tlpOutboundHL7Configuration.TabIndex = 33;
            // 
            // tlpNetworkConnection
            // 
            this.tlpNetworkConnection.AccessibleName = "tlpNetworkConnection";
            this.tlpNetworkConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpNetworkConnection.AutoSize = true;
            this.tlpNetworkConnection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpNetworkConnection.ColumnCount = 3;
            this.tlpNetworkConnection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpNetworkConnection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNetworkConnection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpNetworkConnection.Controls.Add(this.lblNetworkConnection, 0, 0);
            this.tlpNetworkConnection.Controls.Add(this.chkUseDefaultConnection, 1, 0);
            this.tlpNetworkConnection.Controls.Add(this.cboNetworkConnection, 1, 1);
            this.tlpNetworkConnection.Controls.Add(this.btnEditNetworkConnections, 2, 1);
            this.tlpNetworkConnection.Location = new System.Drawing.Point(0, 0);
            this.tlpNetworkConnection.Margin = new System.Windows.Forms.Padding(0);
            this.tlpNetworkConnection.Name = "tlpNetworkConnection";
            this.tlpNetworkConnection.RowCount = 2;
            this.tlpNetworkConnection.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkConnection.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkConnection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpNetworkConnection.Size = new System.Drawing.Size(707, 50);
            this.tlpNetworkConnection.TabIndex = 50;
            // 
            // flpMessageFormat
            // 
            this.flpMessageFormat.AccessibleName = "flpMessageFormat";
            this.flpMessageFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flpMessageFormat.AutoSize = true;
            this.flpMessageFormat.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpMessageFormat.Controls.Add(this.lblMessageFormat);
            this.flpMessageFormat.Controls.Add(this.radUseER7Format);
            this.flpMessageFormat.Controls.Add(this.radUseXmlFormat);
            this.flpMessageFormat.Location = new System.Drawing.Point(0, 109);
            this.flpMessageFormat.Margin = new System.Windows.Forms.Padding(0);
            this.flpMessageFormat.Name = "flpMessageFormat";
            this.flpMessageFormat.Size = new System.Drawing.Size(226, 18);
            this.flpMessageFormat.TabIndex = 31;
            this.flpMessageFormat.WrapContents = false;
            // 
            // panMessageList
            // 
            this.panMessageList.AccessibleName = "panMessageList";
            this.panMessageList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panMessageList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMessageList.Location = new System.Drawing.Point(3, 177);
            this.panMessageList.Name = "panMessageList";
            this.panMessageList.Size = new System.Drawing.Size(701, 278);
            this.panMessageList.TabIndex = 32;
            // 
            // panBottom
            // 
            this.panBottom.AccessibleName = "panBottom";
            this.panBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panBottom.Controls.Add(this.lblSegmentDelimiter);
            this.panBottom.Controls.Add(this.cboSegmentDelimiter);
            this.panBottom.Controls.Add(this.btnGenerateMessage);
            this.panBottom.Controls.Add(this.btnEdit);
            this.panBottom.Location = new System.Drawing.Point(0, 463);
            this.panBottom.Margin = new System.Windows.Forms.Padding(0);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(707, 27);
            this.panBottom.TabIndex = 22;
            // 
            // chkLogsEnabled
            // 
            this.chkLogsEnabled.AccessibleName = "chkLogsEnabled";
            this.chkLogsEnabled.AutoSize = true;
            this.chkLogsEnabled.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkLogsEnabled.Location = new System.Drawing.Point(6, 529);
            this.chkLogsEnabled.Margin = new System.Windows.Forms.Padding(6, 11, 3, 3);
            this.chkLogsEnabled.Name = "chkLogsEnabled";
            this.chkLogsEnabled.Size = new System.Drawing.Size(147, 17);
            this.chkLogsEnabled.TabIndex = 27;
            this.chkLogsEnabled.Text = "Save message sent to file";
            this.chkLogsEnabled.UseVisualStyleBackColor = true;
            // 
            // panLogsFilePath
            // 
            this.panLogsFilePath.AccessibleName = "panLogsFilePath";
            this.panLogsFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panLogsFilePath.AutoSize = true;
            this.panLogsFilePath.Controls.Add(this.cboFileEncoding);
            this.panLogsFilePath.Controls.Add(this.lblLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.txtLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.btnBrowseLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.ckLogFileAppend);
            this.panLogsFilePath.Location = new System.Drawing.Point(0, 549);
            this.panLogsFilePath.Margin = new System.Windows.Forms.Padding(0);
            this.panLogsFilePath.Name = "panLogsFilePath";
            this.panLogsFilePath.Size = new System.Drawing.Size(707, 25);
            this.panLogsFilePath.TabIndex = 1;
            // 
            // cboFileEncoding
            // 
            this.cboFileEncoding.AccessibleName = "cboFileEncoding";
            this.cboFileEncoding.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cboFileEncoding.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboFileEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFileEncoding.FormattingEnabled = true;
            this.cboFileEncoding.Location = new System.Drawing.Point(590, 1);
            this.cboFileEncoding.Name = "cboFileEncoding";
            this.cboFileEncoding.Size = new System.Drawing.Size(114, 21);
            this.cboFileEncoding.TabIndex = 14;
            this.tipToolTip.SetToolTip(this.cboFileEncoding, "Select the required file encoding. Or type any encoding name/codepage and press [Enter]");
            this.cboFileEncoding.SelectedValueChanged += new System.EventHandler(this.cboEncoding_SelectedValueChanged);
            this.cboFileEncoding.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboEncoding_KeyUp);
            // 
            // lblLogsFilePath
            // 
            this.lblLogsFilePath.AccessibleName = "lblLogsFilePath";
            this.lblLogsFilePath.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLogsFilePath.AutoSize = true;
            this.lblLogsFilePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLogsFilePath.Location = new System.Drawing.Point(22, 5);
            this.lblLogsFilePath.Name = "lblLogsFilePath";
            this.lblLogsFilePath.Size = new System.Drawing.Size(50, 13);
            this.lblLogsFilePath.TabIndex = 3;
            this.lblLogsFilePath.Text = "File path:";
            // 
            // txtLogsFilePath
            // 
            this.txtLogsFilePath.AccessibleName = "txtLogsFilePath";
            this.txtLogsFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogsFilePath.Location = new System.Drawing.Point(78, 1);
            this.txtLogsFilePath.Name = "txtLogsFilePath";
            this.txtLogsFilePath.Size = new System.Drawing.Size(404, 20);
            this.txtLogsFilePath.TabIndex = 4;
            // 
            // btnBrowseLogsFilePath
            // 
            this.btnBrowseLogsFilePath.AccessibleName = "btnBrowseLogsFilePath";
            this.btnBrowseLogsFilePath.ActionType = CommonActionType.Save;
            this.btnBrowseLogsFilePath.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBrowseLogsFilePath.Location = new System.Drawing.Point(488, 1);
            this.btnBrowseLogsFilePath.Name = "btnBrowseLogsFilePath";
            this.btnBrowseLogsFilePath.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowseLogsFilePath.Size = new System.Drawing.Size(22, 20);
            this.btnBrowseLogsFilePath.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowseLogsFilePath.TabIndex = 13;
            this.btnBrowseLogsFilePath.TabStop = false;
            this.btnBrowseLogsFilePath.ToolTipDuration = 1500;
            this.btnBrowseLogsFilePath.Click += new System.EventHandler(this.btnBrowseLogsFilePath_Click);
            // 
            // ckLogFileAppend
            // 
            this.ckLogFileAppend.AccessibleName = "ckLogFileAppend";
            this.ckLogFileAppend.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.ckLogFileAppend.AutoSize = true;
            this.ckLogFileAppend.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ckLogFileAppend.Location = new System.Drawing.Point(521, 3);
            this.ckLogFileAppend.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.ckLogFileAppend.Name = "ckLogFileAppend";
            this.ckLogFileAppend.Size = new System.Drawing.Size(63, 17);
            this.ckLogFileAppend.TabIndex = 6;
            this.ckLogFileAppend.Text = "Append";
            this.ckLogFileAppend.UseVisualStyleBackColor = true;
            // 
            // flpConnectionAttempts
            // 
            this.flpConnectionAttempts.AccessibleName = "flpConnectionAttempts";
            this.flpConnectionAttempts.AutoSize = true;
            this.flpConnectionAttempts.Controls.Add(this.lblConnectionAttempts);
            this.flpConnectionAttempts.Controls.Add(this.txtConnectionAttempts);
            this.flpConnectionAttempts.Location = new System.Drawing.Point(0, 50);
            this.flpConnectionAttempts.Margin = new System.Windows.Forms.Padding(0);
            this.flpConnectionAttempts.Name = "flpConnectionAttempts";
            this.flpConnectionAttempts.Size = new System.Drawing.Size(157, 26);
            this.flpConnectionAttempts.TabIndex = 51;
            // 
            // lblConnectionAttempts
            // 
            this.lblConnectionAttempts.AccessibleName = "lblConnectionAttempts";
            this.lblConnectionAttempts.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblConnectionAttempts.AutoSize = true;
            this.lblConnectionAttempts.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblConnectionAttempts.Location = new System.Drawing.Point(3, 6);
            this.lblConnectionAttempts.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblConnectionAttempts.Name = "lblConnectionAttempts";
            this.lblConnectionAttempts.Size = new System.Drawing.Size(107, 13);
            this.lblConnectionAttempts.TabIndex = 26;
            this.lblConnectionAttempts.Text = "Connection attempts:";
            // 
            // txtConnectionAttempts
            // 
            this.txtConnectionAttempts.AccessibleName = "txtConnectionAttempts";
            this.txtConnectionAttempts.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtConnectionAttempts.Location = new System.Drawing.Point(113, 3);
            this.txtConnectionAttempts.Name = "txtConnectionAttempts";
            this.txtConnectionAttempts.Size = new System.Drawing.Size(41, 20);
            this.txtConnectionAttempts.TabIndex = 47;
            // 
            // txtMessageFreeText
            // 
            this.txtMessageFreeText.AccessibleName = "txtMessageFreeText";
            this.txtMessageFreeText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessageFreeText.BackColor = System.Drawing.Color.White;
            this.txtMessageFreeText.ContextMenuStrip = this.ctxActions;
            this.txtMessageFreeText.Location = new System.Drawing.Point(3, 151);
            this.txtMessageFreeText.Name = "txtMessageFreeText";
            this.txtMessageFreeText.ReadOnly = true;
            this.txtMessageFreeText.Size = new System.Drawing.Size(701, 20);
            this.txtMessageFreeText.TabIndex = 52;
            // 
            // ctxActions
            // 
            this.ctxActions.AccessibleName = "ctxActions";
            this.ctxActions.Name = "ctxActions";
            this.ctxActions.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ctxActions.Size = new System.Drawing.Size(61, 4);
            this.ctxActions.Opening += new System.ComponentModel.CancelEventHandler(this.ctxActions_Opening);
            // 
            // ckWaitForResponse
            // 
            this.ckWaitForResponse.AccessibleName = "ckWaitForResponse";
            this.ckWaitForResponse.AutoSize = true;
            this.ckWaitForResponse.Location = new System.Drawing.Point(6, 79);
            this.ckWaitForResponse.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.ckWaitForResponse.Name = "ckWaitForResponse";
            this.ckWaitForResponse.Size = new System.Drawing.Size(109, 17);
            this.ckWaitForResponse.TabIndex = 53;
            this.ckWaitForResponse.Text = "Wait for response";
            this.ckWaitForResponse.UseVisualStyleBackColor = true;
            // 
            // flpBrowseProfile
            // 
            this.flpBrowseProfile.AccessibleName = "flpBrowseProfile";
            this.flpBrowseProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.flpBrowseProfile.AutoSize = true;
            this.flpBrowseProfile.Controls.Add(this.lblBrowseProfile);
            this.flpBrowseProfile.Controls.Add(this.lblBrowseProfileValue);
            this.flpBrowseProfile.Controls.Add(this.btnBrowseProfile);
            this.flpBrowseProfile.Location = new System.Drawing.Point(0, 127);
            this.flpBrowseProfile.Margin = new System.Windows.Forms.Padding(0);
            this.flpBrowseProfile.Name = "flpBrowseProfile";
            this.flpBrowseProfile.Size = new System.Drawing.Size(707, 21);
            this.flpBrowseProfile.TabIndex = 54;
            // 
            // lblBrowseProfile
            // 
            this.lblBrowseProfile.AccessibleName = "lblBrowseProfile";
            this.lblBrowseProfile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBrowseProfile.AutoSize = true;
            this.lblBrowseProfile.Location = new System.Drawing.Point(3, 4);
            this.lblBrowseProfile.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblBrowseProfile.Name = "lblBrowseProfile";
            this.lblBrowseProfile.Size = new System.Drawing.Size(108, 13);
            this.lblBrowseProfile.TabIndex = 0;
            this.lblBrowseProfile.Text = "Sent message profile:";
            // 
            // lblBrowseProfileValue
            // 
            this.lblBrowseProfileValue.AccessibleName = "lblBrowseProfileValue";
            this.lblBrowseProfileValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBrowseProfileValue.AutoSize = true;
            this.lblBrowseProfileValue.Location = new System.Drawing.Point(111, 4);
            this.lblBrowseProfileValue.Margin = new System.Windows.Forms.Padding(0);
            this.lblBrowseProfileValue.Name = "lblBrowseProfileValue";
            this.lblBrowseProfileValue.Size = new System.Drawing.Size(0, 13);
            this.lblBrowseProfileValue.TabIndex = 1;
            // 
            // btnBrowseProfile
            // 
            this.btnBrowseProfile.AccessibleName = "btnBrowseProfile";
            this.btnBrowseProfile.ActionType = CommonActionType.Browse;
            this.btnBrowseProfile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnBrowseProfile.Location = new System.Drawing.Point(114, 0);
            this.btnBrowseProfile.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnBrowseProfile.Name = "btnBrowseProfile";
            this.btnBrowseProfile.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowseProfile.Size = new System.Drawing.Size(21, 21);
            this.btnBrowseProfile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowseProfile.TabIndex = 2;
            this.btnBrowseProfile.TabStop = false;
            this.btnBrowseProfile.ToolTipDuration = 1500;
            this.btnBrowseProfile.Click += new System.EventHandler(this.btnBrowseProfile_Click);
            // 
            // panEncoding
            // 
            this.panEncoding.AccessibleName = "panEncoding";
            this.panEncoding.AutoSize = true;
            this.panEncoding.Controls.Add(this.cboEncoding);
            this.panEncoding.Controls.Add(this.lblEncoding);
            this.panEncoding.Location = new System.Drawing.Point(0, 490);
            this.panEncoding.Margin = new System.Windows.Forms.Padding(0);
            this.panEncoding.Name = "panEncoding";
            this.panEncoding.Size = new System.Drawing.Size(252, 28);
            this.panEncoding.TabIndex = 55;
            // 
            // cboEncoding
            // 
            this.cboEncoding.AccessibleName = "cboEncoding";
            this.cboEncoding.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEncoding.FormattingEnabled = true;
            this.cboEncoding.Location = new System.Drawing.Point(102, 4);
            this.cboEncoding.Name = "cboEncoding";
            this.cboEncoding.SelectedEncoding = null;
            this.cboEncoding.Size = new System.Drawing.Size(147, 21);
            this.cboEncoding.TabIndex = 1;
            // 
            // lblEncoding
            // 
            this.lblEncoding.AccessibleName = "lblEncoding";
            this.lblEncoding.AutoSize = true;
            this.lblEncoding.Location = new System.Drawing.Point(41, 7);
            this.lblEncoding.Name = "lblEncoding";
            this.lblEncoding.Size = new System.Drawing.Size(55, 13);
            this.lblEncoding.TabIndex = 0;
            this.lblEncoding.Text = "Encoding:";
            // 
            // tlpWaitConfiguration
            // 
            this.tlpWaitConfiguration.AccessibleName = "tlpWaitConfiguration";
            this.tlpWaitConfiguration.AutoSize = true;
            this.tlpWaitConfiguration.ColumnCount = 5;
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWaitConfiguration.Controls.Add(this.lblBeforeStartPart1, 0, 0);
            this.tlpWaitConfiguration.Controls.Add(this.txtMinWaitBeforeStart, 1, 0);
            this.tlpWaitConfiguration.Controls.Add(this.lblBeforeStartPart2, 2, 0);
            this.tlpWaitConfiguration.Controls.Add(this.txtMaxWaitBeforeStart, 3, 0);
            this.tlpWaitConfiguration.Controls.Add(this.lblBeforeStartPart3, 4, 0);
            this.tlpWaitConfiguration.Controls.Add(this.lblAfterEndPart1, 0, 1);
            this.tlpWaitConfiguration.Controls.Add(this.txtMinWaitAfterEnd, 1, 1);
            this.tlpWaitConfiguration.Controls.Add(this.lblAfterEndPart2, 2, 1);
            this.tlpWaitConfiguration.Controls.Add(this.txtMaxWaitAfterEnd, 3, 1);
            this.tlpWaitConfiguration.Controls.Add(this.lblAfterEndPart3, 4, 1);
            this.tlpWaitConfiguration.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpWaitConfiguration.Location = new System.Drawing.Point(0, 0);
            this.tlpWaitConfiguration.Name = "tlpWaitConfiguration";
            this.tlpWaitConfiguration.RowCount = 3;
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpWaitConfiguration.Size = new System.Drawing.Size(707, 62);
            this.tlpWaitConfiguration.TabIndex = 49;
            // 
            // lblBeforeStartPart1
            // 
            this.lblBeforeStartPart1.AccessibleName = "lblBeforeStartPart1";
            this.lblBeforeStartPart1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblBeforeStartPart1.AutoSize = true;
            this.lblBeforeStartPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart1.Location = new System.Drawing.Point(5, 6);
            this.lblBeforeStartPart1.Name = "lblBeforeStartPart1";
            this.lblBeforeStartPart1.Size = new System.Drawing.Size(130, 13);
            this.lblBeforeStartPart1.TabIndex = 38;
            this.lblBeforeStartPart1.Text = "Before start, wait between";
            // 
            // txtMinWaitBeforeStart
            // 
            this.txtMinWaitBeforeStart.AccessibleName = "txtMinWaitBeforeStart";
            this.txtMinWaitBeforeStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinWaitBeforeStart.Location = new System.Drawing.Point(141, 3);
            this.txtMinWaitBeforeStart.Name = "txtMinWaitBeforeStart";
            this.txtMinWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
            this.txtMinWaitBeforeStart.TabIndex = 44;
            // 
            // lblBeforeStartPart2
            // 
            this.lblBeforeStartPart2.AccessibleName = "lblBeforeStartPart2";
            this.lblBeforeStartPart2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBeforeStartPart2.AutoSize = true;
            this.lblBeforeStartPart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart2.Location = new System.Drawing.Point(187, 6);
            this.lblBeforeStartPart2.Name = "lblBeforeStartPart2";
            this.lblBeforeStartPart2.Size = new System.Drawing.Size(25, 13);
            this.lblBeforeStartPart2.TabIndex = 40;
            this.lblBeforeStartPart2.Text = "and";
            // 
            // txtMaxWaitBeforeStart
            // 
            this.txtMaxWaitBeforeStart.AccessibleName = "txtMaxWaitBeforeStart";
            this.txtMaxWaitBeforeStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaxWaitBeforeStart.Location = new System.Drawing.Point(218, 3);
            this.txtMaxWaitBeforeStart.Name = "txtMaxWaitBeforeStart";
            this.txtMaxWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
            this.txtMaxWaitBeforeStart.TabIndex = 45;
            // 
            // lblBeforeStartPart3
            // 
            this.lblBeforeStartPart3.AccessibleName = "lblBeforeStartPart3";
            this.lblBeforeStartPart3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBeforeStartPart3.AutoSize = true;
            this.lblBeforeStartPart3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart3.Location = new System.Drawing.Point(264, 6);
            this.lblBeforeStartPart3.Name = "lblBeforeStartPart3";
            this.lblBeforeStartPart3.Size = new System.Drawing.Size(53, 13);
            this.lblBeforeStartPart3.TabIndex = 42;
            this.lblBeforeStartPart3.Text = "second(s)";
            // 
            // lblAfterEndPart1
            // 
            this.lblAfterEndPart1.AccessibleName = "lblAfterEndPart1";
            this.lblAfterEndPart1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblAfterEndPart1.AutoSize = true;
            this.lblAfterEndPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart1.Location = new System.Drawing.Point(3, 32);
            this.lblAfterEndPart1.Name = "lblAfterEndPart1";
            this.lblAfterEndPart1.Size = new System.Drawing.Size(132, 13);
            this.lblAfterEndPart1.TabIndex = 39;
            this.lblAfterEndPart1.Text = "When done, wait between";
            // 
            // txtMinWaitAfterEnd
            // 
            this.txtMinWaitAfterEnd.AccessibleName = "txtMinWaitAfterEnd";
            this.txtMinWaitAfterEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinWaitAfterEnd.Location = new System.Drawing.Point(141, 29);
            this.txtMinWaitAfterEnd.Name = "txtMinWaitAfterEnd";
            this.txtMinWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
            this.txtMinWaitAfterEnd.TabIndex = 46;
            // 
            // lblAfterEndPart2
            // 
            this.lblAfterEndPart2.AccessibleName = "lblAfterEndPart2";
            this.lblAfterEndPart2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAfterEndPart2.AutoSize = true;
            this.lblAfterEndPart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart2.Location = new System.Drawing.Point(187, 32);
            this.lblAfterEndPart2.Name = "lblAfterEndPart2";
            this.lblAfterEndPart2.Size = new System.Drawing.Size(25, 13);
            this.lblAfterEndPart2.TabIndex = 41;
            this.lblAfterEndPart2.Text = "and";
            // 
            // txtMaxWaitAfterEnd
            // 
            this.txtMaxWaitAfterEnd.AccessibleName = "txtMaxWaitAfterEnd";
            this.txtMaxWaitAfterEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaxWaitAfterEnd.Location = new System.Drawing.Point(218, 29);
            this.txtMaxWaitAfterEnd.Name = "txtMaxWaitAfterEnd";
            this.txtMaxWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
            this.txtMaxWaitAfterEnd.TabIndex = 47;
            // 
            // lblAfterEndPart3
            // 
            this.lblAfterEndPart3.AccessibleName = "lblAfterEndPart3";
            this.lblAfterEndPart3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAfterEndPart3.AutoSize = true;
            this.lblAfterEndPart3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart3.Location = new System.Drawing.Point(264, 32);
            this.lblAfterEndPart3.Name = "lblAfterEndPart3";
            this.lblAfterEndPart3.Size = new System.Drawing.Size(53, 13);
            this.lblAfterEndPart3.TabIndex = 43;
            this.lblAfterEndPart3.Text = "second(s)";
            // 
            // OutboundHL7TaskDetailControl
            // 
            this.AccessibleName = "OutboundHL7TaskDetailControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpOutboundHL7Configuration);
            this.Controls.Add(this.tlpWaitConfiguration);
            this.Name = "OutboundHL7TaskDetailControl";
            this.Size = new System.Drawing.Size(707, 636);
            this.tlpOutboundHL7Configuration.ResumeLayout(false);
            this.tlpOutboundHL7Configuration.PerformLayout();
            this.tlpNetworkConnection.ResumeLayout(false);
            this.tlpNetworkConnection.PerformLayout();
            this.flpMessageFormat.ResumeLayout(false);
            this.flpMessageFormat.PerformLayout();
            this.panBottom.ResumeLayout(false);
            this.panBottom.PerformLayout();
            this.panLogsFilePath.ResumeLayout(false);
            this.panLogsFilePath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseLogsFilePath)).EndInit();
            this.flpConnectionAttempts.ResumeLayout(false);
            this.flpConnectionAttempts.PerformLayout();
            this.flpBrowseProfile.ResumeLayout(false);
            this.flpBrowseProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseProfile)).EndInit();
            this.panEncoding.ResumeLayout(false);
            this.panEncoding.PerformLayout();
            this.tlpWaitConfiguration.ResumeLayout(false);
            this.tlpWaitConfiguration.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Owns ctxActions and tipToolTip; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblMessageFormat;
        private Almevan.Shared.UI.Button btnEdit;
        private System.Windows.Forms.CheckBox chkUseDefaultConnection;
        private System.Windows.Forms.RadioButton radUseER7Format;
        private System.Windows.Forms.RadioButton radUseXmlFormat;
        private Almevan.Shared.UI.Button btnGenerateMessage;
        private System.Windows.Forms.Label lblNetworkConnection;
        private Almevan.Shared.UI.LinkLabel btnEditNetworkConnections;
        private Almevan.Shared.UI.CxComboBox cboNetworkConnection;
        private Almevan.Shared.UI.CxComboBox cboSegmentDelimiter;
        private System.Windows.Forms.Label lblSegmentDelimiter;
        private System.Windows.Forms.TableLayoutPanel tlpOutboundHL7Configuration;
        private System.Windows.Forms.Panel panLogsFilePath;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.CheckBox chkLogsEnabled;
        private System.Windows.Forms.TextBox txtLogsFilePath;
        private System.Windows.Forms.Label lblLogsFilePath;
        private System.Windows.Forms.TableLayoutPanel tlpWaitConfiguration;
        private System.Windows.Forms.Label lblBeforeStartPart1;
        private System.Windows.Forms.Label lblAfterEndPart3;
        private System.Windows.Forms.Label lblAfterEndPart1;
        private System.Windows.Forms.Label lblBeforeStartPart3;
        private System.Windows.Forms.TextBox txtMaxWaitAfterEnd;
        private System.Windows.Forms.TextBox txtMinWaitAfterEnd;
        private System.Windows.Forms.Label lblAfterEndPart2;
        private System.Windows.Forms.TextBox txtMaxWaitBeforeStart;
        private System.Windows.Forms.TextBox txtMinWaitBeforeStart;
        private System.Windows.Forms.Label lblBeforeStartPart2;
        private System.Windows.Forms.CheckBox ckLogFileAppend;
        private System.Windows.Forms.Label lblConnectionAttempts;
        private System.Windows.Forms.TextBox txtConnectionAttempts;
        private System.Windows.Forms.FlowLayoutPanel flpMessageFormat;
        private Almevan.Shared.UI.CommonActionButton btnBrowseLogsFilePath;
        /// <summary>
        /// Holds at most one child at a time, placed by AddMessageListControl.
        /// </summary>
        private System.Windows.Forms.Panel panMessageList;
        private System.Windows.Forms.TableLayoutPanel tlpNetworkConnection;
        private System.Windows.Forms.FlowLayoutPanel flpConnectionAttempts;
        private System.Windows.Forms.TextBox txtMessageFreeText;
        private System.Windows.Forms.ContextMenuStrip ctxActions;
        private System.Windows.Forms.CheckBox ckWaitForResponse;
        private System.Windows.Forms.FlowLayoutPanel flpBrowseProfile;
        private System.Windows.Forms.Label lblBrowseProfile;
        private System.Windows.Forms.Label lblBrowseProfileValue;
        private Almevan.Shared.UI.CommonActionButton btnBrowseProfile;
        /// <summary>
        /// Unbound; it is filled in InitializeDisplay and synchronised with LogsFileEncoding
        /// through its KeyUp and SelectedValueChanged handlers.
        /// </summary>
        private Almevan.Shared.UI.CxComboBox cboFileEncoding;
        private System.Windows.Forms.ToolTip tipToolTip;
        private System.Windows.Forms.Panel panEncoding;
        /// <summary>
        /// Bound to the model's Encoding through SelectedEncoding.
        /// </summary>
        private Almevan.Shared.UI.EncodingComboBox cboEncoding;
        private System.Windows.Forms.Label lblEncoding;
        #endregion
    }
}
