/*
 * Drives the library open/save dialog through events from its view. DisplayData stores the model,
 * builds the library tree and selects the starting folder or document; each change of selection
 * then recomputes the file name, the OK state and the breadcrumb path. When OK is pressed, the
 * selected documents, or a temporary file paired with a target folder and name, are put into the
 * model's SelectedFiles, and the dialog stays open if nothing could be chosen. The context menu,
 * label edits, drag and drop and keys change the library and the tree directly. The handlers read
 * _data, so DisplayData has to run before the user acts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter of the library open/save dialog: shows the library tree (filtered by document type), lets the user pick
    /// documents to open or a folder and a name to save to, and gives the entries chosen in the model; as the library
    /// hub, it adds, renames, moves and deletes the library's folders and documents from the tree.
    /// </summary>
    public class OpenSaveLibraryItemPresenter : PresenterBase
    {
        #region Variables

        /// <summary>
        /// Set in RegisterView and kept until the presenter is discarded; every handler goes
        /// through it.
        /// </summary>
        private IOpenSaveLibraryItemView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The dialog's model, set by DisplayData; OK writes the chosen entries back into it.
        /// </summary>
        private OpenSaveLibraryItemModel _data;

        #endregion

        #region Methods

        /// <summary>
        /// Runs the base registration first and then subscribes each handler; a failure is passed
        /// to ManageException as a dialog error.
        /// </summary>
        public void RegisterView(IOpenSaveLibraryItemView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.Library_SelectedNodeChanged += View_Library_SelectedNodeChanged;
                _view.Library_DrawNode += View_Library_DrawNode;
                _view.BrowseLocal_Clicked += View_BrowseLocal_Clicked;
                _view.Ok_Clicked += View_Ok_Clicked;
                _view.Folder_Browse += View_Folder_Browse;
                _view.SelectedFilter_Changed += View_SelectedFilter_Changed;
                _view.ContextMenu_Needed += View_ContextMenu_Needed;
                _view.ContextMenu_ItemClicked += View_ContextMenu_ItemClicked;
                _view.Node_AfterLabelEdit += View_Node_AfterLabelEdit;
                _view.Item_Drag += View_Item_Drag;
                _view.Drag_Over += View_Drag_Over;
                _view.Drag_Drop += View_Drag_Drop;
                _view.Library_KeyDown += View_Library_KeyDown;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Removes exactly the handlers RegisterView added, and does nothing if no view was ever
        /// registered.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.Library_SelectedNodeChanged -= View_Library_SelectedNodeChanged;
                _view.Library_DrawNode -= View_Library_DrawNode;
                _view.BrowseLocal_Clicked -= View_BrowseLocal_Clicked;
                _view.Ok_Clicked -= View_Ok_Clicked;
                _view.Folder_Browse -= View_Folder_Browse;
                _view.SelectedFilter_Changed -= View_SelectedFilter_Changed;
                _view.ContextMenu_Needed -= View_ContextMenu_Needed;
                _view.ContextMenu_ItemClicked -= View_ContextMenu_ItemClicked;
                _view.Node_AfterLabelEdit -= View_Node_AfterLabelEdit;
                _view.Item_Drag -= View_Item_Drag;
                _view.Drag_Over -= View_Drag_Over;
                _view.Drag_Drop -= View_Drag_Drop;
                _view.Library_KeyDown -= View_Library_KeyDown;
            }
        }

        /// <summary>
        /// Shows the dialog's data and the library.
        /// </summary>
        /// <param name="data">What is opened or saved.</param>
        public void DisplayData(OpenSaveLibraryItemModel data)
        {
            try
            {
                // The model and library resources are passed to the view before the tree is built,
                // because building and selecting nodes depend on them.
                _data = data;
                _view.OpenSaveLibraryItemModel = data;
                _view.InitializeLibraryResources();
                _view.FileName = data.FileName;

                CreateTree(data.Filters);

                // The folder is selected first and the document after it, so when both are found
                // the document's node ends up selected.
                if (data.SelectedLibraryFolder != null)
                {
                    TreeNode folderNode = DocumentSelectionTreeModel.GetFolder(_view.DocumentSelectionTree.RootNodes, data.SelectedLibraryFolder.GetRootNameAndName(), true);
                    if (folderNode != null)
                    {
                        _view.SelectedNode = folderNode;
                    }
                }

                if (data.SelectedLibraryDocument != null)
                {
                    TreeNode documentNode = DocumentSelectionTreeModel.GetElementById(_view.DocumentSelectionTree.RootNodes, data.SelectedLibraryDocument.Id);
                    if (documentNode != null)
                    {
                        _view.SelectedNode = documentNode;
                    }
                }

                // Runs once the starting selection is set, so the file name, OK button and
                // breadcrumb reflect it.
                UpdateSelection();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void CreateTree(HashSet<DocumentPackageType> filters)
        {
            // The loading icon is hidden in the finally block, so it is removed even when building
            // the tree throws.
            _view.ShowLoadingIcon();
            try
            {
                // A null id means no document is left out of the tree.
                string documentIdToHide = _data.DocumentToHide != null ? _data.DocumentToHide.Id : null;
                _view.DocumentSelectionTree.CreateTree(DocumentLibraryUtil.ReuseOrGetLibrary(), documentIdToHide, null, filters);
            }
            finally
            {
                _view.HideLoadingIcon();
            }
        }

        /// <summary>
        /// Takes the name of the document selected (to save over it), the folder path shown and whether OK is possible.
        /// </summary>
        private void UpdateSelection()
        {
            TreeNode selectedNode = _view.SelectedNode;

            if (_data.Type == OpenSaveLibraryItemType.Save && selectedNode != null && IsDocumentNode(selectedNode))
            {
                LibraryEntryTreeTag tag = selectedNode.Tag as LibraryEntryTreeTag;
                if (tag != null && tag.LibraryDocument != null)
                {
                    _data.FileName = tag.LibraryDocument.Name;
                    _view.FileName = _data.FileName;
                }
            }

            // In Save mode OK needs a selected node that has a folder node above or at it; in Open
            // mode it needs at least one document node among the selected nodes. For example,
            // selecting only a folder while opening leaves OK disabled.
            _view.OkEnabled = _data.Type == OpenSaveLibraryItemType.Save
                ? selectedNode != null && DocumentSelectionTreeModel.FindFolderNode(selectedNode) != null
                : _view.SelectedNodes != null && _view.SelectedNodes.Any(IsDocumentNode);

            List<KeyValuePair<string, object>> path = new List<KeyValuePair<string, object>>();
            // Walks from the folder of the selection up to the root, inserting each node at the
            // front, so Root > A > B gives the list [Root, A, B]. Each value is the node itself,
            // which View_Folder_Browse later receives back. With no selection the path is empty.
            for (TreeNode node = selectedNode != null ? DocumentSelectionTreeModel.FindFolderNode(selectedNode) : null; node != null; node = node.Parent)
            {
                path.Insert(0, new KeyValuePair<string, object>(node.Text, node));
            }

            _view.BreadcrumbPath = path;
        }

        /// <summary>
        /// Gives the documents selected, to open.
        /// </summary>
        private bool SelectOpenEntries()
        {
            // A document node whose tag yields no entry is skipped; this relies on View_Ok_Clicked
            // having cleared SelectedFiles beforehand.
            foreach (TreeNode node in _view.SelectedNodes.Where(IsDocumentNode))
            {
                LibraryEntryTreeTag tag = node.Tag as LibraryEntryTreeTag;
                OpenSaveEntry entry = tag != null ? DocumentLibraryUtil.Instance.GetOpenSaveEntry(tag.LibraryDocument) : null;
                if (entry != null)
                {
                    _data.SelectedFiles.Add(entry);
                }
            }

            // True only if at least one entry was added, otherwise the dialog stays open.
            return _data.SelectedFiles.Count > 0;
        }

        /// <summary>
        /// Gives the folder and name to save to, once the user accepted to overwrite an existing document.
        /// </summary>
        private bool SelectSaveEntry()
        {
            // The checks run in order: a folder, a name, write access, the extension, then
            // overwriting. The first one that fails stops the save.
            TreeNode folderNode = DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode);
            FolderTreeTag folderTag = folderNode != null ? folderNode.Tag as FolderTreeTag : null;
            if (folderTag == null || folderTag.LibraryFolder == null)
            {
                _view.ShowWarning(new WarningMessage(ResourceUtil.GetResource(_resourceManager, "ttlOpenSaveLibraryItemControl_NoFolderSelectedFolderWarning"),
                                                     ResourceUtil.GetResource(_resourceManager, "lblOpenSaveLibraryItemControl_NoFolderSelectedWarning")));
                return false;
            }

            // An empty name cancels OK without showing any warning.
            if (string.IsNullOrEmpty(_data.FileName))
            {
                return false;
            }

            LibraryFolder folder = folderTag.LibraryFolder;
            // A read-only folder blocks the save only when the model asks for a write-access
            // check.
            if (_data.CheckForWriteAccess && folder.IsReadOnly)
            {
                _view.ShowWarning(new WarningMessage(ResourceUtil.GetResource(_resourceManager, "ttlOpenSaveLibraryItemControl_SaveInReadOnlyFolderWarning"),
                                                     ResourceUtil.GetResource(_resourceManager, "lblOpenSaveLibraryItemControl_SaveInReadOnlyFolderWarning")));
                return false;
            }

            string fileName = _data.FileName;
            // The default extension is appended only if the name ends with none of the alternate
            // extensions of any filter; for example, with default extension "ext", the name "Plan"
            // becomes "Plan.ext". With no filters nothing is appended, and a non-empty extension
            // implies Filters is not null when it is used below.
            string extension = _data.Filters != null ? DocumentPackageTypeUtil.GetDefaultExtension(_data.Filters) : null;
            if (!string.IsNullOrEmpty(extension) && !_data.Filters.SelectMany(DocumentPackageTypeUtil.GetAlternateExtensions).Any(p => fileName.EndsWith(p, StringComparison.OrdinalIgnoreCase)))
            {
                fileName += "." + extension;
            }

            // The existing names are compared case-insensitively against the final name, extension
            // included, and only when the model asks for the prompt; answering anything but Yes
            // keeps the dialog open.
            if (_data.ShowFileOverwritePrompt && folder.LibraryDocuments.Any(document => string.Equals(document.Name, fileName, StringComparison.OrdinalIgnoreCase)))
            {
                QuestionMessage question = new QuestionMessage(ResourceUtil.GetResource(_resourceManager, "ttlOpenSaveLibraryItemControl_DocumentAlreadyExistsQuestion"),
                                                               string.Format(ResourceUtil.GetResource(_resourceManager, "lblOpenSaveLibraryItemControl_DocumentAlreadyExistsQuestion"), fileName, folder.Name),
                                                               MessageBoxButton.YesNo);
                if (_view.ShowQuestion(question) != DialogResult.Yes)
                {
                    return false;
                }
            }

            // The document is written to the library's temporary folder first (made on a first save), then imported.
            Directory.CreateDirectory(LibraryUtil.TempPath);
            // The entry pairs the local temporary file with its destination folder and name in the
            // library.
            _data.SelectedFiles.Add(new OpenSaveEntry(new FileInfo(Path.Combine(LibraryUtil.TempPath, fileName)), new LibraryFileInfo(folder, fileName)));
            return true;
        }

        /// <summary>
        /// Tells whether the node is a document of any kind: a profile's tag (SpecificationTreeTag) derives from
        /// LibraryEntryTreeTag, not from DocumentTreeTag, which DocumentSelectionTreeModel.IsDocumentNode tests.
        /// </summary>
        private static bool IsDocumentNode(TreeNode node)
        {
            // A node with no tag, or a folder's tag, gives false.
            return node != null && node.Tag is LibraryEntryTreeTag;
        }

        private bool IsCurrentUserLibraryManager()
        {
            // False while no library is loaded in the tree.
            return _view.DocumentSelectionTree.Library != null && _view.DocumentSelectionTree.Library.IsLibraryManager;
        }

        /// <summary>
        /// Only the ancestors of node2 are checked, so a node does not count as its own parent.
        /// Drag_Over uses this to stop a folder from being dropped into its own subtree.
        /// </summary>
        private static bool IsNode1ParentOfNode2(TreeNode node1, TreeNode node2)
        {
            for (TreeNode parentNode = node2.Parent; parentNode != null; parentNode = parentNode.Parent)
            {
                if (parentNode == node1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Selects a folder of the tree, opened.
        /// </summary>
        private void BrowseInFolder(TreeNode folderNode)
        {
            // A null node is ignored, for example when Backspace is pressed on a root node that
            // has no parent.
            if (folderNode != null)
            {
                _view.SelectedNode = folderNode;
                folderNode.Expand();
            }
        }

        /// <summary>
        /// Creates the context menu entries of a node: a new folder in a folder, rename and delete of a folder or a
        /// document, refresh.
        /// </summary>
        private List<MenuEntry> CreateMenuEntries(TreeNode currentNode)
        {
            List<MenuEntry> entries = new List<MenuEntry>();
            // With no node the list is empty, so not even Refresh is offered.
            if (currentNode == null)
            {
                return entries;
            }

            TreeNode folderNode = DocumentSelectionTreeModel.FindFolderNode(currentNode);
            FolderTreeTag folderTag = folderNode != null ? folderNode.Tag as FolderTreeTag : null;
            // A folder may be changed when it is not read-only, or by a library manager whatever
            // its state; a node outside any folder allows no change.
            bool canChangeFolder = folderTag != null && (!folderTag.IsReadOnly || IsCurrentUserLibraryManager());
            bool isFolder = DocumentSelectionTreeModel.IsFolderNode(currentNode);

            if (isFolder)
            {
                MenuEntry newEntry = new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblBaseDocumentSelectionControl_MenuEntry_New"), GroupID = 0 };
                newEntry.MenuEntries.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblBaseDocumentSelectionControl_MenuEntry_NewFolder"), Enabled = canChangeFolder, EventHandler = NewFolder });
                entries.Add(newEntry);
            }

            if (isFolder || DocumentSelectionTreeModel.IsLibraryEntryNode(currentNode))
            {
                LibraryEntryTreeTag entryTag = currentNode.Tag as LibraryEntryTreeTag;
                // On top of the folder rule, a read-only document disables Rename and Delete;
                // folders have no LibraryEntryTreeTag, so for them only the folder rule applies.
                bool canChangeNode = canChangeFolder && (entryTag == null || !entryTag.IsReadOnly);
                entries.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblBaseDocumentSelectionControl_MenuEntry_Rename"), Enabled = canChangeNode, ShortcutKeys = Keys.F2, GroupID = 1, EventHandler = Rename });
                entries.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblBaseDocumentSelectionControl_MenuEntry_Delete"), Enabled = canChangeNode, ShortcutKeys = Keys.Delete, GroupID = 1, EventHandler = Delete });
            }

            // Refresh is always enabled and sits in its own group, after New (group 0) and
            // Rename/Delete (group 1).
            entries.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblBaseDocumentSelectionControl_MenuEntry_Refresh"), ShortcutKeys = Keys.F5, GroupID = 2, EventHandler = Refresh });
            return entries;
        }

        /// <summary>
        /// Renames the document or folder of the node in the library.
        /// </summary>
        private bool Rename(TreeNode node, string newName)
        {
            // Returns false without calling the library when there is no node, the name is empty
            // or it is unchanged.
            if (node == null || string.IsNullOrEmpty(newName) || node.Text == newName)
            {
                return false;
            }

            try
            {
                // The wait icon is hidden in the finally block, so it goes away whether or not the
                // rename throws.
                _view.ShowWaitIcon(ResourceUtil.GetResource(_resourceManager, "lblRenameDocumentWaitIconRenameDocument"));
                return DocumentSelectionTreeModelUtil.RenameNode(_view.DocumentSelectionTree, node, newName);
            }
            finally
            {
                _view.HideWaitIcon();
            }
        }

        #endregion

        #region Menu

        private void NewFolder(MenuEntryEventArgs e)
        {
            try
            {
                // The subfolder is added in the folder of the selection, so if a document is
                // selected the folder goes next to it. The new node is selected and put into label
                // editing, and View_Node_AfterLabelEdit then gives it its name.
                TreeNode folderNode = _view.DocumentSelectionTree.AddSubFolder(DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode), null, true);
                if (folderNode != null)
                {
                    _view.SelectedNode = folderNode;
                    folderNode.BeginEdit();
                }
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
                TreeNode node = _view.SelectedNode;
                if (node != null && (DocumentSelectionTreeModel.IsLibraryEntryNode(node) || DocumentSelectionTreeModel.IsFolderNode(node)))
                {
                    // Only starts label editing; the rename itself happens when
                    // View_Node_AfterLabelEdit receives the edited label.
                    node.BeginEdit();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Operation, ex);
            }
        }

        /// <summary>
        /// Deletes the selected document or folder, once the user confirms.
        /// </summary>
        private void Delete(MenuEntryEventArgs e)
        {
            try
            {
                TreeNode node = _view.SelectedNode;
                // A node whose label is being edited, or a node that is neither a folder nor a
                // document, is left untouched.
                if (node == null || node.IsEditing || !(DocumentSelectionTreeModel.IsFolderNode(node) || DocumentSelectionTreeModel.IsLibraryEntryNode(node)))
                {
                    return;
                }

                string messageKey = DocumentSelectionTreeModel.IsFolderNode(node) ? "lblCheckIfCanDeleteConfirmation_Folder" : "lblCheckIfCanDeleteConfirmation_Document";
                QuestionMessage question = new QuestionMessage(ResourceUtil.GetResource(_resourceManager, "ttlCheckIfCanDeleteConfirmation"),
                                                               string.Format(ResourceUtil.GetResource(_resourceManager, messageKey), node.Text),
                                                               MessageBoxButton.YesNo);
                if (_view.ShowQuestion(question) != DialogResult.Yes)
                {
                    return;
                }

                // A document is deleted through the provider. A folder is removed in three steps:
                // from its parent's list, or from the library's root list if it has no parent,
                // then from the library, then from the tree.
                if (DocumentSelectionTreeModel.IsLibraryEntryNode(node))
                {
                    DocumentSelectionTreeModelUtilProvider.DeleteDocument(_view.DocumentSelectionTree, node);
                }
                else
                {
                    LibraryFolder folder = (node.Tag as FolderTreeTag).LibraryFolder;
                    (folder.Parent != null ? folder.Parent.LibraryFolders : _view.DocumentSelectionTree.Library.LibraryFolders).Remove(folder);
                    DocumentLibraryUtil.DeleteFolder(_view.DocumentSelectionTree.Library, folder, true);
                    DocumentSelectionTreeModel.RemoveNodeFromParentNode(node);
                }
                // The selection may have pointed at the removed node, so the OK state and
                // breadcrumb are computed again.
                UpdateSelection();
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
                _view.DocumentSelectionTree.RefreshLibraryEntries(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Operation, ex);
            }
        }

        #endregion

        #region Handlers

        private void View_Library_SelectedNodeChanged(object sender, TreeViewEventArgs e)
        {
            try
            {
                UpdateSelection();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_Library_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The view draws every node itself in the default way.
            e.DrawDefault = true;
        }

        /// <summary>
        /// Leaves the library dialog for the local one (the dialog is aborted).
        /// </summary>
        private void View_BrowseLocal_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.AbortOpenSaveLibraryItem();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_Ok_Clicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cleared first so that pressing OK again, after a declined overwrite for example,
                // does not add to entries left from an earlier attempt.
                _data.SelectedFiles.Clear();
                bool selected = _data.Type == OpenSaveLibraryItemType.Save ? SelectSaveEntry() : SelectOpenEntries();
                // Cancelling the CancelEventArgs keeps the dialog open; an exception also cancels
                // it, so a failed OK never closes the dialog.
                e.Cancel = !selected;
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Browses into the folder of a breadcrumb (its node) or of a double click (its library folder).
        /// </summary>
        private void View_Folder_Browse(object sender, ObjectEventArgs e)
        {
            // The event carries either a tree node, which is a breadcrumb value from
            // UpdateSelection, or a library folder, whose node is looked up by its path. Anything
            // else gives null, and then nothing happens.
            TreeNode node = e != null ? e.Object as TreeNode : null;
            LibraryFolder folder = e != null ? e.Object as LibraryFolder : null;
            BrowseInFolder(folder != null ? DocumentSelectionTreeModel.GetFolder(_view.DocumentSelectionTree.RootNodes, folder.GetRootNameAndName(), true) : node);
        }

        private void View_ContextMenu_Needed(object sender, ActionsNeededEventArgs e)
        {
            try
            {
                // The entries are built for the node selected, not for the node that was clicked.
                e.Actions.AddRange(CreateMenuEntries(_view.SelectedNode));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_ContextMenu_ItemClicked(object sender, MenuEntryEventArgs e)
        {
            try
            {
                if (e != null && e.MenuEntry != null)
                {
                    e.MenuEntry.PerformAction();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Renames in the library the folder or document whose label was edited (the label follows once renamed).
        /// </summary>
        private void View_Node_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                // The tree always keeps its old label; the new one appears only once the library
                // rename or refresh updates the node.
                e.CancelEdit = true;

                // WinForms gives a null label when the user cancels the edit; the entries are then
                // refreshed.
                if (e.Label == null || e.Node == null)
                {
                    _view.DocumentSelectionTree.RefreshLibraryEntries(false);
                    return;
                }

                // Surrounding spaces are dropped, so "  Plans " becomes "Plans"; a label that is
                // blank after trimming puts the node back into editing.
                string newTitle = e.Label.Trim();
                if (string.IsNullOrEmpty(newTitle))
                {
                    e.Node.BeginEdit();
                    return;
                }

                Rename(e.Node, newTitle);
                UpdateSelection();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Lets a folder be dragged by whoever manages it, and a document that is neither read only nor locked.
        /// </summary>
        private void View_Item_Drag(object sender, DataObjectEventArgs e)
        {
            try
            {
                TreeNode node = e.DataObject.GetData(typeof(TreeNode)) as TreeNode;
                FolderTreeTag folderTag = node.Tag as FolderTreeTag;
                LibraryEntryTreeTag libraryEntryTag = node.Tag as LibraryEntryTreeTag;

                // A folder may be moved by a library manager, or by someone who manages both the
                // folder and its parent folder.
                bool canManage = IsCurrentUserLibraryManager() || (DocumentSelectionTreeModel.IsCurrentUserFolderManager(node) && DocumentSelectionTreeModel.IsCurrentUserFolderManager(node.Parent));
                bool cancelFolderDrag = folderTag == null || folderTag.IsReadOnly || !canManage;
                bool cancelLibraryEntryDrag = libraryEntryTag == null || libraryEntryTag.IsReadOnly || libraryEntryTag.IsLocked;

                // The drag is cancelled only when neither rule allows it; a document node has no
                // FolderTreeTag, so for documents only the read-only and locked states decide.
                e.Cancelled = cancelFolderDrag && cancelLibraryEntryDrag;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Lets the node dragged (the sender) be dropped on the node under the mouse (the data) when that goes to another
        /// folder that the user may change.
        /// </summary>
        private void View_Drag_Over(object sender, DataObjectEventArgs e)
        {
            try
            {
                // The dragged node arrives as the sender and the node under the mouse arrives in
                // the data; the target is the folder of that node.
                TreeNode draggedNode = sender as TreeNode;
                TreeNode targetFolder = DocumentSelectionTreeModel.FindFolderNode(e.DataObject != null ? e.DataObject.GetData(typeof(TreeNode)) as TreeNode : null);

                // The drop is refused by default and is allowed only by the folder checks below,
                // so a target outside any folder stays refused.
                e.Cancelled = true;

                // Dropping into the folder the node is already in changes nothing, so it stays
                // refused.
                if (DocumentSelectionTreeModel.FindFolderNode(draggedNode) == targetFolder || (draggedNode != null && draggedNode.Parent == targetFolder))
                {
                    return;
                }

                if (DocumentSelectionTreeModel.IsFolderNode(targetFolder))
                {
                    FolderTreeTag targetFolderTag = targetFolder.Tag as FolderTreeTag;

                    if (DocumentSelectionTreeModel.IsFolderNode(draggedNode))
                    {
                        // A folder cannot go inside its own subtree, and needs either a library
                        // manager or a manager of the target folder.
                        e.Cancelled = IsNode1ParentOfNode2(draggedNode, targetFolder) || (!IsCurrentUserLibraryManager() && !targetFolderTag.IsCurrentUserFolderManager);
                    }
                    else
                    {
                        // A document may go into any folder that is not read-only, or into any
                        // folder at all for a library manager.
                        e.Cancelled = !IsCurrentUserLibraryManager() && targetFolderTag.IsReadOnly;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Moves the node dropped into the folder of the node selected as it was hovered; with Ctrl held, copies it.
        /// </summary>
        private void View_Drag_Drop(object sender, DragEventArgs e)
        {
            try
            {
                TreeNode selectedNode = _view.SelectedNode;
                TreeNode draggedNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;

                // In DragEventArgs.KeyState the value 8 is the Ctrl key; the current modifier keys
                // are checked as well. The target is the node selected, which the tree sets while
                // hovering, not the point of the drop.
                if (draggedNode != null && ((e.KeyState & 8) == 8 || (Control.ModifierKeys & Keys.Control) == Keys.Control))
                {
                    DocumentSelectionTreeModelUtil.CopyNode(_view.DocumentSelectionTree, draggedNode, selectedNode);
                }
                else if (draggedNode != null)
                {
                    DocumentSelectionTreeModelUtil.MoveNode(_view.DocumentSelectionTree, draggedNode, selectedNode);
                }

                // Refreshed after either copying or moving, so the tree shows the library's new
                // state before the selection is recomputed.
                _view.DocumentSelectionTree.RefreshLibraryEntries(false);
                UpdateSelection();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Enter on a folder browses into it (Workgroup; elsewhere, and on a document, Enter is the dialog's OK);
        /// Backspace goes to the folder above the node selected.
        /// </summary>
        private void View_Library_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // For a document node Backspace moves to its folder, because that folder is the
                // node's parent.
                if (e.KeyCode == Keys.Return && ApplicationContext.Instance.IsWorkgroupEdition && DocumentSelectionTreeModel.IsFolderNode(_view.SelectedNode))
                {
                    BrowseInFolder(_view.SelectedNode);
                }
                else if (e.KeyCode == Keys.Back && _view.SelectedNode != null)
                {
                    BrowseInFolder(_view.SelectedNode.Parent);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_SelectedFilter_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                if (e != null && e.Object is DocumentPackageType)
                {
                    DocumentPackageType filter = (DocumentPackageType)e.Object;
                    // Choosing All brings back the model's full set of filters; any other choice
                    // rebuilds the tree for that single type, and the selection is recomputed
                    // because the nodes were replaced.
                    CreateTree(filter == DocumentPackageType.All ? _data.Filters : new HashSet<DocumentPackageType> { filter });
                    UpdateSelection();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        #endregion
    }
}
