/*
 * Binds a data set criteria view to a function-call text value. GetValue builds that text from the
 * model's task path, iteration, column, row and table, and SetValue parses a text whose function
 * name is DataSet back into those same fields. RegisterView must run first, because it stores the
 * view that every other member reads. When the model reports a TaskPath change, the presenter
 * looks up scenario, action and task in the suite and, for an SQL query task, fills the view's
 * column list. The browse button opens a task picker whose Closed event writes the chosen path
 * back into the model.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Almevan.Test.BusinessObject;


namespace Almevan.Test.Shared.Presentation
{
    public class DataSetCriteriaTypeControlPresenter : BaseCriteriaTypeControlPresenter
    {
        /// <summary>
        /// Set only by a successful RegisterView; stays null until then.
        /// </summary>
        private IDataSetCriteriaTypeControlView _view;
        private ResourceManager _resourceManager;

        public void RegisterView(IDataSetCriteriaTypeControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Fields are stored and handlers attached only when the base registration
                // succeeded; otherwise _view keeps its earlier value.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.DataSetCriteriaType_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_DataSetCriteriaType_PropertyChanged);
                    _view.BrowseTask_Clicked += new EventHandler<EventArgs>(View_BrowseTask_Clicked);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Almevan, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Makes a call before registration a no-op. Removing with a new delegate instance
                // works because delegates compare equal by target and method.
                if (_view != null)
                {
                    _view.DataSetCriteriaType_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_DataSetCriteriaType_PropertyChanged);
                    _view.BrowseTask_Clicked -= new EventHandler<EventArgs>(View_BrowseTask_Clicked);
                }
            }
            catch { }
        }

        /// <summary>
        /// Manages the display of the data contained in data.
        /// </summary>
        /// <param name="data">The <see cref="DataSetCriteriaTypeModel"/> to display.</param>
        public void DisplayData(DataSetCriteriaTypeModel data)
        {
            try
            {
                // Replaces the whole model shown by the view; GetValue, SetValue and both handlers
                // read this same object.
                _view.DataSetCriteriaType = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Almevan, ex);
            }
        }

        /// <summary>
        /// Returns an empty string when the view has no model, so an unset criteria yields no
        /// value.
        /// </summary>
        public override string GetValue()
        {            
            if (_view.DataSetCriteriaType != null)
            {
                // The stored task path text is parsed into its parts and passed, along with the
                // other four fields, to the parameters object whose ToString produces the result.
                FunctionCallerTaskPath taskPath = new FunctionCallerTaskPath(_view.DataSetCriteriaType.TaskPath);
                string iteration = _view.DataSetCriteriaType.TaskIteration;
                string column = _view.DataSetCriteriaType.Column;
                string row = _view.DataSetCriteriaType.Row;
                string table = _view.DataSetCriteriaType.Table;
                FunctionCallerDatasetParameters parameters = new FunctionCallerDatasetParameters(taskPath, iteration, column, row, table);
                
                return parameters.ToString();
            }

            return string.Empty;
        }

        public override void SetValue(string value)
        {
            //Verify you are dealing with a function call
            if (_view.DataSetCriteriaType != null && !string.IsNullOrEmpty(value))
            {
                // The pattern exposes named groups FunctionName and Parameters, which the next
                // lines read.
                Match match = Regex.Match(value, FunctionCaller.PATTERN_FUNCTION);
                if (match.Success)
                {
                    string functionName = match.Groups["FunctionName"].Value;
                    string parametersValue = match.Groups["Parameters"].Value;

                    // A text naming any other function, or one that does not match the pattern,
                    // leaves the model unchanged.
                    if (functionName == "DataSet")
                    {
                        FunctionCallerDatasetParameters parameters = new FunctionCallerDatasetParameters(parametersValue);

                        // The parsed task path is turned back into text because the model stores
                        // it as a string.
                        _view.DataSetCriteriaType.TaskPath = parameters.TaskPath.ToString();
                        _view.DataSetCriteriaType.TaskIteration = parameters.TaskIteration;
                        _view.DataSetCriteriaType.Column = parameters.Column;
                        _view.DataSetCriteriaType.Row = parameters.Row;
                        _view.DataSetCriteriaType.Table = parameters.Table;
                    }
                }
            }
        }

        /// <summary>
        /// Handles a property change of the data set criteria type; refreshes the available columns when the task path changes.
        /// </summary>
        /// <param name="sender">Object which generated the event.</param>
        /// <param name="e">Property changed event arguments.</param>
        private void View_DataSetCriteriaType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Changes to any other property are ignored.
                if (e.PropertyName == "TaskPath")
                {
                    FunctionCallerTaskPath taskPath = new FunctionCallerTaskPath(_view.DataSetCriteriaType.TaskPath);

                    // All three path parts must be non-empty; if any is missing, the lookup is
                    // skipped and the view keeps its previous column list.
                    if (!String.IsNullOrEmpty(taskPath.Scenario) && !String.IsNullOrEmpty(taskPath.Action) && !String.IsNullOrEmpty(taskPath.Task))
                    {
                        ScenarioSuiteDefinition scenarioSuite = _view.DataSetCriteriaType.ScenarioSuite;
                        if(scenarioSuite != null)
                        {
                            ScenarioDefinition scenario = scenarioSuite.GetScenario(taskPath.Scenario);
                            if (scenario != null)
                            {
                                ActionDefinition action = scenario.GetAction(taskPath.Action);
                                if(action != null)
                                {
                                    BaseTaskDefinition task = action.GetTaskByName(taskPath.Task);
                                    // A missing task, or a task of another type, also leaves the
                                    // columns unchanged.
                                    if (task is SQLQueryTaskDefinition)
                                    {
                                        ((SQLQueryTaskDefinition)task).UpdateCachedColumnNames();
                                        // The cache is refreshed on the line above before it is
                                        // read, so the view receives the task's current column
                                        // names.
                                        _view.Columns = ((SQLQueryTaskDefinition)task).CachedColumnNames;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Almevan, ex);
            }
        }

        private void View_BrowseTask_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The picker is seeded with the model's suite so it can offer that suite's tasks.
                SelectTaskModel selectTaskModel = new SelectTaskModel(_view.DataSetCriteriaType.ScenarioSuite);
                SelectTaskPresenter selectTaskPresenter = _view.ShowSelectTask(selectTaskModel);
                // The result arrives only through this Closed event; this method does not wait for
                // the picker.
                selectTaskPresenter.Closed += new EventHandler<ObjectEventArgs>(SelectTaskPresenter_Closed);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Almevan, ex);
            }
        }

        private void SelectTaskPresenter_Closed(object sender, ObjectEventArgs e)
        {
            try
            {
                SelectTaskPresenter selectTaskPresenter = sender as SelectTaskPresenter;
                if (selectTaskPresenter != null)
                {
                    // Detaches from this picker so the handler runs once per picker and the
                    // presenter is no longer referenced by it.
                    selectTaskPresenter.Closed -= SelectTaskPresenter_Closed;
                }

                SelectTaskModel selectTaskModel = e.Object as SelectTaskModel;
                // If the picker returns no model or no selected task, the current task path is
                // kept.
                if (selectTaskModel != null && selectTaskModel.SelectedTask != null)
                {
                    _view.DataSetCriteriaType.TaskPath = selectTaskModel.TaskPath;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Almevan, ex);
            }
        }


    }
}
