/*
 * Presents the HL7 field validations of a task together with the messages they apply to.
 * DisplayData, after RegisterView, creates child presenters on first use: a filter grid where the
 * task's HL7 validations appear as DataFilter entries, a message list, and on request a
 * conformance view and a comparison view. Grid changes are converted back into HL7 validations of
 * the task definition and raise DataChanged, while a change of the message text or of the profile
 * refreshes the message list and the conformance errors. Generator and criteria dialogs edit the
 * filter row held in _dataFilterEntry, and profile requests of the message list are passed on
 * through ShowProfileDefinition_Clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the ER7 (HL7 v2) message validations of a task.
    /// </summary>
    public class ER7ValidationControlPresenter : PresenterBase
    {
        #region Private Fields

        /// <summary>
        /// Set by RegisterView; DisplayData and the handlers use it without a null check, so
        /// RegisterView must come first.
        /// </summary>
        private IER7ValidationControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Filter grid holding the task's HL7 validations; created by ShowHL7Validation on the
        /// first DisplayData.
        /// </summary>
        private DataFilterControlPresenter _hl7ValidationPresenter;
        /// <summary>
        /// Created the first time message conformance is chosen as validation type; until then
        /// UpdateMessageConformance does nothing.
        /// </summary>
        private MessageValidationControlPresenter _messageConformancePresenter;
        /// <summary>
        /// Created once, on the first choice of message comparison, and not used by this presenter
        /// after that.
        /// </summary>
        private MessageGapAnalysisControlPresenter _messageComparisonPresenter;
        /// <summary>
        /// Created by ShowMessageList on the first DisplayData;
        /// MessageConformancePresenter_Error_SelectionChanged relies on it existing.
        /// </summary>
        private LogMessageListControlPresenter _messageListPresenter;
        /// <summary>
        /// The filter row a generator or criteria editor dialog will fill; replaced by each
        /// InsertVariable or InsertCriteria call.
        /// </summary>
        private LogDataFilterEntryModel _dataFilterEntry;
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

        /// <summary>
        /// Raised to show the profile (specification) of a message of the list.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view shown by this presenter.
        /// </summary>
        public void RegisterView(IER7ValidationControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base presenter registers the view first; the view's events are then wired to
                // this presenter's handlers.
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                _view.ER7Validation_PropertyChanged += View_ER7Validation_PropertyChanged;
                _view.BrowseProfile_Clicked += View_BrowseProfile_Clicked;
                _view.ValidationType_Changed += View_ValidationType_Changed;
                _view.BasicAdvancedFiltering_Clicked += View_BasicAdvancedFiltering_Clicked;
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
            // Does nothing for the view when none was registered; the child presenters are handled
            // separately below.
            if (_view != null)
            {
                _view.ER7Validation_PropertyChanged -= View_ER7Validation_PropertyChanged;
                _view.BrowseProfile_Clicked -= View_BrowseProfile_Clicked;
                _view.ValidationType_Changed -= View_ValidationType_Changed;
                _view.BasicAdvancedFiltering_Clicked -= View_BasicAdvancedFiltering_Clicked;
                _view.Results_SelectionChanged -= View_Results_SelectionChanged;
            }

            // Child presenters are detached as well; the comparison presenter has no handlers to
            // remove.
            if (_hl7ValidationPresenter != null)
            {
                _hl7ValidationPresenter.DataFilters_Changed -= HL7ValidationPresenter_DataFilters_Changed;
                _hl7ValidationPresenter.DataFilters_Actions_Needed -= HL7ValidationPresenter_DataFilters_Actions_Needed;
            }

            if (_messageConformancePresenter != null)
            {
                _messageConformancePresenter.Error_SelectionChanged -= MessageConformancePresenter_Error_SelectionChanged;
            }

            if (_messageListPresenter != null)
            {
                _messageListPresenter.ShowProfileDefinition_Clicked -= MessageListPresenter_ShowProfileDefinition_Clicked;
            }
        }

        /// <summary>
        /// Shows the validations of a task.
        /// </summary>
        public void DisplayData(BaseValidationDetailModel data)
        {
            try
            {
                // A new ER7ValidationModel is set before ShowMessageList, which writes the task's
                // result into it as the message text.
                _view.ER7Validation = new ER7ValidationModel();
                _view.ValidationDetail = data;
                ShowHL7Validation();
                ShowMessageList();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_ER7Validation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only a change of the message text rebuilds the message list and the conformance
                // errors; other property changes are ignored.
                if (e.PropertyName == nameof(ER7ValidationModel.MessageString))
                {
                    UpdateMessageList();
                    UpdateMessageConformance();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_BrowseProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlER7ValidationDetailControl_BrowseProfile");
                OpenDialogResult result = _view.ShowLibraryOpenDialog(title, DocumentPackageType.HL7Specification, OpenDialogType.Default);

                // A cancelled dialog, or an entry without a library file, changes nothing.
                if (result != null && result.OpenEntry != null && result.OpenEntry.LibraryExists)
                {
                    // The profile is stored by its library document id; the filter grid, message
                    // list and conformance errors are then rebuilt against the new profile.
                    _view.ValidationDetail.SpecificationId = result.OpenEntry.LibraryFile.LibraryDocument.Id;
                    // The view binds the profile's name again.
                    _view.ValidationDetail = _view.ValidationDetail;
                    ShowHL7Validation();
                    UpdateMessageList();
                    UpdateMessageConformance();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_ValidationType_Changed(object sender, EventArgs e)
        {
            try
            {
                // Choosing conformance refreshes its errors each time; the comparison control is
                // created once with a new MessageGapAnalysisConfigModel and then left as it is.
                if (_view.ValidationType == ValidationType.MessageConformance)
                {
                    ShowMessageConformance();
                }
                else if (_view.ValidationType == ValidationType.MessageComparison && _messageComparisonPresenter == null)
                {
                    _messageComparisonPresenter = _view.ShowMessageComparisonControl(new MessageGapAnalysisConfigModel());
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_BasicAdvancedFiltering_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // e.Object carries the mode the user asked for.
                BasicAdvancedMode mode = (BasicAdvancedMode)e.Object;

                // The view's mode follows only when the filter presenter accepts the change; a
                // false return keeps the current mode shown.
                if (_hl7ValidationPresenter != null && _hl7ValidationPresenter.ChangeFilteringMode(mode))
                {
                    _view.BasicAdvancedMode = mode;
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
                ValidationDefinitionDetailModel model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if (model != null)
                {
                    BaseTaskDefinition definition = model.TaskDefinition;

                    if (definition != null && definition.ContainsTaskExecution && e.NewPage <= definition.TaskExecutions.Count)
                    {
                        // Pages are numbered from 1: page 2 shows the result of TaskExecutions[1]
                        // as message text; a page past the last execution is ignored.
                        _view.ER7Validation.MessageString = definition.TaskExecutions[e.NewPage - 1].Result;
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void HL7ValidationPresenter_DataFilters_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                string resource = string.Empty;

                // Insert entries in group 0 appear only for definition models on the Criteria
                // column; the save entry in group 1 is offered for every model, the load entry
                // only for definitions.
                if (_view.ValidationDetail is ValidationDefinitionDetailModel && e.ColumnName == "Criteria")
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertVariable");
                    e.Actions.Add(new MenuEntry { DisplayName = resource, GroupID = 0, Value = e.DataBoundItem, EventHandler = InsertVariable });

                    resource = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertCriteria");
                    e.Actions.Add(new MenuEntry { DisplayName = resource, GroupID = 0, Value = e.DataBoundItem, EventHandler = InsertCriteria });
                }

                resource = ResourceUtil.GetResource(_resourceManager, "lblER7ValidationControl_MenuEntry_SaveHL7Validations");
                e.Actions.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = SaveHL7Validations });

                if (_view.ValidationDetail is ValidationDefinitionDetailModel)
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblER7ValidationControl_MenuEntry_LoadHL7Validations");
                    e.Actions.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = LoadHL7Validations });
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void MessageConformancePresenter_Error_SelectionChanged(object sender, ObjectEventArgs e)
        {
            try
            {
                LibraryDocument document;
                // The error is mapped to a place in the parsed messages using the task's profile,
                // and that place is highlighted in the message list.
                SpecificationDefinition specificationDefinition = SpecificationLibraryUtil.GetSpecificationDefinition(_view.ValidationDetail.SpecificationId, out document);
                MessageSelectionArgs messageSelection = MessageValidationControlPresenter.GetMessageSelectionFromHL7ValidationError(e.Object as HL7MessageValidationError, _view.ER7Validation.Messages, document, specificationDefinition);

                _messageListPresenter.HighlightError(messageSelection, true);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void MessageListPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            // Forwarded with this presenter as sender; with no handler attached nothing happens.
            ShowProfileDefinition_Clicked?.Invoke(this, e);
        }

        private void InsertVariable(MenuEntryEventArgs e)
        {
            try
            {
                // The filter row comes from the menu entry's Value and stays in _dataFilterEntry
                // until the generators dialog closes.
                _dataFilterEntry = e.MenuEntry.Value as LogDataFilterEntryModel;
                ValidationDefinitionDetailModel model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if (_dataFilterEntry != null && model != null)
                {
                    GeneratorsDetailModel data = new GeneratorsDetailModel(model.ScenarioSuite, model.IsReadOnly);
                    // The generator whose name equals the row's current criteria is preselected.
                    GeneratorModel selectedGenerator = data.GetGeneratorFromName(_dataFilterEntry.Criteria);
                    GeneratorsDetailPresenter presenter = _view.ShowGeneratorsDetail(data, selectedGenerator, string.Empty);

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
                _dataFilterEntry = e.MenuEntry.Value as LogDataFilterEntryModel;
                ValidationDefinitionDetailModel model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if (_dataFilterEntry != null && model != null)
                {
                    // The editor starts from the row's current criteria, with the model's scenario
                    // suite and specification as context.
                    TestCriteriaEditorModel data = new TestCriteriaEditorModel(model.IsReadOnly)
                    {
                        ScenarioSuiteDefinition = model.ScenarioSuite,
                        ReferenceSpecificationId = model.SpecificationId,
                        Criteria = _dataFilterEntry.Criteria
                    };

                    // Kept so CriteriaEditorPresenter_Closed can detach both handlers from this
                    // editor.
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

        private void SaveHL7Validations(MenuEntryEventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlER7ValidationControl_SaveSearchAndFilterRulesFile");
                SaveDialogResult result = _view.ShowSaveDialog(title, DocumentPackageType.SearchAndFilterSettings);

                // A cancelled dialog writes nothing.
                if (result != null && result.SaveEntry != null)
                {
                    // The saved file holds the task's stored HL7 validations, each converted to a
                    // DataFilter entry.
                    LogFilterSelectorPreference preference = new LogFilterSelectorPreference { DataFilters = _view.ValidationDetail.HL7Validations.Select(entry => entry.ToDataFilter()).ToList() };

                    LogFilterSelectorPreferenceUtil.SaveLogFilterSelectorPreference(result.LocalFullName, preference);

                    // With UseLibrary the saved entry is also passed to the document library after
                    // the local file is written.
                    if (result.UseLibrary)
                    {
                        Almevan.ServerAdapter.DocumentLibraryUtil.Instance.ImportOrReplaceDocument(result.SaveEntry);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void LoadHL7Validations(MenuEntryEventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlER7ValidationControl_OpenSearchAndFilterRulesFile");
                OpenDialogResult result = _view.ShowOpenDialog(title, DocumentPackageType.SearchAndFilterSettings, OpenDialogType.Default);

                if (result != null && result.OpenEntry != null)
                {
                    // The file is read from its local path; a null preference or one without data
                    // filters changes nothing.
                    LogFilterSelectorPreference preference = LogFilterSelectorPreferenceUtil.LoadLogFilterSelectorPreference(result.OpenEntry.LocalFullName);

                    if (preference != null && preference.DataFilters != null)
                    {
                        // Loaded filters are handed to the filter grid; they reach the task
                        // definition only if the grid raises DataFilters_Changed.
                        _hl7ValidationPresenter.AddDataFilters(preference.DataFilters, true);
                    }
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

                // Without a selected generator the row keeps its criteria; otherwise the
                // generator's name is written straight into the filter row model.
                if (_dataFilterEntry != null && e.SelectedGenerator != null)
                {
                    _dataFilterEntry.Criteria = e.SelectedGenerator.Name;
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
                // Only a non-empty event carrying a CriteriaEditorModel changes the row.
                if (_dataFilterEntry != null && !e.IsNullOrEmpty() && e.Object is CriteriaEditorModel)
                {
                    _dataFilterEntry.Criteria = ((CriteriaEditorModel)e.Object).Criteria;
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
                }

                // The field is cleared even when it was already null, so the next editor starts
                // from a fresh subscription.
                _criteriaEditorPresenter = null;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Shows the result of the task (the messages validated) below the validations.
        /// </summary>
        private void ShowMessageList()
        {
            if (_messageListPresenter == null)
            {
                // The flag passed tells the view whether an execution model is shown; the list is
                // created once and its profile requests are forwarded.
                _messageListPresenter = _view.ShowMessageListControl(_view.ValidationDetail is ValidationExecutionDetailModel);
                _messageListPresenter.ShowProfileDefinition_Clicked += MessageListPresenter_ShowProfileDefinition_Clicked;
            }

            // The task's result becomes the message text of the ER7 model on every call.
            _view.ER7Validation.MessageString = _view.ValidationDetail.Result;
        }

        /// <summary>
        /// Shows the conformance of the messages to the profile in its tab.
        /// </summary>
        private void ShowMessageConformance()
        {
            if (_messageConformancePresenter == null)
            {
                _messageConformancePresenter = _view.ShowMessageConformanceControl();
                _messageConformancePresenter.Error_SelectionChanged += MessageConformancePresenter_Error_SelectionChanged;
            }

            // Runs on every call, so choosing the tab again revalidates the current messages.
            UpdateMessageConformance();
        }

        private void UpdateMessageList()
        {
            // Skipped until the list exists; the profile is looked up again on each update, so it
            // follows a changed SpecificationId.
            if (_messageListPresenter != null)
            {
                LibraryDocument document;
                SpecificationDefinition specificationDefinition = SpecificationLibraryUtil.GetSpecificationDefinition(_view.ValidationDetail.SpecificationId, out document);
                List<Almevan.Shared.HL7.Message.Message> messages = _view.ER7Validation.Messages;
                // The list shows two columns: message content and error.
                var columns = new List<StringPartType> { StringPartType.MessageContent, StringPartType.Error };

                _messageListPresenter.DisplayData(new LogMessageListModel(document, specificationDefinition, messages, HL7MessageReader.GetSegmentsInMessageList(messages), null, columns, true, messages.Count == 0));
            }
        }

        private void UpdateMessageConformance()
        {
            if (_messageConformancePresenter != null)
            {
                SpecificationDefinition specificationDefinition = _view.ValidationDetail.SpecificationDefinition;
                // Validator options come from the shared HL7 presentation context at each update.
                HL7MessageValidatorOptions options = Almevan.Shared.HL7.UI.Presentation.Context.Instance.HL7MessageValidatorOptions;

                // Without a profile the conformance view gets an empty error list instead of a
                // validation run.
                _messageConformancePresenter.DisplayData(specificationDefinition != null
                    ? HL7MessageValidator.ValidateMessages(_view.ER7Validation.Messages, specificationDefinition, null, options, true)
                    : new List<HL7MessageValidationError>());
            }
        }

        /// <summary>
        /// Shows the field criteria of the task (its HL7 validations) in the filter grid.
        /// </summary>
        private void ShowHL7Validation()
        {
            if (_hl7ValidationPresenter == null)
            {
                _hl7ValidationPresenter = _view.ShowHL7ValidationControl(_view.ValidationDetail is ValidationExecutionDetailModel);
                _hl7ValidationPresenter.DataFilters_Actions_Needed += HL7ValidationPresenter_DataFilters_Actions_Needed;
                // The delete-all confirmation text comes from this presenter's resources.
                _hl7ValidationPresenter.DeleteAllQuestion = new QuestionMessage(ResourceUtil.GetResource(_resourceManager, "ttlER7ValidationControl_DeleteAllHL7Validations"), ResourceUtil.GetResource(_resourceManager, "lblER7ValidationControl_DeleteAllHL7Validations"), MessageBoxButton.YesNo);
            }

            // Advanced mode is chosen when any converted filter contains advanced settings.
            List<DataFilter> dataFilters = _view.ValidationDetail.HL7Validations.Select(entry => entry.ToDataFilter()).ToList();
            BasicAdvancedMode mode = dataFilters.Any(entry => entry.ContainsAdvancedSettings) ? BasicAdvancedMode.Advanced : BasicAdvancedMode.Basic;

            // The change handler is detached while the grid is loaded, so filling it from the task
            // does not write the same validations back and raise DataChanged; removing before
            // adding also keeps a single subscription across repeated calls.
            _hl7ValidationPresenter.DataFilters_Changed -= HL7ValidationPresenter_DataFilters_Changed;
            _hl7ValidationPresenter.UpdateSpecificationDefinition(_view.ValidationDetail.SpecificationDefinition);
            _hl7ValidationPresenter.AddDataFilters(dataFilters, true);
            _hl7ValidationPresenter.ChangeFilteringMode(mode);
            _view.BasicAdvancedMode = mode;
            _hl7ValidationPresenter.DataFilters_Changed += HL7ValidationPresenter_DataFilters_Changed;
        }

        private void HL7ValidationPresenter_DataFilters_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                var model = _view.ValidationDetail as ValidationDefinitionDetailModel;
                // Only definitions with a task, and only events carrying a DataFilter list, are
                // written back.
                if (model != null && model.TaskDefinition != null && e.Object is List<DataFilter>)
                {
                    // Every HL7 validation of the task is replaced by the grid's filters and other
                    // types stay: a task with two HL7 and one data set validation, after a change
                    // to three filters, ends with the data set validation and three HL7 ones.
                    model.TaskDefinition.Validations.RemoveAll(entry => entry.Type == ValidationType.HL7);
                    model.TaskDefinition.Validations.AddRange(((List<DataFilter>)e.Object).Select(entry => entry.ToHL7Validation()));
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void OnDataChanged()
        {
            // Raised with EventArgs.Empty, whatever changed.
            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
