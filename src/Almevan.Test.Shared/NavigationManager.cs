/*
 * Builds each screen of the Test tool the same way: it creates a presenter, creates the view
 * around that presenter, places the view in its host and returns the presenter. The caller then
 * gives the view its data through that presenter. A host is a callback for top-level pieces, a tab
 * or slot of a parent view for nested ones, or a dialog. Nested views form chains: the scenario
 * editor hosts the detail tabs, the task type control hosts the task details, and the validation
 * views host their own filters and message lists. One shared instance is reached through Instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Json.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    /// <summary>
    /// A NavigationManager specialized class for the views of the Test tool: it creates each presenter and
    /// its view, and places the view in its host (a tab, a panel or a dialog).
    /// </summary>
    public class NavigationManager
    {
        #region Constructor/Destructor

        /// <summary>
        /// Protected, so outside code goes through Instance while a subclass can still be declared.
        /// Instance itself always creates this base type.
        /// </summary>
        protected NavigationManager()
        {
        }

        #endregion Constructor/Destructor

        #region Statics variables & members

        private static readonly object padlock = new object();
        private static NavigationManager _instance;

        /// <summary>
        /// Double-checked locking: the unlocked test skips the lock once the instance exists, and
        /// the second test inside the lock stops two threads that both saw null from creating two
        /// instances.
        /// </summary>
        public static NavigationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        if (_instance == null)
                        {
                            // Created on the first read of Instance, not when the class loads.
                            _instance = new NavigationManager();
                        }
                    }
                }
                return _instance;
            }
        }

        #endregion Statics variables & members

        #region Scenario editor

        /// <summary>
        /// Creates the scenario editor and its presenter, to be hosted by the main form of the Test tool.
        /// </summary>
        public ScenarioEditorControlPresenter ShowScenarioEditorControl(Action<ScenarioEditorControl> addControlToHost)
        {
            // The host is a callback, so this class needs no reference to the main form that
            // receives the editor.
            var presenter = new ScenarioEditorControlPresenter();
            var control = new ScenarioEditorControl(presenter);
            addControlToHost(control);
            return presenter;
        }

        public Almevan.Test.Shared.Presentation.OptionPresenter ShowOptions(Form owner)
        {
            var presenter = new Almevan.Test.Shared.Presentation.OptionPresenter();
            // Unlike the detail controls, the options view is itself a form and is shown directly
            // with the owner.
            var form = new Option(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        public DestinationSelectorPresenter ShowDestinationSelectorControl(Form owner)
        {
            var presenter = new DestinationSelectorPresenter();
            var control = new DestinationSelectorControl(presenter);
            // A plain GenericDialog wraps the selector, with a 600 by 400 size and no minimize or
            // maximize box.
            var form = new GenericDialog
            {
                Size = new Size(600, 400),
                MinimizeBox = false,
                MaximizeBox = false
            };
            form.AddControl(control);
            form.ShowModal(owner);
            return presenter;
        }

        public DocumentationDetailControlPresenter ShowDocumentationDetailControl(ScenarioEditorControl view)
        {
            // The detail views from here on go into fixed tabs of the scenario editor; the tab is
            // chosen here and passed to AddControlInTab.
            var presenter = new DocumentationDetailControlPresenter();
            var control = new DocumentationDetailControl(presenter);
            view.AddControlInTab(control, ScenarioEditorTabPage.Documentation);
            return presenter;
        }

        public ConfigurationDetailControlPresenter ShowConfigurationDetailControl(ScenarioEditorControl view)
        {
            var presenter = new ConfigurationDetailControlPresenter();
            var control = new ConfigurationDetailControl(presenter);
            view.AddControlInTab(control, ScenarioEditorTabPage.Configuration);
            return presenter;
        }

        public FakeExecutionDetailControlPresenter ShowFakeExecutionDetailControl(ScenarioEditorControl view)
        {
            var presenter = new FakeExecutionDetailControlPresenter();
            var control = new FakeExecutionDetailControl(presenter);
            view.AddControlInTab(control, ScenarioEditorTabPage.FakeExecution);
            return presenter;
        }

        public TaskTypeControlPresenter ShowTaskTypeControl(ScenarioEditorControl view)
        {
            // The task type control shares the Configuration tab with the configuration detail
            // control built above.
            var presenter = new TaskTypeControlPresenter();
            var control = new TaskTypeControl(presenter);
            view.AddControlInTab(control, ScenarioEditorTabPage.Configuration);
            return presenter;
        }

        public ValidationDetailControlPresenter ShowValidationDetailControl(ScenarioEditorControl view)
        {
            var presenter = new ValidationDetailControlPresenter();
            var control = new ValidationDetailControl(presenter);
            view.AddControlInTab(control, ScenarioEditorTabPage.Validation);
            return presenter;
        }

        public ExecutionDetailControlPresenter ShowExecutionDetailControl(ScenarioEditorControl view)
        {
            var presenter = new ExecutionDetailControlPresenter();
            var control = new ExecutionDetailControl(presenter);
            view.AddControlInTab(control, ScenarioEditorTabPage.Execution);
            return presenter;
        }

        public EnvironmentEditorControlPresenter ShowEnvironmentEditorControl(Form owner)
        {
            // Like the options dialog, the environment editor is a form shown directly.
            var presenter = new EnvironmentEditorControlPresenter();
            var form = new EnvironmentEditorControl(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Shows the check list of a manual task being executed, for the user to give the status of each entry.
        /// </summary>
        public void ShowCheckListValidationDialog(Form owner, ManualTaskExecution manualTaskExecution)
        {
            // This presenter is a new one for a running manual task, separate from the one
            // ShowCheckListValidationControl places inside a validation detail.
            var presenter = new CheckListValidationControlPresenter();
            var control = new CheckListValidationControl(presenter);
            var form = new GenericDialog
            {
                Size = new Size(800, 500),
                MinimizeBox = false,
                MaximizeBox = true
            };
            form.UpdateHeaderText(ResourceUtil.GetResource(Resource.ResourceManager, "ttlCheckListValidationDialog"));
            form.AddControl(control);
            // The data is given before the dialog opens, so the dialog shows filled. ShowDialog
            // then blocks until the user closes it, and only then does this method return.
            presenter.DisplayData(new ValidationExecutionDetailModel(manualTaskExecution));
            // The run waits for the user's statuses: the dialog is closed before the verdict is given.
            form.ShowDialog(owner);
        }

        #endregion Scenario editor

        #region Generators and criteria

        public GeneratorsDetailPresenter ShowGeneratorsDetail(Form owner, GeneratorsDetailModel data, GeneratorModel selectedGenerator, string title)
        {
            // The data and the generator to preselect go into the presenter's constructor, unlike
            // most presenters here, which are built empty.
            var presenter = new GeneratorsDetailPresenter(data, selectedGenerator);
            var form = new GeneratorsDetail(presenter);
            // A null or empty title keeps the form's own text.
            if (!string.IsNullOrEmpty(title))
            {
                form.Text = title;
            }
            form.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Called with the generators form, so that the generator list control is built into it the
        /// same way as the other nested views.
        /// </summary>
        internal GeneratorsDetailControlPresenter ShowVariablesDetailControl(GeneratorsDetail view)
        {
            var presenter = new GeneratorsDetailControlPresenter();
            var control = new GeneratorsDetailControl(presenter);
            view.AddVariablesDetailControl(control);
            return presenter;
        }

        public TestCriteriaEditorPresenter ShowCriteriaEditor(Form owner, TestCriteriaEditorModel data)
        {
            var presenter = new TestCriteriaEditorPresenter(data);
            var view = new TestCriteriaEditor(presenter);
            // Show is used here rather than the ShowModal of the other dialogs. On a form it
            // returns as soon as the window appears, so the presenter comes back while the editor
            // is still open.
            view.Show(owner);
            return presenter;
        }

        internal HL7FieldCriteriaTypeControlPresenter ShowHL7FieldCriteriaTypeControl(TestCriteriaEditor view)
        {
            // The five criteria type methods differ only in their types. Each places its control
            // through the criteria editor's AddCriteriaTypeControl: HL7 field, XML field, JSON
            // field, data set and value.
            var presenter = new HL7FieldCriteriaTypeControlPresenter();
            var control = new HL7FieldCriteriaTypeControl(presenter);
            view.AddCriteriaTypeControl(control);
            return presenter;
        }

        internal XMLFieldCriteriaTypeControlPresenter ShowXMLFieldCriteriaTypeControl(TestCriteriaEditor view)
        {
            var presenter = new XMLFieldCriteriaTypeControlPresenter();
            var control = new XMLFieldCriteriaTypeControl(presenter);
            view.AddCriteriaTypeControl(control);
            return presenter;
        }

        internal JSONFieldCriteriaTypeControlPresenter ShowJSONFieldCriteriaTypeControl(TestCriteriaEditor view)
        {
            var presenter = new JSONFieldCriteriaTypeControlPresenter();
            var control = new JSONFieldCriteriaTypeControl(presenter);
            view.AddCriteriaTypeControl(control);
            return presenter;
        }

        internal DataSetCriteriaTypeControlPresenter ShowDataSetCriteriaTypeControl(TestCriteriaEditor view)
        {
            var presenter = new DataSetCriteriaTypeControlPresenter();
            var control = new DataSetCriteriaTypeControl(presenter);
            view.AddCriteriaTypeControl(control);
            return presenter;
        }

        internal ValueFieldCriteriaTypeControlPresenter ShowValueFieldCriteriaTypeControl(TestCriteriaEditor view)
        {
            var presenter = new ValueFieldCriteriaTypeControlPresenter();
            var control = new ValueFieldCriteriaTypeControl(presenter);
            view.AddCriteriaTypeControl(control);
            return presenter;
        }

        public SelectTaskPresenter ShowSelectTask(Form owner, SelectTaskModel data)
        {
            // Task selection is a modal form built around data given up front, like the generators
            // dialog.
            var presenter = new SelectTaskPresenter(data);
            var form = new SelectTask(presenter);
            form.ShowModal(owner);
            return presenter;
        }

        #endregion Generators and criteria

        #region Task details

        internal OutboundHL7TaskDetailControlPresenter ShowOutboundHL7TaskDetailControl(TaskTypeControl view)
        {
            // Each of the nine task detail methods builds its control into the task type control
            // through AddTaskDetailControl. Which one appears depends only on which method the
            // caller invokes.
            var presenter = new OutboundHL7TaskDetailControlPresenter();
            view.AddTaskDetailControl(new OutboundHL7TaskDetailControl(presenter));
            return presenter;
        }

        internal OutboundHL7FileTaskDetailControlPresenter ShowOutboundHL7FileTaskDetailControl(TaskTypeControl view)
        {
            var presenter = new OutboundHL7FileTaskDetailControlPresenter();
            view.AddTaskDetailControl(new OutboundHL7FileTaskDetailControl(presenter));
            return presenter;
        }

        internal SQLQueryTaskDetailControlPresenter ShowSQLQueryTaskDetailControl(TaskTypeControl view)
        {
            var presenter = new SQLQueryTaskDetailControlPresenter();
            view.AddTaskDetailControl(new SQLQueryTaskDetailControl(presenter));
            return presenter;
        }

        internal ManualTaskDetailControlPresenter ShowManualTaskDetailControl(TaskTypeControl view)
        {
            var presenter = new ManualTaskDetailControlPresenter();
            view.AddTaskDetailControl(new ManualTaskDetailControl(presenter));
            return presenter;
        }

        internal InboundHL7TaskDetailControlPresenter ShowInboundHL7TaskDetailControl(TaskTypeControl view)
        {
            var presenter = new InboundHL7TaskDetailControlPresenter();
            view.AddTaskDetailControl(new InboundHL7TaskDetailControl(presenter));
            return presenter;
        }

        internal CommandLineTaskDetailControlPresenter ShowCommandLineTaskDetailControl(TaskTypeControl view)
        {
            var presenter = new CommandLineTaskDetailControlPresenter();
            view.AddTaskDetailControl(new CommandLineTaskDetailControl(presenter));
            return presenter;
        }

        internal HL7FileReaderTaskDetailControlPresenter ShowHL7FileReaderTaskDetailControl(TaskTypeControl view)
        {
            var presenter = new HL7FileReaderTaskDetailControlPresenter();
            view.AddTaskDetailControl(new HL7FileReaderTaskDetailControl(presenter));
            return presenter;
        }

        internal WebServiceTaskDetailControlPresenter ShowWebServiceTaskDetailControl(TaskTypeControl view)
        {
            var presenter = new WebServiceTaskDetailControlPresenter();
            view.AddTaskDetailControl(new WebServiceTaskDetailControl(presenter));
            return presenter;
        }

        internal JavascriptTaskDetailControlPresenter ShowJavascriptTaskDetailControl(TaskTypeControl view)
        {
            var presenter = new JavascriptTaskDetailControlPresenter();
            view.AddTaskDetailControl(new JavascriptTaskDetailControl(presenter));
            return presenter;
        }

        public LogMessageListControlPresenter ShowLogMessageListControl(Action<Control> addControlToHost)
        {
            var presenter = new LogMessageListControlPresenter();
            // DragDropAvailable is set to true here with no read-only setting to weigh, unlike the
            // ER7 message list further down.
            var control = new LogMessageListControl(presenter)
            {
                DragDropAvailable = true
            };
            addControlToHost(control);
            return presenter;
        }

        public MessageListControlPresenter ShowMessageListControl(Action<Control> addControlToHost)
        {
            var presenter = new MessageListControlPresenter();
            // Almevan.Shared.Xml.UI is not among the imported namespaces, so the XML message list
            // type is named in full.
            var control = new Almevan.Shared.Xml.UI.MessageListControl(presenter);
            addControlToHost(control);
            return presenter;
        }

        public MessageConfigurationControlPresenter ShowMessageConfigurationControl(Action<BaseControl> addControlToHost)
        {
            var presenter = new MessageConfigurationControlPresenter();
            // This host callback takes a BaseControl rather than any Control.
            var control = new MessageConfigurationControl(presenter);
            addControlToHost(control);
            return presenter;
        }

        public SQLQueryControlPresenter ShowSQLQueryControl(SQLQueryTaskDetailControl view)
        {
            var presenter = new SQLQueryControlPresenter();
            var control = new SQLQueryControl(presenter);
            // Querying is switched on before the control is handed to the SQL query task detail.
            control.QueryEnabled = true;
            view.AddControl(control);
            return presenter;
        }

        #endregion Task details

        #region Validations

        internal BasicValidationControlPresenter ShowBasicValidationControl(ValidationDetailControl view)
        {
            // Each of the five validation methods below places its control into the validation
            // detail view through AddValidationControl: basic, check list, data set, ER7 and XML.
            var presenter = new BasicValidationControlPresenter();
            view.AddValidationControl(new BasicValidationControl(presenter));
            return presenter;
        }

        internal CheckListValidationControlPresenter ShowCheckListValidationControl(ValidationDetailControl view)
        {
            var presenter = new CheckListValidationControlPresenter();
            view.AddValidationControl(new CheckListValidationControl(presenter));
            return presenter;
        }

        internal DataSetValidationControlPresenter ShowDataSetValidationControl(ValidationDetailControl view)
        {
            var presenter = new DataSetValidationControlPresenter();
            view.AddValidationControl(new DataSetValidationControl(presenter));
            return presenter;
        }

        internal ER7ValidationControlPresenter ShowER7ValidationControl(ValidationDetailControl view)
        {
            var presenter = new ER7ValidationControlPresenter();
            view.AddValidationControl(new ER7ValidationControl(presenter));
            return presenter;
        }

        internal XMLValidationControlPresenter ShowXMLValidationControl(ValidationDetailControl view)
        {
            var presenter = new XMLValidationControlPresenter();
            view.AddValidationControl(new XMLValidationControl(presenter));
            return presenter;
        }

        /// <summary>
        /// The JSON, HTTP request result and Javascript validation controls are placed through a
        /// host callback instead of a ValidationDetailControl.
        /// </summary>
        public JsonValidationControlPresenter ShowJsonValidationControl(Action<Control> addControlToHost)
        {
            var presenter = new JsonValidationControlPresenter();
            addControlToHost(new JsonValidationControl(presenter));
            return presenter;
        }

        public HttpRequestResultValidationControlPresenter ShowHttpRequestResultValidationControl(Action<Control> addControlToHost)
        {
            var presenter = new HttpRequestResultValidationControlPresenter();
            addControlToHost(new HttpRequestResultValidationControl(presenter));
            return presenter;
        }

        public JavascriptValidationControlPresenter ShowJavascriptValidationControl(Action<Control> addControlToHost)
        {
            var presenter = new JavascriptValidationControlPresenter();
            addControlToHost(new JavascriptValidationControl(presenter));
            return presenter;
        }

        /// <summary>
        /// The two overloads each of ShowDataFilterControl, ShowMessageValidationControl and
        /// ShowMessageListControl are chosen by the parent view: an ER7ValidationControl gets the
        /// HL7 controls, an XMLValidationControl the XML ones. The presenter types share their
        /// names across the two imported Presentation namespaces, so they are written in full to
        /// avoid ambiguity.
        /// </summary>
        internal Almevan.Shared.HL7.UI.Presentation.DataFilterControlPresenter ShowDataFilterControl(ER7ValidationControl view, bool isReadOnly)
        {
            var presenter = new Almevan.Shared.HL7.UI.Presentation.DataFilterControlPresenter();
            // isReadOnly goes straight to the filter, so the filter follows the editing state the
            // caller passes.
            var control = new Almevan.Shared.HL7.UI.DataFilterControl(presenter)
            {
                IsReadOnly = isReadOnly
            };
            view.AddHL7ValidationControl(control);
            return presenter;
        }

        internal Almevan.Shared.HL7.UI.Presentation.MessageValidationControlPresenter ShowMessageValidationControl(ER7ValidationControl view)
        {
            var presenter = new Almevan.Shared.HL7.UI.Presentation.MessageValidationControlPresenter();
            // The HL7 conformance control goes into the message conformance slot of the ER7 view.
            view.AddMessageConformanceControl(new Almevan.Shared.HL7.UI.MessageValidationControl(presenter));
            return presenter;
        }

        internal MessageGapAnalysisControlPresenter ShowMessageGapAnalysisControl(ER7ValidationControl view, MessageGapAnalysisConfigModel data)
        {
            var presenter = new MessageGapAnalysisControlPresenter();
            view.AddMessageComparisonControl(new MessageGapAnalysisControl(presenter));
            return presenter;
        }

        internal LogMessageListControlPresenter ShowMessageListControl(ER7ValidationControl view, bool isReadOnly)
        {
            var presenter = new LogMessageListControlPresenter();
            // A read-only list gets drag and drop turned off and read-only text; otherwise both
            // are allowed.
            var control = new LogMessageListControl(presenter)
            {
                DragDropAvailable = !isReadOnly,
                TextReadOnly = isReadOnly
            };
            view.AddMessageListControl(control);
            return presenter;
        }

        internal Almevan.Shared.Xml.UI.Presentation.DataFilterControlPresenter ShowDataFilterControl(XMLValidationControl view, bool isReadOnly)
        {
            var presenter = new Almevan.Shared.Xml.UI.Presentation.DataFilterControlPresenter();
            var control = new Almevan.Shared.Xml.UI.DataFilterControl(presenter)
            {
                IsReadOnly = isReadOnly
            };
            view.AddXMLValidationControl(control);
            return presenter;
        }

        internal Almevan.Shared.Xml.UI.Presentation.MessageValidationControlPresenter ShowMessageValidationControl(XMLValidationControl view)
        {
            var presenter = new Almevan.Shared.Xml.UI.Presentation.MessageValidationControlPresenter();
            // Same placement as the HL7 version, but with the XML conformance control.
            view.AddMessageConformanceControl(new Almevan.Shared.Xml.UI.MessageValidationControl(presenter));
            return presenter;
        }

        internal MessageListControlPresenter ShowMessageListControl(XMLValidationControl view, bool isReadOnly)
        {
            var presenter = new MessageListControlPresenter();
            // For the XML list, read-only only turns off loading messages.
            var control = new Almevan.Shared.Xml.UI.MessageListControl(presenter)
            {
                LoadMessageAvailable = !isReadOnly
            };
            view.AddMessageListControl(control);
            return presenter;
        }

        internal DataSetControlPresenter ShowDataSetControl(DataSetValidationControl view)
        {
            var presenter = new DataSetControlPresenter();
            // The data set control is the editor nested inside the data set validation view.
            view.AddDataSetControl(new DataSetControl(presenter));
            return presenter;
        }

        #endregion Validations

        #region Execution detail

        internal TextEditorControlPresenter ShowRequestTextEditorControl(ExecutionDetailControl view)
        {
            // The request of an execution goes into the execution detail, shown as raw text here
            // or as an ER7 or XML message list in the next two methods.
            var presenter = new TextEditorControlPresenter();
            view.AddExecutionRequestControl(new TextEditorControl(presenter));
            return presenter;
        }

        internal LogMessageListControlPresenter ShowRequestMessageListControlER7(ExecutionDetailControl view)
        {
            var presenter = new LogMessageListControlPresenter();
            // The ER7 request list always gets read-only text here, with no flag from the caller.
            var control = new LogMessageListControl(presenter)
            {
                TextReadOnly = true
            };
            view.AddExecutionRequestControl(control);
            return presenter;
        }

        internal MessageListControlPresenter ShowRequestMessageListControlXML(ExecutionDetailControl view)
        {
            var presenter = new MessageListControlPresenter();
            view.AddExecutionRequestControl(new Almevan.Shared.Xml.UI.MessageListControl(presenter));
            return presenter;
        }

        internal ValidationDetailControlPresenter ShowValidationDetailControl(ExecutionDetailControl view)
        {
            // This overload nests a validation detail inside the execution detail view instead of
            // in an editor tab. The type of view passed selects it.
            var presenter = new ValidationDetailControlPresenter();
            view.AddValidationControl(new ValidationDetailControl(presenter));
            return presenter;
        }

        #endregion Execution detail
    }
}
