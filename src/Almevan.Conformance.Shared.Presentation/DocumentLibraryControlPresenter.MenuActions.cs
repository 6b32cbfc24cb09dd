/*
 * Handlers for the library tree's menu entries. Each one takes the MenuEntryEventArgs of a clicked
 * entry, runs the matching action and sends any exception to ManageException, so a failing action
 * is reported instead of leaving the menu event. Most "open with" handlers read the
 * LibraryDocument from the selected node's DocumentTreeTag, turn it into an OpenSaveEntry with
 * GetOpenSaveEntry and hand that to one editor opener. The XML ones read the tag from the entry's
 * Value instead. Importing through a connector is asynchronous: the handler subscribes to
 * SpecificationUtil's finished event, and the callback unsubscribes and adds the result to the
 * selected folder. Exporting through a connector stores the connector, shows a filter selector and
 * waits for its selection event.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Almevan.Connectors;
using Almevan.Connectors.HL7;
using Almevan.Connectors.HL7.Util;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared.Xml.Util;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;

#endregion

namespace Almevan.Conformance.Shared.Presentation
{
    #region Document Library Control
    public partial class DocumentLibraryControlPresenter : BaseEditorControlPresenter
    {
        #region Methods

        #region Events

        /// <summary>
        /// Asks for an XSD through the XML profile editor's static import. A null result adds
        /// nothing; any other definition becomes a new XML profile in the selected folder through
        /// AddSpecificationXml.
        /// </summary>
        private void ImportSpecificationFromXsd(MenuEntryEventArgs e)
        {
            try
            {
                SpecificationDefinitionXml specificationDefinition = Almevan.Shared.Xml.UI.Presentation.ProfileEditorControlPresenter.ImportSpecificationFromXsd(_view);
                if (specificationDefinition != null)
                {
                    this.AddSpecificationXml(specificationDefinition);
                }
            }
            catch (Exception exc)
            {
                // Every wrapper here except CreateDocumentVersion reports with
                // ErrorType.Unhandled, whatever the failing step was.
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// The parameterless AddSpecification does the work; this overload only adds the menu
        /// signature and the exception handling.
        /// </summary>
        private void AddSpecification(MenuEntryEventArgs e)
        {
            try
            {
                AddSpecification();
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        private void AddSpecificationXml(MenuEntryEventArgs e)
        {
            try
            {
                // The cast is needed because a bare null would fit both AddSpecificationXml
                // overloads. A null definition makes the target create an empty
                // SpecificationDefinitionXml.
                AddSpecificationXml((SpecificationDefinitionXml)null);
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Unlock has its own catch around its whole body, so this wrapper mainly gives it the menu
        /// signature.
        /// </summary>
        private void Unlock(MenuEntryEventArgs e)
        {
            try
            {
                Unlock();
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Find searches with the text now in the search box, scoped to the folder of the selected
        /// element.
        /// </summary>
        private void Find(MenuEntryEventArgs e)
        {
            try
            {
                Find();
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Properties opens the folder settings, or the library settings when the enclosing folder
        /// is the root.
        /// </summary>
        private void Properties(MenuEntryEventArgs e)
        {
            try
            {
                Properties();
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        private void OpenDocument(MenuEntryEventArgs e)
        {
            try
            {
                OpenDocument();
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// The whole MenuEntry is passed because OpenWith reads the program to start from its
        /// Value. An entry without a string Value opens nothing.
        /// </summary>
        private void OpenWith(MenuEntryEventArgs e)
        {
            try
            {
                OpenWith(e.MenuEntry);
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        private void CreateDocumentVersion(MenuEntryEventArgs e)
        {
            try
            {
                CreateDocumentVersion();
            }
            catch (Exception exc)
            {
                // Unlike the other wrappers, this passes no ErrorType, so the one-argument
                // ManageException overload decides how the error is shown.
                ManageException(exc);
            }
        }

        private void ManageDocumentVersion(MenuEntryEventArgs e)
        {
            try
            {
                ManageDocumentVersion();
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        private void MailToFile(MenuEntryEventArgs e)
        {
            try
            {
                MailToFile();
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        private void MailToLink(MenuEntryEventArgs e)
        {
            try
            {
                MailToLink();
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        private void SendToDesktop(MenuEntryEventArgs e)
        {
            try
            {
                SendToDesktop();
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Opens the selected document's file in the HL7 search and filter editor, whatever the
        /// document's type. Nothing happens when the selection is not a document node.
        /// </summary>
        private void OpenWithHL7MessageSearchAndFilter(MenuEntryEventArgs e)
        {
            try
            {
                if (DocumentSelectionTreeModel.IsDocumentNode(_view.SelectedNode))
                {
                    // The as-cast depends on the IsDocumentNode check above for its tag type.
                    LibraryDocument libraryDocument = (_view.SelectedNode.Tag as DocumentTreeTag).LibraryDocument;
                    // GetOpenSaveEntry can return null, and then no editor is opened. The same
                    // null check follows in each open-with handler.
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(libraryDocument);
                    if (openSaveEntry != null)
                    {
                        OpenSearchAndFilter(openSaveEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Same pattern as above, opening the document in the HL7 de-identification editor.
        /// </summary>
        private void OpenWithHL7MessageDeIdentifier(MenuEntryEventArgs e)
        {
            try
            {
                if (DocumentSelectionTreeModel.IsDocumentNode(_view.SelectedNode))
                {
                    LibraryDocument libraryDocument = (_view.SelectedNode.Tag as DocumentTreeTag).LibraryDocument;
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(libraryDocument);
                    if (openSaveEntry != null)
                    {
                        OpenDeIdentification(openSaveEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Same pattern, opening the document in the XML de-identification editor.
        /// </summary>
        private void OpenWithXmlMessageDeIdentification(MenuEntryEventArgs e)
        {
            try
            {
                if (DocumentSelectionTreeModel.IsDocumentNode(_view.SelectedNode))
                {
                    LibraryDocument libraryDocument = (_view.SelectedNode.Tag as DocumentTreeTag).LibraryDocument;
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(libraryDocument);
                    if (openSaveEntry != null)
                    {
                        OpenDeIdentificationXml(openSaveEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Same pattern, opening the document in the HL7 message editor.
        /// </summary>
        private void OpenWithHL7MessageEditor(MenuEntryEventArgs e)
        {
            try
            {
                if (DocumentSelectionTreeModel.IsDocumentNode(_view.SelectedNode))
                {
                    LibraryDocument libraryDocument = (_view.SelectedNode.Tag as DocumentTreeTag).LibraryDocument;
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(libraryDocument);
                    if (openSaveEntry != null)
                    {
                        OpenHL7MessageEditor(openSaveEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Same pattern, opening the document in the HL7 message validation view.
        /// </summary>
        private void OpenWithHL7MessageValidation(MenuEntryEventArgs e)
        {
            try
            {
                if (DocumentSelectionTreeModel.IsDocumentNode(_view.SelectedNode))
                {
                    LibraryDocument libraryDocument = (_view.SelectedNode.Tag as DocumentTreeTag).LibraryDocument;
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(libraryDocument);
                    if (openSaveEntry != null)
                    {
                        OpenHL7MessageValidation(openSaveEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Same pattern, opening the document in the HL7 message player.
        /// </summary>
        private void OpenWithHL7MessagePlayer(MenuEntryEventArgs e)
        {
            try
            {
                if (DocumentSelectionTreeModel.IsDocumentNode(_view.SelectedNode))
                {
                    LibraryDocument libraryDocument = (_view.SelectedNode.Tag as DocumentTreeTag).LibraryDocument;
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(libraryDocument);
                    if (openSaveEntry != null)
                    {
                        OpenHL7MessagePlayer(openSaveEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Same pattern, opening the document in the scenario editor.
        /// </summary>
        private void OpenWithScenarioEditor(MenuEntryEventArgs e)
        {
            try
            {
                if (DocumentSelectionTreeModel.IsDocumentNode(_view.SelectedNode))
                {
                    LibraryDocument libraryDocument = (_view.SelectedNode.Tag as DocumentTreeTag).LibraryDocument;
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(libraryDocument);
                    if (openSaveEntry != null)
                    {
                        OpenScenarioEditor(openSaveEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        private void OpenWithGapAnalysis(MenuEntryEventArgs e)
        {
            try
            {
                if (DocumentSelectionTreeModel.IsDocumentNode(_view.SelectedNode))
                {
                    LibraryDocument libraryDocument = (_view.SelectedNode.Tag as DocumentTreeTag).LibraryDocument;
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(libraryDocument);
                    if (openSaveEntry != null)
                    {
                        // The second argument is null here, as in OpenDocumentPackage's gap
                        // analysis case.
                        OpenGapAnalysis(openSaveEntry, null);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// The folder is taken only when the selected node itself carries a FolderTreeTag. Any
        /// other selection, or none, passes a null folder to StartNewScenarioSuite.
        /// </summary>
        private void NewScenarioSuite(MenuEntryEventArgs e)
        {
            try
            {
                LibraryFolder libraryFolder = null;
                if (_view.SelectedNode != null && _view.SelectedNode.Tag is FolderTreeTag)
                {
                    libraryFolder = (_view.SelectedNode.Tag as FolderTreeTag).LibraryFolder;
                }
                StartNewScenarioSuite(libraryFolder);
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Same folder rule as NewScenarioSuite, starting a new gap analysis.
        /// </summary>
        private void NewGapAnalysisProject(MenuEntryEventArgs e)
        {
            try
            {
                LibraryFolder libraryFolder = null;
                if (_view.SelectedNode != null && _view.SelectedNode.Tag is FolderTreeTag)
                {
                    libraryFolder = (_view.SelectedNode.Tag as FolderTreeTag).LibraryFolder;
                }
                StartNewGapAnalysis(libraryFolder);
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        private void NewDiagram(MenuEntryEventArgs e)
        {
            try
            {
                // The target folder comes from the menu entry's Value, not from the selection. A
                // Value that is not a LibraryFolder passes null.
                LibraryFolder libraryFolder = e.MenuEntry.Value as LibraryFolder;
                StartNewDiagram(libraryFolder);
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Same pattern as the other open-with handlers, opening the diagram editor.
        /// </summary>
        private void OpenWithDiagramEditor(MenuEntryEventArgs e)
        {
            try
            {
                if (DocumentSelectionTreeModel.IsDocumentNode(_view.SelectedNode))
                {
                    LibraryDocument libraryDocument = (_view.SelectedNode.Tag as DocumentTreeTag).LibraryDocument;
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(libraryDocument);
                    if (openSaveEntry != null)
                    {
                        OpenDiagram(openSaveEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Same pattern, opening the HL7 message generator.
        /// </summary>
        private void OpenWithMessageMaker(MenuEntryEventArgs e)
        {
            try
            {
                if (DocumentSelectionTreeModel.IsDocumentNode(_view.SelectedNode))
                {
                    LibraryDocument libraryDocument = (_view.SelectedNode.Tag as DocumentTreeTag).LibraryDocument;
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(libraryDocument);
                    if (openSaveEntry != null)
                    {
                        OpenHL7MessageGenerator(openSaveEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        private void OpenWithXmlMessageSearchAndFilter(MenuEntryEventArgs e)
        {
            try
            {
                // The document comes from the entry's Value, not from the selected node, so the
                // entry opens the document it was built for. A Value that is not a DocumentTreeTag
                // does nothing.
                DocumentTreeTag documentTreeTag = e.MenuEntry.Value as DocumentTreeTag;
                if (documentTreeTag != null)
                {
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(documentTreeTag.LibraryDocument);
                    if (openSaveEntry != null)
                    {
                        OpenSearchAndFilterXml(openSaveEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        /// <summary>
        /// Same as the handler above, opening the XML message editor instead.
        /// </summary>
        private void OpenWithXmlMessageEditor(MenuEntryEventArgs e)
        {
            try
            {
                DocumentTreeTag documentTreeTag = e.MenuEntry.Value as DocumentTreeTag;
                if (documentTreeTag != null)
                {
                    OpenSaveEntry openSaveEntry = GetOpenSaveEntry(documentTreeTag.LibraryDocument);
                    if (openSaveEntry != null)
                    {
                        OpenMessageEditorXml(openSaveEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Unhandled, exc);
            }
        }

        #endregion

        /// <summary>
        /// Returns true only when _openedDocuments is empty. With open documents it returns false,
        /// after a warning when showWarning is set, so callers can refuse an operation quietly or
        /// visibly.
        /// </summary>
        private bool CheckForOpenedDocument(bool showWarning)
        {
            if (_openedDocuments.Count > 0)
            {
                if (showWarning)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlRefreshOpenedDocuments");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControlRefreshOpenedDocuments");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// The import goes to the folder that encloses the selection, found by FindFolderNode. It
        /// needs that folder node to hold a LibraryFolder and a non-null connector; otherwise
        /// nothing starts.
        /// </summary>
        private void ImportSpecificationWithConnector(ISpecificationDefinitionImporterConnector connector)
        {
            TreeNode selectedNode = DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode);
            if (DocumentSelectionTreeModel.IsFolderNode(selectedNode) && (selectedNode.Tag as FolderTreeTag).LibraryFolder != null && connector != null)
            {
                try
                {
                    // Attach Events
                    SpecificationUtil.ImportSpecificationDefinition_Finished -= SpecificationUtil_ImportSpecificationDefinition_Finished;
                    // The -= just above it makes sure repeated imports leave a single
                    // subscription, so one finished import is handled once.
                    SpecificationUtil.ImportSpecificationDefinition_Finished += SpecificationUtil_ImportSpecificationDefinition_Finished;

                    // Execute Import
                    SpecificationUtil.ImportSpecificationDefinitionAsync(connector, _view.TopForm);
                }
                catch (ConnectorException connectorException)
                {
                    // Only connector and missing-file errors from starting the import are caught
                    // here. Each hides the loading icon before showing its error; any other
                    // exception goes to the caller's handler.
                    _view.HideLoadingIcon();
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlImportSpecificationWithConnectorError");
                    _view.ShowError(new ErrorMessage(ErrorType.User, title, connectorException.Message));
                }
                catch (FileNotFoundException fileNotFoundException)
                {
                    _view.HideLoadingIcon();
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlImportSpecificationWithConnectorError");
                    // The message names the assembly that FileUtil reads from the exception. It is
                    // reported as Unhandled and carries the exception, unlike the connector error,
                    // which is a User error.
                    string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControlImportSpecificationWithConnector_UnableToLoadConnector"), FileUtil.GetAssemblyNameFromException(fileNotFoundException));
                    _view.ShowError(new ErrorMessage(ErrorType.Unhandled, title, message, fileNotFoundException));
                }
            }
        }

        /// <summary>
        /// The callback unsubscribes before anything else, so every import has to subscribe again.
        /// The target folder is looked up from the selection when the import finishes, not when it
        /// started, so a selection changed in the meantime changes where the profile lands.
        /// </summary>
        private void SpecificationUtil_ImportSpecificationDefinition_Finished(object sender, ImportSpecificationDefinitionEventArgs e)
        {
            // Detach events
            SpecificationUtil.ImportSpecificationDefinition_Finished -= SpecificationUtil_ImportSpecificationDefinition_Finished;

            if (e != null && e.SpecificationDefinition != null)
            {
                TreeNode selectedNode = DocumentSelectionTreeModel.FindFolderNode(_view.SelectedNode);
                // The name given is the new-specification resource. AddSpecificationToFolder still
                // passes it through the folder's GetUnusedName, so an existing name is not reused.
                AddSpecificationToFolder(selectedNode, ResourceUtil.GetResource(_resourceManager, "namNewSpecificationName"), e.SpecificationDefinition);
            }
        }

        private void ExportSpecificationWithConnector(ISpecificationDefinitionExporterConnector connector)
        {
            if (connector != null)
            {
                // The selected node is loaded first, and its tag's DocumentPackage is then wrapped
                // in a SpecificationPackage to reach the definition.
                LoadSelectedNode();

                LibraryEntryTreeTag libraryEntryTreeTag = _view.SelectedNode.Tag as LibraryEntryTreeTag;
                SpecificationPackage specificationPackage = new SpecificationPackage(libraryEntryTreeTag.DocumentPackage);

                // A null definition ends the export with no message and no selector.
                SpecificationDefinition specificationDefinition = specificationPackage.SpecificationDefinition;

                // Check specification definition
                if (specificationDefinition != null)
                {
                    // Set calling connector flag
                    _specificationDefinitionExporterConnector = connector;

                    // Load specification filter selector
                    string title = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControl_ExportSpecificationWithConnectorFilterTitle"), _specificationDefinitionExporterConnector.DisplayName);

                    // The connector field is set before the selector is shown, so it is already
                    // there whenever a filter is chosen.
                    _specificationFilterSelectorPresenter = _view.ShowSpecificationFilterSelector();

                    // The filter types offered come from FilterUtil for this connector, and the
                    // title uses the connector's DisplayName.
                    _specificationFilterSelectorPresenter.DisplayData(title, libraryEntryTreeTag.LibraryDocument, specificationDefinition, FilterUtil.GetExportFilterTypes(connector), false, false);

                    // The export continues only when the selector raises Filter_Seleted.
                    _specificationFilterSelectorPresenter.Filter_Seleted += SpecificationFilterSelectorPresenter_ExportSpecificationWithConnector_Seleted;
                }
            }
        }

        /// <summary>
        /// Acts only when the selected node is itself a folder, not the folder around a document.
        /// The empty name lets AddSpecificationToFolder fall back to the definition's Description,
        /// then to the new-specification resource.
        /// </summary>
        private void AddSpecification()
        {
            TreeNode selectedFolder = _view.SelectedNode;
            if (DocumentSelectionTreeModel.IsFolderNode(selectedFolder))
            {
                AddSpecificationToFolder(selectedFolder, string.Empty, new SpecificationDefinition());
            }
        }

        /// <summary>
        /// Adds an XML profile document to the selected folder. The name is the new-file name for
        /// SpecificationPackageXml, made unused in that folder. The definition, or a new empty one,
        /// is saved into a stream and added as a DocumentPackage under the library's next id.
        /// </summary>
        private void AddSpecificationXml(SpecificationDefinitionXml specificationDefinition)
        {
            TreeNode selectedFolder = _view.SelectedNode;
            if (DocumentSelectionTreeModel.IsFolderNode(selectedFolder))
            {
                LibraryFolder libraryFolder = (selectedFolder.Tag as FolderTreeTag).LibraryFolder;
                if (libraryFolder != null)
                {
                    _view.ShowSavingIcon();
                    try
                    {
                        string name = libraryFolder.GetUnusedName(DocumentPackageTypeUtil.GetNewFileName(DocumentPackageType.SpecificationPackageXml));
                        if (specificationDefinition == null)
                        {
                            specificationDefinition = new SpecificationDefinitionXml();
                        }
                        MemoryStream specificationStream = new MemoryStream();
                        // The definition is written to the in-memory stream before the stream is
                        // wrapped in the DocumentPackage.
                        SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(specificationDefinition, specificationStream);
                        _view.DocumentSelectionTree.AddDocumentToFolder(selectedFolder, _view.DocumentSelectionTree.Library.GetNextId(), name, new DocumentPackage(specificationStream));
                    }
                    catch (GenericException genericException)
                    {
                        // A GenericException is shown as a User error with its own title and
                        // message. Other exceptions reach the menu wrapper's ManageException.
                        _view.HideSavingIcon();
                        _view.ShowError(new ErrorMessage(ErrorType.User, genericException.Title, genericException.Message));
                    }
                    _view.HideSavingIcon();
                }
            }
        }

        /// <summary>
        /// Releases a server lock that the current user holds on the selected document, after
        /// confirmation. It also resets the node's document to its stored old parent and name and
        /// reloads its content.
        /// </summary>
        private void Unlock()
        {
            try
            {
                TreeNode selectedTreeNode = _view.SelectedNode;

                // Check server availability
                if (Adapter.Instance.UseServer)
                {
                    // Get library document from selcted tree node
                    LibraryDocument libraryDocument = null;
                    // Only specification and document nodes give a LibraryDocument here. For any
                    // other node it stays null and nothing is done.
                    if (selectedTreeNode.IsSpecificationNode() || DocumentSelectionTreeModel.IsDocumentNode(selectedTreeNode))
                    {
                        libraryDocument = (selectedTreeNode.Tag as LibraryEntryTreeTag).LibraryDocument;
                    }

                    // Check library document
                    if (libraryDocument != null && libraryDocument.IsLocked && Adapter.Instance.IsCurrentUser(libraryDocument.LockOwner))
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlUnlockQuestion");
                        string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControlUnlockQuestion"), libraryDocument.Name);
                        // Only OK goes on; Cancel leaves the lock and the node as they are.
                        if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.OKCancel)) == DialogResult.OK)
                        {
                            // The lock is released on the server before the local LibraryDocument
                            // is changed.
                            Adapter.Instance.ReleaseLock(new List<LibraryDocument>() {libraryDocument});
                            if (selectedTreeNode.IsSpecificationNode())
                            {
                                SpecificationTreeTag specificationTreeTag = selectedTreeNode.Tag as SpecificationTreeTag;
                                if (specificationTreeTag != null && specificationTreeTag.LibraryDocument != null)
                                {
                                    // The document goes back to its OldParent and OldName, and
                                    // LockOwner is cleared to an empty string so the node no
                                    // longer shows it as locked.
                                    specificationTreeTag.LibraryDocument.Parent = specificationTreeTag.LibraryDocument.OldParent;
                                    specificationTreeTag.LibraryDocument.Name = specificationTreeTag.LibraryDocument.OldName;
                                    specificationTreeTag.LibraryDocument.LockOwner = string.Empty;
                                    // The definition is fetched again only when the tag already
                                    // held one. A null result leaves the node's current definition
                                    // in place.
                                    if (specificationTreeTag.SpecificationDefinition != null)
                                    {
                                        _view.ShowLoadingIcon();
                                        SpecificationDefinition specificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(specificationTreeTag.LibraryDocument);
                                        _view.HideLoadingIcon();
                                        if (specificationDefinition != null)
                                        {
                                            string message1 = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
                                            // Updating the tree node is done under its own wait
                                            // message, separate from the loading icon used for the
                                            // fetch.
                                            _view.ShowWaitIcon(message1);
                                            selectedTreeNode.UpdateSpecificationNode(specificationDefinition);
                                            _view.HideWaitIcon();
                                        }
                                    }
                                }
                            }
                            else if (DocumentSelectionTreeModel.IsDocumentNode(selectedTreeNode))
                            {
                                DocumentTreeTag documentTreeTag = selectedTreeNode.Tag as DocumentTreeTag;
                                if (documentTreeTag != null && documentTreeTag.LibraryDocument != null)
                                {
                                    documentTreeTag.LibraryDocument.Parent = documentTreeTag.LibraryDocument.OldParent;
                                    documentTreeTag.LibraryDocument.Name = documentTreeTag.LibraryDocument.OldName;
                                    documentTreeTag.LibraryDocument.LockOwner = string.Empty;
                                    // The package is reloaded only when one was already loaded. A
                                    // GenericException leaves the old package in the tag and is
                                    // shown as a User error.
                                    if (documentTreeTag.DocumentPackage != null)
                                    {
                                        try
                                        {
                                            _view.ShowLoadingIcon();
                                            documentTreeTag.DocumentPackage = DocumentLibraryUtil.GetDocumentPackage(documentTreeTag.LibraryDocument);
                                            _view.HideLoadingIcon();
                                        }
                                        catch (GenericException genericException)
                                        {
                                            _view.HideLoadingIcon();
                                            _view.ShowError(new ErrorMessage(ErrorType.User, genericException.Title, genericException.Message));
                                        }
                                    }
                                }
                            }
                            // The tree entries are refreshed, and then the menu state is
                            // recomputed so the actions offered for the selected node match the
                            // released lock.
                            _view.DocumentSelectionTree.RefreshLibraryEntries(true);
                            // Update view interface
                            ProcessMenuVisibility();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the unlock path, including ones from the server release, ends
                // up here as Unhandled.
                ManageException(ErrorType.Unhandled, ex);
            }
        }

        #endregion
    }

    #endregion
}
