/*
 * Wraps a Telerik RadTreeView around a hierarchy of BaseNode objects, showing each one through a
 * CxTreeNode whose children are created only when the tree asks for them through NodesNeeded.
 * Setting RootNodes rebuilds the top level and hooks the formatting and child-loading handlers;
 * Dispose and every rebuild unbind all wrappers first. Check-state changes are written back to the
 * base node and re-raised as this class's own NodeCheckedChanged. Two counters can hold back check
 * notifications and child loading. Expanded state can be captured as a tree of index-and-text
 * records and replayed after the nodes are rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    public class CxTreeView : RadTreeView
    {
        #region Constructors

        public CxTreeView() : base()
        {
            this.ThemeName = "AlmevanTheme";
            // This class declares its own NodeCheckedChanged event, which hides the inherited one,
            // so base. is needed to subscribe to RadTreeView's event; the handler translates it
            // and re-raises it.
            base.NodeCheckedChanged += CxTreeView_NodeCheckedChanged;
        }

        protected override void Dispose(bool disposing)
        {
            // Mirrors the teardown in the RootNodes setter: handlers off, wrappers at every depth
            // unbound, top level cleared, then the base control disposed.
            NodesNeeded -= CxTreeView_NodesNeeded;
            NodeFormatting -= CxTreeView_NodeFormatting;
            UnbindBaseNodesAndClear();
            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Shortcuts apply only when the base control left the key unhandled. Shift with keypad
            // * expands all nodes, Shift with keypad - collapses all, and Ctrl+C copies the first
            // selected base node.
            if (!e.Handled)
            {
                // Expand
                if (e.Shift && e.KeyCode == Keys.Multiply) { ExpandAll(); }
                // Contract
                else if (e.Shift && e.KeyCode == Keys.Subtract) { CollapseAll(); }
                // Copy to clipboard
                else if (e.Control && e.KeyCode == Keys.C)
                {
                    var selectedBaseNode = SelectedBaseNode;
                    if (selectedBaseNode != null) { selectedBaseNode.CopyToClipboard();}
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            try
            {
                // The menu is rebuilt and shown for a right-button release only when something
                // listens to Actions_Needed; without a listener the menu's items are left as they
                // are.
                if (Actions_Needed != null && e.Button == MouseButtons.Right)
                {
                    // Old items are removed first, with the click handler passed along. Listeners
                    // then fill args.Actions for the selected base node, or for null when nothing
                    // or a non-Cx node is selected, and setting Cancel suppresses the menu. Any
                    // exception is logged, not rethrown.
                    MenuUtil.ClearToolStripItemCollection(ContextMenuStrip.Items, ctxMenu_Item_Clicked);
                    var selectedNode = SelectedNode as CxTreeNode;
                    var args = new NodeSelectionActionsNeededEventArgs(selectedNode != null ? selectedNode.BaseNode : null);
                    if (OnActions_Needed(args))
                    {
                        MenuUtil.AddToolStripItemsToCollection(ContextMenuStrip.Items, args.Actions, true, ctxMenu_Item_Clicked);
                        ContextMenuStrip.Show(MousePosition);
                    }
                }
            }
            catch (Exception ex) { ErrorUtil.LogError(ex); }
        }

        void CxTreeView_NodeFormatting(object sender, TreeNodeFormattingEventArgs e)
        {
            var cxNode = e.Node as CxTreeNode;
            if (cxNode != null)
            {
                // The expander shows only when the base node reports children, so a node whose
                // children are not loaded yet still looks expandable.
                e.NodeElement.ExpanderElement.Visibility = cxNode.BaseNode.ContainsNode ?
                    Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Hidden;
                if (AllowArbitraryItemHeight)
                {
                    // With arbitrary item heights allowed, multi-line text gets 13 px per line
                    // plus 7: for example, 3 lines give 46 px. Single-line nodes keep the height
                    // they already have.
                    var lineCount = cxNode.Text.LineCount();
                    if (lineCount > 1) { e.NodeElement.ItemHeight = 13 * lineCount + 7; }
                }
            }
        }

        /// <summary>
        /// A node checked or unchecked selects its base node or not; the tree's listeners are told.
        /// </summary>
        private void CxTreeView_NodeCheckedChanged(object sender, TreeNodeCheckedEventArgs e)
        {
            var cxNode = e.Node as CxTreeNode;
            if (cxNode != null && cxNode.BaseNode != null)
            {
                // On maps to Selected, Off to NotSelected, and any other state to Partial. The
                // base node is updated even while notifications are suspended; only the re-raised
                // event is held back.
                cxNode.BaseNode.SelectionType = e.Node.CheckState == Telerik.WinControls.Enumerations.ToggleState.On ? SelectionType.Selected : e.Node.CheckState == Telerik.WinControls.Enumerations.ToggleState.Off ? SelectionType.NotSelected : SelectionType.Partial;
                if (_suspendedNodeCheckedChangedCount == 0) { OnNodeCheckedChanged(cxNode); }
            }
        }

        private void CxTreeView_NodesNeeded(object sender, NodesNeededEventArgs e)
        {
            // While suspended (count below zero) no children are supplied, so reading child
            // collections during GetExpandedNodes does not fill them. Otherwise each child
            // BaseNode gets a new CxTreeNode wrapper every time the parent's children are
            // requested.
            if (!NodesNeededSuspended)
            {
                var cxNode = e.Parent as CxTreeNode;
                if (cxNode != null && cxNode.BaseNode.ContainsNode)
                {
                    foreach (BaseNode childNode in cxNode.BaseNode.Nodes)
                    {
                        e.Nodes.Add(new CxTreeNode(childNode));
                    }
                }
            }
        }

        private void ctxMenu_Item_Clicked(object sender, EventArgs e)
        {
            try
            {
                var item = sender as ToolStripItem;
                // Only items whose Tag holds a MenuEntry run an action; other items are ignored,
                // and an exception from the action is logged rather than propagated.
                if (item != null && item.Tag is MenuEntry) { ((MenuEntry)item.Tag).PerformAction(); }
            }
            catch (Exception ex) { ErrorUtil.LogError(ex); }
        }

        #endregion

        #region Public Properties

        [DefaultValue("AlmevanTheme")]
        public override String ThemeName
        {
            get { return base.ThemeName; }
            set { base.ThemeName = value; }
        }

        /// <summary>
        /// Reports RadTreeView's full type name instead of this subclass's, so the theme is looked
        /// up under RadTreeView.
        /// </summary>
        public override string ThemeClassName
        {
            get { return typeof (RadTreeView).FullName; }
            set { base.ThemeClassName = value; }
        }

        [DefaultValue(false)]
        public bool AllowSelectSingleNode { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList RootNodes
        {
            // Builds a new list on each read from top-level CxTreeNode wrappers only; changing the
            // returned list does not change the tree.
            get { return Nodes.OfType<CxTreeNode>().Select(entry => entry.BaseNode).ToList(); }
            set
            {
                // Handlers are detached before the rebuild and attached again only after all roots
                // are added, which keeps each handler subscribed at most once across repeated
                // sets. Assigning null leaves an empty tree with both handlers detached.
                using (DeferRefresh())
                {
                    NodesNeeded -= CxTreeView_NodesNeeded;
                    NodeFormatting -= CxTreeView_NodeFormatting;
                    UnbindBaseNodesAndClear();
                    if (value != null)
                    {
                        foreach (BaseNode rootNode in value)
                        {
                            Nodes.Add(new CxTreeNode(rootNode));
                        }
                        NodeFormatting += CxTreeView_NodeFormatting;
                        NodesNeeded += CxTreeView_NodesNeeded;
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsAllNodesChecked
        {
            // Checks only top-level nodes, and returns true for an empty tree because no node
            // fails the test.
            get { return !Nodes.Any(entry => entry.CheckState != Telerik.WinControls.Enumerations.ToggleState.On); }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        public BaseNode SelectedBaseNode
        {
            // Returns null when nothing is selected or no selected node is a CxTreeNode. The
            // setter ignores null and otherwise delegates to the base node's own Select.
            get { return SelectedBaseNodes.FirstOrDefault(); }
            set
            {
                if (value != null) { value.Select(); }
            }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        public List<BaseNode> SelectedBaseNodes
        {
            // Builds a new list on each read, in SelectedNodes order, and skips selected nodes
            // that are not CxTreeNode wrappers.
            get { return SelectedNodes.OfType<CxTreeNode>().Select(entry => entry.BaseNode).ToList(); }
        }

        public bool NodesNeededSuspended
        {
            // Suspension is a negative count: each SuspendNodesNeeded subtracts one and each
            // ResumeNodesNeeded adds one.
            get { return _suspendedNodesNeededCount < 0; }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                // Created lazily on the first read with the shared menu renderer, so OnMouseUp
                // always has a strip to fill.
                if (base.ContextMenuStrip == null)
                {
                    base.ContextMenuStrip = new ContextMenuStrip
                                            {
                                                RenderMode = ToolStripRenderMode.Professional,
                                                Renderer = MenuRenderer.Instance
                                            };
                }
                return base.ContextMenuStrip;
            }
            set { base.ContextMenuStrip = value; }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Both counters start at zero, which means active, and go negative while suspended.
        /// </summary>
        private Int64 _suspendedNodeCheckedChangedCount;
        private Int64 _suspendedNodesNeededCount;

        public void SuspendNodeCheckedChanged()
        {
            _suspendedNodeCheckedChangedCount--;
        }

        /// <summary>
        /// Calls nest. After two suspends the count is -2; the first resume brings it to -1 with no
        /// event, and the second reaches 0 and raises NodeCheckedChanged once for the given node.
        /// This count is not clamped, so each resume needs a matching earlier suspend.
        /// </summary>
        public void ResumeNodeCheckedChanged(CxTreeNode node)
        {
            _suspendedNodeCheckedChangedCount++;
            if (_suspendedNodeCheckedChangedCount == 0) { OnNodeCheckedChanged(node); }
        }

        public void SuspendNodesNeeded()
        {
            _suspendedNodesNeededCount--;
        }

        public void ResumeNodesNeeded()
        {
            _suspendedNodesNeededCount++;
            // Clamped at zero so that surplus resumes cannot build up credit that would cancel a
            // later suspend.
            if (_suspendedNodesNeededCount > 0) { _suspendedNodesNeededCount = 0; }
        }

        public List<CxTreeViewExpandedNode> GetExpandedNodes()
        {
            var expandedNodes = new List<CxTreeViewExpandedNode>();
            // Child loading is suspended around the walk so that inspecting nodes adds no
            // children. The result holds only expanded nodes, nested by level.
            SuspendNodesNeeded();
            GetExpandedNodeRec(Nodes, ref expandedNodes);
            ResumeNodesNeeded();
            return expandedNodes;
        }

        public void ExpandNodes(List<CxTreeViewExpandedNode> expandedNodes)
        {
            // Replays a list from GetExpandedNodes from the top level down; a null list expands
            // nothing.
            ExpandNodeRec(Nodes, expandedNodes);
        }

        #endregion

        #region Event

        public event EventHandler<TreeNodeCheckedEventArgs> NodeCheckedChanged;

        protected void OnNodeCheckedChanged(CxTreeNode node)
        {
            if (NodeCheckedChanged != null) { NodeCheckedChanged(this, new TreeNodeCheckedEventArgs(node)); }
        }

        public event EventHandler<NodeSelectionActionsNeededEventArgs> Actions_Needed;

        protected bool OnActions_Needed(NodeSelectionActionsNeededEventArgs e)
        {
            if (Actions_Needed != null) { Actions_Needed(this, e); }
            return !e.Cancel;
        }

        #endregion

        #region Utility Methods

        private void UnbindBaseNodesAndClear()
        {
            // Unbinds wrappers at every depth before removing the top level.
            UnbindBaseNodes(Nodes);
            Nodes.Clear();
        }

        private static void UnbindBaseNodes(RadTreeNodeCollection nodes)
        {
            foreach (var node in nodes)
            {
                if (node is CxTreeNode)
                {
                    ((CxTreeNode)node).UnbindBaseNode();
                }
                UnbindBaseNodes(node.Nodes);
            }

        }

        /// <summary>
        /// The list behind the ref argument is created only when the first expanded node at this
        /// level is found, so a level with nothing expanded yields null. For example, collapsed
        /// root A and expanded root B, whose first child C is also expanded, give one record
        /// {ExpectedIndex 1, Key B's text, ExpandedNodes [{0, C's text, null}]}.
        /// </summary>
        private static void GetExpandedNodeRec(RadTreeNodeCollection currentNodes, ref List<CxTreeViewExpandedNode> currentExpandedNodes)
        {
            for (int i = 0; i < currentNodes.Count; i++)
            {
                var node = currentNodes[i] as CxTreeNode;
                if(node.Expanded) // check only expanded nodes
                {
                    List<CxTreeViewExpandedNode> expandedChildNodes = null;
                    if (node.Nodes.Count > 0) // if node has children, check for expanded children and add to expandedChildNodes
                    {
                        GetExpandedNodeRec(node.Nodes, ref expandedChildNodes);
                    }

                    currentExpandedNodes = currentExpandedNodes ?? new List<CxTreeViewExpandedNode>();
                    currentExpandedNodes.Add(new CxTreeViewExpandedNode() { ExpectedIndex = i,  Key = GetExpandedNodeKey(node), ExpandedNodes = expandedChildNodes });
                }
            }
        }

        private static void ExpandNodeRec(RadTreeNodeCollection nodes, List<CxTreeViewExpandedNode> expandedNodes)
        {
            if (expandedNodes != null)
            {
                foreach (var expandedNode in expandedNodes)
                {
                    // A record whose node cannot be found is skipped together with its whole saved
                    // subtree.
                    var baseNode = FindExpandedNodeInCollection(nodes, expandedNode);
                    if (baseNode != null)
                    {
                        baseNode.Expand();
                        if (expandedNode.ContainsExpandedNode) // expand child nodes
                        {
                            ExpandNodeRec(baseNode.Nodes, expandedNode.ExpandedNodes);
                        }
                    }
                }
            }
        }

        private static CxTreeNode FindExpandedNodeInCollection(RadTreeNodeCollection nodes, CxTreeViewExpandedNode expandedNode)
        {
            // Matching tolerates a shift of one position: with a saved index of 2, slots 2, 1 and
            // 3 are tried in that order, and the node there must also have the saved key. A node
            // moved by two or more places is not found.
            CxTreeNode result = null;
            // Try to access the collection[index] and check if the key is the same to mitigate replaced nodes
            result = FindNodeInCollectionWithIndexAndKey(nodes, expandedNode.ExpectedIndex, expandedNode.Key);

            // If no node was found, check the node index other nodes in the collection to mitigate added/removed nodes
            if (result == null)
            {
                result = FindNodeInCollectionWithIndexAndKey(nodes, expandedNode.ExpectedIndex - 1, expandedNode.Key);
            }

            if (result == null)
            {
                result = FindNodeInCollectionWithIndexAndKey(nodes, expandedNode.ExpectedIndex + 1, expandedNode.Key);
            }

            return result;
        }

        private static CxTreeNode FindNodeInCollectionWithIndexAndKey(RadTreeNodeCollection nodes, Int32 nodeIndex, String key)
        {
            // An out-of-range index, such as -1 from probing before the first node, returns null.
            if (nodeIndex >= 0 && nodes != null && nodeIndex < nodes.Count)
            {
                var node = nodes[nodeIndex] as CxTreeNode;
                if (node != null && GetExpandedNodeKey(node) == key)
                {
                    return node;
                }
            }
            return null;
        }

        private static String GetExpandedNodeKey(CxTreeNode treeNode)
        {
            // The key is the base node's text, so a match needs equal text near the saved
            // position; a wrapper without a base node has a null key.
            if (treeNode == null || treeNode.BaseNode == null) { return null; }
            return treeNode.BaseNode.Text;
        }

        #endregion
    }
}
