/*
 * Drives the XML profile editor: it creates, imports, opens and saves profiles, and opens the
 * item, Schematron and detail editors on the profile the view holds. The view's
 * SpecificationDefinitionModel is the current profile; DisplayData replaces it, and every new,
 * import and open path ends there. Two flags shared by all handlers guard that profile.
 * _isReadOnly stops saving and is passed to each sub-editor, while _isModified is set by edits and
 * cleared by a display or a save, and the close prompt reads it. _openEntry remembers where the
 * profile came from, so Save writes back there, or works as Save As when it is null.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation.Resources;
using XmlSpecificationDefinitionUtil = Almevan.Shared.Xml.Util.SpecificationDefinitionUtil;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML profile editor: the schemas, items and elements of a profile.
    /// </summary>
    public class ProfileEditorControlPresenter : BaseEditorControlPresenter
    {
        #region Members

        private IProfileEditorControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Created on the first node selection and kept afterwards, so its handlers are subscribed
        /// only once.
        /// </summary>
        private SpecificationDefinitionDetailControlPresenter _detailPresenter;
        /// <summary>
        /// Set by each DisplayData call. Only OpenExistingProfile can make it true, for a library
        /// document marked read-only, and redisplays after edits pass the current value back in.
        /// </summary>
        private bool _isReadOnly;
        /// <summary>
        /// Set by edits from the sub-editors and the detail panel. Cleared by DisplayData and by a
        /// save that completes; the close prompt asks only while it is true.
        /// </summary>
        private bool _isModified;
        /// <summary>
        /// Where the current profile was opened or last saved. It is null for a new or imported
        /// profile, and that makes Save ask for a location.
        /// </summary>
        private OpenSaveEntry _openEntry;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the editor closes.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IProfileEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration decides IsViewRegistered; the handlers below are wired
                // only when it succeeded, and any failure is reported instead of thrown.
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Element_SelectionChanged += View_Element_SelectionChanged;
                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.RecentFiles_Needed += View_RecentFiles_Needed;
                    _view.RecentFile_Clicked += View_RecentFile_Clicked;
                    _view.CreateNew_Clicked += View_CreateNew_Clicked;
                    _view.CreateFromXsd_Clicked += View_CreateFromXsd_Clicked;
                    _view.Open_Clicked += View_Open_Clicked;
                    _view.Save_Clicked += View_Save_Clicked;
                    _view.SaveAs_Clicked += View_SaveAs_Clicked;
                    _view.Actions_Needed += View_Actions_Needed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.Element_SelectionChanged -= View_Element_SelectionChanged;
                _view.ParentForm_Closing -= View_ParentForm_Closing;
                _view.RecentFiles_Needed -= View_RecentFiles_Needed;
                _view.RecentFile_Clicked -= View_RecentFile_Clicked;
                _view.CreateNew_Clicked -= View_CreateNew_Clicked;
                _view.CreateFromXsd_Clicked -= View_CreateFromXsd_Clicked;
                _view.Open_Clicked -= View_Open_Clicked;
                _view.Save_Clicked -= View_Save_Clicked;
                _view.SaveAs_Clicked -= View_SaveAs_Clicked;
                _view.Actions_Needed -= View_Actions_Needed;
            }

            _view = null;
        }

        /// <summary>
        /// Shows a profile.
        /// </summary>
        public void DisplayData(SpecificationDefinitionXml specificationDefinition, bool isReadOnly)
        {
            _isReadOnly = isReadOnly;
            // A freshly displayed profile counts as unchanged, so callers that redisplay after an
            // edit set the flag again afterwards.
            _isModified = false;
            // A new model is built on every call, even for the same profile object; AddRootSchema
            // and Editor_Applied rely on this to show their edits.
            _view.SpecificationDefinitionModel = new SpecificationDefinitionModel(specificationDefinition);
        }

        /// <summary>
        /// Starts a new, empty profile (not saved yet).
        /// </summary>
        public void StartNewProfile()
        {
            try
            {
                // Dropping the entry makes the next Save ask for a location instead of overwriting
                // the profile opened before.
                _openEntry = null;
                DisplayData(new SpecificationDefinitionXml(), false);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Starts a new profile (not saved yet) holding the schema of an XSD file the user picks.
        /// </summary>
        public void StartNewProfileFromXmlSchema()
        {
            try
            {
                SpecificationDefinitionXml specificationDefinition = ImportSpecificationFromXsd(_view);
                // Null means the dialog was cancelled or the file was not a schema; the current
                // profile and entry are then kept.
                if (specificationDefinition != null)
                {
                    _openEntry = null;
                    DisplayData(specificationDefinition, false);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Opens a profile of the library or a local profile file; with no entry, asks the user for one.
        /// </summary>
        /// <param name="openEntry">The profile to open, or null.</param>
        public void OpenExistingProfile(OpenSaveEntry openEntry)
        {
            try
            {
                if (openEntry == null)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_OpenProfile");
                    OpenDialogResult result = _view.ShowOpenDialog(title, DocumentPackageType.ConformanceProfileXml, OpenDialogType.Simple);
                    // A null result and a null entry both mean the user cancelled, and nothing
                    // changes.
                    openEntry = result != null ? result.OpenEntry : null;
                    if (openEntry == null)
                    {
                        return;
                    }
                }

                if (openEntry.UseLibrary)
                {
                    // A library profile is first fetched into its local copy; the rest of the
                    // method reads only the local file.
                    LibraryUtil.DownloadLibraryDocument(openEntry);
                }
                // With no local file the open ends silently and the current profile stays.
                if (!openEntry.LocalExists)
                {
                    return;
                }

                SpecificationDefinitionXml specificationDefinition = XmlSpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(openEntry.LocalFullName);
                if (specificationDefinition != null)
                {
                    // Only a library document flagged read-only opens read-only; a local file
                    // (UseLibrary false) always opens editable.
                    bool isReadOnly = openEntry.UseLibrary && openEntry.LibraryFile.LibraryDocument != null && openEntry.LibraryFile.LibraryDocument.IsReadOnly;
                    _openEntry = openEntry;
                    // Recorded only after a load that returned a profile, so a null result or an
                    // exception never enters the recent-files list.
                    RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.ConformanceProfileXml, openEntry, Adapter.Instance.CurrentLibraryPath);
                    DisplayData(specificationDefinition, isReadOnly);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Asks the user for an XSD file and returns a new profile holding its schema (null when cancelled).
        /// </summary>
        /// <param name="view">The view showing the dialog.</param>
        public static SpecificationDefinitionXml ImportSpecificationFromXsd(IBaseView view)
        {
            // The method is static and has no _resourceManager, so its texts come from the shared
            // Resource manager.
            string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlDocumentLibraryControl_ImportSpecificationFromXsd");
            string filter = ResourceUtil.GetResource(Resource.ResourceManager, "fltXmlSchema");
            string defaultExtension = ResourceUtil.GetResource(Resource.ResourceManager, "ffrXmlSchema");
            OpenDialogResult result = view.ShowLocalOpenDialog(title, filter, defaultExtension, OpenDialogType.Simple);
            // A cancelled dialog or an empty path returns null without reading anything.
            if (result == null || string.IsNullOrEmpty(result.LocalFullName))
            {
                return null;
            }
            try
            {
                // Only XML and schema parse errors are caught below; any other exception, such as
                // an I/O error, goes to the caller's handler.
                return XmlSchemaReader.ReadSpecificationDefinition(result.LocalFullName);
            }
            catch (Exception ex) when (ex is XmlException || ex is XmlSchemaException)
            {
                // Not an XML schema: the user is told why, in the parser's words.
                view.ShowError(new ErrorMessage(ErrorType.Message, title, string.Format("{0}: {1}", Path.GetFileName(result.LocalFullName), ex.Message), ex));
                // Null, as on cancel, so callers keep their current profile.
                return null;
            }
        }

        /// <summary>
        /// Whether the profile may not be edited.
        /// </summary>
        public bool IsReadOnly()
        {
            return _isReadOnly;
        }

        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // The question is asked only for unsaved changes to an editable profile. With a
                // null e nothing can be cancelled, so the form closes without asking.
                if (_isModified && !_isReadOnly && e != null)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlProfileEditorControl_CloseWithoutSaving");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_CloseWithoutSaving");
                    switch (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel)))
                    {
                        case DialogResult.Yes:
                            View_Save_Clicked(sender, e);
                            // Save may go through Save As. If that dialog is cancelled or the save
                            // fails, _isModified stays true and the close is cancelled.
                            e.Cancel = _isModified;
                            break;
                        // No closes the form and discards the changes.
                        case DialogResult.No:
                            break;
                        // Cancel, or any other answer, keeps the form open.
                        default:
                            e.Cancel = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }

            // Raised for every close that goes ahead, including one where the prompt threw before
            // setting Cancel.
            if (e == null || !e.Cancel)
            {
                Closed?.Invoke(this, EventArgs.Empty);
            }
        }

        private void View_RecentFiles_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                // Fills the list the view supplies with the recent profile files for the current
                // library.
                e.RecentFiles.AddRange(ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.ConformanceProfileXml, Adapter.Instance.CurrentLibraryPath));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_RecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            // The clicked item carries a file name; anything else, or an empty name, is ignored.
            string filename = e.Object as string;
            if (!string.IsNullOrEmpty(filename))
            {
                // The name is turned back into an entry, so a recent file opens by the same path
                // as the Open dialog, library download included.
                OpenExistingProfile(DocumentLibraryUtil.GetOpenSaveEntryFromFileName(filename));
            }
        }

        private void View_CreateNew_Clicked(object sender, EventArgs e)
        {
            StartNewProfile();
        }

        private void View_CreateFromXsd_Clicked(object sender, EventArgs e)
        {
            StartNewProfileFromXmlSchema();
        }

        private void View_Open_Clicked(object sender, EventArgs e)
        {
            // Null makes OpenExistingProfile show the open dialog.
            OpenExistingProfile(null);
        }

        private void View_Save_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Saves back to where the profile came from. A new or imported profile has no
                // entry, so it needs a location first.
                if (_openEntry != null)
                {
                    Save(_openEntry);
                }
                else
                {
                    SaveAs();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_SaveAs_Clicked(object sender, EventArgs e)
        {
            try
            {
                SaveAs();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// The editor's actions: a root schema added from an XSD file, the profile's Schematron rules.
        /// </summary>
        private void View_Actions_Needed(object sender, ActionsNeededEventArgs e)
        {
            // No actions are offered before a profile is displayed.
            if (_view.SpecificationDefinitionModel != null)
            {
                // Shown but disabled for a read-only profile. The Schematron entry stays enabled
                // because that editor receives the read-only flag itself.
                e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_AddRootSchema"), Enabled = !_isReadOnly, EventHandler = AddRootSchema });
                e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorControl_MenuEntry_ViewSchematrons"), EventHandler = ViewSchematrons });

                BaseNode node = _view.SelectedNodes.FirstOrDefault();
                // && binds tighter than ||, so items always qualify and elements only when they
                // name a type; an element with an empty Type gets no View type entry.
                if (node != null && (node.Tag is Item || node.Tag is Element && !string.IsNullOrEmpty(((Element)node.Tag).Type)))
                {
                    // The node travels in the entry's Value, which ViewType reads back.
                    e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblBaseEditorControl_MenuEntry_ViewType"), GroupID = 1, Value = node, EventHandler = ViewType });
                }
            }
        }

        private void AddRootSchema(MenuEntryEventArgs e)
        {
            try
            {
                SpecificationDefinitionXml imported = ImportSpecificationFromXsd(_view);
                if (imported != null)
                {
                    SpecificationDefinitionXml specificationDefinition = _view.SpecificationDefinitionModel.SpecificationDefinition;
                    // The imported schemas are appended after the existing ones, not swapped in
                    // for them.
                    specificationDefinition.Schemas.AddRange(imported.Schemas);
                    DisplayData(specificationDefinition, _isReadOnly);
                    // Set after DisplayData, because DisplayData clears the flag.
                    _isModified = true;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void ViewSchematrons(MenuEntryEventArgs e)
        {
            SchematronEditorControlPresenter presenter = _view.ShowSchematronEditor();
            // Applying in the Schematron editor marks the profile modified through Editor_Applied.
            presenter.Applied += Editor_Applied;
            presenter.DisplayData(new SchematronLibraryModel(_view.SpecificationDefinitionModel.SpecificationDefinition.SchematronLibrary), _isReadOnly);
        }

        private void ViewType(MenuEntryEventArgs e)
        {
            BaseNode node = (BaseNode)e.MenuEntry.Value;
            SpecificationSchemaReference schemaReference = _view.SpecificationDefinitionModel.GetSpecificationSchemaReference(node);
            // A node with no schema reference gives a null schema, and ShowItemEditor then opens
            // nothing.
            ShowItemEditor(node.Tag, schemaReference != null ? schemaReference.SpecificationSchema : null);
        }

        /// <summary>
        /// Opens the item editor on the items of a schema, with the item (or the type of the element) selected.
        /// </summary>
        public void ShowItemEditor(object entity, SpecificationSchema specificationSchema)
        {
            try
            {
                if (specificationSchema != null)
                {
                    ItemEditorControlPresenter presenter = _view.ShowItemEditor();
                    presenter.Applied += Editor_Applied;
                    presenter.DisplayData(new ItemsModel(specificationSchema), _isReadOnly);
                    // An item is selected by its own name and an element by its type name;
                    // anything else passes null.
                    presenter.SelectItem(entity is Item ? ((Item)entity).Name : entity is Element ? ((Element)entity).Type : null);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// The item or Schematron editor applied its changes to the profile: the tree shows them, the profile is changed.
        /// </summary>
        private void Editor_Applied(object sender, EventArgs e)
        {
            // Only the item editor's changes are redrawn in the tree; after Schematron edits the
            // profile is just marked modified.
            if (sender is ItemEditorControlPresenter)
            {
                DisplayData(_view.SpecificationDefinitionModel.SpecificationDefinition, _isReadOnly);
            }
            // Set after any redisplay, since DisplayData clears it.
            _isModified = true;
        }

        private void DetailPresenter_AttributeEntries_Changed(object sender, EventArgs e)
        {
            // Redraws the first selected node, whose attributes were just edited in the detail
            // panel.
            _view.RefreshNode(_view.SelectedNodes.FirstOrDefault());
            _isModified = true;
        }

        private void DetailPresenter_ViewType_Clicked(object sender, ObjectEventArgs e)
        {
            BaseNode node = _view.SelectedNodes.FirstOrDefault();
            // With no selected node no schema is found, so no editor opens.
            SpecificationSchemaReference schemaReference = node != null ? _view.SpecificationDefinitionModel.GetSpecificationSchemaReference(node) : null;
            ShowItemEditor(e.Object, schemaReference != null ? schemaReference.SpecificationSchema : null);
        }

        /// <summary>
        /// Asks where to save the profile (library or file), then saves it there.
        /// </summary>
        private void SaveAs()
        {
            SaveDialogResult result = _view.ShowSaveDialog(ResourceUtil.GetResource(_resourceManager, "ttlProfileEditorControl_SaveAs"), DocumentPackageType.ConformanceProfileXml);
            // A cancelled dialog changes neither the entry nor any file.
            if (result != null && result.SaveEntry != null)
            {
                // The entry is taken before saving, so later plain saves go to the new location
                // even if this save then fails.
                _openEntry = result.SaveEntry;
                Save(_openEntry);
                // Recorded only when Save did not throw.
                RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.ConformanceProfileXml, _openEntry, Adapter.Instance.CurrentLibraryPath);
            }
        }

        /// <summary>
        /// Writes the profile package to the entry's file, then into the library when the entry is a library document.
        /// </summary>
        private void Save(OpenSaveEntry saveEntry)
        {
            // A read-only profile or an empty view writes nothing and leaves _isModified
            // unchanged.
            if (_isReadOnly || _view.SpecificationDefinitionModel == null)
            {
                return;
            }
            // File.Create overwrites an existing file. The using block closes the stream before
            // the library import runs.
            using (Stream stream = File.Create(saveEntry.LocalFullName))
            {
                XmlSpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(_view.SpecificationDefinitionModel.SpecificationDefinition, stream);
            }
            if (saveEntry.UseLibrary)
            {
                // The local file just written is what goes into the library.
                DocumentLibraryUtil.Instance.ImportOrReplaceDocument(saveEntry);
            }
            // Reached only when the write and the import did not throw, so a failed save keeps the
            // profile marked modified.
            _isModified = false;
        }

        private void View_Element_SelectionChanged(object sender, EventArgs e)
        {
            BaseNode node = _view.SelectedNodes.FirstOrDefault();

            if (node != null)
            {
                if (_detailPresenter == null)
                {
                    _detailPresenter = _view.ShowSpecificationDefinitionDetailControl();
                    _detailPresenter.AttributeEntries_Changed += DetailPresenter_AttributeEntries_Changed;
                    _detailPresenter.ViewType_Clicked += DetailPresenter_ViewType_Clicked;
                }

                SpecificationSchemaReference schemaReference = _view.SpecificationDefinitionModel.GetSpecificationSchemaReference(node);
                // Elements and items have attributes; any other node shows an empty list.
                List<Attribute> attributes = node.Tag is Element ? ((Element)node.Tag).Attributes : node.Tag is Item ? ((Item)node.Tag).Attributes : new List<Attribute>();
                // The detail panel is read-only for a read-only profile and for any node that is
                // neither an element nor an item.
                _detailPresenter.DisplayData(new SpecificationDefinitionDetailModel(node.Tag, GetRootEntity(node), schemaReference != null ? schemaReference.SpecificationSchema : null), new AttributeEntriesModel(attributes), _isReadOnly || !(node.Tag is Element || node.Tag is Item));
            }
        }
        #endregion
    }
}
