/*
 * Presenter that keeps an XML-field criteria view in step with the string form of an "XML"
 * function call. RegisterView must run first: it stores the view and attaches its event handlers,
 * and the other members read the view's model through the stored field. GetValue builds the call
 * string from the model's task path and XPath, and SetValue parses such a string back into the
 * model. Clicking browse opens a task picker, whose Closed event writes the chosen task's path and
 * specification id into the same model.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Text.RegularExpressions;

using Almevan.Test.BusinessObject;

using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI;


namespace Almevan.Test.Shared.Presentation
{
    public class XMLFieldCriteriaTypeControlPresenter : BaseCriteriaTypeControlPresenter
    {
        #region Private members

        private IXMLFieldCriteriaTypeControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        public void RegisterView(IXMLFieldCriteriaTypeControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The view is stored and handlers attached only when base registration succeeded;
                // otherwise _view stays null and later calls that use it throw a
                // NullReferenceException.
                if (this.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.XMLFieldCriteriaType_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_XMLFieldCriteriaType_PropertyChanged);
                    _view.BrowseTask_Clicked += new EventHandler<EventArgs>(View_BrowseTask_Clicked);
                }
            }
            catch (Exception e)
            {
                this.ManageException(ErrorType.Failure, e);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // A fresh delegate removes the earlier one because delegates compare equal by
                    // target and method. Any exception here is swallowed.
                    _view.XMLFieldCriteriaType_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_XMLFieldCriteriaType_PropertyChanged);
                    _view.BrowseTask_Clicked -= new EventHandler<EventArgs>(View_BrowseTask_Clicked);
                }
            }
            catch { }
        }

        public void DisplayData(XMLFieldCriteriaTypeModel data)
        {
            try
            {
                // The view keeps this object, so later calls to GetValue, SetValue and the browse
                // handlers read and change this same instance.
                _view.XMLFieldCriteriaType = data;
            }
            catch (Exception e)
            {
                this.ManageException(ErrorType.Failure, e);
            }
        }

        public override string GetValue()
        {
            string result = string.Empty;

            FunctionCallerTaskPath taskPath = new FunctionCallerTaskPath(_view.XMLFieldCriteriaType.TaskPath);
            string xPath = _view.XMLFieldCriteriaType.XPath;

            // The result is the form that SetValue parses back, so the two must stay in step.
            FunctionCallerXMLParameters parameters = new FunctionCallerXMLParameters(taskPath, false, xPath);

            result = parameters.ToString();

            return result;
        }

        public override void SetValue(string value)
        {
            // A null model or an empty string makes this a no-op, so the model keeps its current
            // values.
            if (_view.XMLFieldCriteriaType != null &&
                !string.IsNullOrEmpty(value))
            {
                // The pattern must expose the named groups FunctionName and Parameters. A string
                // that does not match, or names any function other than "XML", leaves the model
                // unchanged.
                Match match = Regex.Match(value, FunctionCaller.PATTERN_FUNCTION);

                if (match.Success)
                {
                    string functionName = match.Groups["FunctionName"].Value;
                    string parameters = match.Groups["Parameters"].Value;

                    if (functionName == "XML")
                    {
                        FunctionCallerXMLParameters functionParameters = new FunctionCallerXMLParameters(parameters);

                        _view.XMLFieldCriteriaType.TaskPath = functionParameters.TaskPath.ToString();
                        _view.XMLFieldCriteriaType.XPath = functionParameters.XPath;
                    }
                }
            }
        }
        #endregion

        #region View events

        private void View_XMLFieldCriteriaType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        private void View_BrowseTask_Clicked(object sender, EventArgs e)
        {
            try
            {
                SelectTaskModel selectTaskModel = new SelectTaskModel(_view.XMLFieldCriteriaType.ScenarioSuite);
                SelectTaskPresenter selectTaskPresenter = _view.ShowSelectTask(selectTaskModel);
                // A handler is attached for each dialog opened and removed again in
                // SelectTaskPresenter_Closed, so a handler never outlives its dialog.
                selectTaskPresenter.Closed += new EventHandler<ObjectEventArgs>(SelectTaskPresenter_Closed);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Failure, ex);
            }
        }

        #endregion

        #region Child events

        private void SelectTaskPresenter_Closed(object sender, ObjectEventArgs e)
        {
            try
            {
                // If the sender is not a SelectTaskPresenter, no handler is detached, but the
                // event's model is still applied.
                SelectTaskPresenter selectTaskPresenter = sender as SelectTaskPresenter;

                if (selectTaskPresenter != null)
                {
                    selectTaskPresenter.Closed -= new EventHandler<ObjectEventArgs>(SelectTaskPresenter_Closed);
                }

                SelectTaskModel selectedTaskModel = e.Object as SelectTaskModel;

                // When no model comes back or no task was selected, the current task path and
                // specification id are kept.
                if (selectedTaskModel != null && selectedTaskModel.SelectedTask != null)
                {
                    _view.XMLFieldCriteriaType.TaskPath = selectedTaskModel.TaskPath;
                    _view.XMLFieldCriteriaType.ReferenceSpecificationId = selectedTaskModel.SelectedTask.SpecificationId;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Failure, ex);
            }
        }

        #endregion
    }
}
