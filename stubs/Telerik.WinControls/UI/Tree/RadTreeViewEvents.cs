// Stands in for Telerik WinControls (no registry serves it): the event data of RadTreeView and its node elements.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A node event.
    /// </summary>
    public class RadTreeViewEventArgs : EventArgs
    {
        public RadTreeViewEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeViewEventArgs(RadTreeNode node, RadTreeViewAction action)
            : this(node)
        {
            Action = action;
        }

        public RadTreeNode Node { get; private set; }
        public RadTreeViewAction Action { get; private set; }
    }

    /// <summary>
    /// A cancellable node event.
    /// </summary>
    public class RadTreeViewCancelEventArgs : CancelEventArgs
    {
        public RadTreeViewCancelEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeViewCancelEventArgs(RadTreeNode node, RadTreeViewAction action)
            : this(node)
        {
            Action = action;
        }

        public RadTreeNode Node { get; private set; }
        public RadTreeViewAction Action { get; private set; }
    }

    /// <summary>
    /// What caused a node event.
    /// </summary>
    public enum RadTreeViewAction
    {
        Unknown,
        ByKeyboard,
        ByMouse,
        Collapse,
        Expand
    }

    /// <summary>
    /// A node's check state changed.
    /// </summary>
    public class TreeNodeCheckedEventArgs : RadTreeViewEventArgs
    {
        public TreeNodeCheckedEventArgs(RadTreeNode node)
            : base(node)
        {
        }
    }

    public delegate void TreeNodeCheckedEventHandler(object sender, TreeNodeCheckedEventArgs e);

    /// <summary>
    /// Lets the handler style a node before it shows.
    /// </summary>
    public class TreeNodeFormattingEventArgs : EventArgs
    {
        public TreeNodeFormattingEventArgs(TreeNodeElement nodeElement)
        {
            NodeElement = nodeElement;
        }

        public TreeNodeElement NodeElement { get; private set; }

        public RadTreeNode Node
        {
            get { return NodeElement.Data; }
        }
    }

    public delegate void TreeNodeFormattingEventHandler(object sender, TreeNodeFormattingEventArgs e);

    /// <summary>
    /// Asks for the children of a node (lazy trees).
    /// </summary>
    public class NodesNeededEventArgs : EventArgs
    {
        public NodesNeededEventArgs(RadTreeNode parent, IList<RadTreeNode> nodes)
        {
            Parent = parent;
            Nodes = nodes;
        }

        public RadTreeNode Parent { get; private set; }

        /// <summary>The list the handler adds the children to.</summary>
        public IList<RadTreeNode> Nodes { get; private set; }
    }

    public delegate void NodesNeededEventHandler(object sender, NodesNeededEventArgs e);

    /// <summary>
    /// A node label edit is about to start; the handler may cancel.
    /// </summary>
    public class TreeNodeEditingEventArgs : CancelEventArgs
    {
        public TreeNodeEditingEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeNode Node { get; private set; }
    }

    public delegate void TreeNodeEditingEventHandler(object sender, TreeNodeEditingEventArgs e);

    /// <summary>
    /// The editor of a node label was opened.
    /// </summary>
    public class TreeNodeEditorInitializedEventArgs : EventArgs
    {
        public TreeNodeEditorInitializedEventArgs(RadTreeNode node, IInputEditor editor)
        {
            Node = node;
            Editor = editor;
        }

        public RadTreeNode Node { get; private set; }
        public IInputEditor Editor { get; private set; }
    }

    public delegate void TreeNodeEditorInitializedEventHandler(object sender, TreeNodeEditorInitializedEventArgs e);

    /// <summary>
    /// A node label edit ended.
    /// </summary>
    public class TreeNodeEditedEventArgs : EventArgs
    {
        public TreeNodeEditedEventArgs(TreeNodeElement nodeElement, IInputEditor editor, bool canceled)
        {
            NodeElement = nodeElement;
            Editor = editor;
            Canceled = canceled;
        }

        public TreeNodeElement NodeElement { get; private set; }
        public IInputEditor Editor { get; private set; }
        public bool Canceled { get; private set; }

        public RadTreeNode Node
        {
            get { return NodeElement.Data; }
        }
    }

    public delegate void TreeNodeEditedEventHandler(object sender, TreeNodeEditedEventArgs e);

    /// <summary>
    /// Where a dragged node goes relative to the target node.
    /// </summary>
    public enum DropPosition
    {
        None,
        BeforeNode,
        AfterNode,
        AsChildNode
    }

    /// <summary>
    /// What a click on a node toggles.
    /// </summary>
    public enum ToggleMode
    {
        None,
        SingleClick,
        DoubleClick
    }

    /// <summary>
    /// The element of a node: the node, its expander and its height, which NodeFormatting handlers set.
    /// </summary>
    public class TreeNodeElement : LightVisualElement
    {
        public TreeNodeElement(RadTreeNode node)
        {
            Data = node;
            ExpanderElement = new TreeNodeExpanderItem();
            Children.Add(ExpanderElement);
        }

        /// <summary>The node.</summary>
        public RadTreeNode Data { get; private set; }

        /// <summary>The expand/collapse sign.</summary>
        public TreeNodeExpanderItem ExpanderElement { get; private set; }

        /// <summary>The height of the node.</summary>
        public int ItemHeight { get; set; }

        public bool IsSelected
        {
            get { return Data.Selected; }
        }

        public bool IsExpanded
        {
            get { return Data.Expanded; }
        }
    }

    /// <summary>
    /// The expand/collapse sign of a node.
    /// </summary>
    public class TreeNodeExpanderItem : LightVisualElement
    {
    }

    /// <summary>
    /// The main element of RadTreeView.
    /// </summary>
    public class RadTreeViewElement : LightVisualElement
    {
        private readonly RadTreeView _tree;

        internal RadTreeViewElement(RadTreeView tree)
        {
            _tree = tree;
        }

        /// <summary>What an update refreshes.</summary>
        public enum UpdateActions
        {
            Reset,
            Resume,
            StateChange,
            ItemAdded
        }

        /// <summary>Formats the nodes again and repaints.</summary>
        public void Update(UpdateActions updateAction)
        {
            _tree.FormatAllNodes();
            _tree.Invalidate(true);
        }

        public int ItemHeight
        {
            get { return _tree.TreeViewControl.ItemHeight; }
            set { _tree.TreeViewControl.ItemHeight = Math.Max(1, value); }
        }

        /// <summary>The extra space between nodes.</summary>
        public int NodeSpacing
        {
            get { return _tree.SpacingBetweenNodes; }
            set { _tree.SpacingBetweenNodes = value; }
        }

        public int TreeIndent
        {
            get { return _tree.TreeIndent; }
            set { _tree.TreeIndent = value; }
        }

        public bool AllowArbitraryItemHeight
        {
            get { return _tree.AllowArbitraryItemHeight; }
            set { _tree.AllowArbitraryItemHeight = value; }
        }
    }
}
