/*
 * Declares a contract for acting on documents held in a DocumentSelectionTreeModel through its
 * WinForms TreeNode entries: import, shortcut, replace, delete, move, rename, copy, load, export,
 * lock and version save. Every member takes the tree model as its first argument, so
 * implementations receive it on each call instead of holding it. Members that add entries return a
 * TreeNode, and most others report their outcome as a bool.
 */
using System.IO;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation.Util
{
    public interface IDocumentSelectionTreeModelUtilProvider
    {
        TreeNode ImportDocument(DocumentSelectionTreeModel libraryTree, System.Windows.Forms.TreeNode parentNode,
            FileInfo fileInfo);

        TreeNode AddShortcut(DocumentSelectionTreeModel libraryTree, System.Windows.Forms.TreeNode parentNode,
            FileInfo fileInfo);

        void ReplaceDocument(DocumentSelectionTreeModel libraryTree, System.Windows.Forms.TreeNode documentNode,
            FileInfo fileInfo);

        void ReplaceShortcut(DocumentSelectionTreeModel libraryTree, System.Windows.Forms.TreeNode documentNode,
            FileInfo fileInfo);
        bool DeleteDocument(DocumentSelectionTreeModel libraryTree, System.Windows.Forms.TreeNode documentNode);

        bool MoveDocument(DocumentSelectionTreeModel libraryTree, System.Windows.Forms.TreeNode documentNode,
            TreeNode parentNode);

        bool RenameDocument(DocumentSelectionTreeModel libraryTree, System.Windows.Forms.TreeNode documentNode,
            string newName);

        bool MoveAndRenameDocument(DocumentSelectionTreeModel libraryTree, System.Windows.Forms.TreeNode documentNode,
            TreeNode targetNode, string newName);

        TreeNode CopyDocument(DocumentSelectionTreeModel libraryTree, System.Windows.Forms.TreeNode documentNode,
            System.Windows.Forms.TreeNode parentNode, string newName);

        bool LoadDocument(DocumentSelectionTreeModel libraryTree, System.Windows.Forms.TreeNode documentNode);

        OpenSaveEntry ExportDocumentToFolder(DocumentSelectionTreeModel libraryTree,
            System.Windows.Forms.TreeNode specificationNode, string rooFolder);
        /// <summary>
        /// Both documentNode and elementOutOfDate are passed by ref, so an implementation can hand
        /// back a different node and set the flag. Callers must pass variables and read both after
        /// the call.
        /// </summary>
        bool TryLockDocument(DocumentSelectionTreeModel libraryTree, ref System.Windows.Forms.TreeNode documentNode,
            ref bool elementOutOfDate);

        bool SaveDocumentVersion(DocumentSelectionTreeModel libraryTree, System.Windows.Forms.TreeNode documentNode,
            ServerCommitEntry serverCommitEntry);

    }
}
