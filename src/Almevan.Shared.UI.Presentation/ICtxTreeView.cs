/*
 * A minimal tree view contract that does not derive from IBaseView, exposing node drawing,
 * selection, focus and the default-drawing flag.
 */
using System;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    public interface ICtxTreeView
    {
        event EventHandler<DrawTreeNodeEventArgs> DrawNode_Needed;

        TreeNode SelectedNode { get; set; }
        bool Focused { get; }

        bool DrawDefault { get; set; }
    }
}
