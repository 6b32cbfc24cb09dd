/*
 * Cancelable event data for a tree node move: the moved node, the target node and the drop
 * position, all read-only after construction.
 */
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public class NodeMovedEventArgs : CancelEventArgs
    {
        #region Constructor
        public NodeMovedEventArgs(BaseNode node, BaseNode targetNode, TreeNodeDropPosition position)
        {
            Node = node;
            TargetNode = targetNode;
            Position = position;
        }
        #endregion

        #region Properties
        public BaseNode Node { get; private set; }
        public BaseNode TargetNode { get; private set; }
        public TreeNodeDropPosition Position { get; private set; }
        #endregion
    }
}
