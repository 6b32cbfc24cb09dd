/*
 * Shows one validation detail in three linked parts: a grid of XML field validations, a message
 * list, and a message conformance check that is created only on demand. RegisterView wires the
 * view's events and must run before DisplayData. DisplayData stores the detail and lazily creates
 * the filter and message list child presenters. Filter edits are written back into the task
 * definition's validations and announced through DataChanged. The current message is then
 * revalidated against those filters and the specification. Most editing actions first check that
 * the detail is a ValidationDefinitionDetailModel and do nothing for execution details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Test.BusinessObject;
using Almevan.ServerAdapter;
using System.Text;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter that mediates between IXMLValidationControlView and the child presenters the view
    /// creates. Child presenters are created once and reused for every later DisplayData call.
    /// Every handler catches its own exceptions and passes them to ManageException, so a failing
    /// action never escapes into the view's event loop.
    /// </summary>
    public class XMLValidationControlPresenter : PresenterBase
    {
        /// <summary>
        /// Set only when base registration succeeds; nearly every method dereferences it, so
        /// DisplayData and the handlers assume RegisterView ran first.
        /// </summary>
        private IXMLValidationControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Child presenter for the XML validation grid, created on the first ShowXMLValidation
        /// call. Its DataFilters_Changed subscription is briefly dropped during
        /// UpdateXMLValidation.
        /// </summary>
        private DataFilterControlPresenter _xmlValidationPresenter;
        /// <summary>
        /// Stays null until the user first switches the validation type to MessageConformance;
        /// UpdateMessageConformance is a no-op until then.
        /// </summary>
        private MessageValidationControlPresenter _messageConformancePresenter;
        private MessageListControlPresenter _messageListPresenter;
        /// <summary>
        /// Row whose criteria is being edited by an open generators or criteria dialog. It is kept
        /// as a field because the chosen value arrives later in a Closed or Apply_Clicked handler.
        /// Opening either dialog again overwrites it.
        /// </summary>
        private DataFilterEntryModel _dataFilterEntry;
        /// <summary>
        /// Kept so CriteriaEditorPresenter_Closed can detach from the same instance it subscribed
        /// to.
        /// </summary>
        private TestCriteriaEditorPresenter _criteriaEditorPresenter;

        /// <summary>
        /// Raised only from XMLValidationPresenter_DataFilters_Changed, after a definition's XML
        /// validations have been replaced. Programmatic reloads in UpdateXMLValidation do not raise
        /// it.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

        /// <summary>
        /// Registers with the base class first and wires the view only when that registration
        /// reports success. A rejected view therefore leaves _view null. A new empty
        /// XMLValidationModel is assigned so later handlers can read _view.XMLValidation before any
        /// message is loaded.
        /// </summary>
        public void RegisterView(IXMLValidationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.XMLValidation_PropertyChanged += View_XMLValidation_PropertyChanged;
                    _view.BrowseProfile_Clicked += View_BrowseProfile_Clicked;
                    _view.ValidationType_Changed += View_ValidationType_Changed;
                    _view.BasicAdvancedFiltering_Clicked += View_BasicAdvancedFiltering_Clicked;
                    _view.Results_SelectionChanged += View_Results_SelectionChanged;

                    _view.XMLValidation = new XMLValidationModel();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Detaches from the view and from whichever child presenters were created, each guarded by
        /// a null check because children are created lazily. Any exception is swallowed so teardown
        /// always completes. The child presenter fields themselves are not cleared.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.XMLValidation_PropertyChanged -= View_XMLValidation_PropertyChanged;
                    _view.BrowseProfile_Clicked -= View_BrowseProfile_Clicked;
                    _view.ValidationType_Changed -= View_ValidationType_Changed;
                    _view.BasicAdvancedFiltering_Clicked -= View_BasicAdvancedFiltering_Clicked;
                    _view.Results_SelectionChanged -= View_Results_SelectionChanged;
                }

                if (_xmlValidationPresenter != null)
                {
                    _xmlValidationPresenter.SearchAndFilterSettings_DragDrop -= XMLValidationPresenter_SearchAndFilterSettings_DragDrop;
                    _xmlValidationPresenter.DataFilters_Changed -= XMLValidationPresenter_DataFilters_Changed;
                    _xmlValidationPresenter.DataFilters_Actions_Needed -= XMLValidationPresenter_DataFilters_Actions_Needed;
                    _xmlValidationPresenter.AddDataFilter_Clicked -= XMLValidationPresenter_AddDataFilter_Clicked;
                    _xmlValidationPresenter.DeleteAllDataFilter_Clicked -= XMLValidationPresenter_DeleteAllDataFilter_Clicked;
                }

                if (_messageConformancePresenter != null)
                {
                    _messageConformancePresenter.Validation_SelectionChanged -= MessageConformancePresenter_Validation_SelectionChanged;
                }

                if (_messageListPresenter != null)
                {
                    _messageListPresenter.Actions_Needed -= MessageListPresenter_Actions_Needed;
                    _messageListPresenter.Messages_DragDrop -= MessageListPresenter_Messages_DragDrop;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// ValidationDetail must be set before the Show calls, because both read it to decide
        /// whether to build execution-mode controls and to fetch filters, specification and result.
        /// The filter grid is filled first, then the detail's Result is loaded as the current
        /// message.
        /// </summary>
        public void DisplayData(BaseValidationDetailModel data)
        {
            try
            {
                _view.ValidationDetail = data;
                ShowXMLValidation();
                ShowMessageList();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        #region View Event Handlers
        /// <summary>
        /// Only a change of the Message property matters here. It recomputes the failed-validation
        /// marks in the message list and reruns conformance against the new message. Other property
        /// changes are ignored.
        /// </summary>
        private void View_XMLValidation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == nameof(XMLValidationModel.Message))
                {
                    UpdateMessageList();
                    UpdateMessageConformance();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Lets the user pick a profile definition from the library. Only an entry whose library
        /// copy exists is accepted; cancelling or choosing a local-only entry changes nothing.
        /// After SpecificationId changes, all three views are refreshed so they reread the detail's
        /// SpecificationDefinitionXml.
        /// </summary>
        private void View_BrowseProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                string text = ResourceUtil.GetResource(_resourceManager, "ttlXMLValidationDetailControl_BrowseProfile");
                OpenDialogResult result = _view.ShowLibraryOpenDialog(text, DocumentPackageType.XMLValidation_ProfileDefinition, OpenDialogType.Default);

                if (result != null && result.OpenEntry != null && result.OpenEntry.LibraryExists)
                {
                    _view.ValidationDetail.SpecificationId = result.OpenEntry.LibraryFile.LibraryDocument.Id;
                    UpdateXMLValidation();
                    UpdateMessageList();
                    UpdateMessageConformance();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Switching to MessageConformance creates the conformance child on first use and
        /// revalidates. Switching away does nothing; the conformance control is left in place.
        /// </summary>
        private void View_ValidationType_Changed(object sender, EventArgs e)
        {
            try
            {
                if (_view.ValidationType == ValidationType.MessageConformance)
                {
                    ShowMessageConformance();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// e.Object is cast directly, so it must carry a BasicAdvancedMode. The view's mode is then
        /// read back from the child presenter rather than copied from the request, so the view
        /// shows whatever mode the grid actually accepted.
        /// </summary>
        private void View_BasicAdvancedFiltering_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                BasicAdvancedMode mode = (BasicAdvancedMode)e.Object;

                if (_xmlValidationPresenter != null)
                {
                    _xmlValidationPresenter.ChangeDataFilterMode(mode == BasicAdvancedMode.Advanced);
                    _view.BasicAdvancedMode = _xmlValidationPresenter.GetDataFilterMode();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// e.NewPage is one-based: page 1 loads TaskExecutions[0]. With three executions, page 3
        /// loads index 2 and page 4 fails the bound check and is ignored. Only definition details
        /// have executions to page through.
        /// </summary>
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
                        LoadExecution(definition.TaskExecutions[e.NewPage - 1]);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }
        #endregion

        #region XMLValidationPresenter Event Handlers
        /// <summary>
        /// Of the dropped entries, only the first one that exists locally and is a message filter
        /// preference file is imported. Its rules replace the current ones. Other dropped files are
        /// ignored.
        /// </summary>
        private void XMLValidationPresenter_SearchAndFilterSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                ValidationDefinitionDetailModel model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if (model != null && e.ContainsOpenEntry)
                {
                    OpenSaveEntry openEntry = e.OpenEntries.FirstOrDefault(entry => entry.LocalExists && entry.DocumentPackageType == DocumentPackageType.PrivateScenarioSuite_MessageFilterPreference);

                    if (openEntry != null)
                    {
                        ImportXMLValidationRules(openEntry, true);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Writes the grid's filters back into the task definition. Every XML-type validation is
        /// removed, then the converted filters are appended; validations of other types keep their
        /// positions ahead of them. For example, [conformance A, XML x, XML y] with new filters [z]
        /// becomes [A, z]. The message list is then re-marked and DataChanged is raised.
        /// </summary>
        private void XMLValidationPresenter_DataFilters_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                ValidationDefinitionDetailModel model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if (model != null)
                {
                    BaseTaskDefinition definition = model.TaskDefinition;

                    if (definition != null && e.Object is List<DataFilter>)
                    {
                        definition.Validations.RemoveAll(entry => entry.Type == ValidationType.XML);
                        definition.Validations.AddRange(((List<DataFilter>)e.Object).Select(entry => XMLValidationUtil.ToXMLValidation(entry)));

                        UpdateMessageList();
                        OnDataChanged(EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Builds the grid's context menu. Group 0 holds the insert-variable and insert-criteria
        /// entries, offered only for a definition detail with a single cell in the "Criteria"
        /// column selected. Each carries the bound row as its value. Group 1 always offers saving
        /// the rules, and loading them only for definitions.
        /// </summary>
        private void XMLValidationPresenter_DataFilters_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                string resource = string.Empty;

                if (_view.ValidationDetail is ValidationDefinitionDetailModel && e.SelectionType == GridViewSelectionType.Cell && e.ColumnName == "Criteria")
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertVariable");
                    // The bound row travels in Value so InsertVariable can recover the
                    // DataFilterEntryModel being edited.
                    e.Actions.Add(new MenuEntry { DisplayName = resource, GroupID = 0, Value = e.DataBoundItem, EventHandler = InsertVariable });

                    resource = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertCriteria");
                    e.Actions.Add(new MenuEntry { DisplayName = resource, GroupID = 0, Value = e.DataBoundItem, EventHandler = InsertCriteria });
                }

                resource = ResourceUtil.GetResource(_resourceManager, "lblXMLValidationControl_MenuEntry_SaveXMLValidations");
                e.Actions.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = SaveXMLValidations });

                if (_view.ValidationDetail is ValidationDefinitionDetailModel)
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblXMLValidationControl_MenuEntry_LoadXMLValidations");
                    e.Actions.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = LoadXMLValidations });
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// New rows start enabled with an Equals operation. They are appended through
        /// AddDataFilters with replace set to false, so existing rows stay.
        /// </summary>
        private void XMLValidationPresenter_AddDataFilter_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.ValidationDetail is ValidationDefinitionDetailModel)
                {
                    DataFilter newFilter = new DataFilter { Enabled = true, OperationType = FilterOperationType.Equals };

                    _xmlValidationPresenter.AddDataFilters(new List<DataFilter> { newFilter }, false);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// With no rows nothing happens. With exactly one row it is cleared without asking. With
        /// two or more the user must answer Yes first.
        /// </summary>
        private void XMLValidationPresenter_DeleteAllDataFilter_Clicked(object sender, EventArgs e)
        {
            try
            {
                ValidationDefinitionDetailModel model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if (model != null)
                {
                    List<XMLValidation> xmlValidations = _view.ValidationDetail.XMLValidations;

                    if (xmlValidations.Count > 0)
                    {
                        if (xmlValidations.Count > 1)
                        {
                            string title = ResourceUtil.GetResource(_resourceManager, "ttlXMLValidationControl_DeleteAllXMLValidations");
                            string text = ResourceUtil.GetResource(_resourceManager, "lblXMLValidationControl_DeleteAllXMLValidations");
                            QuestionMessage question = new QuestionMessage(title, text, MessageBoxButton.YesNo);

                            if (_view.ShowQuestion(question) != System.Windows.Forms.DialogResult.Yes)
                            {
                                return;
                            }
                        }

                        // Passing null with replace set to true is how the grid is emptied. The
                        // definition is updated through the grid's own DataFilters_Changed
                        // notification, not directly here.
                        _xmlValidationPresenter.AddDataFilters(null, true);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }
        #endregion

        /// <summary>
        /// Opens the generators dialog with the current criteria text preselected as a generator
        /// name. The result is applied asynchronously in GeneratorsDetailPresenter_Closed, which
        /// writes into the row stored in _dataFilterEntry.
        /// </summary>
        private void InsertVariable(MenuEntryEventArgs e)
        {
            try
            {
                _dataFilterEntry = e.MenuEntry.Value as DataFilterEntryModel;

                if (_dataFilterEntry != null && _view.ValidationDetail is ValidationDefinitionDetailModel)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_GeneratorsDetailTitle");
                    GeneratorsDetailModel model = new GeneratorsDetailModel(((ValidationDefinitionDetailModel)_view.ValidationDetail).ScenarioSuite, Context.Instance.IsReadOnly);
                    GeneratorModel selectedGenerator = model.GetGeneratorFromName(_dataFilterEntry.Criteria);
                    GeneratorsDetailPresenter presenter = _view.ShowGeneratorsDetail(model, selectedGenerator, string.Empty);

                    presenter.Closed += GeneratorsDetailPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Opens the criteria editor seeded from the definition's scenario suite, specification and
        /// the row's current criteria. The presenter is kept in a field so Apply_Clicked can write
        /// back while the dialog is open, and so Closed can unsubscribe.
        /// </summary>
        private void InsertCriteria(MenuEntryEventArgs e)
        {
            try
            {
                _dataFilterEntry = e.MenuEntry.Value as DataFilterEntryModel;

                if (_dataFilterEntry != null && _view.ValidationDetail is ValidationDefinitionDetailModel)
                {
                    TestCriteriaEditorModel model = new TestCriteriaEditorModel(Context.Instance.IsReadOnly)
                    {
                        ScenarioSuiteDefinition = ((ValidationDefinitionDetailModel)_view.ValidationDetail).ScenarioSuite,
                        ReferenceSpecificationId = ((ValidationDefinitionDetailModel)_view.ValidationDetail).SpecificationId,
                        Criteria = _dataFilterEntry.Criteria
                    };

                    _criteriaEditorPresenter = _view.ShowCriteriaEditor(model);
                    _criteriaEditorPresenter.Apply_Clicked += CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed += CriteriaEditorPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Saves the detail's current XML validations, converted to data filters, as a message
        /// filter preference file at the chosen local path. If the user chose the library, that
        /// saved file is then imported into it. Cancelling the dialog saves nothing.
        /// </summary>
        private void SaveXMLValidations(MenuEntryEventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlXMLValidationControl_SaveSearchAndFilterRulesFile");
                SaveDialogResult result = _view.ShowSaveDialog(title, DocumentPackageType.PrivateScenarioSuite_MessageFilterPreference);

                if (result != null && result.SaveEntry != null)
                {
                    MessageFilterPreference preference = new MessageFilterPreference { DataFilters = _view.ValidationDetail.XMLValidations.Select(entry => XMLValidationUtil.ToDataFilter(entry)).ToList() };

                    MessageFilterPreferenceUtil.SaveMessageFilterPreference(result.LocalFullName, preference);

                    if (result.UseLibrary)
                    {
                        DocumentLibraryUtil.Instance.ImportOrReplaceDocument(result.SaveEntry);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Loads a preference file and replaces the current rules with its filters, through the
        /// same import path used by drag and drop.
        /// </summary>
        private void LoadXMLValidations(MenuEntryEventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlXMLValidationControl_OpenSearchAndFilterRulesFile");
                OpenDialogResult result = _view.ShowOpenDialog(title, DocumentPackageType.PrivateScenarioSuite_MessageFilterPreference, OpenDialogType.Default);

                if (result != null && result.OpenEntry != null)
                {
                    ImportXMLValidationRules(result.OpenEntry, true);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Clicking a conformance result that carries an XPath selects the matching node in the
        /// message list. Results without an XPath are ignored.
        /// </summary>
        private void MessageConformancePresenter_Validation_SelectionChanged(object sender, ObjectEventArgs e)
        {
            try
            {
                MessageValidationEntryModel model = e.Object as MessageValidationEntryModel;

                if (model != null && !string.IsNullOrEmpty(model.XPath))
                {
                    _messageListPresenter.SelectNodeFromXPath(model.XPath, true, true);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Builds the message list's context menu, only for definition details. "Add field
        /// validation" appears only in XML validation mode with at least one element selected. A
        /// submenu of executions appears only when there are two or more. Loading a sample result
        /// is always offered.
        /// </summary>
        private void MessageListPresenter_Actions_Needed(object sender, MessageListActionsNeededEventArgs e)
        {
            try
            {
                if (_view.ValidationDetail is ValidationDefinitionDetailModel)
                {
                    string resource = string.Empty;

                    if (_view.ValidationType == ValidationType.XML && e.SelectedElements != null && e.SelectedElements.Count > 0)
                    {
                        resource = ResourceUtil.GetResource(_resourceManager, "lblXMLValidationControl_AddFieldValidation");
                        e.Actions.Add(new MenuEntry { DisplayName = resource, Value = e.SelectedElements, EventHandler = AddFieldValidation });
                    }

                    BaseTaskDefinition definition = ((ValidationDefinitionDetailModel)_view.ValidationDetail).TaskDefinition;

                    if (definition.ContainsTaskExecution && definition.TaskExecutions.Count > 1)
                    {
                        resource = ResourceUtil.GetResource(_resourceManager, "lblValidationDetailControl_MenuEntry_LoadExecutions");

                        MenuEntry executions = new MenuEntry { DisplayName = resource, GroupID = 1 };
                        string executionDisplayName = ResourceUtil.GetResource(_resourceManager, "lblValidationDetailControl_MenuEntry_LoadExecution");
                        int executionNumber = 0;

                        // AddRange enumerates the Select at once, so the captured counter numbers
                        // entries 1, 2, 3… in execution order. The resource string receives that
                        // number and each StartTime as format arguments.
                        executions.MenuEntries.AddRange(definition.TaskExecutions.Select(entry => new MenuEntry { DisplayName = string.Format(executionDisplayName, ++executionNumber, entry.StartTime), Value = entry, EventHandler = LoadExecution }));

                        e.Actions.Add(executions);
                    }

                    resource = ResourceUtil.GetResource(_resourceManager, "lblValidationDetailControl_MenuEntry_LoadSampleResult");
                    e.Actions.Add(new MenuEntry { DisplayName = resource, GroupID = 1, EventHandler = LoadSampleResult });
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Accepts only the first locally present sample result file among the dropped entries. It
        /// is parsed as a message and written back out as a string, so the text shown is the
        /// writer's output rather than the raw file contents.
        /// </summary>
        private void MessageListPresenter_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                ValidationDefinitionDetailModel model = _view.ValidationDetail as ValidationDefinitionDetailModel;

                if (model != null && e.ContainsOpenEntry)
                {
                    OpenSaveEntry openEntry = e.OpenEntries.FirstOrDefault(entry => entry.LocalExists && entry.DocumentPackageType == DocumentPackageType.XMLValidation_SampleResult);

                    if (openEntry != null)
                    {
                        Message message = XmlMessageReader.ReadMessageFromPath(openEntry.UsableFullName);

                        if (message != null)
                        {
                            _view.XMLValidation.MessageString = XmlMessageWriter.WriteMessage(message, true, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Turns the selected message elements into new filters, using the existing filters so the
        /// helper can account for them. New filters are appended without replacing existing ones.
        /// The element the helper reports through newDataFilter is then selected in the grid; that
        /// can happen even when no new filters were created.
        /// </summary>
        private void AddFieldValidation(MenuEntryEventArgs e)
        {
            try
            {
                List<MessageElement> selectedElements = e.MenuEntry.Value as List<MessageElement>;

                if (selectedElements != null && selectedElements.Count > 0)
                {
                    List<DataFilter> allDataFilters = _xmlValidationPresenter.GetDataFilters();
                    DataFilter newDataFilter = null;
                    List<DataFilter> newDataFilters = MessageFilterControlPresenter.CreateDataFiltersFromMessageElements(selectedElements, allDataFilters, out newDataFilter);

                    if (newDataFilters.Count > 0)
                    {
                        _xmlValidationPresenter.AddDataFilters(newDataFilters, false);
                    }

                    if (newDataFilter != null)
                    {
                        _xmlValidationPresenter.SelectDataFilter(newDataFilter);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Menu entries carry the execution in Value. A value that is not a BaseTaskExecution
        /// becomes null and is ignored by the overload below.
        /// </summary>
        private void LoadExecution(MenuEntryEventArgs e)
        {
            try
            {
                LoadExecution(e.MenuEntry.Value as BaseTaskExecution);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Reads the chosen file as UTF-8 text directly into MessageString, unlike drag and drop,
        /// which parses and rewrites the message first.
        /// </summary>
        private void LoadSampleResult(MenuEntryEventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlValidationDetailControl_LoadSampleResult");
                OpenDialogResult result = _view.ShowOpenDialog(title, DocumentPackageType.XMLValidation_SampleResult, OpenDialogType.Default);

                if (result != null && result.OpenEntry != null)
                {
                    string messageString = Almevan.Shared.Util.FileUtil.ReadStringFromFile(result.LocalFullName, Encoding.UTF8);

                    _view.XMLValidation.MessageString = messageString;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Raised by the static MessageFilterPreferenceUtil while loading a file of unrecognized
        /// version. Reading continues only when the user answers OK; any other answer sets Cancel.
        /// </summary>
        private void MessageFilterPreferenceUtil_UnknownVersionReading(object sender, CancelEventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlXMLValidationControl_ImportRules_UnknownVersionReading");
                string text = ResourceUtil.GetResource(_resourceManager, "lblXMLValidationControl_ImportRules_UnknownVersionReading");
                QuestionMessage question = new QuestionMessage(title, text, MessageBoxButton.OKCancel);

                e.Cancel = _view.ShowQuestion(question) != System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Detaches itself using the sender, so each dialog instance notifies once. A closed dialog
        /// with no selected generator leaves the criteria unchanged; otherwise the generator's name
        /// replaces the row's criteria text.
        /// </summary>
        private void GeneratorsDetailPresenter_Closed(object sender, GeneratorsDetailClosedEventArgs e)
        {
            try
            {
                GeneratorsDetailPresenter presenter = sender as GeneratorsDetailPresenter;

                if (presenter != null)
                {
                    presenter.Closed -= GeneratorsDetailPresenter_Closed;
                }

                if (_dataFilterEntry != null && e.SelectedGenerator != null)
                {
                    _dataFilterEntry.Criteria = e.SelectedGenerator.Name;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// May fire several times while the editor stays open; each Apply overwrites the stored
        /// row's criteria with the editor's current text.
        /// </summary>
        private void CriteriaEditorPresenter_Apply_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                if (_dataFilterEntry != null && !ObjectEventArgsUtil.IsNullOrEmpty(e) && e.Object is CriteriaEditorModel)
                {
                    CriteriaEditorModel model = (CriteriaEditorModel)e.Object;

                    _dataFilterEntry.Criteria = model.Criteria;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        /// <summary>
        /// Unsubscribes and clears the field so a later InsertCriteria starts from a fresh editor
        /// presenter.
        /// </summary>
        private void CriteriaEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                if (_criteriaEditorPresenter != null)
                {
                    _criteriaEditorPresenter.Apply_Clicked -= CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed -= CriteriaEditorPresenter_Closed;
                }

                _criteriaEditorPresenter = null;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Hand, ex);
            }
        }

        #region Event Invokers
        protected void OnDataChanged(EventArgs e)
        {
            DataChanged?.Invoke(this, e);
        }
        #endregion

        /// <summary>
        /// Creates and wires the filter grid on first use only. The execution flag is computed from
        /// the detail at that moment, so a presenter built for one kind of detail is reused for
        /// later ones. Every call reloads the grid's contents.
        /// </summary>
        private void ShowXMLValidation()
        {
            if (_xmlValidationPresenter == null)
            {
                bool fromExecution = _view.ValidationDetail is ValidationExecutionDetailModel;

                _xmlValidationPresenter = _view.ShowXMLValidationControl(fromExecution);
                _xmlValidationPresenter.SearchAndFilterSettings_DragDrop += XMLValidationPresenter_SearchAndFilterSettings_DragDrop;
                _xmlValidationPresenter.DataFilters_Changed += XMLValidationPresenter_DataFilters_Changed;
                _xmlValidationPresenter.DataFilters_Actions_Needed += XMLValidationPresenter_DataFilters_Actions_Needed;
                _xmlValidationPresenter.AddDataFilter_Clicked += XMLValidationPresenter_AddDataFilter_Clicked;
                _xmlValidationPresenter.DeleteAllDataFilter_Clicked += XMLValidationPresenter_DeleteAllDataFilter_Clicked;
            }

            UpdateXMLValidation();
        }

        /// <summary>
        /// Same lazy creation as the filter grid. Each call then loads the detail's stored Result
        /// as the current message.
        /// </summary>
        private void ShowMessageList()
        {
            if (_messageListPresenter == null)
            {
                bool fromExecution = _view.ValidationDetail is ValidationExecutionDetailModel;

                _messageListPresenter = _view.ShowMessageListControl(fromExecution);
                _messageListPresenter.Actions_Needed += MessageListPresenter_Actions_Needed;
                _messageListPresenter.Messages_DragDrop += MessageListPresenter_Messages_DragDrop;
            }

            // Any message replaced here, or by drag-drop or sample load, is discarded without
            // prompting.
            _view.XMLValidation.MessageString = _view.ValidationDetail.Result;
        }

        private void ShowMessageConformance()
        {
            if (_messageConformancePresenter == null)
            {
                _messageConformancePresenter = _view.ShowMessageConformanceControl();
                _messageConformancePresenter.Validation_SelectionChanged += MessageConformancePresenter_Validation_SelectionChanged;
            }

            UpdateMessageConformance();
        }

        /// <summary>
        /// Reloads the grid from the detail's validations after updating its specification.
        /// DataFilters_Changed is detached around AddDataFilters so any notification raised during
        /// the reload does not rewrite the definition or raise DataChanged. It is re-attached even
        /// if nothing changed.
        /// </summary>
        private void UpdateXMLValidation()
        {
            if (_xmlValidationPresenter != null)
            {
                List<DataFilter> dataFilters = _view.ValidationDetail.XMLValidations.Select(entry => XMLValidationUtil.ToDataFilter(entry)).ToList();

                _xmlValidationPresenter.DataFilters_Changed -= XMLValidationPresenter_DataFilters_Changed;
                // The specification is updated before the filters are added, so the grid can
                // interpret the incoming filters against the current definition.
                _xmlValidationPresenter.UpdateSpecificationDefinition(_view.ValidationDetail.SpecificationDefinitionXml);
                _xmlValidationPresenter.AddDataFilters(dataFilters, true);
                _view.BasicAdvancedMode = _xmlValidationPresenter.GetDataFilterMode();
                _xmlValidationPresenter.DataFilters_Changed += XMLValidationPresenter_DataFilters_Changed;
            }
        }

        /// <summary>
        /// Redisplays the current message with failed validations marked. If no validation is
        /// active, or all filters pass, filteredElements stays empty and the message is shown
        /// unmarked.
        /// </summary>
        private void UpdateMessageList()
        {
            if (_messageListPresenter != null)
            {
                _messageListPresenter.UpdateSpecificationDefinition(_view.ValidationDetail.SpecificationDefinitionXml);

                List<FilteredMessageElement> filteredElements = new List<FilteredMessageElement>();

                if (_view.ValidationDetail.ContainsActiveXMLValidation)
                {
                    List<DataFilter> dataFilters = _view.ValidationDetail.XMLValidations.Select(entry => XMLValidationUtil.ToDataFilter(entry)).ToList();
                    List<DataFilterResult> dataFilterResults;

                    // Results are inspected only when ValidateMessage reports a failure. Only
                    // failures tied to an element with a non-empty XPath can be marked, so
                    // failures without a location are dropped from the display.
                    if (!XmlMessageFilter.ValidateMessage(_view.XMLValidation.Message, dataFilters, out dataFilterResults))
                    {
                        foreach (DataFilterResult dataFilterResult in dataFilterResults)
                        {
                            if (!dataFilterResult.Succeeded && dataFilterResult.Element != null && !string.IsNullOrEmpty(dataFilterResult.Element.XPath))
                            {
                                filteredElements.Add(dataFilterResult.Element);
                            }
                        }
                    }
                }

                // The failing elements are attached as Secondary special parts of the single
                // displayed message.
                IMessageWithSpecialParts message = new IMessageWithSpecialParts(_view.XMLValidation.Message, filteredElements, StringPartType.Secondary);
                _messageListPresenter.DisplayData(new List<IMessageWithSpecialParts> { message });
            }
        }

        /// <summary>
        /// Skips quietly when the conformance control was never opened or no message is loaded,
        /// which is why the callers may invoke it unconditionally.
        /// </summary>
        private void UpdateMessageConformance()
        {
            if (_messageConformancePresenter != null && _view.XMLValidation.Message != null)
            {
                _messageConformancePresenter.ValidateMessages(new List<IMessage> { _view.XMLValidation.Message }, _view.ValidationDetail.SpecificationDefinitionXml);
            }
        }

        /// <summary>
        /// The handler is attached to a static event only for the duration of this load. The
        /// finally block guarantees it is detached even when loading throws, so no stale handler
        /// stays on the static event. There is no catch: failures surface in the calling handler's
        /// catch. A null preference or null filter list leaves the grid untouched.
        /// </summary>
        private void ImportXMLValidationRules(OpenSaveEntry openEntry, bool replaceExistingRules)
        {
            try
            {
                MessageFilterPreferenceUtil.UnknownVersionReading += MessageFilterPreferenceUtil_UnknownVersionReading;

                MessageFilterPreference preference = MessageFilterPreferenceUtil.LoadMessageFilterPreference(openEntry.LocalFullName);

                if (preference != null && preference.DataFilters != null)
                {
                    _xmlValidationPresenter.AddDataFilters(preference.DataFilters, replaceExistingRules);
                }
            }
            finally
            {
                MessageFilterPreferenceUtil.UnknownVersionReading -= MessageFilterPreferenceUtil_UnknownVersionReading;
            }
        }

        /// <summary>
        /// Shows an execution's stored result as the current message. A null execution is ignored.
        /// </summary>
        private void LoadExecution(BaseTaskExecution taskExecution)
        {
            if (taskExecution != null)
            {
                _view.XMLValidation.MessageString = taskExecution.Result;
            }
        }
    }
}
