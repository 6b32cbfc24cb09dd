/*
 * Shows a task's JSON validations in two child controls, a criteria grid and a document
 * comparison, and writes user edits back into the task definition. RegisterView must run first,
 * because DisplayData and every handler read the stored view. DisplayData creates each child
 * presenter the first time it is needed and reuses it on later calls, while the grid model is
 * rebuilt on every call. A grid edit replaces the task's JsonPathValidation entries in one pass,
 * and a new expected document updates the comparison validation; both then raise DataChanged.
 * Edits are written back only when the shown detail is a ValidationDefinitionDetailModel with a
 * task definition.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.Json.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Test.BusinessObject;
using Newtonsoft.Json.Linq;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the JSON validations of a task.
    /// </summary>
    public class JsonValidationControlPresenter : PresenterBase
    {
        #region Private Fields

        private IJsonValidationControlView _view;
        private ResourceManager _resourceManager;
        private JsonEvaluationControlPresenter _jsonEvaluationPresenter;
        private JsonComparisonControlPresenter _jsonComparisonPresenter;
        /// <summary>
        /// Replaced on each DisplayData call; Criteria_ListChanged compares its sender with this
        /// list so that only edits to the grid now shown are written back to the task.
        /// </summary>
        private JsonEvaluationCriteriaModel _criteria;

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
        public void RegisterView(IJsonValidationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
            }
            catch (Exception ex)
            {
                // Failures are handed to the base class as blocking errors and are not thrown to
                // the caller.
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Stops listening to the view.
        /// </summary>
        public void UnregisterView()
        {
            // Only the comparison presenter's handler is detached; if DisplayData never ran, there
            // is nothing to detach.
            if (_jsonComparisonPresenter != null)
            {
                _jsonComparisonPresenter.BaseJson_Changed -= JsonComparisonPresenter_BaseJson_Changed;
            }
        }

        /// <summary>
        /// Shows the validations of a task.
        /// </summary>
        public void DisplayData(BaseValidationDetailModel data)
        {
            try
            {
                _view.ValidationDetail = data;
                // The evaluation control is requested from the view once and reused afterwards.
                if (_jsonEvaluationPresenter == null)
                {
                    _jsonEvaluationPresenter = _view.ShowJsonEvaluationControl();
                }

                // The task's JSON path validations are the criteria of the grid.
                _criteria = new JsonEvaluationCriteriaModel();
                // Each validation is copied into a new criterion model, so grid edits do not
                // change data.JsonPathValidations directly; they reach the task only through
                // Criteria_ListChanged.
                foreach (JsonPathValidation validation in data.JsonPathValidations)
                {
                    _criteria.Criteria.Add(new JsonEvaluationCriterionModel { Enabled = validation.Enabled, Path = validation.Path, IsType = validation.IsType, OperationType = validation.OperationType, ExpectedValue = validation.ExpectedValue });
                }
                _criteria.Criteria.ListChanged += Criteria_ListChanged;
                // The flag passed is whether the detail is a ValidationExecutionDetailModel rather
                // than a definition.
                _jsonEvaluationPresenter.DisplayCriteria(_criteria, data is ValidationExecutionDetailModel);

                // The comparison: the task's expected document and the result.
                if (_jsonComparisonPresenter == null)
                {
                    _jsonComparisonPresenter = _view.ShowJsonComparisonControl();
                    // Subscribing only when the presenter is first created keeps exactly one
                    // handler attached, however many times DisplayData runs.
                    _jsonComparisonPresenter.BaseJson_Changed += JsonComparisonPresenter_BaseJson_Changed;
                }

                JsonComparisonValidation comparison = data.JsonComparisonValidation;
                // A missing comparison validation, empty text, or text that is not valid JSON all
                // reach the comparison control as null.
                _jsonComparisonPresenter.DisplayData(ParseJson(comparison?.ExpectedJson), ParseJson(data.Result), comparison?.Options, data is ValidationExecutionDetailModel);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void Criteria_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                if (model != null && model.TaskDefinition != null && sender == _criteria.Criteria)
                {
                    // The task's other validation kinds are kept, and one path validation is
                    // appended per grid row, in grid order. For example, a list holding a
                    // comparison and two path validations, after one row is added to the grid,
                    // becomes the comparison followed by three path validations.
                    model.TaskDefinition.Validations.RemoveAll(entry => entry is JsonPathValidation);
                    model.TaskDefinition.Validations.AddRange(_criteria.Criteria.Select(entry => entry.ToCriterion().ToValidation()));
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void JsonComparisonPresenter_BaseJson_Changed(object sender, ObjectEventArgs<JToken> e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                // DeepEquals compares document structure, so text that differs from the stored
                // ExpectedJson only in formatting counts as no change and raises no DataChanged.
                if (model != null && model.TaskDefinition != null && !JToken.DeepEquals(e.Object, ParseJson(model.JsonComparisonValidation.ExpectedJson)))
                {
                    // The comparison is made once an expected document is given.
                    model.JsonComparisonValidation.ExpectedJson = e.Object?.ToString();
                    // Clearing the document stores null as ExpectedJson and disables the
                    // comparison; any document enables it.
                    model.JsonComparisonValidation.Enabled = e.Object != null;
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// The document of a text; null when the text is empty or no JSON.
        /// </summary>
        private static JToken ParseJson(string text)
        {
            try
            {
                // Empty text is checked first so that Parse is never called on it; only reader
                // errors are turned into null.
                return string.IsNullOrEmpty(text) ? null : JToken.Parse(text);
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                return null;
            }
        }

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
