/*
 * Hosts the presenter behind the conformance-profile editor. It attaches handlers to the view's
 * events and loads a library document and its specification definition into the tree as copies. It
 * saves edits either into the document library or to a local file. The `_view` and
 * `_currentProfileFile` fields hold the shared state, and the open/save entry decides how saving
 * and read-only checks behave. `RegisterView` must succeed before any other method, because each
 * one dereferences `_view`. The New, Open and Recent actions follow the same order:
 * `ConfirmClose`, then `Close`, then `DisplayData`.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Almevan.Report.ConformanceProfile;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.Util;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared.UI.Presentation;

using ResourceManager = System.Resources.ResourceManager;
using FieldTreeTag = Almevan.Shared.HL7.UI.Presentation.FieldTreeTag;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Presenter of the conformance profile editor control.
    /// </summary>
    public partial class ProfileEditorControlPresenter : BaseEditorControlPresenter
    {
        #region Fields

        /// <summary>
        /// Assigned only in RegisterView, and only after base registration succeeds, so it stays
        /// null until then and any method that dereferences it before registration throws into its
        /// own catch block.
        /// </summary>
        private IProfileEditorControlView _view;
        /// <summary>
        /// UnregisterView detaches its handlers only if this child presenter is non-null, so
        /// teardown works even when it was never set.
        /// </summary>
        private ElementDetailControlPresenter _elementDetailControlPresenter;
        private ElementChildrenControlPresenter _elementChildrenControlPresenter;
        private Almevan.Shared.UI.Presentation.CustomDetailControlPresenter _customDetailControlPresenter;
        private ElementTableDetailControlPresenter _elementTableDetailControlPresenter;
        private LibraryEditorPresenter _libraryEditorPresenter;
        private LibraryElementSelectorPresenter _libraryElementSelectorPresenter;
        /// <summary>
        /// The entry the profile was opened from or last saved to, or null for a brand-new profile.
        /// Save uses it to choose between the Save As dialog, a library save and a local export,
        /// and IsCurrentProfileFileReadOnly checks its library document.
        /// </summary>
        private OpenSaveEntry _currentProfileFile;
        private TreeNode _copyNode;

        #endregion

        #region Constructors

        public ProfileEditorControlPresenter()
            : base()
        {
        }

        #endregion

        #region IProfileEditorControlView Events

        public event EventHandler<UpdateSpecificationEventArgs> UpdateSpecification_Required;
        /// <summary>
        /// View_ParentForm_Closed forwards the host form's closed notification through OnClosed,
        /// after the closing handler has already called Close.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        #endregion

        #region IProfileEditorControlView Interface Methods

        /// <summary>
        /// Calls the base registration first, then attaches every view handler and loads the tree
        /// resources, in that order.
        /// </summary>
        public void RegisterView(IProfileEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base call sets IsViewRegistered; if it fails, no handlers are attached and
                // _view keeps its previous value.
                base.RegisterView(view, resourceManager);

                if (this.IsViewRegistered)
                {
                    _view = view;
                    // The configuration tab is hidden as soon as the view is accepted, before any
                    // handler can fire.
                    _view.HideConfigurationTab();

                    // Specification Definition Tree
                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.ParentForm_Closed += View_ParentForm_Closed;
                    _view.Actions_Needed += View_Actions_Needed;
                    _view.New_Clicked += View_New_Clicked;
                    _view.Open_Clicked += View_Open_Clicked;
                    _view.Save_Clicked += View_Save_Clicked;
                    _view.SaveAs_Clicked += View_SaveAs_Clicked;
                    _view.RecentFiles_Needed += View_RecentFiles_Needed;
                    _view.RecentFile_Clicked += View_RecentFile_Clicked;
                    _view.Item_Drag += View_Item_Drag;
                    _view.Drag_Over += View_Drag_Over;
                    _view.Drag_Drop += View_Drag_Drop;
                    _view.Specification_BeforeExpand += View_Specification_BeforeExpand;
                    _view.Specification_NodeMouseClick += View_Specification_NodeMouseClick;
                    _view.Specification_AfterLabelEdit += View_Specification_AfterLabelEdit;
                    _view.Specification_DrawNode += View_Specification_DrawNode;
                    // Resources are initialised after the handlers are attached, so anything the
                    // view raises while loading them already reaches this presenter.
                    _view.InitializeSpecificationResources();
                }
            }
            catch (Exception exc)
            {
                // Failures are reported through ManageException rather than thrown to the caller;
                // the same pattern is used by every public method here.
                this.ManageException(ErrorType.Application, exc);
            }
        }

        public override void UnregisterView()
        {
            // Teardown runs inside a try whose empty catch swallows every exception, so
            // UnregisterView never throws, even when the base call or a detach fails partway.
            try
            {
                // The base teardown runs before this class detaches its own handlers.
                base.UnregisterView();

                // The null check covers the case where RegisterView never assigned the view, so
                // unregistering an unregistered presenter is harmless.
                if (_view != null)
                {
                    _view.ParentForm_Closing -= View_ParentForm_Closing;
                    _view.ParentForm_Closed -= View_ParentForm_Closed;
                    _view.Actions_Needed -= View_Actions_Needed;
                    _view.New_Clicked -= View_New_Clicked;
                    _view.Open_Clicked -= View_Open_Clicked;
                    _view.Save_Clicked -= View_Save_Clicked;
                    _view.SaveAs_Clicked -= View_SaveAs_Clicked;
                    _view.RecentFiles_Needed -= View_RecentFiles_Needed;
                    _view.RecentFile_Clicked -= View_RecentFile_Clicked;
                    _view.Item_Drag -= View_Item_Drag;
                    _view.Drag_Over -= View_Drag_Over;
                    _view.Drag_Drop -= View_Drag_Drop;
                    _view.Specification_BeforeExpand -= View_Specification_BeforeExpand;
                    _view.Specification_NodeMouseClick -= View_Specification_NodeMouseClick;
                    _view.Specification_AfterLabelEdit -= View_Specification_AfterLabelEdit;
                    _view.Specification_DrawNode -= View_Specification_DrawNode;
                }

                if (_elementDetailControlPresenter != null)
                {
                    _elementDetailControlPresenter.ElementDetail_DataChanged -= ElementDetailControlPresenter_ElementDetail_DataChanged;
                    _elementDetailControlPresenter.OpenCustomTemplateSelector_Clicked -= ElementDetailControlPresenter_OpenCustomTemplateSelector_Clicked;
                    _elementDetailControlPresenter.OpenSegmentEditor_Clicked -= ElementDetailControlPresenter_OpenSegmentEditor_Clicked;
                    _elementDetailControlPresenter.OpenDataTypeEditor_Clicked -= ElementDetailControlPresenter_OpenDataTypeEditor_Clicked;
                    _elementDetailControlPresenter.OpenTableEditor_Clicked -= ElementDetailControlPresenter_OpenTableEditor_Clicked;
                }

                if (_customDetailControlPresenter != null)
                {
                    _customDetailControlPresenter.CustomDetail_DataChanged -= CustomDetailControlPresenter_CustomDetail_DataChanged;
                }

                if (_elementTableDetailControlPresenter != null)
                {
                    _elementTableDetailControlPresenter.Table_DataChanged -= ElementTableDetailControlPresenter_Table_DataChanged;
                }

                if (_elementChildrenControlPresenter != null)
                {
                    _elementChildrenControlPresenter.Add_Clicked -= ElementChildrenControlPresenter_Add_Clicked;
                    _elementChildrenControlPresenter.ElementChildren_DataChanged -= ElementChildrenControlPresenter_ElementChildren_DataChanged;
                    _elementChildrenControlPresenter.OpenSegmentEditor_Clicked -= ElementChildrenControlPresenter_OpenSegmentEditor_Clicked;
                    _elementChildrenControlPresenter.OpenDataTypeEditor_Clicked -= ElementChildrenControlPresenter_OpenDataTypeEditor_Clicked;
                    _elementChildrenControlPresenter.OpenTableEditor_Clicked -= ElementChildrenControlPresenter_OpenTableEditor_Clicked;
                }

                if (_libraryEditorPresenter != null)
                {
                    _libraryEditorPresenter.LibraryEditor_DataChanged -= LibraryEditorPresenter_LibraryEditor_DataChanged;
                    _libraryEditorPresenter.LockDocument_Required -= LibraryEditorPresenter_LockDocument_Required;
                    _libraryEditorPresenter.GoToDefinition_Clicked -= LibraryEditorPresenter_GoToDefinition_Clicked;
                    _libraryEditorPresenter.Closed -= LibraryEditorPresenter_Closed;
                }

                // The selector's handlers are detached last, through its own helper rather than
                // inline like the other child presenters.
                this.UnregisterLibraryElementSelector();
            }
            catch
            {
            }
        }

        /// <summary>
        /// True only when all three conditions hold: a current entry exists, it is backed by a
        /// library file, and that file's document is read-only or locked by another user. A new
        /// profile (null entry) or an entry with LibraryExists false therefore always counts as
        /// writable here.
        /// </summary>
        public bool IsCurrentProfileFileReadOnly
        {
            get
            {
                return (_currentProfileFile != null &&
                        _currentProfileFile.LibraryExists &&
                        LibraryDocumentUtil.IsReadOnlyOrLockedByOther(_currentProfileFile.LibraryFile.LibraryDocument));
            }
        }

        /// <summary>
        /// Stores the entry, works on copies of the document and definition, sets the New/Save/Save
        /// As enablement, rebuilds the tree and header, and records the entry in the recent-files
        /// list.
        /// </summary>
        public void DisplayData(Library library, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, OpenSaveEntry currentProfileFile)
        {
            try
            {
                // Set before the enablement lines below, because IsCurrentProfileFileReadOnly
                // reads this field and must reflect the newly shown profile.
                _currentProfileFile = currentProfileFile;

                // When no document is supplied, a generated new-profile name is used. Otherwise
                // the document's own name is kept as it is, even if that name is empty.
                var fileName = libraryDocument != null ? libraryDocument.Name : DocumentPackageTypeUtil.GetNewFileName(DocumentPackageType.ConformanceProfile);

                // The tree is built on copies, so edits never touch the caller's LibraryDocument
                // or SpecificationDefinition objects; only Save writes changes back out.
                var clonedLibraryDocument = new LibraryDocument(libraryDocument, true);
                var clonedSpecificationDefinition = new SpecificationDefinition(specificationDefinition);

                // The chosen name goes onto the copy, which is what the tree and the header show.
                clonedLibraryDocument.Name = fileName;

                _view.NewEnabled = !this.IsReadOnly;
                // Save needs both the editor and the current file to be writable; New and Save As
                // only depend on the editor. For example, a library profile locked by someone else
                // leaves Save disabled but Save As enabled.
                _view.SaveEnabled = !this.IsReadOnly && !this.IsCurrentProfileFileReadOnly;
                _view.SaveAsEnabled = !this.IsReadOnly;

                _view.SpecificationDefinitionTree.CreateTree(library, clonedLibraryDocument, clonedSpecificationDefinition);
                _view.UpdateFileNameHeader(clonedLibraryDocument.Name);

                // New profiles pass a null entry, so only profiles that came from a real file are
                // added to the recent list.
                if (_currentProfileFile != null)
                {
                    AddRecentFile(_currentProfileFile);
                }
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        /// <summary>
        /// Selects the message node only when the id is non-empty, a definition is loaded and the
        /// definition contains that message; otherwise the selection is left unchanged.
        /// </summary>
        public void SelectMessageDefinition(string msgStructID)
        {
            try
            {
                if (!string.IsNullOrEmpty(msgStructID) && (_view.SpecificationDefinitionTree.SpecificationDefinition != null) && (_view.SpecificationDefinitionTree.SpecificationDefinition.ContainsMessage(msgStructID)))
                {
                    _view.SelectedNode = _view.SpecificationDefinitionTree.FindMessageNode(msgStructID);
                }
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        /// <summary>
        /// With a message id, the position is resolved within that message's hierarchy. With no
        /// message id but a position, the segment tab of the library editor is opened instead.
        /// </summary>
        public void SelectElementFromPosition(string msgStructID, string position)
        {
            try
            {
                if (!string.IsNullOrEmpty(msgStructID))
                {
                    var selectedNode = _view.SpecificationDefinitionTree.FindElementHierarchyFromPosition(msgStructID, position);

                    if (selectedNode != null)
                    {
                        // A position that matches no node returns null, and the current selection
                        // is then kept rather than cleared.
                        _view.SelectedNode = selectedNode;
                    }
                }
                else if (!string.IsNullOrEmpty(position))
                {
                    //Search in segment or datatype library
                    OpenLibraryEditor(TabLibrary.Segment, position);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        public void SelectChildrenElement(List<int> hierarchyPositions)
        {
            try
            {
                if (hierarchyPositions != null)
                {
                    // The positions are resolved relative to the currently selected node, not to
                    // the tree root.
                    _view.SelectedNode = SpecificationDefinitionTreeModel.FindChildrenNode(_view.SelectedNode, hierarchyPositions);
                }
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        /// <summary>
        /// Picks the template level from the selected node: the specification root gives
        /// definition-level controls, a message node gives message-level controls, and any other
        /// node falls back to field-level controls.
        /// </summary>
        public void OpenCustomTemplateEditor()
        {
            try
            {
                var type = SpecificationDefinitionCustomControlType.FieldCustomControls;

                if (_view.SelectedNode.IsSpecificationNode())
                {
                    type = SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls;
                }
                else if (SpecificationDefinitionTreeModel.IsMessageNode(_view.SelectedNode))
                {
                    type = SpecificationDefinitionCustomControlType.MessageCustomControls;
                }

                var oPresenter = this.OpenCustomTemplateEditor(false, type);
                // Subscribes to the opened editor's change event, so template edits made there
                // reach this presenter.
                oPresenter.CustomTemplate_DataChanged += this.CustomTemplateEditorPresenter_CustomTemplate_DataChanged;
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        public void OpenCustomTemplateSelector()
        {
            try
            {
                // The template type comes from GetCurrentCustomType, unlike
                // OpenCustomTemplateEditor, which derives it inline from the selected node.
                base.OpenCustomTemplateSelector(this.GetCurrentCustomType());
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        public void OpenTableEditor()
        {
            try
            {
                if (_view.SelectedNode != null)
                {
                    // The `as` cast yields null when the selected node's tag is not a field tag,
                    // and that null is passed on unchanged to the table-editor overload.
                    var fieldTag = _view.SelectedNode.Tag as FieldTreeTag;
                    this.OpenTableEditor(fieldTag);
                }
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        public void AssignNewTable()
        {
            try
            {
                if (SpecificationDefinitionTreeModel.IsFieldNode(_view.SelectedNode))
                {
                    var specificationDefinition = _view.SpecificationDefinitionTree.SpecificationDefinition;
                }
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        /// <summary>
        /// Writes the profile only when the editor, the document and the change state all allow it:
        /// not read-only, document not read-only, and dirty or never saved. Afterwards the change
        /// status is set from whether the save succeeded.
        /// </summary>
        public void Save()
        {
            try
            {
                if (!this.IsReadOnly)
                {
                    var library = _view.SpecificationDefinitionTree.Library;
                    var libraryDocument = _view.SpecificationDefinitionTree.LibraryDocument;
                    var specificationDefinition = _view.SpecificationDefinitionTree.SpecificationDefinition;
                    _view.SelectedNode.FindSpecificationNode();

                    if (!libraryDocument.IsReadOnly)
                    {
                        if (libraryDocument.IsDirty || !libraryDocument.IsSaved)
                        {                            
                            var bSaved = false;

                            // A profile with no current entry, or one never saved, goes through
                            // the Save As dialog. Only a previously saved profile with an entry is
                            // written in place.
                            if (_currentProfileFile == null || !libraryDocument.IsSaved)
                            {
                                var title = ResourceUtil.GetResource(_resourceManager, "ttlProfileEditorControlSaveAs");
                                // The dialog is pre-filled with the document name, or with a
                                // generated profile name when that name is empty.
                                var fileName = string.IsNullOrEmpty(libraryDocument.Name) ? DocumentPackageTypeUtil.GetNewFileName(DocumentPackageType.ConformanceProfile) : libraryDocument.Name;
                                var saveDialogResult = _view.ShowLibrarySaveDialog(title, DocumentPackageType.ConformanceProfile, fileName);

                                // Cancelling the dialog leaves bSaved false, so the change status
                                // at the end still marks the profile as unsaved.
                                if (saveDialogResult != null && saveDialogResult.SaveEntry != null)
                                {
                                    this.SaveAs(saveDialogResult.SaveEntry);
                                    bSaved = true;
                                }
                            }
                            else if (_currentProfileFile != null)
                            {
                                var bTryToSave = true;

                                // Repeats the in-place save until it succeeds or the user stops
                                // retrying. Each pass recomputes the rename, the copy and the
                                // write.
                                while (bTryToSave && !bSaved)
                                {
                                    try
                                    {
                                        // The saving icon is hidden both after the write and in
                                        // the GenericException handler, so a handled failure never
                                        // leaves it showing.
                                        _view.ShowSavingIcon();

                                        if (libraryDocument.IsRootNameOrNameChanged)
                                        {
                                            // A renamed document is renamed in the library only
                                            // when the entry uses the library; a local file only
                                            // gets its header text refreshed.
                                            if (_currentProfileFile.UseLibrary)
                                            {
                                                DocumentLibraryHL7Util.Instance.RenameDocument(_view.SpecificationDefinitionTree.Library, libraryDocument, libraryDocument.Name, false, false); // dont update document (done before saving), dont validate authorization (done when creating tree)
                                            }

                                            _view.UpdateFileNameHeader(libraryDocument.Name);
                                        }

                                        // A copy of the definition is what gets saved or exported,
                                        // so the live tree definition is not handed to the storage
                                        // code.
                                        var clonedSpecificationDefinition = new SpecificationDefinition(specificationDefinition);

                                        if (_currentProfileFile.UseLibrary)
                                        {
                                            // Library saves report success directly. On success, a
                                            // copy of the document is passed on through
                                            // OnUpdateSpecification_Clicked.
                                            bSaved = DocumentLibraryHL7Util.SaveSpecificationDefinition(library, libraryDocument, clonedSpecificationDefinition);

                                            if (bSaved)
                                            {
                                                var clonedLibraryDocument = new LibraryDocument(libraryDocument, true);
                                                this.OnUpdateSpecification_Clicked(this, new UpdateSpecificationEventArgs(clonedLibraryDocument));
                                            }
                                        }
                                        else
                                        {
                                            // Local saves export to the entry's local path, then
                                            // mark the document clean and saved by hand. Success
                                            // is judged by whether the exported file exists.
                                            var oFile = DocumentLibraryHL7Util.ExportDocumentToLocalFolder(clonedSpecificationDefinition, _currentProfileFile.LocalFullName);
                                            libraryDocument.LastModifiedDate = DateTime.Now;
                                            libraryDocument.IsDirty = false;
                                            libraryDocument.SetIsSaved();

                                            bSaved = oFile.Exists;
                                        }

                                        _view.HideSavingIcon();
                                    }
                                    catch (GenericException ex)
                                    {
                                        _view.HideSavingIcon();

                                        // An already-existing document on the server ends the loop
                                        // with a warning and returns early. That skips
                                        // SetSpecificationChangeStatus, so the profile stays
                                        // marked as changed.
                                        if (ex.InnerException is ServerAdapter.ServerAdapterException && ((ex.InnerException as ServerAdapter.ServerAdapterException).ErrorType == Almevan.Server.Interface.ServerExceptionType.POBDocumentAlreadyExists))
                                        {
                                            bTryToSave = false;
                                            _view.ShowError(new ErrorMessage(ErrorType.Warning, ex.Title, ex.Message));
                                            return;
                                        }
                                        else
                                        {
                                            var title = ResourceUtil.GetResource(_resourceManager, "ttlProfileEditorControlSaveGenericExceptionQuestion");
                                            var question = string.Format(ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControlSaveGenericExceptionQuestion"), ex.Message);                                            
                                            // Any other GenericException asks Abort/Retry/Ignore
                                            // with the error text. Only Retry sets bTryToSave and
                                            // runs the loop again; the other answers leave it with
                                            // bSaved false.
                                            bTryToSave = _view.ShowQuestion(new QuestionMessage(title, question, Almevan.Shared.MessageBoxButton.AbortRetryIgnore)) == DialogResult.Retry;
                                        }                                        
                                    }
                                }
                            }

                            // The status is the inverse of the result: a successful save clears
                            // the changed flag, and a failed or cancelled one keeps it set.
                            this.SetSpecificationChangeStatus(!bSaved);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        public void ReloadSpecification(LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition)
        {
            try
            {
                // The warning names the last contributor, or a resource default when the document
                // records none.
                var lastContributor = !string.IsNullOrEmpty(libraryDocument.LastContributor) ? libraryDocument.LastContributor : ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControlLastContributorDefaultValue");
                var title = ResourceUtil.GetResource(_resourceManager, "ttlProfileEditorControlReloadSpecificationWarning");
                var warning = string.Format(ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControlReloadSpecificationWarning"), lastContributor);

                _view.ShowWarning(new WarningMessage(title, warning));

                // The reloaded data is shown with the current entry kept, so Save keeps targeting
                // the same file. The library passed in comes from the document selection tree.
                this.DisplayData(_view.DocumentSelectionTree.Library, libraryDocument, specificationDefinition, _currentProfileFile);
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        /// <summary>
        /// Closes the current profile without asking for confirmation. View_Open_Clicked confirms
        /// before calling this method.
        /// </summary>
        public void OpenExistingProfile(OpenSaveEntry openEntry)
        {
            try
            {
                Close();
                _view.ShowLoadingIcon();

                _currentProfileFile = openEntry;
                // The library is obtained through ReuseOrGetLibrary.
                var oLibrary = DocumentLibraryUtil.ReuseOrGetLibrary();
                LibraryDocument oLibDoc = null;
                SpecificationDefinition oSpecDef = null;

                // A library-backed entry with a loaded document keeps that document and builds
                // only the definition from the local file. Otherwise both are created from the
                // local file.
                if (openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null)
                {
                    oLibDoc = openEntry.LibraryFile.LibraryDocument;
                    oSpecDef = DocumentLibraryHL7Util.CreateSpecificationDefinition(oLibrary, openEntry.LocalFile);
                }
                else
                {
                    oLibDoc = DocumentLibraryHL7Util.CreateLibraryDocument(oLibrary, openEntry.LocalFile, out oSpecDef);
                    // A document built from a local file is marked saved, so a later Save writes
                    // back to the entry's path instead of opening the Save As dialog.
                    oLibDoc.SetIsSaved();
                }

                this.DisplayData(oLibrary, oLibDoc, oSpecDef, _currentProfileFile);
                _view.UpdateFileNameHeader(oLibDoc.Name);

                _view.HideLoadingIcon();
            }
            catch (GenericException gex)
            {
                // A GenericException while opening is shown as a warning with its own title and
                // message. Any other exception goes to ManageException; in both cases the loading
                // icon is hidden first.
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Warning, gex.Title, gex.Message));
            }
            catch (Exception exc)
            {
                _view.HideLoadingIcon();
                this.ManageException(ErrorType.Application, exc);
            }
        }

        public void AddRecentFile(OpenSaveEntry currentFile)
        {
            // Recent entries are keyed by the conformance-profile package type and the adapter's
            // current library path, so each library keeps its own list.
            RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.ConformanceProfile, currentFile, Adapter.Instance.CurrentLibraryPath);
        }

        /// <summary>
        /// Static because it needs no presenter state, only the package type, the file name and the
        /// current library path.
        /// </summary>
        public static void RemoveRecentFile(string fileName)
        {
            RecentlyOpenedFiles.RemoveRecentFile(DocumentPackageType.ConformanceProfile, fileName, Adapter.Instance.CurrentLibraryPath);
        }

        #endregion

        #region IProfileEditorControlView Event Handlers

        private void View_ParentForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // When ConfirmClose returns false, closing the form is cancelled and the presenter
                // is left untouched; Close runs only once closing is confirmed.
                e.Cancel = !this.ConfirmClose();

                if (!e.Cancel)
                {
                    this.Close();
                }
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        private void View_ParentForm_Closed(object sender, EventArgs e)
        {
            OnClosed(this, e);
        }

        private void View_Actions_Needed(object sender, ActionsNeededEventArgs e)
        {
            try
            {
                // The context-menu entries are built for whichever node is selected when the view
                // asks for them.
                e.Actions.AddRange(this.CreateMenuEntries(_view.SelectedNode));
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        private void View_New_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                if (this.ConfirmClose())
                {
                    _view.ShowLoadingIcon();
                    this.Close();
                    // A new profile shows empty document and definition objects with a null entry,
                    // so its first Save goes through the Save As dialog.
                    DisplayData(_view.SpecificationDefinitionTree.Library, new LibraryDocument(), new SpecificationDefinition(), null);
                    _view.HideLoadingIcon();
                }
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        private void View_Open_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                if (this.ConfirmClose())
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlProfileEditorControlOpen");
                    // OpenExistingProfile runs only when the dialog returns an entry; cancelling
                    // leaves the current profile open, because Close has not been called yet.
                    var openDlgResult = _view.ShowOpenDialog(title, DocumentPackageType.ConformanceProfile, OpenDialogType.Standard);

                    if (openDlgResult != null && openDlgResult.OpenEntry != null)
                    {
                        this.OpenExistingProfile(openDlgResult.OpenEntry);
                    }
                }
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        private void View_Save_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Save handles its own exceptions; this catch only covers failures outside it.
                Save();
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        /// <summary>
        /// Always shows the dialog. The name is pre-filled from the current document, falling back
        /// to a generated name, and the folder is preselected when the current entry is
        /// library-backed.
        /// </summary>
        private void View_SaveAs_Clicked(object sender, EventArgs e)
        {
            try
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlProfileEditorControlSaveAs");
                var fileName = DocumentPackageTypeUtil.GetNewFileName(DocumentPackageType.ConformanceProfile);

                if (_view.SpecificationDefinitionTree.LibraryDocument != null && !string.IsNullOrEmpty(_view.SpecificationDefinitionTree.LibraryDocument.Name))
                {
                    fileName = _view.SpecificationDefinitionTree.LibraryDocument.Name;
                }

                var selectedLibraryFolder = _currentProfileFile != null && _currentProfileFile.LibraryExists ? _currentProfileFile.LibraryFile.LibraryFolder : null;

                var model = new OpenSaveLibraryItemModel
                {
                    Title = title,
                    Filter = DocumentPackageType.ConformanceProfile,
                    FileName = fileName,
                    SelectedLibraryFolder = selectedLibraryFolder
                };

                var saveDlgResult = _view.ShowSaveDialog(model);

                if (saveDlgResult != null && saveDlgResult.SaveEntry != null)
                {
                    this.SaveAs(saveDlgResult.SaveEntry);
                }
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        private void View_RecentFiles_Needed(object sender, EventArgs e)
        {
            try
            {
                // The list is read for the conformance-profile type and the current library path,
                // matching the key used by AddRecentFile and RemoveRecentFile.
                _view.RecentFiles = Almevan.Shared.ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.ConformanceProfile, Adapter.Instance.CurrentLibraryPath);
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        private void View_RecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                if (this.ConfirmClose())
                {
                    // The current profile is closed before the recent file is looked up, so a
                    // missing file still leaves the editor closed.
                    Close();
                    _view.ShowLoadingIcon();
                    var bFound = false;
                    var fileName = e.Object as string;

                    if (!string.IsNullOrEmpty(fileName))
                    {
                        // The name is resolved through the document library only. The definition
                        // is loaded from the document, and only when both are found is the profile
                        // displayed.
                        var oLibDoc = DocumentLibraryUtil.GetLibraryDocument(e.Object as string);

                        if (oLibDoc != null)
                        {
                            var oSpecDef = DocumentLibraryHL7Util.GetSpecificationDefinition(oLibDoc);

                            if (oSpecDef != null)
                            {
                                // The entry created here has a null first argument and wraps the
                                // found library document in a LibraryFileInfo.
                                this.DisplayData(_view.DocumentSelectionTree.Library, oLibDoc, oSpecDef, new OpenSaveEntry(null, new LibraryFileInfo(oLibDoc)));
                                _view.UpdateFileNameHeader(oLibDoc.Name);

                                bFound = true;
                            }
                        }
                    }

                    _view.HideLoadingIcon();

                    // If the name is empty, or the document or definition cannot be loaded, a
                    // warning is shown and the name is removed from the recent list.
                    if (!bFound)
                    {
                        var title = ResourceUtil.GetResource(_resourceManager, "ttlOpenRecentFileDocumentNotFoundWarning");
                        var warning = ResourceUtil.GetResource(_resourceManager, "lblOpenRecentFileDocumentNotFoundWarning");
                        _view.ShowWarning(new WarningMessage(title, warning));

                        RemoveRecentFile(fileName);
                    }
                }
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }

        private void View_Item_Drag(object sender, DataObjectEventArgs e)
        {
            try
            {
                var node = e.DataObject.GetData(typeof(TreeNode)) as TreeNode;
                var isReadOnly = this._view.SpecificationDefinitionTree == null || this._view.SpecificationDefinitionTree.LibraryDocument == null || this._view.SpecificationDefinitionTree.LibraryDocument.IsReadOnly;
                // Dragging is cancelled when there is no tree or document, when the document is
                // read-only, or when the node is neither a segment nor a segment group. For
                // example, dragging a field node in an editable profile is cancelled, while
                // dragging a segment is allowed.
                e.Cancelled = isReadOnly || (!SpecificationDefinitionTreeModel.IsSegmentNode(node) && !SpecificationDefinitionTreeModel.IsSegmentGroupNode(node));             
            }
            catch (Exception exc)
            {
                this.ManageException(ErrorType.Application, exc);
            }
        }        

        #endregion
    }
}
