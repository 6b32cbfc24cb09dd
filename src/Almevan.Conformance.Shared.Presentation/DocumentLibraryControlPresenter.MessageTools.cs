/*
 * Opens editor and tool windows for documents chosen in the library tree or on local disk, and
 * runs the library tree's helper actions. Each opener takes an OpenSaveEntry and routes it by
 * whether it exists in the library or locally, and by its package type or file extension, to
 * either a settings loader or a message/log loader. Several openers share the _openedDocuments
 * map, keyed by library document Id, so that reopening an already open library document focuses
 * its existing presenter; a new presenter is registered only after it has been given the entry.
 * The XML openers first check the Xml module flag and show an error instead when it is off. The
 * remaining helpers fetch entries from the server behind a loading icon, build breadcrumbs, export
 * the selected node to the desktop or mail, and show document versions.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.IO;
using System.Xml;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;

using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Util;
using Almevan.ServerAdapter;

using Almevan.Test.Shared.Presentation;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared.HL7.Util;
using Almevan.Cloak;
using Almevan.Cloak.Shared.Presentation;
using Almevan.CloakXml.Shared.Presentation;
using Almevan.CloakXml;
using Almevan.AssetManagement.Shared.Presentation;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;
using Almevan.ServerAdapter.HL7;

namespace Almevan.Conformance.Shared.Presentation
{
    public partial class DocumentLibraryControlPresenter : BaseEditorControlPresenter
    {
        #region HL7 Test
        /// <summary>
        /// Opens a test scenario in a scenario editor, reusing the editor already registered for
        /// the same library document if there is one, and always ends by focusing the chosen
        /// editor.
        /// </summary>
        public void OpenScenarioEditor(OpenSaveEntry openSaveEntry)
        {
            ScenarioEditorControlPresenter presenter = null;
            // Only entries that come from the library and carry a LibraryDocument take part in
            // reuse, so a local file always gets a new editor; && short-circuits, so LibraryFile
            // is read only once UseLibrary is true.
            if (openSaveEntry != null && openSaveEntry.UseLibrary && openSaveEntry.LibraryFile.LibraryDocument != null && _openedDocuments.ContainsKey(openSaveEntry.LibraryFile.LibraryDocument.Id))
            {
                // The `as` cast yields null when the registered presenter is a different editor
                // type, which sends control into the new-editor branch below.
                presenter = _openedDocuments[openSaveEntry.LibraryFile.LibraryDocument.Id] as ScenarioEditorControlPresenter;
            }
            if (presenter == null)
            {
                presenter = OpenScenarioEditor();
                // OpenSuite is called even when openSaveEntry is null, so a null entry still
                // produces a new, unregistered editor.
                presenter.OpenSuite(openSaveEntry);
                // Registration follows OpenSuite, so the map only ever holds editors that were
                // already handed their entry.
                if (openSaveEntry != null && openSaveEntry.UseLibrary && openSaveEntry.LibraryFile.LibraryDocument != null)
                {
                    _openedDocuments.Add(openSaveEntry.LibraryFile.LibraryDocument.Id, presenter);
                }
            }
            presenter.SetFocus();
        }
        #endregion

        #region HL7 Pinpoint
        /// <summary>
        /// Wraps a single entry in a one-item list so both overloads share the same routing.
        /// </summary>
        private void OpenSearchAndFilter(OpenSaveEntry openEntry)
        {
            OpenSearchAndFilter(new List<OpenSaveEntry> { openEntry });
        }
        /// <summary>
        /// A null list does nothing at all; otherwise the search-and-filter window is opened before
        /// the entries are inspected, so it appears even when OpenLog gets entries it cannot use.
        /// </summary>
        private void OpenSearchAndFilter(List<OpenSaveEntry> openEntries)
        {
            if (openEntries != null)
            {
                Pinpoint.Shared.Presentation.SearchAndFilterControlPresenter presenter = OpenSearchAndFilter();
                // Settings are only recognised when exactly one entry is given; with two entries
                // both go to OpenLog even if both are settings files.
                if (openEntries.Count == 1)
                {
                    // A library entry is judged by its package type and a local entry by its file
                    // name ending with the default settings extension; a match loads settings and
                    // skips OpenLog.
                    if ((openEntries[0].LibraryExists && openEntries[0].LibraryFile.LibraryDocument.Type == DocumentPackageType.SearchAndFilterSettings) ||
                        (openEntries[0].LocalExists && openEntries[0].LocalName.EndsWith(DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.SearchAndFilterSettings))))
                    {
                        presenter.OpenSearchAndFilterSettings(openEntries[0]);
                        return;
                    }
                }
                presenter.OpenLog(openEntries);
            }
        }
        #endregion
        #region XML Pinpoint
        /// <summary>
        /// Opens an XML search-and-filter window for one entry; unlike the HL7 variant, nothing is
        /// reused, so every call opens a new window.
        /// </summary>
        private void OpenSearchAndFilterXml(OpenSaveEntry openEntry)
        {
            if (ApplicationContext.Instance.IsModuleEnabled_Xml)
            {
                if (openEntry != null)
                {
                    // The window is created only for a non-null entry; if the entry exists neither
                    // in the library nor locally, it stays open but empty.
                    PinpointXml.Shared.Presentation.SearchAndFilterControlPresenter presenter = OpenSearchAndFilterXml();
                    // The library copy takes precedence: when it exists the local branch is never
                    // reached because of the return.
                    if (openEntry.LibraryExists)
                    {
                        if (openEntry.LibraryFile.LibraryDocument.Type == DocumentPackageType.XmlSearchAndFilterSettings)
                        {
                            presenter.OpenSearchAndFilterSettingsXML(openEntry);
                        }
                        else
                        {
                            // Any library document that is not an XML settings package is treated
                            // as a message.
                            presenter.OpenMessage(openEntry);
                        }
                        return;
                    }
                    if (openEntry.LocalExists)
                    {
                        if (openEntry.LocalName.EndsWith(DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.XmlSearchAndFilterSettings)))
                        {
                            presenter.OpenSearchAndFilterSettingsXML(openEntry);
                        }
                        else
                        {
                            presenter.OpenMessage(openEntry);
                        }
                        return;
                    }
                }
            }
            else
            {
                // With the module off, a null entry still yields an error, using an empty display
                // name.
                string displayName = openEntry != null ? openEntry.DisplayName : string.Empty;
                string title = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControl_XmlUnavailable");
                // The display name is the single format argument of the localized unavailable
                // message.
                string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_XmlUnavailable"), displayName);

                _view.ShowError(new ErrorMessage(ErrorType.Error, title, message, null));
            }
        }
        #endregion
        #region HL7 Cloak
        /// <summary>
        /// Opens the HL7 de-identification tool for an entry and returns its presenter, reusing one
        /// already registered under the same library document Id.
        /// </summary>
        private Cloak.Shared.Presentation.DeIdentificationControlPresenter OpenDeIdentification(OpenSaveEntry openSaveEntry)
        {
            Cloak.Shared.Presentation.DeIdentificationControlPresenter presenter = null;
            if (openSaveEntry != null && openSaveEntry.UseLibrary && openSaveEntry.LibraryFile.LibraryDocument != null && _openedDocuments.ContainsKey(openSaveEntry.LibraryFile.LibraryDocument.Id))
            {
                presenter = _openedDocuments[openSaveEntry.LibraryFile.LibraryDocument.Id] as Cloak.Shared.Presentation.DeIdentificationControlPresenter;
            }
            if (presenter == null)
            {
                // A new presenter is built by OpenDeIdentificationControl, so it already has its
                // status, package, profile and close handlers wired before any entry is loaded.
                presenter = OpenDeIdentificationControl();
                if (openSaveEntry != null)
                {
                    if (openSaveEntry.LibraryExists)
                    {
                        // A cloak settings package is loaded as settings; anything else starts a
                        // fresh settings set first and then opens the entry as a log to
                        // de-identify.
                        if (openSaveEntry.LibraryFile.LibraryDocument.Type == DocumentPackageType.CloakSettings)
                        {
                            presenter.OpenDeIdentifySetting(openSaveEntry);
                        }
                        else
                        {
                            presenter.StartNewDeIdentificationSettings();
                            presenter.OpenLog(openSaveEntry);
                        }
                    }
                    else if (openSaveEntry.LocalExists)
                    {
                        // For local files the decision rests only on the name ending with the
                        // default cloak settings extension, e.g. a log file with any other ending
                        // goes down the log path.
                        if (openSaveEntry.LocalName.EndsWith(DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.CloakSettings)))
                        {
                            presenter.OpenDeIdentifySetting(openSaveEntry);
                        }
                        else
                        {
                            presenter.StartNewDeIdentificationSettings();
                            presenter.OpenLog(openSaveEntry);
                        }
                    }
                }
                // Registration depends only on UseLibrary and LibraryDocument, not on
                // LibraryExists, so an entry that loaded nothing can still be registered.
                if (openSaveEntry != null && openSaveEntry.UseLibrary && openSaveEntry.LibraryFile.LibraryDocument != null)
                {
                    _openedDocuments.Add(openSaveEntry.LibraryFile.LibraryDocument.Id, presenter);
                }
            }
            // Focus is applied in both the reused and the new case before the presenter is
            // returned to the caller.
            presenter.SetFocus();

            return presenter;
        }
        #endregion
        #region XML Cloak

        /// <summary>
        /// Opens the XML de-identification tool; like the XML search window, it is never looked up
        /// in or added to _openedDocuments, so each call opens a new window.
        /// </summary>
        private void OpenDeIdentificationXml(OpenSaveEntry openEntry)
        {
            if (ApplicationContext.Instance.IsModuleEnabled_Xml)
            {
                if (openEntry != null)
                {
                    CloakXml.Shared.Presentation.DeIdentificationControlPresenter presenter = OpenDeIdentificationXml();
                    if (openEntry.LibraryExists)
                    {
                        // An XML cloak settings package is opened as settings; other library
                        // documents get new settings and are then opened as a message.
                        if (openEntry.LibraryFile.LibraryDocument.Type == DocumentPackageType.XmlCloakSettings)
                        {
                            presenter.OpenDeIdentificationSettings(openEntry);
                        }
                        else
                        {
                            presenter.StartNewDeIdentificationSettings();
                            presenter.OpenMessage(openEntry);
                        }
                        return;
                    }
                    if (openEntry.LocalExists)
                    {
                        // Local entries are classified by the default XML cloak settings extension
                        // at the end of the file name.
                        if (openEntry.LocalName.EndsWith(DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.XmlCloakSettings)))
                        {
                            presenter.OpenDeIdentificationSettings(openEntry);
                        }
                        else
                        {
                            presenter.StartNewDeIdentificationSettings();
                            presenter.OpenMessage(openEntry);
                        }
                        return;
                    }
                }
            }
            else
            {
                // Same unavailable-module error as the XML search path, with an empty name for a
                // null entry.
                string displayName = openEntry != null ? openEntry.DisplayName : string.Empty;
                string title = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControl_XmlUnavailable");
                string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_XmlUnavailable"), displayName);

                _view.ShowError(new ErrorMessage(ErrorType.Error, title, message, null));
            }
        }
        #endregion
        #region HL7 Cloak
        /// <summary>
        /// Creates the HL7 de-identification window with a localized title and subscribes the four
        /// events this class handles for it, including Closed.
        /// </summary>
        private Cloak.Shared.Presentation.DeIdentificationControlPresenter OpenDeIdentificationControl()
        {
            string title = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationFormTitle");

            Cloak.Shared.Presentation.DeIdentificationControlPresenter presenter = _view.ShowDeIdentificationControl(title);
            // These subscriptions are made once per new presenter; reused presenters from
            // _openedDocuments are not wired again.
            presenter.UpdateLibraryDocumentStatus_Required += new EventHandler<UpdateLibraryDocumentStatusEventArgs>(DeIdentificationPresenter_UpdateLibraryDocumentStatus_Required);
            presenter.UpdateDocumentPackage_Required += new EventHandler<UpdateDocumentPackageEventArgs>(DeIdentificationPresenter_UpdateDocumentPackage_Required);
            presenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(DeIdentificationPresenter_ShowProfileDefinition_Clicked);
            presenter.Closed += new EventHandler<EventArgs>(DeIdentificationPresenter_Closed);

            return presenter;
        }
        #endregion
        #region XML Message
        /// <summary>
        /// Opens an XML message editor, reusing the one registered for the same library document,
        /// or shows the module-unavailable error when the Xml module is off.
        /// </summary>
        private void OpenMessageEditorXml(OpenSaveEntry openEntry)
        {
            if (ApplicationContext.Instance.IsModuleEnabled_Xml)
            {
                Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter presenter = null;
                if (openEntry != null && openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null && _openedDocuments.ContainsKey(openEntry.LibraryFile.LibraryDocument.Id))
                {
                    presenter = _openedDocuments[openEntry.LibraryFile.LibraryDocument.Id] as Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter;
                }
                if (presenter == null)
                {
                    presenter = OpenMessageEditorXml();
                    // The entry is opened with null as the second argument; a null entry is still
                    // passed through to OpenFile.
                    presenter.OpenFile(openEntry, null);
                    if (openEntry != null && openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null)
                    {
                        _openedDocuments.Add(openEntry.LibraryFile.LibraryDocument.Id, presenter);
                    }
                }
                // Focus happens only inside the enabled branch, whether the editor was reused or
                // newly created.
                presenter.SetFocus();
            }
            else
            {
                string displayName = openEntry != null ? openEntry.DisplayName : string.Empty;
                string title = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControl_XmlUnavailable");
                string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDocumentLibraryControl_XmlUnavailable"), displayName);

                _view.ShowError(new ErrorMessage(ErrorType.Error, title, message, null));
            }
        }
        #endregion
        #region HL7 Message
        /// <summary>
        /// Opens an HL7 message editor with the same reuse, load-then-register and focus order as
        /// the other editors.
        /// </summary>
        private void OpenHL7MessageEditor(OpenSaveEntry openEntry)
        {
            Almevan.Shared.HL7.UI.Presentation.MessageEditorControlPresenter presenter = null;
            if (openEntry != null && openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null && _openedDocuments.ContainsKey(openEntry.LibraryFile.LibraryDocument.Id))
            {
                presenter = _openedDocuments[openEntry.LibraryFile.LibraryDocument.Id] as Almevan.Shared.HL7.UI.Presentation.MessageEditorControlPresenter;
            }
            if (presenter == null)
            {
                presenter = OpenHL7MessageEditor();
                presenter.OpenFile(openEntry);
                if (openEntry != null && openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null)
                {
                    _openedDocuments.Add(openEntry.LibraryFile.LibraryDocument.Id, presenter);
                }
            }
            presenter.SetFocus();
        }
        #endregion
        #region Library
        /// <summary>
        /// Asks the server adapter to resolve a library document into an entry while the loading
        /// icon is shown; returns null when a GenericException occurs.
        /// </summary>
        private OpenSaveEntry GetOpenSaveEntry(LibraryDocument libraryDocument)
        {
            OpenSaveEntry openEntry = null;
            try
            {
                _view.ShowLoadingIcon();

                openEntry = Almevan.ServerAdapter.DocumentLibraryUtilProvider.GetOpenSaveEntry(libraryDocument);

                _view.HideLoadingIcon();
            }
            catch (GenericException ex)
            {
                // The icon is hidden in the catch as well, so a failed lookup does not leave it
                // visible before the error is shown.
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Error, ex.Title, ex.Message, null));
            }
            return openEntry;
        }
        /// <summary>
        /// Resolves a combined root-and-name string first as a library document and, failing that,
        /// as a path to an existing local file; returns null if neither matches.
        /// </summary>
        private OpenSaveEntry GetOpenSaveEntryFromRootNameAndName(string rootNameAndName)
        {
            OpenSaveEntry openEntry = null;
            try
            {
                LibraryDocument libraryDocument = Almevan.ServerAdapter.DocumentLibraryUtil.GetLibraryDocument(rootNameAndName);
                if (libraryDocument != null)
                {
                    // GetOpenSaveEntry handles its own GenericException and may itself return null
                    // here.
                    openEntry = GetOpenSaveEntry(libraryDocument);
                }
                else if (File.Exists(rootNameAndName))
                {
                    // A local file gets an entry with no library counterpart, so the library-based
                    // reuse in the openers never applies to it.
                    openEntry = new OpenSaveEntry(new FileInfo(rootNameAndName), null);
                }
            }
            catch (GenericException ex)
            {
                // A GenericException from the library lookup is shown as an error and leaves the
                // result null.
                _view.ShowError(new ErrorMessage(ErrorType.Error, ex.Title, ex.Message, null));
            }
            
            return openEntry;
        }
        #endregion
        #region Diagram Editor
        /// <summary>
        /// Opens a diagram editor and returns its presenter, reusing a registered one for the same
        /// library document.
        /// </summary>
        private DiagramEditorControlPresenter OpenDiagramEditor(OpenSaveEntry openSaveEntry)
        {
            DiagramEditorControlPresenter presenter = null;
            if (openSaveEntry != null && openSaveEntry.UseLibrary && openSaveEntry.LibraryFile.LibraryDocument != null && _openedDocuments.ContainsKey(openSaveEntry.LibraryFile.LibraryDocument.Id))
            {
                presenter = _openedDocuments[openSaveEntry.LibraryFile.LibraryDocument.Id] as DiagramEditorControlPresenter;
            }
            if (presenter == null)
            {
                presenter = _view.ShowDiagramEditor();
                // The Closed handler is wired only on newly created editors.
                presenter.Closed += new EventHandler<EventArgs>(DiagramEditorPresenter_Closed);
                // A null entry yields an empty, unregistered editor; OpenDiagram is called only
                // for a real entry.
                if (openSaveEntry != null)
                {
                    presenter.OpenDiagram(openSaveEntry);
                    if (openSaveEntry.UseLibrary && openSaveEntry.LibraryFile.LibraryDocument != null)
                    {
                        _openedDocuments.Add(openSaveEntry.LibraryFile.LibraryDocument.Id, presenter);
                    }
                }
            }
            presenter.SetFocus();

            return presenter;
        }
        #endregion
        #region Common
        /// <summary>
        /// Builds the breadcrumb list: the first item is always the root name with a null folder,
        /// followed by the folder chain from the top down. For folder C inside B inside A the
        /// result is [root, A, B, C].
        /// </summary>
        private void SetBreadcrumbPath(LibraryFolder libraryFolder)
        {
            string libraryName = GetRootFolderName();
            List<KeyValuePair<string, object>> breadcrumbPath = new List<KeyValuePair<string, object>>();
            breadcrumbPath.Add(new KeyValuePair<string, object>(libraryName, null));

            if (libraryFolder != null)
            {
                GetBreadcrumbPath(libraryFolder, ref breadcrumbPath);
            }
            _view.BreadcrumbPath = breadcrumbPath;
        }
        /// <summary>
        /// Moves the tree to a folder; null means the library root, which rebuilds the whole tree
        /// and clears the search box hint text.
        /// </summary>
        private void BrowseInFolder(LibraryFolder libraryFolder)
        {
            if (libraryFolder == null)
            {
                _view.DocumentSelectionTree.CreateTree(_view.DocumentSelectionTree.Library, _view.DocumentSelectionTree.LibraryPreference);
                SetSearchBoxNullText(string.Empty);
            }
            else
            {
                _view.DocumentSelectionTree.BrowseToFolder(libraryFolder);
            }

            // The shared context root is updated in both branches, so a null folder resets it to
            // the root.
            Almevan.Shared.UI.Presentation.Context.Instance.DocumentLibraryRoot = libraryFolder;
            
            // Breadcrumbs are rebuilt last so they match the folder just shown.
            SetBreadcrumbPath(libraryFolder);
        }
        /// <summary>
        /// Recursion climbs to the topmost parent before adding anything, so folders are appended
        /// root-first and the given folder ends up last.
        /// </summary>
        private void GetBreadcrumbPath(LibraryFolder libraryFolder, ref List<KeyValuePair<string, object>> breadcrumbPath)
        {
            if (libraryFolder.Parent != null)
            {
                GetBreadcrumbPath(libraryFolder.Parent, ref breadcrumbPath);
            }
            breadcrumbPath.Add(new KeyValuePair<string, object>(libraryFolder.Name, libraryFolder));
        }
        /// <summary>
        /// Refreshes the About panel for the selected node: folders show their LibraryFolder,
        /// specification and document nodes show their LibraryDocument, and any other node passes
        /// null.
        /// </summary>
        private void RefreshAboutControl()
        {
            TreeNode selectedNode = _view.SelectedNode;

            if (DocumentSelectionTreeModel.IsFolderNode(selectedNode))
            {
                _view.RefreshAboutControl((selectedNode.Tag as FolderTreeTag).LibraryFolder);
            }
            else
            {
                LibraryDocument libraryDocument = null;
                if (selectedNode.IsSpecificationNode())
                {
                    libraryDocument = (selectedNode.Tag as SpecificationTreeTag).LibraryDocument;
                }
                else if (DocumentSelectionTreeModel.IsDocumentNode(selectedNode))
                {
                    libraryDocument = (selectedNode.Tag as DocumentTreeTag).LibraryDocument;
                }
                _view.RefreshAboutControl(libraryDocument);
            }
        }
        /// <summary>
        /// Loads the version list of the selected library document and opens the version manager
        /// with its six event handlers wired.
        /// </summary>
        private void ManageDocumentVersion()
        {
            try
            {
                // Nodes whose tag is not a LibraryEntryTreeTag, or has no LibraryDocument, do
                // nothing.
                LibraryEntryTreeTag tag = _view.SelectedNode.Tag as LibraryEntryTreeTag;
                if (tag != null)
                {
                    if (tag.LibraryDocument != null)
                    {
                        _view.ShowLoadingIcon();
                        try
                        {
                            List<DocumentVersion> documentVersions = Almevan.ServerAdapter.DocumentLibraryUtil.GetDocumentVersions(tag.LibraryDocument);

                            // The icon is hidden as soon as the server call returns, before the
                            // dialog opens; a null list opens no dialog.
                            _view.HideLoadingIcon();
                            if (documentVersions != null)
                            {
                                // The model is told whether the document is an XML reference
                                // definition.
                                ManageDocumentVersionModel model = new ManageDocumentVersionModel(documentVersions, tag.Type == DocumentPackageType.XmlReferenceDefinition);
                                ManageDocumentVersionPresenter presenter = _view.ShowManageDocumentVersion(model);
                                presenter.RestoreVersion_Selected += new EventHandler<ManageDocumentVersionEventArgs>(ManageDocumentVersionPresenter_RestoreVersion_Selected);
                                presenter.ViewVersion_Selected += new EventHandler<ManageDocumentVersionEventArgs>(ManageDocumentVersionPresenter_ViewVersion_Selected);
                                presenter.SaveAsVersion_Selected += new EventHandler<ManageDocumentVersionEventArgs>(ManageDocumentVersionPresenter_SaveAsVersion_Selected);
                                presenter.CompareWithWorkingCopy_Selected += new EventHandler<ManageDocumentVersionEventArgs>(ManageDocumentVersionPresenter_CompareWithWorkingCopy_Selected);
                                presenter.CompareVersions_Selected += new EventHandler<ManageDocumentVersionEventArgs>(ManageDocumentVersionPresenter_CompareVersions_Selected);
                                presenter.Closed += new EventHandler<EventArgs>(ManageDocumentVersionPresenter_Closed);
                            }
                        }
                        catch (GenericException ex)
                        {
                            _view.HideLoadingIcon();
                            _view.ShowError(new ErrorMessage(ErrorType.Error, ex.Title, ex.Message, null));
                            // A GenericException from the version lookup is reported as an
                            // ordinary error; any other exception reaches the outer catch and is
                            // handled as Fatal.
                            return;
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Fatal, ex);
            }
        }
        /// <summary>
        /// Exports the selected specification or document node to the user's desktop under a name
        /// made unique within that folder.
        /// </summary>
        private void SendToDesktop()
        {
            TreeNode selectedNode = _view.SelectedNode;
            string desktopPath = FileUtil.GetRealPath(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // LoadNode runs before any tag field is read.
            LoadNode(selectedNode);
            if (selectedNode.IsSpecificationNode())
            {
                SpecificationTreeTag tag = selectedNode.Tag as SpecificationTreeTag;
                if (tag != null && tag.SpecificationDefinition != null)
                {
                    string name = tag.Name;
                    // A name like "Adt.crx" loses its ".crx" (Replace removes every occurrence,
                    // not only the ending) and then gets "." plus the default reference-definition
                    // extension unless it already ends with that extension.
                    if (name.EndsWith(".crx"))
                    {
                        name = name.Replace(".crx", string.Empty);
                    }
                    string extension = DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.XmlReferenceDefinition);
                    name = name.EndsWith(extension) ? name : string.Format("{0}.{1}", name, extension);
                    name = FileUtil.GetUniqueName(desktopPath, name);
                    Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util.ExportDocumentToLocalFolder(tag.SpecificationDefinition, Path.Combine(desktopPath, name));
                }
            }
            else if (DocumentSelectionTreeModel.IsDocumentNode(selectedNode))
            {
                DocumentTreeTag tag = selectedNode.Tag as DocumentTreeTag;
                // Document nodes are exported only when their package has a stream; otherwise
                // nothing is written.
                if (tag != null && tag.DocumentPackage != null && tag.DocumentPackage.Stream != null)
                {
                    string name = FileUtil.GetUniqueName(desktopPath, tag.Name);
                    Almevan.ServerAdapter.DocumentLibraryUtil.ExportDocumentToLocalFolder(tag.DocumentPackage, Path.Combine(desktopPath, name));
                }
            }
        }
        /// <summary>
        /// Exports the selected library entry to the temp path and opens a mail with the exported
        /// file attached; if the export returns null no mail is opened.
        /// </summary>
        private void MailToFile()
        {
            TreeNode selectedNode = _view.SelectedNode;
            if (DocumentSelectionTreeModel.IsLibraryEntryNode(selectedNode))
            {
                LibraryEntryTreeTag tag = selectedNode.Tag as LibraryEntryTreeTag;
            
                // Both the localized subject and body take the entry name as their format
                // argument.
                string subject = string.Format(ResourceUtil.GetResource(_resourceManager, "lblMailToSubject_File"), tag.Name);
                string body = string.Format(ResourceUtil.GetResource(_resourceManager, "lblMailToBody_File"), tag.Name);
                OpenSaveEntry openSaveEntry = ExportDocument(selectedNode, LibraryUtil.TempPath);
                if (openSaveEntry != null)
                {
                    MailUtil.MailTo(subject, body, null, null, null, new List<string>() { openSaveEntry.LocalFullName });
                }
            }
        }
        /// <summary>
        /// Opens a mail whose body carries a web link built as
        /// "WebAccessUrl/LibraryName/rootNameAndName" from the server adapter settings and the
        /// selected entry.
        /// </summary>
        private void MailToLink()
        {
            TreeNode selectedNode = _view.SelectedNode;
            if (DocumentSelectionTreeModel.IsLibraryEntryNode(selectedNode))
            {
                LibraryEntryTreeTag tag = selectedNode.Tag as LibraryEntryTreeTag;

                string url = string.Format("{0}/{1}/{2}", Almevan.ServerAdapter.Adapter.Instance.WebAccessUrl, Almevan.ServerAdapter.Adapter.Instance.LibraryName, tag.GetRootNameAndName());
                string subject = string.Format(ResourceUtil.GetResource(_resourceManager, "lblMailToSubject_Link"), tag.Name);
                string body = string.Format(ResourceUtil.GetResource(_resourceManager, "lblMailToBody_Link"), url);
                MailUtil.MailTo(subject, body, null, null, null, null);
            }
        }
        /// <summary>
        /// Walks up from node2's parent through its ancestors and returns true as soon as node1 is
        /// found; a node is not counted as its own parent, and a top-level node2 yields false.
        /// </summary>
        private bool IsNode1ParentOfNode2(TreeNode node1, TreeNode node2)
        {
            bool nodeIsParentOf = false;

            for (TreeNode parentNode = node2.Parent;
                (parentNode != null) && (nodeIsParentOf == false);
                parentNode = parentNode.Parent)
            {
                if (parentNode == node1 )
                {
                    nodeIsParentOf = true;
                }
            }

            return nodeIsParentOf;
        }
        #endregion

        #region HL7 Message Validation
        /// <summary>
        /// Opens the HL7 validation window with profile and close handlers; a null entry leaves it
        /// without a log file.
        /// </summary>
        private void OpenHL7MessageValidation(OpenSaveEntry openSaveEntry)
        {
            HL7MessageValidationPresenter presenter = _view.ShowHL7MessageValidation();
            presenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(HL7MessageValidationPresenter_ShowProfileDefinition_Clicked);
            presenter.Closed += new EventHandler<EventArgs>(HL7MessageValidationPresenter_Closed);
            if (openSaveEntry != null)
            {
                presenter.OpenLogFile(openSaveEntry);
            }
        }
        #endregion
        #region HL7 Message Player
        /// <summary>
        /// Opens the HL7 message player with a localized title and adds the entry, if any, as a
        /// one-item file list.
        /// </summary>
        private void OpenHL7MessagePlayer(OpenSaveEntry openSaveEntry)
        {
            string title = ResourceUtil.GetResource(_resourceManager, "ttlDocumentLibraryControlHL7MessagePlayer");

            HL7MessagePlayerControlPresenter presenter = _view.ShowHL7MessagePlayer(title);
            // The player raises this event when it needs a search-and-filter window, which this
            // class then supplies.
            presenter.OpenSearchAndFilter_Required += new EventHandler<HL7MessagePlayerEventArgs>(HL7MessagePlayerPresenter_OpenSearchAndFilter_Required);
            if (openSaveEntry != null)
            {
                presenter.AddFilesToList(new List<OpenSaveEntry>() { openSaveEntry });
            }
        }
        #endregion
        #region HL7 Message Maker
        /// <summary>
        /// Opens the HL7 message maker and wires its profile and close handlers; it takes no entry.
        /// </summary>
        private void OpenHL7MessageMaker()
        {
            HL7MessageMakerPresenter presenter = _view.ShowHL7MessageMaker();
            presenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(HL7MessageMakerPresenter_ShowProfileDefinition_Clicked);
            presenter.Closed += new EventHandler<EventArgs>(HL7MessageMakerPresenter_Closed);
        }
        #endregion
        #region HL7 Message Generator
        /// <summary>
        /// Opens the HL7 message generator and passes the entry to DisplayData even when it is
        /// null.
        /// </summary>
        public void OpenHL7MessageGenerator(OpenSaveEntry openSaveEntry)
        {
            MessageGeneratorControlPresenter presenter = _view.ShowHL7MessageGenerator();
            presenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(MessageGeneratorPresenter_ShowProfileDefinition_Clicked);
            presenter.Closed += new EventHandler<EventArgs>(MessageGeneratorPresenter_Closed);
            presenter.DisplayData(openSaveEntry);
        }
        #endregion
        #region GetLibraryName/GetRootFolderName
        /// <summary>
        /// Returns an empty string until the tree has loaded a library, otherwise the HL7 adapter's
        /// current library display name.
        /// </summary>
        private string GetLibraryName()
        {
            if (!_view.DocumentSelectionTree.IsLibraryLoaded)
                return string.Empty;

            return Adapter.Instance.CurrentLibraryDisplayName;
        }
        /// <summary>
        /// Gives the breadcrumb root label: a localized fixed name when no server is used,
        /// otherwise the current library display name.
        /// </summary>
        private string GetRootFolderName()
        {
            string name = string.Empty;

            if (!Almevan.ServerAdapter.Adapter.Instance.UseServer)
            {
                name = ResourceUtil.GetResource(_resourceManager, "lblLibraryBreadcrumbRootItemName");
            }
            else
            {
                name = Adapter.Instance.CurrentLibraryDisplayName;
            }

            return name;
        }
        #endregion
    }
}
