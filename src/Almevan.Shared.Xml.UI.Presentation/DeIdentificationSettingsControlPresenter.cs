/*
 * Edits XML de-identification settings through a view with two grids, fields and data types, where
 * each row is a model wrapping a live settings entry. Grid commands (add, delete, delete all,
 * check all, copy) change the lists of the view's DeIdentificationSettingsModel. Its list-change
 * handler copies the rows back into the settings object, so GetDeIdentificationSettings returns
 * the current edits. Selecting a row or a tab shows that row's generator in a child generator
 * presenter created on first need; its property changes, like list changes, are raised again as
 * DeIdentificationSettings_Changed. Reference profile, open, save and drag-drop requests are only
 * passed on as events for the owner. RegisterView must run before DisplayData or any view event,
 * since those read _view without checking it.
 */
using System;
using System.Resources;
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML de-identification settings control: the fields (XPaths) and data types to de-identify.
    /// </summary>
    public class DeIdentificationSettingsControlPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Set only when the base registration accepts the view and cleared by UnregisterView;
        /// DisplayData, GetDeIdentificationSettings and every handler dereference it.
        /// </summary>
        private IDeIdentificationSettingsControlView _view;
        /// <summary>
        /// Source of the context-menu labels built in View_FieldActions_Needed,
        /// View_DataTypeActions_Needed and AddSettingsActions.
        /// </summary>
        private ResourceManager _resourceManager;
        /// <summary>
        /// Created by the view the first time a row with a generator is shown, subscribed once,
        /// then reused for every later selection; it stays null until then.
        /// </summary>
        private GeneratorSettingsXmlControlPresenter _generatorSettingsPresenter;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IDeIdentificationSettingsControlView view, ResourceManager resourceManager)
        {
            // A failure in the base call or in any subscription goes to ManageException instead of
            // propagating, and the subscriptions made before it stay in place.
            try
            {
                base.RegisterView(view, resourceManager);

                // When the base class does not accept the view, nothing is subscribed and _view
                // keeps its previous value.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.DeIdentificationSettings_Changed += View_DeIdentificationSettings_Changed;
                    _view.AddField_Clicked += View_AddField_Clicked;
                    _view.DeleteField_Clicked += View_DeleteField_Clicked;
                    _view.DeleteAllFields_Clicked += View_DeleteAllFields_Clicked;
                    _view.AddDataType_Clicked += View_AddDataType_Clicked;
                    _view.DeleteDataType_Clicked += View_DeleteDataType_Clicked;
                    _view.DeleteAllDataTypes_Clicked += View_DeleteAllDataTypes_Clicked;
                    _view.SetReferenceProfile_Clicked += View_SetReferenceProfile_Clicked;
                    _view.Field_SelectionChanged += View_Field_SelectionChanged;
                    _view.DataType_SelectionChanged += View_DataType_SelectionChanged;
                    _view.SelectedDeIdentificationSettingsTab_Changed += View_SelectedDeIdentificationSettingsTab_Changed;
                    _view.CheckAllFields_Clicked += View_CheckAllFields_Clicked;
                    _view.CheckAllDataTypes_Clicked += View_CheckAllDataTypes_Clicked;
                    _view.FieldActions_Needed += View_FieldActions_Needed;
                    _view.DataTypeActions_Needed += View_DataTypeActions_Needed;
                    _view.DeIdentificationSettings_DragDrop += View_DeIdentificationSettings_DragDrop;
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
                _view.DeIdentificationSettings_Changed -= View_DeIdentificationSettings_Changed;
                _view.AddField_Clicked -= View_AddField_Clicked;
                _view.DeleteField_Clicked -= View_DeleteField_Clicked;
                _view.DeleteAllFields_Clicked -= View_DeleteAllFields_Clicked;
                _view.AddDataType_Clicked -= View_AddDataType_Clicked;
                _view.DeleteDataType_Clicked -= View_DeleteDataType_Clicked;
                _view.DeleteAllDataTypes_Clicked -= View_DeleteAllDataTypes_Clicked;
                _view.SetReferenceProfile_Clicked -= View_SetReferenceProfile_Clicked;
                _view.Field_SelectionChanged -= View_Field_SelectionChanged;
                _view.DataType_SelectionChanged -= View_DataType_SelectionChanged;
                _view.SelectedDeIdentificationSettingsTab_Changed -= View_SelectedDeIdentificationSettingsTab_Changed;
                _view.CheckAllFields_Clicked -= View_CheckAllFields_Clicked;
                _view.CheckAllDataTypes_Clicked -= View_CheckAllDataTypes_Clicked;
                _view.FieldActions_Needed -= View_FieldActions_Needed;
                _view.DataTypeActions_Needed -= View_DataTypeActions_Needed;
                _view.DeIdentificationSettings_DragDrop -= View_DeIdentificationSettings_DragDrop;
            }

            // Cleared even when it was already null, so a second call changes nothing.
            _view = null;
        }

        /// <summary>
        /// Raised when the settings change.
        /// </summary>
        public event EventHandler<EventArgs> DeIdentificationSettings_Changed;

        /// <summary>
        /// Raised when the user asks to set the reference profile.
        /// </summary>
        public event EventHandler<EventArgs> SetReferenceProfile_Clicked;

        /// <summary>
        /// Raised when the user asks to open settings from a file.
        /// </summary>
        public event EventHandler<EventArgs> OpenDeIdentificationSettings_Clicked;

        /// <summary>
        /// Raised when the user asks to save the settings into a file.
        /// </summary>
        public event EventHandler<EventArgs> SaveDeIdentificationSettings_Clicked;

        /// <summary>
        /// Raised when settings files are dropped on the grids.
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> DeIdentificationSettings_DragDrop;

        /// <summary>
        /// Shows settings, with the profile their XPaths and data types come from.
        /// </summary>
        public void DisplayData(DeIdentificationSettings settings, SpecificationDefinitionXml specificationDefinition)
        {
            // The settings are wrapped in a fresh model on each call, so rows from an earlier
            // display no longer feed any settings object; a null settings argument becomes an
            // empty DeIdentificationSettings inside the model.
            _view.SpecificationDefinition = specificationDefinition;
            _view.DeIdentificationSettings = new DeIdentificationSettingsModel(settings);
        }

        /// <summary>
        /// Returns the edited settings.
        /// </summary>
        public DeIdentificationSettings GetDeIdentificationSettings()
        {
            // Returns the model's own Settings instance, which the model's list handler keeps in
            // step with the rows, so changing it changes the object behind the display; with no
            // model shown, a new empty settings object is returned.
            return _view.DeIdentificationSettings != null ? _view.DeIdentificationSettings.Settings : new DeIdentificationSettings();
        }

        private void View_DeIdentificationSettings_Changed(object sender, ListChangedEventArgs e)
        {
            // The ListChangedEventArgs from the view are passed on as plain EventArgs.
            DeIdentificationSettings_Changed?.Invoke(this, e);
        }

        private void View_AddField_Clicked(object sender, EventArgs e)
        {
            // The new field is enabled and named from NEW_NAME_FORMAT with the row count plus one:
            // with two fields the number used is 3. The number follows the count and not the names
            // in use, so after a row is deleted it can repeat an existing name. Adding to the
            // BindingList raises ListChanged, which makes the model append the field to
            // Settings.Fields.
            _view.DeIdentificationSettings.Fields.Add(new DeIdentificationFieldModel(new DeIdentificationField { Enabled = true, Name = string.Format(DeIdentificationFieldBase.NEW_NAME_FORMAT, _view.DeIdentificationSettings.Fields.Count + 1) }));
        }

        private void View_DeleteField_Clicked(object sender, ObjectEventArgs e)
        {
            // Anything that is not a field row becomes null here and matches no row, so the list
            // stays unchanged.
            _view.DeIdentificationSettings.Fields.Remove(e.Object as DeIdentificationFieldModel);
        }

        private void View_DeleteAllFields_Clicked(object sender, EventArgs e)
        {
            // Clear raises a reset ListChanged, after which the model empties Settings.Fields as
            // well.
            _view.DeIdentificationSettings.Fields.Clear();
        }

        private void View_AddDataType_Clicked(object sender, EventArgs e)
        {
            // A new data type starts enabled, with no data type name or XPath set; the model's
            // ListChanged handler adds it to Settings.DataTypes.
            _view.DeIdentificationSettings.DataTypes.Add(new DeIdentificationDataTypeModel(new DeIdentificationDataType { Enabled = true }));
        }

        private void View_DeleteDataType_Clicked(object sender, ObjectEventArgs e)
        {
            _view.DeIdentificationSettings.DataTypes.Remove(e.Object as DeIdentificationDataTypeModel);
        }

        private void View_DeleteAllDataTypes_Clicked(object sender, EventArgs e)
        {
            _view.DeIdentificationSettings.DataTypes.Clear();
        }

        private void View_SetReferenceProfile_Clicked(object sender, EventArgs e)
        {
            SetReferenceProfile_Clicked?.Invoke(this, e);
        }

        /// <summary>
        /// Shows the generator of the field selected in the generator panel below the grid.
        /// </summary>
        private void View_Field_SelectionChanged(object sender, ObjectEventArgs e)
        {
            var field = e.Object as DeIdentificationFieldModel;
            // A non-field object, or a field with no generator, hides the generator panel.
            ShowGeneratorSettings(field != null ? field.Field.Generator : null);
        }

        /// <summary>
        /// Shows the generator of the data type selected in the generator panel below the grid.
        /// </summary>
        private void View_DataType_SelectionChanged(object sender, ObjectEventArgs e)
        {
            var dataType = e.Object as DeIdentificationDataTypeModel;
            // The same rule applies as for fields: no data type row, or no generator, hides the
            // panel.
            ShowGeneratorSettings(dataType != null ? dataType.Entry.Generator : null);
        }

        /// <summary>
        /// Shows the generator of the row selected in the tab shown.
        /// </summary>
        private void View_SelectedDeIdentificationSettingsTab_Changed(object sender, EventArgs e)
        {
            // On a tab switch the panel shows the selection of the tab now visible rather than the
            // generator from the other grid; any tab value other than Field is handled as the data
            // type tab.
            if (_view.SelectedDeIdentificationSettingsTab == DeIdentificationSettingsTab.Field)
            {
                ShowGeneratorSettings(_view.SelectedField != null ? _view.SelectedField.Field.Generator : null);
            }
            else
            {
                ShowGeneratorSettings(_view.SelectedDataType != null ? _view.SelectedDataType.Entry.Generator : null);
            }
        }

        private void ShowGeneratorSettings(Generator generator)
        {
            try
            {
                // Visibility is set before the null check, so a row without a generator hides the
                // panel.
                _view.GeneratorSettingsVisible = generator != null;
                if (generator == null)
                {
                    return;
                }
                if (_generatorSettingsPresenter == null)
                {
                    // The subscription sits in the same branch as the creation, so the handler is
                    // attached only once however often rows are selected.
                    _generatorSettingsPresenter = _view.ShowGeneratorSettings();
                    _generatorSettingsPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                }
                // The profile is passed on every display because DisplayData may have changed it
                // since the generator presenter was created.
                _generatorSettingsPresenter.UpdateSpecificationDefinition(_view.SpecificationDefinition);
                // A new GeneratorModel wraps the selected row's generator on each display, and
                // every VariableType value is offered.
                _generatorSettingsPresenter.DisplayData(new GeneratorModel(generator), EnumUtil.GetAll<VariableType>(), false, true, true, null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_CheckAllFields_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            foreach (DeIdentificationFieldModel field in _view.DeIdentificationSettings.Fields)
            {
                field.Enabled = e.IsChecked;
            }
            // The row models' Enabled setters raise no notification, so ResetBindings is needed to
            // redraw the grid; its reset ListChanged also makes the model rewrite Settings.Fields
            // and raise Entries_Changed.
            _view.DeIdentificationSettings.Fields.ResetBindings();
        }

        private void View_CheckAllDataTypes_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            foreach (DeIdentificationDataTypeModel dataType in _view.DeIdentificationSettings.DataTypes)
            {
                dataType.Enabled = e.IsChecked;
            }
            // As for fields, the reset refreshes the grid and makes the model rewrite
            // Settings.DataTypes.
            _view.DeIdentificationSettings.DataTypes.ResetBindings();
        }

        private void View_FieldActions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            // The copy entry is offered only when the menu opens on a row, and it carries that row
            // as its value; the open and save entries in group 1 are added in every case.
            if (e.DataBoundItem != null)
            {
                e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationSettingsControl_MenuEntry_CopyDeIdentificationField"), GroupID = 0, Value = e.DataBoundItem, EventHandler = CopyField });
            }
            AddSettingsActions(e);
        }

        private void View_DataTypeActions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            if (e.DataBoundItem != null)
            {
                e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationSettingsControl_MenuEntry_CopyDeIdentificationDataType"), GroupID = 0, Value = e.DataBoundItem, EventHandler = CopyDataType });
            }
            AddSettingsActions(e);
        }

        private void AddSettingsActions(GridViewActionsNeededEventArgs e)
        {
            e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationSettingsControl_MenuEntry_OpenDeIdentificationSettings"), GroupID = 1, EventHandler = OpenDeIdentificationSettings });
            e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblDeIdentificationSettingsControl_MenuEntry_SaveDeIdentificationSettings"), GroupID = 1, EventHandler = SaveDeIdentificationSettings });
        }

        private void CopyField(MenuEntryEventArgs e)
        {
            var field = e.MenuEntry.Value as DeIdentificationFieldModel;
            if (field != null)
            {
                // The copy is appended at the end of the grid and, through ListChanged, at the end
                // of Settings.Fields.
                _view.DeIdentificationSettings.Fields.Add(new DeIdentificationFieldModel(new DeIdentificationField(field.Field, true)));
            }
        }

        private void CopyDataType(MenuEntryEventArgs e)
        {
            var dataType = e.MenuEntry.Value as DeIdentificationDataTypeModel;
            if (dataType != null)
            {
                // The copy is appended at the end of the grid and, through ListChanged, at the end
                // of Settings.DataTypes.
                _view.DeIdentificationSettings.DataTypes.Add(new DeIdentificationDataTypeModel(new DeIdentificationDataType(dataType.Entry, true)));
            }
        }

        private void OpenDeIdentificationSettings(MenuEntryEventArgs e)
        {
            // Opening is left to the owner, and the menu entry's arguments are not passed on.
            OpenDeIdentificationSettings_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void SaveDeIdentificationSettings(MenuEntryEventArgs e)
        {
            SaveDeIdentificationSettings_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void View_DeIdentificationSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            DeIdentificationSettings_DragDrop?.Invoke(this, e);
        }

        private void GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Edits in the generator panel do not change the grids' lists, so this is how they are
            // announced as settings changes.
            DeIdentificationSettings_Changed?.Invoke(this, e);
        }
        #endregion
    }
}
