using System.Collections.Generic;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// An expanded node of a <see cref="CxTreeView"/> remembered to expand it again after the tree was rebuilt:
    /// its index among its siblings, its key (the base node's text) and its expanded children.
    /// </summary>
    public class CxTreeViewExpandedNode
    {
        #region Properties

        /// <summary>
        /// Index of the node among its siblings when it was remembered.
        /// </summary>
        public int ExpectedIndex { get; set; }

        /// <summary>
        /// Key of the node (the text of its base node).
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The expanded children of the node (null when none).
        /// </summary>
        public List<CxTreeViewExpandedNode> ExpandedNodes { get; set; }

        /// <summary>
        /// Whether some children of the node were expanded.
        /// </summary>
        public bool ContainsExpandedNode
        {
            get { return ExpandedNodes != null && ExpandedNodes.Count > 0; }
        }

        #endregion
    }
}
