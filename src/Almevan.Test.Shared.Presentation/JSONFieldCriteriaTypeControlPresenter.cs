/*
 * Connects a JSON field criteria view to a function-call text of the form matched by
 * FunctionCaller.PATTERN_FUNCTION. GetValue formats the view model's task path and JSON path
 * through FunctionCallerJSONParameters, and SetValue parses such a text back into the same model,
 * but only when the function name is "JSON". RegisterView must run first: it stores the view and
 * subscribes to its browse button, and the other methods dereference the stored view without
 * checking it. A browse click opens a task selector, and that selector's Closed handler writes the
 * chosen task path back into the model that DisplayData installed.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;
using System.Resources;
using System.Text.RegularExpressions;
using Almevan.Shared.Entity.FunctionCaller;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// JSON field criteria type control presenter.
    /// </summary>
    public class JSONFieldCriteriaTypeControlPresenter : BaseCriteriaTypeControlPresenter
    {
        #region Fields
        /// <summary>
        /// Assigned only when base registration succeeds; GetValue, SetValue and the event handlers
        /// use it without a null check, so they need a registered view.
        /// </summary>
        private IJSONFieldCriteriaTypeControlView _view = null;

        private ResourceManager _resourceManager = null;
        #endregion

        #region Methods - Presenter management
        /// <summary>
        /// Register a new view.
        /// </summary>
        /// <param name="view">
        /// The view to register.
        /// </param>
        /// <param name="resourceManager">
        /// The ResourceManager that contains localized texts of the view.
        /// </param>
        public void RegisterView(IJSONFieldCriteriaTypeControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The cast to IBaseView selects the base-class overload instead of calling this
                // method again.
                this.RegisterView((IBaseView)view, resourceManager);
                // If the base class refused the view, no field is set and no handler is attached,
                // so _view stays null.
                if (this.IsViewRegistered == true)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.BrowseTask_Clicked += this.View_BrowseTask_Clicked;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Unregister the view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.BrowseTask_Clicked -= this.View_BrowseTask_Clicked;
                }
            }
            catch { }
        }
        #endregion

        #region Methods - Data management
        /// <summary>
        /// Used to display the data in the view.
        /// </summary>
        /// <param name="data">
        /// The data to display.
        /// </param>
        public void DisplayData(JSONFieldCriteriaTypeModel data)
        {
            try
            {
                _view.JSONFieldCriteriaType = data;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Reads TaskPath and JsonPath from the current model, wraps the path in
        /// FunctionCallerTaskPath and returns the text FunctionCallerJSONParameters produces from
        /// both; a null model is not guarded here.
        /// </summary>
        public override string GetValue()
        {
            FunctionCallerTaskPath taskPath = new FunctionCallerTaskPath(_view.JSONFieldCriteriaType.TaskPath);
            string jsonPath = _view.JSONFieldCriteriaType.JsonPath;

            FunctionCallerJSONParameters parameters = new FunctionCallerJSONParameters(taskPath, jsonPath);
            return parameters.ToString();
        }

        public override void SetValue(string value)
        {
            // A null model or an empty value leaves the model as it was.
            if (_view.JSONFieldCriteriaType != null && string.IsNullOrEmpty(value) == false)
            {
                // The pattern must supply the named groups FunctionName and Parameters; a text
                // that does not match, or that names any function other than "JSON", is ignored
                // without error.
                Match match = Regex.Match(value, FunctionCaller.PATTERN_FUNCTION);
                if (match.Success == true)
                {
                    string functionName = match.Groups["FunctionName"].Value;
                    string parameters = match.Groups["Parameters"].Value;

                    if (functionName == "JSON")
                    {
                        // The inverse of GetValue: the parameter text is split back into a task
                        // path, stored as text, and a JSON path.
                        FunctionCallerJSONParameters parser = new FunctionCallerJSONParameters(parameters);
                        _view.JSONFieldCriteriaType.TaskPath = parser.TaskPath.ToString();
                        _view.JSONFieldCriteriaType.JsonPath = parser.JsonPath;
                    }
                }
            }
        }
        #endregion

        #region Events Management
        private void View_BrowseTask_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The selector is seeded with the model's scenario suite, so the tasks it offers
                // come from that suite.
                SelectTaskModel data = new SelectTaskModel(_view.JSONFieldCriteriaType.ScenarioSuite);
                SelectTaskPresenter presenter = _view.ShowSelectTask(data);
                // One subscription per opened selector; the Closed handler removes it so the
                // presenter does not keep each dialog's presenter referenced.
                presenter.Closed += this.SelectTaskPresenter_Closed;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void SelectTaskPresenter_Closed(object sender, ObjectEventArgs e)
        {
            try
            {
                SelectTaskPresenter presenter = sender as SelectTaskPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= this.SelectTaskPresenter_Closed;
                }

                SelectTaskModel selectTaskModel = e.Object as SelectTaskModel;
                // Only a model with a selected task updates TaskPath; cancelling keeps the old
                // path, and JsonPath is never changed here.
                if (selectTaskModel != null && selectTaskModel.SelectedTask != null)
                {
                    _view.JSONFieldCriteriaType.TaskPath = selectTaskModel.TaskPath;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion
    }
}
