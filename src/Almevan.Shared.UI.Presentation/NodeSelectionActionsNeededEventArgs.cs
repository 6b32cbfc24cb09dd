/*
 * Actions-needed event data for a node; Tag is copied from the node at construction, null if the
 * node is null, and does not follow later changes to the node's Tag.
 */
namespace Almevan.Shared.UI.Presentation
{
    public class NodeSelectionActionsNeededEventArgs : ActionsNeededEventArgs
    {
        public NodeSelectionActionsNeededEventArgs(BaseNode baseNode)
        {
            BaseNode = baseNode;
            Tag = BaseNode != null ? BaseNode.Tag : null;
        }

        public BaseNode BaseNode { get; private set; }
        public object Tag { get; private set; }
    }
}
