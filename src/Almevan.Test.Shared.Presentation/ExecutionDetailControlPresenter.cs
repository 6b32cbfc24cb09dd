/*
 * Drives a view that shows the details of one test execution. When a row is selected, it shows
 * validation results and, depending on the task type, the request as read-only text, as an HL7 ER7
 * message list, or as an XML message. The child presenters for these parts come from the view the
 * first time they are needed and are cached in fields, and showing one kind of request drops the
 * references to the other two. Registerview must run first, and DisplayData must run before a row
 * is selected, because later steps read _view and its ExecutionDetail. Profile-definition clicks
 * from child presenters and row-action requests from the view are raised again as this presenter's
 * own events.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Test.BusinessObject;
using System;
using System.Collections.Generic;
using System.Resources;
using XmlMessageReader = Almevan.Shared.Xml.XmlMessageReader;
using IMessage = Almevan.Shared.Xml.IMessage;

namespace Almevan.Test.Shared.Presentation
{
    public class ExecutionDetailControlPresenter : PresenterBase
    {
        #region Attributes

        /// <summary>
        /// Set only when the base class reports the view as registered; otherwise it stays null and
        /// later calls that use it fail into ManageException.
        /// </summary>
        private IExecutionDetailControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// At most one of the three request presenters is non-null after a display, because each
        /// Display method first clears the other two.
        /// </summary>
        private TextEditorControlPresenter _basicExecutionRequestPresenter;
        private LogMessageListControlPresenter _er7ExecutionRequestPresenter;
        private MessageListControlPresenter _xmlExecutionRequestPresenter;
        /// <summary>
        /// Kept and reused across row selections; it is cleared only by HideValidationDetail or
        /// UnregisterView.
        /// </summary>
        private ValidationDetailControlPresenter _validationDetailPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Raised with the view's own event args, so subscribers can fill in the row actions that
        /// the grid asks for.
        /// </summary>
        public event EventHandler<GridViewActionsNeededEventArgs> ExecutionEntryActions_Needed;
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        #endregion

        #region Methods

        public void Registerview(IExecutionDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // Fields and view subscriptions are set up only after the base registration
                // succeeds.
                if (base.IsViewRegistered == true)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Executions_SelectionChanged += View_Executions_SelectionChanged;
                    _view.Actions_Needed += View_Actions_Needed;
                }
            }
            catch (Exception e)
            {
                base.ManageException(ErrorType.ControlException, e);
            }
        }

        /// <summary>
        /// Any exception here is swallowed. Child presenter references are dropped, but the view is
        /// not asked to hide its controls.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Executions_SelectionChanged -= View_Executions_SelectionChanged;
                    _view.Actions_Needed -= View_Actions_Needed;
                }
                // The ER7 and validation presenters also lose this presenter's handler, so a stale
                // child cannot raise ShowProfileDefinition_Clicked again.
                UnregisterBasicExecutionRequest();
                UnregisterER7ExecutionRequest();
                UnregisterXMLExecutionRequest();
                UnregisterValidationDetail();
            }
            catch { }
        }

        public void DisplayData(ExecutionDetailModel data)
        {
            try
            {
                // The specification lookups for ER7 and XML requests read back from this model, so
                // it must be assigned before an outbound HL7 row is selected.
                _view.ExecutionDetail = data;
            }
            catch (Exception e)
            {
                base.ManageException(ErrorType.ControlException, e);
            }
        }

        private void View_Executions_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                // A null selection, or an item that is not an ExecutionEntryModel, clears the
                // whole execution area.
                var executionEntry = e.SelectedItem as ExecutionEntryModel;
                if (executionEntry != null)
                {
                    var taskExecution = executionEntry.ExecutionObject as BaseTaskExecution;
                    if (taskExecution != null)
                    {
                        // Display the validation detail
                        DisplayValidationDetail(taskExecution);

                        // Display the current task execution detail
                        switch (taskExecution.Type)
                        {
                            case TestElementType.OutboundHL7Task:
                            case TestElementType.OutboundHL7FileTask:
                                var message = executionEntry.ExecutionRequest;
                                // Both outbound task types are cast to
                                // OutboundMessageTaskExecution; if the object is of another type,
                                // the cast throws and the exception goes to ManageException.
                                var specificationId = ((OutboundMessageTaskExecution)taskExecution).ConfigurationSpecificationId;
                                // Comparing with true makes a false value choose the ER7 view. The
                                // same request string is parsed as XML or as ER7 depending on this
                                // flag.
                                if (executionEntry.UseXmlRequest == true)
                                {
                                    DisplayXMLExecutionRequest(message, specificationId);
                                }
                                else
                                {
                                    DisplayER7ExecutionRequest(message, specificationId);
                                }
                                break;
                            // These task types have no structured message, so their request is
                            // shown as plain text.
                            case TestElementType.SQLQueryTask:
                            case TestElementType.CommandLineTask:
                            case TestElementType.WebServiceTask:
                            case TestElementType.ManualTask:
                                var data = executionEntry.ExecutionRequest;
                                DisplayBasicExecutionRequest(data);
                                break;
                            default:
                                // Any other task type hides the request area, while the validation
                                // detail shown above stays.
                                HideExecutionRequest();
                                break;
                        }
                    }
                    else
                    {
                        HideCurrentExecution();
                    }
                }
                else
                {
                    HideCurrentExecution();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ControlException, ex);
            }
        }

        private void View_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            // Only forwards the event; the sender seen by subscribers is this presenter, not the
            // view.
            OnExecutionEntryActions_Needed(e);
        }

        private void ER7ExecutionRequestPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(e);
        }

        private void ValidationDetailPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(e);
        }

        protected void OnExecutionEntryActions_Needed(GridViewActionsNeededEventArgs e)
        {
            // Checked so that raising an event with no subscribers does nothing.
            if (ExecutionEntryActions_Needed != null)
            {
                ExecutionEntryActions_Needed(this, e);
            }
        }

        protected void OnShowProfileDefinition_Clicked(LogMessageListSelectionEventArgs e)
        {
            if (ShowProfileDefinition_Clicked != null)
            {
                ShowProfileDefinition_Clicked(this, e);
            }
        }

        #endregion

        #region Control management

        private void HideCurrentExecution()
        {
            HideExecutionRequest();
            HideValidationDetail();
            // The request and validation presenters are cleared first, then the whole execution
            // control is hidden.
            _view.HideCurrentExecutionControl();
        }

        private void DisplayBasicExecutionRequest(string executionValue)
        {
            // Hide HL7 or XML execution request
            UnregisterXMLExecutionRequest();
            UnregisterER7ExecutionRequest();

            // The view is asked for the control only when no presenter is cached; later selections
            // reuse it and only replace its model.
            if (_basicExecutionRequestPresenter == null)
            {
                _basicExecutionRequestPresenter = _view.ShowBasicExecutionRequestControl();
            }
            // Read-only, so the recorded request text can be viewed but not edited.
            var data = new TextBoxEditorModel()
            {
                IsReadOnly = true,
                Text = executionValue
            };
            _basicExecutionRequestPresenter.DisplayData(data);
        }

        private void DisplayER7ExecutionRequest(string messageString, string specificationId)
        {
            // Hide basic or XML execution request
            UnregisterBasicExecutionRequest();
            UnregisterXMLExecutionRequest();

            if (_er7ExecutionRequestPresenter == null)
            {
                _er7ExecutionRequestPresenter = _view.ShowER7ExecutionRequestControl();
                // Subscribed only when the presenter is created, so repeated selections do not add
                // the handler twice.
                _er7ExecutionRequestPresenter.ShowProfileDefinition_Clicked += ER7ExecutionRequestPresenter_ShowProfileDefinition_Clicked;
            }
            // The string is parsed into messages, and their segments are collected for the list
            // model.
            var messages = Almevan.Shared.HL7.Message.Message.CreateMessagesFromString(messageString);
            var segmentList = HL7MessageReader.GetSegmentsInMessageList(messages);

            // Only these four message parts get columns in the list.
            var columnsToDisplay = new List<StringPartType>() { StringPartType.MessageName, StringPartType.Segment, StringPartType.Field, StringPartType.Component };

            LibraryDocument document;
            SpecificationDefinition specificationDefinition;
            // Looks up the library document and specification for the task's configured
            // specification id in the current ExecutionDetail model.
            _view.ExecutionDetail.GetSpecificationDefinition(specificationId, out document, out specificationDefinition);

            var data = new LogMessageListModel(document, specificationDefinition, messages, segmentList, null, columnsToDisplay, false, false);
            _er7ExecutionRequestPresenter.DisplayData(data);
        }

        private void DisplayXMLExecutionRequest(string messageString, string specificationId)
        {
            // Hide basic or HL7 execution request
            UnregisterBasicExecutionRequest();
            UnregisterER7ExecutionRequest();

            if (_xmlExecutionRequestPresenter == null)
            {
                _xmlExecutionRequestPresenter = _view.ShowXMLExecutionRequestControl();
            }
            var message = XmlMessageReader.ReadMessageFromString(messageString, true);
            LibraryDocument document;
            SpecificationDefinitionXml specificationDefinition;
            _view.ExecutionDetail.GetSpecificationDefinitionXml(specificationId, out document, out specificationDefinition);
            // The specification definition is passed to the XML presenter before the message it is
            // used with.
            _xmlExecutionRequestPresenter.UpdateSpecificationDefinition(specificationDefinition);
            // The cast is to the Xml IMessage alias imported above, not to an HL7 message type.
            _xmlExecutionRequestPresenter.DisplayData((IMessage)message);
        }

        private void UnregisterBasicExecutionRequest()
        {
            if (_basicExecutionRequestPresenter != null)
            {
                // Basic and XML presenters have no event handlers attached, so dropping the
                // reference is enough; the view is not told to hide anything here.
                _basicExecutionRequestPresenter = null;
            }
        }

        private void UnregisterER7ExecutionRequest()
        {
            if (_er7ExecutionRequestPresenter != null)
            {
                // The handler is removed before the reference is dropped, so the old presenter no
                // longer calls back into this one.
                _er7ExecutionRequestPresenter.ShowProfileDefinition_Clicked -= ER7ExecutionRequestPresenter_ShowProfileDefinition_Clicked;
                _er7ExecutionRequestPresenter = null;
            }
        }

        private void UnregisterXMLExecutionRequest()
        {
            if (_xmlExecutionRequestPresenter != null)
            {
                _xmlExecutionRequestPresenter = null;
            }
        }

        private void HideExecutionRequest()
        {
            UnregisterBasicExecutionRequest();
            UnregisterER7ExecutionRequest();
            UnregisterXMLExecutionRequest();
            // All three request presenters are cleared, so the next display asks the view for a
            // fresh control.
            _view.HideExecutionRequestControl();
        }

        private void DisplayValidationDetail(BaseTaskExecution taskExecution)
        {
            if (_validationDetailPresenter == null)
            {
                _validationDetailPresenter = _view.ShowValidationDetailControl();
                _validationDetailPresenter.ShowProfileDefinition_Clicked += ValidationDetailPresenter_ShowProfileDefinition_Clicked;
            }
            // A new model is built from the task execution on each selection; the cached presenter
            // only gets new data.
            var model = new ValidationExecutionDetailModel(taskExecution);
            _validationDetailPresenter.DisplayData(model);
        }


        private void UnregisterValidationDetail()
        {
            if (_validationDetailPresenter != null)
            {
                // Unsubscribing mirrors the subscription made in DisplayValidationDetail.
                _validationDetailPresenter.ShowProfileDefinition_Clicked -= ValidationDetailPresenter_ShowProfileDefinition_Clicked;
                _validationDetailPresenter = null;
            }
        }

        private void HideValidationDetail()
        {
            UnregisterValidationDetail();
            // The reference is cleared before the view hides the control, so the next
            // DisplayValidationDetail asks the view to show it again.
            _view.HideValidationDetailControl();
        }

        #endregion
    }
}
