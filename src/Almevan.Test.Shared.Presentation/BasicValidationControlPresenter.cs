/*
 * Connects the basic validation grid view to a task's validations. RegisterView subscribes to the
 * view's events. DisplayData wraps the detail model's basic validations and sample result in a
 * BasicValidationModel for the grid. Each edit handler changes both the task definition's
 * validation list and the grid's entries, then raises DataChanged. Edits happen only when the view
 * holds a ValidationDefinitionDetailModel; most of them also need it to be writable, and for other
 * models the handlers do nothing. Context menu entries open the generators dialog or the criteria
 * editor. The fields remember which grid row or result text selection started that dialog, so
 * InsertValue can write the answer back to the right place.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the basic validations of a task.
    /// </summary>
    public class BasicValidationControlPresenter : PresenterBase
    {
        #region Private Fields

        /// <summary>
        /// Set by RegisterView; every handler and DisplayData reads it without a null check, so
        /// RegisterView must come first.
        /// </summary>
        private IBasicValidationControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The grid row that started the last Insert variable or Insert criteria action;
        /// InsertValue writes into it when no text selection is remembered.
        /// </summary>
        private BasicValidation _validationEntry;
        /// <summary>
        /// The selection in the result text that started the last insert action. When set, it takes
        /// precedence over _validationEntry in InsertValue.
        /// </summary>
        private NumeredTextBoxSelectionEventArgs _textSelectionArgs;
        /// <summary>
        /// The open criteria editor, kept so CriteriaEditorPresenter_Closed can unhook both of its
        /// events; a second editor opened before the first closes replaces it here.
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
        public void RegisterView(IBasicValidationControlView view, ResourceManager resourceManager)
        {
            // Any exception during subscription is reported as blocking, so the view may stay
            // partly subscribed.
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                _view.Validations_PropertyChanged += View_Validations_PropertyChanged;
                _view.AddValidation_Clicked += View_AddValidation_Clicked;
                _view.DeleteValidation_Clicked += View_DeleteValidation_Clicked;
                _view.Validation_Actions_Needed += View_Validation_Actions_Needed;
                _view.CheckValidations_Clicked += View_CheckValidations_Clicked;
                _view.DeleteValidations_Clicked += View_DeleteValidations_Clicked;
                _view.LastResultActions_Needed += View_LastResultActions_Needed;
                _view.Results_SelectionChanged += View_Results_SelectionChanged;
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
            // Unsubscribes the same eight handlers RegisterView added; calling it before
            // RegisterView does nothing.
            if (_view != null)
            {
                _view.Validations_PropertyChanged -= View_Validations_PropertyChanged;
                _view.AddValidation_Clicked -= View_AddValidation_Clicked;
                _view.DeleteValidation_Clicked -= View_DeleteValidation_Clicked;
                _view.Validation_Actions_Needed -= View_Validation_Actions_Needed;
                _view.CheckValidations_Clicked -= View_CheckValidations_Clicked;
                _view.DeleteValidations_Clicked -= View_DeleteValidations_Clicked;
                _view.LastResultActions_Needed -= View_LastResultActions_Needed;
                _view.Results_SelectionChanged -= View_Results_SelectionChanged;
            }
        }

        /// <summary>
        /// Shows the validations of a task.
        /// </summary>
        public void DisplayData(BaseValidationDetailModel data)
        {
            try
            {
                // The grid model is rebuilt on each call, so row edits act on the list returned by
                // data.BasicValidations, not on a copy.
                _view.BasicValidationDetail = new BasicValidationModel(data.BasicValidations, data.Result);
                _view.ValidationDetail = data;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Validations_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The result shown is the sample the validations are tried on, not part of the task.
                if (e.PropertyName != nameof(BasicValidationModel.Result))
                {
                    OnDataChanged();
                }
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
                // The as-cast makes every edit a no-op for detail models of other kinds, such as
                // an execution's.
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && model.TaskDefinition != null && !model.IsReadOnly)
                {
                    // New rows start enabled. BasicValidations is a list of BasicValidation while
                    // the task holds a list of Validation, so these are separate lists and both
                    // must receive the new entry.
                    var validation = new BasicValidation { Enabled = true };
                    model.TaskDefinition.Validations.Add(validation);
                    // Adding through the BindingList updates the grid and also adds to the list it
                    // wraps.
                    _view.BasicValidationDetail.Entries.Add(validation);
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
                    // The hard cast assumes the grid only sends BasicValidation rows; the catch
                    // reports any other object as a blocking error.
                    _view.BasicValidationDetail.Entries.Remove((BasicValidation)e.Object);
                    model.TaskDefinition.Validations.Remove(e.Object as Almevan.Test.BusinessObject.Validation);
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Validation_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                // Insert actions are offered only when editing a definition and only on the Value
                // column; any other column gets no extra menu entries.
                if (_view.ValidationDetail is ValidationDefinitionDetailModel && e.ColumnName == "Value")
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

        private void View_CheckValidations_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && !model.IsReadOnly)
                {
                    // Enabled is set on each item directly, so ResetBindings below is needed to
                    // redraw every row with its new check state.
                    foreach (BasicValidation validation in _view.BasicValidationDetail.Entries)
                    {
                        validation.Enabled = e.IsChecked;
                    }

                    _view.BasicValidationDetail.Entries.ResetBindings();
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
                if (model != null && model.TaskDefinition != null && !model.IsReadOnly && _view.BasicValidationDetail.Entries.Count > 0)
                {
                    // The confirmation appears only for two or more rows; a single row is deleted
                    // without asking. Any answer other than Yes leaves both lists untouched.
                    if (_view.BasicValidationDetail.Entries.Count > 1)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlBasicValidationControl_DeleteValidations");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblBasicValidationControl_DeleteValidations");

                        if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) != System.Windows.Forms.DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    // Removes every BasicValidation from the task's list, which also holds
                    // validations of other types, then empties the grid to match.
                    model.TaskDefinition.Validations.RemoveAll(entry => entry is BasicValidation);
                    _view.BasicValidationDetail.Entries.Clear();
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_LastResultActions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            try
            {
                if (_view.ValidationDetail is ValidationDefinitionDetailModel)
                {
                    // The selection is captured now, as character positions plus text. InsertValue
                    // later replaces that span in the result, even if the text has changed
                    // meanwhile.
                    NumeredTextBoxSelectionEventArgs value = new NumeredTextBoxSelectionEventArgs(e.StartPosition, e.EndPosition, e.SelectedText);

                    string resource = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertVariable");
                    e.Actions.Add(new MenuEntry { DisplayName = resource, Value = value, EventHandler = InsertVariable });

                    resource = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertCriteria");
                    e.Actions.Add(new MenuEntry { DisplayName = resource, Value = value, EventHandler = InsertCriteria });
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Results_SelectionChanged(object sender, PageSelectionChangedEventArgs e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null)
                {
                    BaseTaskDefinition definition = model.TaskDefinition;
                    // Pages are numbered from 1. For example, page 3 shows
                    // TaskExecutions[2].Result, and only when at least 3 executions exist.
                    if (definition != null && definition.ContainsTaskExecution && e.NewPage <= definition.TaskExecutions.Count)
                    {
                        // Setting Result raises a change for the Result property only, which
                        // View_Validations_PropertyChanged keeps from counting as a task change.
                        _view.BasicValidationDetail.Result = definition.TaskExecutions[e.NewPage - 1].Result;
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
                // Menu Value holds either a grid row or a text selection, so only one of these
                // casts succeeds; both fields are overwritten so nothing from an earlier action
                // survives.
                _validationEntry = e.MenuEntry.Value as BasicValidation;
                _textSelectionArgs = e.MenuEntry.Value as NumeredTextBoxSelectionEventArgs;
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if ((_validationEntry != null || _textSelectionArgs != null) && model != null)
                {
                    GeneratorsDetailModel data = new GeneratorsDetailModel(model.ScenarioSuite, model.IsReadOnly);
                    // Preselects the generator named by the row's current value or by the selected
                    // text, if one with that name exists.
                    GeneratorModel selectedGenerator = data.GetGeneratorFromName(_validationEntry != null ? _validationEntry.Value : _textSelectionArgs.SelectedText);
                    GeneratorsDetailPresenter presenter = _view.ShowGeneratorsDetail(data, selectedGenerator, string.Empty);

                    // This subscription is removed in GeneratorsDetailPresenter_Closed, through
                    // the sender.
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
                _validationEntry = e.MenuEntry.Value as BasicValidation;
                _textSelectionArgs = e.MenuEntry.Value as NumeredTextBoxSelectionEventArgs;
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if ((_validationEntry != null || _textSelectionArgs != null) && model != null)
                {
                    TestCriteriaEditorModel data = new TestCriteriaEditorModel(model.IsReadOnly)
                    {
                        ScenarioSuiteDefinition = model.ScenarioSuite,
                        ReferenceSpecificationId = model.SpecificationId,
                        Criteria = _validationEntry != null ? _validationEntry.Value : _textSelectionArgs.SelectedText
                    };

                    // The editor starts from the row's value or the selected text, and the
                    // specification id lets it resolve criteria against the task's specification.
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
                // Unhooking through the sender lets each generators dialog be released on its own,
                // since no field keeps it.
                GeneratorsDetailPresenter presenter = sender as GeneratorsDetailPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= GeneratorsDetailPresenter_Closed;
                }

                // Closing without choosing a generator leaves the value and the result text
                // unchanged.
                if (e.SelectedGenerator != null)
                {
                    InsertValue(e.SelectedGenerator.Name);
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
                // Apply may be clicked several times while the editor is open; each click writes
                // its criteria again through InsertValue.
                if (!e.IsNullOrEmpty() && e.Object is CriteriaEditorModel)
                {
                    InsertValue(((CriteriaEditorModel)e.Object).Criteria);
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
                // Clears the field so a later Closed from this editor cannot unhook one opened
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
        /// Writes a variable or criteria in the validation's value, or in place of the selection of the last result.
        /// </summary>
        private void InsertValue(string value)
        {
            // Writing into the result text changes only the sample shown, so DataChanged is not
            // raised on this path.
            if (_textSelectionArgs != null)
            {
                _view.BasicValidationDetail.Result = NumeredTextBoxSelectionEventArgs.AddOrReplaceSelection(_view.BasicValidationDetail.Result, value, _textSelectionArgs);
            }
            else if (_validationEntry != null)
            {
                _validationEntry.Value = value;
                // ResetItem redraws just the changed row; IndexOf finds it by reference in the
                // grid's list.
                _view.BasicValidationDetail.Entries.ResetItem(_view.BasicValidationDetail.Entries.IndexOf(_validationEntry));
                OnDataChanged();
            }
        }

        /// <summary>
        /// Listeners must not throw: callers raise this inside their own try blocks, so an
        /// exception there is reported as blocking.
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
