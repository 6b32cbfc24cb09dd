/*
 * Cancelable event data holding a node and its proposed new text; handlers can set the inherited
 * Cancel, while the node and text stay read-only.
 */
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public class NodeRenamedEventArgs : CancelEventArgs
    {
        #region Constructor
        public NodeRenamedEventArgs(BaseNode node, string newText)
        {
            Node = node;
            NewText = newText;
        }
        #endregion

        #region Properties
        public BaseNode Node { get; private set; }
        public string NewText { get; private set; }
        #endregion
    }
}
