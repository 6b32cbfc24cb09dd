/*
 * Holds a WinForms TreeNode and an untyped object, both set once in the constructor and read-only
 * afterward. Unlike the other argument classes here, it does not derive from EventArgs, so
 * receivers must cast ObjectFromClipboard themselves.
 */
using Almevan.Shared;
using System.Windows.Forms;

namespace Almevan.Test.Shared.Presentation
{
    public class PasteArgs
    {
        public TreeNode SelectedNode { get; private set; }
        public object ObjectFromClipboard { get; private set; }

        public PasteArgs(TreeNode selectedNode, object objectFromClipboard)
        {
            SelectedNode = selectedNode;
            ObjectFromClipboard = objectFromClipboard;
        }
    }
}
