/*
 * Holds the document library presenter's public commands, its handlers for view events, and its
 * handlers for events raised by child presenters. Public commands and view handlers wrap their
 * work in try/catch and report failures through ManageException instead of letting them reach the
 * UI thread. View events such as drag and drop, label edit, custom drawing, keys, search and menu
 * clicks become tree operations, menu actions or browsing. Child presenters for login, reverse
 * engineering, gap analysis and library management feed back into Refresh or
 * InitializeLibraryTree, and their handlers are detached when those presenters finish. All of this
 * shares _view, _resourceManager, _openedDocuments and the Adapter singleton.
 */
using Almevan.Conformance.Shared.Presentation.Resources;
using Almevan.Connectors;
using Almevan.Connectors.HL7;
using Almevan.Connectors.HL7.Util;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Server.Interface;

namespace Almevan.Conformance.Shared.Presentation
{
    public partial class DocumentLibraryControlPresenter : BaseEditorControlPresenter
    {
        #region public methods

        /// <summary>
        /// Nothing happens unless CheckForOpenedDocument(true) approves. The library is closed
        /// before the login dialog is shown. The tree is rebuilt later by
        /// ServerLoginPresenter_Server_LoggedIn, once the login succeeds.
        /// </summary>
        public void Login()
        {
            try
            {
                if (CheckForOpenedDocument(true))
                {
                    CloseLibrary();
                    ShowServerLogin().Server_LoggedIn += new EventHandler<ServerLoginEventArgs>(ServerLoginPresenter_Server_LoggedIn);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void ManageLibrary()
        {
            try
            {
                // ShowManageLibrary can return null, in which case nothing is subscribed.
                // Otherwise, saving in that dialog triggers a refresh of this tree.
                ManageLibraryPresenter managerLibraryPresenter = ShowManageLibrary(ManageLibrarySelectionType.None, null);
                if (managerLibraryPresenter != null)
                {
                    managerLibraryPresenter.SaveLibrary_Clicked += new EventHandler<SaveLibraryEventArgs>(ManageLibraryPresenter_SaveLibraryClicked);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void Logout()
        {
            try
            {
                // Logout closes the presenter only when CheckForOpenedDocument(true) allows it;
                // otherwise it does nothing.
                if (CheckForOpenedDocument(true))
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }



        public void PerformAction(MenuEntryEventArgs e)
        {
            try
            {
                // A null argument or a null menu entry is ignored silently. The chosen entry runs
                // its own action.
                if ((e != null) && (e.MenuEntry != null))
                {
                    e.MenuEntry.PerformAction();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void OpenServerLibrary(string libraryPath, string serverName)
        {
            try
            {
                // The order matters: server mode and URL are set first, then the library, then the
                // old library is closed and the tree is rebuilt from the new adapter state.
                Adapter.Instance.SetUseServer(true);
                Adapter.Instance.SetUrl(serverName);
                // The display name is the last '/'-separated segment. For example,
                // "Root/Team/Specs" gives "Specs", and a path ending in '/' gives an empty name.
                string[] libraryNameTab = libraryPath.Split('/');
                LibraryInfo libraryInfo = new LibraryInfo() { Path = libraryPath, DisplayName = libraryNameTab[libraryNameTab.Length - 1] };
                Adapter.Instance.SetLibrary(libraryInfo);
                CloseLibrary();
                InitializeLibraryTree();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// This returns the same entries that the context-menu handler adds for the currently
        /// selected node.
        /// </summary>
        public List<MenuEntry> GetActions()
        {
            return this.CreateMenuEntries(_view.SelectedNode);
        }

        public void ShowHL7MessageValidation()
        {
            try
            {
                OpenHL7MessageValidation(null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void ShowHL7MessagePlayer()
        {
            try
            {
                OpenHL7MessagePlayer(null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void ShowHL7MessageMaker()
        {
            try
            {
                OpenHL7MessageMaker();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void ShowHL7MessageGenerator()
        {
            try
            {
                OpenHL7MessageGenerator(null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public MessageEditorControlPresenter OpenHL7MessageEditor()
        {
            try
            {
                // Three editor events are subscribed before the presenter is returned. On failure
                // the exception is reported and null is returned, so callers must check for null.
                MessageEditorControlPresenter messageEditorControlPresenter = _view.ShowHL7MessageEditor();
				
                messageEditorControlPresenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(MessageEditorPresenter_ShowProfileDefinition_Clicked);
                messageEditorControlPresenter.DeIdentificationEditor_Needed += new EventHandler<DeIdentificationEditorNeededEventArgs>(MessageEditorPresenter_DeIdentificationEditor_Needed);
                messageEditorControlPresenter.Closed += new EventHandler<EventArgs>(MessageEditorPresenter_Closed);

                return messageEditorControlPresenter;
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
            return null;
        }

        /// <summary>
        /// Of the open-from-file methods here, only this one reports success as a bool. It returns
        /// true when the file maps to a library entry and false after showing the not-found
        /// warning. The methods that follow share the same pattern: resolve the file to an entry,
        /// open the matching editor, or warn with the same title and text.
        /// </summary>
        public bool OpenSearchAndFilterFromFileName(string fileName)
        {
            OpenSaveEntry documentEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileName);

            if (documentEntry != null)
            {
                OpenSearchAndFilter(documentEntry);
                return true;
            }
            else
            {
                string windowTitle = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                string description = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");

                _view.ShowWarning(new WarningMessage(windowTitle, description));
                return false;
            }
        }

        public void OpenDeIdentificationFromFileName(string fileName)
        {
            OpenSaveEntry documentEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileName);

            if (documentEntry != null)
            {
                OpenDeIdentification(documentEntry);
            }
            else
            {
                string windowTitle = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                string description = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");

                _view.ShowWarning(new WarningMessage(windowTitle, description));
            }
        }

        public void OpenSearchAndFilterXmlFromFileName(string fileName)
        {
            OpenSaveEntry documentEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileName);

            if (documentEntry != null)
            {
                OpenSearchAndFilterXml(documentEntry);
            }
            else
            {
                string windowTitle = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                string description = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");

                _view.ShowWarning(new WarningMessage(windowTitle, description));
            }
        }

        public void OpenProfileXmlFromFileName(string fileName)
        {
            OpenSaveEntry documentEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileName);

            if (documentEntry != null)
            {
                OpenProfileEditorXml(documentEntry);
            }
            else
            {
                string windowTitle = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                string description = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");

                _view.ShowWarning(new WarningMessage(windowTitle, description));
            }
        }

        public void OpenDeIdentificationSettingsXmlFromFileName(string fileName)
        {
            OpenSaveEntry documentEntry =  DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileName);

            if (documentEntry != null)
            {
                OpenDeIdentificationXml(documentEntry);
            }
            else
            {
                string windowTitle = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                string description = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");

                _view.ShowWarning(new WarningMessage(windowTitle, description));
            }
        }

        public void OpenMessageGeneratorSettingsFromFileName(string fileName)
        {
            OpenSaveEntry documentEntry =  DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileName);

            if (documentEntry != null)
            {
                OpenHL7MessageGenerator(documentEntry);
            }
            else
            {
                string windowTitle = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                string description = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");

                _view.ShowWarning(new WarningMessage(windowTitle, description));
            }
        }

        public List<MenuEntry> GetConnectorsMenuEntries(int groupID, MenuEntryEventHandler eventHandler)
        {
            // One entry is built per importer connector. The connector is stored in Value, and the
            // caller supplies the group and handler, so all entries share a single callback.
            List<MenuEntry> menuEntries = new List<MenuEntry>();

            string menuDisplayName;

            foreach (ISpecificationDefinitionImporterConnector connector in SpecificationUtil.GetSpecificationDefinitionImporterConnectors())
            {
                menuDisplayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblSpecificationDefinitionImporterConnectorMenuDisplayName"), connector.DisplayName);
                menuEntries.Add(new MenuEntry() { DisplayName = menuDisplayName, Value = connector, GroupID = groupID, EventHandler = eventHandler });
            }
           
            return menuEntries;
        }

        public void Refresh(bool showWarning)
        {
            // The rebuild runs only when CheckForOpenedDocument, given the caller's showWarning
            // flag, returns true.
            if (CheckForOpenedDocument(showWarning))
            {
                // The selection is recorded as an identity before the tree is rebuilt. A document
                // node is kept by Id and a folder node by GetRootNameAndName, and each is looked
                // up again in the new tree afterwards. A node with any other tag keeps neither.
                string id = null;
                string folderId = null;
                
                if (_view.SelectedNode != null)
                {
                    if (_view.SelectedNode.Tag is LibraryEntryTreeTag)
                    {
                        id = (_view.SelectedNode.Tag as LibraryEntryTreeTag).Id;
                    }
                    else if (_view.SelectedNode.Tag is FolderTreeTag)
                    {
                        folderId = (_view.SelectedNode.Tag as FolderTreeTag).LibraryFolder.GetRootNameAndName();
                    }
                }
                
                // The adapter's cached library is cleared first, so InitializeLibraryTree reloads
                // it instead of reusing stale entries.
                Adapter.Instance.ClearLibrary();
                InitializeLibraryTree();

                // If a browse root was set, browsing returns to it, so the view stays in the same
                // folder after a refresh.
                if (Almevan.Shared.UI.Presentation.Context.Instance.DocumentLibraryRoot != null)
                {
                    BrowseInFolder(Almevan.Shared.UI.Presentation.Context.Instance.DocumentLibraryRoot);
                }
                
                if (id != null)
                {
                    // The document id takes priority. A folder is looked up only when no document
                    // was selected.
                    _view.SelectedNode = _view.DocumentSelectionTree.GetElementById(id);
                }
                else if (folderId != null)
                {
                    _view.SelectedNode = _view.DocumentSelectionTree.GetFolder(folderId, true);
                }

                // A non-empty search text means a search was active, so it is run again against
                // the rebuilt tree.
                if (!string.IsNullOrEmpty(_view.SearchText))
                {
                    SearchDocuments(_view.SearchText);
                }
            }
        }

        public void ShowProfileDefinition(MessageSelectionArgs messageSelection)
        {
            try
            {
                if (messageSelection != null)
                {
                    // The specification document from the selection is resolved to an entry and
                    // opened as a profile. The profile editor then highlights the element for the
                    // message structure ID and position. If MessageDefinition is null, a null
                    // structure ID is passed.
                    OpenSaveEntry documentEntry = GetOpenSaveEntry(messageSelection.SpecificationDocument);

                    if (documentEntry != null)
                    {
                        ProfileEditorControlPresenter profileEditorPresenter = OpenProfile(documentEntry);

                        if (profileEditorPresenter != null)
                        {
                            profileEditorPresenter.SelectElementFromPosition(messageSelection.MessageDefinition?.MsgStructID, messageSelection.Position);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion
        #region private methods

        private void View_Item_Drag(Object sender, DataObjectEventArgs e)
        {
            try
            {
                // The drag is cancelled only when the item can be dragged neither as a folder nor
                // as a document. A folder can be dragged if it is not read-only and the user is
                // library manager, or manages both the folder and its parent. A document entry can
                // be dragged if it is neither read-only nor locked.
                TreeNode node = e.DataObject.GetData(typeof(TreeNode)) as TreeNode;
                FolderTreeTag folderTag = node.Tag as FolderTreeTag;
                LibraryEntryTreeTag libraryEntryTag = node.Tag as LibraryEntryTreeTag;

                bool canManage = IsCurrentUserLibraryManager() || (DocumentSelectionTreeModel.IsCurrentUserFolderManager(node) && DocumentSelectionTreeModel.IsCurrentUserFolderManager(node.Parent));
                bool cancelFolderDrag = folderTag == null || folderTag.IsReadOnly || !canManage;
                bool cancelLibraryEntryDrag = libraryEntryTag == null || libraryEntryTag.IsReadOnly || libraryEntryTag.IsLocked;

                e.Cancelled = cancelFolderDrag && cancelLibraryEntryDrag;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Drag_Over(Object sender, DataObjectEventArgs e)
        {
            try
            {
                TreeNode hoveredNode = sender as TreeNode;
                TreeNode hoveredFolder = DocumentSelectionTreeModel.FindFolderNode(hoveredNode);
                TreeNode draggedNode = DocumentSelectionTreeModel.FindFolderNode(e.DataObject != null ? e.DataObject.GetData(typeof(TreeNode)) as TreeNode : null);

                // The drop is rejected by default; only the branches below can allow it.
                e.Cancelled = true;

                // Dragged and hovered nodes are both reduced to their folders. A drop onto the
                // same folder, or onto a direct child of the dragged folder, is rejected.
                if (hoveredFolder == draggedNode || (hoveredNode != null && hoveredNode.Parent == draggedNode))
                {
                    return;
                }

                // A folder dropped on a folder is rejected if it is an ancestor of the target,
                // which would nest it inside itself. It is also rejected if the user is neither
                // library manager nor manager of the dragged folder. Onto a non-folder node, it is
                // rejected only for non-managers when the dragged folder is read-only.
                if (DocumentSelectionTreeModel.IsFolderNode(draggedNode))
                {
                    FolderTreeTag targetFolderTag = draggedNode.Tag as FolderTreeTag;

                    if (DocumentSelectionTreeModel.IsFolderNode(hoveredNode))
                    {
                        e.Cancelled = IsNode1ParentOfNode2(draggedNode, hoveredNode) || (!IsCurrentUserLibraryManager() && !targetFolderTag.IsCurrentUserFolderManager);
                    }
                    else
                    {
                        e.Cancelled = !IsCurrentUserLibraryManager() && targetFolderTag.IsReadOnly;
                    }
                }
                else
                {
                    // Other drag data is allowed only when it carries this same Library, the
                    // target is a folder, and the user is library manager.
                    Library library = e.DataObject != null ? e.DataObject.GetData(typeof(Library)) as Library : null;

                    if (library != null && library == _view.DocumentSelectionTree.Library && DocumentSelectionTreeModel.IsFolderNode(hoveredNode) && IsCurrentUserLibraryManager())
                    {
                        e.Cancelled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Drag_Drop(Object sender, DragEventArgs e)
        {
            try
            {
                TreeNode selectedNode = _view.SelectedNode;
                TreeNode draggedNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;

                // In drag-event KeyState, bit 8 is the Ctrl key. Ctrl is also checked through
                // Control.ModifierKeys, and either one turns a tree-node drop into a copy instead
                // of a move.
                if (draggedNode != null && ((e.KeyState & 8) == 8 || (Control.ModifierKeys & Keys.Control) == Keys.Control))
                {
                    // Dropped with Ctrl held: a copy
                    Copy(draggedNode, selectedNode);
                }
                else if (draggedNode != null)
                {
                    Move(draggedNode, selectedNode);
                }
                else
                {
                    // A drop that is not a tree node is treated as external files. Missing file
                    // data becomes an empty list, and the target is narrowed to the nearest
                    // folder.
                    object data = e.Data.GetData(DataFormats.FileDrop);
                    List<string> fileNames = new List<string>(data != null ? (string[])data : new string[] { });
                    if (!DocumentSelectionTreeModel.IsFolderNode(selectedNode))
                    {
                        selectedNode = DocumentSelectionTreeModel.FindFolderNode(selectedNode);
                    }
                    
                    string windowTitle = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControl_DragDrop_ImportOrShortcut");
                    string description = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_DragDrop_ImportOrShortcut");
                    string button1Text = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_DragDrop_Import");
                    string button2Text = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_DragDrop_Shortcut");

                    // Three buttons are shown. Yes (relabelled Import) imports the files, No
                    // (relabelled Shortcut) passes true to create shortcuts, and Cancel skips the
                    // import.
                    QuestionMessage message = new QuestionMessage(windowTitle, description, MessageBoxButton.YesNoCancel) { Button1Text = button1Text, Button2Text = button2Text };

                    DialogResult result = ShowQuestion(message);

                    if (result != DialogResult.Cancel)
                    {
                        ImportFiles(fileNames, selectedNode, result == DialogResult.No);
                    }
                }

                // The entries are refreshed after every drop branch, including a cancelled file
                // import.
                RefreshLibraryEntries();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Library_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // Clicks are ignored while a search results presenter is open. Otherwise the
                // search box placeholder shows the folder's name, or an empty string when there is
                // no folder.
                if (_searchResultsControlPresenter == null)
                {
                    TreeNode folderNode = DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode);
                    SetSearchBoxNullText(folderNode != null ? folderNode.Text : String.Empty);
                    ProcessMenuVisibility();
                    RefreshAboutControl();
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_Library_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                // The tree's own label update is always cancelled. A valid title is applied
                // through Rename instead, and a null label or node just refreshes the entries to
                // show the original text again.
                e.CancelEdit = true;
                
                if (e.Label == null || e.Node == null)
                {
                    _view.DocumentSelectionTree.RefreshLibraryEntries(false);
                    ProcessMenuVisibility();
                    return;
                }
                
                string newTitle = e.Label.Trim();
                TreeNode node = e.Node;
                
                // A title that is empty after trimming, such as "   ", reopens the editor instead
                // of renaming.
                if (string.IsNullOrEmpty(newTitle))
                {
                    node.BeginEdit();
                    return;
                }
                
                Rename(node, newTitle);
                ProcessMenuVisibility();
                RefreshAboutControl();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Library_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                if (e.Bounds.Left != -1 ||
                    e.Bounds.Top != 0)
                {
                    if (e.Node != null)
                    {
                        LibraryDocument libraryDocument =
                            (e.Node.Tag as LibraryEntryTreeTag)?.LibraryDocument;

                        // The status image belongs to the node's library document. When no image
                        // is returned, nothing extra is drawn.
                        Image treeNodeImage = DocumentSelectionTreeModel.GetDocumentStatusImage(libraryDocument);

                        if (treeNodeImage != null)
                        {
                            Size textMeasurement = TextRendererUtil.MeasureText(e.Node.Text, e.Node.TreeView.Font);
                            // The image is placed just after the text and centred vertically. For
                            // example, a node 20 high with a 16-high image is drawn 2 below the
                            // bounds' top.
                            int positionX = e.Bounds.Left + textMeasurement.Width;
                            int positionY = e.Bounds.Top +
                                            (e.Node.Bounds.Height - treeNodeImage.Size.Height) / 2;

                            e.Graphics.DrawImage(treeNodeImage, positionX, positionY,
                                treeNodeImage.Size.Width, treeNodeImage.Size.Height);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Library_NodeMouseDoubleClick(Object sender, ObjectEventArgs e)
        {
            try
            {
                // A double-click does the same as pressing Enter: both run ApplyDefaultAction on
                // the node.
                TreeNode selectedNode = e.Object as TreeNode;

                if (selectedNode != null)
                {
                    ApplyDefaultAction(selectedNode);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Library_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if(e.KeyCode == Keys.Return && _view.SelectedNode != null)
                {
                    ApplyDefaultAction(_view.SelectedNode);
                }
                else if (e.KeyCode == Keys.Back && Almevan.Shared.UI.Presentation.Context.Instance.DocumentLibraryRoot != null)
                {
                    BrowseInFolder(Almevan.Shared.UI.Presentation.Context.Instance.DocumentLibraryRoot.Parent);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Search_Clicked(Object sender, SearchStringEventArgs e)
        {
            try
            {
                // A null argument or an empty search value does not start a search.
                string value =  e?.SearchValue;
                if (!String.IsNullOrEmpty(value))
                {
                    SearchDocuments(value);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }


        private void View_Search_Closed(object sender, EventArgs e)
        {
            try
            {
                CloseSearchDocuments();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Search_ContextMenuItem_Clicked(object sender, TextBoxContextMenuItemClickedEventArgs e)
        {
            try
            {
                // Only the SearchCurrentFolder option triggers a search; any other option is
                // ignored.
                if (e == null || e.SelectedOption is SearchBoxContextMenuItemType)
                {
                    switch ((SearchBoxContextMenuItemType)e.SelectedOption)
                    {
                        case SearchBoxContextMenuItemType.SearchCurrentFolder:
                            SearchDocuments(e.Text);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }


        private void View_DocumentLibrary_MenuEntry_Clicked(Object sender, MenuEntryEventArgs e)
        {
            try
            {
                PerformAction(e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Breadcrumb_Clicked(Object sender, ObjectEventArgs e)
        {
            try
            {
                BrowseInFolder(e.Object as LibraryFolder);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_DocumentLibrary_ContextMenu_Needed(Object sender, ActionsNeededEventArgs e)
        {
            try
            {
                // The entries are appended to the caller's list rather than replacing it, so other
                // actions already in the list are kept.
                e.Actions.AddRange(CreateMenuEntries(_view.SelectedNode));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_OpenLibrary_Clicked(Object sender, EventArgs e)
        {
            try
            {
                bool allowWorkgroupLocalMode = Almevan.Shared.ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.AllowWorkgroupLocalMode, false);

                // In server mode or the workgroup edition, the server library opens when
                // connected; otherwise the login flow starts. In any other case the local library
                // is opened.
                if (Adapter.Instance.UseServer || Almevan.Shared.ApplicationContext.Instance.IsWorkgroupEdition)
                {
                    if (Adapter.Instance.IsConnected)
                    {
                        OpenServerLibrary();
                    }
                    else
                    {
                        Login();
                    }
                }
                else if (!Almevan.Shared.ApplicationContext.Instance.IsWorkgroupEdition || allowWorkgroupLocalMode)
                {
                    OpenLocalLibrary();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_NodeExpanded_Changed(object sender, EventArgs e)
        {
            try
            {
                // Expansion state is saved on every expand or collapse, not only when the library
                // closes.
                SaveLibraryPreference();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void View_ChangeShortcutPath_Clicked(object sender, EventArgs e)
        {
            try
            {
                // This acts only for document or specification nodes. Choosing a local file
                // replaces the shortcut target with that file.
                if (DocumentSelectionTreeModel.IsDocumentNode(_view.SelectedNode) ||
                    _view.SelectedNode.IsSpecificationNode())
                {
                    string openDialogTitle = ResourceUtil.GetResource(_resourceManager, "ttlChangeShortcutShowLocalOpenDialog");
                    string filter = ResourceUtil.GetResource(_resourceManager, "fltChangeShortcutShowLocalOpenDialog");
                    OpenDialogResult openDialogResult = _view.ShowLocalOpenDialog(openDialogTitle, filter, string.Empty, OpenDialogType.Open);

                    if (openDialogResult != null)
                    {
                        if (!string.IsNullOrEmpty(openDialogResult.LocalFullName))
                        {
                            _view.ShowSavingIcon();
                            DocumentSelectionTreeModelUtilProvider.ReplaceShortcut(_view.DocumentSelectionTree,
                                _view.SelectedNode, openDialogResult.OpenEntry.LocalFile);

                            // In server mode the library file is not saved here. A local library
                            // is written to disk straight after the shortcut changes.
                            if (!Adapter.Instance.UseServer)
                            {
                                DocumentLibraryUtil.SaveLibrary(_view.DocumentSelectionTree.Library);
                            }
                            RefreshAboutControl();
                            _view.HideSavingIcon();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region Event Handlers

        private void ServerLoginPresenter_Server_LoggedIn(object sender, ServerLoginEventArgs e)
        {
            try
            {
                // The library opened before login is closed, and the tree is rebuilt from the
                // newly logged-in server.
                CloseLibrary();
                InitializeLibraryTree();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void ReverseEngineeringPresenter_ReverseEngineering_Completed(object sender, ObjectEventArgs e)
        {
            try
            {
                ReverseEngineeringPresenter reverseEngineeringPresenter = sender as ReverseEngineeringPresenter;

                if (reverseEngineeringPresenter != null)
                {
                    // The handler detaches itself so it runs only once for that presenter. It then
                    // refreshes without a warning and opens the resulting profile when an entry is
                    // provided.
                    reverseEngineeringPresenter.ReverseEngineering_Completed -=
                        ReverseEngineeringPresenter_ReverseEngineering_Completed;
                }
                Refresh(false);

                OpenSaveEntry documentEntry = e.Object as OpenSaveEntry;

                if (documentEntry != null)
                {
                    OpenProfile(documentEntry);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void GapAnalysisPresenter_UpdateLibraryDocumentStatus_Required(object sender, UpdateLibraryDocumentStatusEventArgs e)
        {
            try
            {
                Manage_UpdateLibraryDocumentStatus_Required(e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void GapAnalysisPresenter_UpdateSpecification_Required(object sender, UpdateSpecificationEventArgs e)
        {
            try
            {
                Manage_UpdateSpecification_Required(e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void GapAnalysisPresenter_UpdateDocumentPackage_Required(object sender, UpdateDocumentPackageEventArgs e)
        {
            try
            {
                Manage_UpdateDocumentPackage_Required(e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void GapAnalysisPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // All four subscriptions are removed before the presenter is dropped from
                // _openedDocuments.
                GapAnalysisPresenter gapAnalysisPresenter = sender as GapAnalysisPresenter;
                
                if (gapAnalysisPresenter != null)
                {
                    gapAnalysisPresenter.UpdateLibraryDocumentStatus_Required -=
                        GapAnalysisPresenter_UpdateLibraryDocumentStatus_Required;
                    gapAnalysisPresenter.UpdateSpecification_Required -=
                        GapAnalysisPresenter_UpdateSpecification_Required;
                    gapAnalysisPresenter.UpdateDocumentPackage_Required -=
                        GapAnalysisPresenter_UpdateDocumentPackage_Required;
                    gapAnalysisPresenter.Closed -= GapAnalysisPresenter_Closed;
                    
                    // The opened-documents map is searched by value. When no entry matches,
                    // FirstOrDefault yields a pair with a null key, which the empty check skips.
                    string key = _openedDocuments.FirstOrDefault(entry => entry.Value == gapAnalysisPresenter).Key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        _openedDocuments.Remove(key);
                    }
                }
                
                Refresh(false);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void ManageLibraryPresenter_SaveLibraryClicked(Object sender, SaveLibraryEventArgs e)
        {
            try
            {
                // This uses the parameterless Refresh overload after the manage-library dialog
                // saves.
                Refresh();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion
    }
}
