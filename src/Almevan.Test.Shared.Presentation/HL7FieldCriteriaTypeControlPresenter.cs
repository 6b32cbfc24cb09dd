/*
 * Edits a criterion that points at one HL7 field position in a message produced by a test task,
 * and converts that criterion to and from the function-call text used for criteria. RegisterView
 * hooks the view's model-change and browse events, and DisplayData binds a model and loads the
 * segment, field, component and subcomponent choice lists. Changes cascade downward: a new segment
 * resets the field, a new field resets the component, and a new component resets the subcomponent.
 * Browsing opens a task picker, and its Closed event writes the chosen task path and specification
 * id back to the model.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Text.RegularExpressions;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Overrides GetValue and SetValue so the criterion can round-trip through a single string.
    /// </summary>
    public class HL7FieldCriteriaTypeControlPresenter : BaseCriteriaTypeControlPresenter
    {
        // Fields
        private IHL7FieldCriteriaTypeControlView _view;
        private ResourceManager _resourceManager;

        // Methods
        public void RegisterView(IHL7FieldCriteriaTypeControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration decides whether the view is accepted. Handlers are wired
                // only when IsViewRegistered reports success, so a rejected view gets no
                // subscriptions.
                base.RegisterView(view, resourceManager);
                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Model edits made through the view reach this presenter here, which drives
                    // the choice-list cascade.
                    _view.HL7FieldCriteriaType_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_HL7FieldCriteriaType_PropertyChanged);
                    _view.BrowseTask_Clicked += new EventHandler<EventArgs>(View_BrowseTask_Clicked);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        /// <summary>
        /// Detaches the same handler methods that RegisterView attached. Exceptions are swallowed,
        /// so teardown never throws to the caller.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.HL7FieldCriteriaType_PropertyChanged -= View_HL7FieldCriteriaType_PropertyChanged;
                    _view.BrowseTask_Clicked -= View_BrowseTask_Clicked;
                }
            }
            catch (Exception)
            {

            }
        }

        public void DisplayData(HL7FieldCriteriaTypeModel data)
        {
            try
            {
                // The model is assigned before the refresh because each Update method reads its
                // list from _view.HL7FieldCriteriaType. A null model leaves the lists unchanged.
                _view.HL7FieldCriteriaType = data;
                UpdateAvailableSelections();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        /// <summary>
        /// Reads the nine position values straight from the bound model with no null check, so
        /// DisplayData must have supplied a model first. The model's TaskPath string is wrapped in
        /// FunctionCallerTaskPath, and the whole set is serialized by
        /// FunctionCallerHL7Parameters.ToString.
        /// </summary>
        public override string GetValue()
        {
            FunctionCallerTaskPath taskPath = new FunctionCallerTaskPath(_view.HL7FieldCriteriaType.TaskPath);
            bool useAck = _view.HL7FieldCriteriaType.UseAck;
            int messageIndex = _view.HL7FieldCriteriaType.MessageIndex;
            string segment = _view.HL7FieldCriteriaType.Segment;
            int segmentRepetition = _view.HL7FieldCriteriaType.SegmentRepetition;
            int field = _view.HL7FieldCriteriaType.Field;
            int fieldRepetition = _view.HL7FieldCriteriaType.FieldRepetition;
            int component = _view.HL7FieldCriteriaType.Component;
            int subComponent = _view.HL7FieldCriteriaType.SubComponent;

            FunctionCallerHL7Parameters functionParameter = new FunctionCallerHL7Parameters(taskPath, useAck, messageIndex, segment, segmentRepetition, field, fieldRepetition, component, subComponent);

            string funtionValue = functionParameter.ToString();

            return funtionValue;

        }

        /// <summary>
        /// This is the inverse of GetValue. The text is matched against
        /// FunctionCaller.PATTERN_FUNCTION, and only a match whose FunctionName group is exactly
        /// "HL7" is applied. Any other function name, text that does not match, an empty value or a
        /// missing model leaves the model untouched.
        /// </summary>
        public override void SetValue(string value)
        {
            if (_view.HL7FieldCriteriaType != null && !string.IsNullOrEmpty(value))
            {
                Match match = Regex.Match(value, FunctionCaller.PATTERN_FUNCTION);
                if (match.Success)
                {
                    string sFunctionName = match.Groups["FunctionName"].Value;
                    string sParameter = match.Groups["Parameters"].Value;
                    if (sFunctionName == "HL7")
                    {
                        // The Parameters group is parsed by FunctionCallerHL7Parameters. The task
                        // path is stored back in its string form, which is the same form GetValue
                        // reads.
                        FunctionCallerHL7Parameters functionParameter = new FunctionCallerHL7Parameters(sParameter);

                        _view.HL7FieldCriteriaType.TaskPath = functionParameter.TaskPath.ToString();
                        _view.HL7FieldCriteriaType.UseAck = functionParameter.UseAck;
                        _view.HL7FieldCriteriaType.MessageIndex = functionParameter.MessageIndex;
                        _view.HL7FieldCriteriaType.Segment = functionParameter.Segment;
                        _view.HL7FieldCriteriaType.SegmentRepetition = functionParameter.SegmentRepetition;
                        _view.HL7FieldCriteriaType.Field = functionParameter.Field;
                        _view.HL7FieldCriteriaType.FieldRepetition = functionParameter.FieldRepetition;
                        _view.HL7FieldCriteriaType.Component = functionParameter.Component;
                        _view.HL7FieldCriteriaType.SubComponent = functionParameter.SubComponent;
                    }
                }
            }
        }

        private void View_HL7FieldCriteriaType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // A specification change reloads only the segment list; the current segment
                // selection is not reset here.
                if (e.PropertyName == (HL7FieldCriteriaTypeModel.PROPERTY_REFERENCE_SPECIFICATION_ID))
                {
                    UpdateAvailableSegments();
                }
                else if (e.PropertyName == (HL7FieldCriteriaTypeModel.PROPERTY_SEGMENT))
                {
                    // A new segment invalidates the chosen field, so Field is set to -1 before the
                    // field list is reloaded for the new segment.
                    _view.HL7FieldCriteriaType.Field = -1;
                    UpdateAvailableFields();
                }
                else if (e.PropertyName == (HL7FieldCriteriaTypeModel.PROPERTY_FIELD))
                {
                    // The same cascade one level down: the component is reset to -1 before the
                    // components for the new field are loaded.
                    _view.HL7FieldCriteriaType.Component = -1;
                    UpdateAvailableComponents();
                }
                else if (e.PropertyName == (HL7FieldCriteriaTypeModel.PROPERTY_COMPONENT))
                {
                    // The subcomponent is reset to -1 before the subcomponents for the new
                    // component are loaded.
                    _view.HL7FieldCriteriaType.SubComponent = -1;
                    UpdateAvailableSubComponents();
                }

                // This runs after every property change, including names not matched above, so the
                // view re-reads its selections after any model edit.
                _view.UpdateCurrentSelections();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void View_BrowseTask_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The picker is scoped to the model's ScenarioSuite. Its result arrives later
                // through the Closed event, not as a return value.
                SelectTaskModel selectTaskModel = new SelectTaskModel(_view.HL7FieldCriteriaType.ScenarioSuite);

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
                // Unsubscribing on close means each picker is handled once and no subscription
                // outlives it. A sender of any other type is skipped.
                SelectTaskPresenter selectTaskPresenter = sender as SelectTaskPresenter;
                if (selectTaskPresenter != null)
                {
                    selectTaskPresenter.Closed -= SelectTaskPresenter_Closed;
                }

                SelectTaskModel selectTaskModel = e.Object as SelectTaskModel;
                if (selectTaskModel != null)
                {
                    // The task path is copied even when no task object was selected.
                    _view.HL7FieldCriteriaType.TaskPath = selectTaskModel.TaskPath;
                    if (selectTaskModel.SelectedTask != null)
                    {
                        // For an outbound message task read without its acknowledgement, the
                        // configuration specification id is used. With UseAck set, or for any
                        // other task type, the task's own SpecificationId is used. If the model
                        // raises PropertyChanged for ReferenceSpecificationId, the handler above
                        // reloads the segment list.
                        if (_view.HL7FieldCriteriaType.UseAck == false && selectTaskModel.SelectedTask is Test.BusinessObject.OutboundMessageTaskDefinition)
                            _view.HL7FieldCriteriaType.ReferenceSpecificationId = ((Test.BusinessObject.OutboundMessageTaskDefinition)selectTaskModel.SelectedTask).ConfigurationSpecificationId;
                        else
                            _view.HL7FieldCriteriaType.ReferenceSpecificationId = selectTaskModel.SelectedTask.SpecificationId;
                    }
                }

            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        /// <summary>
        /// Refreshes the four lists from the outermost level down, in the same order as the
        /// cascade.
        /// </summary>
        private void UpdateAvailableSelections()
        {
            UpdateAvailableSegments();
            UpdateAvailableFields();
            UpdateAvailableComponents();
            UpdateAvailableSubComponents();
        }

        /// <summary>
        /// Each Update method copies one list from the model to the view. It does nothing when no
        /// view or no model is bound.
        /// </summary>
        private void UpdateAvailableSegments()
        {
            if ((_view != null) && (_view.HL7FieldCriteriaType != null))
            {
                _view.AvailableSegments = _view.HL7FieldCriteriaType.AvailableSegments;
            }
        }

        private void UpdateAvailableFields()
        {
            if ((_view != null) && (_view.HL7FieldCriteriaType != null))
            {
                _view.AvailableFields = _view.HL7FieldCriteriaType.AvailableFields;
            }
        }

        private void UpdateAvailableComponents()
        {
            if ((_view != null) && (_view.HL7FieldCriteriaType != null))
            {
                _view.AvailableComponents = _view.HL7FieldCriteriaType.AvailableComponents;
            }
        }

        private void UpdateAvailableSubComponents()
        {
            if ((_view != null) && (_view.HL7FieldCriteriaType != null))
            {
                _view.AvailableSubComponents = _view.HL7FieldCriteriaType.AvailableSubComponents;
            }
        }
    }
}
