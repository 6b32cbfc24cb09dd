/*
 * Provides a WinForms dialog view for sending HL7 messages: the user picks a sending connection,
 * sets connection attempts and "wait for response", and sees sent messages on the left and
 * received messages on the right, one MessageComparisonControl row per entry, stacked in a
 * scrolling panel. The control acts as a passive view. User actions and row requests are raised as
 * public events for the presenter, and the presenter pushes data back through HL7MessageSender,
 * NetworkConnections, PageCount, ShowMessageComparisons and UpdateMessageComparison. Data binding
 * ties the text box, check box and combo box to the current model, and replacing the model
 * rebuilds those bindings. Rows are named by list index so a single row can be refreshed later.
 * The shared horizontal scroll bars move every row's side together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Implements the interface <see cref="IHL7MessageSenderControlView" />
    /// </summary>
    public class HL7MessageSenderControl : GenericDialogControl, IHL7MessageSenderControlView
    {
        #region Private fields

        /// <summary>
        /// Prefix for each row's Name; ShowMessageComparisons appends the list index (for example
        /// "mcc0", "mcc1"), and UpdateMessageComparison looks rows up by the same key, so both must
        /// build it the same way.
        /// </summary>
        private const string MESSAGE_COMPARISON_CONTROL_NAME = "mcc";

        /// <summary>
        /// Receives this view in the constructor and is unregistered in Dispose.
        /// </summary>
        private HL7MessageSenderControlPresenter _presenter;
        /// <summary>
        /// Current model; while it is set, this view is subscribed to its PropertyChanged, and the
        /// bindings in ResetHL7MessageSenderBindings point at it.
        /// </summary>
        private HL7MessageSenderModel _hl7MessageSender;
        /// <summary>
        /// Set to true by CloseHL7MessageSender immediately before CloseForm is called.
        /// </summary>
        private bool _handleClose;

        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageSenderControl" /> class.
        /// </summary>
        /// <param name="presenter">The <see cref="HL7MessageSenderControlPresenter" />.</param>
        public HL7MessageSenderControl(HL7MessageSenderControlPresenter presenter)
        {
            _presenter = presenter;

            // Child controls must exist before InitializeDisplay configures them, and the view is
            // registered with the presenter only after it is fully built.
            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Relays the model's notification unchanged, keeping the model, not this control, as
        /// sender.
        /// </summary>
        private void hl7MessageSender_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnHL7MessageSender_PropertyChanged(sender, e);
        }

        private void btnEditNetworkConnection_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnEditNetworkConnection_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Shows or hides the right-hand (received) side. When checked, the gap column is restored
        /// to 30 px and the right column to 50%. When unchecked, both collapse to 0 px, leaving the
        /// left column as the only percent-sized column, so it gets the remaining width. Every
        /// row's RightPartVisible is then set to match.
        /// </summary>
        private void ckWaitForResponse_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Batches the column style changes into one relayout at ResumeLayout.
                tlpMain.SuspendLayout();

                if (ckWaitForResponse.Checked)
                {
                    tlpMain.ColumnStyles[1].SizeType = SizeType.Absolute;
                    tlpMain.ColumnStyles[1].Width = 30;

                    tlpMain.ColumnStyles[2].SizeType = SizeType.Percent;
                    tlpMain.ColumnStyles[2].Width = 50;

                    // Casts every panel child to MessageComparisonControl; the panel is filled
                    // only with such rows and the placeholder row.
                    foreach (MessageComparisonControl ctrl in panComparisons.Controls)
                        ctrl.RightPartVisible = true;
                }
                else
                {
                    tlpMain.ColumnStyles[1].SizeType = SizeType.Absolute;
                    tlpMain.ColumnStyles[1].Width = 0;

                    tlpMain.ColumnStyles[2].SizeType = SizeType.Absolute;
                    tlpMain.ColumnStyles[2].Width = 0;

                    foreach (MessageComparisonControl ctrl in panComparisons.Controls)
                        ctrl.RightPartVisible = false;
                }

                tlpMain.ResumeLayout();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Keeps a single selection. The previous row is deselected and the sender row selected.
        /// This handler is detached around each Selected assignment so the row's own
        /// SelectedChanged cannot re-enter it. A sender that is not a MessageComparisonControl
        /// leaves no selection, which disables Send Selected.
        /// </summary>
        private void messageComparisonControl_SelectedChanged(object sender, MessageComparisonEventArgs e)
        {
            try
            {
                if (SelectedMessageComparison != null)
                {
                    SelectedMessageComparison.SelectedChanged -= messageComparisonControl_SelectedChanged;
                    SelectedMessageComparison.Selected = false;
                    SelectedMessageComparison.SelectedChanged += messageComparisonControl_SelectedChanged;
                }

                SelectedMessageComparison = sender as MessageComparisonControl;
                if (SelectedMessageComparison != null)
                {
                    SelectedMessageComparison.SelectedChanged -= messageComparisonControl_SelectedChanged;
                    SelectedMessageComparison.Selected = true;
                    SelectedMessageComparison.SelectedChanged += messageComparisonControl_SelectedChanged;
                }

                btnSendSelected.Enabled = (SelectedMessageComparison != null);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Makes the wheel over any row scroll the whole panel. Delta is subtracted and the result
        /// clamped, e.g. Value 200 with Delta 120 gives 80, and Value 50 with Delta 120 gives -70,
        /// clamped to Minimum.
        /// </summary>
        private void messageComparisonControl_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                int scrollValue = panComparisons.VerticalScroll.Value - e.Delta;
                if (scrollValue < panComparisons.VerticalScroll.Minimum)
                    scrollValue = panComparisons.VerticalScroll.Minimum;
                else if (scrollValue > panComparisons.VerticalScroll.Maximum)
                    scrollValue = panComparisons.VerticalScroll.Maximum;

                // Skips the assignment when clamping leaves the position unchanged.
                if (scrollValue != panComparisons.VerticalScroll.Value)
                    panComparisons.VerticalScroll.Value = panComparisons.VerticalScroll.Value = scrollValue;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void messageComparisonControl_ToolTip_Needed(object sender, MessageComparisonToolTipNeededEventArgs e)
        {
            OnMessageComparison_ToolTip_Needed(e);
        }

        private void messageComparisonControl_Actions_Needed(object sender, MessageComparisonActionsNeededEventArgs e)
        {
            OnMessageComparison_Actions_Needed(e);
        }
        private void messageComparisonControl_LeftDrag_Drop(object sender, LibraryDragDropEventArgs e)
        {
            OnMessageComparison_Drag_Drop(e);
        }

        private void messageComparisonControl_Text_Changed(object sender, MessageComparisonTextChangedEventArgs e)
        {
            OnMessageComparison_Text_Changed(e);
        }

        /// <summary>
        /// Pushes the left bar's new position to the left side of every row.
        /// </summary>
        private void hsbSentMessage_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                ScrollMessagesHorizontally(e.NewValue, MessageComparisonSide.Left);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        /// <summary>
        /// Pushes the right bar's new position to the right side of every row.
        /// </summary>
        private void hsbReceivedMessage_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                ScrollMessagesHorizontally(e.NewValue, MessageComparisonSide.Right);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void pagPages_Page_SelectionChanged(object sender, PageSelectionChangedEventArgs e)
        {
            OnPage_SelectionChanged(e);
        }

        /// <summary>
        /// Sends the entry behind the selected row, wrapped in ObjectEventArgs; does nothing when
        /// no row is selected.
        /// </summary>
        private void btnSendSelected_Click(object sender, EventArgs e)
        {
            try
            {
                if (SelectedMessageComparison != null)
                    OnSendSelected_Clicked(new ObjectEventArgs(SelectedMessageComparison.MessageComparisonEntry));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        private void btnSendAll_Click(object sender, EventArgs e)
        {
            OnSendAll_Clicked(EventArgs.Empty);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            OnClose_Clicked(EventArgs.Empty);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets or sets the <see cref="HL7MessageSenderModel" />.
        /// </summary>
        /// <value>
        /// The <see cref="HL7MessageSenderModel" />.
        /// </value>
        public HL7MessageSenderModel HL7MessageSender
        {
            get
            {
                return _hl7MessageSender;
            }
            set
            {
                // Detaches from the old model first so it can no longer raise events into this
                // view; the bindings are rebuilt before the new model is subscribed.
                if (_hl7MessageSender != null)
                    _hl7MessageSender.PropertyChanged -= hl7MessageSender_PropertyChanged;

                _hl7MessageSender = value;
                ResetHL7MessageSenderBindings();

                if (_hl7MessageSender != null)
                    _hl7MessageSender.PropertyChanged += hl7MessageSender_PropertyChanged;
            }
        }

        /// <summary>
        /// The getter returns the name-sorted copy made in the setter, not the caller's list, and
        /// returns null after a null or empty list was set.
        /// </summary>
        public List<NetworkConnection> NetworkConnections
        {
            get
            {
                return cboNetworkConnection.DataSource as List<NetworkConnection>;
            }
            set
            {
                // The SelectedValue binding is removed before the item list is replaced and added
                // again afterwards, so it binds against the new items.
                ClearNetworkConnectionsBinding();

                cboNetworkConnection.DataSource = null;

                if (value != null && value.Count > 0)
                {
                    // Items are shown by Name, and Id is the value the binding writes to the
                    // model's SelectedConnection.
                    cboNetworkConnection.DisplayMember = "Name";
                    cboNetworkConnection.ValueMember = "Id";
                    cboNetworkConnection.DataSource = value.OrderBy(entry => entry.Name).ToList();
                }

                AddNetworkConnectionsBinding();
            }
        }

        /// <summary>
        /// The pager is shown only for more than one page, e.g. 1 hides it and 2 shows it.
        /// </summary>
        public int PageCount
        {
            get
            {
                return pagPages.TotalPage;
            }
            set
            {
                pagPages.TotalPage = value;
                pagPages.Visible = (value > 1);
            }
        }
        public int SelectedPage { get { return pagPages.CurrentPage; } }

        /// <summary>
        /// Sets the messages on the screen.
        /// </summary>
        /// <param name="messageComparisons">The messages to show.</param>
        public void ShowMessageComparisons(List<HL7MessageComparisonEntry> messageComparisons)
        {
            // The old rows are disposed here, so the selection reference and Send Selected are
            // reset with them.
            ClearMessageComparisonControls();
            SelectedMessageComparison = null;
            btnSendSelected.Enabled = false;

            panComparisons.SuspendLayout();

            if (messageComparisons != null)
            {
                for (int index = messageComparisons.Count - 1; index >= 0; index--)
                {
                    HL7MessageComparisonEntry messageComparison = messageComparisons[index];

                    MessageComparisonControl messageComparisonControl = new MessageComparisonControl()
                    {
                        Dock = DockStyle.Top,
                        MessageComparisonEntry = messageComparison,
                        Name = MESSAGE_COMPARISON_CONTROL_NAME + index.ToString(),
                        RightReadOnly = true
                    };

                    // Build the rich text boxes
                    if (messageComparison.MessageParts1 == null)
                    {
                        // Stores the rendered parts for the first message on the entry so later
                        // calls skip WriteMessages for it.
                        messageComparison.MessageParts1 = new List<StringPart>();
                        HL7MessageComparatorWriter.WriteMessages(messageComparison.Message1, null, null, messageComparison.MessageParts1, null);
                    }
                    if (messageComparison.MessageParts2 == null)
                    {
                        // Same as above for the second message, passed in the second argument
                        // position with its parts list in the fifth.
                        messageComparison.MessageParts2 = new List<StringPart>();
                        HL7MessageComparatorWriter.WriteMessages(null, messageComparison.Message2, null, null, messageComparison.MessageParts2);
                    }

                    // Write the messages on their side
                    messageComparisonControl.WriteStringParts1(messageComparison.MessageParts1);
                    messageComparisonControl.WriteStringParts2(messageComparison.MessageParts2);

                    // Rows are wired before being added so no events from them are missed.
                    RegisterMessageComparisonControlEvents(messageComparisonControl);

                    panComparisons.Controls.Add(messageComparisonControl);

                    hsbSentMessage.Maximum = Math.Max(hsbSentMessage.Maximum, messageComparisonControl.GetLeftMessageWidth());
                    hsbReceivedMessage.Maximum = Math.Max(hsbReceivedMessage.Maximum, messageComparisonControl.GetRightMessageWidth());
                }
            }

            // The placeholder is reused rather than recreated; it was detached and kept undisposed
            // by ClearMessageComparisonControls, so its events are registered again here.
            if (panComparisons.Controls.Count == 0)
            {
                RegisterMessageComparisonControlEvents(mccNoMessagesComparison);
                mccNoMessagesComparison.Dock = DockStyle.Fill;
                panComparisons.Controls.Add(mccNoMessagesComparison);
            }

            // A bar stays disabled until some row reports a width above zero.
            hsbSentMessage.Enabled = (hsbSentMessage.Maximum > 0);
            hsbReceivedMessage.Enabled = (hsbReceivedMessage.Maximum > 0);

            panComparisons.ResumeLayout();
        }

        /// <summary>
        /// Refreshes one row in place, found by the same "mcc" plus index name used in
        /// ShowMessageComparisons. If no row has that name, for example while the placeholder is
        /// shown, nothing happens. Parts are rebuilt only when they are null, so a caller wanting
        /// new text must clear them first.
        /// </summary>
        public void UpdateMessageComparison(HL7MessageComparisonEntry messageComparison, int index)
        {
            MessageComparisonControl messageComparisonControl = panComparisons.Controls[MESSAGE_COMPARISON_CONTROL_NAME + index.ToString()] as MessageComparisonControl;
            if (messageComparisonControl != null)
            {
                // Build the rich text boxes
                if (messageComparison.MessageParts1 == null)
                {
                    messageComparison.MessageParts1 = new List<StringPart>();
                    HL7MessageComparatorWriter.WriteMessages(messageComparison.Message1, null, null, messageComparison.MessageParts1, null);
                }
                if (messageComparison.MessageParts2 == null)
                {
                    messageComparison.MessageParts2 = new List<StringPart>();
                    HL7MessageComparatorWriter.WriteMessages(null, messageComparison.Message2, null, null, messageComparison.MessageParts2);
                }

                // Write the messages on their side
                messageComparisonControl.WriteStringParts1(messageComparison.MessageParts1);
                messageComparisonControl.WriteStringParts2(messageComparison.MessageParts2);

                // Widths can only widen the scroll ranges here, matching ShowMessageComparisons.
                hsbSentMessage.Maximum = Math.Max(hsbSentMessage.Maximum, messageComparisonControl.GetLeftMessageWidth());
                hsbReceivedMessage.Maximum = Math.Max(hsbReceivedMessage.Maximum, messageComparisonControl.GetRightMessageWidth());

                hsbSentMessage.Enabled = (hsbSentMessage.Maximum > 0);
                hsbReceivedMessage.Enabled = (hsbReceivedMessage.Maximum > 0);
            }
        }

        /// <summary>
        /// Flag is set before CloseForm so it is already true while the form closes.
        /// </summary>
        public void CloseHL7MessageSender()
        {
            _handleClose = true;
            CloseForm();
        }
        public NetworkConnectionEditorPresenter ShowNetworkConnectionEditor()
        {
            // Passes the top-level form and the application's default outbound connection id, and
            // returns the editor's presenter to the caller.
            return Almevan.Shared.UI.NavigationManager.Instance.ShowNetworkConnectionEditor(TopForm, ApplicationContext.Instance.DefaultOutboundNetworkConnectionId);
        }

        #endregion

        #region Events

        #region HL7MessageSender_PropertyChanged

        /// <summary>
        /// The <see cref="EventHandler{System.ComponentModel.PropertyChangedEventArgs}"/> instance containing the event data.
        /// </summary>
        public event EventHandler<System.ComponentModel.PropertyChangedEventArgs> HL7MessageSender_PropertyChanged;
        /// <summary>
        /// Raises the <see cref="E:HL7MessageSender_PropertyChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing event data.</param>
        protected void OnHL7MessageSender_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each raiser below checks for subscribers first, since raising an event with none
            // attached would throw.
            if (HL7MessageSender_PropertyChanged != null)
                HL7MessageSender_PropertyChanged(sender, e);
        }

        #endregion

        #region EditNetworkConnection_Clicked

        /// <summary>
        /// The <see cref="EventHandler{EventArgs}"/> instance map to handle the event.
        /// </summary>
        public event EventHandler<EventArgs> EditNetworkConnection_Clicked;
        /// <summary>
        /// Raises the <see cref="E:EditNetworkConnection_Clicked" /> event.
        /// </summary>
        protected void OnEditNetworkConnection_Clicked(EventArgs e)
        {
            if (EditNetworkConnection_Clicked != null)
                EditNetworkConnection_Clicked(this, e);
        }

        #endregion
        #region MessageComparison_ToolTip_Needed

        /// <summary>
        /// The <see cref="EventHandler{MessageComparisonToolTipNeededEventArgs}"/> instance map to handle the event.
        /// </summary>
        public event EventHandler<MessageComparisonToolTipNeededEventArgs> MessageComparison_ToolTip_Needed;
        /// <summary>
        /// The row's args object is forwarded as is, so anything handlers set on it is seen by the
        /// row that asked.
        /// </summary>
        protected void OnMessageComparison_ToolTip_Needed(MessageComparisonToolTipNeededEventArgs e)
        {
            if (MessageComparison_ToolTip_Needed != null)
                MessageComparison_ToolTip_Needed(this, e);
        }

        #endregion
        #region MessageComparison_Actions_Needed

        public event EventHandler<MessageComparisonActionsNeededEventArgs> MessageComparison_Actions_Needed;

        /// <summary>
        /// Forwards the row's actions request with the same args object, as for tooltips.
        /// </summary>
        protected void OnMessageComparison_Actions_Needed(MessageComparisonActionsNeededEventArgs e)
        {
            if (MessageComparison_Actions_Needed != null)
                MessageComparison_Actions_Needed(this, e);
        }

        #endregion
        #region MessageComparison_Drag_Drop

        public event EventHandler<LibraryDragDropEventArgs> MessageComparison_Drag_Drop;

        /// <summary>
        /// Forwards a drop on a row's left side with the original args.
        /// </summary>
        protected void OnMessageComparison_Drag_Drop(LibraryDragDropEventArgs e)
        {
            if (MessageComparison_Drag_Drop != null)
                MessageComparison_Drag_Drop(this, e);
        }

        #endregion
        #region MessageComparison_Text_Changed

        /// <summary>
        /// The <see cref="EventHandler{MessageComparisonTextChangedEventArgs}"/> instance map to handle the event.
        /// </summary>
        public event EventHandler<MessageComparisonTextChangedEventArgs> MessageComparison_Text_Changed;
        /// <summary>
        /// Forwards a row's text change with the original args.
        /// </summary>
        protected void OnMessageComparison_Text_Changed(MessageComparisonTextChangedEventArgs e)
        {
            if (MessageComparison_Text_Changed != null)
                MessageComparison_Text_Changed(this, e);
        }

        #endregion

        #region Page_SelectionChanged

        /// <summary>
        /// The <see cref="EventHandler{PageSelectionChangedEventArgs}"/> instance map to handle the event.
        /// </summary>
        public event EventHandler<PageSelectionChangedEventArgs> Page_SelectionChanged;
        /// <summary>
        /// Raises the <see cref="Page_SelectionChanged" /> event.
        /// </summary>
        protected void OnPage_SelectionChanged(PageSelectionChangedEventArgs e)
        {
            if (Page_SelectionChanged != null)
                Page_SelectionChanged(this, e);
        }
        #endregion

        #region SendSelected_Clicked

        /// <summary>
        /// The <see cref="EventHandler{ObjectEventArgs}"/> instance map to handle the event.
        /// </summary>
        public event EventHandler<ObjectEventArgs> SendSelected_Clicked;
        /// <summary>
        /// Raises the <see cref="SendSelected_Clicked" /> event.
        /// </summary>
        protected void OnSendSelected_Clicked(ObjectEventArgs e)
        {
            if (SendSelected_Clicked != null)
                SendSelected_Clicked(this, e);
        }
        #endregion
        #region SendAll_Clicked

        /// <summary>
        /// The <see cref="EventHandler{EventArgs}"/> instance containing the event data.
        /// </summary>
        public event EventHandler<EventArgs> SendAll_Clicked;
        /// <summary>
        /// Raises the <see cref="E:SendAll_Clicked" /> event.
        /// </summary>
        protected void OnSendAll_Clicked(EventArgs e)
        {
            if (SendAll_Clicked != null)
                SendAll_Clicked(this, e);
        }

        #endregion

        #region Close_Clicked

        /// <summary>
        /// The <see cref="EventHandler{EventArgs}"/> instance map to handle the event.
        /// </summary>
        public event EventHandler<EventArgs> Close_Clicked;
        /// <summary>
        /// Raises the <see cref="Close_Clicked" /> event.
        /// </summary>
        protected void OnClose_Clicked(EventArgs e)
        {
            if (Close_Clicked != null)
                Close_Clicked(this, e);
        }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// The row currently selected, or null; btnSendSelected.Enabled is kept equal to its being
        /// non-null.
        /// </summary>
        private MessageComparisonControl SelectedMessageComparison { get; set; }

        /// <summary>
        /// Starting state: scroll bars empty and disabled, nothing to send, and PageCount 1, which
        /// replaces the designer's TotalPage and hides the pager.
        /// </summary>
        private void InitializeDisplay()
        {
            hsbSentMessage.Maximum = 0;
            hsbSentMessage.Enabled = false;
            hsbReceivedMessage.Maximum = 0;
            hsbReceivedMessage.Enabled = false;

            btnSendSelected.Enabled = false;

            PageCount = 1;
        }

        /// <summary>
        /// Returns the panel's vertical position and both horizontal bars to zero.
        /// </summary>
        private void ResetScrollBars()
        {
            panComparisons.VerticalScroll.Value = 0;
            hsbSentMessage.Value = 0;
            hsbReceivedMessage.Value = 0;
        }


        private void ClearNetworkConnectionsBinding()
        {
            cboNetworkConnection.DataBindings.Clear();
        }
        /// <summary>
        /// Two-way binding with OnPropertyChanged, so a combo selection reaches the model
        /// immediately; no binding exists without a model.
        /// </summary>
        private void AddNetworkConnectionsBinding()
        {
            if (HL7MessageSender != null)
                cboNetworkConnection.DataBindings.Add("SelectedValue", HL7MessageSender, "SelectedConnection", false, DataSourceUpdateMode.OnPropertyChanged);
        }
        private void ClearHL7MessageSenderBindings()
        {
            txtConnectionAttempts.DataBindings.Clear();
            ckWaitForResponse.DataBindings.Clear();
        }
        /// <summary>
        /// Used whenever the model changes: the text box and check box are bound to the new model,
        /// and the combo binding is rebuilt against it.
        /// </summary>
        private void ResetHL7MessageSenderBindings()
        {
            ClearHL7MessageSenderBindings();

            if (HL7MessageSender != null)
            {
                txtConnectionAttempts.DataBindings.Add("Text", HL7MessageSender, "ConnectionAttempts", false, DataSourceUpdateMode.OnPropertyChanged);
                ckWaitForResponse.DataBindings.Add("Checked", HL7MessageSender, "WaitForResponse", false, DataSourceUpdateMode.OnPropertyChanged);
            }

            ClearNetworkConnectionsBinding();
            AddNetworkConnectionsBinding();
        }

        /// <summary>
        /// Disposing a control removes it from its parent, so a snapshot list is iterated. The
        /// placeholder is detached but not disposed, because ShowMessageComparisons reuses it.
        /// </summary>
        private void ClearMessageComparisonControls()
        {
            panComparisons.SuspendLayout();

            foreach (MessageComparisonControl ctrl in panComparisons.Controls.OfType<MessageComparisonControl>().ToList())
            {
                UnregisterMessageComparisonControlEvents(ctrl);
                if (ctrl != mccNoMessagesComparison)
                    ctrl.Dispose();
            }

            panComparisons.Controls.Clear();

            panComparisons.ResumeLayout();
        }

        /// <summary>
        /// Must stay symmetric with UnregisterMessageComparisonControlEvents so that rows are
        /// released cleanly.
        /// </summary>
        private void RegisterMessageComparisonControlEvents(MessageComparisonControl messageComparisonControl)
        {
            messageComparisonControl.SelectedChanged += messageComparisonControl_SelectedChanged;
            messageComparisonControl.MouseWheel += messageComparisonControl_MouseWheel;
            messageComparisonControl.ToolTip_Needed += messageComparisonControl_ToolTip_Needed;
            messageComparisonControl.Actions_Needed += messageComparisonControl_Actions_Needed;
            messageComparisonControl.LeftDrag_Drop += messageComparisonControl_LeftDrag_Drop;
            messageComparisonControl.Text_Changed += messageComparisonControl_Text_Changed;
        }

        private void UnregisterMessageComparisonControlEvents(MessageComparisonControl messageComparisonControl)
        {
            messageComparisonControl.SelectedChanged -= messageComparisonControl_SelectedChanged;
            messageComparisonControl.MouseWheel -= messageComparisonControl_MouseWheel;
            messageComparisonControl.ToolTip_Needed -= messageComparisonControl_ToolTip_Needed;
            messageComparisonControl.Actions_Needed -= messageComparisonControl_Actions_Needed;
            messageComparisonControl.LeftDrag_Drop -= messageComparisonControl_LeftDrag_Drop;
            messageComparisonControl.Text_Changed -= messageComparisonControl_Text_Changed;
        }

        /// <summary>
        /// Each row gets the bar value plus one, e.g. a bar at 40 sets rows to 41.
        /// </summary>
        private void ScrollMessagesHorizontally(int scrollValue, MessageComparisonSide messageComparisonSide)
        {
            foreach (MessageComparisonControl ctrl in panComparisons.Controls)
            {
                if (messageComparisonSide == MessageComparisonSide.Left)
                    ctrl.SetLeftHorizontalScrollValue(scrollValue + 1);
                else if (messageComparisonSide == MessageComparisonSide.Right)
                    ctrl.SetRightHorizontalScrollValue(scrollValue + 1);
            }
        }
        #endregion

        #region Clean-up

        /// <summary>
        /// Detaches bindings, rows, control handlers, the model and the presenter. Any exception in
        /// that cleanup is swallowed so that components and the base class are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearHL7MessageSenderBindings();
                    ClearNetworkConnectionsBinding();

                    ClearMessageComparisonControls();

                    btnEditNetworkConnection.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnEditNetworkConnection_LinkClicked);

                    ckWaitForResponse.CheckedChanged -= ckWaitForResponse_CheckedChanged;

                    hsbSentMessage.Scroll -= hsbSentMessage_Scroll;
                    hsbReceivedMessage.Scroll -= hsbReceivedMessage_Scroll;

                    pagPages.Page_SelectionChanged -= pagPages_Page_SelectionChanged;

                    btnSendSelected.Click -= btnSendSelected_Click;
                    btnSendAll.Click -= btnSendAll_Click;
                    btnClose.Click -= btnClose_Click;

                    if (_hl7MessageSender != null)
                        _hl7MessageSender.PropertyChanged -= hl7MessageSender_PropertyChanged;

                    if (_presenter != null)
                        _presenter.UnregisterView();
                }
                catch
                {
                }

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Generated code

        /// <summary>
        /// Container for designer components, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tlpMain;
        private Almevan.Shared.UI.Button btnClose;
        private Almevan.Shared.UI.Button btnSendAll;
        private Label lblSentMessage;
        private TableLayoutPanel tlpNetworkConnection;
        private Label lblNetworkConnection;
        private CxComboBox cboNetworkConnection;
        private Almevan.Shared.UI.LinkLabel btnEditNetworkConnection;
        private Label lblReceivedMessage;
        private Panel panComparisons;
        private HScrollBar hsbSentMessage;
        private HScrollBar hsbReceivedMessage;
        private PageControl pagPages;
        private MessageComparisonControl mccNoMessagesComparison;
        private Panel panSeparator;
        private Label lblConnectionAttempts;
        private TextBox txtConnectionAttempts;
        private CheckBox ckWaitForResponse;
        private Almevan.Shared.UI.Button btnSendSelected;

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. tlpMain has three columns (left 50%, a 30 px gap, right 50%) and five
        /// rows; ckWaitForResponse_CheckedChanged addresses the gap and right columns by index 1
        /// and 2, so their order matters. The designer's TotalPage of 1234 is replaced in
        /// InitializeDisplay.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblSentMessage = new System.Windows.Forms.Label();
            this.lblReceivedMessage = new System.Windows.Forms.Label();
            this.panComparisons = new System.Windows.Forms.Panel();
            this.mccNoMessagesComparison = new Almevan.Shared.HL7.UI.MessageComparisonControl();
            this.hsbSentMessage = new System.Windows.Forms.HScrollBar();
            this.hsbReceivedMessage = new System.Windows.Forms.HScrollBar();
            this.panSeparator = new System.Windows.Forms.Panel();
            this.pagPages = new Almevan.Shared.UI.PageControl();
            this.btnClose = new Almevan.Shared.UI.Button();
            this.btnSendAll = new Almevan.Shared.UI.Button();
            this.tlpNetworkConnection = new System.Windows.Forms.TableLayoutPanel();
            this.lblNetworkConnection = new System.Windows.Forms.Label();
            this.cboNetworkConnection = new Almevan.Shared.UI.CxComboBox();
            this.btnEditNetworkConnection = new Almevan.Shared.UI.LinkLabel();
            this.lblConnectionAttempts = new System.Windows.Forms.Label();
            this.txtConnectionAttempts = new System.Windows.Forms.TextBox();
            this.ckWaitForResponse = new System.Windows.Forms.CheckBox();
            this.btnSendSelected = new Almevan.Shared.UI.Button();
            this.tlpMain.SuspendLayout();
            this.panComparisons.SuspendLayout();
            this.tlpNetworkConnection.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AccessibleName = "tlpMain";
            this.tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpMain.ColumnCount = 3;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Controls.Add(this.lblSentMessage, 0, 0);
            this.tlpMain.Controls.Add(this.lblReceivedMessage, 2, 0);
            this.tlpMain.Controls.Add(this.panComparisons, 0, 2);
            this.tlpMain.Controls.Add(this.hsbSentMessage, 0, 3);
            this.tlpMain.Controls.Add(this.hsbReceivedMessage, 2, 3);
            this.tlpMain.Controls.Add(this.panSeparator, 0, 1);
            this.tlpMain.Controls.Add(this.pagPages, 0, 4);
            this.tlpMain.Location = new System.Drawing.Point(3, 91);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 5;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(778, 409);
            this.tlpMain.TabIndex = 3;
            // 
            // lblSentMessage
            // 
            this.lblSentMessage.AccessibleName = "lblSentMessage";
            this.lblSentMessage.AutoSize = true;
            this.lblSentMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblSentMessage.Location = new System.Drawing.Point(3, 0);
            this.lblSentMessage.Name = "lblSentMessage";
            this.lblSentMessage.Size = new System.Drawing.Size(120, 20);
            this.lblSentMessage.TabIndex = 0;
            this.lblSentMessage.Text = "Sent Messages";
            // 
            // lblReceivedMessage
            // 
            this.lblReceivedMessage.AccessibleName = "lblReceivedMessage";
            this.lblReceivedMessage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblReceivedMessage.AutoSize = true;
            this.lblReceivedMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblReceivedMessage.Location = new System.Drawing.Point(407, 0);
            this.lblReceivedMessage.Name = "lblReceivedMessage";
            this.lblReceivedMessage.Size = new System.Drawing.Size(152, 20);
            this.lblReceivedMessage.TabIndex = 1;
            this.lblReceivedMessage.Text = "Received Messages";
            // 
            // panComparisons
            // 
            this.panComparisons.AccessibleName = "panComparisons";
            this.panComparisons.AutoScroll = true;
            this.tlpMain.SetColumnSpan(this.panComparisons, 3);
            this.panComparisons.Controls.Add(this.mccNoMessagesComparison);
            this.panComparisons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panComparisons.Location = new System.Drawing.Point(0, 27);
            this.panComparisons.Margin = new System.Windows.Forms.Padding(0);
            this.panComparisons.Name = "panComparisons";
            this.panComparisons.Size = new System.Drawing.Size(778, 338);
            this.panComparisons.TabIndex = 2;
            // 
            // mccNoMessagesComparison
            // 
            this.mccNoMessagesComparison.AccessibleName = "mccNoMessagesComparison";
            this.mccNoMessagesComparison.AfterSizeChangedEnabled = false;
            this.mccNoMessagesComparison.DifferenceCount = 0;
            this.mccNoMessagesComparison.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mccNoMessagesComparison.LeftReadOnly = true;
            this.mccNoMessagesComparison.Location = new System.Drawing.Point(0, 0);
            this.mccNoMessagesComparison.Margin = new System.Windows.Forms.Padding(0);
            this.mccNoMessagesComparison.MessageComparisonEntry = null;
            this.mccNoMessagesComparison.MinimumSize = new System.Drawing.Size(0, 50);
            this.mccNoMessagesComparison.Name = "mccNoMessagesComparison";
            this.mccNoMessagesComparison.Padding = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.mccNoMessagesComparison.RightPartVisible = true;
            this.mccNoMessagesComparison.RightReadOnly = true;
            this.mccNoMessagesComparison.Selected = false;
            this.mccNoMessagesComparison.Size = new System.Drawing.Size(778, 338);
            this.mccNoMessagesComparison.TabIndex = 0;
            // 
            // hsbSentMessage
            // 
            this.hsbSentMessage.AccessibleName = "hsbSentMessage";
            this.hsbSentMessage.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.hsbSentMessage.Location = new System.Drawing.Point(0, 365);
            this.hsbSentMessage.Name = "hsbSentMessage";
            this.hsbSentMessage.Size = new System.Drawing.Size(374, 17);
            this.hsbSentMessage.TabIndex = 3;
            this.hsbSentMessage.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsbSentMessage_Scroll);
            // 
            // hsbReceivedMessage
            // 
            this.hsbReceivedMessage.AccessibleName = "hsbReceivedMessage";
            this.hsbReceivedMessage.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.hsbReceivedMessage.Location = new System.Drawing.Point(404, 365);
            this.hsbReceivedMessage.Name = "hsbReceivedMessage";
            this.hsbReceivedMessage.Size = new System.Drawing.Size(374, 17);
            this.hsbReceivedMessage.TabIndex = 4;
            this.hsbReceivedMessage.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsbReceivedMessage_Scroll);
            // 
            // panSeparator
            // 
            this.panSeparator.AccessibleName = "panSeparator";
            this.panSeparator.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panSeparator.BackColor = System.Drawing.Color.DarkGray;
            this.tlpMain.SetColumnSpan(this.panSeparator, 3);
            this.panSeparator.Location = new System.Drawing.Point(0, 23);
            this.panSeparator.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.panSeparator.Name = "panSeparator";
            this.panSeparator.Size = new System.Drawing.Size(778, 1);
            this.panSeparator.TabIndex = 53;

            // 
            // pagPages
            // 
            this.pagPages.AccessibleName = "pagPages";
            this.pagPages.AfterSizeChangedEnabled = false;
            this.pagPages.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pagPages.BackColor = System.Drawing.Color.White;
            this.tlpMain.SetColumnSpan(this.pagPages, 3);
            this.pagPages.CurrentPage = 1;
            this.pagPages.Location = new System.Drawing.Point(3, 385);
            this.pagPages.Name = "pagPages";
            this.pagPages.PageLabel = "Page";
            this.pagPages.Size = new System.Drawing.Size(772, 21);
            this.pagPages.TabIndex = 52;
            this.pagPages.TotalPage = 1234;
            this.pagPages.Page_SelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.PageSelectionChangedEventArgs>(this.pagPages_Page_SelectionChanged);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "btnClose";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(706, 511);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSendAll
            // 
            this.btnSendAll.AccessibleName = "btnSendAll";
            this.btnSendAll.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendAll.Location = new System.Drawing.Point(106, 511);
            this.btnSendAll.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
            this.btnSendAll.Name = "btnSendAll";
            this.btnSendAll.Size = new System.Drawing.Size(75, 23);
            this.btnSendAll.TabIndex = 5;
            this.btnSendAll.Text = "Send All";
            this.btnSendAll.UseVisualStyleBackColor = true;
            this.btnSendAll.Click += new System.EventHandler(this.btnSendAll_Click);
            // 
            // tlpNetworkConnection
            // 
            this.tlpNetworkConnection.AccessibleName = "tlpNetworkConnection";
            this.tlpNetworkConnection.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpNetworkConnection.ColumnCount = 3;
            this.tlpNetworkConnection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpNetworkConnection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNetworkConnection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpNetworkConnection.Controls.Add(this.lblNetworkConnection, 0, 0);
            this.tlpNetworkConnection.Controls.Add(this.cboNetworkConnection, 1, 0);
            this.tlpNetworkConnection.Controls.Add(this.btnEditNetworkConnection, 2, 0);
            this.tlpNetworkConnection.Controls.Add(this.lblConnectionAttempts, 0, 1);
            this.tlpNetworkConnection.Controls.Add(this.txtConnectionAttempts, 1, 1);
            this.tlpNetworkConnection.Controls.Add(this.ckWaitForResponse, 1, 2);
            this.tlpNetworkConnection.Location = new System.Drawing.Point(3, 0);
            this.tlpNetworkConnection.Margin = new System.Windows.Forms.Padding(0);
            this.tlpNetworkConnection.Name = "tlpNetworkConnection";
            this.tlpNetworkConnection.RowCount = 3;
            this.tlpNetworkConnection.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkConnection.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkConnection.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkConnection.Size = new System.Drawing.Size(778, 76);
            this.tlpNetworkConnection.TabIndex = 51;
            // 
            // lblNetworkConnection
            // 
            this.lblNetworkConnection.AccessibleName = "lblNetworkConnection";
            this.lblNetworkConnection.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNetworkConnection.AutoSize = true;
            this.lblNetworkConnection.Location = new System.Drawing.Point(5, 5);
            this.lblNetworkConnection.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblNetworkConnection.Name = "lblNetworkConnection";
            this.lblNetworkConnection.Size = new System.Drawing.Size(105, 13);
            this.lblNetworkConnection.TabIndex = 26;
            this.lblNetworkConnection.Text = "Sending connection:";
            // 
            // cboNetworkConnection
            // 
            this.cboNetworkConnection.AccessibleName = "cboNetworkConnection";
            this.cboNetworkConnection.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboNetworkConnection.DisplayMember = "Name";
            this.cboNetworkConnection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboNetworkConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNetworkConnection.FormattingEnabled = true;
            this.cboNetworkConnection.Location = new System.Drawing.Point(116, 3);
            this.cboNetworkConnection.Name = "cboNetworkConnection";
            this.cboNetworkConnection.Size = new System.Drawing.Size(544, 21);
            this.cboNetworkConnection.TabIndex = 28;
            this.cboNetworkConnection.ValueMember = "Id";
            // 
            // btnEditNetworkConnection
            // 
            this.btnEditNetworkConnection.AccessibleName = "btnEditNetworkConnection";
            this.btnEditNetworkConnection.ActiveLinkColor = System.Drawing.Color.FromArgb(((int) (((byte) (144)))), ((int) (((byte) (180)))), ((int) (((byte) (62)))));
            this.btnEditNetworkConnection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnEditNetworkConnection.AutoSize = true;
            this.btnEditNetworkConnection.DisabledLinkColor = System.Drawing.Color.FromArgb(((int) (((byte) (208)))), ((int) (((byte) (202)))), ((int) (((byte) (194)))));
            this.btnEditNetworkConnection.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnEditNetworkConnection.LinkColor = System.Drawing.Color.FromArgb(((int) (((byte) (22)))), ((int) (((byte) (116)))), ((int) (((byte) (178)))));
            this.btnEditNetworkConnection.Location = new System.Drawing.Point(666, 7);
            this.btnEditNetworkConnection.Name = "btnEditNetworkConnection";
            this.btnEditNetworkConnection.Size = new System.Drawing.Size(109, 13);
            this.btnEditNetworkConnection.TabIndex = 27;
            this.btnEditNetworkConnection.TabStop = true;
            this.btnEditNetworkConnection.Text = "Network Connections";
            this.btnEditNetworkConnection.VisitedLinkColor = System.Drawing.Color.FromArgb(((int) (((byte) (51)))), ((int) (((byte) (153)))), ((int) (((byte) (255)))));
            this.btnEditNetworkConnection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnEditNetworkConnection_LinkClicked);
            // 
            // lblConnectionAttempts
            // 
            this.lblConnectionAttempts.AccessibleName = "lblConnectionAttempts";
            this.lblConnectionAttempts.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblConnectionAttempts.AutoSize = true;
            this.lblConnectionAttempts.Location = new System.Drawing.Point(3, 33);
            this.lblConnectionAttempts.Name = "lblConnectionAttempts";
            this.lblConnectionAttempts.Size = new System.Drawing.Size(107, 13);
            this.lblConnectionAttempts.TabIndex = 29;
            this.lblConnectionAttempts.Text = "Connection attempts:";
            // 
            // txtConnectionAttempts
            // 
            this.txtConnectionAttempts.AccessibleName = "txtConnectionAttempts";
            this.txtConnectionAttempts.Location = new System.Drawing.Point(116, 30);
            this.txtConnectionAttempts.Name = "txtConnectionAttempts";
            this.txtConnectionAttempts.Size = new System.Drawing.Size(40, 20);
            this.txtConnectionAttempts.TabIndex = 30;
            // 
            // ckWaitForResponse
            // 
            this.ckWaitForResponse.AccessibleName = "ckWaitForResponse";
            this.ckWaitForResponse.AutoSize = true;
            this.ckWaitForResponse.Location = new System.Drawing.Point(116, 56);
            this.ckWaitForResponse.Name = "ckWaitForResponse";
            this.ckWaitForResponse.Size = new System.Drawing.Size(109, 17);
            this.ckWaitForResponse.TabIndex = 31;
            this.ckWaitForResponse.Text = "Wait for response";
            this.ckWaitForResponse.UseVisualStyleBackColor = true;
            this.ckWaitForResponse.CheckedChanged += new System.EventHandler(this.ckWaitForResponse_CheckedChanged);
            // 
            // btnSendSelected
            // 
            this.btnSendSelected.AccessibleName = "btnSendSelected";
            this.btnSendSelected.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendSelected.Location = new System.Drawing.Point(6, 511);
            this.btnSendSelected.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
            this.btnSendSelected.Name = "btnSendSelected";
            this.btnSendSelected.Size = new System.Drawing.Size(97, 23);
            this.btnSendSelected.TabIndex = 52;
            this.btnSendSelected.Text = "Send Selected";
            this.btnSendSelected.UseVisualStyleBackColor = true;
            this.btnSendSelected.Click += new System.EventHandler(this.btnSendSelected_Click);
            // 
            // HL7MessageSenderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnSendSelected);
            this.Controls.Add(this.tlpNetworkConnection);
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.btnSendAll);
            this.Controls.Add(this.btnClose);
            this.Name = "HL7MessageSenderControl";
            this.Size = new System.Drawing.Size(784, 542);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.panComparisons.ResumeLayout(false);
            this.tlpNetworkConnection.ResumeLayout(false);
            this.tlpNetworkConnection.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
