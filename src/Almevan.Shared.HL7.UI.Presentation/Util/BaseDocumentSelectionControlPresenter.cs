using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    /// <summary>
    /// Base presenter of the controls showing a library tree (<see cref="IBaseDocumentSelectionControlView"/>):
    /// the library operations on its nodes (new folder, shortcut, import, rename, move, delete, lock, export)
    /// and the base context menu. Documents are handled by the <see cref="DocumentSelectionTreeModelUtilProvider"/>
    /// of their type, so that profiles and other documents share the same operations.
    /// </summary>
    public abstract class BaseDocumentSelectionControlPresenter : PresenterBase
    {
        #region Enums

        /// <summary>
        /// Groups of the context menu entries (one separator between two groups).
        /// </summary>
        protected enum ContextMenuGroup
        {
            New = 0,
            Open = 1,
            Edit = 2,
            Search = 3,
            Properties = 4,
            Export = 5,
            SendTo = 6,
            VersionControl = 7,
            Refresh = 8
        }

        /// <summary>
        /// Order of the entries of the <see cref="ContextMenuGroup.VersionControl"/> group.
        /// </summary>
        protected enum ContextMenuVersionControl
        {
            CreateVersion = 0,
            VersionHistory = 1,
            Unlock = 2
        }

        #endregion

        #region Variables

        private IBaseDocumentSelectionControlView _view;
        private ResourceManager _resourceManager;
        private ResourceManager _baseResourceManager;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the tree is shown read only (no library loaded, or opened
        /// read only by its owner, such as a profile shown beside a gap analysis).
        /// </summary>
        public bool IsReadOnly { get; set; }

        #endregion

        #region Register

        /// <summary>
        /// Registers the view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="resourceManager">The resource manager of the derived presenter.</param>
        /// <param name="baseResourceManager">The resource manager holding the base texts (menu entries, questions).</param>
        protected void RegisterView(IBaseDocumentSelectionControlView view, ResourceManager resourceManager, ResourceManager baseResourceManager)
        {
            base.RegisterView(view, resourceManager);
            _view = view;
            _resourceManager = resourceManager;
            _baseResourceManager = baseResourceManager;
        }

        #endregion

        #region Library tree

        /// <summary>
        /// Loads the current library (local or server) in the tree, keeping the expanded folders.
        /// </summary>
        protected void InitializeLibraryTree()
        {
            try
            {
                _view.ShowLoadingIcon();
                var preference = _view.DocumentSelectionTree.GetLibraryPreference();
                _view.DocumentSelectionTree.CreateTree(DocumentLibraryUtil.ReuseOrGetLibrary(), preference);
                _view.HideLoadingIcon();
            }
            catch (GenericException ex)
            {
                _view.HideLoadingIcon();
                _view.DocumentSelectionTree.IsLibraryLoaded = false;
                _view.ShowError(new ErrorMessage(ErrorType.Message, ex.Title, ex.Message, null));
            }
        }

        /// <summary>
        /// Refreshes the tree with the entries of the library.
        /// </summary>
        protected virtual void Refresh()
        {
            _view.DocumentSelectionTree.RefreshLibraryEntries(true);
        }

        /// <summary>
        /// Selects the node of the element (document or folder) of the given root name and name.
        /// </summary>
        /// <param name="rootName">The root name (path of the folder).</param>
        /// <param name="name">The name of the element.</param>
        /// <returns>The node selected, or null when the element is not in the tree.</returns>
        protected TreeNode SelectElementByRootNameAndName(string rootName, string name)
        {
            var node = _view.DocumentSelectionTree.GetElementByRootNameAndName(rootName, name);
            if (node != null)
            {
                _view.SelectedNode = node;
                node.EnsureVisible();
            }
            return node;
        }

        /// <summary>
        /// Loads the content of the document of the selected node.
        /// </summary>
        protected bool LoadSelectedNode()
        {
            return LoadNode(_view.SelectedNode);
        }

        /// <summary>
        /// Loads the content of the document of the node (a profile, for a specification node).
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>True when the content is loaded.</returns>
        protected bool LoadNode(TreeNode node)
        {
            if (!DocumentSelectionTreeModel.IsLibraryEntryNode(node))
            {
                return false;
            }
            return DocumentSelectionTreeModelUtilProvider.LoadDocument(_view.DocumentSelectionTree, node);
        }

        #endregion

        #region Status

        /// <summary>
        /// Gets whether the current user manages the library shown.
        /// </summary>
        protected bool IsCurrentUserLibraryManager()
        {
            return _view.DocumentSelectionTree.Library != null && _view.DocumentSelectionTree.Library.IsLibraryManager;
        }

        /// <summary>
        /// Gets whether the folder of the node can not be changed by the current user.
        /// </summary>
        /// <param name="node">A folder node or a node inside a folder.</param>
        protected bool IsFolderReadOnly(TreeNode node)
        {
            var folderTag = GetFolderTag(node);
            return folderTag == null || (folderTag.IsReadOnly && !IsCurrentUserLibraryManager());
        }

        /// <summary>
        /// Gets whether the folder of the node is saved in the library.
        /// </summary>
        /// <param name="node">A folder node or a node inside a folder.</param>
        protected bool IsFolderSaved(TreeNode node)
        {
            var folderTag = GetFolderTag(node);
            return folderTag != null && folderTag.IsSaved;
        }

        /// <summary>
        /// Gets the status of the document of the node.
        /// </summary>
        /// <param name="node">The document node.</param>
        /// <param name="isReadOnly">The document is read only, or locked by another user.</param>
        /// <param name="isOwnedByCurrentUser">The document is locked by the current user.</param>
        /// <param name="isSaved">The document is saved in the library.</param>
        /// <param name="lockedByFullname">The user locking the document (empty when not locked).</param>
        protected void GetDocumentStatus(TreeNode node, out bool isReadOnly, out bool isOwnedByCurrentUser, out bool isSaved, out string lockedByFullname)
        {
            var tag = node?.Tag as LibraryEntryTreeTag;
            if (tag == null)
            {
                isReadOnly = true;
                isOwnedByCurrentUser = false;
                isSaved = false;
                lockedByFullname = string.Empty;
                return;
            }

            lockedByFullname = tag.IsLocked ? tag.LockOwner : string.Empty;
            isOwnedByCurrentUser = tag.IsLocked && Adapter.Instance.IsCurrentUser(tag.LockOwner);
            isReadOnly = IsReadOnly || tag.IsReadOnly || (tag.IsLocked && !isOwnedByCurrentUser);
            isSaved = tag.IsSaved;
        }

        #endregion

        #region Lock

        /// <summary>
        /// Locks the document of the node for the current user.
        /// </summary>
        /// <param name="node">The document node.</param>
        /// <param name="elementOutOfDate">Set when the document changed in the library; the node is then updated.</param>
        /// <returns>True when the document is locked.</returns>
        protected bool TryLockDocument(TreeNode node, out bool elementOutOfDate)
        {
            elementOutOfDate = false;
            return _view.DocumentSelectionTree.TryLockDocument(node, ref elementOutOfDate);
        }

        /// <summary>
        /// Releases the lock of the document of the node.
        /// </summary>
        /// <param name="node">The document node.</param>
        protected bool UnlockDocument(TreeNode node)
        {
            return node != null && _view.DocumentSelectionTree.UnlockDocuments(new List<TreeNode> { node });
        }

        #endregion

        #region Folders, shortcuts, import and export

        /// <summary>
        /// Adds a folder in the folder of the selected node and selects it.
        /// </summary>
        /// <param name="name">The name of the folder (a default name when empty).</param>
        /// <param name="createIfAlreadyExist">When false, an existing folder of that name is selected instead.</param>
        /// <returns>The folder node.</returns>
        protected TreeNode AddSubFolder(string name, bool createIfAlreadyExist)
        {
            var parentNode = DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode);
            var folderNode = _view.DocumentSelectionTree.AddSubFolder(parentNode, name, createIfAlreadyExist);
            if (folderNode != null)
            {
                _view.SelectedNode = folderNode;
            }
            return folderNode;
        }

        /// <summary>
        /// Adds shortcuts to local files in a folder.
        /// </summary>
        /// <param name="entries">The local files.</param>
        /// <param name="folderNode">The folder node.</param>
        /// <returns>The shortcut nodes.</returns>
        protected List<TreeNode> AddShortcut(List<OpenSaveEntry> entries, TreeNode folderNode)
        {
            var nodes = new List<TreeNode>();
            foreach (var entry in entries.Where(p => p != null && p.LocalFile != null))
            {
                var type = DocumentSelectionTreeModel.GetDocumentPackageType(entry.LocalFile);
                var node = DocumentSelectionTreeModelUtilProvider.AddShortcut(type, _view.DocumentSelectionTree, folderNode, entry.LocalFile);
                if (node != null)
                {
                    nodes.Add(node);
                }
            }
            // A local library keeps its shortcuts in its library file (SaveShortcut saves them on a server only).
            if (nodes.Count > 0)
            {
                DocumentLibraryUtil.SaveLibrary(_view.DocumentSelectionTree.Library);
            }
            return nodes;
        }

        /// <summary>
        /// Asks the user for local files and imports them in the folder of the selected node.
        /// </summary>
        /// <returns>The nodes imported or updated.</returns>
        protected virtual List<TreeNode> ImportDocuments()
        {
            var folderNode = DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode);
            if (IsReadOnly || folderNode == null || IsFolderReadOnly(folderNode))
            {
                return new List<TreeNode>();
            }

            var title = ResourceUtil.GetResource(_baseResourceManager, "ttlImportDocumentsShowLocalOpenDialog");
            var filter = ResourceUtil.GetResource(_baseResourceManager, "fltImportDocumentsShowLocalOpenDialog");
            var result = _view.ShowLocalOpenDialog(title, filter, string.Empty, OpenDialogType.Multiple);
            if (result == null || result.OpenEntries == null)
            {
                return new List<TreeNode>();
            }
            return ImportDocuments(result.OpenEntries, folderNode);
        }

        /// <summary>
        /// Imports local files in a folder; a document of the same name is replaced when the user agrees.
        /// </summary>
        /// <param name="entries">The local files.</param>
        /// <param name="folderNode">The folder node.</param>
        /// <returns>The nodes imported or updated.</returns>
        protected List<TreeNode> ImportDocuments(List<OpenSaveEntry> entries, TreeNode folderNode)
        {
            var nodes = new List<TreeNode>();
            try
            {
                _view.ShowWaitIcon(ResourceUtil.GetResource(_baseResourceManager, "lblImportDocumentsWaitIconImportDocument"));
                foreach (var entry in entries.Where(p => p != null && p.LocalFile != null))
                {
                    var existingNode = DocumentSelectionTreeModel.GetElementByName(folderNode, entry.LocalFile.Name);
                    if (DocumentSelectionTreeModel.IsLibraryEntryNode(existingNode))
                    {
                        var title = ResourceUtil.GetResource(_baseResourceManager, "ttlImportDocumentsShowQuestion_NameAlreadyExist");
                        var message = string.Format(ResourceUtil.GetResource(_baseResourceManager, "lblImportDocumentsShowQuestion_NameAlreadyExist"), entry.LocalFile.Name);
                        if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes)
                        {
                            DocumentSelectionTreeModelUtilProvider.ReplaceDocument(_view.DocumentSelectionTree, existingNode, entry.LocalFile);
                            nodes.Add(existingNode);
                        }
                        continue;
                    }

                    var type = DocumentSelectionTreeModel.GetDocumentPackageType(entry.LocalFile);
                    var node = DocumentSelectionTreeModelUtilProvider.ImportDocument(type, _view.DocumentSelectionTree, folderNode, entry.LocalFile);
                    if (node != null)
                    {
                        nodes.Add(node);
                    }
                }
            }
            finally
            {
                _view.HideWaitIcon();
            }
            return nodes;
        }

        /// <summary>
        /// Writes the document of the node in a local folder.
        /// </summary>
        /// <param name="node">The document node.</param>
        /// <param name="folder">The local folder.</param>
        /// <returns>The file written, or null.</returns>
        protected OpenSaveEntry ExportDocument(TreeNode node, string folder)
        {
            if (!DocumentSelectionTreeModel.IsLibraryEntryNode(node))
            {
                return null;
            }
            return DocumentSelectionTreeModelUtilProvider.ExportDocumentToFolder(_view.DocumentSelectionTree, node, folder);
        }

        /// <summary>
        /// Shows the library settings, or the settings of the folder of the selected node.
        /// </summary>
        /// <param name="type">What to manage.</param>
        protected ManageLibraryPresenter ShowManageLibrary(ManageLibrarySelectionType type)
        {
            string folderName = null;
            if (type == ManageLibrarySelectionType.Folders || type == ManageLibrarySelectionType.Folder || type == ManageLibrarySelectionType.FOLDER)
            {
                type = ManageLibrarySelectionType.Folders;
                var folderTag = GetFolderTag(_view.SelectedNode);
                folderName = folderTag?.LibraryFolder?.GetRootNameAndName();
            }
            return ShowManageLibrary(type, folderName);
        }

        #endregion

        #region Rename, move, delete

        /// <summary>
        /// Starts the edition of the name of the selected node.
        /// </summary>
        protected virtual void Rename()
        {
            var node = _view.SelectedNode;
            if (node != null && !IsReadOnly && (DocumentSelectionTreeModel.IsLibraryEntryNode(node) || DocumentSelectionTreeModel.IsFolderNode(node)))
            {
                node.BeginEdit();
            }
        }

        /// <summary>
        /// Renames the document or folder of the node in the library.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="newName">The new name.</param>
        /// <returns>True when renamed.</returns>
        protected bool Rename(TreeNode node, string newName)
        {
            if (node == null || string.IsNullOrEmpty(newName) || node.Text == newName)
            {
                return false;
            }

            try
            {
                _view.ShowWaitIcon(ResourceUtil.GetResource(_baseResourceManager, "lblRenameDocumentWaitIconRenameDocument"));
                return DocumentSelectionTreeModelUtil.RenameNode(_view.DocumentSelectionTree, node, newName);
            }
            finally
            {
                _view.HideWaitIcon();
            }
        }

        /// <summary>
        /// Moves the document or folder of a node into the folder of another node.
        /// </summary>
        /// <param name="node">The node moved.</param>
        /// <param name="targetNode">The target node (a folder, or a node inside it).</param>
        /// <returns>True when moved.</returns>
        protected bool Move(TreeNode node, TreeNode targetNode)
        {
            return DocumentSelectionTreeModelUtil.MoveNode(_view.DocumentSelectionTree, node, targetNode);
        }

        /// <summary>
        /// Copies the document or folder of a node into the folder of another node (under a free name there).
        /// </summary>
        /// <param name="node">The node copied.</param>
        /// <param name="targetNode">The target node (a folder, or a node inside it).</param>
        /// <returns>True when copied.</returns>
        protected bool Copy(TreeNode node, TreeNode targetNode)
        {
            return DocumentSelectionTreeModelUtil.CopyNode(_view.DocumentSelectionTree, node, targetNode);
        }

        /// <summary>
        /// Asks the user to confirm the deletion of the document or folder of the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>True when the user confirms.</returns>
        protected bool CheckIfCanDelete(TreeNode node)
        {
            string messageKey;
            if (DocumentSelectionTreeModel.IsFolderNode(node))
            {
                messageKey = "lblCheckIfCanDeleteConfirmation_Folder";
            }
            else if (DocumentSelectionTreeModel.IsLibraryEntryNode(node))
            {
                messageKey = "lblCheckIfCanDeleteConfirmation_Document";
            }
            else
            {
                return false;
            }

            var title = ResourceUtil.GetResource(_baseResourceManager, "ttlCheckIfCanDeleteConfirmation");
            var message = string.Format(ResourceUtil.GetResource(_baseResourceManager, messageKey), node.Text);
            return _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
        }

        /// <summary>
        /// Deletes the selected document or folder, once the user confirms.
        /// </summary>
        /// <returns>When true returns, a user forced cancellation is required.</returns>
        protected virtual bool Delete()
        {
            var node = _view.SelectedNode;
            if (node == null || IsReadOnly || node.IsEditing)
            {
                return false;
            }
            if (!CheckIfCanDelete(node))
            {
                return true;
            }

            if (DocumentSelectionTreeModel.IsLibraryEntryNode(node))
            {
                DocumentSelectionTreeModelUtilProvider.DeleteDocument(_view.DocumentSelectionTree, node);
            }
            else if (DocumentSelectionTreeModel.IsFolderNode(node))
            {
                var folder = (node.Tag as FolderTreeTag).LibraryFolder;
                (folder.Parent != null ? folder.Parent.LibraryFolders : _view.DocumentSelectionTree.Library.LibraryFolders).Remove(folder);
                DocumentLibraryUtil.DeleteFolder(_view.DocumentSelectionTree.Library, folder, true);
                DocumentSelectionTreeModel.RemoveNodeFromParentNode(node);
            }
            return false;
        }

        #endregion

        #region Menu

        /// <summary>
        /// Creates the base context menu entries of a node: new folder and shortcut, import, rename, delete, refresh.
        /// </summary>
        /// <param name="currentNode">The node.</param>
        protected virtual List<MenuEntry> CreateMenuEntries(TreeNode currentNode)
        {
            var entries = new List<MenuEntry>();
            if (currentNode == null)
            {
                return entries;
            }

            bool isFolder = DocumentSelectionTreeModel.IsFolderNode(currentNode);
            bool canChangeFolder = !IsReadOnly && !IsFolderReadOnly(currentNode);

            if (isFolder)
            {
                var newEntry = new MenuEntry { DisplayName = GetBaseResource("lblBaseDocumentSelectionControl_MenuEntry_New"), Enabled = !IsReadOnly, GroupID = (int)ContextMenuGroup.New };
                newEntry.MenuEntries.Add(new MenuEntry { DisplayName = GetBaseResource("lblBaseDocumentSelectionControl_MenuEntry_NewFolder"), Enabled = canChangeFolder, EventHandler = NewFolder });
                newEntry.MenuEntries.Add(new MenuEntry { DisplayName = GetBaseResource("lblBaseDocumentSelectionControl_MenuEntry_NewShortcut"), Enabled = canChangeFolder, EventHandler = NewShortcut });
                entries.Add(newEntry);

                entries.Add(new MenuEntry { DisplayName = GetBaseResource("lblBaseDocumentSelectionControl_MenuEntry_ImportDocument"), Enabled = canChangeFolder, GroupID = (int)ContextMenuGroup.New, EventHandler = ImportDocuments });
            }

            if (isFolder || DocumentSelectionTreeModel.IsLibraryEntryNode(currentNode))
            {
                bool canChangeNode = canChangeFolder && !(currentNode.Tag is LibraryEntryTreeTag entryTag && entryTag.IsReadOnly);
                entries.Add(new MenuEntry { DisplayName = GetBaseResource("lblBaseDocumentSelectionControl_MenuEntry_Rename"), Enabled = canChangeNode, ShortcutKeys = Keys.F2, GroupID = (int)ContextMenuGroup.Edit, EventHandler = Rename });
                entries.Add(new MenuEntry { DisplayName = GetBaseResource("lblBaseDocumentSelectionControl_MenuEntry_Delete"), Enabled = canChangeNode, ShortcutKeys = Keys.Delete, GroupID = (int)ContextMenuGroup.Edit, EventHandler = Delete });
            }

            entries.Add(new MenuEntry { DisplayName = GetBaseResource("lblBaseDocumentSelectionControl_MenuEntry_Refresh"), ShortcutKeys = Keys.F5, GroupID = (int)ContextMenuGroup.Refresh, EventHandler = Refresh });
            return entries;
        }

        private void NewFolder(MenuEntryEventArgs e)
        {
            try
            {
                var folderNode = AddSubFolder(null, true);
                folderNode?.BeginEdit();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Operation, ex);
            }
        }

        private void NewShortcut(MenuEntryEventArgs e)
        {
            try
            {
                var folderNode = DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode);
                var title = GetBaseResource("lblBaseDocumentSelectionControl_MenuEntry_NewShortcut");
                var result = _view.ShowLocalOpenDialog(title, string.Empty, string.Empty, OpenDialogType.Multiple);
                if (folderNode != null && result != null && result.OpenEntries != null)
                {
                    AddShortcut(result.OpenEntries, folderNode);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Operation, ex);
            }
        }

        private void ImportDocuments(MenuEntryEventArgs e)
        {
            try
            {
                ImportDocuments();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Operation, ex);
            }
        }

        private void Rename(MenuEntryEventArgs e)
        {
            try
            {
                Rename();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Operation, ex);
            }
        }

        private void Delete(MenuEntryEventArgs e)
        {
            try
            {
                Delete();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Operation, ex);
            }
        }

        private void Refresh(MenuEntryEventArgs e)
        {
            try
            {
                Refresh();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Operation, ex);
            }
        }

        #endregion

        #region Private methods

        private string GetBaseResource(string key)
        {
            return ResourceUtil.GetResource(_baseResourceManager, key);
        }

        private static FolderTreeTag GetFolderTag(TreeNode node)
        {
            var folderNode = DocumentSelectionTreeModel.FindFolderNode(node);
            return folderNode?.Tag as FolderTreeTag;
        }

        #endregion
    }
}
