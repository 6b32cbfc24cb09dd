/*
 * Extends the WinForms tree view with owner-drawn node text, an optional multi-selection mode,
 * scrolling while something is dragged near the top or bottom edge, and Shift+numpad shortcuts
 * that expand or collapse everything. The mouse, expand and collapse overrides record the latest
 * action in UserAction. OnNodeMouseClick reads that action together with the Shift and Control
 * state and picks a simple, Control or Shift selection. Each of these edits SelectedNodes and the
 * LastSelectedNode anchor. RefreshNodes then repaints only the rows whose state changed, and
 * OnDrawNode highlights nodes from SelectedNodes when multi-selection is on. Painting goes through
 * WM_PRINTCLIENT so the native control renders into the double buffer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
    public class CtxTreeView : TreeView, ICtxTreeView
    {
        #region Winapi Message Management

        private const int WM_PRINTCLIENT = 0x0318;
        private const int PRF_CLIENT = 0x00000004;

        #region TreeViewHitTestInfo Struct

        /// <summary>
        /// Mirrors the native hit-test record used with TVM_HITTEST: the point goes in, and flags
        /// and item handle come back. The field order must stay as is because the record is
        /// marshaled by reference into the native call.
        /// </summary>
        private struct TreeViewHitTestInfo
        {
            public Point pt;
            public int flags;
            public IntPtr hItem;
        }

        #endregion

        /// <summary>
        /// Takes the hit-test record by ref so the native call can write flags and hItem back;
        /// Scroll reuses the same signature for WM_VSCROLL with an empty record.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TreeViewHitTestInfo lParam);
        private const int TVM_HITTEST = 0x1111;

        #endregion

        #region Vertical Scroll

        private const int WM_VSCROLL = 0x0115;
        /// <summary>
        /// Heights in pixels of the bands at the top and bottom edges that trigger drag scrolling.
        /// The fast band lies inside the slow band, so it has to be tested first.
        /// </summary>
        private const int FAST_SCROLL_REGION_HEIGHT = 20;
        private const int SLOW_SCROLL_REGION_HEIGHT = 40;
        private enum ScrollDirection { Up, Down }

        #endregion

        #region Custom Drawing Management

        /// <summary>
        /// Raised at the start of every OnDrawNode, before the default drawing; a handler can set
        /// DrawDefault to false to take over drawing of that node.
        /// </summary>
        public event EventHandler<DrawTreeNodeEventArgs> DrawNode_Needed;

        #endregion

        #region Constructors

        public CtxTreeView()
        {
            // Only the text part is owner-drawn; lines, buttons and images stay with the native
            // control.
            DrawMode = TreeViewDrawMode.OwnerDrawText;

            // UserPaint stops the native control from painting on its own, which is why OnPaint
            // asks it to render through WM_PRINTCLIENT into the double-buffered surface.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
              | ControlStyles.OptimizedDoubleBuffer, true);

            DrawDefault = true;
        }

        #endregion

        #region Properties

        public bool DrawDefault { get; set; }
        /// <summary>
        /// When true, SelectedNodes rather than TreeNode.IsSelected drives highlighting, and the
        /// click handlers below take over selection.
        /// </summary>
        public bool EnabledMultiSelection { get; set; }

        /// <summary>
        /// Created on first access; it holds the multi-selection in the order nodes were added and
        /// can contain nodes other than the native SelectedNode.
        /// </summary>
        private List<TreeNode> _selectedNodes;

        public List<TreeNode> SelectedNodes
        {
            get
            {
                if (_selectedNodes == null)
                {
                    _selectedNodes = new List<TreeNode>();
                }
                return _selectedNodes;
            }
        }

        /// <summary>
        /// Empties both the multi-selection and the native selection, but leaves LastSelectedNode
        /// untouched so a Shift-click keeps its anchor.
        /// </summary>
        public void ClearSelection()
        {
            if (_selectedNodes != null)
            {
                _selectedNodes.Clear();
            }
            SelectedNode = null;
        }

        #region LastSelectedNodes

        /// <summary>
        /// Anchor for Shift-click ranges. Simple and Control clicks set it, while ShiftClick leaves
        /// it unchanged, so repeated Shift-clicks extend from the same node.
        /// </summary>
        private TreeNode LastSelectedNode { get; set; }

        private List<TreeNode> _lastSelectedNodes;

        /// <summary>
        /// Snapshot of SelectedNodes taken by RefreshNodes, used to find which rows changed since
        /// the previous repaint.
        /// </summary>
        private List<TreeNode> LastSelectedNodes
        {
            get
            {
                if (_lastSelectedNodes == null)
                {
                    _lastSelectedNodes = new List<TreeNode>();
                }
                return _lastSelectedNodes;
            }
        }

        #endregion

        /// <summary>
        /// Last mouse, expand or collapse action seen. OnNodeMouseClick acts only on Click and
        /// RightClick, and ignores clicks while BeforeExpand or BeforeCollapse is recorded.
        /// </summary>
        private CtxTreeViewType UserAction { get; set; }

        private bool IsShiftPressed
        {
            // The comparison is exact, so Shift combined with another modifier, such as
            // Shift+Control, counts as neither Shift nor Control.
            get { return (ModifierKeys == Keys.Shift) || (ModifierKeys == Keys.ShiftKey); }
        }

        private bool IsControlPressed
        {
            get { return (ModifierKeys == Keys.Control) || (ModifierKeys == Keys.ControlKey); }
        }

        #endregion

        #region Protected Methods

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            OnDrawNode_Needed(e);

            // A DrawNode_Needed handler may have cleared DrawDefault. In that case nothing is
            // drawn here, and the flag is reset in the else branch so the next node draws normally
            // again.
            if (DrawDefault)
            {
                Color fontColor;
                var node = e.Node;

                //We need to a rectangle with this computation, because e.bound.widht is full regardless of the text size
                var textSize = TextRendererUtil.MeasureText(node.Text, node.NodeFont ?? Font);

                // Width comes from the measured text and height from the node row, so the
                // background covers only the label.
                var columnsSize = new Size(textSize.Width, node.Bounds.Height);

                //We add the columns total width to node bounds width
                var boundWithColumnsWidth = new Rectangle(node.Bounds.Location, columnsSize);

                bool nodeOnSelectedState = node.IsSelected;

                if (EnabledMultiSelection)
                {
                    // In multi-selection mode the native IsSelected marks at most one node, so
                    // membership in SelectedNodes decides the highlight.
                    nodeOnSelectedState = SelectedNodes.Contains(node);
                }

                if (nodeOnSelectedState)
                {
                    // A focused control gets the system highlight; a label being edited gets the
                    // window colour; an unfocused control gets medium grey with black text.
                    if (Focused)
                    {
                        fontColor = SystemColors.HighlightText;
                        e.Graphics.FillRectangle(SystemBrushes.Highlight, boundWithColumnsWidth);
                    }
                    else if (node.IsEditing)
                    {
                        fontColor = SystemColors.Window;
                        e.Graphics.FillRectangle(SystemBrushes.Window, boundWithColumnsWidth);
                    }
                    else
                    {
                        fontColor = Color.Black;
                        var brush = new SolidBrush(BrandedColor.MediumGray);
                        e.Graphics.FillRectangle(brush, boundWithColumnsWidth);
                    }
                }
                else
                {
                    // Color.Empty means the node has no colour of its own, so the control's
                    // ForeColor is used.
                    fontColor = node.ForeColor == Color.Empty ? ForeColor : node.ForeColor;
                    // Filling with the window colour clears any highlight left on this row from an
                    // earlier selection.
                    e.Graphics.FillRectangle(SystemBrushes.Window, boundWithColumnsWidth);
                }

                //Draw Text
                //Set text at Middle text left
                TextRendererUtil.DrawText(e.Graphics,
                                          node.Text,
                                          node.NodeFont ?? Font,
                                          boundWithColumnsWidth,
                                          fontColor,
                                          TextFormatFlags.VerticalCenter);
            }
            else
            {
                DrawDefault = true;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (EnabledMultiSelection)
            {
                switch (e.Button)
                {
                    // Left and right buttons map to Click and RightClick; any other button becomes
                    // Unknown, which OnNodeMouseClick does not act on.
                    case MouseButtons.Left: UserAction = CtxTreeViewType.Click; break;
                    case MouseButtons.Right: UserAction = CtxTreeViewType.RightClick; break;
                    default: UserAction = CtxTreeViewType.Unknown; break;
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            if (EnabledMultiSelection)
            {
                // Shift or Control means the selection is being extended, so a label edit
                // triggered by this click is cancelled.
                if (IsShiftPressed || IsControlPressed)
                {
                    e.CancelEdit = true;
                }
            }

            base.OnBeforeLabelEdit(e);
        }

        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            if (EnabledMultiSelection)
            {
                // OnNodeMouseClick skips selection entirely while this action is recorded.
                UserAction = CtxTreeViewType.BeforeCollapse;
            }

            base.OnBeforeCollapse(e);
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            if (EnabledMultiSelection)
            {
                // With an After action recorded, a following node click changes nothing until the
                // next mouse down, unless no anchor exists yet.
                UserAction = CtxTreeViewType.AfterCollapse;
            }

            base.OnAfterCollapse(e);
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            if (EnabledMultiSelection)
            {
                UserAction = CtxTreeViewType.BeforeExpand;
            }

            base.OnBeforeExpand(e);
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            if (EnabledMultiSelection)
            {
                UserAction = CtxTreeViewType.AfterExpand;
            }

            base.OnAfterExpand(e);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            //* MULTISELECTION *//
            if (EnabledMultiSelection)
            {
                TreeNode node = e.Node;

                if (UserAction == CtxTreeViewType.BeforeCollapse ||
                    UserAction == CtxTreeViewType.BeforeExpand)
                {
                    return;
                }

                // Without an anchor, any click, even with Shift or Control held, starts a fresh
                // single selection.
                if (LastSelectedNode == null)
                {
                    SimpleClick(node);
                    RefreshNodes();
                    return;
                }

                if (UserAction == CtxTreeViewType.Click)
                {
                    if (IsShiftPressed)
                    {
                        // Example: with visible rows A, B, C, D and anchor B, a Shift-click on D
                        // gives SelectedNodes B, C, D.
                        ShiftClick(node);
                    }
                    else if (IsControlPressed)
                    {
                        ControlClick(node);
                    }
                    else
                    {
                        SimpleClick(node);
                    }
                    RefreshNodes();
                    return;
                }

                if (UserAction == CtxTreeViewType.RightClick)
                {
                    // Right-clicking a node already in the selection keeps the whole selection;
                    // right-clicking outside it replaces the selection with that node.
                    if (!SelectedNodes.Contains(node))
                    {
                        SimpleClick(node);
                    }
                    RefreshNodes();
                    return;
                }
            }
            else
            {
                // NodeMouseClick subscribers are notified only in single-selection mode, because
                // the branch above never calls the base.
                base.OnNodeMouseClick(e);
            }
        }

        #region Custom Drawing Management

        protected override void OnPaint(PaintEventArgs e)
        {
            if (GetStyle(ControlStyles.UserPaint))
            {
                // WM_PRINTCLIENT with PRF_CLIENT makes the native tree render its client area into
                // the device context behind e.Graphics.
                Message m = new Message();
                m.HWnd = Handle;
                m.Msg = WM_PRINTCLIENT;
                m.WParam = e.Graphics.GetHdc();
                m.LParam = (IntPtr)PRF_CLIENT;
                DefWndProc(ref m);
                // The HDC has to be released before base.OnPaint uses e.Graphics again.
                e.Graphics.ReleaseHdc(m.WParam);
            }
            base.OnPaint(e);
        }

        #endregion

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            //To avoid expand / collapse for entries without children.
            //When clicking on one of those entries which are larger than the text width, the tree is expanding/collapsing.
            try
            {
                // Hit-tests the double-click point. The double click is handled as a single click
                // only when the returned flags equal exactly 0x10; otherwise the base handles it
                // as usual.
                TreeViewHitTestInfo info = new TreeViewHitTestInfo();
                info.pt = e.Location;
                SendMessage(Handle, TVM_HITTEST, System.IntPtr.Zero, ref info);
                if (info.flags == 0x10)
                {
                    OnNodeMouseClick(e); //redirect from label area to treenode
                }
                else
                {
                    base.OnNodeMouseDoubleClick(e);
                }
            }
            catch { }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            // Keeps SelectedNodes in step with native selection changes such as keyboard
            // navigation. The Contains check stops SimpleClick's own SelectedNode assignment from
            // adding the node twice.
            if (EnabledMultiSelection &&
                SelectedNode != null &&
                !SelectedNodes.Contains(SelectedNode))
            {
                SelectedNodes.Add(SelectedNode);
            }

            base.OnAfterSelect(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            //* non MULTISELECTION *//
            base.OnKeyDown(e);
            // Runs after the base and the KeyDown subscribers, so a handler that sets Handled
            // suppresses the numpad-star expand and numpad-minus collapse.
            if (e.Handled == false)
            {
                if (e.Shift && e.KeyCode == Keys.Multiply)
                {
                    ExpandAll();
                }
                else if (e.Shift && e.KeyCode == Keys.Subtract)
                {
                    CollapseAll();
                }
            }

        }

        protected override void OnDragOver(DragEventArgs e)
        {
            // Scrolls on every drag-over event while the cursor stays inside an edge band, before
            // the base raises DragOver.
            HandleDragScroll();
            base.OnDragOver(e);
        }

        #endregion

        #region Private Methods

        #region Event triggers

        private void OnDrawNode_Needed(DrawTreeNodeEventArgs e)
        {
            if (DrawNode_Needed != null)
            {
                DrawNode_Needed(this, e);
            }
        }

        #endregion

        #region MultiSelection Management

        private void ShiftClick(TreeNode node)
        {
            // Rebuilds the selection from scratch in this order: the anchor, the visible rows
            // between, then the clicked node. The anchor itself does not move.
            ClearSelection();

            SelectedNodes.Add(LastSelectedNode); //LastSelectedNode
            List<TreeNode> nodes = SelectNextOrPreviousNodes(node);
            SelectedNodes.AddRange(nodes);
            SelectedNodes.Add(node);
        }

        /// <summary>
        /// Toggles the node's membership and moves the anchor to it; returns true when the node was
        /// added.
        /// </summary>
        private bool ControlClick(TreeNode node)
        {
            bool selected = true;

            if (SelectedNodes.Contains(node))
            {
                SelectedNodes.Remove(node);
                selected = false;
            }
            else
            {
                SelectedNodes.Add(node);
            }

            LastSelectedNode = node;

            return selected;
        }

        private void SimpleClick(TreeNode node)
        {
            ClearSelection();
            SelectedNodes.Add(node);
            LastSelectedNode = node;
            // Setting the native SelectedNode runs OnAfterSelect, which finds the node already
            // listed and does not add it again.
            SelectedNode = LastSelectedNode;
        }

        private void RefreshNodes()
        {
            //Deselect LastSelectedNodes
            IEnumerable<TreeNode> deselectedNodes = LastSelectedNodes.Where(i => !SelectedNodes.Contains(i));
            //Select only SelectedNodes
            IEnumerable<TreeNode> selectedNodes = SelectedNodes.Where(i => !LastSelectedNodes.Contains(i));
            //FULL FORCE REPAINT
            foreach (TreeNode node in deselectedNodes.Union(selectedNodes))
            {
                // Example: a snapshot of A, B and a current selection of B, C invalidate rows A
                // and C only. Each rectangle spans the full control width at that row's height.
                Invalidate(new Rectangle(node.Bounds.Location, new Size(Width, node.Bounds.Height)));
            }
            // Update paints the invalidated rows immediately, before the snapshot is replaced.
            Update();
            //Clear LastSelectedNodes
            LastSelectedNodes.Clear();
            LastSelectedNodes.AddRange(SelectedNodes);
        }

        /// <summary>
        /// Must be called after LastSelectedNode has been saved (attribute) and before SelectedNodes is added.
        /// </summary>
        private List<TreeNode> SelectNextOrPreviousNodes(TreeNode node)
        {
            // Walks visible rows from the anchor towards the target, leaving out both ends. It
            // goes forward first; if it reaches the end of the tree, the partial list is dropped.
            var nodes = new List<TreeNode>();

            //Forward
            TreeNode next = LastSelectedNode.NextVisibleNode;

            while (next != node)
            {
                //End Of the Tree... we reset the temporary SelectedTreeNodes
                if (next == null)
                {
                    nodes.Clear();
                    break;
                }
                else
                {
                    nodes.Add(next);
                    next = next.NextVisibleNode;
                }
            }

            // The forward walk also returns empty for the row right after the anchor. The backward
            // walk then reaches the top of the tree and the result stays empty, as no rows lie
            // between.
            if (nodes.Count == 0)
            {
                //Backward
                TreeNode prev = LastSelectedNode.PrevVisibleNode;

                while (prev != node)
                {
                    if (prev == null)
                    {
                        nodes.Clear();
                        break;
                    }
                    nodes.Add(prev);
                    prev = prev.PrevVisibleNode;
                }
            }

            return nodes;
        }

        #endregion

        #region Vertical Scroll

        private void HandleDragScroll()
        {
            // Bottom bands are tested before top bands, and in a control under 80 pixels high they
            // overlap. Example: with height 50 and Y at 15, the view scrolls down slowly.
            Point mousePosition = PointToClient(Cursor.Position);

            if (IsInBottomFastScrollRegion(mousePosition.Y))
            {
                FastScroll(ScrollDirection.Down);
            }
            else if (IsInBottomSlowScrollRegion(mousePosition.Y))
            {
                Scroll(ScrollDirection.Down);
            }
            else if (IsInTopFastScrollRegion(mousePosition.Y))
            {
                FastScroll(ScrollDirection.Up);
            }
            else if (IsInTopSlowScrollRegion(mousePosition.Y))
            {
                Scroll(ScrollDirection.Up);
            }
        }

        private bool IsInBottomFastScrollRegion(int verticalPosition)
        {
            // Example with Height 300: Y at 290 scrolls down fast because 310 exceeds 300, while Y
            // at 270 scrolls down only slowly because 290 does not exceed 300 but 310 does.
            return verticalPosition + FAST_SCROLL_REGION_HEIGHT > Height;
        }

        private bool IsInBottomSlowScrollRegion(int verticalPosition)
        {
            return verticalPosition + SLOW_SCROLL_REGION_HEIGHT > Height;
        }

        private bool IsInTopFastScrollRegion(int verticalPosition)
        {
            // The top bands mirror the bottom ones: Y below 20 scrolls fast, and Y from 20 to 39
            // scrolls slowly.
            return verticalPosition < FAST_SCROLL_REGION_HEIGHT;
        }

        private bool IsInTopSlowScrollRegion(int verticalPosition)
        {
            return verticalPosition < SLOW_SCROLL_REGION_HEIGHT;
        }

        private void FastScroll(ScrollDirection scrollDirection)
        {
            // A fast scroll is ten single scroll messages sent for each drag-over event.
            for (int i = 0; i < 10; i++)
            {
                Scroll(scrollDirection);
            }
        }

        private void Scroll(ScrollDirection scrollDirection)
        {
            TreeViewHitTestInfo info = new TreeViewHitTestInfo();
            IntPtr wParamScrollDirection = new System.IntPtr(1);
            IntPtr zeroIntPtrData = new System.IntPtr(0); // IntPtr.Zero
            // Up sends 0 as wParam and Down sends 1; the empty hit-test record only fills the
            // lParam slot of the shared SendMessage signature.
            IntPtr messageData = scrollDirection == ScrollDirection.Up ? zeroIntPtrData : wParamScrollDirection;

            // Send scroll message  
            SendMessage(Handle, WM_VSCROLL, messageData, ref info);
        }

        #endregion

        #endregion

        #region Selection

        #region ICtxTreeView Members

        /// <summary>
        /// Explicit implementation that forwards to TreeView.SelectedNode, the native single
        /// selection, not to SelectedNodes.
        /// </summary>
        TreeNode ICtxTreeView.SelectedNode
        {
            get
            {
                return this.SelectedNode;
            }
            set
            {
                this.SelectedNode = value;
            }
        }

        #endregion

        #endregion
    }
}
