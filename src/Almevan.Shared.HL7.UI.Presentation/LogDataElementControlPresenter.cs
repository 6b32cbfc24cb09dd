/*
 * Connects the log de-identifier's data element view to a DeIdentificationSettingsModel that holds
 * the field and data type rules together with the log context (specification, log reference
 * selection, messages, segment names, split result options). RegisterView must run first, because
 * almost every other member uses the stored view without checking it. DisplayData attaches the
 * presenter to the model's change events, refreshes the lists and buttons, and computes a preview
 * by de-identifying copies of the log messages. Edits set an unsaved-changes flag that the new,
 * open, reload and close paths consult before replacing the rules. Saving serializes only the
 * rules, while a full-log run is handed to a DeIdentificationProcessor whose events the presenter
 * relays to the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of the data element panel of the log de-identifier: the de-identification settings (the fields and
    /// data types to de-identify with their generators), their file, the preview of the de-identified messages and
    /// the de-identification of the log.
    /// </summary>
    public class LogDataElementControlPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Assigned only when the base registration succeeds; the public and handler methods
        /// dereference it directly.
        /// </summary>
        private ILogDataElementControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// File the current rules were opened from or last saved to. Null means the rules were
        /// never saved, so SaveDeIdentificationSettings falls back to Save As.
        /// </summary>
        private OpenSaveEntry _settingsFile;
        /// <summary>
        /// Unsaved-changes flag. It is written only through SetSettingsChanged, so
        /// SaveDeIdentificationSettings_EnabledChanged fires on transitions only.
        /// </summary>
        private bool _settingsChanged;
        /// <summary>
        /// Created lazily the first time a rule with a generator is selected, and reset to null
        /// when the selection has no generator; its property-changed event is subscribed once per
        /// instance.
        /// </summary>
        private GeneratorSettingsHL7ControlPresenter _generatorSettingsPresenter;
        /// <summary>
        /// Processor of the most recently started full-log run. It is replaced on each run and kept
        /// so that the cancel button can stop it.
        /// </summary>
        private DeIdentificationProcessor _processor;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the preview of the de-identified messages is computed.
        /// </summary>
        public event EventHandler<DeIdentificationSettingsEventArgs> Messages_Processed;

        /// <summary>
        /// Occurs when the log is de-identified.
        /// </summary>
        public event EventHandler<EventArgs> Messages_DeIdentified;

        /// <summary>
        /// Raised after every edit of a rule, a grid cell or a generator, once the rules have been
        /// marked as changed.
        /// </summary>
        public event EventHandler<EventArgs> DeIdentificationSettings_Changed;

        /// <summary>
        /// Occurs when other de-identification settings (a new, opened or saved-as file) are used.
        /// </summary>
        public event EventHandler<LogDeIdentifierEventArgs> DeIdentificationSource_Changed;

        /// <summary>
        /// Raised at the end of a successful Save, after the flag is cleared and the file is
        /// recorded.
        /// </summary>
        public event EventHandler<EventArgs> SaveDeIdentificationSettings_Done;

        /// <summary>
        /// Carries the new value of the unsaved-changes flag and is raised only when that value
        /// actually flips. Two edits in a row therefore raise it once, with true.
        /// </summary>
        public event EventHandler<EnabledChangedEventArgs> SaveDeIdentificationSettings_EnabledChanged;

        public event EventHandler<UpdateLibraryDocumentStatusEventArgs> UpdateLibraryDocumentStatus_Required;

        /// <summary>
        /// Raised after saving to a library entry, with the imported or replaced library document
        /// and its package.
        /// </summary>
        public event EventHandler<UpdateDocumentPackageEventArgs> UpdateDocumentPackage_Required;

        /// <summary>
        /// Relays the view's click unchanged, with this presenter as sender.
        /// </summary>
        public event EventHandler<EventArgs> SetReferenceProfile_Clicked;

        #endregion

        #region Registration

        /// <summary>
        /// The base class decides whether the view is accepted. Only when IsViewRegistered is true
        /// does this presenter keep the view and resource manager and attach its handlers. Both
        /// grids' data-changed events share one handler, and both row selection events share
        /// another. Any exception is reported as a functional error instead of propagating.
        /// </summary>
        public void RegisterView(ILogDataElementControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.DeIdentificationSettings_DragDrop += View_DeIdentificationSettings_DragDrop;
                    _view.Field_Add_Clicked += View_Field_Add_Clicked;
                    _view.Field_Data_Changed += View_Data_Changed;
                    _view.Field_CheckAll_Clicked += View_Field_CheckAll_Clicked;
                    _view.Field_Delete_Clicked += View_Field_Delete_Clicked;
                    _view.Field_DeleteAll_Clicked += View_Field_DeleteAll_Clicked;
                    _view.DataType_Data_Changed += View_Data_Changed;
                    _view.DataType_CheckAll_Clicked += View_DataType_CheckAll_Clicked;
                    _view.DataType_Delete_Clicked += View_DataType_Delete_Clicked;
                    _view.DataType_DeleteAll_Clicked += View_DataType_DeleteAll_Clicked;
                    _view.TabDeIdentificationSettings_SelectionChanged += View_Selection_Changed;
                    _view.Field_SelectionChanged += View_Row_SelectionChanged;
                    _view.DataType_SelectionChanged += View_Row_SelectionChanged;
                    _view.Preview_Clicked += View_Preview_Clicked;
                    _view.DeIdentify_Clicked += View_DeIdentify_Clicked;
                    _view.HL7MessageDeIdentifier_LoadingCancel_Clicked += View_LoadingCancel_Clicked;
                    _view.SetReferenceProfile_Clicked += View_SetReferenceProfile_Clicked;
                    _view.Field_Actions_Needed += View_Field_Actions_Needed;
                    _view.DataType_Actions_Needed += View_DataType_Actions_Needed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Stops listening to the view.
        /// </summary>
        public void UnregisterView()
        {
            // Detaches exactly the handlers RegisterView attached, so registering the same view
            // again does not deliver each event twice. The field still refers to the view
            // afterwards.
            if (_view != null)
            {
                _view.DeIdentificationSettings_DragDrop -= View_DeIdentificationSettings_DragDrop;
                _view.Field_Add_Clicked -= View_Field_Add_Clicked;
                _view.Field_Data_Changed -= View_Data_Changed;
                _view.Field_CheckAll_Clicked -= View_Field_CheckAll_Clicked;
                _view.Field_Delete_Clicked -= View_Field_Delete_Clicked;
                _view.Field_DeleteAll_Clicked -= View_Field_DeleteAll_Clicked;
                _view.DataType_Data_Changed -= View_Data_Changed;
                _view.DataType_CheckAll_Clicked -= View_DataType_CheckAll_Clicked;
                _view.DataType_Delete_Clicked -= View_DataType_Delete_Clicked;
                _view.DataType_DeleteAll_Clicked -= View_DataType_DeleteAll_Clicked;
                _view.TabDeIdentificationSettings_SelectionChanged -= View_Selection_Changed;
                _view.Field_SelectionChanged -= View_Row_SelectionChanged;
                _view.DataType_SelectionChanged -= View_Row_SelectionChanged;
                _view.Preview_Clicked -= View_Preview_Clicked;
                _view.DeIdentify_Clicked -= View_DeIdentify_Clicked;
                _view.HL7MessageDeIdentifier_LoadingCancel_Clicked -= View_LoadingCancel_Clicked;
                _view.SetReferenceProfile_Clicked -= View_SetReferenceProfile_Clicked;
                _view.Field_Actions_Needed -= View_Field_Actions_Needed;
                _view.DataType_Actions_Needed -= View_DataType_Actions_Needed;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Shows de-identification settings and the preview of their result on the log.
        /// </summary>
        /// <param name="deIdentificationSettings">Settings, with the messages of the log.</param>
        public void DisplayData(DeIdentificationSettingsModel deIdentificationSettings)
        {
            try
            {
                // The previous model is detached first, so edits to rules that are no longer shown
                // do not set the unsaved-changes flag or raise change events.
                if (_view.DeIdentificationSettings != null)
                {
                    _view.DeIdentificationSettings.DeIdentificationField_Changed -= DeIdentificationSettings_Element_Changed;
                    _view.DeIdentificationSettings.DeIdentificationDataType_Changed -= DeIdentificationSettings_Element_Changed;
                }
                _view.DeIdentificationSettings = deIdentificationSettings;
                if (deIdentificationSettings != null)
                {
                    // Field and data type changes share one handler, because both only mark the
                    // rules as changed.
                    deIdentificationSettings.DeIdentificationField_Changed += DeIdentificationSettings_Element_Changed;
                    deIdentificationSettings.DeIdentificationDataType_Changed += DeIdentificationSettings_Element_Changed;
                }
                // Lists and buttons are refreshed before the preview is computed and before the
                // first row is selected, so the selection sees the new segment and data type
                // lists.
                UpdateDisplayedElement();
                ProcessDataElements();
                _view.SelectFirstElement();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Updates the segments and data types offered and the state of the buttons.
        /// </summary>
        public void UpdateDisplayedElement()
        {
            var settings = _view.DeIdentificationSettings;
            SpecificationDefinition specificationDefinition = settings != null ? settings.SpecificationDefinition : null;
            // Segment names from the settings are merged with the specification's segments; the
            // HashSet removes duplicates before sorting. For example, settings {"PID","ZX1"} with
            // specification {"MSH","PID"} give ["MSH","PID","ZX1"]. With no settings, the list is
            // empty.
            var segments = new HashSet<string>(settings != null && settings.SegmentNames != null ? settings.SegmentNames : Enumerable.Empty<string>());
            if (specificationDefinition != null)
            {
                segments.UnionWith(specificationDefinition.Segments.Keys);
            }
            _view.SegmentList = segments.OrderBy(name => name).ToList();
            // Data types come only from the specification's field keys. Without a specification
            // the list is empty, and the reference profile hint is shown instead.
            _view.DataTypeList = specificationDefinition != null ? specificationDefinition.Fields.Keys.OrderBy(name => name).ToList() : new List<string>();
            _view.ReferenceProfileNeededVisible = specificationDefinition == null;
            // Preview needs at least one loaded message, whereas de-identifying the log only needs
            // a log reference selection. The two buttons can therefore be enabled independently.
            bool containsMessages = settings != null && settings.Messages != null && settings.Messages.Count > 0;
            _view.PreviewEnabled = containsMessages;
            _view.DeIdentifyEnabled = settings != null && settings.LogReferenceSelection != null;
            _view.DeIdentifyVisible = true;
            _view.UpdateDisplayedElements();
        }

        /// <summary>
        /// Computes the preview: the messages of the log de-identified with the present settings.
        /// </summary>
        public void ProcessDataElements()
        {
            var settings = _view.DeIdentificationSettings;
            // Without settings, nothing is computed and Messages_Processed is not raised.
            if (settings == null)
            {
                return;
            }

            // A null message list is treated as empty, so the preview still runs and produces
            // empty lists.
            var messages = settings.Messages ?? new List<Message.Message>();
            // The copies parallel the originals index for index; both are handed to the
            // de-identifier below.
            var copies = messages.Select(message => new Message.Message(message)).ToList();
            // Each message is flattened into one list of all its fields in segment order; a
            // message with segments of 3 and 2 fields gives one list of 5. ReferenceFields comes
            // from the originals and CopyFields from the copies, so entry i in both refers to
            // message i.
            settings.ReferenceFields = messages.Select(message => message.Segments.SelectMany(segment => segment.Fields).ToList()).ToList();
            settings.CopyFields = copies.Select(message => message.Segments.SelectMany(segment => segment.Fields).ToList()).ToList();

            var deIdentifier = new HL7MessageDeIdentifier(settings.SpecificationDefinition);
            // Without a log reference selection the preview runs with no options.
            DeIdentificationOptions options = settings.LogReferenceSelection != null ? settings.LogReferenceSelection.DeIdentificationOptions : DeIdentificationOptions.None;
            List<List<object>> elements;
            // Only the generated rules from GetAllGeneratedDeIdentificationFields are applied. If
            // the de-identifier returns null, the copies are shown as the selected messages, and
            // the elements it reports become the view's element list.
            settings.SelectedMessages = deIdentifier.DeIdentifyMessages(settings.GetAllGeneratedDeIdentificationFields(), messages, copies, settings.ReferenceFields, settings.CopyFields, options, out elements) ?? copies;
            settings.ElementList = elements;

            // Raised after every computation, including one over an empty message list.
            Messages_Processed?.Invoke(this, new DeIdentificationSettingsEventArgs(settings));
        }

        /// <summary>
        /// De-identifies the whole log into the result files chosen by the user.
        /// </summary>
        public void DeIdentify()
        {
            var settings = _view.DeIdentificationSettings;
            // A full-log run requires a log reference selection; this mirrors the
            // DeIdentifyEnabled rule in UpdateDisplayedElement.
            if (settings == null || settings.LogReferenceSelection == null)
            {
                return;
            }

            // The dialog opens with the split options of the previous run, or with defaults the
            // first time.
            var splitResult = settings.SplittedResultsFile ?? new SplittedResultsFileModel();
            SplittedResultsFilePresenter presenter = _view.ShowSaveResult(splitResult);
            if (presenter != null)
            {
                // The run itself starts only when the dialog reports chosen options. If the view
                // returns no presenter, nothing happens.
                presenter.SplittedResultsFileOptions_Selected += SplittedResultsFilePresenter_Options_Selected;
            }
        }

        /// <summary>
        /// Starts new de-identification settings, with the default rules of the HL7 version if asked.
        /// </summary>
        /// <param name="loadDefaultAutomatically">True to start from the default rules.</param>
        public void StartNewDeIdentificationSettings(bool loadDefaultAutomatically)
        {
            // The user can cancel at the unsaved-changes prompt, and then the current rules stay
            // in place.
            if (!CloseDeIdentificationSettings())
            {
                return;
            }
            DeIdentificationSettings settings = null;
            var current = _view.DeIdentificationSettings;
            if (loadDefaultAutomatically)
            {
                // Default rules are built for the HL7 version of the current specification, or
                // with a null version when there is none.
                string hl7Version = current != null && current.SpecificationDefinition != null ? current.SpecificationDefinition.HL7Version : null;
                settings = DeIdentificationSettings.CreateDefaultDeIdentificationSettings(hl7Version);
            }
            // When defaults are not requested, settings stays null and the model is built with
            // null rule lists. The null file marks the rules as never saved.
            UseSettings(settings, null);
        }

        /// <summary>
        /// Asks the user for de-identification settings to open.
        /// </summary>
        public void OpenExistingDeIdentificationSettings()
        {
            // The resource key selects the dialog title; only the first chosen file is used.
            OpenSaveEntry entry = AskSettingsFile("ttlLogDataElementControl_OpenDeIdentificationSettings");
            if (entry != null)
            {
                OpenDeIdentificationSettings(entry);
            }
        }

        /// <summary>
        /// Opens de-identification settings from a file.
        /// </summary>
        /// <param name="openEntry">File of the settings.</param>
        public void OpenDeIdentificationSettings(OpenSaveEntry openEntry)
        {
            // A null entry or a cancelled close prompt leaves everything unchanged.
            if (openEntry == null || !CloseDeIdentificationSettings())
            {
                return;
            }
            // If loading fails, LoadSettings has already shown an error and the current rules
            // remain displayed, even though the close prompt may already have cleared their
            // unsaved flag.
            DeIdentificationSettings settings = LoadSettings(openEntry);
            if (settings != null)
            {
                UseSettings(settings, openEntry);
            }
        }

        /// <summary>
        /// Adds the rules of a settings file chosen by the user to the present settings.
        /// </summary>
        public void ImportDeIdentificationSettings()
        {
            // Import does not go through the close prompt, because the imported rules are merged
            // into the present ones rather than replacing them.
            var current = _view.DeIdentificationSettings;
            OpenSaveEntry entry = AskSettingsFile("ttlLogDataElementControl_ImportDeIdentificationSettings");
            if (entry == null || current == null)
            {
                return;
            }
            var imported = LoadSettings(entry);
            if (imported != null)
            {
                // Imported field rules already present under ContainsDataElement are skipped.
                foreach (var field in imported.Fields.Where(field => !current.ContainsDataElement(field)))
                {
                    // A remaining rule whose name clashes with an existing one, by EqualName, is
                    // renamed through GetAvailableFieldName; otherwise its own name is kept.
                    bool nameTaken = current.GetDeIdentificationFieldObjectFromModel().Any(rule => rule.EqualName(field.Name));
                    current.Fields.Add(new DeIdentificationFieldModel(field) { Name = nameTaken ? current.GetAvailableFieldName(field.Name) : field.Name });
                }
                // Data type rules have no name handling; they are added only when no equivalent
                // rule exists.
                foreach (var dataType in imported.DataTypes.Where(dataType => !current.ContainsDataTypeElement(dataType)))
                {
                    current.DataTypes.Add(new DeIdentificationDataTypeModel(dataType));
                }
            }
        }

        /// <summary>
        /// Saves the settings to their file, or to a file chosen by the user.
        /// </summary>
        /// <returns>True if the settings were saved.</returns>
        public bool SaveDeIdentificationSettings()
        {
            // Settings with no known file behave like Save As; otherwise they are written back to
            // the same entry.
            return _settingsFile == null ? SaveAsDeIdentificationSettings() : Save(_settingsFile);
        }

        /// <summary>
        /// Saves the settings to a file chosen by the user.
        /// </summary>
        /// <returns>True if the settings were saved.</returns>
        public bool SaveAsDeIdentificationSettings()
        {
            // Returns false when the dialog is cancelled or yields no entry, which also aborts a
            // close that asked for saving.
            string title = ResourceUtil.GetResource(_resourceManager, "ttlLogDataElementControl_SaveDeIdentificationSettings");
            SaveDialogResult result = _view.ShowSaveDialog(title, DocumentPackageType.DeIdentificationSettings);
            if (result == null || result.SaveEntry == null)
            {
                return false;
            }
            bool saved = Save(result.SaveEntry);
            if (saved)
            {
                // Only a successful Save As announces a new settings source, with the chosen
                // file's display name. Save itself records the entry as the current file.
                DeIdentificationSource_Changed?.Invoke(this, new LogDeIdentifierEventArgs(result.SaveEntry.DisplayName, _view.DeIdentificationSettings));
            }
            return saved;
        }

        /// <summary>
        /// Closes the settings, asking the user to save their changes first.
        /// </summary>
        /// <returns>False if the user cancelled.</returns>
        public bool CloseDeIdentificationSettings()
        {
            // Without unsaved changes, closing never prompts.
            if (!_settingsChanged)
            {
                return true;
            }
            string title = ResourceUtil.GetResource(_resourceManager, "ttlLogDataElementControl_CloseWithoutSaving");
            string message = ResourceUtil.GetResource(_resourceManager, "lblLogDataElementControl_CloseWithoutSaving");
            DialogResult answer = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel));
            // Outcomes: Cancel returns false; Yes returns the save result, so cancelling the Save
            // As dialog also cancels the close; No discards the flag and returns true.
            if (answer == DialogResult.Cancel)
            {
                return false;
            }
            if (answer == DialogResult.Yes)
            {
                return SaveDeIdentificationSettings();
            }
            SetSettingsChanged(false);
            return true;
        }

        /// <summary>
        /// Reopens the settings when their library document was replaced.
        /// </summary>
        /// <param name="libraryDocument">Replaced document.</param>
        /// <param name="documentPackage">Its new content.</param>
        public void ReloadDocument(LibraryDocument libraryDocument, DocumentPackage documentPackage)
        {
            // Reloads only when the current rules come from the library and that library document
            // carries the same name.
            if (libraryDocument != null && _settingsFile != null && _settingsFile.UseLibrary && _settingsFile.LibraryName == libraryDocument.Name)
            {
                // Clearing the flag first keeps OpenDeIdentificationSettings from prompting, so
                // local unsaved edits are discarded in favour of the replaced document.
                SetSettingsChanged(false);
                OpenDeIdentificationSettings(_settingsFile);
            }
        }

        /// <summary>
        /// Opens the settings file the editor was asked for.
        /// </summary>
        /// <param name="e">Settings file to edit.</param>
        public void SetDeIdentificationEditorMode(DeIdentificationEditorNeededEventArgs e)
        {
            // A missing or empty rules file path is ignored.
            if (e != null && !string.IsNullOrEmpty(e.DeIdentificationRulesFile))
            {
                OpenDeIdentificationSettings(new OpenSaveEntry(e.DeIdentificationRulesFile));
            }
        }

        /// <summary>
        /// Adds a field rule, unless an equivalent one exists.
        /// </summary>
        /// <param name="field">Rule.</param>
        /// <param name="select">True to select it.</param>
        public void AddField(DeIdentificationFieldModel field, bool select)
        {
            var settings = _view.DeIdentificationSettings;
            // Equivalence is checked on the rule object built from the model, so a rule matching
            // an existing one is silently dropped.
            if (field == null || settings == null || settings.ContainsDataElement(field.GetObjectFromModel()))
            {
                return;
            }
            settings.Fields.Add(field);
            if (select)
            {
                // The tab is switched before the row is selected, so the selection lands in the
                // field grid.
                _view.SelectedTabDeIdentificationSettings = TabDeIdentificationSettings.Field;
                _view.SelectedField = field;
            }
        }

        /// <summary>
        /// Adds a data type rule, unless an equivalent one exists, and selects it.
        /// </summary>
        /// <param name="dataType">Rule.</param>
        public void AddDataType(DeIdentificationDataTypeModel dataType)
        {
            var settings = _view.DeIdentificationSettings;
            // Same equivalence check as AddField. Unlike AddField, a data type rule that is added
            // is always selected.
            if (dataType == null || settings == null || settings.ContainsDataTypeElement(dataType.GetObjectFromModel()))
            {
                return;
            }
            settings.DataTypes.Add(dataType);
            _view.SelectedTabDeIdentificationSettings = TabDeIdentificationSettings.DataType;
            _view.SelectedDataType = dataType;
        }

        #endregion

        #region Private methods

        private OpenSaveEntry AskSettingsFile(string titleKey)
        {
            string title = ResourceUtil.GetResource(_resourceManager, titleKey);
            OpenDialogResult result = _view.ShowOpenDialog(title, DocumentPackageType.DeIdentificationSettings, OpenDialogType.Simple);
            // Null when the dialog is cancelled or returns no entries; of several entries, only
            // the first is kept.
            return result != null && result.OpenEntries != null ? result.OpenEntries.FirstOrDefault() : null;
        }

        /// <summary>
        /// Reads a settings file; tells the user when it is not a de-identification rules file.
        /// </summary>
        /// <returns>The settings, or null when the file cannot be read.</returns>
        private DeIdentificationSettings LoadSettings(OpenSaveEntry entry)
        {
            // The file is read from UsableFullName, while the error text names DisplayFullName.
            DeIdentificationSettings settings = Almevan.Shared.HL7.Util.DeIdentificationSettingsUtil.LoadDeIdentificationSettings(entry.UsableFullName);
            // A null result is the only failure signal handled here; the caller receives null
            // after the error is shown.
            if (settings == null)
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationProcessControl_CannotLoadDeIdentificationRules");
                string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationProcessControl_CannotLoadDeIdentificationRules"), entry.DisplayFullName);
                _view.ShowError(new ErrorMessage(ErrorType.Error, title, message));
            }
            return settings;
        }

        /// <summary>
        /// Shows other settings, keeping the log, its messages and its specification.
        /// </summary>
        private void UseSettings(DeIdentificationSettings settings, OpenSaveEntry file)
        {
            var current = _view.DeIdentificationSettings;
            // The new model holds only the rules from settings, or null lists when there are none.
            var model = new DeIdentificationSettingsModel(settings != null ? settings.Fields : null, settings != null ? settings.DataTypes : null);
            if (current != null)
            {
                // Log context is carried over from the current model, so switching rules keeps the
                // log, its messages, specification and last split options.
                model.LibraryDocument = current.LibraryDocument;
                model.SpecificationDefinition = current.SpecificationDefinition;
                model.LogReferenceSelection = current.LogReferenceSelection;
                model.Messages = current.Messages;
                model.SegmentNames = current.SegmentNames;
                model.SplittedResultsFile = current.SplittedResultsFile;
            }
            // Set before DisplayData so that later saves target the new file, or trigger Save As
            // when it is null.
            _settingsFile = file;
            DisplayData(model);
            // Cleared after the model is displayed, so freshly opened or created rules start as
            // unchanged.
            SetSettingsChanged(false);
            // Unsaved rules are announced with an empty display name.
            DeIdentificationSource_Changed?.Invoke(this, new LogDeIdentifierEventArgs(file != null ? file.DisplayName : string.Empty, model));
        }

        private bool Save(OpenSaveEntry entry)
        {
            var settings = _view.DeIdentificationSettings;
            // With no settings there is nothing to write, and false is returned.
            if (settings == null)
            {
                return false;
            }
            // The hide call sits in finally, so the icon is removed even when serialization or the
            // library import throws. Such exceptions are not caught here and reach the caller.
            _view.ShowSavingIcon();
            try
            {
                // Only the rules are serialized; the log context of the model is not part of the
                // file.
                var toSave = new DeIdentificationSettings
                {
                    Fields = settings.GetDeIdentificationFieldObjectFromModel(),
                    DataTypes = settings.GetDeIdentificationDataTypeObjectFromModel()
                };
                // The XML is always written to the local path first; for library entries that
                // local file is then imported or used to replace the library document.
                XmlUtil.Serialize(entry.LocalFullName, toSave);
                if (entry.UseLibrary)
                {
                    object document;
                    LibraryDocument libraryDocument = DocumentLibraryUtil.Instance.ImportOrReplaceDocument(entry, out document);
                    // The document is passed on as a DocumentPackage, or as null when it is of
                    // another type.
                    UpdateDocumentPackage_Required?.Invoke(this, new UpdateDocumentPackageEventArgs(libraryDocument, document as DocumentPackage));
                }
                // The entry is recorded and the flag cleared only after the write succeeded, so a
                // failed save keeps the rules marked as changed.
                _settingsFile = entry;
                RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.DeIdentificationSettings, entry, Adapter.Instance.CurrentLibraryPath);
                SetSettingsChanged(false);
                SaveDeIdentificationSettings_Done?.Invoke(this, EventArgs.Empty);
                return true;
            }
            finally
            {
                _view.HideSavingIcon();
            }
        }

        private void SetSettingsChanged(bool changed)
        {
            // Writing the same value twice raises nothing, which keeps listeners from seeing
            // repeated enable requests.
            if (_settingsChanged != changed)
            {
                _settingsChanged = changed;
                SaveDeIdentificationSettings_EnabledChanged?.Invoke(this, new EnabledChangedEventArgs(changed));
            }
        }

        private void ShowSelectedGenerator()
        {
            Generator generator = null;
            // The generator is taken from the selected row of the active tab only; a selection on
            // the hidden tab is ignored.
            if (_view.SelectedTabDeIdentificationSettings == TabDeIdentificationSettings.Field && _view.SelectedField != null)
            {
                generator = _view.SelectedField.Generator;
            }
            else if (_view.SelectedTabDeIdentificationSettings == TabDeIdentificationSettings.DataType && _view.SelectedDataType != null)
            {
                generator = _view.SelectedDataType.Generator;
            }

            if (generator == null)
            {
                // Dropping the presenter means the next selection with a generator creates and
                // subscribes a new one.
                _view.HideGeneratorSettingsControl();
                _generatorSettingsPresenter = null;
                return;
            }

            if (_generatorSettingsPresenter == null)
            {
                // Subscribed only on creation, so repeated selections do not stack handlers on the
                // same presenter.
                _generatorSettingsPresenter = _view.ShowGeneratorSettingsControl();
                _generatorSettingsPresenter.GeneratorSettings_PropertyChanged += Generator_Changed;
            }
            // The field provider gives the generator editor the library document, the
            // specification and the segments currently listed in the view.
            var fieldProvider = new GeneratorSettingsHL7FieldProvider
            {
                LibraryDocument = _view.DeIdentificationSettings.LibraryDocument,
                SpecificationDefinition = _view.DeIdentificationSettings.SpecificationDefinition,
                BaseSegmentList = new HashSet<string>(_view.SegmentList ?? new List<string>())
            };
            // A new model wraps the generator on each selection; the earlier models keep their own
            // subscriptions.
            var generatorModel = new GeneratorModel(generator);
            _generatorSettingsPresenter.DisplayData(generatorModel, fieldProvider, EnumUtil.GetAll<VariableType>(), false, true, null);
            // Its format and preprocessors are edited on the model itself, its variables through the settings presenter.
            generatorModel.PropertyChanged += Generator_Changed;
        }

        #endregion

        #region Event handlers

        private void DeIdentificationSettings_Element_Changed(object sender, EventArgs e)
        {
            try
            {
                // Raised by the model itself when one of its field or data type rules changes.
                SetSettingsChanged(true);
                DeIdentificationSettings_Changed?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// A rule's generator was edited: the settings are changed and the preview is computed again, its values drawn
        /// anew (the preview keeps each patient's values from one preview to the next, the edited rule's too).
        /// </summary>
        private void Generator_Changed(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                SetSettingsChanged(true);
                DeIdentificationSettings_Changed?.Invoke(this, EventArgs.Empty);
                // The stored preview values are deleted before the preview is recomputed, so that
                // recomputation cannot reuse values kept from earlier previews.
                PersistentDictionary<DeIdentificationFieldGroupIdentifier, DeIdentificationValueDictionary>.DeletePersistentDictionary(PersistentDictionary<DeIdentificationFieldGroupIdentifier, DeIdentificationValueDictionary>.GetDefaultPreviewPath());
                // Unlike ordinary rule edits, generator edits recompute the preview immediately.
                ProcessDataElements();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void SplittedResultsFilePresenter_Options_Selected(object sender, SplittedResultsFileEventArgs e)
        {
            try
            {
                // The handler detaches itself first, so a dialog presenter that reports options
                // again does not start a second run.
                var presenter = sender as SplittedResultsFilePresenter;
                if (presenter != null)
                {
                    presenter.SplittedResultsFileOptions_Selected -= SplittedResultsFilePresenter_Options_Selected;
                }
                var settings = _view.DeIdentificationSettings;
                // A cancelled dialog, with no split result, leaves the previous options and
                // processor untouched.
                if (e == null || e.SplitResult == null || settings == null)
                {
                    return;
                }
                // Stored on the settings so the next DeIdentify opens the dialog with these
                // options.
                settings.SplittedResultsFile = e.SplitResult;
                // A new processor is created for each run, and all six of its events are attached
                // before the run starts.
                _processor = new DeIdentificationProcessor();
                _processor.Finished += Processor_Finished;
                _processor.Error += Processor_Error;
                _processor.Warning += Processor_Warning;
                _processor.ShowWaitIcon_Needed += Processor_ShowWaitIcon_Needed;
                _processor.HideWaitIcon_Needed += Processor_HideWaitIcon_Needed;
                _processor.Question_Asked += Processor_Question_Asked;
                _processor.StartDeIdentification(settings.LogReferenceSelection, settings, e.SplitResult);
            }
            catch (Exception ex)
            {
                // Failures while starting a run are reported as user errors rather than functional
                // ones.
                ManageException(ErrorType.User, ex);
            }
        }

        private void Processor_Finished(object sender, DeIdentificationFinishedEventArgs e)
        {
            // The handlers are detached from the stored processor, not from the sender; the
            // finished processor stays referenced.
            _processor.Finished -= Processor_Finished;
            _processor.Error -= Processor_Error;
            _processor.Warning -= Processor_Warning;
            _processor.ShowWaitIcon_Needed -= Processor_ShowWaitIcon_Needed;
            _processor.HideWaitIcon_Needed -= Processor_HideWaitIcon_Needed;
            _processor.Question_Asked -= Processor_Question_Asked;
            // The finished arguments are passed on as plain EventArgs.
            Messages_DeIdentified?.Invoke(this, e);
        }

        private void Processor_Error(object sender, ShowErrorEventArgs e)
        {
            _view.ShowError(e.ErrorMessage);
        }

        private void Processor_Warning(object sender, ShowWarningEventArgs e)
        {
            _view.ShowWarning(e.WarningMessage);
        }

        private void Processor_ShowWaitIcon_Needed(object sender, ShowWaitIconEventArgs e)
        {
            _view.ShowWaitIcon(e.Message);
        }

        private void Processor_HideWaitIcon_Needed(object sender, EventArgs e)
        {
            _view.HideWaitIcon();
        }

        private void Processor_Question_Asked(object sender, ShowQuestionEventArgs e)
        {
            // The view's answer is written back into the arguments, through which the processor
            // receives it.
            e.Result = _view.ShowQuestion(e.QuestionMessage);
        }

        private void View_DeIdentificationSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            // Only the first dropped entry is opened, and it goes through the normal close prompt.
            if (e != null && e.ContainsOpenEntry)
            {
                OpenDeIdentificationSettings(e.OpenEntries.First());
            }
        }

        private void View_Field_Add_Clicked(object sender, EventArgs e)
        {
            var settings = _view.DeIdentificationSettings;
            if (settings != null)
            {
                // The proposed name uses the count of existing rules plus one, so with two rules
                // NEW_NAME_FORMAT receives 3; GetAvailableFieldName then makes the name unique.
                // The segment defaults to the first listed segment, or null when the list is
                // empty.
                var field = new DeIdentificationFieldModel
                {
                    Name = settings.GetAvailableFieldName(string.Format(DeIdentificationFieldBase.NEW_NAME_FORMAT, settings.Fields.Count + 1)),
                    Segment = _view.SegmentList != null ? _view.SegmentList.FirstOrDefault() : string.Empty,
                    Field = "1"
                };
                // Unlike AddField, no equivalence check is made and the tab is not switched.
                settings.Fields.Add(field);
                _view.SelectedField = field;
            }
        }

        private void View_Data_Changed(object sender, EventArgs e)
        {
            // Shared by both grids; a cell edit marks the rules as changed but does not recompute
            // the preview.
            try
            {
                SetSettingsChanged(true);
                DeIdentificationSettings_Changed?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void View_Field_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            // Sets the same Enabled value on every field rule, including rules that already have
            // it.
            foreach (var field in _view.DeIdentificationSettings.Fields)
            {
                field.Enabled = e.IsChecked;
            }
        }

        private void View_Field_Delete_Clicked(object sender, ObjectEventArgs e)
        {
            // Objects that are not field rules are ignored.
            var field = e.Object as DeIdentificationFieldModel;
            if (field != null)
            {
                _view.DeIdentificationSettings.Fields.Remove(field);
            }
        }

        private void View_Field_DeleteAll_Clicked(object sender, EventArgs e)
        {
            // Removes every field rule without asking for confirmation.
            _view.DeIdentificationSettings.Fields.Clear();
        }

        private void View_DataType_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            foreach (var dataType in _view.DeIdentificationSettings.DataTypes)
            {
                dataType.Enabled = e.IsChecked;
            }
        }

        private void View_DataType_Delete_Clicked(object sender, ObjectEventArgs e)
        {
            // Objects that are not data type rules are ignored.
            var dataType = e.Object as DeIdentificationDataTypeModel;
            if (dataType != null)
            {
                _view.DeIdentificationSettings.DataTypes.Remove(dataType);
            }
        }

        private void View_DataType_DeleteAll_Clicked(object sender, EventArgs e)
        {
            _view.DeIdentificationSettings.DataTypes.Clear();
        }

        private void View_Selection_Changed(object sender, EventArgs e)
        {
            // Called for tab changes and, through View_Row_SelectionChanged, for row changes in
            // either grid.
            try
            {
                ShowSelectedGenerator();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void View_Row_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            // Passes the row arguments through as plain EventArgs, so the same generator refresh
            // runs.
            View_Selection_Changed(sender, e);
        }

        private void View_Preview_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from a preview requested by the user are reported as user errors.
                ProcessDataElements();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        private void View_DeIdentify_Clicked(object sender, EventArgs e)
        {
            try
            {
                DeIdentify();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        private void View_LoadingCancel_Clicked(object sender, EventArgs e)
        {
            // Does nothing until a full-log run has been started at least once.
            if (_processor != null)
            {
                _processor.StopDeIdentifying();
            }
        }

        private void View_SetReferenceProfile_Clicked(object sender, EventArgs e)
        {
            SetReferenceProfile_Clicked?.Invoke(this, e);
        }

        /// <summary>
        /// Right click in the field rules: copy the rule, import or export the settings.
        /// </summary>
        private void View_Field_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                // The copy entry, in group 0, is offered only when the right click hit a row. The
                // import and export entries, in group 1, are always added.
                if (e.DataBoundItem != null)
                {
                    string copyField = ResourceUtil.GetResource(_resourceManager, "lblLogDataElementControl_MenuEntry_CopyField");
                    e.Actions.Add(new MenuEntry { DisplayName = copyField, GroupID = 0, Value = e.DataBoundItem, EventHandler = CopyField });
                }
                AddSettingsActions(e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Right click in the data type rules: copy the rule, import or export the settings.
        /// </summary>
        private void View_DataType_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                if (e.DataBoundItem != null)
                {
                    string copyDataType = ResourceUtil.GetResource(_resourceManager, "lblLogDataElementControl_MenuEntry_CopyDataType");
                    e.Actions.Add(new MenuEntry { DisplayName = copyDataType, GroupID = 0, Value = e.DataBoundItem, EventHandler = CopyDataType });
                }
                AddSettingsActions(e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void AddSettingsActions(GridViewActionsNeededEventArgs e)
        {
            string import = ResourceUtil.GetResource(_resourceManager, "lblLogDataElementControl_MenuEntry_ImportDeIdentificationSettings");
            e.Actions.Add(new MenuEntry { DisplayName = import, GroupID = 1, EventHandler = args => ImportDeIdentificationSettings() });
            string export = ResourceUtil.GetResource(_resourceManager, "lblLogDataElementControl_MenuEntry_ExportDeIdentificationSettings");
            // Export runs Save As, so afterwards the exported file becomes the current settings
            // file and a new source is announced.
            e.Actions.Add(new MenuEntry { DisplayName = export, GroupID = 1, EventHandler = args => SaveAsDeIdentificationSettings() });
        }

        /// <summary>
        /// Adds a copy of a field rule, with its own generator and a name of its own, and selects it.
        /// </summary>
        private void CopyField(MenuEntryEventArgs e)
        {
            var field = e.MenuEntry.Value as DeIdentificationFieldModel;
            var settings = _view.DeIdentificationSettings;
            if (field != null && settings != null)
            {
                // The copy is built from the rule object rather than from the model being edited.
                DeIdentificationField rule = field.GetObjectFromModel();
                // The generator is rebuilt from the original's, so editing the copy's generator
                // does not change the original rule.
                rule.Generator = new Generator(rule.Generator, true);
                // No equivalence check is made, so the copy is added even though it matches the
                // original; only its name is made unique.
                var copy = new DeIdentificationFieldModel(rule) { Name = settings.GetAvailableFieldName(field.Name) };
                settings.Fields.Add(copy);
                _view.SelectedField = copy;
            }
        }

        /// <summary>
        /// Adds a copy of a data type rule, with its own generator, and selects it.
        /// </summary>
        private void CopyDataType(MenuEntryEventArgs e)
        {
            var dataType = e.MenuEntry.Value as DeIdentificationDataTypeModel;
            var settings = _view.DeIdentificationSettings;
            if (dataType != null && settings != null)
            {
                DeIdentificationDataType rule = dataType.GetObjectFromModel();
                // Same generator handling as CopyField; data type rules carry no name, so the copy
                // differs from the original only by being a separate object.
                rule.Generator = new Generator(rule.Generator, true);
                var copy = new DeIdentificationDataTypeModel(rule);
                settings.DataTypes.Add(copy);
                _view.SelectedDataType = copy;
            }
        }

        #endregion
    }
}
