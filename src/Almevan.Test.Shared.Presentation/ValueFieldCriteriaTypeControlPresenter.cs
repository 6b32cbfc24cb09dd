/*
 * Edits a criterion that names a test task and whether its acknowledgement is used, and converts
 * that criterion to and from the function-call text used for criteria. The view's browse button
 * opens a task picker scoped to the model's scenario suite, and the picker's Closed event writes
 * the chosen task path back. GetValue and SetValue read and write the bound model without a null
 * check on the view, so DisplayData must have supplied a model first.
 */
using System;
using System.Resources;
using System.Text.RegularExpressions;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public class ValueFieldCriteriaTypeControlPresenter : BaseCriteriaTypeControlPresenter
    {
        // Fields
        private IValueFieldCriteriaTypeControlView _view;
        private ResourceManager _resourceManager;

        // Methods
        public void RegisterView(IValueFieldCriteriaTypeControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Only the browse event is wired; model edits made in the view are not
                    // observed by this presenter.
                    _view.BrowseTask_Clicked += new EventHandler<EventArgs>(View_BrowseTask_Clicked);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        /// <summary>
        /// Detaches the browse handler. Exceptions are swallowed so teardown never throws to the
        /// caller.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.BrowseTask_Clicked -= View_BrowseTask_Clicked;
                }
            }
            catch (Exception)
            {

            }
        }

        public void DisplayData(ValueFieldCriteriaTypeModel data)
        {
            try
            {
                _view.ValueFieldCriteriaType = data;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        public override string GetValue()
        {
            // The model's TaskPath string is wrapped in FunctionCallerTaskPath, then serialized
            // together with UseAck by FunctionCallerValueParameters.ToString.
            FunctionCallerTaskPath taskPath = new FunctionCallerTaskPath(_view.ValueFieldCriteriaType.TaskPath);
            bool useAck = _view.ValueFieldCriteriaType.UseAck;

            FunctionCallerValueParameters functionParameter = new FunctionCallerValueParameters(taskPath, useAck);

            string funtionValue = functionParameter.ToString();

            return funtionValue;
        }

        /// <summary>
        /// This is the inverse of GetValue. Text that matches FunctionCaller.PATTERN_FUNCTION is
        /// applied only when its FunctionName group is exactly "Value". Other function names, text
        /// that does not match, an empty value or a missing model change nothing.
        /// </summary>
        public override void SetValue(string value)
        {
            if (_view.ValueFieldCriteriaType != null && !string.IsNullOrEmpty(value))
            {
                Match match = Regex.Match(value, FunctionCaller.PATTERN_FUNCTION);
                if (match.Success)
                {
                    string sFunctionName = match.Groups["FunctionName"].Value;
                    string sParameter = match.Groups["Parameters"].Value;
                    if (sFunctionName == "Value")
                    {
                        // The Parameters group is parsed here, and the task path is written back
                        // in its string form, which is the form GetValue reads.
                        FunctionCallerValueParameters functionParameter = new FunctionCallerValueParameters(sParameter);

                        _view.ValueFieldCriteriaType.TaskPath = functionParameter.TaskPath.ToString();
                        _view.ValueFieldCriteriaType.UseAck = functionParameter.UseAck;
                    }
                }
            }
        }

        private void View_BrowseTask_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The picker is limited to the model's ScenarioSuite. The chosen task comes back
                // through the Closed event.
                SelectTaskModel selectTaskModel = new SelectTaskModel(_view.ValueFieldCriteriaType.ScenarioSuite);

                SelectTaskPresenter selectTaskPresenter = _view.ShowSelectTask(selectTaskModel);
                selectTaskPresenter.Closed += SelectTaskPresenter_Closed;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void SelectTaskPresenter_Closed(object sender, ObjectEventArgs e)
        {
            try
            {
                // Detaching on close means each picker reaches this handler once through this
                // subscription. A sender of any other type is skipped.
                SelectTaskPresenter selectTaskPresenter = sender as SelectTaskPresenter;
                if (selectTaskPresenter != null)
                {
                    selectTaskPresenter.Closed -= SelectTaskPresenter_Closed;
                }

                SelectTaskModel selectTaskModel = e.Object as SelectTaskModel;
                // Unlike the HL7 criterion, the path is copied only when a task was actually
                // selected, so closing without a selection keeps the previous path.
                if (selectTaskModel != null && selectTaskModel.SelectedTask != null)
                {
                    _view.ValueFieldCriteriaType.TaskPath = selectTaskModel.TaskPath;
                }

            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }
    }
}
