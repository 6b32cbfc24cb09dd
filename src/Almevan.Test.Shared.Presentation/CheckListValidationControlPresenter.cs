/*
 * Connects the check list validation grid view to a task's validations. Each row is a
 * CheckListValidationEntryModel wrapping one CheckListValidation of the task. RegisterView
 * subscribes to the view's events, and DisplayData builds the grid model from the detail model's
 * check list validations. Adding and deleting rows changes both the task definition's list and the
 * grid, then raises DataChanged; these edits need a writable ValidationDefinitionDetailModel. A
 * row's document can be attached from a local file, either as a path or as loaded contents, and
 * opened with the system's program. Insert variable and Insert criteria open a dialog for the row
 * kept in _validationEntry, and the dialog's answer is written into that row's Validation text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the check list validations of a task.
    /// </summary>
    public class CheckListValidationControlPresenter : PresenterBase
    {
        #region Private Fields

        /// <summary>
        /// Set by RegisterView; DisplayData and every handler use it without a null check.
        /// </summary>
        private ICheckListValidationControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The row that started the last insert action; the generators and criteria editor
        /// callbacks write their answer into its Validation text.
        /// </summary>
        private CheckListValidationEntryModel _validationEntry;
        /// <summary>
        /// The open criteria editor, kept so its Closed handler can unhook both events; opening
        /// another editor before the first closes replaces it here.
        /// </summary>
        private TestCriteriaEditorPresenter _criteriaEditorPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the validations of the task changed.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view shown by this presenter.
        /// </summary>
        public void RegisterView(ICheckListValidationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                // Subscription order has no effect. UnregisterView removes the same eight
                // handlers.
                _view.CheckListValidation_PropertyChanged += View_CheckListValidation_PropertyChanged;
                _view.AddValidation_Clicked += View_AddValidation_Clicked;
                _view.DeleteValidation_Clicked += View_DeleteValidation_Clicked;
                _view.Actions_Needed += View_Actions_Needed;
                _view.CheckAllValidations_Clicked += View_CheckAllValidations_Clicked;
                _view.DeleteValidations_Clicked += View_DeleteValidations_Clicked;
                _view.BrowseValidationDocument_Clicked += View_BrowseValidationDocument_Clicked;
                _view.OpenValidationDocument_Clicked += View_OpenValidationDocument_Clicked;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Stops listening to the view.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.CheckListValidation_PropertyChanged -= View_CheckListValidation_PropertyChanged;
                _view.AddValidation_Clicked -= View_AddValidation_Clicked;
                _view.DeleteValidation_Clicked -= View_DeleteValidation_Clicked;
                _view.Actions_Needed -= View_Actions_Needed;
                _view.CheckAllValidations_Clicked -= View_CheckAllValidations_Clicked;
                _view.DeleteValidations_Clicked -= View_DeleteValidations_Clicked;
                _view.BrowseValidationDocument_Clicked -= View_BrowseValidationDocument_Clicked;
                _view.OpenValidationDocument_Clicked -= View_OpenValidationDocument_Clicked;
            }
        }

        /// <summary>
        /// Shows the validations of a task.
        /// </summary>
        public void DisplayData(BaseValidationDetailModel data)
        {
            try
            {
                // The grid model is rebuilt on each call, so a change in the validations shown
                // needs DisplayData again.
                _view.CheckListValidation = new CheckListValidationModel(data.CheckListValidations);
                _view.ValidationDetail = data;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Unlike the basic validation presenter, every property change reported by the grid counts
        /// as a change of the task.
        /// </summary>
        private void View_CheckListValidation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                OnDataChanged();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_AddValidation_Clicked(object sender, EventArgs e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && model.TaskDefinition != null && !model.IsReadOnly)
                {
                    // New rows start enabled. The same validation object goes into the task's list
                    // and, wrapped in an entry model, into the grid, so edits made through the row
                    // reach the task.
                    var validation = new CheckListValidation { Enabled = true };
                    model.TaskDefinition.Validations.Add(validation);
                    _view.CheckListValidation.Entries.Add(new CheckListValidationEntryModel(validation));
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_DeleteValidation_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && model.TaskDefinition != null && !model.IsReadOnly && e.Object != null)
                {
                    // Removes the wrapper from the grid and its wrapped validation from the task.
                    // The hard cast sends any other kind of object to the catch as a blocking
                    // error.
                    _view.CheckListValidation.Entries.Remove((CheckListValidationEntryModel)e.Object);
                    model.TaskDefinition.Validations.Remove(((CheckListValidationEntryModel)e.Object).CheckListValidation);
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                // Insert actions are offered only while editing a definition and only on the
                // Validation column.
                if (_view.ValidationDetail is ValidationDefinitionDetailModel && e.ColumnName == "Validation")
                {
                    string resource = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertVariable");
                    e.Actions.Add(new MenuEntry { DisplayName = resource, Value = e.DataBoundItem, EventHandler = InsertVariable });

                    resource = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertCriteria");
                    e.Actions.Add(new MenuEntry { DisplayName = resource, Value = e.DataBoundItem, EventHandler = InsertCriteria });
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_CheckAllValidations_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && !model.IsReadOnly)
                {
                    // Sets Enabled through each entry model. Unlike the delete handlers, this
                    // check needs no TaskDefinition, only a writable definition model.
                    foreach (CheckListValidationEntryModel entry in _view.CheckListValidation.Entries)
                    {
                        entry.Enabled = e.IsChecked;
                    }

                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_DeleteValidations_Clicked(object sender, EventArgs e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && model.TaskDefinition != null && !model.IsReadOnly && _view.CheckListValidation.Entries.Count > 0)
                {
                    // Confirmation is asked only for two or more rows; a single row is deleted at
                    // once. Any answer but Yes cancels.
                    if (_view.CheckListValidation.Entries.Count > 1)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlCheckListValidationControl_DeleteValidations");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblCheckListValidationControl_DeleteValidations");

                        if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) != System.Windows.Forms.DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    // Removes every CheckListValidation from the task's mixed list of validations,
                    // then empties the grid to match.
                    model.TaskDefinition.Validations.RemoveAll(entry => entry is CheckListValidation);
                    _view.CheckListValidation.Entries.Clear();
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_BrowseValidationDocument_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var entry = e.Object as CheckListValidationEntryModel;
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (entry != null && model != null && !model.IsReadOnly)
                {
                    // The dialog gets one extra check option with this caption; its Value is read
                    // after the dialog closes to choose how the file is attached.
                    var saveAttachedStream = ResourceUtil.GetResource(_resourceManager, "ttlCheckListValidationControl_SaveDocumentAsStream");
                    var custom1 = new CustomProperty() { DisplayName = saveAttachedStream };

                    var openItem = new OpenSaveLibraryItemModel()
                    {
                        CustomProperty1 = custom1,
                        OpenType = OpenDialogType.Default,
                        Title = ResourceUtil.GetResource(_resourceManager, "ttlCheckListValidationControl_BrowseValidationDocument"),
                        Type = OpenSaveLibraryItemType.Local
                    };

                    var result = _view.ShowOpenDialog(openItem);

                    // A cancelled dialog, or one with no entry, leaves the row's document
                    // unchanged.
                    if (result != null && result.OpenEntry != null)
                    {
                        // When the option is checked, the file's contents are loaded and stored
                        // under its display name. Otherwise only its full path is stored, so the
                        // file must still be there when the document is opened.
                        entry.Document = custom1.Value
                            ? new ScenarioSuiteDocument(result.OpenEntry.DisplayName, StreamUtil.LoadFromFile(result.OpenEntry.UsableFullName))
                            : new ScenarioSuiteDocument(result.OpenEntry.DisplayFullName);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Opening a document is allowed for read-only models and for any detail model kind, since
        /// it changes nothing in the task.
        /// </summary>
        private void View_OpenValidationDocument_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var entry = e.Object as CheckListValidationEntryModel;
                var document = entry != null ? entry.CheckListValidation.Document : null;

                if (document != null)
                {
                    string filePath = document.FilePath;

                    // Stored contents are first written to the library's temp folder under the
                    // document's name, overwriting any file of that name, and then opened from
                    // there.
                    if (document.Stream != null)
                    {
                        filePath = $"{LibraryUtil.TempPath}{document.Name}";

                        StreamUtil.SaveToFile(filePath, document.Stream);
                    }

                    // Opens nothing unless the library resolves the path to a local file that
                    // exists.
                    FindDocumentResult result = LibraryUtil.FindDocument(filePath);

                    if (result.Found && System.IO.File.Exists(result.LocalPath))
                    {
                        // Mono's shell execute never starts the desktop's opener for a document ("Access denied"): it is started itself.
                        if (Environment.OSVersion.Platform == PlatformID.Unix)
                        {
                            // The path is wrapped in quotes so a path with spaces reaches xdg-open
                            // as one argument.
                            Process.Start("xdg-open", "\"" + result.LocalPath + "\"");
                        }
                        else
                        {
                            Process.Start(result.LocalPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void InsertVariable(MenuEntryEventArgs e)
        {
            try
            {
                // A failed cast or a missing definition model leaves _validationEntry null, and
                // the dialogs are not opened.
                _validationEntry = e.MenuEntry.Value as CheckListValidationEntryModel;
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if (_validationEntry != null && model != null)
                {
                    GeneratorsDetailModel data = new GeneratorsDetailModel(model.ScenarioSuite, model.IsReadOnly);
                    // Preselects the generator whose name equals the row's current Validation
                    // text, if there is one.
                    GeneratorModel selectedGenerator = data.GetGeneratorFromName(_validationEntry.Validation);
                    GeneratorsDetailPresenter presenter = _view.ShowGeneratorsDetail(data, selectedGenerator, string.Empty);

                    // Removed again in GeneratorsDetailPresenter_Closed through the sender, so no
                    // field keeps the generators presenter.
                    presenter.Closed += GeneratorsDetailPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void InsertCriteria(MenuEntryEventArgs e)
        {
            try
            {
                _validationEntry = e.MenuEntry.Value as CheckListValidationEntryModel;
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if (_validationEntry != null && model != null)
                {
                    // The editor starts from the row's current criteria, and the specification id
                    // lets it resolve them against the task's specification.
                    TestCriteriaEditorModel data = new TestCriteriaEditorModel(model.IsReadOnly)
                    {
                        ScenarioSuiteDefinition = model.ScenarioSuite,
                        ReferenceSpecificationId = model.SpecificationId,
                        Criteria = _validationEntry.Validation
                    };

                    _criteriaEditorPresenter = _view.ShowCriteriaEditor(data);
                    _criteriaEditorPresenter.Apply_Clicked += CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed += CriteriaEditorPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void GeneratorsDetailPresenter_Closed(object sender, GeneratorsDetailClosedEventArgs e)
        {
            try
            {
                GeneratorsDetailPresenter presenter = sender as GeneratorsDetailPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= GeneratorsDetailPresenter_Closed;
                }

                // Closing without choosing a generator leaves the row unchanged; otherwise the
                // generator's name replaces the whole Validation text.
                if (_validationEntry != null && e.SelectedGenerator != null)
                {
                    _validationEntry.Validation = e.SelectedGenerator.Name;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void CriteriaEditorPresenter_Apply_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // Each Apply click replaces the row's Validation text with the editor's current
                // criteria, even while the editor stays open.
                if (_validationEntry != null && !e.IsNullOrEmpty() && e.Object is CriteriaEditorModel)
                {
                    _validationEntry.Validation = ((CriteriaEditorModel)e.Object).Criteria;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void CriteriaEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // Clears the field so a later Closed event cannot unhook an editor opened
                // afterwards.
                if (_criteriaEditorPresenter != null)
                {
                    _criteriaEditorPresenter.Apply_Clicked -= CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed -= CriteriaEditorPresenter_Closed;
                    _criteriaEditorPresenter = null;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Raised inside the handlers' try blocks, so an exception thrown by a listener is reported
        /// as a blocking error.
        /// </summary>
        private void OnDataChanged()
        {
            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
