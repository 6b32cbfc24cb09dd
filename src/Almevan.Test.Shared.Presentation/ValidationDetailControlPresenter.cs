/*
 * Hosts a single validation sub-editor whose kind follows the model's ValidationDetailType, and
 * limits which kinds can be picked according to the task type. DisplayData first sets the allowed
 * kinds and then shows the matching sub-editor. Later type selections arrive as property-changed
 * notifications and swap the sub-editor through the Show and Hide method pairs. Before the type
 * changes on a definition model, the changing handler either clears the task's existing
 * validations or, if the user declines the confirmation, cancels the change. Data changes from the
 * view and from the sub-editors funnel into ManageDataChanged, which raises DataChanged only for
 * ValidationDefinitionDetailModel instances.
 */
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Keeps one reference per sub-editor kind. After any Show method runs, every reference except
    /// the one just shown is null.
    /// </summary>
    public class ValidationDetailControlPresenter : PresenterBase
    {

        // Fields
        private IValidationDetailControlView _view;
        /// <summary>
        /// Used only to look up the title and message text for the type-switch confirmation.
        /// </summary>
        private ResourceManager _resourceManager;

        /// <summary>
        /// Each field is filled lazily by its Show method from the view's factory call and cleared
        /// by its Hide method. A non-null field marks the kind this presenter last showed and still
        /// tracks.
        /// </summary>
        private BasicValidationControlPresenter _basicValidationPresenter;
        private CheckListValidationControlPresenter _checkListValidationPresenter;
        private DataSetValidationControlPresenter _dataSetValidationPresenter;
        private ER7ValidationControlPresenter _er7ValidationPresenter;
        private XMLValidationControlPresenter _xmlValidationPresenter;
        private JsonValidationControlPresenter _jsonValidationPresenter;
        private HttpRequestResultValidationControlPresenter _httpRequestResultValidationPresenter;
        private JavascriptValidationControlPresenter _javascriptValidationPresenter;

        /// <summary>
        /// Carries the definition model whenever a change must be propagated. It is never raised
        /// for other BaseValidationDetailModel kinds.
        /// </summary>
        public event EventHandler<ValidationDetailDataChangedEventArgs> DataChanged;

        /// <summary>
        /// Relays the ER7 sub-editor's request unchanged, with that sub-editor kept as the sender.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        // Methods
        public void RegisterView(IValidationDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Changing is subscribed alongside Changed so that a type switch can be vetoed
                    // before it is applied.
                    _view.ValidationDetail_PropertyChanging += new EventHandler<PropertyChangingEventArgs>(View_ValidationDetail_PropertyChanging);
                    _view.ValidationDetail_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_ValidationDetail_PropertyChanged);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.ValidationDetail_PropertyChanging -= View_ValidationDetail_PropertyChanging;
                    _view.ValidationDetail_PropertyChanged -= View_ValidationDetail_PropertyChanged;
                }

                // Dropping the sub-editors listed here detaches their DataChanged handlers so they
                // no longer call into this presenter. Any exception during teardown is swallowed.
                HideBasicValidation();
                HideCheckListValidation();
                HideDataSetValidation();
                HideER7Validation();
                HideXMLValidation();
                HideJsonValidation();
                HideHttpRequestResultValidation();
            }
            catch (Exception)
            {

            }
        }

        public void DisplayData(BaseValidationDetailModel data)
        {
            try
            {
                // The model is assigned before the checks because both switches read the view's
                // copy. A null model skips both switches, so the current sub-editor stays as it
                // was.
                _view.ValidationDetail = data;
                if (_view.ValidationDetail != null)
                {
                    // The allowed types depend only on TaskType. A manual task offers only
                    // CheckList, and an SQL query task offers DataSet, HL7, XML and Json. A web
                    // service task offers Default, HL7, XML, Json, HttpRequestResult and
                    // Javascript. Every other task type gets the web service set without
                    // HttpRequestResult.
                    switch (data.TaskType)
                    {
                        case TestElementType.ManualTask:
                            {
                                _view.AvailableValidationTypes = new HashSet<ValidationType>()
                                {
                                    ValidationType.CheckList
                                };
                                break;
                            }
                        case TestElementType.SQLQueryTask:
                            {
                                _view.AvailableValidationTypes = new HashSet<ValidationType>()
                                {
                                    ValidationType.DataSet,
                                    ValidationType.HL7,
                                    ValidationType.XML,
                                    ValidationType.Json
                                };
                                break;
                            }
                        case TestElementType.WebServiceTask:
                            {
                                _view.AvailableValidationTypes = new HashSet<ValidationType>()
                                {
                                    ValidationType.Default,
                                    ValidationType.HL7,
                                    ValidationType.XML,
                                    ValidationType.Json,
                                    ValidationType.HttpRequestResult,
                                    ValidationType.Javascript
                                };
                                break;
                            }
                        default:
                            {
                                _view.AvailableValidationTypes = new HashSet<ValidationType>()
                                {
                                    ValidationType.Default,
                                    ValidationType.HL7,
                                    ValidationType.XML,
                                    ValidationType.Json,
                                    ValidationType.Javascript
                                };
                                break;
                            }
                    }

                    // HL7 is served by the ER7 sub-editor. Default and any value not listed fall
                    // back to the basic sub-editor.
                    switch (_view.ValidationDetail.ValidationDetailType)
                    {
                        case ValidationType.HL7:
                            {
                                ShowER7Validation();
                                break;
                            }
                        case ValidationType.XML:
                            {
                                ShowXMLValidation();
                                break;
                            }
                        case ValidationType.DataSet:
                            {
                                ShowDataSetValidation();
                                break;
                            }
                        case ValidationType.CheckList:
                            {
                                ShowCheckListValidation();
                                break;
                            }
                        case ValidationType.Json:
                            {
                                ShowJsonValidation();
                                break;
                            }
                        case ValidationType.HttpRequestResult:
                            {
                                ShowHttpRequestResultValidation();
                                break;
                            }
                        case ValidationType.Javascript:
                            {
                                ShowJavascriptValidation();
                                break;
                            }
                        case ValidationType.Default:
                        default:
                            {
                                ShowBasicValidation();
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void View_ValidationDetail_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            try
            {
                // Only DataChangingEventArgs carries the proposed NewValue and a Cancel flag, so
                // plain PropertyChangingEventArgs are ignored. Non-definition models and
                // properties other than ValidationDetailType are ignored too.
                DataChangingEventArgs Ex = e as DataChangingEventArgs;
                if (_view.ValidationDetail is ValidationDefinitionDetailModel && Ex != null && e.PropertyName == "ValidationDetailType")
                {
                    // With no task definition there is nothing to clear, so the change goes ahead
                    // without a question.
                    BaseTaskDefinition taskDefinition = ((ValidationDefinitionDetailModel)_view.ValidationDetail).TaskDefinition;
                    if (taskDefinition != null)
                    {
                        // When active validations exist, the user must confirm, because switching
                        // type discards every validation on the task definition.
                        if (_view.ValidationDetail.ContainsActiveValidation)
                        {
                            ValidationType validationType = (ValidationType)Ex.NewValue;
                            string sHeader = ResourceUtil.GetResource(_resourceManager, "ttlValidationDetailControl_SwitchValidationDetailType");
                            // The message resource key is built from the new type's name. For a
                            // switch to Json the key is
                            // lblValidationType_SwitchValidationDetailType_Json, so each
                            // ValidationType needs its own resource entry.
                            string sMessage = ResourceUtil.GetResource(_resourceManager, "lblValidationType_SwitchValidationDetailType_" + validationType.ToString());
                            if (_view.ShowQuestion(new QuestionMessage(sHeader, sMessage, MessageBoxButton.YesNo)) == System.Windows.Forms.DialogResult.Yes)
                            {
                                // Clearing and notifying happen inside the changing notification,
                                // so DataChanged listeners see the emptied validation list before
                                // the new type is applied.
                                taskDefinition.Validations.Clear();
                                ManageDataChanged();
                            }
                            else
                            {
                                // Declining sets Cancel on the event arguments and leaves the
                                // validations intact.
                                Ex.Cancel = true;
                            }
                        }
                        else
                        {
                            // Without active validations the list is cleared silently, with no
                            // question and no DataChanged.
                            taskDefinition.Validations.Clear();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void View_ValidationDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Each "...Selected" notification shows its sub-editor only when the model's
                // current type matches it. A selection notification for a type that is not
                // current, and every other property name, falls through to ManageDataChanged. For
                // example, ValidationDetailTypeXMLSelected arriving while the type is Json is
                // treated as an ordinary data change.
                if (e.PropertyName == "ValidationDetailTypeBasicSelected" && _view.ValidationDetail.ValidationDetailType == ValidationType.Default)
                {
                    ShowBasicValidation();
                }
                else if (e.PropertyName == "ValidationDetailTypeCheckListSelected" && _view.ValidationDetail.ValidationDetailType == ValidationType.CheckList)
                {
                    ShowCheckListValidation();
                }
                else if (e.PropertyName == "ValidationDetailTypeDataSetSelected" && _view.ValidationDetail.ValidationDetailType == ValidationType.DataSet)
                {
                    ShowDataSetValidation();
                }
                else if (e.PropertyName == "ValidationDetailTypeER7Selected" && _view.ValidationDetail.ValidationDetailType == ValidationType.HL7)
                {
                    ShowER7Validation();
                }
                else if (e.PropertyName == "ValidationDetailTypeXMLSelected" && _view.ValidationDetail.ValidationDetailType == ValidationType.XML)
                {
                    ShowXMLValidation();
                }
                else if (e.PropertyName == "ValidationDetailTypeJsonSelected" && _view.ValidationDetail.ValidationDetailType == ValidationType.Json)
                {
                    ShowJsonValidation();
                }
                else if (e.PropertyName == "ValidationDetailTypeHttpSelected" && _view.ValidationDetail.ValidationDetailType == ValidationType.HttpRequestResult)
                {
                    ShowHttpRequestResultValidation();
                }
                else if (e.PropertyName == "ValidationDetailTypeJavascriptSelected" && _view.ValidationDetail.ValidationDetailType == ValidationType.Javascript)
                {
                    ShowJavascriptValidation();
                }
                else
                {
                    ManageDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        /// <summary>
        /// The sub-editor DataChanged handlers in this class all forward to ManageDataChanged. A
        /// definition model is therefore reported upward whichever sub-editor edited it.
        /// </summary>
        private void BasicValidationPresenter_DataChanged(object sender, EventArgs e)
        {
            try
            {
                ManageDataChanged();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void CheckListValidationPresenter_DataChanged(object sender, EventArgs e)
        {
            try
            {
                ManageDataChanged();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void DataSetValidationPresenter_DataChanged(object sender, EventArgs e)
        {
            try
            {
                ManageDataChanged();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void ER7ValidationPresenter_DataChanged(object sender, EventArgs e)
        {
            try
            {
                ManageDataChanged();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        /// <summary>
        /// Passes on the ER7 sub-editor's sender rather than this presenter, and has no exception
        /// guard of its own.
        /// </summary>
        private void ER7ValidationPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(sender, e);
        }

        private void XMLValidationPresenter_DataChanged(object sender, EventArgs e)
        {
            try
            {
                ManageDataChanged();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void JsonValidationPresenter_DataChanged(object sender, EventArgs e)
        {
            try
            {
                ManageDataChanged();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        protected void OnDataChanged(ValidationDetailDataChangedEventArgs e)
        {
            // The null check skips raising when the event has no subscribers.
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        protected void OnShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            if (ShowProfileDefinition_Clicked != null)
            {
                ShowProfileDefinition_Clicked(sender, e);
            }
        }

        /// <summary>
        /// The other seven kinds are hidden first, so only the basic reference remains. The view is
        /// asked for a control only when none is tracked, and the handler is attached only at that
        /// point, so repeated calls neither create a second control nor subscribe twice.
        /// </summary>
        private void ShowBasicValidation()
        {
            //Hide other validation type
            HideCheckListValidation();
            HideDataSetValidation();
            HideER7Validation();
            HideXMLValidation();
            HideJsonValidation();
            HideHttpRequestResultValidation();
            HideJavascriptValidation();

            if (_basicValidationPresenter is null)
            {
                _basicValidationPresenter = _view.ShowBasicValidationControl();
                _basicValidationPresenter.DataChanged += new EventHandler<EventArgs>(BasicValidationPresenter_DataChanged);
            }


            // DisplayData runs on every call, so showing the same kind again refreshes it with the
            // current model.
            _basicValidationPresenter.DisplayData(_view.ValidationDetail);
        }

        /// <summary>
        /// Removing a new delegate instance works because delegate removal matches on target and
        /// method. Nulling the field makes the next ShowBasicValidation request a fresh control
        /// from the view.
        /// </summary>
        private void HideBasicValidation()
        {
            if (_basicValidationPresenter != null)
            {
                _basicValidationPresenter.DataChanged -= new EventHandler<EventArgs>(BasicValidationPresenter_DataChanged);
                _basicValidationPresenter = null;
            }
        }

        /// <summary>
        /// Follows the same hide, create-once and display pattern as ShowBasicValidation, for the
        /// data set sub-editor.
        /// </summary>
        private void ShowDataSetValidation()
        {
            //Hide other validation type
            HideBasicValidation();
            HideCheckListValidation();
            HideER7Validation();
            HideXMLValidation();
            HideJsonValidation();
            HideHttpRequestResultValidation();
            HideJavascriptValidation();

            if (_dataSetValidationPresenter is null)
            {
                _dataSetValidationPresenter = _view.ShowDataSetValidationControl();

                _dataSetValidationPresenter.DataChanged += new EventHandler<EventArgs>(DataSetValidationPresenter_DataChanged);
            }


            _dataSetValidationPresenter.DisplayData(_view.ValidationDetail);
        }

        private void HideDataSetValidation()
        {
            if (_dataSetValidationPresenter != null)
            {
                _dataSetValidationPresenter.DataChanged -= new EventHandler<EventArgs>(DataSetValidationPresenter_DataChanged);
                _dataSetValidationPresenter = null;
            }
        }

        /// <summary>
        /// Follows the same pattern for the checklist sub-editor, which is the only kind a manual
        /// task allows.
        /// </summary>
        private void ShowCheckListValidation()
        {
            //Hide other validation type
            HideBasicValidation();
            HideDataSetValidation();
            HideER7Validation();
            HideXMLValidation();
            HideJsonValidation();
            HideHttpRequestResultValidation();
            HideJavascriptValidation();

            if (_checkListValidationPresenter is null)
            {
                _checkListValidationPresenter = _view.ShowCheckListValidationControl();
                _checkListValidationPresenter.DataChanged += new EventHandler<EventArgs>(CheckListValidationPresenter_DataChanged);
            }

            _checkListValidationPresenter.DisplayData(_view.ValidationDetail);
        }

        private void HideCheckListValidation()
        {
            if (_checkListValidationPresenter != null)
            {
                _checkListValidationPresenter.DataChanged -= new EventHandler<EventArgs>(CheckListValidationPresenter_DataChanged);
                _checkListValidationPresenter = null;
            }
        }

        /// <summary>
        /// The ER7 sub-editor also raises profile-definition requests. Both of its events are
        /// attached when it is created and both are detached in HideER7Validation.
        /// </summary>
        private void ShowER7Validation()
        {
            //Hide other validation type
            HideBasicValidation();
            HideCheckListValidation();
            HideDataSetValidation();
            HideXMLValidation();
            HideJsonValidation();
            HideHttpRequestResultValidation();
            HideJavascriptValidation();

            if (_er7ValidationPresenter is null)
            {
                _er7ValidationPresenter = _view.ShowER7ValidationControl();
                _er7ValidationPresenter.DataChanged += new EventHandler<EventArgs>(ER7ValidationPresenter_DataChanged);

                _er7ValidationPresenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(ER7ValidationPresenter_ShowProfileDefinition_Clicked);
            }

            _er7ValidationPresenter.DisplayData(_view.ValidationDetail);
        }

        private void HideER7Validation()
        {
            if (_er7ValidationPresenter != null)
            {
                _er7ValidationPresenter.DataChanged -= new EventHandler<EventArgs>(ER7ValidationPresenter_DataChanged);
                _er7ValidationPresenter.ShowProfileDefinition_Clicked -= new EventHandler<LogMessageListSelectionEventArgs>(ER7ValidationPresenter_ShowProfileDefinition_Clicked);

                _er7ValidationPresenter = null;
            }
        }

        /// <summary>
        /// Follows the same pattern for the XML sub-editor.
        /// </summary>
        private void ShowXMLValidation()
        {
            //Hide other validation type
            HideBasicValidation();
            HideCheckListValidation();
            HideDataSetValidation();
            HideER7Validation();
            HideJsonValidation();
            HideHttpRequestResultValidation();
            HideJavascriptValidation();

            if (_xmlValidationPresenter is null)
            {
                _xmlValidationPresenter = _view.ShowXMLValidationControl();
                _xmlValidationPresenter.DataChanged += new EventHandler<EventArgs>(XMLValidationPresenter_DataChanged);
            }

            _xmlValidationPresenter.DisplayData(_view.ValidationDetail);
        }

        private void HideXMLValidation()
        {
            if (_xmlValidationPresenter != null)
            {
                _xmlValidationPresenter.DataChanged -= new EventHandler<EventArgs>(XMLValidationPresenter_DataChanged);
                _xmlValidationPresenter = null;
            }
        }

        /// <summary>
        /// Follows the same pattern for the Json sub-editor.
        /// </summary>
        private void ShowJsonValidation()
        {
            //Hide other validation type
            HideBasicValidation();
            HideCheckListValidation();
            HideDataSetValidation();
            HideER7Validation();
            HideXMLValidation();
            HideHttpRequestResultValidation();
            HideJavascriptValidation();

            if (_jsonValidationPresenter is null)
            {
                _jsonValidationPresenter = _view.ShowJsonValidationControl();
                _jsonValidationPresenter.DataChanged += new EventHandler<EventArgs>(JsonValidationPresenter_DataChanged);
            }

            _jsonValidationPresenter.DisplayData(_view.ValidationDetail);
        }

        private void HideJsonValidation()
        {
            if (_jsonValidationPresenter != null)
            {
                _jsonValidationPresenter.DataChanged -= new EventHandler<EventArgs>(JsonValidationPresenter_DataChanged);
                _jsonValidationPresenter = null;
            }
        }

        private void ShowHttpRequestResultValidation()
        {
            //Hide other validation type
            HideBasicValidation();
            HideCheckListValidation();
            HideDataSetValidation();
            HideER7Validation();
            HideXMLValidation();
            HideJsonValidation();
            HideJavascriptValidation();

            // No events are attached to this sub-editor, so HideHttpRequestResultValidation only
            // drops the reference.
            if (_httpRequestResultValidationPresenter is null)
            {
                _httpRequestResultValidationPresenter = _view.ShowHttpRequestResultValidationControl();
            }

            _httpRequestResultValidationPresenter.DisplayData(_view.ValidationDetail);
        }

        private void HideHttpRequestResultValidation()
        {
            if (_httpRequestResultValidationPresenter != null)
            {
                _httpRequestResultValidationPresenter = null;
            }
        }

        private void ShowJavascriptValidation()
        {
            //Hide other validation type
            HideBasicValidation();
            HideCheckListValidation();
            HideDataSetValidation();
            HideER7Validation();
            HideXMLValidation();
            HideJsonValidation();
            HideHttpRequestResultValidation();

            // Like the HTTP result sub-editor, this one gets no handlers, so hiding it only clears
            // the field.
            if (_javascriptValidationPresenter is null)
            {
                _javascriptValidationPresenter = _view.ShowJavascriptValidationControl();
            }

            _javascriptValidationPresenter.DisplayData(_view.ValidationDetail);
        }

        private void HideJavascriptValidation()
        {
            if (_javascriptValidationPresenter != null)
            {
                _javascriptValidationPresenter = null;
            }
        }

        /// <summary>
        /// Only definition models produce DataChanged. The model travels in the event arguments, so
        /// listeners need not read it from the view.
        /// </summary>
        private void ManageDataChanged()
        {
            if (_view.ValidationDetail is ValidationDefinitionDetailModel)
            {
                OnDataChanged(new ValidationDetailDataChangedEventArgs((ValidationDefinitionDetailModel)_view.ValidationDetail));
            }
        }
    }
}
