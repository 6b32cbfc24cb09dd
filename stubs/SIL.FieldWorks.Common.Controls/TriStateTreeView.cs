// Stand-in for SIL.FieldWorks.Common.Controls.TriStateTreeView (SIL FieldWorks library, as extended by the
// suite; not served by a package registry): a TreeView whose nodes carry three-state check boxes, drawn as
// node images. A node's state is its ImageIndex/SelectedImageIndex (see CheckState); clicking the box or
// pressing space toggles a node and its children, and parents become GreyChecked when their children differ.
namespace SIL.FieldWorks.Common.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    /// <summary>
    /// A tree view with tri-state check boxes.
    /// </summary>
    public class TriStateTreeView : TreeView
    {
        #region Fields

        private readonly ImageList _triStateImages = new ImageList();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TriStateTreeView"/> class.
        /// </summary>
        public TriStateTreeView()
        {
            this._triStateImages.ImageSize = new Size(16, 16);
            this._triStateImages.Images.Add(CreateCheckBoxImage(CheckBoxState.MixedNormal));
            this._triStateImages.Images.Add(CreateCheckBoxImage(CheckBoxState.UncheckedNormal));
            this._triStateImages.Images.Add(CreateCheckBoxImage(CheckBoxState.CheckedNormal));

            this.ImageList = this._triStateImages;
            this.ImageIndex = (int)CheckState.Unchecked;
            this.SelectedImageIndex = (int)CheckState.Unchecked;
        }

        #endregion Constructors

        #region Enums

        /// <summary>
        /// The check state of a node; the value is the index of its image.
        /// </summary>
        public enum CheckState
        {
            /// <summary>Some children checked, some not.</summary>
            GreyChecked = 0,

            /// <summary>Not checked.</summary>
            Unchecked = 1,

            /// <summary>Checked.</summary>
            Checked = 2
        }

        #endregion Enums

        #region Events

        /// <summary>
        /// Occurs when the user changed a node's check box with the mouse (the arguments are the <see cref="MouseEventArgs"/> of the click).
        /// </summary>
        public event EventHandler<EventArgs> CheckedStateChanged;

        #endregion Events

        #region Public methods

        /// <summary>
        /// Gets the check state of a node; a node never set takes the state of its <see cref="TreeNode.Checked"/> flag.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>The check state.</returns>
        public CheckState GetChecked(TreeNode node)
        {
            if (node.ImageIndex >= (int)CheckState.GreyChecked && node.ImageIndex <= (int)CheckState.Checked)
            {
                return (CheckState)node.ImageIndex;
            }

            return node.Checked ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// Sets the check state of a node and its children, and updates its parents.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="state">The new state.</param>
        public void SetChecked(TreeNode node, CheckState state)
        {
            this.BeginUpdate();
            try
            {
                this.CheckNode(node, state);
                this.ChangeParent(node.Parent);
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Gets the top-level node that holds the given node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>The root of the node's branch.</returns>
        public TreeNode GetMainSelectedNode(TreeNode node)
        {
            while (node != null && node.Parent != null)
            {
                node = node.Parent;
            }

            return node;
        }

        /// <summary>
        /// Gets the nodes without children (the leaves) of the whole tree.
        /// </summary>
        /// <returns>The leaves, in tree order.</returns>
        public List<TreeNode> GetAllFinalNodes()
        {
            List<TreeNode> finalNodes = new List<TreeNode>();
            foreach (TreeNode node in this.Nodes)
            {
                CollectFinalNodes(node, finalNodes);
            }

            return finalNodes;
        }

        /// <summary>
        /// Tells whether every leaf is checked.
        /// </summary>
        /// <returns>True when every leaf is checked.</returns>
        public bool IsAllChecked()
        {
            return this.GetAllFinalNodes().All(node => this.GetChecked(node) == CheckState.Checked);
        }

        /// <summary>
        /// Tells whether no leaf is checked.
        /// </summary>
        /// <returns>True when no leaf is checked.</returns>
        public bool IsAllUnchecked()
        {
            return this.GetAllFinalNodes().All(node => this.GetChecked(node) == CheckState.Unchecked);
        }

        /// <summary>
        /// Checks every node.
        /// </summary>
        public void SelectAll()
        {
            this.SetAll(CheckState.Checked);
        }

        /// <summary>
        /// Unchecks every node.
        /// </summary>
        public void UnselectAll()
        {
            this.SetAll(CheckState.Unchecked);
        }

        #endregion Public methods

        #region Overrides

        /// <summary>
        /// Toggles the node whose check box was clicked and raises <see cref="CheckedStateChanged"/>.
        /// </summary>
        /// <param name="e">The click.</param>
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);

            if (e.Button == MouseButtons.Left && e.Node != null && e.X < e.Node.Bounds.Left && e.X >= e.Node.Bounds.Left - this._triStateImages.ImageSize.Width - 3)
            {
                this.ChangeNodeState(e.Node);
                this.CheckedStateChanged?.Invoke(this, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
            }
        }

        /// <summary>
        /// Toggles the selected node when space is pressed.
        /// </summary>
        /// <param name="e">The key.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Space && this.SelectedNode != null)
            {
                this.ChangeNodeState(this.SelectedNode);
            }
        }

        /// <summary>
        /// Releases the check box images.
        /// </summary>
        /// <param name="disposing">True to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._triStateImages.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Overrides

        #region Private methods

        /// <summary>
        /// Draws the image of a check box state.
        /// </summary>
        /// <param name="state">The check box state.</param>
        /// <returns>The image.</returns>
        private static Bitmap CreateCheckBoxImage(CheckBoxState state)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.Transparent);
                Rectangle box = new Rectangle(2, 2, 12, 12);
                graphics.FillRectangle(Brushes.White, box);
                graphics.DrawRectangle(Pens.DimGray, box);
                if (state == CheckBoxState.CheckedNormal)
                {
                    using (Pen pen = new Pen(Color.Black, 2))
                    {
                        graphics.DrawLines(pen, new[] { new Point(4, 8), new Point(7, 11), new Point(12, 5) });
                    }
                }
                else if (state == CheckBoxState.MixedNormal)
                {
                    graphics.FillRectangle(Brushes.Gray, new Rectangle(5, 5, 7, 7));
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Adds the leaves under a node (or the node itself) to a list.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="finalNodes">The list of leaves.</param>
        private static void CollectFinalNodes(TreeNode node, List<TreeNode> finalNodes)
        {
            if (node.Nodes.Count == 0)
            {
                finalNodes.Add(node);
                return;
            }

            foreach (TreeNode child in node.Nodes)
            {
                CollectFinalNodes(child, finalNodes);
            }
        }

        /// <summary>
        /// Toggles a node: an unchecked node becomes checked, any other unchecked.
        /// </summary>
        /// <param name="node">The node.</param>
        private void ChangeNodeState(TreeNode node)
        {
            this.SetChecked(node, this.GetChecked(node) == CheckState.Unchecked ? CheckState.Checked : CheckState.Unchecked);
        }

        /// <summary>
        /// Sets every node of the tree to a state.
        /// </summary>
        /// <param name="state">The state.</param>
        private void SetAll(CheckState state)
        {
            this.BeginUpdate();
            try
            {
                foreach (TreeNode node in this.Nodes)
                {
                    this.CheckNode(node, state);
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Sets a node and all its children to a state.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="state">The state.</param>
        private void CheckNode(TreeNode node, CheckState state)
        {
            this.InternalSetChecked(node, state);
            foreach (TreeNode child in node.Nodes)
            {
                this.CheckNode(child, state);
            }
        }

        /// <summary>
        /// Sets a parent's state from its children (checked, unchecked, or grey when they differ), up to the root.
        /// </summary>
        /// <param name="node">The parent.</param>
        private void ChangeParent(TreeNode node)
        {
            if (node == null || node.Nodes.Count == 0)
            {
                return;
            }

            CheckState state = this.GetChecked(node.FirstNode);
            foreach (TreeNode child in node.Nodes)
            {
                if (this.GetChecked(child) != state)
                {
                    state = CheckState.GreyChecked;
                    break;
                }
            }

            this.InternalSetChecked(node, state);
            this.ChangeParent(node.Parent);
        }

        /// <summary>
        /// Sets the state (image and Checked flag) of one node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="state">The state.</param>
        private void InternalSetChecked(TreeNode node, CheckState state)
        {
            node.ImageIndex = (int)state;
            node.SelectedImageIndex = (int)state;
            node.Checked = state == CheckState.Checked;
        }

        #endregion Private methods
    }
}
