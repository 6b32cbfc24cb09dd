// Stands in for Telerik WinControls (no registry serves it): a node of RadTreeView, backed by a Windows Forms TreeNode.
using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A node: its text, tag, image, check state and child nodes. It is shown by a Windows Forms TreeNode
    /// that follows it.
    /// </summary>
    public class RadTreeNode
    {
        #region Fields

        private readonly TreeNode _node;
        private readonly RadTreeNodeCollection _nodes;
        private string _text;
        private ToggleState _checkState;
        private Image _image;
        private string _toolTipText;

        #endregion

        #region Constructor

        public RadTreeNode()
            : this(string.Empty)
        {
        }

        public RadTreeNode(string text)
        {
            _node = new TreeNode { Tag = this };
            SetText(text);
            _nodes = new RadTreeNodeCollection(this, null);
        }

        public RadTreeNode(string text, bool expanded)
            : this(text)
        {
            Expanded = expanded;
        }

        #endregion

        #region Properties

        /// <summary>The Windows Forms node that shows this node.</summary>
        internal TreeNode TreeNode
        {
            get { return _node; }
        }

        /// <summary>Whether NodesNeeded has given the children (lazy trees).</summary>
        internal bool ChildrenLoaded { get; set; }

        /// <summary>The text, which may be Telerik's HTML-like markup ("&lt;html&gt;&lt;b&gt;PID.3&lt;/b&gt; - ...").</summary>
        public virtual string Text
        {
            get { return _text; }
            set { SetText(value); }
        }

        public string Name
        {
            get { return _node.Name; }
            set { _node.Name = value; }
        }

        public object Tag { get; set; }

        public object Value { get; set; }

        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value;
                _node.ToolTipText = value;
            }
        }

        /// <summary>The child nodes.</summary>
        public RadTreeNodeCollection Nodes
        {
            get { return _nodes; }
        }

        /// <summary>The parent node (null for a root node).</summary>
        public RadTreeNode Parent { get; internal set; }

        /// <summary>The tree the node is in.</summary>
        public RadTreeView TreeView
        {
            get
            {
                RadTreeNode root = this;
                while (root.Parent != null)
                {
                    root = root.Parent;
                }
                return root.OwnerTree;
            }
        }

        internal RadTreeView OwnerTree { get; set; }

        /// <summary>The position among the siblings.</summary>
        public int Index
        {
            get
            {
                if (Parent != null)
                {
                    return Parent.Nodes.IndexOf(this);
                }
                RadTreeView tree = OwnerTree;
                return tree != null ? tree.Nodes.IndexOf(this) : -1;
            }
        }

        /// <summary>The depth (0 for root nodes).</summary>
        public int Level
        {
            get { return Parent != null ? Parent.Level + 1 : 0; }
        }

        public bool Expanded
        {
            get { return _node.IsExpanded; }
            set
            {
                if (value)
                {
                    Expand();
                }
                else
                {
                    Collapse();
                }
            }
        }

        public bool IsExpanded
        {
            get { return _node.IsExpanded; }
        }

        /// <summary>Whether the node is selected.</summary>
        public bool Selected
        {
            get
            {
                RadTreeView tree = TreeView;
                return tree != null && tree.IsNodeSelected(this);
            }
            set
            {
                RadTreeView tree = TreeView;
                if (tree != null)
                {
                    tree.SetNodeSelected(this, value);
                }
            }
        }

        public bool IsSelected
        {
            get { return Selected; }
        }

        /// <summary>Whether the node is the current (focused) node.</summary>
        public bool Current
        {
            get
            {
                RadTreeView tree = TreeView;
                return tree != null && tree.SelectedNode == this;
            }
            set
            {
                RadTreeView tree = TreeView;
                if (tree != null && value)
                {
                    tree.SelectedNode = this;
                }
            }
        }

        /// <summary>The check state.</summary>
        public ToggleState CheckState
        {
            get { return _checkState; }
            set
            {
                if (_checkState == value)
                {
                    return;
                }
                _checkState = value;
                RadTreeView tree = TreeView;
                if (tree != null)
                {
                    tree.OnNodeCheckStateSet(this);
                }
                else
                {
                    _node.Checked = value == ToggleState.On;
                }
            }
        }

        public bool Checked
        {
            get { return _checkState == ToggleState.On; }
            set { CheckState = value ? ToggleState.On : ToggleState.Off; }
        }

        public int ImageIndex
        {
            get { return _node.ImageIndex; }
            set
            {
                _node.ImageIndex = value;
                _node.SelectedImageIndex = value;
            }
        }

        public string ImageKey
        {
            get { return _node.ImageKey; }
            set
            {
                _node.ImageKey = value;
                _node.SelectedImageKey = value;
            }
        }

        public int SelectedImageIndex
        {
            get { return _node.SelectedImageIndex; }
            set { _node.SelectedImageIndex = value; }
        }

        /// <summary>An image of the node (added to the tree's image list).</summary>
        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                RadTreeView tree = TreeView;
                if (tree != null)
                {
                    tree.ApplyNodeImage(this);
                }
            }
        }

        public Font Font
        {
            get { return _node.NodeFont; }
            set { _node.NodeFont = value; }
        }

        public Color ForeColor
        {
            get { return _node.ForeColor; }
            set { _node.ForeColor = value; }
        }

        public Color BackColor
        {
            get { return _node.BackColor; }
            set { _node.BackColor = value; }
        }

        /// <summary>The bounds of the node on screen in the tree.</summary>
        public Rectangle Bounds
        {
            get { return _node.Bounds; }
        }

        /// <summary>
        /// Enabled and Visible are only stored, and nothing in this stub reads them. A node set to
        /// false still shows, can be selected and can be edited. In Telerik, such a node is
        /// disabled or hidden.
        /// </summary>
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;

        public RadTreeNode NextVisibleNode
        {
            get { return FromTreeNode(_node.NextVisibleNode); }
        }

        public RadTreeNode PrevVisibleNode
        {
            get { return FromTreeNode(_node.PrevVisibleNode); }
        }

        public RadTreeNode FirstNode
        {
            get { return _nodes.Count > 0 ? _nodes[0] : null; }
        }

        public string FullPath
        {
            // The separator is always a backslash here. Telerik takes it from the tree's
            // PathSeparator, so a tree with another separator gives another path there. Example:
            // node "B" under root "A" gives "A\B" here.
            get { return Parent != null ? Parent.FullPath + "\\" + Text : Text; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Keeps the text and shows it: Telerik draws a text starting with &lt;html&gt; as formatted text, so its tags are
        /// not shown and its entities are decoded.
        /// </summary>
        private void SetText(string text)
        {
            _text = text ?? string.Empty;
            _node.Text = _text.StartsWith("<html>", StringComparison.OrdinalIgnoreCase)
                ? WebUtility.HtmlDecode(Regex.Replace(_text, "<[^>]*>", string.Empty))
                : _text;
        }

        internal static RadTreeNode FromTreeNode(TreeNode node)
        {
            return node != null ? node.Tag as RadTreeNode : null;
        }

        /// <summary>Expands the node (loading its children first in a lazy tree).</summary>
        public void Expand()
        {
            RadTreeView tree = TreeView;
            if (tree != null)
            {
                tree.EnsureChildrenLoaded(this);
            }
            _node.Expand();
        }

        public void Collapse()
        {
            _node.Collapse();
        }

        public void Collapse(bool ignoreChildren)
        {
            _node.Collapse(ignoreChildren);
        }

        public void Toggle()
        {
            if (_node.IsExpanded)
            {
                Collapse();
            }
            else
            {
                Expand();
            }
        }

        /// <summary>Expands the node and all below it.</summary>
        public void ExpandAll()
        {
            Expand();
            foreach (RadTreeNode child in _nodes)
            {
                child.ExpandAll();
            }
        }

        public void CollapseAll()
        {
            _node.Collapse(false);
        }

        public void EnsureVisible()
        {
            _node.EnsureVisible();
        }

        /// <summary>Removes the node from its parent or tree.</summary>
        public void Remove()
        {
            if (Parent != null)
            {
                Parent.Nodes.Remove(this);
            }
            else if (OwnerTree != null)
            {
                OwnerTree.Nodes.Remove(this);
            }
        }

        public void BeginEdit()
        {
            _node.BeginEdit();
        }

        public override string ToString()
        {
            return Text;
        }

        #endregion
    }
}
