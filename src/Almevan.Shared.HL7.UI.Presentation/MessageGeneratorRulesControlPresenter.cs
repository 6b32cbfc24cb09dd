/*
 * Connects a message generator rules view to its rules data. It turns stored rules into an
 * editable model, attaches the reference specification definition, and lets the user add, copy and
 * delete field and data type generator rules. It also opens and saves rules as XML files and
 * builds context-menu actions for a selected message position. Every operation reads and writes
 * the one model held in the view's MessageGeneratorRules property, so RegisterView has to run
 * before the other public methods. A generator settings sub-presenter is created lazily while the
 * settings control is shown and dropped when it is hidden. Tab changes, selection changes and list
 * edits all lead into RefreshGeneratorSettingsControl.
 */
using Almevan.ServerAdapter;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using static Almevan.Shared.UI.Presentation.GeneratorSettingsControlPresenter;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter for the rules editor; view registration, ManageException and ShowError come from
    /// PresenterBase.
    /// </summary>
    public class MessageGeneratorRulesControlPresenter : PresenterBase
    {
        #region Fields

        /// <summary>
        /// Set only after the base class reports a successful registration; most members use it
        /// without a null check, so they depend on RegisterView having run.
        /// </summary>
        private IMessageGeneratorRulesControlView _view;
        /// <summary>
        /// Source of every dialog title, menu label and message text, looked up by resource key
        /// through ResourceUtil.
        /// </summary>
        private ResourceManager _resourceManager;

        /// <summary>
        /// Sub-presenter handed back by the view when the settings control is shown; null while the
        /// control is hidden, and recreated on the next show.
        /// </summary>
        private GeneratorSettingsHL7ControlPresenter _generatorSettingsPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Relays the view's set-reference-profile click to whoever subscribes to this presenter,
        /// passing the same event args.
        /// </summary>
        public event EventHandler<EventArgs> SetReferenceProfile_Clicked;
        /// <summary>
        /// Raised with empty args after DisplayData swaps in a new model, and with the
        /// ListChangedEventArgs on each change of the model's generator list.
        /// </summary>
        public event EventHandler<EventArgs> Generator_AddedOrRemoved;

        #endregion

        #region Methods : MessageGeneratorRulesControlPresenter Members

        /// <summary>
        /// Registers with the base class first and subscribes to view events only if that
        /// succeeded; a failure is reported as a critical error instead of being thrown.
        /// </summary>
        public void RegisterView(IMessageGeneratorRulesControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    // Tab changes and both grids' selection changes end in
                    // RefreshGeneratorSettingsControl, because the settings control follows the
                    // selected tab and row.
                    _view.SelectedTab_Changed += View_SelectedTab_Changed;
                    _view.SetReferenceProfile_Clicked += View_SetReferenceProfile_Clicked;

                    _view.MessageGeneratorRules_DragDrop += View_MessageGeneratorRules_DragDrop;

                    _view.Fields_ActionNeeded += View_Fields_ActionNeeded;
                    _view.Fields_AddClicked += View_Fields_AddClicked;
                    _view.Fields_DeleteAllClicked += View_Fields_DeleteAllClicked;
                    _view.Fields_SelectionChanged += View_Fields_SelectionChanged;
                    _view.Field_DeleteClicked += View_Field_DeleteClicked;

                    _view.DataTypes_ActionNeeded += View_DataTypes_ActionNeeded;
                    _view.DataTypes_AddClicked += View_DataTypes_AddClicked;
                    _view.DataTypes_DeleteAllClicked += View_DataTypes_DeleteAllClicked;
                    _view.DataTypes_SelectionChanged += View_DataTypes_SelectionChanged;
                    _view.DataType_DeleteClicked += View_DataType_DeleteClicked;
                }
            }
            catch (Exception e)
            {
                this.ManageException(ErrorType.CriticalError, e);
            }
        }

        /// <summary>
        /// Detaches the view handlers listed below and the list-change handler that DisplayData put
        /// on the current model; any exception here is swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.SelectedTab_Changed -= View_SelectedTab_Changed;
                    _view.SetReferenceProfile_Clicked -= View_SetReferenceProfile_Clicked;

                    _view.MessageGeneratorRules_DragDrop -= View_MessageGeneratorRules_DragDrop;

                    _view.Fields_AddClicked -= View_Fields_AddClicked;
                    _view.Fields_DeleteAllClicked -= View_Fields_DeleteAllClicked;
                    _view.Fields_SelectionChanged -= View_Fields_SelectionChanged;
                    _view.Field_DeleteClicked -= View_Field_DeleteClicked;

                    _view.DataTypes_AddClicked -= View_DataTypes_AddClicked;
                    _view.DataTypes_DeleteAllClicked -= View_DataTypes_DeleteAllClicked;
                    _view.DataTypes_SelectionChanged -= View_DataTypes_SelectionChanged;
                    _view.DataType_DeleteClicked -= View_DataType_DeleteClicked;

                    // The model is null until DisplayData has run at least once.
                    if (_view.MessageGeneratorRules != null)
                        _view.MessageGeneratorRules.Generators_ListChanged -= MessageGeneratorRules_Generators_ListChanged;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Converts stored rules into the view model, attaches the reference specification,
        /// replaces the view's model, then refreshes the settings control and raises
        /// Generator_AddedOrRemoved; the loading icon is hidden in finally even when a step throws.
        /// </summary>
        public void DisplayData(MessageGeneratorRules rules)
        {
            try
            {
                _view.ShowLoadingIcon(true);

                var message = MessageGeneratorRulesModel.FromMessageGeneratorRules(rules);

                // The specification is loaded again on every display; segment lists, data type
                // lists and the data type tab's availability all depend on it.
                message.SpecificationDefinition = SpecificationDefinitionUtil.LoadReferenceSpecificationDefinition();

                // Unhooks the outgoing model first so a replaced model no longer forwards its list
                // changes to Generator_AddedOrRemoved.
                if (_view.MessageGeneratorRules != null)
                    _view.MessageGeneratorRules.Generators_ListChanged -= MessageGeneratorRules_Generators_ListChanged;

                _view.MessageGeneratorRules = message;
                _view.MessageGeneratorRules.Generators_ListChanged += MessageGeneratorRules_Generators_ListChanged;

                // Refreshes before raising the event so the settings control already matches the
                // new model, e.g. hidden when it has no field rules.
                RefreshGeneratorSettingsControl();
                OnGenerator_AddedOrRemoved(EventArgs.Empty);
            }
            catch (Exception e)
            {
                ManageException(e);
            }
            finally
            {
                _view.HideLoadingIcon();
            }
        }

        /// <summary>
        /// Returns distinct segment names in sorted order, made of the specification's segment keys
        /// plus every segment used by an existing field rule. Example: keys {PID, MSH} and one rule
        /// on ZXY give [MSH, PID, ZXY]. If reading fails, the error is reported and whatever was
        /// collected so far is still returned.
        /// </summary>
        public List<string> GetSegmentList()
        {
            HashSet<string> segments = new HashSet<string>();

            try
            {
                if (_view.MessageGeneratorRules.SpecificationDefinition != null)
                    segments = new HashSet<string>(_view.MessageGeneratorRules.SpecificationDefinition.Segments.Keys);

                foreach (FieldGeneratorModel fieldGenerator in _view.MessageGeneratorRules.Fields)
                    segments.Add(fieldGenerator.Segment);
            }
            catch (Exception e)
            {
                ManageException(e);
            }

            return segments.OrderBy(x => x).ToList();
        }

        /// <summary>
        /// Same approach as GetSegmentList, but seeded from the keys of the specification's Fields
        /// collection and extended with the DataType of each data type rule.
        /// </summary>
        public List<string> GetDataTypeList()
        {
            HashSet<string> dataTypes = new HashSet<string>();

            try
            {
                if (_view.MessageGeneratorRules.SpecificationDefinition != null)
                    dataTypes = new HashSet<string>(_view.MessageGeneratorRules.SpecificationDefinition.Fields.Keys);

                foreach (DataTypeGeneratorModel dataTypeGenerator in _view.MessageGeneratorRules.DataTypes)
                    dataTypes.Add(dataTypeGenerator.DataType);
            }
            catch (Exception e)
            {
                ManageException(e);
            }

            return dataTypes.OrderBy(x => x).ToList();
        }

        /// <summary>
        /// Shows the open dialog with a localized title; a null result means the user cancelled and
        /// nothing is loaded.
        /// </summary>
        public void OpenMessageGeneratorRules()
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGeneratorRulesOpenMessageGeneratorRules");

                var dialogResult = _view.ShowOpenDialog(title, DocumentPackageType.MessageGeneratorRules, OpenDialogType.AvailableLocations);

                if (dialogResult != null)
                    OpenMessageGeneratorRules(dialogResult.OpenEntry);
            }
            catch (Exception e)
            {
                ManageException(ErrorType.CriticalError, e);
            }
        }

        /// <summary>
        /// Deserializes the XML at the entry's local path, displays it, then records it in the
        /// recent files list against the current library path; a null entry is ignored, and a
        /// failed read is reported before the recent list is touched.
        /// </summary>
        public void OpenMessageGeneratorRules(OpenSaveEntry openEntry)
        {
            try
            {
                if (openEntry != null)
                {
                    var generatorRules = XmlUtil.Deserialize<MessageGeneratorRules>(openEntry.LocalFullName);

                    DisplayData(generatorRules);
                    RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.MessageGeneratorRules, openEntry, Adapter.Instance.CurrentLibraryPath);
                }
            }
            catch (Exception e)
            {
                ManageException(ErrorType.CriticalError, e);
            }
        }

        /// <summary>
        /// The outer try covers the dialog step. The inner try covers writing, so the saving icon
        /// is always hidden in finally; a GenericException is shown as an ordinary error with its
        /// own title and message, and anything else as a critical error.
        /// </summary>
        public void SaveMessageGeneratorRules()
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGeneratorRulesSaveMessageGeneratorRules");
                string fileName = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRulesSaveMessageGeneratorRulesNewFileName");

                var dialogResult = _view.ShowSaveDialog(title, DocumentPackageType.MessageGeneratorRules);

                if (dialogResult != null && dialogResult.SaveEntry != null)
                {
                    try
                    {
                        _view.ShowSavingIcon();

                        // Uses the parameterless conversion, unlike
                        // GetEnabledMessageGeneratorRules, which passes true.
                        var generatorRules = _view.MessageGeneratorRules.ToMessageGeneratorRules();
                        XmlUtil.Serialize<MessageGeneratorRules>(dialogResult.LocalFullName, generatorRules);

                        // Imports the saved file into the document library, or replaces it there,
                        // only when the dialog chose a library location.
                        if (dialogResult.UseLibrary)
                            DocumentLibraryUtil.Instance.ImportOrReplaceDocument(dialogResult.SaveEntry);

                        // Reached only if serialization succeeded, so a failed write never appears
                        // in the recent files list.
                        RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.MessageGeneratorRules, dialogResult.SaveEntry, Adapter.Instance.CurrentLibraryPath);
                    }
                    catch (GenericException e)
                    {
                        ManageException(ErrorType.Error, e.Title, e.Message, e);
                    }
                    catch (Exception e)
                    {
                        ManageException(ErrorType.CriticalError, e);
                    }
                    finally
                    {
                        _view.HideSavingIcon();
                    }
                }
            }
            catch (Exception e)
            {
                ManageException(ErrorType.CriticalError, e);
            }
        }

        /// <summary>
        /// Checks for duplicate positions before converting. A duplicate raises GenericException,
        /// which is shown as a warning, and the method returns null, as it also does after any
        /// other failure; callers must handle null.
        /// </summary>
        public MessageGeneratorRules GetEnabledMessageGeneratorRules()
        {
            try
            {
                this.CheckDuplicatedRules();

                return _view.MessageGeneratorRules.ToMessageGeneratorRules(true);
            }
            catch (GenericException e)
            {
                _view.ShowWarning(new WarningMessage(e.Title, e.Message));
            }
            catch (Exception e)
            {
                ManageException(ErrorType.CriticalError, e);
            }

            return null;
        }

        /// <summary>
        /// Builds context-menu entries for a selected message position: a field generator entry
        /// when the selection has a segment and a field number, and a data type entry when it has a
        /// field definition. Each entry carries a prebuilt rule as its Value, and the rule joins
        /// the model only when the entry is clicked.
        /// </summary>
        public void AddGeneratorsActions(MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                if (e.MessageSelection != null && e.MessageSelection.HL7Field != null)
                {
                    HL7Field hl7Field = e.MessageSelection.HL7Field;

                    if (!string.IsNullOrEmpty(hl7Field.Segment))
                    {
                        if (hl7Field.Field.HasValue)
                        {
                            FieldGeneratorModel newField = this.CreateNewField();
                            newField.Segment = hl7Field.Segment;
                            // Missing repetitions become -1, missing component and subcomponent
                            // become 0. Example: a selection with segment PID, field 3 and nothing
                            // else gives SegmentRepetitionValue -1, FieldValue 3,
                            // FieldRepetitionValue -1, ComponentValue 0, SubComponentValue 0.
                            newField.SegmentRepetitionValue = hl7Field.SegmentRepetition ?? -1;
                            newField.FieldValue = hl7Field.Field.Value;
                            newField.FieldRepetitionValue = hl7Field.FieldRepetition ?? -1;
                            newField.ComponentValue = hl7Field.Component ?? 0;
                            newField.SubComponentValue = hl7Field.SubComponent ?? 0;

                            // The menu label is the localized text formatted with the selection's
                            // Position.
                            string menuEntryDisplayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRulesMenuEntryAddFieldGenerator"), e.MessageSelection.Position);
                            e.Actions.Add(new MenuEntry() { DisplayName = menuEntryDisplayName, GroupID = 0, Value = newField, EventHandler = this.AddFieldGenerator });
                        }
                    }

                    if (e.MessageSelection.FieldDefinition != null)
                    {
                        DataTypeGeneratorModel newDataType = this.CreateNewDataType();

                        // With both a component definition and a subcomponent, the rule targets
                        // the component's data type and the subcomponent number; otherwise it
                        // targets the field's data type, plus the component number when a
                        // component is selected. Example: component type X with subcomponent 2
                        // gives DataType X, ComponentValue 2.
                        if (e.MessageSelection.ComponentDefinition != null && e.MessageSelection.SubComponent != null)
                        {
                            newDataType.DataType = e.MessageSelection.ComponentDefinition.DataType;
                            newDataType.ComponentValue = e.MessageSelection.SubComponent.Value;
                        }
                        else
                        {
                            if (e.MessageSelection.Component != null)
                            {
                                newDataType.DataType = e.MessageSelection.FieldDefinition.DataType;
                                newDataType.ComponentValue = e.MessageSelection.Component.Value;
                            }
                            else
                                newDataType.DataType = e.MessageSelection.FieldDefinition.DataType;
                        }

                        // The label is the data type alone, or with ".n" when ComponentValue is
                        // above 0: type XPN with component 1 shows "XPN.1", and a value of 0 or
                        // below shows just "XPN".
                        string display = newDataType.DataType;

                        if (newDataType.ComponentValue > 0)
                            display += ("." + newDataType.ComponentValue.ToString());

                        string menuEntryDisplayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRulesMenuEntryAddDataTypeGenerator"), display);
                        e.Actions.Add(new MenuEntry() { DisplayName = menuEntryDisplayName, GroupID = 0, Value = newDataType, EventHandler = this.AddDataTypeGenerator });
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Swaps a freshly loaded reference specification into the current model and redraws the
        /// grids so lookups use it; the settings control is not refreshed here.
        /// </summary>
        public void RefreshSpecificationDefinition()
        {
            try
            {
                _view.MessageGeneratorRules.SpecificationDefinition = SpecificationDefinitionUtil.LoadReferenceSpecificationDefinition();

                _view.RefreshGrids();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }
        #endregion

        #region Methods : Events

        /// <summary>
        /// Which generator the settings control shows depends on the active tab, so a tab switch
        /// reruns the refresh.
        /// </summary>
        private void View_SelectedTab_Changed(object sender, EventArgs e)
        {
            try
            {
                this.RefreshGeneratorSettingsControl();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Forwards the click through OnSetReferenceProfile_Clicked, which fires only when
        /// something subscribed.
        /// </summary>
        private void View_SetReferenceProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.OnSetReferenceProfile_Clicked(e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Opens only the first dropped entry; drops without an open entry are ignored.
        /// </summary>
        private void View_MessageGeneratorRules_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                if (e.ContainsOpenEntry)
                    OpenMessageGeneratorRules(e.OpenEntries.FirstOrDefault());
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Builds the fields grid menu: a copy entry in group 0 only when a row item is bound to
        /// the event, then open and save entries in group 1 every time.
        /// </summary>
        private void View_Fields_ActionNeeded(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                string menuEntryDisplayName = string.Empty;

                if (e.DataBoundItem != null)
                {
                    menuEntryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRulesMenuEntryCopyField");
                    e.Actions.Add(new MenuEntry() { DisplayName = menuEntryDisplayName, GroupID = 0, Value = e.DataBoundItem, EventHandler = this.CopyField }); 
                }

                menuEntryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRuleMenuEntryOpenMessageGeneratorRules");
                e.Actions.Add(new MenuEntry() { DisplayName = menuEntryDisplayName, GroupID = 1, EventHandler = this.OpenMessageGeneratorRules });

                menuEntryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRuleMenuEntrySaveMessageGeneratorRules");
                e.Actions.Add(new MenuEntry() { DisplayName = menuEntryDisplayName, GroupID = 1, EventHandler = this.SaveMessageGeneratorRules });
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Appends a rule with CreateNewField's defaults, so it starts on the alphabetically first
        /// available segment.
        /// </summary>
        private void View_Fields_AddClicked(object sender, EventArgs e)
        {
            try
            {
                FieldGeneratorModel newField = this.CreateNewField();
                _view.MessageGeneratorRules.Fields.Add(newField);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        private void View_Fields_DeleteAllClicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGeneratorRulesConfirmDeleteAllFields");
                string message = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRulesConfirmDeleteAllFields");

                // Asks for confirmation only when there are two or more rules; with zero or one
                // rule the list is cleared at once.
                if (_view.MessageGeneratorRules.Fields.Count < 2 || _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == System.Windows.Forms.DialogResult.Yes)
                {
                    _view.MessageGeneratorRules.Fields.Clear();
                    // Refreshes so the settings control is hidden now that the field list is
                    // empty.
                    this.RefreshGeneratorSettingsControl();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// A different row may hold a generator with or without variables, so the settings control
        /// is re-evaluated.
        /// </summary>
        private void View_Fields_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                this.RefreshGeneratorSettingsControl();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Ignores empty event args; after removing the rule by reference, refreshes only when the
        /// list became empty, which hides the settings control.
        /// </summary>
        private void View_Field_DeleteClicked(object sender, ObjectEventArgs<FieldGeneratorModel> e)
        {
            try
            {
                if (!e.IsNullOrEmpty())
                {
                    _view.MessageGeneratorRules.Fields.Remove(e.Object);

                    if (_view.MessageGeneratorRules.Fields.IsEmpty())
                        this.RefreshGeneratorSettingsControl();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Same menu layout as the fields grid, with the copy entry bound to CopyDataType.
        /// </summary>
        private void View_DataTypes_ActionNeeded(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                string menuEntryDisplayName = string.Empty;

                if (e.DataBoundItem != null)
                {
                    menuEntryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRulesMenuEntryCopyDataType");
                    e.Actions.Add(new MenuEntry() { DisplayName = menuEntryDisplayName, GroupID = 0, Value = e.DataBoundItem, EventHandler = this.CopyDataType });
                }

                menuEntryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRuleMenuEntryOpenMessageGeneratorRules");
                e.Actions.Add(new MenuEntry() { DisplayName = menuEntryDisplayName, GroupID = 1, EventHandler = this.OpenMessageGeneratorRules });

                menuEntryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRuleMenuEntrySaveMessageGeneratorRules");
                e.Actions.Add(new MenuEntry() { DisplayName = menuEntryDisplayName, GroupID = 1, EventHandler = this.SaveMessageGeneratorRules });
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Appends a rule with CreateNewDataType's defaults, i.e. the alphabetically first known
        /// data type.
        /// </summary>
        private void View_DataTypes_AddClicked(object sender, EventArgs e)
        {
            try
            {
                DataTypeGeneratorModel newDataType = this.CreateNewDataType();
                _view.MessageGeneratorRules.DataTypes.Add(newDataType);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Same confirmation rule as for fields: fewer than two rules are cleared without asking.
        /// </summary>
        private void View_DataTypes_DeleteAllClicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGeneratorRulesConfirmDeleteAllDataTypes");
                string message = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRulesConfirmDeleteAllDataTypes");

                if (_view.MessageGeneratorRules.DataTypes.Count < 2 || _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == System.Windows.Forms.DialogResult.Yes)
                {
                    _view.MessageGeneratorRules.DataTypes.Clear();
                    this.RefreshGeneratorSettingsControl();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        private void View_DataTypes_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                this.RefreshGeneratorSettingsControl();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Same removal flow as for fields, applied to the data type list.
        /// </summary>
        private void View_DataType_DeleteClicked(object sender, ObjectEventArgs<DataTypeGeneratorModel> e)
        {
            try
            {
                if (!e.IsNullOrEmpty())
                {
                    _view.MessageGeneratorRules.DataTypes.Remove(e.Object);

                    if (_view.MessageGeneratorRules.DataTypes.IsEmpty())
                        this.RefreshGeneratorSettingsControl();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Forwards every list change the model reports, not only additions and removals, as
        /// Generator_AddedOrRemoved.
        /// </summary>
        private void MessageGeneratorRules_Generators_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                OnGenerator_AddedOrRemoved(e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        private void GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e) {
        }

        /// <summary>
        /// Appends the result of Copy() on the clicked row's rule to the end of the field list; a
        /// Value of any other type is ignored.
        /// </summary>
        private void CopyField(MenuEntryEventArgs e)
        {
            try
            {
                FieldGeneratorModel model = e.MenuEntry.Value as FieldGeneratorModel;

                if (model != null)
                {
                    FieldGeneratorModel newModel = model.Copy();

                    _view.MessageGeneratorRules.Fields.Add(newModel);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Same as CopyField, for data type rules.
        /// </summary>
        private void CopyDataType(MenuEntryEventArgs e)
        {
            try
            {
                DataTypeGeneratorModel model = e.MenuEntry.Value as DataTypeGeneratorModel;

                if (model != null)
                {
                    DataTypeGeneratorModel newModel = model.Copy();

                    _view.MessageGeneratorRules.DataTypes.Add(newModel);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Adapts the menu-callback signature to the parameterless public open method.
        /// </summary>
        private void OpenMessageGeneratorRules(MenuEntryEventArgs e)
        {
            try
            {
                this.OpenMessageGeneratorRules();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Adapts the menu-callback signature to the parameterless public save method.
        /// </summary>
        private void SaveMessageGeneratorRules(MenuEntryEventArgs e)
        {
            try
            {
                this.SaveMessageGeneratorRules();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Switches to the field tab; if a rule with the same Position already exists, that rule is
        /// selected instead of a second one being added, so the rule set does not pick up a
        /// duplicate that CheckDuplicatedRules would later reject.
        /// </summary>
        private void AddFieldGenerator(MenuEntryEventArgs e)
        {
            try
            {
                FieldGeneratorModel newField = e.MenuEntry.Value as FieldGeneratorModel;

                if (newField != null)
                {
                    _view.SelectedTab = TabMessageGenerationRules.Field;

                    // Position is a string (CheckDuplicatedRules collects it into a List<string>),
                    // so == compares values.
                    FieldGeneratorModel existingField = _view.MessageGeneratorRules.Fields.FirstOrDefault(x => x.Position == newField.Position);

                    if (existingField != null)
                        _view.SelectedFieldGenerator = existingField;
                    else
                        _view.MessageGeneratorRules.Fields.Add(newField);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Same flow as AddFieldGenerator, on the data type tab and list.
        /// </summary>
        private void AddDataTypeGenerator(MenuEntryEventArgs e)
        {
            try
            {
                DataTypeGeneratorModel newDataType = e.MenuEntry.Value as DataTypeGeneratorModel;

                if (newDataType != null)
                {
                    _view.SelectedTab = TabMessageGenerationRules.DataType;

                    DataTypeGeneratorModel existingDataType = _view.MessageGeneratorRules.DataTypes.FirstOrDefault(x => x.Position == newDataType.Position);

                    if (existingDataType != null)
                        _view.SelectedDataTypeGenerator = existingDataType;
                    else
                        _view.MessageGeneratorRules.DataTypes.Add(newDataType);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CriticalError, ex);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Invokes only when there are subscribers, so raising with no listeners does nothing.
        /// </summary>
        protected void OnSetReferenceProfile_Clicked(EventArgs e)
        {
            if (this.SetReferenceProfile_Clicked != null)
                this.SetReferenceProfile_Clicked.Invoke(this, e);
        }

        protected void OnGenerator_AddedOrRemoved(EventArgs e)
        {
            if (this.Generator_AddedOrRemoved != null)
                this.Generator_AddedOrRemoved.Invoke(this, e);
        }

        /// <summary>
        /// Decides whether the generator settings control is shown for the selected rule, and first
        /// re-enters itself through the view when the call is on another thread. On the field tab
        /// the control is hidden when there is no model or no field rule. On the data type tab it
        /// is also hidden when no specification is loaded, and the data type controls are enabled
        /// only when one is loaded.
        /// </summary>
        private void RefreshGeneratorSettingsControl()
        {
            try
            {
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(this.RefreshGeneratorSettingsControl);

                    return;
                }

                // Any tab value other than Field or DataType leaves this false, so the method goes
                // on to the second switch.
                var showControl = false;

                switch (_view.SelectedTab)
                {
                    case TabMessageGenerationRules.Field:
                        showControl = _view.MessageGeneratorRules == null || _view.MessageGeneratorRules.Fields.Count == 0;
                        break;

                    case TabMessageGenerationRules.DataType:
                        bool specificationAvailable = _view.MessageGeneratorRules != null && _view.MessageGeneratorRules.SpecificationDefinition != null;

                        showControl = _view.MessageGeneratorRules == null || _view.MessageGeneratorRules.DataTypes.Count == 0 || !specificationAvailable;
                        _view.SetDataTypesControlAvailability(specificationAvailable);
                        break;
                }

                if (showControl)
                {
                    // Hiding also drops the sub-presenter and its handler, so the next show asks
                    // the view for a fresh one.
                    _view.HideGeneratorSettingsControl();

                    if (_generatorSettingsPresenter != null)
                    {
                        _generatorSettingsPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                        _generatorSettingsPresenter = null;
                    }

                    return;
                }

                // Built before the second switch; the provider carries the current specification
                // and segment list into the settings control.
                GeneratorSettingsHL7FieldProvider fieldProvider = this.GetGeneratorSettingsHL7FieldProvider();

                switch (_view.SelectedTab)
                {
                    case TabMessageGenerationRules.Field:

                        // Shown only when the selected generator contains a variable; otherwise
                        // the control is left as it was, neither shown nor hidden.
                        if (_view.SelectedFieldGenerator != null && _view.SelectedFieldGenerator.Generator.ContainsVariable)
                        {
                            this.ShowGeneratorSettingsControl();
                            _generatorSettingsPresenter.DisplayData(_view.SelectedFieldGenerator.Generator, fieldProvider, EnumUtil.GetAll<VariableType>(), true, false, null);
                        }

                        break;

                    case TabMessageGenerationRules.DataType:

                        if (_view.SelectedDataTypeGenerator != null && _view.SelectedDataTypeGenerator.Generator.ContainsVariable)
                        {
                            this.ShowGeneratorSettingsControl();
                            // Differs from the field-tab call only in the fourth argument, false
                            // here and true there.
                            _generatorSettingsPresenter.DisplayData(_view.SelectedDataTypeGenerator.Generator, fieldProvider, EnumUtil.GetAll<VariableType>(), false, false, null);
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // Reported through ShowError rather than ManageException.
                ShowError(ErrorType.CriticalError, ex);
            }
        }

        /// <summary>
        /// Asks the view for the control only once and reuses the returned sub-presenter while it
        /// stays visible.
        /// </summary>
        private void ShowGeneratorSettingsControl()
        {
            if (_generatorSettingsPresenter == null)
            {
                _generatorSettingsPresenter = _view.ShowGeneratorSettingsControl();
                _generatorSettingsPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
            }
        }

        /// <summary>
        /// With no model, the provider keeps its default specification and segment list; otherwise
        /// both come from the current model, via GetSegmentList for the segments.
        /// </summary>
        private GeneratorSettingsHL7FieldProvider GetGeneratorSettingsHL7FieldProvider()
        {
            GeneratorSettingsHL7FieldProvider fieldProvider = new GeneratorSettingsHL7FieldProvider();

            if (_view.MessageGeneratorRules != null)
            {
                fieldProvider.SpecificationDefinition = _view.MessageGeneratorRules.SpecificationDefinition;
                fieldProvider.BaseSegmentList = new HashSet<string>(this.GetSegmentList());
            }

            return fieldProvider;
        }

        /// <summary>
        /// A new field rule is enabled, gets a new generator, and takes the alphabetically first
        /// segment; e.g. [MSH, PID] gives MSH, and an empty list gives null.
        /// </summary>
        private FieldGeneratorModel CreateNewField()
        {
            return new FieldGeneratorModel() { Enabled = true, Segment = this.GetSegmentList().FirstOrDefault(), Generator = new GeneratorModel(Shared.Generator.CreateNew()) };
        }

        /// <summary>
        /// A new data type rule is enabled, gets a new generator, and takes the first entry of
        /// GetDataTypeList, or null when that list is empty.
        /// </summary>
        private DataTypeGeneratorModel CreateNewDataType()
        {
            return new DataTypeGeneratorModel() { Enabled = true, DataType = this.GetDataTypeList().FirstOrDefault(), Generator = new GeneratorModel(Shared.Generator.CreateNew()) };
        }

        /// <summary>
        /// Groups field rules and data type rules separately by Position and collects each Position
        /// used by more than one rule. If any are found, throws a GenericException whose text is a
        /// localized header plus one line per non-empty category. Example: field positions A, A, B,
        /// B, C give "A, B" on the field line.
        /// </summary>
        private void CheckDuplicatedRules()
        {
            List<string> duplicatedFieldPositions = (from fieldGenerator in _view.MessageGeneratorRules.Fields
                                                     group fieldGenerator by fieldGenerator.Position into grp
                                                     where grp.Count() > 1
                                                     select grp.Key).ToList();

            List<string> duplicatedDataTypes = (from dataTypeGenerator in _view.MessageGeneratorRules.DataTypes
                                                group dataTypeGenerator by dataTypeGenerator.Position into grp
                                                where grp.Count() > 1
                                                select grp.Key).ToList();

            if (duplicatedFieldPositions.Any() || duplicatedDataTypes.Any())
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGeneratorRulesDuplicatedRule");
                string message = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRulesDuplicatedRule");

                var messageBuilder = new System.Text.StringBuilder();
                messageBuilder.AppendLine(message);

                if (duplicatedFieldPositions.Any())
                    messageBuilder.AppendLine(string.Format(ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRulesDuplicatedRuleField"), string.Join(", ", duplicatedFieldPositions.ToArray())));

                if (duplicatedDataTypes.Any())
                    messageBuilder.AppendLine(string.Format(ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorRulesDuplicatedRuleDataType"), string.Join(", ", duplicatedDataTypes.ToArray())));

                // Thrown rather than returned so GetEnabledMessageGeneratorRules stops before
                // conversion and turns it into a warning.
                throw new GenericException(title, messageBuilder.ToString());
            }
        }
        #endregion
    }
}
