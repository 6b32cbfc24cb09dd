// Stands in for Telerik WinControls (no registry serves it): the child nodes of a tree or node.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The nodes under a node (or the root nodes of a tree); keeps the Windows Forms nodes in step.
    /// </summary>
    public class RadTreeNodeCollection : Collection<RadTreeNode>
    {
        private readonly RadTreeNode _owner;
        private readonly RadTreeView _tree;

        internal RadTreeNodeCollection(RadTreeNode owner, RadTreeView tree)
        {
            _owner = owner;
            _tree = tree;
        }

        /// <summary>
        /// This stub shows the nodes by mirroring each one into a Windows Forms TreeNode, under the
        /// owner's TreeNode or the tree's root; Telerik's RadTreeView draws its own node elements
        /// instead.
        /// </summary>
        private TreeNodeCollection ViewNodes
        {
            get { return _owner != null ? _owner.TreeNode.Nodes : _tree.TreeViewControl.Nodes; }
        }

        private RadTreeView Tree
        {
            get { return _tree ?? (_owner != null ? _owner.TreeView : null); }
        }

        /// <summary>Adds a node with a text.</summary>
        public RadTreeNode Add(string text)
        {
            RadTreeNode node = new RadTreeNode(text);
            Add(node);
            return node;
        }

        public void AddRange(params RadTreeNode[] nodes)
        {
            foreach (RadTreeNode node in nodes)
            {
                Add(node);
            }
        }

        protected override void InsertItem(int index, RadTreeNode item)
        {
            if (item.Parent != null && item.Parent != _owner)
            {
                item.Parent.Nodes.Remove(item);
            }
            else if (item.OwnerTree != null && _tree == null)
            {
                item.OwnerTree.Nodes.Remove(item);
            }
            base.InsertItem(index, item);
            item.Parent = _owner;
            item.OwnerTree = _tree;
            RemovePlaceholder();
            if (item.TreeNode.Parent != null || item.TreeNode.TreeView != null)
            {
                item.TreeNode.Remove();
            }
            ViewNodes.Insert(Math.Min(index, ViewNodes.Count), item.TreeNode);
            RadTreeView tree = Tree;
            if (tree != null)
            {
                tree.OnNodeAdded(item);
            }
        }

        protected override void SetItem(int index, RadTreeNode item)
        {
            RemoveAt(index);
            Insert(index, item);
        }

        protected override void RemoveItem(int index)
        {
            RadTreeNode item = this[index];
            base.RemoveItem(index);
            item.TreeNode.Remove();
            item.Parent = null;
            item.OwnerTree = null;
            RadTreeView tree = Tree;
            if (tree != null)
            {
                tree.OnNodeRemoved(item);
            }
        }

        protected override void ClearItems()
        {
            foreach (RadTreeNode item in this)
            {
                item.Parent = null;
                item.OwnerTree = null;
            }
            base.ClearItems();
            ViewNodes.Clear();
            RadTreeView tree = Tree;
            if (tree != null)
            {
                tree.OnNodeRemoved(null);
            }
        }

        /// <summary>Removes the placeholder that shows the expander of a node not yet loaded.</summary>
        internal void RemovePlaceholder()
        {
            TreeNodeCollection nodes = ViewNodes;
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                if (nodes[i].Tag == RadTreeView.Placeholder)
                {
                    nodes.RemoveAt(i);
                }
            }
        }
    }
}
