// Stands in for Telerik WinControls (no registry serves it): RadTreeView, a tree of nodes shown with a Windows Forms TreeView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A tree: holds nodes, shows them in a TreeView, expands (loading children on demand through
    /// NodesNeeded), checks (with three states), selects (one or several), edits labels and drags nodes.
    /// </summary>
    public class RadTreeView : RadControl, IElementHitTester
    {
        #region Delegates

        public delegate void RadTreeViewEventHandler(object sender, RadTreeViewEventArgs e);
        public delegate void TreeViewEventHandler(object sender, RadTreeViewEventArgs e);
        public delegate void RadTreeViewCancelEventHandler(object sender, RadTreeViewCancelEventArgs e);

        #endregion

        #region Fields

        internal static readonly object Placeholder = new object();

        private readonly HostTree _tree;
        private readonly RadTreeNodeCollection _nodes;
        private readonly RadTreeViewElement _treeViewElement;
        private readonly List<RadTreeNode> _selectedNodes = new List<RadTreeNode>();
        private readonly Dictionary<RadTreeNode, TreeNodeElement> _nodeElements = new Dictionary<RadTreeNode, TreeNodeElement>();
        private bool _triStateMode;
        private bool _settingChecks;
        private int _spacingBetweenNodes;
        private int _deferCount;
        private RadTreeNode _editingNode;

        #endregion

        #region Constructor

        public RadTreeView()
        {
            _tree = new HostTree(this) { Dock = DockStyle.Fill, HideSelection = false, BorderStyle = BorderStyle.FixedSingle };
            Controls.Add(_tree);
            _nodes = new RadTreeNodeCollection(null, this);
            _treeViewElement = new RadTreeViewElement(this);
            RootElement.Children.Add(_treeViewElement);
            HScrollBar = CreateScrollBar("hbar");
            VScrollBar = CreateScrollBar("vbar");
            _treeViewElement.Children.Add(HScrollBar);
            _treeViewElement.Children.Add(VScrollBar);

            _tree.BeforeExpand += Tree_BeforeExpand;
            _tree.AfterExpand += Tree_AfterExpand;
            _tree.BeforeCollapse += Tree_BeforeCollapse;
            _tree.AfterCollapse += Tree_AfterCollapse;
            _tree.BeforeSelect += Tree_BeforeSelect;
            _tree.AfterSelect += Tree_AfterSelect;
            _tree.AfterCheck += Tree_AfterCheck;
            _tree.NodeMouseDoubleClick += Tree_NodeMouseDoubleClick;
            _tree.NodeMouseClick += Tree_NodeMouseClick;
            _tree.BeforeLabelEdit += Tree_BeforeLabelEdit;
            _tree.AfterLabelEdit += Tree_AfterLabelEdit;
            _tree.ItemDrag += Tree_ItemDrag;
            _tree.NodeMouseHover += Tree_NodeMouseHover;
        }

        /// <summary>
        /// A scroll bar element on a scroll bar of the TreeView (Mono's TreeView keeps them in the fields "hbar" and "vbar"):
        /// its value is the bar's, and it tells when the bar moves; without that field, a bar that never moves.
        /// </summary>
        private RadScrollBarElement CreateScrollBar(string fieldName)
        {
            ScrollBar bar = typeof(TreeView).GetField(fieldName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(_tree) as ScrollBar;
            if (bar == null)
            {
                return new RadScrollBarElement();
            }
            RadScrollBarElement element = new RadScrollBarElement(() => bar.Value, value => bar.Value = value, () => bar.Maximum);
            bar.ValueChanged += (sender, e) => element.RaiseValueChanged(null);
            return element;
        }

        #endregion

        #region The TreeView

        /// <summary>
        /// The TreeView that shows the nodes; its input is passed on to the RadTreeView.
        /// </summary>
        private sealed class HostTree : TreeView
        {
            private readonly RadTreeView _owner;

            public HostTree(RadTreeView owner)
            {
                _owner = owner;
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                _owner.OnMouseDown(_owner.Translate(e));
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                _owner.OnMouseUp(_owner.Translate(e));
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                _owner.OnMouseMove(_owner.Translate(e));
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                _owner.OnMouseClick(_owner.Translate(e));
            }

            protected override void OnMouseDoubleClick(MouseEventArgs e)
            {
                base.OnMouseDoubleClick(e);
                _owner.OnMouseDoubleClick(_owner.Translate(e));
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                _owner.OnMouseLeave(e);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                _owner.OnKeyDown(e);
                if (!e.Handled)
                {
                    base.OnKeyDown(e);
                }
            }

            protected override void OnKeyUp(KeyEventArgs e)
            {
                base.OnKeyUp(e);
                _owner.OnKeyUp(e);
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                base.OnKeyPress(e);
                _owner.OnKeyPress(e);
            }

            protected override void OnDragEnter(DragEventArgs drgevent)
            {
                base.OnDragEnter(drgevent);
                _owner.OnDragEnter(drgevent);
            }

            protected override void OnDragOver(DragEventArgs drgevent)
            {
                base.OnDragOver(drgevent);
                _owner.OnDragOver(drgevent);
            }

            protected override void OnDragDrop(DragEventArgs drgevent)
            {
                base.OnDragDrop(drgevent);
                _owner.OnDragDrop(drgevent);
            }

            protected override void OnDragLeave(EventArgs e)
            {
                base.OnDragLeave(e);
                _owner.OnDragLeave(e);
            }
        }

        internal TreeView TreeViewControl
        {
            get { return _tree; }
        }

        private MouseEventArgs Translate(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + _tree.Left, e.Y + _tree.Top, e.Delta);
        }

        #endregion

        #region Events

        public event RadTreeViewEventHandler SelectedNodeChanged;
        public event TreeViewEventHandler NodeMouseDoubleClick;
        public event TreeViewEventHandler NodeMouseClick;
        public event RadTreeViewCancelEventHandler NodeExpandedChanging;
        public event TreeViewEventHandler NodeExpandedChanged;
        public event TreeNodeCheckedEventHandler NodeCheckedChanged;
        public event TreeNodeFormattingEventHandler NodeFormatting;
        public event NodesNeededEventHandler NodesNeeded;
        public event TreeNodeEditingEventHandler Editing;
        public event TreeNodeEditorInitializedEventHandler EditorInitialized;
        public event TreeNodeEditedEventHandler Edited;

        #endregion

        #region Properties

        /// <summary>The root nodes.</summary>
        [Browsable(false)]
        public RadTreeNodeCollection Nodes
        {
            get { return _nodes; }
        }

        /// <summary>The current node.</summary>
        [Browsable(false)]
        public RadTreeNode SelectedNode
        {
            get { return RadTreeNode.FromTreeNode(_tree.SelectedNode); }
            set
            {
                if (value == null)
                {
                    _tree.SelectedNode = null;
                    return;
                }
                if (value.Parent != null)
                {
                    EnsureChildrenLoaded(value.Parent);
                }
                _tree.SelectedNode = value.TreeNode;
            }
        }

        /// <summary>The selected nodes (the current node, and with MultiSelect the ones added with Ctrl).</summary>
        [Browsable(false)]
        public IList<RadTreeNode> SelectedNodes
        {
            get
            {
                List<RadTreeNode> nodes = _selectedNodes.ToList();
                RadTreeNode current = SelectedNode;
                if (current != null && !nodes.Contains(current))
                {
                    nodes.Insert(0, current);
                }
                return nodes;
            }
        }

        [Browsable(false)]
        public RadTreeViewElement TreeViewElement
        {
            get { return _treeViewElement; }
        }

        public RadScrollBarElement HScrollBar { get; private set; }
        public RadScrollBarElement VScrollBar { get; private set; }

        public ImageList ImageList
        {
            get { return _tree.ImageList; }
            set { _tree.ImageList = value; }
        }

        public bool CheckBoxes
        {
            get { return _tree.CheckBoxes; }
            set { _tree.CheckBoxes = value; }
        }

        /// <summary>Whether checking a node checks its children and a parent shows a mixed state.</summary>
        public bool TriStateMode
        {
            get { return _triStateMode; }
            set
            {
                _triStateMode = value;
                if (value)
                {
                    _tree.CheckBoxes = true;
                }
            }
        }

        public bool MultiSelect { get; set; }

        public bool AllowEdit
        {
            get { return _tree.LabelEdit; }
            set { _tree.LabelEdit = value; }
        }

        public bool AllowDragDrop { get; set; }

        public bool ShowNodeToolTips
        {
            get { return _tree.ShowNodeToolTips; }
            set { _tree.ShowNodeToolTips = value; }
        }

        public bool ShowRootLines
        {
            get { return _tree.ShowRootLines; }
            set { _tree.ShowRootLines = value; }
        }

        public bool HideSelection
        {
            get { return _tree.HideSelection; }
            set { _tree.HideSelection = value; }
        }

        public int TreeIndent
        {
            get { return _tree.Indent; }
            set { _tree.Indent = Math.Max(0, value); }
        }

        public int ItemHeight
        {
            get { return _tree.ItemHeight; }
            set { _tree.ItemHeight = Math.Max(1, value); }
        }

        /// <summary>The extra space between nodes.</summary>
        public int SpacingBetweenNodes
        {
            get { return _spacingBetweenNodes; }
            set
            {
                // Spacing is emulated by growing every row. For example, with ItemHeight 20,
                // setting spacing 0 to 4 makes rows 20 - 0 + 4 = 24, and then 4 to 2 makes them 24
                // - 4 + 2 = 22. ItemHeight then reads back the total with the spacing in it. In
                // Telerik, the spacing is kept apart from the node height.
                _tree.ItemHeight = Math.Max(1, _tree.ItemHeight - _spacingBetweenNodes + value);
                _spacingBetweenNodes = value;
            }
        }

        /// <summary>Whether children are asked for (NodesNeeded) when a node is first expanded.</summary>
        public bool LazyMode { get; set; }

        /// <summary>
        /// This is only stored. Every row keeps the TreeView's single ItemHeight, while Telerik
        /// lets each node take its own height when this is true.
        /// </summary>
        public bool AllowArbitraryItemHeight { get; set; }

        /// <summary>
        /// Only SingleClick is acted on here, in Tree_NodeMouseClick. The Windows Forms TreeView
        /// still expands and collapses a node on double-click by itself, so None does not stop
        /// that, unlike in Telerik.
        /// </summary>
        public ToggleMode ToggleMode { get; set; } = ToggleMode.DoubleClick;

        /// <summary>The sort order of the nodes (by text).</summary>
        public SortOrder SortOrder
        {
            get { return _tree.Sorted ? SortOrder.Ascending : SortOrder.None; }
            // The Windows Forms TreeView only sorts ascending by text. Descending therefore sorts
            // ascending here and reads back as Ascending, while Telerik sorts it in reverse.
            set { _tree.Sorted = value != SortOrder.None; }
        }

        /// <summary>Whether a label edit is open.</summary>
        [Browsable(false)]
        public bool IsEditing
        {
            get { return _editingNode != null; }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                if (_tree != null)
                {
                    _tree.BackColor = value;
                }
            }
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                if (_tree != null)
                {
                    _tree.Font = value;
                }
            }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set { base.ContextMenuStrip = value; }
        }

        #endregion

        #region Public methods

        public void ExpandAll()
        {
            foreach (RadTreeNode node in _nodes.ToList())
            {
                node.ExpandAll();
            }
        }

        public void CollapseAll()
        {
            _tree.CollapseAll();
        }

        /// <summary>Unselects all nodes.</summary>
        public void ClearSelection()
        {
            foreach (RadTreeNode node in _selectedNodes.ToList())
            {
                SetNodeSelected(node, false);
            }
            _selectedNodes.Clear();
        }

        /// <summary>The node at a point of the control (null when none).</summary>
        public RadTreeNode GetNodeAt(Point point)
        {
            return RadTreeNode.FromTreeNode(_tree.GetNodeAt(point.X - _tree.Left, point.Y - _tree.Top));
        }

        public RadTreeNode GetNodeAt(int x, int y)
        {
            return GetNodeAt(new Point(x, y));
        }

        /// <summary>The first node (depth first) that matches.</summary>
        public RadTreeNode Find(Predicate<RadTreeNode> match)
        {
            return FindRec(_nodes, match);
        }

        /// <summary>The first node with a text.</summary>
        public RadTreeNode Find(string text)
        {
            return Find(entry => entry.Text == text);
        }

        private static RadTreeNode FindRec(RadTreeNodeCollection nodes, Predicate<RadTreeNode> match)
        {
            foreach (RadTreeNode node in nodes)
            {
                if (match(node))
                {
                    return node;
                }
                RadTreeNode found = FindRec(node.Nodes, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Suspends painting until the returned object is disposed.</summary>
        public IDisposable DeferRefresh()
        {
            if (_deferCount++ == 0)
            {
                _tree.BeginUpdate();
            }
            return new DeferToken(this);
        }

        private sealed class DeferToken : IDisposable
        {
            private RadTreeView _owner;

            public DeferToken(RadTreeView owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                if (_owner != null && _owner._deferCount > 0 && --_owner._deferCount == 0)
                {
                    _owner.FormatShownNodes(_owner._nodes);
                    _owner._tree.EndUpdate();
                }
                _owner = null;
            }
        }

        public override void BeginUpdate()
        {
            base.BeginUpdate();
            _tree.BeginUpdate();
        }

        public override void EndUpdate()
        {
            _tree.EndUpdate();
            base.EndUpdate();
        }

        /// <summary>Opens the label editor on the current node.</summary>
        public bool BeginEdit()
        {
            RadTreeNode node = SelectedNode;
            if (node == null || !AllowEdit)
            {
                return false;
            }
            node.TreeNode.BeginEdit();
            return true;
        }

        public bool EndEdit()
        {
            if (_editingNode != null)
            {
                _editingNode.TreeNode.EndEdit(false);
            }
            return true;
        }

        public void CancelEdit()
        {
            if (_editingNode != null)
            {
                _editingNode.TreeNode.EndEdit(true);
            }
        }

        #endregion

        #region Protected raising methods

        protected virtual void OnSelectedNodeChanged(RadTreeViewEventArgs e)
        {
            SelectedNodeChanged?.Invoke(this, e);
        }

        protected virtual void OnNodeExpandedChanged(RadTreeViewEventArgs e)
        {
            NodeExpandedChanged?.Invoke(this, e);
        }

        protected virtual void OnNodeFormatting(TreeNodeFormattingEventArgs e)
        {
            NodeFormatting?.Invoke(this, e);
        }

        protected virtual void OnNodesNeeded(NodesNeededEventArgs e)
        {
            NodesNeeded?.Invoke(this, e);
        }

        #endregion

        #region Nodes

        private bool IsLazy
        {
            get { return LazyMode || NodesNeeded != null; }
        }

        internal void OnNodeAdded(RadTreeNode node)
        {
            if (node.Image != null)
            {
                ApplyNodeImage(node);
            }
            node.TreeNode.Checked = node.CheckState == ToggleState.On;
            FormatNode(node);
            foreach (RadTreeNode child in node.Nodes)
            {
                child.OwnerTree = null;
                OnNodeAdded(child);
            }
        }

        internal void OnNodeRemoved(RadTreeNode node)
        {
            if (node == null)
            {
                _selectedNodes.Clear();
                _nodeElements.Clear();
                return;
            }
            _selectedNodes.Remove(node);
            _nodeElements.Remove(node);
        }

        /// <summary>Raises NodeFormatting for a node and applies the result (expander, colours, font).</summary>
        private void FormatNode(RadTreeNode node)
        {
            TreeNodeElement element;
            if (!_nodeElements.TryGetValue(node, out element))
            {
                element = new TreeNodeElement(node);
                element.ElementTree = ElementTree;
                _nodeElements[node] = element;
            }
            // NodeFormatting is raised here only when a node is added, when its parent expands,
            // when the last DeferRefresh token is disposed, or when FormatAllNodes runs. Changing
            // a node's text or state later does not raise it again. Telerik raises it whenever it
            // updates the element that draws a node, for example on scrolling.
            OnNodeFormatting(new TreeNodeFormattingEventArgs(element));
            if (!element.ForeColor.IsEmpty)
            {
                node.TreeNode.ForeColor = element.ForeColor;
            }
            if (!element.BackColor.IsEmpty)
            {
                node.TreeNode.BackColor = element.BackColor;
            }
            if (element.GetValue(RadElement.FontProperty) != null)
            {
                node.TreeNode.NodeFont = element.Font;
            }
            if (IsLazy && !node.ChildrenLoaded && node.Nodes.Count == 0)
            {
                bool hasPlaceholder = node.TreeNode.Nodes.Count > 0 && node.TreeNode.Nodes[0].Tag == Placeholder;
                bool showExpander = element.ExpanderElement.Visibility == ElementVisibility.Visible;
                if (showExpander && !hasPlaceholder)
                {
                    node.TreeNode.Nodes.Add(new TreeNode { Tag = Placeholder });
                }
                else if (!showExpander && hasPlaceholder)
                {
                    node.Nodes.RemovePlaceholder();
                }
            }
        }

        /// <summary>Formats the nodes shown (the children of expanded nodes too), as the tree does when it draws them.</summary>
        private void FormatShownNodes(RadTreeNodeCollection nodes)
        {
            foreach (RadTreeNode node in nodes)
            {
                FormatNode(node);
                if (node.TreeNode.IsExpanded)
                {
                    FormatShownNodes(node.Nodes);
                }
            }
        }

        /// <summary>Formats every node again.</summary>
        internal void FormatAllNodes()
        {
            foreach (RadTreeNode node in AllNodes(_nodes))
            {
                FormatNode(node);
            }
        }

        private static IEnumerable<RadTreeNode> AllNodes(RadTreeNodeCollection nodes)
        {
            foreach (RadTreeNode node in nodes)
            {
                yield return node;
                foreach (RadTreeNode child in AllNodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        /// <summary>Asks NodesNeeded for the children of a node not yet loaded (lazy trees).</summary>
        internal void EnsureChildrenLoaded(RadTreeNode node)
        {
            if (!IsLazy || node.ChildrenLoaded)
            {
                return;
            }
            node.ChildrenLoaded = true;
            if (node.Nodes.Count > 0)
            {
                return;
            }
            node.Nodes.RemovePlaceholder();
            List<RadTreeNode> children = new List<RadTreeNode>();
            OnNodesNeeded(new NodesNeededEventArgs(node, children));
            _tree.BeginUpdate();
            try
            {
                foreach (RadTreeNode child in children)
                {
                    node.Nodes.Add(child);
                }
            }
            finally
            {
                _tree.EndUpdate();
            }
        }

        internal void ApplyNodeImage(RadTreeNode node)
        {
            if (node.Image == null)
            {
                return;
            }
            if (_tree.ImageList == null)
            {
                _tree.ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
            }
            string key = "img" + node.Image.GetHashCode();
            if (!_tree.ImageList.Images.ContainsKey(key))
            {
                _tree.ImageList.Images.Add(key, node.Image);
            }
            node.TreeNode.ImageKey = key;
            node.TreeNode.SelectedImageKey = key;
        }

        #endregion

        #region Selection

        internal bool IsNodeSelected(RadTreeNode node)
        {
            return _tree.SelectedNode == node.TreeNode || _selectedNodes.Contains(node);
        }

        internal void SetNodeSelected(RadTreeNode node, bool selected)
        {
            if (selected)
            {
                if (!_selectedNodes.Contains(node))
                {
                    _selectedNodes.Add(node);
                }
                if (_tree.SelectedNode != node.TreeNode && (!MultiSelect || _tree.SelectedNode == null))
                {
                    SelectedNode = node;
                }
                if (MultiSelect && _tree.SelectedNode != node.TreeNode)
                {
                    node.TreeNode.BackColor = SystemColors.Highlight;
                    node.TreeNode.ForeColor = SystemColors.HighlightText;
                }
            }
            else
            {
                _selectedNodes.Remove(node);
                // Unselecting sets the node's own colours to empty. This also drops colours set
                // through the node's ForeColor or BackColor or applied from NodeFormatting.
                // Telerik draws selection without changing the node's colours.
                node.TreeNode.BackColor = Color.Empty;
                node.TreeNode.ForeColor = Color.Empty;
                if (_tree.SelectedNode == node.TreeNode)
                {
                    _tree.SelectedNode = null;
                }
            }
        }

        private void Tree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            if (node == null)
            {
                e.Cancel = true;
                return;
            }
        }

        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            bool extend = MultiSelect && (ModifierKeys & Keys.Control) == Keys.Control;
            if (!extend)
            {
                foreach (RadTreeNode selected in _selectedNodes.ToList())
                {
                    if (selected != node)
                    {
                        selected.TreeNode.BackColor = Color.Empty;
                        selected.TreeNode.ForeColor = Color.Empty;
                    }
                }
                _selectedNodes.Clear();
            }
            if (node != null && !_selectedNodes.Contains(node))
            {
                _selectedNodes.Add(node);
            }
            foreach (RadTreeNode selected in _selectedNodes)
            {
                if (selected != node)
                {
                    selected.TreeNode.BackColor = SystemColors.Highlight;
                    selected.TreeNode.ForeColor = SystemColors.HighlightText;
                }
            }
            OnSelectedNodeChanged(new RadTreeViewEventArgs(node, e.Action == TreeViewAction.ByMouse ? RadTreeViewAction.ByMouse : e.Action == TreeViewAction.ByKeyboard ? RadTreeViewAction.ByKeyboard : RadTreeViewAction.Unknown));
        }

        #endregion

        #region Expanding

        private void Tree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            if (node == null)
            {
                return;
            }
            // The children are loaded first, as the real tree loads them when a node's Nodes are read.
            EnsureChildrenLoaded(node);
            RadTreeViewCancelEventArgs args = new RadTreeViewCancelEventArgs(node, RadTreeViewAction.Expand);
            NodeExpandedChanging?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        private void Tree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            if (node != null)
            {
                FormatShownNodes(node.Nodes);
                OnNodeExpandedChanged(new RadTreeViewEventArgs(node, RadTreeViewAction.Expand));
            }
        }

        private void Tree_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            if (node == null)
            {
                return;
            }
            RadTreeViewCancelEventArgs args = new RadTreeViewCancelEventArgs(node, RadTreeViewAction.Collapse);
            NodeExpandedChanging?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        private void Tree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            if (node != null)
            {
                OnNodeExpandedChanged(new RadTreeViewEventArgs(node, RadTreeViewAction.Collapse));
            }
        }

        #endregion

        #region Checking

        /// <summary>A node's CheckState was set in code: show it, and in tri-state mode update children and parents.</summary>
        internal void OnNodeCheckStateSet(RadTreeNode node)
        {
            bool setting = _settingChecks;
            _settingChecks = true;
            try
            {
                // A Windows Forms check box has no third state, so Indeterminate shows as
                // unchecked here. A parent with some children checked looks unchecked, whereas
                // Telerik draws a mixed check box.
                node.TreeNode.Checked = node.CheckState == ToggleState.On;
                if (_triStateMode && !setting)
                {
                    PropagateCheck(node);
                }
            }
            finally
            {
                _settingChecks = setting;
            }
            if (!setting)
            {
                NodeCheckedChanged?.Invoke(this, new TreeNodeCheckedEventArgs(node));
            }
        }

        private void Tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_settingChecks)
            {
                return;
            }
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            if (node == null)
            {
                return;
            }
            node.CheckState = e.Node.Checked ? ToggleState.On : ToggleState.Off;
        }

        private void PropagateCheck(RadTreeNode node)
        {
            if (node.CheckState != ToggleState.Indeterminate)
            {
                foreach (RadTreeNode child in AllNodes(node.Nodes))
                {
                    child.CheckState = node.CheckState;
                }
            }
            for (RadTreeNode parent = node.Parent; parent != null; parent = parent.Parent)
            {
                ToggleState state = parent.Nodes.All(entry => entry.CheckState == ToggleState.On) ? ToggleState.On
                    : parent.Nodes.All(entry => entry.CheckState == ToggleState.Off) ? ToggleState.Off : ToggleState.Indeterminate;
                parent.CheckState = state;
            }
        }

        #endregion

        #region Mouse, editing, drag

        private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            if (node == null)
            {
                return;
            }
            if (e.Button == MouseButtons.Right && SelectedNode != node)
            {
                SelectedNode = node;
            }
            if (MultiSelect && e.Button == MouseButtons.Left && (ModifierKeys & Keys.Control) == Keys.Control && IsNodeSelected(node) && SelectedNode != node)
            {
                SetNodeSelected(node, false);
            }
            NodeMouseClick?.Invoke(this, new RadTreeViewEventArgs(node, RadTreeViewAction.ByMouse));
            if (ToggleMode == ToggleMode.SingleClick && e.Button == MouseButtons.Left)
            {
                node.Toggle();
            }
        }

        private void Tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            if (node != null)
            {
                NodeMouseDoubleClick?.Invoke(this, new RadTreeViewEventArgs(node, RadTreeViewAction.ByMouse));
            }
        }

        private void Tree_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            if (node == null)
            {
                return;
            }
            TreeNodeElement element;
            _nodeElements.TryGetValue(node, out element);
            element = element ?? new TreeNodeElement(node);
            if (!ShowNodeToolTips)
            {
                ShowToolTipFor(element, node.ToolTipText, _tree);
                return;
            }
            ToolTipTextNeededEventArgs args = new ToolTipTextNeededEventArgs(Behavior.ToolTip, node.ToolTipText) { Item = element };
            OnToolTipTextNeeded(element, args);
            node.TreeNode.ToolTipText = args.ToolTipText;
        }

        private void Tree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            TreeNodeEditingEventArgs args = new TreeNodeEditingEventArgs(node);
            Editing?.Invoke(this, args);
            if (args.Cancel)
            {
                e.CancelEdit = true;
                return;
            }
            _editingNode = node;
            // The editor handed over is a new RadTextBoxEditor that is not kept or used anywhere
            // here. The label is edited in the TreeView's own edit box, so settings a handler
            // makes on this editor do not reach that box. In Telerik, this event gives the editor
            // that is actually open.
            EditorInitialized?.Invoke(this, new TreeNodeEditorInitializedEventArgs(node, new RadTextBoxEditor()));
        }

        private void Tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Node);
            _editingNode = null;
            if (node == null)
            {
                return;
            }
            bool canceled = e.Label == null;
            if (!canceled)
            {
                e.CancelEdit = true;
                node.Text = e.Label;
            }
            TreeNodeElement element;
            if (!_nodeElements.TryGetValue(node, out element))
            {
                element = new TreeNodeElement(node);
            }
            // The editor argument is always null here, unlike Telerik, where Edited carries the
            // editor that was used.
            Edited?.Invoke(this, new TreeNodeEditedEventArgs(element, null, canceled));
        }

        private void Tree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            RadTreeNode node = RadTreeNode.FromTreeNode(e.Item as TreeNode);
            if (AllowDragDrop && node != null)
            {
                // This only starts a Windows Forms drag with the RadTreeNode as data. Nothing in
                // this stub moves the node when it is dropped, so that is left to DragDrop
                // handlers. Telerik's built-in drag and drop moves the node itself.
                _tree.DoDragDrop(node, DragDropEffects.Move | DragDropEffects.Copy);
            }
            else
            {
                OnItemDrag(e);
            }
        }

        /// <summary>Raised when the user starts dragging a node and the tree does not drag it itself.</summary>
        public event ItemDragEventHandler ItemDrag;

        protected virtual void OnItemDrag(ItemDragEventArgs e)
        {
            ItemDrag?.Invoke(this, e);
        }

        /// <summary>The node element under a point of the tree.</summary>
        RadElement IElementHitTester.HitTestElement(Point point)
        {
            RadTreeNode node = GetNodeAt(point);
            if (node == null)
            {
                return null;
            }
            TreeNodeElement element;
            if (!_nodeElements.TryGetValue(node, out element))
            {
                element = new TreeNodeElement(node);
                element.ElementTree = ElementTree;
                _nodeElements[node] = element;
            }
            return element;
        }

        #endregion
    }
}
