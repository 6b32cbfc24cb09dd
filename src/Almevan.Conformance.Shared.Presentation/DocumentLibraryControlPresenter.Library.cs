using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// The library side of the hub that its parts call: the actions offered to the main window, the refresh of the
    /// tree from the library (a refresh started before <see cref="SuspendRefreshLoop"/> is dropped), the locks released
    /// on closing, the tree kept up to date with what the editors save, the search box and its results, the library
    /// preference, and the opening of a library document in its editor.
    /// </summary>
    public partial class DocumentLibraryControlPresenter
    {
        #region Actions

        /// <summary>
        /// Tells the main window which actions the library allows now, and the actions of the selected element.
        /// </summary>
        private void ProcessMenuVisibility()
        {
            bool libraryLoaded = _view.DocumentSelectionTree != null && _view.DocumentSelectionTree.IsLibraryLoaded;
            OnAvailableAction_Changed(this, new ConformanceAvailableActionEventArgs
            {
                CloseEnabled = libraryLoaded,
                ReverseEngineeringEnabled = libraryLoaded && ReverseEngineeringEnabled && !IsReadOnly,
                GapAnalysisEnabled = libraryLoaded,
                SynchronizeProfileEnabled = libraryLoaded && !IsReadOnly,
                MessageValidationEnabled = libraryLoaded,
                ManageExtraContentEnabled = libraryLoaded && CustomTemplateEnabled && !IsReadOnly,
                StartMenuEnabled = libraryLoaded,
                MenuEntries = libraryLoaded && _view.SelectedNode != null ? CreateMenuEntries(_view.SelectedNode) : new List<MenuEntry>()
            });
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Loads the current library in the tree and tells the main window its name (CloseLibrary told it none).
        /// </summary>
        private new void InitializeLibraryTree()
        {
            base.InitializeLibraryTree();
            OnCurrentLibrary_Changed();
        }

        /// <summary>
        /// Reads the library again and brings the tree up to date (locks, names, new versions).
        /// </summary>
        private void RefreshLibraryEntries()
        {
            if (_view.DocumentSelectionTree == null || !_view.DocumentSelectionTree.IsLibraryLoaded)
            {
                return;
            }
            long lastRefreshLoop = _lastRefreshLoop;
            UpdateLibraryEntries(DocumentLibraryUtil.GetLibrary(false), lastRefreshLoop);
        }

        /// <summary>
        /// Applies a library read by a refresh to the tree, on the UI thread, unless the refresh loop was suspended since.
        /// </summary>
        private void UpdateLibraryEntries(Library library, long lastRefreshLoop)
        {
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new UpdateLibraryEntriesDelegate(UpdateLibraryEntries), library, lastRefreshLoop);
                return;
            }
            if (lastRefreshLoop != _lastRefreshLoop || library == null)
            {
                return;
            }
            _view.DocumentSelectionTree.RefreshLibraryEntries(library, false);
            ProcessMenuVisibility();
        }

        /// <summary>
        /// Stops the refreshes under way: their results are no longer applied.
        /// </summary>
        private void SuspendRefreshLoop()
        {
            _lastRefreshLoop++;
        }

        /// <summary>
        /// Unlocks the documents of the server library that the current user still holds.
        /// </summary>
        private void ReleaseLocks(Library library)
        {
            if (library != null && Adapter.Instance.UseServer && Adapter.Instance.IsConnected)
            {
                List<LibraryDocument> lockedDocuments = library.GetAllLibraryDocuments().Where(p => p.IsLocked && Adapter.Instance.IsCurrentUser(p.LockOwner)).ToList();
                if (lockedDocuments.Count > 0)
                {
                    DocumentLibraryUtil.UnlockDocuments(lockedDocuments);
                }
            }
        }

        #endregion

        #region Updates from the editors

        /// <summary>
        /// An editor locked, unlocked or saved a document: its node shows the new status; a new document reloads the tree.
        /// </summary>
        private void Manage_UpdateLibraryDocumentStatus_Required(UpdateLibraryDocumentStatusEventArgs e)
        {
            if (e == null || e.LibraryDocument == null)
            {
                return;
            }
            TreeNode node = _view.DocumentSelectionTree.GetElementById(e.LibraryDocument.Id);
            if (node == null)
            {
                InitializeLibraryTree();
            }
            else if (node.IsSpecificationNode())
            {
                node.UpdateSpecificationNode(e.LibraryDocument, ((SpecificationTreeTag)node.Tag).SpecificationDefinition);
            }
            else if (node.Tag is LibraryEntryTreeTag tag)
            {
                DocumentSelectionTreeModel.UpdateDocumentNode(node, e.LibraryDocument, tag.DocumentPackage);
            }
            ProcessMenuVisibility();
        }

        /// <summary>
        /// A profile was changed outside its editor (by a gap analysis): its node takes the saved profile.
        /// </summary>
        private void Manage_UpdateSpecification_Required(UpdateSpecificationEventArgs e)
        {
            if (e == null || e.LibraryDocument == null)
            {
                return;
            }
            TreeNode node = _view.DocumentSelectionTree.GetElementById(e.LibraryDocument.Id);
            if (node == null)
            {
                InitializeLibraryTree();
            }
            else if (node.IsSpecificationNode())
            {
                node.UpdateSpecificationNode(e.LibraryDocument, DocumentLibraryHL7Util.GetSpecificationDefinition(e.LibraryDocument));
            }
            ProcessMenuVisibility();
        }

        /// <summary>
        /// An editor saved a document: its node takes the saved content; a new document reloads the tree.
        /// </summary>
        private void Manage_UpdateDocumentPackage_Required(UpdateDocumentPackageEventArgs e)
        {
            if (e == null || e.LibraryDocument == null)
            {
                return;
            }
            TreeNode node = _view.DocumentSelectionTree.GetElementById(e.LibraryDocument.Id);
            if (node == null)
            {
                InitializeLibraryTree();
            }
            else
            {
                DocumentSelectionTreeModel.UpdateDocumentNode(node, e.LibraryDocument, e.DocumentPackage);
            }
            ProcessMenuVisibility();
        }

        #endregion

        #region Search

        private void SetSearchBoxContextMenuItems()
        {
            Dictionary<string, object> items = new Dictionary<string, object>();
            foreach (SearchBoxContextMenuItemType type in Enum.GetValues(typeof(SearchBoxContextMenuItemType)))
            {
                items[ResourceUtil.GetResource(_resourceManager, "namSearchBoxContextMenuItemType_" + type)] = type;
            }
            _view.SearchBoxContextMenuItems = items;
        }

        /// <summary>
        /// The search box shows where it searches: the folder of the selected element, or the whole library.
        /// </summary>
        private void SetSearchBoxNullText(string folderName)
        {
            string search = ResourceUtil.GetResource(_resourceManager, "msgDocumentLibraryControlSearchBoxDefaultValue");
            _view.SearchNullText = string.IsNullOrEmpty(folderName) ? search : string.Format("{0} {1}", search, folderName);
        }

        /// <summary>
        /// Searches the documents of the folder of the selected element (the whole library without one) and shows the results.
        /// </summary>
        private void SearchDocuments(string text)
        {
            if (string.IsNullOrEmpty(text) || _view.DocumentSelectionTree.Library == null)
            {
                return;
            }
            TreeNode folderNode = DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode);
            LibraryFolder folder = folderNode != null && folderNode.Tag is FolderTreeTag ? ((FolderTreeTag)folderNode.Tag).LibraryFolder : null;
            List<SearchResultEntry> results = folder != null ? folder.SearchDocuments(text) : _view.DocumentSelectionTree.Library.SearchDocuments(text);

            if (_searchResultsControlPresenter == null)
            {
                _searchResultsControlPresenter = _view.ShowSearchResults();
                _searchResultsControlPresenter.SearchResult_ContextMenu_Needed += SearchResultsControlPresenter_SearchResult_ContextMenu_Needed;
                _searchResultsControlPresenter.SearchResult_ContextMenu_Clicked += SearchResultsControlPresenter_SearchResult_ContextMenu_Clicked;
                _searchResultsControlPresenter.SearchResult_DoubleClicked += SearchResultsControlPresenter_SearchResult_DoubleClicked;
                _searchResultsControlPresenter.SearchResult_Clicked += SearchResultsControlPresenter_SearchResult_Clicked;
            }
            _searchResultsControlPresenter.DisplayData(results);
        }

        private void CloseSearchDocuments()
        {
            if (_searchResultsControlPresenter != null)
            {
                _searchResultsControlPresenter.SearchResult_ContextMenu_Needed -= SearchResultsControlPresenter_SearchResult_ContextMenu_Needed;
                _searchResultsControlPresenter.SearchResult_ContextMenu_Clicked -= SearchResultsControlPresenter_SearchResult_ContextMenu_Clicked;
                _searchResultsControlPresenter.SearchResult_DoubleClicked -= SearchResultsControlPresenter_SearchResult_DoubleClicked;
                _searchResultsControlPresenter.SearchResult_Clicked -= SearchResultsControlPresenter_SearchResult_Clicked;
                _searchResultsControlPresenter = null;
            }
            _view.HideSearchResults();
            _view.SearchText = string.Empty;
        }

        private void Find()
        {
            SearchDocuments(_view.SearchText);
        }

        #endregion

        #region Library preference

        /// <summary>
        /// Keeps the folders expanded in the tree for the next start.
        /// </summary>
        private void SaveLibraryPreference()
        {
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.LibraryPreference, _view.DocumentSelectionTree.GetLibraryPreference());
            ApplicationContext.Instance.SaveAppSettings();
        }

        #endregion

        #region Documents

        /// <summary>
        /// Opens the selected document in its editor.
        /// </summary>
        private void OpenDocument()
        {
            TreeNode node = _view.SelectedNode;
            if (DocumentSelectionTreeModel.IsLibraryEntryNode(node) && LoadNode(node))
            {
                LibraryEntryTreeTag tag = (LibraryEntryTreeTag)node.Tag;
                OpenDocumentPackage(tag.LibraryDocument, tag.DocumentPackage, GetOpenSaveEntry(tag.LibraryDocument));
            }
        }

        /// <summary>
        /// Opens a document in the editor of its type: a profile (also a version read from the server) in the profile
        /// editor, the other documents from their file; a document of no editor with the program Windows associates.
        /// </summary>
        private void OpenDocumentPackage(LibraryDocument libraryDocument, DocumentPackage documentPackage, OpenSaveEntry openSaveEntry)
        {
            if (libraryDocument == null)
            {
                return;
            }
            // A profile's version read from the server comes as a plain package
            if (documentPackage != null && !(documentPackage is SpecificationPackage) && openSaveEntry == null
                && new[] { DocumentPackageType.HL7, DocumentPackageType.ConformanceProfile, DocumentPackageType.MessageProfile, DocumentPackageType.Specification }.Contains(libraryDocument.Type))
            {
                documentPackage = new SpecificationPackage(documentPackage);
            }
            if (documentPackage is SpecificationPackage specificationPackage)
            {
                ProfileEditorControlPresenter presenter = OpenProfileEditor();
                presenter.IsReadOnly = IsReadOnly || libraryDocument.IsReadOnly;
                presenter.DisplayData(_view.DocumentSelectionTree.Library, libraryDocument, specificationPackage.SpecificationDefinition, openSaveEntry);
                return;
            }

            OpenSaveEntry entry = openSaveEntry ?? GetOpenSaveEntry(libraryDocument);
            if (entry == null)
            {
                return;
            }
            switch (libraryDocument.Type)
            {
                case DocumentPackageType.ConformanceProfile:
                    OpenProfile(entry);
                    break;
                case DocumentPackageType.ConformanceProfileXml:
                    OpenProfileEditorXml(entry);
                    break;
                case DocumentPackageType.GapAnalysis:
                case DocumentPackageType.GAGapAnalysis:
                    OpenGapAnalysis(entry, null);
                    break;
                case DocumentPackageType.ScenarioSuite:
                case DocumentPackageType.Scenario:
                    OpenScenarioEditor(entry);
                    break;
                case DocumentPackageType.SearchAndFilterSettings:
                    OpenSearchAndFilter(entry);
                    break;
                case DocumentPackageType.SearchAndFilterSettingsXml:
                    OpenSearchAndFilterXml(entry);
                    break;
                case DocumentPackageType.DeIdentificationSettings:
                case DocumentPackageType.MessageDeId:
                    OpenDeIdentification(entry);
                    break;
                case DocumentPackageType.DeIdentificationSettingsXml:
                    OpenDeIdentificationXml(entry);
                    break;
                case DocumentPackageType.Diagram:
                    OpenDiagram(entry);
                    break;
                default:
                    if (string.IsNullOrEmpty(entry.LocalFullName))
                    {
                        LibraryUtil.DownloadLibraryDocument(entry);
                    }
                    Process.Start(entry.UsableFullName);
                    break;
            }
        }

        /// <summary>
        /// Opens the selected document with the program chosen in "Open with" (the entry's value).
        /// </summary>
        private void OpenWith(MenuEntry menuEntry)
        {
            string program = menuEntry != null ? menuEntry.Value as string : null;
            TreeNode node = _view.SelectedNode;
            if (!string.IsNullOrEmpty(program) && DocumentSelectionTreeModel.IsDocumentNode(node))
            {
                OpenSaveEntry entry = GetOpenSaveEntry(((DocumentTreeTag)node.Tag).LibraryDocument);
                if (entry != null)
                {
                    if (string.IsNullOrEmpty(entry.LocalFullName))
                    {
                        LibraryUtil.DownloadLibraryDocument(entry);
                    }
                    Process.Start(program, "\"" + entry.UsableFullName + "\"");
                }
            }
        }

        /// <summary>
        /// Makes a new version of the selected server document: the user gives the version (minor or major) and a
        /// comment, and the document is saved with them.
        /// </summary>
        private void CreateDocumentVersion()
        {
            TreeNode node = _view.SelectedNode;
            if (DocumentSelectionTreeModel.IsLibraryEntryNode(node) && LoadNode(node))
            {
                LibraryEntryTreeTag tag = (LibraryEntryTreeTag)node.Tag;
                ServerCommitModel model = new ServerCommitModel(new List<ServerCommitEntry> { new ServerCommitEntry(tag.LibraryDocument) }, true);
                ShowServerCommit(model).ServerCommit_Closed += ServerCommitPresenter_ServerCommit_Closed;
            }
        }

        private void ServerCommitPresenter_ServerCommit_Closed(object sender, ServerCommitEventArgs e)
        {
            try
            {
                ((ServerCommitPresenter)sender).ServerCommit_Closed -= ServerCommitPresenter_ServerCommit_Closed;
                if (e != null && e.ServerCommit != null && !e.ServerCommit.Cancelled)
                {
                    foreach (ServerCommitEntryModel entryModel in e.ServerCommit.Entries)
                    {
                        ServerCommitEntry entry = entryModel.GetObjectFromModel();
                        TreeNode node = _view.DocumentSelectionTree.GetElementById(entry.LibraryDocument.Id);
                        if (node != null && node.Tag is LibraryEntryTreeTag tag)
                        {
                            DocumentLibraryUtil.SaveDocumentPackage(_view.DocumentSelectionTree.Library, entry.LibraryDocument, tag.DocumentPackage, entry);
                        }
                    }
                    RefreshLibraryEntries();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Shows the settings of the selected folder, or of the library.
        /// </summary>
        private void Properties()
        {
            TreeNode folderNode = DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode);
            if (folderNode != null && folderNode.Tag is FolderTreeTag folderTag && folderTag.LibraryFolder != _view.DocumentSelectionTree.RootLibraryFolder)
            {
                ShowManageLibrary(ManageLibrarySelectionType.Folder, folderTag.LibraryFolder.GetRootNameAndName());
            }
            else
            {
                ShowManageLibrary(ManageLibrarySelectionType.Library, null);
            }
        }

        /// <summary>
        /// Adds a profile to the folder of the node under a name not yet used there, and selects it.
        /// </summary>
        private void AddSpecificationToFolder(TreeNode node, string name, SpecificationDefinition specificationDefinition)
        {
            TreeNode folderNode = DocumentSelectionTreeModel.FindFolderNode(node);
            if (folderNode != null && folderNode.Tag is FolderTreeTag folderTag)
            {
                string specificationName = string.IsNullOrEmpty(name) ? specificationDefinition.Description : name;
                specificationName = folderTag.LibraryFolder.GetUnusedName(string.IsNullOrEmpty(specificationName) ? ResourceUtil.GetResource(_resourceManager, "namNewSpecificationName") : specificationName);
                TreeNode created = _view.DocumentSelectionTree.AddSpecificationToFolder(node, folderNode, specificationName, specificationDefinition);
                if (created != null)
                {
                    _view.SelectedNode = created;
                }
                ProcessMenuVisibility();
            }
        }

        #endregion
    }
}
