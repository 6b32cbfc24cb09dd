/*
 * A WinForms user control that shows loaded messages as a tree with optional paging and hands
 * every user action to listeners through its public events. The constructor builds the controls
 * and then registers itself with its presenter. Callers assign MessageList and call
 * RefreshDisplayedMessages. That method saves which nodes are expanded (GetExpandedNodes),
 * rebuilds the tree, and expands the same nodes again (ExpandNodes), matching messages by source
 * entry name or by position and child elements by XPath. Keyboard shortcuts and the right-click
 * menu both build their entries from a single Actions_Needed request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation;
using Telerik.WinControls.UI;

namespace Almevan.Shared.Xml.UI
{
    public partial class MessageListControl : BaseControl, IMessageListControlView
    {

        public event EventHandler<EventArgs> LoadMessage_Clicked;
        public event EventHandler<LibraryDragDropEventArgs> Messages_DragDrop;
        /// <summary>
        /// Raised before a shortcut key is matched or the context menu is shown; handlers fill
        /// Actions, and setting Cancel stops the shortcut or menu.
        /// </summary>
        public event EventHandler<MessageListActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<EventArgs> Element_SelectionChanged;
        public event EventHandler<MessageElementToolTipNeededEventArgs> Element_ToolTipNeeded;
        public event EventHandler<NodeStatusChangedEventArgs> NodeStatus_Changed;
        /// <summary>
        /// Raised only when a scroll bar value changes while its handler is attached, so positions
        /// applied through SetMessagesScrollPosition are not reported here.
        /// </summary>
        public event EventHandler<CxScrollEventArgs> Messages_Scroll;

        /// <summary>
        /// The paging events below pass the original sender and arguments on from the navigation
        /// links and the page combo box without any processing.
        /// </summary>
        public event EventHandler<EventArgs> ShowAll_Clicked;
        public event EventHandler<EventArgs> PagePosition_SelectionChanged;
        public event EventHandler<EventArgs> FirstPage_Clicked;
        public event EventHandler<EventArgs> PreviousPage_Clicked;
        public event EventHandler<EventArgs> NextPage_Clicked;
        public event EventHandler<EventArgs> LastPage_Clicked;

        private MessageListControlPresenter _presenter;
        /// <summary>
        /// The availability flags cap what other members may turn on: LoadMessageAvailable controls
        /// drag-and-drop and the empty-list link, PageNavigationAvailable controls the paging
        /// panel.
        /// </summary>
        private bool _loadMessageAvailable = true;
        private bool _pageNavigationAvailable = true;

        /// <summary>
        /// InitializeComponent must run before InitializeDisplay, which uses the designer controls;
        /// RegisterView comes last so the presenter receives a fully built view.
        /// </summary>
        public MessageListControl(MessageListControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        public bool ReplaceEnabled { get; set; }

        public bool ExpandFirstNode { get; set; }

        public MessageListModel MessageList { get; set; }

        public SpecificationDefinitionXml SpecificationDefinition { get; set; }

        public List<BaseNode> RootNodes
        {
            // The 'as' cast yields null when the tree's RootNodes is not a List<BaseNode>.
            get { return trvMessages.RootNodes as List<BaseNode>; }
        }

        public List<BaseNode> SelectedNodes
        {
            get { return trvMessages.SelectedBaseNodes; }
        }

        /// <summary>
        /// The getter reports the panel's visibility; the setter ANDs the requested value with
        /// PageNavigationAvailable, so asking for true while paging is unavailable keeps the panel
        /// hidden.
        /// </summary>
        public bool PageNavigationEnabled
        {
            get { return flpPageNavigation.Visible; }
            set
            {
                value = value && this.PageNavigationAvailable;
                if (value != flpPageNavigation.Visible)
                {
                    flpPageNavigation.Visible = value;
                }
            }
        }

        /// <summary>
        /// The getter parses the label text with 1 as the fallback; the setter writes the label and
        /// rebinds the page combo box to pairs 1..value, e.g. 3 gives ("1",1), ("2",2), ("3",3),
        /// while 0 or less gives an empty list.
        /// </summary>
        public int TotalPage
        {
            get { return FormatUtil.TryParseInt(lblPagePositionTotal.Text, 1); }
            set
            {
                lblPagePositionTotal.Text = value.ToString();
                List<KeyValuePair<string, int>> pageNumbers = new List<KeyValuePair<string, int>>();
                for (int i = 1; i <= value; i++)
                {
                    pageNumbers.Add(new KeyValuePair<string, int>(i.ToString(), i));
                }
                // Display and value members are set before DataSource so the new binding uses them
                // from the start.
                cbxPagePosition.DisplayMember = "Key";
                cbxPagePosition.ValueMember = "Value";
                cbxPagePosition.DataSource = pageNumbers;
            }
        }

        /// <summary>
        /// The getter reads the combo box's SelectedValue with 1 as the fallback. The setter works
        /// only when the page actually changes, and it enables the buttons against TotalPage, so
        /// set TotalPage first: on page 1 of 3, First and Previous are disabled and Next and Last
        /// are enabled.
        /// </summary>
        public int CurrentPage
        {
            get { return FormatUtil.TryParseInt(cbxPagePosition.SelectedValue, 1); }
            set
            {
                if (value != this.CurrentPage)
                {
                    cbxPagePosition.SelectedValue = value;
                    btnFirstPage.Enabled = value > 1;
                    btnPreviousPage.Enabled = value > 1;
                    btnNextPage.Enabled = value < TotalPage;
                    btnLastPage.Enabled = value < TotalPage;
                }
            }
        }

        /// <summary>
        /// Setting this turns tree drag-and-drop on or off and shows the "no message loaded" link
        /// using the same rule as RefreshDisplayedMessages.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool LoadMessageAvailable
        {
            get
            {
                return this._loadMessageAvailable;
            }
            set
            {
                this._loadMessageAvailable = value;
                this.trvMessages.AllowDragDrop = value;
                // Because && binds tighter than ||, the link shows when there is no list at all,
                // or when the list has zero displayed messages and MessagesWithSpecialParts is
                // null.
                this.lnkNoMessageLoaded.Visible = value
                    && (MessageList == null || MessageList.DisplayedMessages.Count == 0 && MessageList.MessagesWithSpecialParts == null);
            }
        }

        /// <summary>
        /// The setter shows or hides the panel directly, so setting true shows it even if
        /// PageNavigationEnabled was false before.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool PageNavigationAvailable
        {
            get
            {
                return this._pageNavigationAvailable;
            }
            set
            {
                this._pageNavigationAvailable = value;
                flpPageNavigation.Visible = value;
            }
        }

        #region IMessageListControlView

        /// <summary>
        /// Rebuilds the tree from MessageList and keeps the user's expanded nodes across the
        /// rebuild; with no list it clears the count label and all nodes.
        /// </summary>
        public void RefreshDisplayedMessages()
        {
            this.lnkNoMessageLoaded.Visible = this.LoadMessageAvailable
                && (MessageList == null || MessageList.DisplayedMessages.Count == 0 && MessageList.MessagesWithSpecialParts == null);

            if (MessageList != null)
            {
                // Expanded state is captured before RootNodes is replaced, since the old nodes,
                // and their Expanded flags, are gone once the new representation is assigned.
                Dictionary<string, List<string>> nodeToExpandDictionary = GetExpandedNodes();

                trvMessages.RootNodes = MessageList.GetMessagesRepresentation();

                // When saved state was restored, ExpandFirstNode is ignored; it applies only when
                // nothing was expanded and exactly one top node exists, and it selects that node
                // and expands it.
                if (nodeToExpandDictionary.Count > 0)
                {
                    ExpandNodes(nodeToExpandDictionary);
                }
                else if (ExpandFirstNode && trvMessages.Nodes.Count == 1)
                {
                    trvMessages.SelectedNode = trvMessages.Nodes[0];
                    trvMessages.Nodes[0].Expand();
                }

                // Both format placeholders receive the same displayed message count.
                this.lblDisplayedMessage.Text = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageListControl_DisplayedMessageCount"),
                                                              MessageList.DisplayedMessages.Count, MessageList.DisplayedMessages.Count);
            }
            else
            {
                this.lblDisplayedMessage.Text = string.Empty;
                trvMessages.Nodes.Clear();
            }
        }

        /// <summary>
        /// Opens find/replace over the control's top form and passes ReplaceEnabled, so the dialog
        /// knows whether replacing is allowed.
        /// </summary>
        public MessageFindReplacePresenter ShowMessageFindReplace(MessageFindReplaceModel data)
        {
            return NavigationManager.Instance.ShowMessageFindReplace(base.TopForm, data, this.ReplaceEnabled);
        }

        /// <summary>
        /// Applies a scroll position from another view. Each handler is detached while the value is
        /// set and attached again afterwards, so the change is not raised back as Messages_Scroll.
        /// The position is passed to MathUtil.GetValueBetween with the bar's Minimum and Maximum as
        /// bounds.
        /// </summary>
        public void SetMessagesScrollPosition(CxScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollBarType.Horizontal)
            {
                trvMessages.HScrollBar.ValueChanged -= trvMessages_HScrollBar_ValueChanged;
                trvMessages.HScrollBar.Value = MathUtil.GetValueBetween(e.Position, trvMessages.HScrollBar.Minimum, trvMessages.HScrollBar.Maximum);
                trvMessages.HScrollBar.ValueChanged += trvMessages_HScrollBar_ValueChanged;
            }
            else if (e.ScrollOrientation == ScrollBarType.Vertical)
            {
                trvMessages.VScrollBar.ValueChanged -= trvMessages_VScrollBar_ValueChanged;
                trvMessages.VScrollBar.Value = MathUtil.GetValueBetween(e.Position, trvMessages.VScrollBar.Minimum, trvMessages.VScrollBar.Maximum);
                trvMessages.VScrollBar.ValueChanged += trvMessages_VScrollBar_ValueChanged;
            }
        }

        /// <summary>
        /// Returns, for each expanded top node tagged with a Message, a key and the XPaths of its
        /// expanded descendant elements. The key is the open source entry's DisplayFullName when
        /// there is one, otherwise the node's index as text, e.g. "2". Collapsed top nodes are left
        /// out entirely.
        /// </summary>
        public Dictionary<string, List<string>> GetExpandedNodes()
        {
            Dictionary<string, List<string>> expandedNodesByMessage = new Dictionary<string, List<string>>();

            trvMessages.SuspendNodesNeeded();
            foreach (CxTreeNode messageNode in trvMessages.Nodes)
            {
                if (messageNode.Expanded)
                {
                    Message message = messageNode.BaseNode != null ? messageNode.BaseNode.Tag as Message : null;
                    if (message != null)
                    {
                        string messageKey = message.MessagePointer != null && message.MessagePointer.OpenSourceEntry != null
                            ? message.MessagePointer.OpenSourceEntry.DisplayFullName
                            : messageNode.Index.ToString();

                        List<string> expandedPaths = new List<string>();
                        // Indexer assignment means two messages with the same key share one entry,
                        // and the later one replaces the earlier.
                        expandedNodesByMessage[messageKey] = expandedPaths;

                        foreach (RadTreeNode childNode in messageNode.Nodes)
                        {
                            // The message node itself is not listed; its key being present is what
                            // makes ExpandNodes expand it.
                            GetExpandedNodes((CxTreeNode)childNode, ref expandedPaths);
                        }
                    }
                }
            }
            trvMessages.ResumeNodesNeeded();

            return expandedNodesByMessage;
        }

        /// <summary>
        /// For each saved key, expands the first top node IsMatchOpenEntry accepts and then each
        /// saved XPath under it; keys with no matching node are skipped.
        /// </summary>
        public void ExpandNodes(Dictionary<string, List<string>> nodeToExpandDictionary)
        {
            foreach (KeyValuePair<string, List<string>> expandedNode in nodeToExpandDictionary)
            {
                CxTreeNode messageNode = trvMessages.Nodes.FirstOrDefault(entry => IsMatchOpenEntry(entry, expandedNode.Key)) as CxTreeNode;
                if (messageNode != null)
                {
                    messageNode.Expand();
                    foreach (string xPath in expandedNode.Value)
                    {
                        ExpandNodesFromXPath(xPath, messageNode);
                    }
                }
            }
        }

        #endregion

        #region Event hanlding

        private void lnkNoMessageLoaded_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnLoadMessage_Clicked(sender, e);
        }

        /// <summary>
        /// Modifier, arrow and numeric-keypad +/- keys are left to the tree. For any other key, the
        /// actions are requested and the first entry whose ShortcutKeys equals KeyData, which
        /// includes modifiers (e.g. Ctrl+C), is run and the key marked handled. Errors are logged,
        /// not rethrown.
        /// </summary>
        private void trvMessages_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.ShiftKey &&
                    e.KeyCode != Keys.Left && e.KeyCode != Keys.Up && e.KeyCode != Keys.Right && e.KeyCode != Keys.Down &&
                    e.KeyCode != Keys.Add && e.KeyCode != Keys.Subtract)
                {
                    MessageListActionsNeededEventArgs eventArgs = CreateMessageListActionsNeededArgs();
                    if (this.OnActions_Needed(this, eventArgs))
                    {
                        MenuEntry matchingEntry = eventArgs.Actions.FirstOrDefault(entry => entry.ShortcutKeys == e.KeyData);
                        if (matchingEntry != null)
                        {
                            matchingEntry.PerformAction();
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// A right click on empty space clears the selection and reports it. A click on an
        /// unselected node selects only that node, while one on an already selected node keeps a
        /// multi-selection. The menu is then rebuilt from the requested actions and shown at the
        /// cursor.
        /// </summary>
        private void trvMessages_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    RadTreeNode node = this.trvMessages.GetNodeAt(e.Location);

                    if (node == null)
                    {
                        trvMessages.ClearSelection();
                        this.OnElement_SelectionChanged(this, EventArgs.Empty);
                    }
                    else if (!this.trvMessages.SelectedNodes.Contains(node))
                    {
                        this.trvMessages.SelectedNode = node;
                    }

                    // The old items are cleared before the request so a cancelled request shows no
                    // stale menu.
                    ctxMenuActions.Items.ClearToolStripItemCollection(mnuMenuActions_ItemClicked);

                    MessageListActionsNeededEventArgs eventArgs = CreateMessageListActionsNeededArgs();
                    if (this.OnActions_Needed(this, eventArgs))
                    {
                        ctxMenuActions.Items.AddToolStripItemsToCollection(eventArgs.Actions, true, mnuMenuActions_ItemClicked);
                        ctxMenuActions.Show(Control.MousePosition);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Before a node expands or collapses, each direct child's BaseNode is passed to
        /// MessageList.ProcessSubNodes; a child that is not a CxTreeNode fails the cast and the
        /// error is logged.
        /// </summary>
        private void trvMessages_NodeExpandedChanging(object sender, RadTreeViewCancelEventArgs e)
        {
            try
            {
                if (e.Node != null)
                {
                    foreach (CxTreeNode element in e.Node.Nodes)
                    {
                        MessageList.ProcessSubNodes(element.BaseNode);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Reports the node's current, expanded and selected state after an expansion change; nodes
        /// that are not CxTreeNode or have no BaseNode are ignored.
        /// </summary>
        private void trvMessages_NodeExpandedChanged(object sender, RadTreeViewEventArgs e)
        {
            try
            {
                CxTreeNode node = e.Node as CxTreeNode;
                if (node != null)
                {
                    BaseNode baseNode = node.BaseNode;
                    if (baseNode != null)
                    {
                        this.OnNodeStatus_Changed(new NodeStatusChangedEventArgs(baseNode, e.Node.Current, e.Node.Expanded, e.Node.Selected));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvMessages_SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            try
            {
                // Element_SelectionChanged fires only while at least one node is selected, but the
                // status event below is raised for the changed node either way.
                if (trvMessages.SelectedNodes.Count > 0)
                {
                    this.OnElement_SelectionChanged(this, EventArgs.Empty);
                }

                CxTreeNode node = e.Node as CxTreeNode;
                if (node != null)
                {
                    BaseNode baseNode = node.BaseNode;
                    if (baseNode != null)
                    {
                        this.OnNodeStatus_Changed(new NodeStatusChangedEventArgs(baseNode, e.Node.Current, e.Node.Expanded, e.Node.Selected));
                    }

                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvMessages_ToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
        {
            try
            {
                // Cleared first so nodes that are not message elements, or elements with no text
                // from listeners, show no tooltip.
                e.ToolTipText = string.Empty;

                TreeNodeElement nodeEl = sender as TreeNodeElement;
                if (nodeEl != null && nodeEl.Data is CxTreeNode)
                {
                    CxTreeNode node = (CxTreeNode)nodeEl.Data;
                    if (node.Tag is MessageElement)
                    {
                        MessageElementToolTipNeededEventArgs args = new MessageElementToolTipNeededEventArgs((MessageElement)node.Tag);
                        // OnElement_ToolTipNeeded ignores this sender and raises the event with
                        // the control as sender.
                        this.OnElement_ToolTipNeeded(sender, args);

                        if (!string.IsNullOrEmpty(args.ToolTip))
                        {
                            e.ToolTip.AutoPopDelay = 0;
                            e.ToolTipText = args.ToolTip;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Both scroll handlers report the bar's new value with its orientation; InitializeDisplay
        /// attaches them and Dispose detaches them.
        /// </summary>
        private void trvMessages_HScrollBar_ValueChanged(object sender, EventArgs e)
        {
            this.OnMessages_Scroll(new CxScrollEventArgs(ScrollBarType.Horizontal, trvMessages.HScrollBar.Value));
        }

        private void trvMessages_VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            this.OnMessages_Scroll(new CxScrollEventArgs(ScrollBarType.Vertical, trvMessages.VScrollBar.Value));
        }

        private void trvMessages_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // Drag-over handling is delegated to LibraryDragDropUtil.ManageDragEnter.
                LibraryDragDropUtil.ManageDragEnter(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvMessages_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // When ManageDragDrop returns null, no Messages_DragDrop event is raised.
                LibraryDragDropEventArgs eventArgs = LibraryDragDropUtil.ManageDragDrop(e);
                if (eventArgs != null)
                {
                    this.OnMessages_DragDrop(eventArgs);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void mnuMenuActions_ItemClicked(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem mnuItem = sender as ToolStripMenuItem;
                if (mnuItem != null)
                {
                    // Menu items carry their MenuEntry in Tag; items with any other Tag do
                    // nothing.
                    MenuEntry mnuEntry = mnuItem.Tag as MenuEntry;
                    if (mnuEntry != null)
                    {
                        mnuEntry.PerformAction();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void btnFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnFirstPage_Clicked(sender, e);
        }

        private void btnPreviousPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnPreviousPage_Clicked(sender, e);
        }

        private void cbxPagePosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.OnPagePosition_SelectionChanged(sender, e);
        }

        private void btnNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnNextPage_Clicked(sender, e);
        }

        private void btnLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnLastPage_Clicked(sender, e);
        }

        private void btnShowAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnShowAll_Clicked(sender, e);
        }

        #endregion

        #region Event raising

        /// <summary>
        /// The raise methods check for subscribers before invoking. Drag-drop, node status, scroll
        /// and tooltip events always pass the control as sender, while the others pass the caller's
        /// sender.
        /// </summary>
        protected void OnLoadMessage_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.LoadMessage_Clicked != null)
            {
                this.LoadMessage_Clicked(sender, e);
            }
        }

        protected void OnMessages_DragDrop(LibraryDragDropEventArgs e)
        {
            if (this.Messages_DragDrop != null)
            {
                this.Messages_DragDrop(this, e);
            }
        }

        /// <summary>
        /// Returns false only when a handler set Cancel; with no subscribers the result depends on
        /// the Cancel value the arguments started with.
        /// </summary>
        protected bool OnActions_Needed(object sender, MessageListActionsNeededEventArgs e)
        {
            if (this.Actions_Needed != null)
            {
                this.Actions_Needed(sender, e);
            }
            return !e.Cancel;
        }

        protected void OnElement_SelectionChanged(object sender, EventArgs e)
        {
            if (this.Element_SelectionChanged != null)
            {
                this.Element_SelectionChanged(sender, e);
            }
        }

        protected void OnElement_ToolTipNeeded(object sender, MessageElementToolTipNeededEventArgs e)
        {
            if (this.Element_ToolTipNeeded != null)
            {
                this.Element_ToolTipNeeded(this, e);
            }
        }

        protected void OnNodeStatus_Changed(NodeStatusChangedEventArgs e)
        {
            if (this.NodeStatus_Changed != null)
            {
                this.NodeStatus_Changed(this, e);
            }
        }

        protected void OnMessages_Scroll(CxScrollEventArgs e)
        {
            if (this.Messages_Scroll != null)
            {
                this.Messages_Scroll(this, e);
            }
        }

        protected void OnShowAll_Clicked(object sender, EventArgs e)
        {
            if (this.ShowAll_Clicked != null)
            {
                this.ShowAll_Clicked(sender, e);
            }
        }

        protected void OnPagePosition_SelectionChanged(object sender, EventArgs e)
        {
            if (this.PagePosition_SelectionChanged != null)
            {
                this.PagePosition_SelectionChanged(sender, e);
            }
        }

        protected void OnFirstPage_Clicked(object sender, EventArgs e)
        {
            if (this.FirstPage_Clicked != null)
            {
                this.FirstPage_Clicked(sender, e);
            }
        }

        protected void OnPreviousPage_Clicked(object sender, EventArgs e)
        {
            if (this.PreviousPage_Clicked != null)
            {
                this.PreviousPage_Clicked(sender, e);
            }
        }

        protected void OnNextPage_Clicked(object sender, EventArgs e)
        {
            if (this.NextPage_Clicked != null)
            {
                this.NextPage_Clicked(sender, e);
            }
        }

        protected void OnLastPage_Clicked(object sender, EventArgs e)
        {
            if (this.LastPage_Clicked != null)
            {
                this.LastPage_Clicked(sender, e);
            }
        }


        #endregion

        #region Private methods

        /// <summary>
        /// Hides the paging panel at start and attaches the scroll handlers in code, which
        /// SetMessagesScrollPosition depends on when it detaches and reattaches them.
        /// </summary>
        private void InitializeDisplay()
        {
            this.ctxMenuActions.Renderer = MenuRenderer.Instance;

            // Page navigation
            this.PageNavigationEnabled = false;

            this.trvMessages.HScrollBar.ValueChanged += trvMessages_HScrollBar_ValueChanged;
            this.trvMessages.VScrollBar.ValueChanged += trvMessages_VScrollBar_ValueChanged;
        }

        /// <summary>
        /// Create a Message List Actions Needed Event Args to raise the Actions_Needed event from a mouse or key event
        /// </summary>
        private MessageListActionsNeededEventArgs CreateMessageListActionsNeededArgs()
        {
            // Only selected nodes tagged with a MessageElement are passed on, so selecting just
            // message nodes yields an empty list.
            return new MessageListActionsNeededEventArgs(trvMessages.SelectedBaseNodes.Where(entry => entry.Tag is MessageElement)
                                                                                       .Select(entry => entry.Tag as MessageElement)
                                                                                       .ToList());
        }

        /// <summary>
        /// Depth-first walk that stops at the first collapsed node, so an expanded node under a
        /// collapsed parent is not recorded. Expanded nodes whose tag is not a MessageElement add
        /// no XPath but are still searched below.
        /// </summary>
        private static void GetExpandedNodes(CxTreeNode currentNode, ref List<string> expandedNodes)
        {
            if (currentNode.Expanded)
            {
                MessageElement element = currentNode.BaseNode.Tag as MessageElement;
                if (element != null)
                {
                    expandedNodes.Add(element.XPath);
                }
                foreach (RadTreeNode node in currentNode.Nodes)
                {
                    GetExpandedNodes((CxTreeNode)node, ref expandedNodes);
                }
            }
        }

        /// <summary>
        /// Walks from the message node along the XPath parts, starting at part 1, and expands only
        /// the node reached at the end. Ancestors are expanded through their own entries, which
        /// GetExpandedNodes records because it only reaches nodes under expanded parents. If any
        /// step finds no match, nothing is expanded.
        /// </summary>
        private static void ExpandNodesFromXPath(string xPath, RadTreeNode node)
        {
            if (!string.IsNullOrEmpty(xPath))
            {
                System.Text.RegularExpressions.MatchCollection nodePaths = XPathUtil.GetXPathParts(xPath);
                for (int i = 1; node != null && i < nodePaths.Count; i++)
                {
                    string elementName = nodePaths[i].Groups["ElementName"].Value;
                    // The index is 1-based and falls back to 1, so ElementName "B" with
                    // ElementRepetitionIndex "2" picks the second child named B, and an empty
                    // index picks the first.
                    int repetitionIndex = FormatUtil.TryParseInt(nodePaths[i].Groups["ElementRepetitionIndex"].Value, 1) - 1;

                    // Children whose tag is not a MessageElement give a null name and so never
                    // match.
                    List<RadTreeNode> matchingNodes = node.Nodes.Where(entry => (((CxTreeNode)entry).BaseNode.Tag as MessageElement)?.Name == elementName)
                                                                .ToList();
                    node = repetitionIndex < matchingNodes.Count ? matchingNodes[repetitionIndex] : null;
                }

                if (node != null)
                {
                    node.Expand();
                }
            }
        }

        /// <summary>
        /// Applies the same key rule as GetExpandedNodes, but reads the pointer through
        /// IMessage.GetMessagePointer. With no source entry it compares the node's position, so a
        /// saved key "2" matches whichever top node is at index 2 after the rebuild.
        /// </summary>
        private static bool IsMatchOpenEntry(RadTreeNode node, string keyToMatch)
        {
            if (node is CxTreeNode)
            {
                CxTreeNode matchedNode = (CxTreeNode)node;

                if (matchedNode.BaseNode != null && matchedNode.BaseNode.Tag is IMessage)
                {
                    MessagePointer currentMessage = ((IMessage)matchedNode.BaseNode.Tag).GetMessagePointer();

                    if (currentMessage == null || currentMessage.OpenSourceEntry == null)
                    {
                        return node.Index.ToString() == keyToMatch;
                    }

                    return currentMessage.OpenSourceEntry.DisplayFullName == keyToMatch;
                }
            }

            return false;
        }

        #endregion

        #region Clean up

        /// <summary>
        /// When disposing, it clears the menu, detaches every handler and unregisters from the
        /// presenter. Any exception there is swallowed so that components and the base class are
        /// still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ctxMenuActions.Items.ClearToolStripItemCollection(mnuMenuActions_ItemClicked);

                    lnkNoMessageLoaded.LinkClicked -= lnkNoMessageLoaded_LinkClicked;

                    trvMessages.KeyDown -= trvMessages_KeyDown;
                    trvMessages.MouseClick -= trvMessages_MouseClick;
                    trvMessages.NodeExpandedChanging -= trvMessages_NodeExpandedChanging;
                    trvMessages.NodeExpandedChanged -= trvMessages_NodeExpandedChanged;
                    trvMessages.SelectedNodeChanged -= trvMessages_SelectedNodeChanged;
                    trvMessages.ToolTipTextNeeded -= trvMessages_ToolTipTextNeeded;
                    this.trvMessages.HScrollBar.ValueChanged -= trvMessages_HScrollBar_ValueChanged;
                    this.trvMessages.VScrollBar.ValueChanged -= trvMessages_VScrollBar_ValueChanged;
                    trvMessages.DragOver -= trvMessages_DragOver;
                    trvMessages.DragDrop -= trvMessages_DragDrop;

                    btnFirstPage.LinkClicked -= btnFirstPage_LinkClicked;
                    btnPreviousPage.LinkClicked -= btnPreviousPage_LinkClicked;
                    btnNextPage.LinkClicked -= btnNextPage_LinkClicked;
                    btnLastPage.LinkClicked -= btnLastPage_LinkClicked;
                    btnShowAll.LinkClicked -= btnShowAll_LinkClicked;
                    cbxPagePosition.SelectedIndexChanged -= cbxPagePosition_SelectedIndexChanged;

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

        #endregion
    }
}
