using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Node of a <see cref="CxTreeView"/> showing a <see cref="Almevan.Shared.BaseNode"/>: its text and tag are the base node's;
    /// its children are created from the base node's children when the tree needs them.
    /// </summary>
    public class CxTreeNode : RadTreeNode
    {
        #region Constructor

        /// <summary>
        /// Create the node of a base node.
        /// </summary>
        public CxTreeNode(BaseNode baseNode)
            : base(baseNode != null ? baseNode.Text : string.Empty)
        {
            BaseNode = baseNode;
            if (baseNode != null)
            {
                baseNode.SelectRequested += BaseNode_SelectRequested;
                Tag = baseNode.Tag;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The base node shown (null once unbound).
        /// </summary>
        public BaseNode BaseNode { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Release the base node when the tree is cleared.
        /// </summary>
        public void UnbindBaseNode()
        {
            if (BaseNode != null)
            {
                BaseNode.SelectRequested -= BaseNode_SelectRequested;
            }
            BaseNode = null;
        }

        /// <summary>
        /// Make the node the current one of its tree when its base node is selected.
        /// </summary>
        private void BaseNode_SelectRequested(object sender, System.EventArgs e)
        {
            EnsureVisible();
            Current = true;
        }

        #endregion
    }
}
