/*
 * Presents the data set validations of a task: RegisterView wires the view's events, and
 * DisplayData, which needs a registered view, fills the grid, picks the basic or advanced mode and
 * shows the data set read by an execution. Edits made through the handlers change the grid's
 * binding list and, for a definition that is not read-only, the task definition's Validations,
 * then raise DataChanged. Criteria dialogs opened from the grid's menu remember the edited row in
 * _validationEntry, and their close or apply handlers write the chosen criteria back through
 * SetCriteria. Each event handler reports exceptions through ManageException as blocking instead
 * of throwing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the data set validations of a task.
    /// </summary>
    public class DataSetValidationControlPresenter : PresenterBase
    {
        #region Private Fields

        /// <summary>
        /// Set by RegisterView; DisplayData and the handlers use it without a null check, so
        /// RegisterView must come first.
        /// </summary>
        private IDataSetValidationControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Created by the view on the first DisplayData and reused afterwards; LoadExecution shows
        /// the data set through it.
        /// </summary>
        private DataSetControlPresenter _dataSetPresenter;
        /// <summary>
        /// The validation row whose right criteria a generator or criteria editor dialog will fill;
        /// each InsertVariable or InsertCriteria call replaces it.
        /// </summary>
        private DataSetValidation _validationEntry;
        /// <summary>
        /// The open criteria editor, kept so its two handlers can be detached when it closes.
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
        public void RegisterView(IDataSetValidationControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base presenter registers the view first; the view's events are then wired to
                // this presenter's handlers.
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                _view.DataSetValidationDetail_PropertyChanged += View_DataSetValidationDetail_PropertyChanged;
                _view.AddValidation_Clicked += View_AddValidation_Clicked;
                _view.DeleteValidation_Clicked += View_DeleteValidation_Clicked;
                _view.BasicAdvancedMode_Clicked += View_BasicAdvancedMode_Clicked;
                _view.Actions_Needed += View_Actions_Needed;
                _view.CheckAllValidations_Clicked += View_CheckAllValidations_Clicked;
                _view.DeleteValidations_Clicked += View_DeleteValidations_Clicked;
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
            // Does nothing when no view was registered; only the view's events are detached here,
            // since the generator and criteria dialogs detach their own handlers when they close.
            if (_view != null)
            {
                _view.DataSetValidationDetail_PropertyChanged -= View_DataSetValidationDetail_PropertyChanged;
                _view.AddValidation_Clicked -= View_AddValidation_Clicked;
                _view.DeleteValidation_Clicked -= View_DeleteValidation_Clicked;
                _view.BasicAdvancedMode_Clicked -= View_BasicAdvancedMode_Clicked;
                _view.Actions_Needed -= View_Actions_Needed;
                _view.CheckAllValidations_Clicked -= View_CheckAllValidations_Clicked;
                _view.DeleteValidations_Clicked -= View_DeleteValidations_Clicked;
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
                // The grid's binding list wraps the list from data.DataSetValidations rather than
                // copying it, so additions and removals in the grid reach that list.
                _view.DataSetValidationDetail = new DataSetValidationModel(data.DataSetValidations);
                _view.ValidationDetail = data;
                // Advanced mode is chosen when at least one validation uses Or or parentheses
                // other than none or a single matching pair; see IsAdvanced.
                _view.BasicAdvancedMode = data.DataSetValidations.Any(IsAdvanced) ? BasicAdvancedMode.Advanced : BasicAdvancedMode.Basic;

                // The data set control is created only once and reused by later calls.
                if (_dataSetPresenter == null)
                {
                    _dataSetPresenter = _view.ShowDataSetControl();
                }

                var definition = data as ValidationDefinitionDetailModel;
                var execution = data as ValidationExecutionDetailModel;
                // For a definition that has executions, the last execution is shown; for an
                // execution model, its own execution; otherwise null is passed on to
                // LoadExecution.
                LoadExecution(definition != null && definition.TaskDefinition != null && definition.TaskDefinition.ContainsTaskExecution
                    ? definition.TaskDefinition.TaskExecutions.Last()
                    : execution != null ? execution.TaskExecution : null);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_DataSetValidationDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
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
                // Adding is allowed only on a task definition that is not read-only; for an
                // execution model the click does nothing.
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && model.TaskDefinition != null && !model.IsReadOnly)
                {
                    // A new validation starts enabled and is put into both the task definition and
                    // the grid's list, so the task and the grid both hold it before DataChanged is
                    // raised.
                    var validation = new DataSetValidation { Enabled = true };
                    model.TaskDefinition.Validations.Add(validation);
                    _view.DataSetValidationDetail.Validations.Add(validation);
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
                    // The row is removed from the grid and from the task definition; the cast
                    // requires the clicked object to be a DataSetValidation.
                    _view.DataSetValidationDetail.Validations.Remove((DataSetValidation)e.Object);
                    model.TaskDefinition.Validations.Remove(e.Object as Almevan.Test.BusinessObject.Validation);
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_BasicAdvancedMode_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // e.Object carries the mode the user asked for.
                BasicAdvancedMode mode = (BasicAdvancedMode)e.Object;

                // Going back to basic mode asks for confirmation only when some validation uses
                // advanced settings; any answer but Yes keeps the current mode and validations.
                if (mode == BasicAdvancedMode.Basic && _view.DataSetValidationDetail.Validations.Any(IsAdvanced))
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlDataSetValidationControl_SwitchToBasicFilteringMode");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblDataSetValidationControl_SwitchToBasicFilteringMode");

                    if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) != System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }

                    // Each validation is reset to And with no parentheses, which IsAdvanced counts
                    // as basic.
                    foreach (DataSetValidation validation in _view.DataSetValidationDetail.Validations)
                    {
                        validation.OperatorType = OperatorType.And;
                        validation.OpeningParentheses = string.Empty;
                        validation.ClosingParentheses = string.Empty;
                    }

                    // The items were changed in place, so ResetBindings makes the grid reread
                    // every row.
                    _view.DataSetValidationDetail.Validations.ResetBindings();
                    OnDataChanged();
                }

                // Reached for every switch to advanced mode, for basic mode when nothing is
                // advanced, and after a confirmed reset.
                _view.BasicAdvancedMode = mode;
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
                // The insert entries appear only for definition models and only on the
                // RightCriteria column; each entry's Value is the row's bound item, which
                // InsertVariable and InsertCriteria read back as the validation to edit.
                if (_view.ValidationDetail is ValidationDefinitionDetailModel && e.ColumnName == "RightCriteria")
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
                // Checking or unchecking all sets Enabled on every validation of the grid, and
                // only for a definition that is not read-only.
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && !model.IsReadOnly)
                {
                    foreach (DataSetValidation validation in _view.DataSetValidationDetail.Validations)
                    {
                        validation.Enabled = e.IsChecked;
                    }

                    // Refreshes all rows after the in-place change of Enabled.
                    _view.DataSetValidationDetail.Validations.ResetBindings();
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
                // Nothing happens on an empty grid; a single validation is deleted without asking,
                // two or more only after a Yes.
                if (model != null && model.TaskDefinition != null && !model.IsReadOnly && _view.DataSetValidationDetail.Validations.Count > 0)
                {
                    if (_view.DataSetValidationDetail.Validations.Count > 1)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlDataSetValidationControl_DeleteValidations");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblDataSetValidationControl_DeleteValidations");

                        if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) != System.Windows.Forms.DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    // Only the DataSetValidation entries of the task are removed; validations of
                    // other types on the same task stay.
                    model.TaskDefinition.Validations.RemoveAll(entry => entry is DataSetValidation);
                    _view.DataSetValidationDetail.Validations.Clear();
                    OnDataChanged();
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
                    // Pages are numbered from 1: with three executions, page 3 loads
                    // TaskExecutions[2] and a page above 3 is ignored.
                    if (definition != null && definition.ContainsTaskExecution && e.NewPage <= definition.TaskExecutions.Count)
                    {
                        LoadExecution(definition.TaskExecutions[e.NewPage - 1]);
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
                // The row comes from the menu entry's Value and stays in _validationEntry until
                // the generators dialog closes.
                _validationEntry = e.MenuEntry.Value as DataSetValidation;
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if (_validationEntry != null && model != null)
                {
                    // The generators of the scenario suite are listed, with the one whose name
                    // equals the row's current right criteria preselected.
                    GeneratorsDetailModel data = new GeneratorsDetailModel(model.ScenarioSuite, model.IsReadOnly);
                    GeneratorModel selectedGenerator = data.GetGeneratorFromName(_validationEntry.RightCriteria);
                    GeneratorsDetailPresenter presenter = _view.ShowGeneratorsDetail(data, selectedGenerator, string.Empty);

                    // The handler detaches itself when this dialog closes.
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
                _validationEntry = e.MenuEntry.Value as DataSetValidation;
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if (_validationEntry != null && model != null)
                {
                    // The editor starts from the row's current right criteria, with the model's
                    // scenario suite and specification as context.
                    TestCriteriaEditorModel data = new TestCriteriaEditorModel(model.IsReadOnly)
                    {
                        ScenarioSuiteDefinition = model.ScenarioSuite,
                        ReferenceSpecificationId = model.SpecificationId,
                        Criteria = _validationEntry.RightCriteria
                    };

                    // Every Apply writes the editor's criteria into the row; Closed detaches both
                    // handlers again.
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
                    // The handler detaches from the closing dialog, so a later dialog gets its own
                    // subscription.
                    presenter.Closed -= GeneratorsDetailPresenter_Closed;
                }

                // A dialog closed without a selected generator leaves the criteria unchanged;
                // otherwise the generator's name becomes the right criteria.
                if (_validationEntry != null && e.SelectedGenerator != null)
                {
                    SetCriteria(e.SelectedGenerator.Name);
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
                // Only a non-empty event carrying a CriteriaEditorModel is applied.
                if (_validationEntry != null && !e.IsNullOrEmpty() && e.Object is CriteriaEditorModel)
                {
                    SetCriteria(((CriteriaEditorModel)e.Object).Criteria);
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
                if (_criteriaEditorPresenter != null)
                {
                    _criteriaEditorPresenter.Apply_Clicked -= CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed -= CriteriaEditorPresenter_Closed;
                    // Clearing the field makes a second Closed do nothing.
                    _criteriaEditorPresenter = null;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void SetCriteria(string criteria)
        {
            _validationEntry.RightCriteria = criteria;
            // ResetItem refreshes only the edited row, found by its index in the grid's list,
            // before DataChanged is raised.
            _view.DataSetValidationDetail.Validations.ResetItem(_view.DataSetValidationDetail.Validations.IndexOf(_validationEntry));
            OnDataChanged();
        }

        /// <summary>
        /// Shows the data set an execution of the task read.
        /// </summary>
        private void LoadExecution(BaseTaskExecution taskExecution)
        {
            var queryExecution = taskExecution as SQLQueryTaskExecution;
            // Only SQL query executions carry a data set; any other execution type, or null, gives
            // the data set control null.
            _dataSetPresenter.DisplayData(queryExecution != null ? queryExecution.QueryResult : null);
        }

        /// <summary>
        /// Whether a validation uses the settings of the advanced mode (or, parentheses).
        /// </summary>
        private static bool IsAdvanced(DataSetValidation validation)
        {
            // Advanced means an Or operator, or parentheses that are neither both empty nor
            // exactly "(" and ")": "(" with ")" is basic, while "((" with "))", or "(" with an
            // empty closing value, is advanced.
            return validation.OperatorType == OperatorType.Or
                || !(string.IsNullOrEmpty(validation.OpeningParentheses) && string.IsNullOrEmpty(validation.ClosingParentheses)
                     || validation.OpeningParentheses == "(" && validation.ClosingParentheses == ")");
        }

        private void OnDataChanged()
        {
            // Raised with EventArgs.Empty; listeners learn only that something changed, not what.
            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
