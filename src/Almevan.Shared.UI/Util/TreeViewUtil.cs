using System.Windows.Forms;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Util
{
    public class TreeViewUtil
    {
        /// <summary>
        /// Calls BeginUpdate() and EndUpdate()  to unlock a tree view.
        /// </summary>
        public static void UpdateTreeView(TreeView treeView)
        {
            if (treeView != null)
            {
                treeView.BeginUpdate();
                treeView.SuspendLayout();
                treeView.ResumeLayout();
                treeView.EndUpdate();
            }
        }
    }
}
