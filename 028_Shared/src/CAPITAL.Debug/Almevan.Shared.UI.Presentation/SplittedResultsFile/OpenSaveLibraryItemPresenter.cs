using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter of the library open/save dialog: shows the library tree (filtered by document type), lets the user pick
    /// documents to open or a folder and a name to save to, and gives the entries chosen in the model.
    /// </summary>
    public class OpenSaveLibraryItemPresenter : PresenterBase
    {
        #region Variables

        private IOpenSaveLibraryItemView _view;
        private ResourceManager _resourceManager;
        private OpenSaveLibraryItemModel _data;

        #endregion

        #region Methods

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
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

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
                _data = data;
                _view.OpenSaveLibraryItemModel = data;
                _view.InitializeLibraryResources();
                _view.FileName = data.FileName;

                CreateTree(data.Filters);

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

                UpdateSelection();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void CreateTree(HashSet<DocumentPackageType> filters)
        {
            _view.ShowLoadingIcon();
            try
            {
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

            _view.OkEnabled = _data.Type == OpenSaveLibraryItemType.Save
                ? selectedNode != null && DocumentSelectionTreeModel.FindFolderNode(selectedNode) != null
                : _view.SelectedNodes != null && _view.SelectedNodes.Any(IsDocumentNode);

            List<KeyValuePair<string, object>> path = new List<KeyValuePair<string, object>>();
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
            foreach (TreeNode node in _view.SelectedNodes.Where(IsDocumentNode))
            {
                LibraryEntryTreeTag tag = node.Tag as LibraryEntryTreeTag;
                OpenSaveEntry entry = tag != null ? DocumentLibraryUtil.Instance.GetOpenSaveEntry(tag.LibraryDocument) : null;
                if (entry != null)
                {
                    _data.SelectedFiles.Add(entry);
                }
            }

            return _data.SelectedFiles.Count > 0;
        }

        /// <summary>
        /// Gives the folder and name to save to, once the user accepted to overwrite an existing document.
        /// </summary>
        private bool SelectSaveEntry()
        {
            TreeNode folderNode = DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode);
            FolderTreeTag folderTag = folderNode != null ? folderNode.Tag as FolderTreeTag : null;
            if (folderTag == null || folderTag.LibraryFolder == null)
            {
                _view.ShowWarning(new WarningMessage(ResourceUtil.GetResource(_resourceManager, "ttlOpenSaveLibraryItemControl_NoFolderSelectedFolderWarning"),
                                                     ResourceUtil.GetResource(_resourceManager, "lblOpenSaveLibraryItemControl_NoFolderSelectedWarning")));
                return false;
            }

            if (string.IsNullOrEmpty(_data.FileName))
            {
                return false;
            }

            LibraryFolder folder = folderTag.LibraryFolder;
            if (_data.CheckForWriteAccess && folder.IsReadOnly)
            {
                _view.ShowWarning(new WarningMessage(ResourceUtil.GetResource(_resourceManager, "ttlOpenSaveLibraryItemControl_SaveInReadOnlyFolderWarning"),
                                                     ResourceUtil.GetResource(_resourceManager, "lblOpenSaveLibraryItemControl_SaveInReadOnlyFolderWarning")));
                return false;
            }

            string fileName = _data.FileName;
            string extension = _data.Filters != null ? DocumentPackageTypeUtil.GetDefaultExtension(_data.Filters) : null;
            if (!string.IsNullOrEmpty(extension) && !fileName.EndsWith("." + extension, StringComparison.OrdinalIgnoreCase))
            {
                fileName += "." + extension;
            }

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
            _data.SelectedFiles.Add(new OpenSaveEntry(new FileInfo(Path.Combine(LibraryUtil.TempPath, fileName)), new LibraryFileInfo(folder, fileName)));
            return true;
        }

        /// <summary>
        /// Tells whether the node is a document of any kind: a profile's tag (SpecificationTreeTag) derives from
        /// LibraryEntryTreeTag, not from DocumentTreeTag, which DocumentSelectionTreeModel.IsDocumentNode tests.
        /// </summary>
        private static bool IsDocumentNode(TreeNode node)
        {
            return node != null && node.Tag is LibraryEntryTreeTag;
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
                _data.SelectedFiles.Clear();
                bool selected = _data.Type == OpenSaveLibraryItemType.Save ? SelectSaveEntry() : SelectOpenEntries();
                e.Cancel = !selected;
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_Folder_Browse(object sender, ObjectEventArgs e)
        {
            TreeNode node = e != null ? e.Object as TreeNode : null;
            if (node != null)
            {
                _view.SelectedNode = node;
            }
        }

        private void View_SelectedFilter_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                if (e != null && e.Object is DocumentPackageType)
                {
                    DocumentPackageType filter = (DocumentPackageType)e.Object;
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
