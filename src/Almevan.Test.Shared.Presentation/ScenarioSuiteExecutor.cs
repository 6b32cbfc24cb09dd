/*
 * Runs a tree of scenario suites, scenarios, actions and tasks on the calling thread, creating an
 * execution record at every level. Each status change goes through a Manage…ExecutionStep method,
 * which stores the verdict and raises the matching event. Nested Run…Core methods apply loop
 * counts, random skips and randomized waits, and poll the volatile _running flag so RequestStop
 * can end a run between steps. Inbound message tasks start socket receivers before the other tasks
 * of an action; receiver callbacks complete those executions. Task text passes through
 * ReplaceVariable, which fills in system variables, last-message HL7 fields, function calls on
 * earlier results and generator values.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.Entity.JavascriptEngine;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Service.JavascriptEngine;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.Util;
using Almevan.Test.BusinessObject;
using Almevan.Test.BusinessObject.Entity.JavascriptEngine;
using Almevan.Test.BusinessObject.Util;
using Almevan.Test.Shared.Presentation.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using HL7Message = Almevan.Shared.HL7.Message.Message;
using Almevan.Shared.Entity.FunctionCaller;
using Almevan.Shared.Entity;
using XmlMessageReader = Almevan.Shared.Xml.XmlMessageReader;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// One instance keeps state across calls: the generator context, the specification caches and
    /// the last sent and received HL7 messages persist from one run to the next. LoadedValues and
    /// the execution information are reset by each public Run method. The Run methods block the
    /// calling thread through every configured wait, so RequestStop only takes effect when another
    /// thread calls it during a run.
    /// </summary>
    public class ScenarioSuiteExecutor
    {
        /// <summary>
        /// Listening time in milliseconds for the temporary receiver that drains pending messages
        /// before an inbound task starts listening for real; see RunInboundMessageTaskExecution.
        /// </summary>
        private const int DEFAULT_PURGE_TIMEOUT = 5000;
        /// <summary>
        /// Format of the default execution log folder: {0} receives the common application data
        /// folder and {1} the application code. An AppSettings entry can override it, and
        /// SaveExecutionLogFile substitutes system variables in whichever value is used.
        /// </summary>
        private const String DEFAULT_LOG_EXECUTION_PATH = "{0}\\Almevan\\Almevan {1}\\Execution logs\\";
        /// <summary>
        /// Default log file name; SaveExecutionLogFile backs up an existing file at the resolved
        /// path before writing a new one.
        /// </summary>
        private const String DEFAULT_LOG_EXECUTION_FILE_NAME = "results.xml";
        /// <summary>
        /// Fallback endpoint used by both GetNetworkConnectionFromId overloads when the requested
        /// connection id matches no configured network connection; the fallback timeout there is 30
        /// seconds.
        /// </summary>
        private const string DEFAULT_HOST = "127.0.0.1";
        private const int DEFAULT_PORT = 6668;
        /// <summary>
        /// Matches one HL7 field marker between percent signs: a segment id made of a letter plus
        /// one or two letters or digits, then an optional bracketed segment repetition, field,
        /// bracketed field repetition, component and subcomponent. For %PID[1].5.2% the groups are
        /// Segment PID, SegmentRepetition 1, Field 5 and Component 2. The pattern is embedded in
        /// the last-message token patterns built in ReplaceSystemGenerators.
        /// </summary>
        private const String PATTERN_HL7_FIELD_MARKER = "(?<Marker>%(?<Segment>[A-Z][A-Z0-9]{1,2})(?:\\x5B(?<SegmentRepetition>\\d+)\\x5D)?(?:.(?<Field>\\d+))?(?:\\x5B(?<FieldRepetition>\\d+)\\x5D)?(?:.(?<Component>\\d+))?(?:.(?<SubComponent>\\d+))?%)";

        /// <summary>
        /// ReplaceSystemGenerators replaces these tokens with the names of the suite, scenario,
        /// action and task in the current TaskLineage and with its two iteration numbers. This
        /// happens before functions and generators are evaluated, so function parameters can
        /// contain these tokens.
        /// </summary>
        public const String VARIABLE_NAME_SCENARIO_SUITE = "${CxScenarioSuiteName}";
        public const String VARIABLE_NAME_SCENARIO = "${CxScenarioName}";
        public const String VARIABLE_NAME_ACTION = "${CxActionName}";
        public const String VARIABLE_NAME_TASK = "${CxTaskName}";
        public const String VARIABLE_NAME_SCENARIO_ITERATION = "${CxScenarioIteration}";
        public const String VARIABLE_NAME_ACTION_ITERATION = "${CxActionIteration}";

        /// <summary>
        /// Runs the JavaScript of script tasks and of fake executions; its callback delivers the
        /// script's result string to the caller's lambda.
        /// </summary>
        private readonly JurassicJavascriptEngineService _javascriptEngineService;
        /// <summary>
        /// Resolves HL7 field markers in validation content against a message in
        /// InstantiateContent; ReplaceSystemGenerators creates its own instance instead of using
        /// this one.
        /// </summary>
        private readonly HL7FieldMarkerService _hl7FieldMarkerService;

        /// <summary>
        /// Backing field of ScenarioSuite; each public Run method overwrites it, and
        /// SaveExecutionLogFile serializes whatever suite it holds at that moment.
        /// </summary>
        private ScenarioSuiteDefinition _scenarioSuite;
        /// <summary>
        /// Holds the instantiated generator values shared by all tasks. It is created only in the
        /// constructor, so values survive between runs, and on-demand instantiation skips
        /// generators already present in it.
        /// </summary>
        private GeneratorContext _generatorContext;
        /// <summary>
        /// Caches of loaded HL7 v2 and XML specifications, keyed by specification id. A missing or
        /// failed load is stored as null and then returned from the cache without another library
        /// lookup.
        /// </summary>
        private Dictionary<string, SpecificationDefinition> _specificationDictionary;
        private Dictionary<string, SpecificationDefinitionXml> _specificationDictionaryXml;
        /// <summary>
        /// Last HL7 message sent by an outbound task. ReplaceSystemGenerators reads fields from it
        /// for ${CxLastOutboundMessage[...]} tokens.
        /// </summary>
        private HL7Message _lastOutboundMessage;
        /// <summary>
        /// Last HL7 message parsed from an inbound task's result, read for
        /// ${CxLastInboundMessage[...]} tokens; receiver errors and failed completions set it to
        /// null.
        /// </summary>
        private HL7Message _lastInboundMessage;
        /// <summary>
        /// Live receivers keyed by the inbound execution they fill. RunActionCore replaces the
        /// dictionary for every action iteration, the error handler removes failed entries, and the
        /// wait and stop helpers walk its values.
        /// </summary>
        private Dictionary<BaseTaskExecution, SocketReceiver> _socketReceivers;

        /// <summary>
        /// Cleared by RequestStop and polled between steps. Nothing in this class sets it back to
        /// true, so after a stop every later run on the same instance ends at its first check.
        /// </summary>
        private volatile Boolean _running;
        /// <summary>
        /// False while an inbound task is listening or being faked, and true again once a receiver
        /// reports completion or an error; WaitForInboundTasksToBeValidated spins on it. One flag
        /// serves all receivers, so the most recent event decides its value.
        /// </summary>
        private volatile Boolean _inboundTasksValidated = true;
        /// <summary>
        /// Counts the inbound tasks of the current action iteration that have started listening,
        /// been faked, been disabled or failed to start. RunActionCore waits until it reaches the
        /// number of inbound task definitions before it runs any other task.
        /// </summary>
        private volatile Int32 _inboundTaskStartedOrCompleted;

        /// <summary>
        /// Lock object used while filling the specification caches.
        /// </summary>
        private object padLock = new object();

        /// <summary>
        /// Progress events are raised from the Manage…ExecutionStep methods after a verdict has
        /// been stored. Task events can also come from receiver callbacks, so they are raised on
        /// whatever thread the SocketReceiver uses for its events.
        /// </summary>
        public event EventHandler<ScenarioSuiteExecutionEventArgs> ScenarioSuiteExecutionStep;
        public event EventHandler<ScenarioExecutionEventArgs> ScenarioExecutionStep;
        public event EventHandler<ActionExecutionEventArgs> ActionExecutionStep;
        public event EventHandler<TaskExecutionEventArgs> TaskExecutionStep;
        /// <summary>
        /// Raised by a manual task that has an enabled check-list validation. The verdict is
        /// computed as soon as the handlers return, so a handler must set the check-list results
        /// before it returns.
        /// </summary>
        public event EventHandler<TaskExecutionEventArgs> ShowCheckListValidationNeeded;
        
        /// <summary>
        /// Starts in the running state, with an empty generator context and empty specification
        /// caches.
        /// </summary>
        public ScenarioSuiteExecutor()
        {
            _running = true;
            _generatorContext = new GeneratorContext();
            _javascriptEngineService = new JurassicJavascriptEngineService();
            _hl7FieldMarkerService = new HL7FieldMarkerService();
            _specificationDictionary = new Dictionary<String, SpecificationDefinition>();
            _specificationDictionaryXml = new Dictionary<String, SpecificationDefinitionXml>();
        }

        /// <summary>
        /// Never returns null: until a Run method assigns a suite, reading the property creates and
        /// keeps a placeholder suite named New Scenario Suite.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite
        {
            get
            {
                if (_scenarioSuite == null)
                {
                    _scenarioSuite = new ScenarioSuiteDefinition {Name = "New Scenario Suite"};
                }
                return _scenarioSuite;
            }
            private set { _scenarioSuite = value; }
        }

        /// <summary>
        /// Runs every enabled scenario of the suite and then, when export is enabled, saves the
        /// suite with its executions. A failure while saving is logged and does not change any
        /// verdict.
        /// </summary>
        public void RunScenarioSuite(ScenarioSuiteDefinition scenarioSuite)
        {
            // Every public Run method resets the shared LoadedValues entries first, before the
            // suite is assigned and before any generator is instantiated.
            LoadedValues.ResetLoadedEntries();

            ScenarioSuite = scenarioSuite;

            // Clears the suite's old execution information before RunScenarioSuiteCore creates the
            // execution for this run.
            scenarioSuite.ClearExecutionInformation();

            // RunScenarioSuiteCore catches its own exceptions, so the log save below runs even
            // after a failed suite.
            RunScenarioSuiteCore(ScenarioSuite);

            try
            {
                if (LogExecution)
                {
                    SaveExecutionLogFile(new TaskLineage(null, null, scenarioSuite));
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Runs one scenario outside the suite loop. A suite execution is still created so the
        /// scenario executions get a parent id, but that suite execution gets no verdict and no
        /// suite event is raised.
        /// </summary>
        public void RunScenario(ScenarioSuiteDefinition scenarioSuite, ScenarioDefinition scenario)
        {
            LoadedValues.ResetLoadedEntries();

            ScenarioSuite = scenarioSuite;

            var scenarioSuiteExecution = ScenarioSuite.CreateScenarioSuiteExecution();

            scenarioSuite.ClearExecutionInformation();
            scenario.ClearExecutionInformation();

            // RunScenarioCore applies the scenario's LoopQuantity and PercentToExecute exactly as
            // it does within a suite run.
            RunScenarioCore(ScenarioSuite, scenario, scenarioSuiteExecution.Id);

            try
            {
                if (LogExecution)
                {
                    SaveExecutionLogFile(new TaskLineage(null, scenario, scenarioSuite));
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Runs one action with scenario iteration 0. The parent suite and scenario executions are
        /// created first so the action's records have ancestors; only action and task events are
        /// raised.
        /// </summary>
        public void RunAction(ScenarioSuiteDefinition scenarioSuite, ScenarioDefinition scenario, ActionDefinition action)
        {
            LoadedValues.ResetLoadedEntries();

            ScenarioSuite = scenarioSuite;

            var scenarioSuiteExecution = ScenarioSuite.CreateScenarioSuiteExecution();

            scenario.CreateScenarioExecution(scenarioSuiteExecution.Id);

            scenarioSuite.ClearExecutionInformation();
            scenario.ClearExecutionInformation();
            action.ClearExecutionInformation();

            RunActionCore(ScenarioSuite, scenario, 0, action, scenarioSuiteExecution.Id);

            try
            {
                if (LogExecution)
                {
                    SaveExecutionLogFile(new TaskLineage(action, scenario, scenarioSuite));
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Runs a single task. executingTaskOnly is passed as true, so the generators the task
        /// references are instantiated on demand whatever the suite, scenario and action settings
        /// say.
        /// </summary>
        public void RunTask(ScenarioSuiteDefinition scenarioSuite, ScenarioDefinition scenario, ActionDefinition action, BaseTaskDefinition task)
        {
            LoadedValues.ResetLoadedEntries();

            ScenarioSuite = scenarioSuite;

            var scenarioSuiteExecution = ScenarioSuite.CreateScenarioSuiteExecution();

            scenario.CreateScenarioExecution(scenarioSuiteExecution.Id);
            action.CreateActionExecution(scenarioSuiteExecution.Id);

            scenarioSuite.ClearExecutionInformation();
            scenario.ClearExecutionInformation();
            action.ClearExecutionInformation();
            task.ClearExecutionInformation();

            // This lineage overload takes no iterations, unlike the one RunActionCore uses.
            var taskLineage = new TaskLineage(task, scenarioSuiteExecution.Id, action, scenario, scenarioSuite);

            // An inbound task starts its receiver and arms the receiver timeout at once, because
            // no other task precedes it. RunTask then returns without waiting; the receiver
            // callbacks complete the execution later, so a log saved below may hold the inbound
            // task before its messages have arrived.
            if (task is InboundMessageTaskDefinition)
            {
                RunInboundMessageTaskExecution(taskLineage, true);
                SetInboundMessageTaskStartTimeAndTimeout(task as InboundMessageTaskDefinition);
            }
            else
            {
                // Every other task type runs synchronously through RunTaskCore, which reports its
                // own result and failures.
                RunTaskCore(taskLineage, true);
            }

            try
            {
                if (LogExecution)
                {
                    SaveExecutionLogFile(taskLineage);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Stops cooperatively. The flag is seen at the next check in the Run…Core loops,
        /// NetworkUtil and ProcessUtil are asked to stop their current work, and receivers stop
        /// listening while keeping their handlers attached, so an event raised during shutdown
        /// still updates its task.
        /// </summary>
        public void RequestStop()
        {
            _running = false;

            NetworkUtil.RequestStop();
            ProcessUtil.RequestStop();
            StopReceivers(clearReceivers: false);
        }

        /// <summary>
        /// Stops the run, then detaches every receiver handler and empties the receiver dictionary.
        /// The second StopReceivers call repeats StopListening on receivers that RequestStop has
        /// already stopped.
        /// </summary>
        public void CloseExecutor()
        {
            RequestStop();
            StopReceivers(clearReceivers: true);
        }

        /// <summary>
        /// Appends each received message to the execution's Result and the reply sent back to
        /// ReturnedMessage. No verdict is computed here; that happens when the receiver finishes or
        /// reports a timeout.
        /// </summary>
        private void SocketReceiver_Message_Received(Object sender, SocketReceiverEventArgs e)
        {
            var socketReceiver = sender as SocketReceiver;
            var callbackArgs = e?.Callback as InboundHL7CallbackArgs;
            var taskLineage = callbackArgs?.TaskLineage;
            var taskExecution = callbackArgs?.TaskExecution;
            
            try
            {
                if (socketReceiver != null && taskExecution != null)
                {
                    // A newline is added only when text already exists, so messages A and B give
                    // A, Environment.NewLine, B, with no leading blank line.
                    if (!String.IsNullOrEmpty(taskExecution.Result))
                        taskExecution.Result += Environment.NewLine;

                    if (!String.IsNullOrEmpty(taskExecution.ReturnedMessage))
                        taskExecution.ReturnedMessage += Environment.NewLine;
                    
                    // Characters not allowed in XML are removed because the executions are later
                    // saved in the XML log file.
                    taskExecution.Result += XmlUtil.RemovingNonCompliantXMLCharacters(e.ReceivedMessage);
                    taskExecution.ReturnedMessage += XmlUtil.RemovingNonCompliantXMLCharacters(e.ReturnedMessage);
                }
            }
            catch (Exception ex)
            {
                // On failure the last inbound message is dropped, so ${CxLastInboundMessage[...]}
                // tokens are left unreplaced instead of reading an older message.
                _lastInboundMessage = null;
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// Handles receiver errors, including the timeout that ends a listen-until-timeout task.
        /// Whatever the outcome, the receiver entry is removed and the validation flag is released
        /// so the waiting action can continue.
        /// </summary>
        private void SocketReceiver_Error_Occured(Object sender, SocketReceiverErrorEventArgs e)
        {
            // Cleared before anything else, even when the arguments below turn out unusable.
            _lastInboundMessage = null;
            
            var socketReceiver = sender as SocketReceiver;
            var callbackArgs = e?.Callback as InboundHL7CallbackArgs;
            var taskLineage = callbackArgs?.TaskLineage;
            var taskExecution = callbackArgs?.TaskExecution;

            try
            {
                // Without a receiver, an execution and an exception nothing is reported, but the
                // entry removal and the flag release below still happen where possible.
                if (socketReceiver != null && taskExecution != null && e.Exception != null)
                {
                    // EndTime is set here for every error type, including the normal end of a
                    // listen-until-timeout task.
                    taskExecution.EndTime = DateTime.Now;

                    switch (e.Exception.ErrorType)
                    {
                        // A cancelled listen is reported as Skipped, not as a failure.
                        case SocketReceiverErrorType.Cancel:
                            ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.Skipped);
                            break;

                        // With ListenUntilTimeout the receiver was started with an expected count
                        // of -1, so the timeout is the normal end and the task is completed and
                        // validated here. Otherwise the timeout fails the task with the exception
                        // message as its error.
                        case SocketReceiverErrorType.Timeout:
                            if (taskExecution.ListenUntilTimeout)
                            {
                                ManageInboundTaskExecutionCompleted(taskLineage, taskExecution);
                            }
                            else
                            {
                                taskExecution.Verdict = ExecutionStatus.ExecutionFailed;
                                taskExecution.Error = e.Exception.Message;
                                ManageTaskExecutionStep(taskLineage, taskExecution);
                            }
                            break;
                        
                        // A port already in use and every unlisted error type fail the task with
                        // the receiver's exception.
                        case SocketReceiverErrorType.SocketReceiverPortAlreadyUsed:
                        default:
                            ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, e.Exception);
                            break;
                    }
                }
                

                // Removing the entry keeps the later waits and timeout resets from touching a
                // receiver that has already failed.
                if (_socketReceivers != null && taskExecution != null)
                {
                    _socketReceivers.Remove(taskExecution);
                }
            }
            catch (Exception ex)
            {
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }

            // Released even after a failure, because WaitForInboundTasksToBeValidated does not
            // check _running and would otherwise keep spinning.
            _inboundTasksValidated = true;
        }

        /// <summary>
        /// Raised once a receiver is listening. The counter lets RunActionCore start its other
        /// tasks only after every listener is up, so replies to outbound tasks can be received.
        /// </summary>
        private void SocketReceiver_ListenStarted(Object sender, EventArgs e)
        {
            _inboundTasksValidated = false;
            _inboundTaskStartedOrCompleted++;
        }

        /// <summary>
        /// Raised when a receiver finishes receiving. Validation and the verdict are computed here,
        /// and the flag is released afterwards even if that work throws.
        /// </summary>
        private void SocketReceiver_FinishedReceiving(Object sender, SocketReceiverCallbackEventArgs e)
        {
            var callbackArgs = e?.Callback as InboundHL7CallbackArgs;
            var taskLineage = callbackArgs?.TaskLineage;
            var taskExecution = callbackArgs?.TaskExecution;

            try
            {
                ManageInboundTaskExecutionCompleted(taskLineage, taskExecution);
            }
            catch (Exception ex)
            {
                _lastInboundMessage = null;
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }

            _inboundTasksValidated = true;
        }

        /// <summary>
        /// Builds the text of an expected message from library file references. Each entry is
        /// looked up in the document library; when a local copy exists, the entry's FileName is
        /// rewritten to it and its messages are loaded. All loaded messages are written out as one
        /// string. Entries without a local copy are skipped; a null FileMessages list, or any
        /// logged exception, gives an empty string.
        /// </summary>
        public String GetContentFromLogReferenceSelection(LogReferenceSelection logReferenceSelection)
        {
            try
            {
                // ** Get from Libray Files
                if (logReferenceSelection.FileMessages != null)
                {
                    var hl7Messages = new List<HL7Message>();

                    foreach (FileEntry fileEntry in logReferenceSelection.FileMessages)
                    {
                        var openSaveEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(fileEntry.FileName);
                        if (openSaveEntry != null && openSaveEntry.LocalExists)
                        {
                            // Rewrites the caller's FileEntry in place, so the selection keeps
                            // pointing at the local copy after this call.
                            fileEntry.FileName = openSaveEntry.LocalFullName;
                            hl7Messages.AddRange(HL7MessageReader.LoadMessagesFromFile(openSaveEntry.LocalFullName, string.Empty, string.Empty, string.Empty, true, null));
                        }
                    }

                    // Messages from all files are written together in file order, so an entry
                    // holding two messages followed by one holding one gives three messages.
                    return HL7MessageWriter.WriteHL7Message(hl7Messages, null);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }

            return "";
        }

        /// <summary>
        /// Each On… method raises its event only when a handler is attached; the handlers run
        /// synchronously on the calling thread before execution continues.
        /// </summary>
        protected void OnTaskExecutionStep(Object sender, TaskExecutionEventArgs e)
        {
            if (TaskExecutionStep != null)
            {
                TaskExecutionStep(sender, e);
            }
        }

        protected void OnActionExecutionStep(Object sender, ActionExecutionEventArgs e)
        {
            if (ActionExecutionStep != null)
            {
                ActionExecutionStep(sender, e);
            }
        }

        protected void OnScenarioExecutionStep(Object sender, ScenarioExecutionEventArgs e)
        {
            if (ScenarioExecutionStep != null)
            {
                ScenarioExecutionStep(sender, e);
            }
        }

        protected void OnScenarioSuiteExecutionStep(Object sender, ScenarioSuiteExecutionEventArgs e)
        {
            if (ScenarioSuiteExecutionStep != null)
            {
                ScenarioSuiteExecutionStep(sender, e);
            }
        }

        /// <summary>
        /// Raised with this executor as sender, unlike the other On… methods, which take the sender
        /// as a parameter.
        /// </summary>
        protected void OnShowCheckListValidationNeeded(TaskExecutionEventArgs e)
        {
            if (ShowCheckListValidationNeeded != null)
            {
                ShowCheckListValidationNeeded(this, e);
            }
        }

        /// <summary>
        /// Read from AppSettings at the end of every public Run method, so a changed setting
        /// applies to the next save without recreating the executor.
        /// </summary>
        private Boolean LogExecution
        {
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<Boolean>(AppSettingType.ScenarioSuiteExecuteExportEnabled); }
        }

        /// <summary>
        /// Writes the whole current ScenarioSuite, with all its execution records, to the
        /// configured log file. The folder and file name can both contain system variables: with
        /// the file name ${CxScenarioSuiteName}.xml and a suite named Nightly, the file is
        /// Nightly.xml. An existing file is backed up before it is replaced.
        /// </summary>
        private void SaveExecutionLogFile(TaskLineage taskLineage)
        {
            var logsPath = String.Format(DEFAULT_LOG_EXECUTION_PATH, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ApplicationContext.Instance.ApplicationCode);
            var logsPathSetting = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<String>(AppSettingType.ScenarioSuiteExecuteExportPath, logsPath);
            var logsFileName = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<String>(AppSettingType.ScenarioSuiteExecuteExportFileName, DEFAULT_LOG_EXECUTION_FILE_NAME);

            // isSQL is false, so generator values are inserted in their plain form.
            logsPathSetting = ReplaceVariable(taskLineage, logsPathSetting, false);
            logsFileName = ReplaceVariable(taskLineage, logsFileName, false);

            var filePath = FileUtil.GetRealPath(String.Format("{0}\\{1}", logsPathSetting, logsFileName), true);

            FileUtil.BackupExistingFile(filePath);
            ScenarioSuiteUtil.SaveScenarioSuite(filePath, ScenarioSuite);
        }

        /// <summary>
        /// Runs a whole suite: a random wait, optional upfront generator instantiation, the enabled
        /// scenarios in Sequence order, a random wait after the end, then the aggregated verdict. A
        /// null suite does nothing and raises no event.
        /// </summary>
        private void RunScenarioSuiteCore(ScenarioSuiteDefinition scenarioSuiteDefinition)
        {
            ScenarioSuiteExecution scenarioSuiteExecution = null;

            try
            {
                if (scenarioSuiteDefinition != null)
                {
                    scenarioSuiteExecution = scenarioSuiteDefinition.CreateScenarioSuiteExecution();

                    // ** Running
                    ManageScenarioSuiteExecutionStep(scenarioSuiteDefinition, scenarioSuiteExecution, ExecutionStatus.Running);

                    // ** START
                    scenarioSuiteExecution.WaitBeforeStart = RandomUtil.GetInt(scenarioSuiteDefinition.MinWaitBeforeStart, scenarioSuiteDefinition.MaxWaitBeforeStart);
                    // RandomUtil picks a whole number of seconds between the suite's minimum and
                    // maximum. The value is stored on the execution and multiplied by 1000 for
                    // Thread.Sleep, so 3 sleeps 3000 ms. The sleep is not interrupted by
                    // RequestStop, so a stop is seen only once the wait has ended.
                    Thread.Sleep(scenarioSuiteExecution.WaitBeforeStart*1000);

                    // ** STOP ?
                    if (!_running)
                    {
                        ManageScenarioSuiteExecutionStep(scenarioSuiteDefinition, scenarioSuiteExecution, ExecutionStatus.Stopped);
                        return;
                    }

                    // StartTime is taken after the initial wait, so WaitBeforeStart is not part of
                    // the measured duration.
                    scenarioSuiteExecution.StartTime = DateTime.Now;

                    // ** Initialize generators ?
                    if (scenarioSuiteDefinition.InstanciateGeneratedParameterValuesNow)
                    {
                        // With upfront instantiation, every suite generator gets its values once
                        // here. Tasks then skip on-demand instantiation, unless a task runs on its
                        // own.
                        InstantiateScenarioSuiteGenerators(scenarioSuiteDefinition);
                    }

                    // ** STOP ?
                    if (!_running)
                    {
                        ManageScenarioSuiteExecutionStep(scenarioSuiteDefinition, scenarioSuiteExecution, ExecutionStatus.Stopped);
                        return;
                    }

                    // ** LOOP

                    foreach (ScenarioDefinition scenarioDefinition in scenarioSuiteDefinition.Scenarios.OrderBy(p => p.Sequence))
                    {
                        // Disabled scenarios still get an execution record marked Skipped, so
                        // reports list them.
                        if (scenarioDefinition.Enabled)
                        {
                            // RunScenarioCore reports its own failures, so a failing scenario does
                            // not end the suite; only a stop does.
                            RunScenarioCore(scenarioSuiteDefinition, scenarioDefinition, scenarioSuiteExecution.Id);

                            // ** STOP ?
                            if (!_running)
                            {
                                ManageScenarioSuiteExecutionStep(scenarioSuiteDefinition, scenarioSuiteExecution, ExecutionStatus.Stopped);
                                return;
                            }
                        }
                        else
                        {
                            var scenarioExecution = scenarioDefinition.CreateScenarioExecution(scenarioSuiteExecution.Id);

                            ManageScenarioExecutionStep(scenarioSuiteDefinition, scenarioDefinition, scenarioExecution, ExecutionStatus.Skipped);
                        }
                    }

                    // ** END
                    scenarioSuiteExecution.EndTime = DateTime.Now;

                    // EndTime is recorded before the final wait, so WaitAfterEnd is excluded from
                    // the duration as well.
                    scenarioSuiteExecution.WaitAfterEnd = RandomUtil.GetInt(scenarioSuiteDefinition.MinWaitAfterEnd, scenarioSuiteDefinition.MaxWaitAfterEnd);
                    Thread.Sleep(scenarioSuiteExecution.WaitAfterEnd*1000);

                    // ScenarioSuiteExecution.SetVerdictAndError computes the suite verdict and
                    // error; the two-argument Manage call then reports the verdict now stored.
                    ScenarioSuiteExecution.SetVerdictAndError(scenarioSuiteDefinition, scenarioSuiteExecution);

                    ManageScenarioSuiteExecutionStep(scenarioSuiteDefinition, scenarioSuiteExecution);
                }
            }
            catch (Exception ex)
            {
                // scenarioSuiteExecution is still null here if creating it threw; the Manage
                // method accepts that and raises the event with a null execution.
                ManageScenarioSuiteExecutionStep(scenarioSuiteDefinition, scenarioSuiteExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// Runs one scenario LoopQuantity times. Each iteration gets its own execution, may be
        /// skipped at random, and runs the enabled actions in Sequence order.
        /// </summary>
        private void RunScenarioCore(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, String scenarioSuiteExecutionId)
        {
            ScenarioExecution scenarioExecution = null;
            
            try
            {
                if (scenarioDefinition != null)
                {
                    // LoopQuantity is text. Plain text is parsed with 1 as the fallback, so 3
                    // gives three iterations and a non-number gives one. When the text references
                    // generators, they are instantiated first and the substituted text is parsed
                    // instead. A parsed value of 0 or less runs no iteration and raises no
                    // scenario event.
                    Int32 loopQuantity = 1;

                    var loopQuantityGeneratorNames = Generator.ExtractGeneratorNames(scenarioDefinition.LoopQuantity);

                    if (loopQuantityGeneratorNames.Count > 0)
                    {
                        InstantiateGeneratorsOnDemand(scenarioSuiteDefinition, loopQuantityGeneratorNames);
                        
                        // The lineage has no action or task, so only the suite and scenario name
                        // tokens resolve to names here.
                        var quantity = ReplaceVariable(new TaskLineage(null, scenarioDefinition, scenarioSuiteDefinition), scenarioDefinition.LoopQuantity, false);
                        loopQuantity = FormatUtil.TryParseInt(quantity, 1);
                    }
                    else
                    {
                        loopQuantity = FormatUtil.TryParseInt(scenarioDefinition.LoopQuantity, loopQuantity);
                    }

                    for (Int32 i = 0; i < loopQuantity; i++)
                    {
                        scenarioExecution = scenarioDefinition.CreateScenarioExecution(scenarioSuiteExecutionId);
                        // LoopIteration is 1-based for display, while i, passed to RunActionCore
                        // as the scenario iteration, is 0-based.
                        scenarioExecution.LoopIteration = i + 1;

                        // PercentToExecute is drawn separately for each iteration; a losing draw
                        // still produces an execution marked Skipped.
                        if (RandomUtil.ValidPossibility(scenarioDefinition.PercentToExecute))
                        {
                            // ** Running
                            ManageScenarioExecutionStep(scenarioSuiteDefinition, scenarioDefinition, scenarioExecution, ExecutionStatus.Running);

                            // ** START
                            scenarioExecution.WaitBeforeStart = RandomUtil.GetInt(scenarioDefinition.MinWaitBeforeStart, scenarioDefinition.MaxWaitBeforeStart);
                            // Same wait scheme as the suite, using the scenario's own minimum and
                            // maximum in seconds.
                            Thread.Sleep(scenarioExecution.WaitBeforeStart*1000);

                            // ** STOP ?
                            if (!_running)
                            {
                                ManageScenarioExecutionStep(scenarioSuiteDefinition, scenarioDefinition, scenarioExecution, ExecutionStatus.Stopped);
                                // A stop returns from the whole method, not just this iteration,
                                // so the remaining iterations get no execution records.
                                return;
                            }

                            scenarioExecution.StartTime = DateTime.Now;

                            // ** Initialize generators ?
                            if (scenarioDefinition.InstanciateGeneratedParameterValuesNow)
                            {
                                // At scenario level, upfront instantiation happens in every
                                // iteration, so each iteration gets fresh values for all suite
                                // generators.
                                InstantiateScenarioSuiteGenerators(scenarioSuiteDefinition);
                            }

                            // ** STOP ?
                            if (!_running)
                            {
                                ManageScenarioExecutionStep(scenarioSuiteDefinition, scenarioDefinition, scenarioExecution, ExecutionStatus.Stopped);
                                return;
                            }

                            // ** LOOP

                            foreach (ActionDefinition actionDefinition in scenarioDefinition.Actions.OrderBy(p => p.Sequence))
                            {
                                // Disabled actions get a Skipped record in every scenario
                                // iteration that runs.
                                if (actionDefinition.Enabled)
                                {
                                    // The scenario iteration i is forwarded so tasks can
                                    // substitute ${CxScenarioIteration}; RunActionCore reports its
                                    // own failures.
                                    RunActionCore(scenarioSuiteDefinition, scenarioDefinition, i, actionDefinition, scenarioExecution.Id);

                                    // ** STOP ?
                                    if (!_running)
                                    {
                                        ManageScenarioExecutionStep(scenarioSuiteDefinition, scenarioDefinition, scenarioExecution, ExecutionStatus.Stopped);
                                        return;
                                    }
                                }
                                else
                                {
                                    var actionExecution = actionDefinition.CreateActionExecution(scenarioExecution.Id);

                                    ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution, ExecutionStatus.Skipped);
                                }
                            }

                            // ** END
                            scenarioExecution.EndTime = DateTime.Now;

                            scenarioExecution.WaitAfterEnd = RandomUtil.GetInt(scenarioDefinition.MinWaitAfterEnd, scenarioDefinition.MaxWaitAfterEnd);
                            Thread.Sleep(scenarioExecution.WaitAfterEnd*1000);

                            // ScenarioExecution.SetVerdictAndError computes the scenario verdict
                            // after all its actions have run.
                            ScenarioExecution.SetVerdictAndError(scenarioDefinition, scenarioExecution);

                            ManageScenarioExecutionStep(scenarioSuiteDefinition, scenarioDefinition, scenarioExecution);
                        }
                        else
                        {
                            // An iteration lost to PercentToExecute is reported as Skipped without
                            // waits or action records.
                            ManageScenarioExecutionStep(scenarioSuiteDefinition, scenarioDefinition, scenarioExecution, ExecutionStatus.Skipped);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If the exception came before the first iteration, for example while substituting
                // LoopQuantity, a record is created so the failure has an execution to carry it.
                if (scenarioExecution == null)
                {
                    scenarioExecution = scenarioDefinition.CreateScenarioExecution(scenarioSuiteExecutionId);
                }
                ManageScenarioExecutionStep(scenarioSuiteDefinition, scenarioDefinition, scenarioExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// Runs one action LoopQuantity times. Each iteration stops the previous receivers and
        /// starts a receiver for every enabled inbound task. It waits until all of them are
        /// listening, then runs the other tasks in Sequence order, with inbound tasks arming their
        /// timeouts when reached. Finally it waits for every receiver to finish and be validated,
        /// checks expected message counts and sets the action verdict.
        /// </summary>
        private void RunActionCore(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, Int32 scenarioIteration, ActionDefinition actionDefinition, String scenarioExecutionId)
        {
            ActionExecution actionExecution = null;

            try
            {
                if (actionDefinition != null)
                {
                    // Same LoopQuantity rules as RunScenarioCore: unparsable text gives 1, and 0
                    // or less gives no iteration.
                    Int32 loopQuantity = 1;

                    var loopQuantityGeneratorNames = Generator.ExtractGeneratorNames(actionDefinition.LoopQuantity);

                    if (loopQuantityGeneratorNames.Count > 0)
                    {
                        InstantiateGeneratorsOnDemand(scenarioSuiteDefinition, loopQuantityGeneratorNames);

                        // This lineage includes the action, so ${CxActionName} can be used in the
                        // action's LoopQuantity.
                        var quantity = ReplaceVariable(new TaskLineage(actionDefinition, scenarioDefinition, scenarioSuiteDefinition), actionDefinition.LoopQuantity, false);
                        loopQuantity = FormatUtil.TryParseInt(quantity, loopQuantity);
                    }
                    else
                    {
                        loopQuantity = FormatUtil.TryParseInt(actionDefinition.LoopQuantity, loopQuantity);
                    }

                    for (Int32 j = 0; j < loopQuantity; j++)
                    {
                        actionExecution = actionDefinition.CreateActionExecution(scenarioExecutionId);
                        actionExecution.LoopIteration = j + 1;

                        if (RandomUtil.ValidPossibility(actionDefinition.PercentToExecute))
                        {
                            // ** Running
                            ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution, ExecutionStatus.Running);

                            // ** START
                            actionExecution.WaitBeforeStart = RandomUtil.GetInt(actionDefinition.MinWaitBeforeStart, actionDefinition.MaxWaitBeforeStart);
                            // The random start wait is taken before the receivers are created, so
                            // no inbound task is listening during it.
                            Thread.Sleep(actionExecution.WaitBeforeStart*1000);

                            // ** STOP ?
                            if (!_running)
                            {
                                ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution, ExecutionStatus.Stopped);
                                return;
                            }

                            actionExecution.StartTime = DateTime.Now;

                            // ** Initialize generators ?
                            if (actionDefinition.InstanciateGeneratedParameterValuesNow)
                            {
                                // With the action-level flag set, all suite generators are
                                // instantiated again for each action iteration.
                                InstantiateScenarioSuiteGenerators(scenarioSuiteDefinition);
                            }

                            // ** STOP ?
                            if (!_running)
                            {
                                ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution, ExecutionStatus.Stopped);
                                return;
                            }

                            // ** Clean listeners
                            StopReceivers(true);
                            // Receivers from the previous iteration are stopped and detached
                            // first, so late events from them cannot update this iteration; a new
                            // dictionary then holds this iteration's receivers.
                            _socketReceivers = new Dictionary<BaseTaskExecution, SocketReceiver>();

                            // ** Start Listeners
                            var inboundMessageTaskDefinitions = actionDefinition.Tasks.Where(p => p is InboundMessageTaskDefinition).OrderBy(p => p.Sequence).ToList();
                            // Deferred query over all tasks, inbound ones included, evaluated by
                            // the foreach below only after the listeners are up.
                            var allTaskExecutions = actionDefinition.Tasks.OrderBy(p => p.Sequence);
                            // Reset for each iteration; the wait loop below compares it with the
                            // number of inbound task definitions, disabled ones included.
                            _inboundTaskStartedOrCompleted = 0;

                            // Inbound listeners start before any other task, so messages triggered
                            // by the outbound tasks of the same action can be received.
                            foreach (InboundMessageTaskDefinition inboundMessageTaskDefinition in inboundMessageTaskDefinitions)
                            {
                                if (inboundMessageTaskDefinition.Enabled)
                                {
                                    // executingTaskOnly is false, so on-demand generator
                                    // instantiation follows the suite, scenario and action
                                    // settings.
                                    RunInboundMessageTaskExecution(new TaskLineage(inboundMessageTaskDefinition, actionExecution.Id, actionDefinition, j, scenarioDefinition, scenarioIteration, scenarioSuiteDefinition), false);

                                    // ** STOP ?
                                    if (!_running)
                                    {
                                        ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution, ExecutionStatus.Stopped);
                                        return;
                                    }
                                }
                                else
                                {
                                    // Disabled inbound tasks are counted at once so the wait below
                                    // can still reach the total. With three inbound tasks and one
                                    // disabled, the counter is 1 here, and the wait ends after two
                                    // ListenStarted events.
                                    _inboundTaskStartedOrCompleted++;
                                }
                            }

                            // Polls every 10 ms until the count is reached; a stop also ends the
                            // wait. The counter rises through ListenStarted, through faked inbound
                            // tasks and through start failures caught synchronously.
                            while (_running && _inboundTaskStartedOrCompleted < inboundMessageTaskDefinitions.Count)
                            {
                                Thread.Sleep(10);
                            }

                            // ** Run tasks and start inbound timeouts
                            foreach (BaseTaskDefinition taskDefinition in allTaskExecutions)
                            {
                                // Lineage with both iterations, so every task can substitute
                                // ${CxScenarioIteration} and ${CxActionIteration}.
                                var taskLineage = new TaskLineage(taskDefinition, actionExecution.Id, actionDefinition, j, scenarioDefinition, scenarioIteration, scenarioSuiteDefinition);

                                if (taskDefinition.Enabled)
                                {
                                    if (taskDefinition is InboundMessageTaskDefinition)
                                    {
                                        // Receivers listen with an Int32.MaxValue timeout until
                                        // their task is reached in sequence. Here the execution
                                        // gets its StartTime and the receiver timeout is reset to
                                        // the connection timeout, so the timeout counts from this
                                        // point.
                                        SetInboundMessageTaskStartTimeAndTimeout(taskDefinition as InboundMessageTaskDefinition);
                                    }
                                    else
                                    {
                                        // Runs the task synchronously; later tasks in the sequence
                                        // see its result through function calls and last-message
                                        // tokens.
                                        RunTaskCore(taskLineage, false);

                                        // ** STOP ?
                                        if (!_running)
                                        {
                                            ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution, ExecutionStatus.Stopped);
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    // Disabled tasks, inbound ones included, get a new execution
                                    // marked Skipped.
                                    var taskExecution = taskDefinition.CreateTaskExecution(actionExecution.Id);

                                    ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.Skipped);
                                }
                            }

                            // The order matters: first every receiver must stop listening, then
                            // the completion handlers must have released the validation flag, so
                            // each inbound execution has its verdict before the checks below.
                            WaitForAllSocketReceiverToFinishListening();
                            WaitForInboundTasksToBeValidated();

                            foreach (InboundMessageTaskDefinition taskDefinition in inboundMessageTaskDefinitions.Where(p => p.Enabled))
                            {
                                // Takes the most recent execution of each enabled inbound task, or
                                // null when the task has none.
                                var taskExecution = taskDefinition.ContainsTaskExecution ? taskDefinition.TaskExecutions.Last() : null;

                                // An inbound task that expected messages, ended Succeeded and
                                // still has an empty Result makes this raise an action step with
                                // Failed and the count-mismatch message. The final action verdict
                                // is computed afterwards by ActionExecution.SetVerdictAndError.
                                if (taskExecution != null && taskDefinition.ExpectedMessageCount > 0 && taskExecution.Verdict == ExecutionStatus.Succeeded && String.IsNullOrEmpty(taskExecution.Result))
                                {
                                    ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution, ExecutionStatus.Failed, new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_HL7MessageTaskExpectedMessageCountMismatch")));
                                }
                            }

                            // ** Update Action execution time
                            actionExecution.EndTime = DateTime.Now;

                            // The end wait follows EndTime, so it is excluded from the action
                            // duration.
                            actionExecution.WaitAfterEnd = RandomUtil.GetInt(actionDefinition.MinWaitAfterEnd, actionDefinition.MaxWaitAfterEnd);
                            Thread.Sleep(actionExecution.WaitAfterEnd*1000);

                            // ** Manage Verdict and errors
                            ActionExecution.SetVerdictAndError(actionDefinition, actionExecution);

                            // Reports the verdict computed by ActionExecution.SetVerdictAndError
                            // just above.
                            ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution);
                        }
                        else
                        {
                            // An iteration lost to PercentToExecute is reported as Skipped; its
                            // tasks get no execution records.
                            ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution, ExecutionStatus.Skipped);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers exceptions before the first iteration, such as a failing LoopQuantity
                // substitution, by creating a record to carry the failure.
                if (actionExecution == null)
                {
                    actionExecution = actionDefinition.CreateActionExecution(scenarioExecutionId);
                }
                ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// Runs one non-inbound task through on-demand generators, the Running event, a random
        /// wait, the type-specific runner, EndTime, another random wait and the final event. A
        /// runner that catches its own exception has already raised an ExecutionFailed event; the
        /// final call here then raises a second event carrying the same verdict.
        /// </summary>
        private void RunTaskCore(TaskLineage taskLineage, Boolean executingTaskOnly)
        {
            BaseTaskExecution taskExecution = null;

            try
            {
                // Created inside the try, so if creation throws, the catch reports a null
                // execution with the lineage's definitions.
                taskExecution = taskLineage.TaskDefinition.CreateTaskExecution(taskLineage.ActionExecutionId);

                // ** Initialize generators if we're not instantiating them at the beginning of the suite
                InstantiateGeneratorsOnDemandIfNeeded(taskLineage, executingTaskOnly);
                
                // ** Running
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.Running);

                // ** STOP ?
                if (!_running)
                {
                    // A stop seen before the start wait is reported as Stopped without running
                    // anything.
                    ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.Stopped);
                    return;
                }

                // ** START
                taskExecution.WaitBeforeStart = RandomUtil.GetInt(taskLineage.TaskDefinition.MinWaitBeforeStart, taskLineage.TaskDefinition.MaxWaitBeforeStart);
                // The task's start wait in seconds, multiplied by 1000 for Thread.Sleep.
                Thread.Sleep(taskExecution.WaitBeforeStart*1000);

                // ** STOP ?
                if (!_running)
                {
                    ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.Stopped);
                    return;
                }

                // StartTime follows the wait, so the duration covers only the work done by the
                // runner.
                taskExecution.StartTime = DateTime.Now;

                // Dispatches on the execution type; a type with no case here leaves Result and
                // Verdict as they were created. RunActionCore and RunTask route inbound tasks
                // elsewhere.
                switch (taskExecution.Type)
                {
                    case TestElementType.OutboundHL7Task:
                    case TestElementType.OutboundHL7FileTask:
                        RunOutboundMessageTaskExecution(taskLineage, taskExecution as OutboundMessageTaskExecution);
                        break;

                    case TestElementType.SQLQueryTask:
                        RunSQLQueryTaskExecution(taskLineage, taskExecution as SQLQueryTaskExecution);
                        break;

                    case TestElementType.CommandLineTask:
                        RunCommandLineTaskExecution(taskLineage, taskExecution as CommandLineTaskExecution);
                        break;

                    case TestElementType.HL7FileReaderTask:
                        RunFileReaderTaskExecution(taskLineage, taskExecution as FileReaderTaskExecution);
                        break;

                    case TestElementType.WebServiceTask:
                        RunWebServiceTaskExecution(taskLineage, taskExecution as WebServiceTaskExecution);
                        break;

                    case TestElementType.JavascriptTask:
                        RunJavascriptTaskExecution(taskLineage, taskExecution as JavascriptTaskExecution);
                        break;
                    case TestElementType.ManualTask:
                        RunManualTaskExecution(taskLineage, taskExecution as ManualTaskExecution);
                        break;
                }

                // ** End
                taskExecution.EndTime = DateTime.Now;

                // ** STOP ?
                if (!_running)
                {
                    // A stop during the task replaces whatever verdict the runner set with
                    // Stopped, and the end wait is skipped.
                    ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.Stopped);
                    return;
                }

                taskExecution.WaitAfterEnd = RandomUtil.GetInt(taskLineage.TaskDefinition.MinWaitAfterEnd, taskLineage.TaskDefinition.MaxWaitAfterEnd);
                Thread.Sleep(taskExecution.WaitAfterEnd*1000);

                // Reports the verdict the runner stored, including ExecutionFailed from its own
                // catch.
                ManageTaskExecutionStep(taskLineage, taskExecution);
            }
            catch (Exception ex)
            {
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// Runs a SQL task or fakes it. The query text is substituted in SQL mode. On both paths
        /// the result becomes Result text, is optionally written to a log file, and is validated
        /// against the task's specifications.
        /// </summary>
        private void RunSQLQueryTaskExecution(TaskLineage taskLineage, SQLQueryTaskExecution taskExecution)
        {
            try
            {
                // ** Replace Generator and Functions
                taskExecution.SQLQuery = ReplaceVariable(taskLineage, taskExecution.SQLQuery, true);

                // The fake script returns a JSON data set; SQLQueryFakeExecutionCallback parses
                // it, or keeps the raw text when it is not valid JSON.
                if (taskLineage.TaskDefinition.ShouldFakeTaskExecution)
                {
                    ExecuteTaskFakeExecutionScript(taskLineage, taskExecution, SQLQueryFakeExecutionCallback);
                }
                else
                {
                    // ** Execute the select query
                    var databaseConnection = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(taskExecution.DatabaseConnectionName);

                    // The connection lookup falls back to the default connection name from
                    // AppSettings, and then to a new DatabaseConnection with its default settings.
                    if (databaseConnection == null)
                    {
                        var defaultDatabaseConnectionName = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DatabaseConnectionName);

                        databaseConnection = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(defaultDatabaseConnectionName) ?? new DatabaseConnection();
                    }

                    // The connection is closed in finally and disposed by using; the bare rethrow
                    // keeps the original exception for the catch below.
                    using (DbConnection connection = new Almevan.Shared.Util.DbConnector(databaseConnection).ConnectToDatabase())
                    {
                        try
                        {
                            // ExecuteSelectQueries may return several tables; the Result text is
                            // built from the first one only.
                            taskExecution.SetQueryResult(DatabaseUtil.ExecuteSelectQueries(connection, taskExecution.SQLQuery));
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }

                    // Turns the first table into semicolon-separated Result text and caches its
                    // column names on the task definition.
                    ExtractCachedColumnNamesAndResult(taskLineage, taskExecution);
                }

                // The log path is substituted and resolved only when one is set. The write uses
                // the task's log encoding, UTF-8 with byte order mark by default, and appends or
                // overwrites according to LogsFileAppend.
                if (!String.IsNullOrEmpty(taskExecution.LogsFilePath))
                {
                    taskExecution.LogsFilePath = ReplaceVariable(taskLineage, taskExecution.LogsFilePath, false);
                    taskExecution.LogsFilePath = FileUtil.GetRealPath(taskExecution.LogsFilePath, true);
                    Encoding encoding = GetLogsFileEncodingForTask(taskExecution);

                    FileUtil.CreateDirectoryIfNotExists(taskExecution.LogsFilePath);
                    FileUtil.WriteStringToFile(taskExecution.LogsFilePath, taskExecution.Result, taskExecution.LogsFileAppend, encoding);
                }

                // ** Verdict
                InstantiateTaskValidations(taskLineage, taskExecution);

                // Without a SpecificationId on the task, both lookups use the reference
                // specification ids from AppSettings; either result may be null.
                var specificationDefinition = GetSpecificationDefinition(taskExecution.SpecificationId);
                var specificationDefinitionXml = GetSpecificationDefinitionXml(taskExecution.SpecificationId);

                // GetVerdict evaluates the validations instantiated just above, together with
                // whichever specifications were found.
                taskExecution.Verdict = BaseTaskExecution.GetVerdict(taskExecution, specificationDefinition, specificationDefinitionXml);
            }
            catch (Exception ex)
            {
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// Sends an outbound message or packet. The text comes from the task or from a file, is
        /// substituted, split into single HL7 messages unless XML is used, and sent one message at
        /// a time. Responses are concatenated into Result and validated when a response is awaited.
        /// </summary>
        private void RunOutboundMessageTaskExecution(TaskLineage taskLineage, OutboundMessageTaskExecution taskExecution)
        {
            try
            {
                // Used to read the message file and to send; the log file uses the separate log
                // encoding.
                var encoding = GetEncodingForTask(taskExecution);

                // ** Get Message For File
                if (taskLineage.TaskDefinition is OutboundMessageTaskDefinition && ((OutboundMessageTaskDefinition) taskLineage.TaskDefinition).UseFile)
                {
                    // File-based tasks read their message from a file, which may be a library
                    // document.
                    var taskDefinition = (OutboundMessageTaskDefinition) taskLineage.TaskDefinition;
                    var libraryFilePath = taskDefinition.LibraryFilePath;

                    // A library path containing generator references is resolved again on every
                    // run. A document found in the library is downloaded and its local copy used;
                    // otherwise an existing local file at that path is used; otherwise the file
                    // path becomes null. Lookup exceptions are ignored.
                    if (Generator.ContainsGeneratorName(libraryFilePath))
                    {
                        String fileName = null;
                        libraryFilePath = ReplaceVariable(taskLineage, libraryFilePath, false);

                        try
                        {
                            var result = LibraryUtil.GetLibraryDocument(null, libraryFilePath);

                            if (result != null)
                            {
                                if (result.Found)
                                {
                                    LibraryUtil.DownloadLibraryDocument(result.OpenSaveEntry);
                                    fileName = result.OpenSaveEntry.UsableFullName;
                                }
                                else if (File.Exists(libraryFilePath))
                                {
                                    fileName = libraryFilePath;
                                }
                            }
                        }
                        catch
                        {
                            // ** On en a pas besoin ici
                        }

                        // The resolved path is stored on the task definition, not on the
                        // execution.
                        taskDefinition.SetFilePath(fileName);
                    }

                    // Fails when neither a file path nor a library path is set.
                    if (String.IsNullOrEmpty(taskDefinition.FilePath) && String.IsNullOrEmpty(taskDefinition.LibraryFilePath))
                    {
                        throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_RunTaskOutboundPacketFileNotSpecified"));
                    }

                    // The file path itself may also contain variables and generator references.
                    var fullFilePath = ReplaceVariable(taskLineage, taskDefinition.FilePath, false);

                    fullFilePath = FileUtil.GetRealPath(fullFilePath, true);

                    // When the file is missing, the error names the library path if one was given,
                    // and the resolved local path otherwise.
                    if (File.Exists(fullFilePath))
                    {
                        taskExecution.OutboundMessage = FileUtil.ReadStringFromFile(fullFilePath, encoding);
                    }
                    else
                    {
                        var file = !String.IsNullOrEmpty(libraryFilePath) ? libraryFilePath : fullFilePath;

                        throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_RunTaskOutboundPacketFileNotExists"), file));
                    }
                }

                // ** Replace Generator and Functions
                taskExecution.OutboundMessage = ReplaceVariable(taskLineage, taskExecution.OutboundMessage, false);

                // An empty message after substitution fails the task before any connection is
                // opened.
                if (String.IsNullOrEmpty(taskExecution.OutboundMessage))
                {
                    throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_RunTaskOutboundPacketNoMessageToSend"));
                }

                // ** Create logs file path
                if (!String.IsNullOrEmpty(taskExecution.LogsFilePath))
                {
                    // The log path is substituted and resolved once, so every message of the
                    // packet goes to the same file.
                    taskExecution.LogsFilePath = FileUtil.GetRealPath(ReplaceVariable(taskLineage, taskExecution.LogsFilePath, false), true);
                    FileUtil.CreateDirectoryIfNotExists(taskExecution.LogsFilePath);
                }

                // ** Split messages if multiple messages
                var messages =  new List<String>();
                
                // XML content is sent as one message. HL7 content is split by
                // GetMessagesFromPacket, which also rewrites segment delimiters unless UseOriginal
                // is chosen.
                if (taskExecution.UseXmlFormat)
                {
                    messages = new List<String> { taskExecution.OutboundMessage };
                }
                else
                {
                    messages = GetMessagesFromPacket(taskExecution.OutboundMessage, taskExecution.SegmentDelimiter);
                }

                // ** Execute
                if (taskLineage.TaskDefinition.ShouldFakeTaskExecution)
                {
                    // On the fake path nothing is sent and the script's return value becomes
                    // Result.
                    ExecuteTaskFakeExecutionScript(taskLineage, taskExecution, BaseFakeExecutionCallback);
                }
                else
                {
                    String host;
                    Int32 port;
                    Double timeout;

                    GetNetworkConnectionFromId(taskExecution.UseDefaultConnection ? ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DefaultOutboundNetworkConnectionId) : taskExecution.NetworkConnectionId, out host, out port, out timeout);

                    // OutboundMessage is rebuilt, newline-separated, from the messages actually
                    // sent, so after a stop it holds only what went out, in its rewritten form.
                    taskExecution.OutboundMessage = String.Empty;

                    Encoding encoding2 = GetLogsFileEncodingForTask(taskExecution);

                    foreach (String message in messages)
                    {
                        // Stop is checked before each message. The task is reported Stopped here,
                        // and RunTaskCore reports it again at its own stop check.
                        if (!_running)
                        {
                            ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.Stopped);
                            return;
                        }

                        if (!String.IsNullOrEmpty(taskExecution.OutboundMessage))
                            taskExecution.OutboundMessage += Environment.NewLine;
                        taskExecution.OutboundMessage += message;

                        String response = null;
                        if (taskExecution.UseXmlFormat)
                        {
                            // The timeout in seconds is converted to milliseconds for the send, so
                            // 2.5 becomes 2500.
                            response = NetworkUtil.SendPacketToOpenSocket(host, port, message, encoding, (Int32) (timeout*1000), taskExecution.ConnectionAttempts, taskExecution.WaitForResponse);
                        }
                        else
                        {
                            // Each HL7 message is parsed and kept as the last outbound message
                            // before it is sent, so later ${CxLastOutboundMessage[...]} tokens
                            // read the last one sent. XML sends leave it unchanged.
                            _lastOutboundMessage = HL7Message.CreateMessageFromString(message);

                            response = NetworkUtil.SendHL7MessagesToOpenSocket(host, port, message, encoding, (Int32) (timeout*1000), taskExecution.ConnectionAttempts, taskExecution.WaitForResponse);
                        }

                        if (!String.IsNullOrEmpty(taskExecution.LogsFilePath))
                        {
                            // In append mode each message is followed by the HL7 segment
                            // delimiter, so successive appended messages stay apart in the log.
                            var content = taskExecution.LogsFileAppend ? (message + HL7Delimiter.Segment) : message;
                            FileUtil.WriteStringToFile(taskExecution.LogsFilePath, content, taskExecution.LogsFileAppend, encoding2);
                        }

                        // Responses have characters not allowed in XML removed and are
                        // concatenated without a separator, so two messages leave both responses
                        // back to back in Result.
                        response = XmlUtil.RemovingNonCompliantXMLCharacters(response);

                        taskExecution.Result += response;
                    }
                }

                // ** Verdict
                if (taskExecution.WaitForResponse)
                {
                    HL7Message hl7ReceivedMessage = null;

                    // A non-XML Result is parsed as HL7, so validations can resolve field markers
                    // against the response.
                    if (!XmlUtil.IsXmlString(taskExecution.Result))
	                {
                        hl7ReceivedMessage = HL7Message.CreateMessageFromString(taskExecution.Result);
	                }

                    InstantiateTaskValidations(taskLineage, taskExecution, hl7ReceivedMessage);

                    var specificationDefinition = GetSpecificationDefinition(taskExecution.SpecificationId);
                    var specificationDefinitionXml = GetSpecificationDefinitionXml(taskExecution.SpecificationId);

                    taskExecution.Verdict = BaseTaskExecution.GetVerdict(taskExecution, specificationDefinition, specificationDefinitionXml);
                }
                else
                {
                    // When no response is awaited, the task succeeds without running validations
                    // or specification checks; this also applies on the fake path.
                    taskExecution.Verdict = ExecutionStatus.Succeeded;
                }
            }
            catch (Exception ex)
            {
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// A manual task either hands its check-list validations to the
        /// ShowCheckListValidationNeeded handlers or asks the user through a three-button dialog.
        /// </summary>
        private void RunManualTaskExecution(TaskLineage taskLineage, ManualTaskExecution taskExecution)
        {
            try
            {
                // The instruction is substituted first, so both the dialog and the check-list
                // handlers see the final text.
                taskExecution.Instruction = ReplaceVariable(taskLineage, taskExecution.Instruction, false);

                // Only an enabled validation of type CheckList selects the event path; any other
                // validations fall through to the dialog.
                if (taskExecution.ContainsValidation && taskExecution.Validations.Any(entry => entry.Enabled && entry.Type == ValidationType.CheckList))
                {
                    InstantiateTaskValidations(taskLineage, taskExecution);
                    OnShowCheckListValidationNeeded(new TaskExecutionEventArgs(taskLineage.ScenarioSuiteDefinition, taskLineage.ScenarioDefinition, taskLineage.ActionDefinition, taskLineage.TaskDefinition, taskExecution));

                    taskExecution.Verdict = BaseTaskExecution.GetVerdict(taskExecution, null, null);
                }
                else
                {
                    // When ApplicationContext.Instance.IsNotExecutable is set, no dialog is shown
                    // and the task is Skipped.
                    if (ApplicationContext.Instance.IsNotExecutable)
                    {
                        taskExecution.Verdict = ExecutionStatus.Skipped;
                    }
                    else
                    {
                        var dialogResult = Almevan.Shared.UI.Util.MessageUtil.ShowSimpleTextEntry(new Almevan.Shared.UI.Presentation.SimpleTextEntryArgs
                                                                           {
                                                                               Title = taskLineage.TaskDefinition.Name,
                                                                               Label = taskExecution.Instruction,
                                                                               Button1DialogResult = DialogResult.Yes,
                                                                               Button2DialogResult = DialogResult.No,
                                                                               Button3DialogResult = DialogResult.Abort,
                                                                               Button1Text = ExecutionStatusUtil.GetDisplayName(ExecutionStatus.Succeeded),
                                                                               Button2Text = ExecutionStatusUtil.GetDisplayName(ExecutionStatus.Failed),
                                                                               Button3Text = ExecutionStatusUtil.GetDisplayName(ExecutionStatus.Skipped),
                                                                               Resizable = true
                                                                           });
                        // Yes maps to Succeeded and No to Failed; Abort or any other dialog result
                        // maps to Skipped. The user's text becomes the error on failure and the
                        // result otherwise.
                        taskExecution.Verdict = dialogResult.DialogResult == DialogResult.Yes ? ExecutionStatus.Succeeded : dialogResult.DialogResult == DialogResult.No ? ExecutionStatus.Failed : ExecutionStatus.Skipped;
                        if (taskExecution.Verdict == ExecutionStatus.Failed)
                        {
                            taskExecution.Error = dialogResult.UserText;
                        }
                        else
                        {
                            taskExecution.Result = dialogResult.UserText;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// Prepares one inbound task: it creates the execution, instantiates generators on demand,
        /// and either fakes the task synchronously or creates a SocketReceiver, attaches all four
        /// handlers and starts it listening. For a real receiver it returns once listening has been
        /// requested; completion then arrives through the handlers.
        /// </summary>
        private void RunInboundMessageTaskExecution(TaskLineage taskLineage, Boolean executingTaskOnly)
        {
            SocketReceiver receiver = null;
            String host;
            Int32 port;
            Int32 expectedMessageCount;
            InboundHL7CallbackArgs callbackArgs;
            // Records whether the fake path has already counted this task, so the catch below does
            // not count it twice.
            Boolean startCounted = false;

            InboundMessageTaskExecution taskExecution = null;
            
            try
            {
                if (taskLineage.TaskDefinition is InboundMessageTaskDefinition)
                {
                    taskExecution = ((InboundMessageTaskDefinition)taskLineage.TaskDefinition).CreateTaskExecution(taskLineage.ActionExecutionId) as InboundMessageTaskExecution;

                    InstantiateGeneratorsOnDemandIfNeeded(taskLineage, executingTaskOnly);

                    // The fake path imitates a receiver: it counts the start, clears the
                    // validation flag, runs the fake script, completes the task with validation,
                    // and sets the flag again, all before returning.
                    if (taskLineage.TaskDefinition.ShouldFakeTaskExecution)
                    {
                        _inboundTasksValidated = false;
                        _inboundTaskStartedOrCompleted++;
                        startCounted = true;

                        ExecuteTaskFakeExecutionScript(taskLineage, taskExecution, BaseFakeExecutionCallback);
                        ManageInboundTaskExecutionCompleted(taskLineage, taskExecution);

                        _inboundTasksValidated = true;
                    }
                    else
                    {
                        // ** Running
                        ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.Running);

                        // Carries the lineage, the execution and the generator context to the
                        // receiver handlers, which read them back from the event arguments.
                        callbackArgs = new InboundHL7CallbackArgs(taskLineage, taskExecution, _generatorContext);

                        // ** Create receiver
                        if (_socketReceivers == null)
                        {
                            // RunTask can reach this point before any action iteration has created
                            // the dictionary.
                            _socketReceivers = new Dictionary<BaseTaskExecution, SocketReceiver>();
                        }

                        // -1 means no message limit and is used with ListenUntilTimeout; otherwise
                        // ListenToMessageCount is passed as the expected count.
                        expectedMessageCount = taskExecution.ListenUntilTimeout ? -1 : taskExecution.ListenToMessageCount;
                        receiver = new SocketReceiver();
                        receiver.Message_Received += SocketReceiver_Message_Received;
                        receiver.Error_Occured += SocketReceiver_Error_Occured;
                        receiver.ListenStarted += SocketReceiver_ListenStarted;
                        receiver.FinishedReceiving += SocketReceiver_FinishedReceiving;

                        // Registered before listening starts, so the handlers, the wait helpers
                        // and the timeout reset can find it.
                        _socketReceivers.Add(taskExecution, receiver);

                        Double timeout;
                        // The connection timeout is not used at this point; the receiver listens
                        // with Int32.MaxValue until SetInboundMessageTaskStartTimeAndTimeout
                        // resets it.
                        GetNetworkConnectionFromId(taskExecution.UseDefaultConnection ? ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DefaultInboundNetworkConnectionId) : taskExecution.NetworkConnectionId, out host, out port, out timeout);

                        // ** Listen
                        if (taskExecution.PurgePendingMessages)
                        {
                            // Purging: a temporary receiver without callback args or message
                            // handlers listens for 5000 ms, and when it raises Error_Occured its
                            // handler starts the real receiver. This thread waits in 10 ms steps
                            // until the temporary receiver stops listening.
                            var receiverToPurge = new SocketReceiver();
                            receiverToPurge.Error_Occured += (sender, e) => receiver.StartListening(host, port, System.Int32.MaxValue, expectedMessageCount, InstantiateExpectedReceiver(taskLineage, taskExecution), callbackArgs);
                            receiverToPurge.StartListening(host, port, DEFAULT_PURGE_TIMEOUT, -1, InstantiateExpectedReceiver(taskLineage, taskExecution), null);

                            while (receiverToPurge.IsListening)
                                Thread.Sleep(10);
                        }
                        else
                        {
                            // Int32.MaxValue is the listen timeout until the task is reached in
                            // sequence and its timeout is reset.
                            receiver.StartListening(host, port, System.Int32.MaxValue, expectedMessageCount, InstantiateExpectedReceiver(taskLineage, taskExecution), callbackArgs);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Counting a task that failed to start keeps RunActionCore's start wait from
                // waiting for a listener that never comes up.
                if (!startCounted)
                {
                    _inboundTaskStartedOrCompleted++;
                }
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// MLLPr1 gives a receiver without a replier, and MLLPr2 one that answers through
        /// GetReplier. Any other type throws NotImplementedException, which fails the task when
        /// raised during start-up.
        /// </summary>
        private ISocketReceiverReplier InstantiateExpectedReceiver(TaskLineage taskLineage, InboundMessageTaskExecution taskExecution)
        {
            var encoding = GetEncodingForTask(taskExecution);

            switch (taskExecution.ReceiverType)
            {
                case ReceiverType.MLLPr1:
                    return new MLLP1Receiver {Encoding = encoding};

                case ReceiverType.MLLPr2:
                    return new MLLP2ReceiverReplier {Encoding = encoding, Replier = GetReplier(taskLineage, taskExecution)};

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Builds the replier that answers each received message: a CustomReplier that evaluates
        /// the task's response template, or an AckReplier by default.
        /// </summary>
        private IReplier GetReplier(TaskLineage taskLineage, InboundMessageTaskExecution taskExecution)
        {
            if (taskExecution.UseCustomResponse)
            {
                return new CustomReplier {CustomReply = receivedMessage =>
                                                            {
                                                                // While the template is substituted, Result
                                                                // temporarily holds only the message being answered,
                                                                // stripped of characters not allowed in XML; the
                                                                // accumulated Result is restored before the reply is
                                                                // returned.
                                                                var previousResult = taskExecution.Result;

                                                                taskExecution.Result = XmlUtil.RemovingNonCompliantXMLCharacters(receivedMessage);
                                                                var value = ReplaceVariable(taskLineage, taskExecution.CustomResponseTemplate, false);
                                                                if (!taskExecution.UseXmlFormat)
                                                                {
                                                                    // An HL7 reply is parsed and written out again with
                                                                    // the configured segment delimiter; an XML reply is
                                                                    // returned as substituted.
                                                                    var message = HL7Message.CreateMessageFromString(value);
                                                                    message.EndOfLineDelimiter = EndOfLineDelimiterTypeUtil.GetValue(taskExecution.CustomResponseSegmentDelimiter);    
                                                                    value = HL7MessageWriter.WriteHL7Message(message);
                                                                }
                                                                
                                                                taskExecution.Result = previousResult;

                                                                return value;
                                                            }};
            }

            return new AckReplier();
        }

        /// <summary>
        /// Arms the receiver of an inbound task once the task is reached in sequence. It finds the
        /// receiver whose execution belongs to this definition, sets StartTime and resets the
        /// receiver timeout from the connection settings. Nothing happens when there are no
        /// receivers or none matches, for example after the receiver failed and was removed.
        /// </summary>
        private void SetInboundMessageTaskStartTimeAndTimeout(InboundMessageTaskDefinition taskDefinition)
        {
            if (_socketReceivers == null)
            {
                return;
            }

            var taskExecution = _socketReceivers.Keys.FirstOrDefault(x => taskDefinition.TaskExecutions.Contains(x)) as InboundMessageTaskExecution;
            if (taskExecution != null)
            {
                taskExecution.StartTime = DateTime.Now;

                if (_socketReceivers.TryGetValue(taskExecution, out var receiver) && receiver != null)
                {
                    String host;
                    Int32 port;
                    Double timeout;

                    GetNetworkConnectionFromId(taskExecution.UseDefaultConnection ? ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DefaultInboundNetworkConnectionId) : taskExecution.NetworkConnectionId, out host, out port, out timeout);
                    
                    receiver.ResetTimeout((int) timeout * 1000);
                }
            }
        }

        /// <summary>
        /// Runs an external command with substituted path and parameters, or fakes it, then logs
        /// and validates the output.
        /// </summary>
        private void RunCommandLineTaskExecution(TaskLineage taskLineage, CommandLineTaskExecution taskExecution)
        {
            try
            {
                // ** Replace Generator and Functions
                taskExecution.FilePath = ReplaceVariable(taskLineage, taskExecution.FilePath, false);
                taskExecution.Parameters = ReplaceVariable(taskLineage, taskExecution.Parameters, false);

                if (taskLineage.TaskDefinition.ShouldFakeTaskExecution)
                {
                    ExecuteTaskFakeExecutionScript(taskLineage, taskExecution, BaseFakeExecutionCallback);
                }
                else
                {
                    Boolean hasError;

                    // The command's output becomes Result; when RunCommand reports an error, the
                    // output goes into the exception message and the task fails.
                    taskExecution.Result = ProcessUtil.RunCommand(taskExecution.FilePath, taskExecution.Parameters, true, null, out hasError);
                    if (hasError)
                    {
                        throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_RunCommandLineTaskExecutionErrorThrown"), taskExecution.Result));
                    }
                }

                // The output is written to the log file after a successful run or a fake run,
                // before validation.
                if (!String.IsNullOrEmpty(taskExecution.LogsFilePath))
                {
                    taskExecution.LogsFilePath = ReplaceVariable(taskLineage, taskExecution.LogsFilePath, false);
                    taskExecution.LogsFilePath = FileUtil.GetRealPath(taskExecution.LogsFilePath, true);
                    Encoding encoding = GetLogsFileEncodingForTask(taskExecution);

                    FileUtil.CreateDirectoryIfNotExists(taskExecution.LogsFilePath);
                    FileUtil.WriteStringToFile(taskExecution.LogsFilePath, taskExecution.Result, taskExecution.LogsFileAppend, encoding);
                }

                // ** Verdict
                InstantiateTaskValidations(taskLineage, taskExecution);

                var specificationDefinition = GetSpecificationDefinition(taskExecution.SpecificationId);
                var specificationDefinitionXml = GetSpecificationDefinitionXml(taskExecution.SpecificationId);

                taskExecution.Verdict = BaseTaskExecution.GetVerdict(taskExecution, specificationDefinition, specificationDefinitionXml);
            }
            catch (Exception ex)
            {
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// Reads one file or the files of a directory, from the document library or the local file
        /// system, concatenates their contents into Result and validates the outcome.
        /// </summary>
        private void RunFileReaderTaskExecution(TaskLineage taskLineage, FileReaderTaskExecution taskExecution)
        {
            try
            {
                // ** Replace Generator and Functions
                taskExecution.Filename = ReplaceVariable(taskLineage, taskExecution.Filename, false);
                taskExecution.DirectoryPath = ReplaceVariable(taskLineage, taskExecution.DirectoryPath, false);
                taskExecution.FilenamePattern = ReplaceVariable(taskLineage, taskExecution.FilenamePattern, false);

                if (taskLineage.TaskDefinition.ShouldFakeTaskExecution)
                {
                    ExecuteTaskFakeExecutionScript(taskLineage, taskExecution, BaseFakeExecutionCallback);
                }
                else
                {
                    List<FileInfo> messageFiles = null;

                    // Library mode resolves documents in the document library and downloads them
                    // before reading.
                    if (taskExecution.UseLibrary)
                    {
                        List<LibraryDocument> libraryDocuments = null;

                        if (taskExecution.FileReaderType == HL7FileReaderType.File)
                        {
                            // The library file must be found and be a library entry; a match that
                            // exists only locally is rejected.
                            var result = LibraryUtil.GetLibraryDocument(String.Empty, taskExecution.Filename);

                            if (!result.Found || !result.OpenSaveEntry.UseLibrary)
                            {
                                throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_FilenameNotExists"), taskExecution.Filename));
                            }

                            libraryDocuments = new List<LibraryDocument> {result.OpenSaveEntry.LibraryFile.LibraryDocument};
                        }
                        else if (taskExecution.FileReaderType == HL7FileReaderType.Directory)
                        {
                            var result = LibraryUtil.GetLibraryFolder(taskExecution.DirectoryPath);


                            // The folder must be found and resolve to a library folder; otherwise
                            // the task fails with the directory name.
                            if (!result.Found || result.OpenSaveEntry.LibraryFile == null || result.OpenSaveEntry.LibraryFile.LibraryFolder == null)
                            {
                                throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_DirectoryNotExists"), taskExecution.DirectoryPath));
                            }

                            var libraryFolder = result.OpenSaveEntry.LibraryFile.LibraryFolder;

                            // A recursive search takes documents from all subfolders, otherwise
                            // only the folder's direct documents; names are filtered by regex or
                            // by MatchNonRegexPattern.
                            if (taskExecution.RecursiveSearch)
                            {
                                libraryDocuments = taskExecution.UseRegex ? libraryFolder.GetAllLibraryDocuments().Where(entry => Regex.IsMatch(entry.Name, taskExecution.FilenamePattern)).ToList() : libraryFolder.GetAllLibraryDocuments().Where(entry => MatchNonRegexPattern(entry.Name, taskExecution.FilenamePattern)).ToList();
                            }
                            else if (libraryFolder.ContainsLibraryDocument)
                            {
                                libraryDocuments = taskExecution.UseRegex ? libraryFolder.LibraryDocuments.Where(entry => Regex.IsMatch(entry.Name, taskExecution.FilenamePattern)).ToList() : libraryFolder.LibraryDocuments.Where(entry => MatchNonRegexPattern(entry.Name, taskExecution.FilenamePattern)).ToList();
                            }

                            // Zero matching library documents is an error, whereas the local
                            // directory branch below accepts zero files and leaves Result
                            // unchanged.
                            if (libraryDocuments == null || libraryDocuments.Count == 0)
                            {
                                throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_DirectoryFilesNotFound"), taskExecution.FilenamePattern, taskExecution.DirectoryPath));
                            }
                        }

                        if (libraryDocuments != null)
                        {
                            messageFiles = new List<FileInfo>();

                            foreach (LibraryDocument libraryDocument in libraryDocuments)
                            {
                                // Each document is downloaded; a document whose local copy does
                                // not exist afterwards is skipped without an error.
                                var entry = new OpenSaveEntry(null, new LibraryFileInfo(libraryDocument));

                                LibraryUtil.DownloadLibraryDocument(entry);

                                if (entry.LocalExists)
                                {
                                    messageFiles.Add(entry.LocalFile);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (taskExecution.FileReaderType == HL7FileReaderType.File)
                        {
                            // A local file must exist, or the task fails with its name.
                            var file = new FileInfo(taskExecution.Filename);

                            if (!file.Exists)
                            {
                                throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_FilenameNotExists"), taskExecution.Filename));
                            }

                            messageFiles = new List<FileInfo> {file};
                        }
                        else if (taskExecution.FileReaderType == HL7FileReaderType.Directory)
                        {
                            // A local directory must exist, or the task fails with its path.
                            var directory = new DirectoryInfo(taskExecution.DirectoryPath);

                            if (!directory.Exists)
                            {
                                throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_DirectoryNotExists"), taskExecution.DirectoryPath));
                            }

                            var option = taskExecution.RecursiveSearch ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

                            // Without regex, the pattern goes to DirectoryInfo.GetFiles, which
                            // uses file-system wildcards such as *.hl7 rather than
                            // MatchNonRegexPattern, and an empty pattern means all files. With
                            // regex, all files are listed and filtered by name.
                            messageFiles = taskExecution.UseRegex ? directory.GetFiles("*", option).Where(entry => Regex.IsMatch(entry.Name, taskExecution.FilenamePattern)).ToList() : directory.GetFiles(String.IsNullOrEmpty(taskExecution.FilenamePattern) ? "*" : taskExecution.FilenamePattern, option).ToList();
                        }
                    }

                    if (messageFiles != null)
                    {
                        var encoding = GetEncodingForTask(taskExecution);
                        foreach (var fileInfo in messageFiles)
                        {
                            // Only one XML document may be read: if the current file is XML and
                            // Result already holds XML, the task fails. Non-XML contents are
                            // concatenated without a separator.
                            if (XmlUtil.IsXmlFile(fileInfo.FullName) && XmlUtil.IsXmlString(taskExecution.Result))
                            {
                                throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_MultipleXmlDocumentsNotSupported"));
                            }

                            taskExecution.Result += XmlUtil.RemovingNonCompliantXMLCharacters(FileUtil.ReadStringFromFile(fileInfo.FullName, encoding));
                        }
                    }
                }

                // ** Verdict
                InstantiateTaskValidations(taskLineage, taskExecution);

                var specificationDefinition = GetSpecificationDefinition(taskExecution.SpecificationId);
                var specificationDefinitionXml = GetSpecificationDefinitionXml(taskExecution.SpecificationId);
                taskExecution.Verdict = BaseTaskExecution.GetVerdict(taskExecution, specificationDefinition, specificationDefinitionXml);
            }
            catch (Exception ex)
            {
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// Sends a REST, SOAP or plain HTTP request built from substituted text, or fakes it, then
        /// logs and validates the response.
        /// </summary>
        private void RunWebServiceTaskExecution(TaskLineage taskLineage, WebServiceTaskExecution taskExecution)
        {
            try
            {
                // ServiceUtil.BypassSslPolicyErrors is static; it follows the configuration for
                // the duration of this task and is reset to false in finally.
                ServiceUtil.BypassSslPolicyErrors = !Context.Instance.Config.SslCertificateVerification;

                // ** Replace Generator and Functions
                taskExecution.Uri = ReplaceVariable(taskLineage, taskExecution.Uri, false);
                taskExecution.Request = ReplaceVariable(taskLineage, taskExecution.Request, false);

                // Header and query parameter values are substituted in place, on the execution's
                // own objects.
                if (taskExecution.ContainsHeader)
                {
                    foreach (var header in taskExecution.Headers)
                    {
                        header.Value = ReplaceVariable(taskLineage, header.Value, false);
                    }
                }

                if (taskExecution.ContainsQueryParam)
                {
                    foreach (var param in taskExecution.QueryParams)
                    {
                        param.Value = ReplaceVariable(taskLineage, param.Value, false);
                    }
                }

                if (taskLineage.TaskDefinition.ShouldFakeTaskExecution)
                {
                    // The fake script may return a JSON request result, which
                    // WebServiceFakeExecutionCallback turns into RequestResult and Result.
                    ExecuteTaskFakeExecutionScript(taskLineage, taskExecution, WebServiceFakeExecutionCallback);
                }
                else
                {
                    var networkConnection = GetNetworkConnectionFromId(taskExecution.UseDefaultConnection ? ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DefaultWebServiceNetworkConnectionId) : taskExecution.NetworkConnectionId);

                    if (taskExecution.WebServiceType == WebServiceType.Rest)
                    {
                        // REST uses the connection's scheme and authority with only the enabled
                        // query parameters and headers, and keeps the full RequestResult; Result
                        // holds the response body.
                        taskExecution.RequestResult = NetworkUtil.SendRestRequest(taskExecution.HttpMethod, networkConnection.GetSchemeAndAuthority(), taskExecution.Uri, taskExecution.QueryParams.Where(x => x.Enabled).ToList(), taskExecution.Headers.Where(x => x.Enabled).ToList(), taskExecution.Request, (int)networkConnection.Timeout, networkConnection.ClientCertificate);
                        taskExecution.Result = taskExecution.RequestResult.ResponseBody;
                    }
                    else if (taskExecution.WebServiceType == WebServiceType.Soap)
                    {
                        taskExecution.Result = NetworkUtil.SendSoapRequest(networkConnection.Ip, networkConnection.Port, (Int32) networkConnection.Timeout, taskExecution.Uri, taskExecution.SOAPAction, taskExecution.Request, taskExecution.Headers, networkConnection.ClientCertificate);
                    }
                    else
                    {
                        // Any type other than Rest, Soap or Get sends a POST; both GET and POST
                        // use form URL encoding.
                        var httpMethod = (taskExecution.WebServiceType == WebServiceType.Get) ? "GET" : "POST";

                        taskExecution.Result = NetworkUtil.SendHttpRequest(networkConnection.Ip, networkConnection.Port, taskExecution.Uri, taskExecution.Request, taskExecution.Headers, "application/x-www-form-urlencoded", (Int32) networkConnection.Timeout, httpMethod, networkConnection.ClientCertificate);
                    }

                    // ** Try to interpret as XML
                    taskExecution.Result = XmlUtil.IndentXmlString(taskExecution.Result);
                }

                if (!String.IsNullOrEmpty(taskExecution.LogsFilePath))
                {
                    taskExecution.LogsFilePath = ReplaceVariable(taskLineage, taskExecution.LogsFilePath, false);
                    taskExecution.LogsFilePath = FileUtil.GetRealPath(taskExecution.LogsFilePath, true);
                    Encoding encoding = GetLogsFileEncodingForTask(taskExecution);

                    FileUtil.CreateDirectoryIfNotExists(taskExecution.LogsFilePath);
                    FileUtil.WriteStringToFile(taskExecution.LogsFilePath, taskExecution.Result, taskExecution.LogsFileAppend, encoding);
                }

                // ** Verdict
                InstantiateTaskValidations(taskLineage, taskExecution);

                var specificationDefinition = GetSpecificationDefinition(taskExecution.SpecificationId);
                var specificationDefinitionXml = GetSpecificationDefinitionXml(taskExecution.SpecificationId);

                taskExecution.Verdict = BaseTaskExecution.GetVerdict(taskExecution, specificationDefinition, specificationDefinitionXml);
            }
            catch (Exception ex)
            {
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }
            finally
            {
                // Runs on every path, including exceptions, so the static bypass never outlives
                // this task.
                ServiceUtil.BypassSslPolicyErrors = false;
            }
        }

        /// <summary>
        /// Runs a task's JavaScript, or its fake script, and stores the callback value as Result
        /// before logging and validation.
        /// </summary>
        private void RunJavascriptTaskExecution(TaskLineage taskLineage, JavascriptTaskExecution taskExecution)
        {
            try
            {
                // ** Replace Generator and Functions
                taskExecution.JsScript.Script = ReplaceVariable(taskLineage, taskExecution.JsScript.Script, false);

                // Executing task or not ?
                if (taskLineage.TaskDefinition.ShouldFakeTaskExecution)
                {
                    ExecuteTaskFakeExecutionScript(taskLineage, taskExecution, BaseFakeExecutionCallback);
                }
                else
                {
                    // Errors reported by the engine here are only logged and do not change the
                    // verdict, unlike the fake path, where they mark the task ExecutionFailed.
                    _javascriptEngineService.Execute
                    (
                        script: taskExecution.JsScript.Script,
                        context: new TaskExecutionJavascriptEngineContext(taskExecution),
                        callback: callback => taskExecution.Result = callback,
                        log: ErrorUtil.LogError
                    );
                }

                if (!String.IsNullOrEmpty(taskExecution.LogsFilePath))
                {
                    taskExecution.LogsFilePath = ReplaceVariable(taskLineage, taskExecution.LogsFilePath, false);
                    taskExecution.LogsFilePath = FileUtil.GetRealPath(taskExecution.LogsFilePath, true);
                    Encoding encoding = GetLogsFileEncodingForTask(taskExecution);

                    FileUtil.CreateDirectoryIfNotExists(taskExecution.LogsFilePath);
                    FileUtil.WriteStringToFile(taskExecution.LogsFilePath, taskExecution.Result, taskExecution.LogsFileAppend, encoding);
                }
                
                // ** Verdict
                InstantiateTaskValidations(taskLineage, taskExecution);

                var specificationDefinition = GetSpecificationDefinition(taskExecution.SpecificationId);
                var specificationDefinitionXml = GetSpecificationDefinitionXml(taskExecution.SpecificationId);

                taskExecution.Verdict = BaseTaskExecution.GetVerdict(taskExecution, specificationDefinition, specificationDefinitionXml);
            }
            catch (Exception ex)
            {
                ManageTaskExecutionStep(taskLineage, taskExecution, ExecutionStatus.ExecutionFailed, ex);
            }
        }

        /// <summary>
        /// The shorter overloads at each level forward either the stored verdict or no exception,
        /// so every report ends in the full overload.
        /// </summary>
        private void ManageScenarioSuiteExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioSuiteExecution scenarioSuiteExecution)
        {
            ManageScenarioSuiteExecutionStep(scenarioSuiteDefinition, scenarioSuiteExecution, scenarioSuiteExecution.Verdict);
        }

        private void ManageScenarioSuiteExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioSuiteExecution scenarioSuiteExecution, ExecutionStatus executionStatus)
        {
            ManageScenarioSuiteExecutionStep(scenarioSuiteDefinition, scenarioSuiteExecution, executionStatus, null);
        }

        /// <summary>
        /// Stores the status, and the exception message if any, on the execution when there is one,
        /// logs the exception, and raises the suite event in every case, also with a null
        /// execution.
        /// </summary>
        private void ManageScenarioSuiteExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioSuiteExecution scenarioSuiteExecution, ExecutionStatus executionStatus, Exception executionException)
        {
            if (scenarioSuiteExecution != null)
            {
                scenarioSuiteExecution.Verdict = executionStatus;

                if (executionException != null)
                {
                    scenarioSuiteExecution.Error = executionException.Message;

                    // LOG
                    ErrorUtil.LogError(executionException);
                }
            }

            OnScenarioSuiteExecutionStep(this, new ScenarioSuiteExecutionEventArgs(scenarioSuiteDefinition, scenarioSuiteExecution));
        }

        /// <summary>
        /// Same pattern at scenario level: the two-argument form reports the verdict already stored
        /// on the execution.
        /// </summary>
        private void ManageScenarioExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ScenarioExecution scenarioExecution)
        {
            ManageScenarioExecutionStep(scenarioSuiteDefinition, scenarioDefinition, scenarioExecution, scenarioExecution.Verdict);
        }

        private void ManageScenarioExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ScenarioExecution scenarioExecution, ExecutionStatus executionStatus)
        {
            ManageScenarioExecutionStep(scenarioSuiteDefinition, scenarioDefinition, scenarioExecution, executionStatus, null);
        }

        /// <summary>
        /// Stores the status and error on a non-null execution, logs any exception and raises the
        /// scenario event even when the execution is null.
        /// </summary>
        private void ManageScenarioExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ScenarioExecution scenarioExecution, ExecutionStatus executionStatus, Exception executionException)
        {
            if (scenarioExecution != null)
            {
                scenarioExecution.Verdict = executionStatus;

                if (executionException != null)
                {
                    scenarioExecution.Error = executionException.Message;

                    // LOG
                    ErrorUtil.LogError(executionException);
                }
            }

            OnScenarioExecutionStep(this, new ScenarioExecutionEventArgs(scenarioSuiteDefinition, scenarioDefinition, scenarioExecution));
        }

        /// <summary>
        /// The two-argument form reports the verdict already stored, for example by
        /// ActionExecution.SetVerdictAndError.
        /// </summary>
        private void ManageActionExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ActionDefinition actionDefinition, ActionExecution actionExecution)
        {
            ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution, actionExecution.Verdict);
        }

        private void ManageActionExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ActionDefinition actionDefinition, ActionExecution actionExecution, ExecutionStatus executionStatus)
        {
            ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution, executionStatus, null);
        }

        /// <summary>
        /// Stores the status and error on a non-null execution, logs any exception and raises the
        /// action event in every case.
        /// </summary>
        private void ManageActionExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ActionDefinition actionDefinition, ActionExecution actionExecution, ExecutionStatus executionStatus, Exception executionException)
        {
            if (actionExecution != null)
            {
                actionExecution.Verdict = executionStatus;

                if (executionException != null)
                {
                    actionExecution.Error = executionException.Message;

                    // LOG
                    ErrorUtil.LogError(executionException);
                }
            }

            OnActionExecutionStep(this, new ActionExecutionEventArgs(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, actionExecution));
        }

        /// <summary>
        /// The two-argument form reports the verdict the runner stored on the execution.
        /// </summary>
        private void ManageTaskExecutionStep(TaskLineage taskLineage, BaseTaskExecution taskExecution)
        {
            ManageTaskExecutionStep(taskLineage, taskExecution, taskExecution.Verdict);
        }

        private void ManageTaskExecutionStep(TaskLineage taskLineage, BaseTaskExecution taskExecution, ExecutionStatus executionStatus)
        {
            ManageTaskExecutionStep(taskLineage, taskExecution, executionStatus, null);
        }

        /// <summary>
        /// Unpacks the lineage for the event arguments; a null lineage or a null execution still
        /// raises the event, with null members.
        /// </summary>
        private void ManageTaskExecutionStep(TaskLineage taskLineage, BaseTaskExecution taskExecution, ExecutionStatus executionStatus, Exception executionException)
        {
            ScenarioSuiteDefinition scenarioSuiteDefinition = null;
            ScenarioDefinition scenarioDefinition = null;
            ActionDefinition actionDefinition = null;
            BaseTaskDefinition taskDefinition = null;

            if (taskLineage != null)
            {
                scenarioSuiteDefinition = taskLineage.ScenarioSuiteDefinition;
                scenarioDefinition = taskLineage.ScenarioDefinition;
                actionDefinition = taskLineage.ActionDefinition;
                taskDefinition = taskLineage.TaskDefinition;
            }

            if (taskExecution != null)
            {
                taskExecution.Verdict = executionStatus;

                if (executionException != null)
                {
                    taskExecution.Error = executionException.Message;

                    // LOG
                    ErrorUtil.LogError(executionException);
                }
            }

            OnTaskExecutionStep(this, new TaskExecutionEventArgs(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, taskDefinition, taskExecution));
        }

        /// <summary>
        /// Splits a packet into single HL7 messages and writes each one back out, with segment
        /// delimiters replaced unless UseOriginal is chosen. Text that yields no message is
        /// returned unchanged as the only element.
        /// </summary>
        private List<String> GetMessagesFromPacket(String packet, EndOfLineDelimiterType segmentDelimiter)
        {
            var messages = new List<String>();

            var hl7Messages = HL7Message.CreateMessagesFromString(packet);

            if (hl7Messages != null && hl7Messages.Count > 0)
            {
                foreach (HL7Message hl7Message in hl7Messages)
                {
                    if (segmentDelimiter != EndOfLineDelimiterType.UseOriginal)
                    {
                        hl7Message.EndOfLineDelimiter = EndOfLineDelimiterTypeUtil.GetValue(segmentDelimiter);
                    }

                    messages.Add(HL7MessageWriter.WriteHL7Message(hl7Message));
                }
            }
            else
            {
                messages.Add(packet);
            }

            return messages;
        }

        /// <summary>
        /// Substitution happens in this order: system variables and last-message fields, then
        /// function calls, then generator names. Since functions run first, generator references
        /// inside function parameters are resolved only where a function resolves them itself.
        /// isSQL is passed on to the generator replacement only.
        /// </summary>
        private String ReplaceVariable(TaskLineage taskLineage, String content, Boolean isSQL)
        {
            content = ReplaceSystemGeneratorsAndFunctions(taskLineage, content);
            content = Generator.ReplaceGeneratorNamesWithValue(content, _generatorContext, isSQL);

            return content;
        }

        private String ReplaceSystemGeneratorsAndFunctions(TaskLineage taskLineage, String content)
        {
            // A null text is treated as empty, so the later steps work on a string.
            content = content ?? String.Empty;
            content = ReplaceSystemGenerators(taskLineage, content);
            content = ReplaceFunctions(taskLineage, content);

            return content;
        }

        private String ReplaceSystemGenerators(TaskLineage taskLineage, String content)
        {
            if (!String.IsNullOrEmpty(content))
            {
                // Without a lineage, the name and iteration tokens are left in place.
                if (taskLineage != null)
                {
                    // ** Scenario Suite
                    content = content.Replace(VARIABLE_NAME_SCENARIO_SUITE, taskLineage.ScenarioSuiteDefinition == null ? String.Empty : taskLineage.ScenarioSuiteDefinition.Name);

                    // ** Scenario
                    content = content.Replace(VARIABLE_NAME_SCENARIO, taskLineage.ScenarioDefinition == null ? String.Empty : taskLineage.ScenarioDefinition.Name);

                    // ** Action
                    content = content.Replace(VARIABLE_NAME_ACTION, taskLineage.ActionDefinition == null ? String.Empty : taskLineage.ActionDefinition.Name);

                    // ** Task
                    content = content.Replace(VARIABLE_NAME_TASK, taskLineage.TaskDefinition == null ? String.Empty : taskLineage.TaskDefinition.Name);

                    // ** Scenario Iteration
                    content = content.Replace(VARIABLE_NAME_SCENARIO_ITERATION, taskLineage.ScenarioIteration.ToString());

                    // ** Action Iteration
                    content = content.Replace(VARIABLE_NAME_ACTION_ITERATION, taskLineage.ActionIteration.ToString());
                }

                // ** Outbound wildcard variables
                var hl7FieldMarkerService = new HL7FieldMarkerService();

                // ${CxLastOutboundMessage[%PID.3%]} is replaced by field PID-3 of the last message
                // sent; each token is resolved and Replace swaps all its occurrences.
                if (_lastOutboundMessage != null)
                {
                    // The doubled braces in the format string produce literal braces, and the
                    // field-marker pattern is inserted as the bracket content. The Generator group
                    // is the whole token and Marker the part between percent signs.
                    var generatorPattern = String.Format("(?<Generator>\\$\\{{(?<GeneratorName>{0})(?:\\[(?<ArrayContent>{1})\\])?\\}})", "CxLastOutboundMessage", PATTERN_HL7_FIELD_MARKER);
                    var lastOutboundMessageFieldsMatches = Regex.Matches(content, generatorPattern);

                    foreach (Match match in lastOutboundMessageFieldsMatches)
                    {
                        var value = hl7FieldMarkerService.ReplaceHL7FieldMarkers(match.Groups["Marker"].Value, _lastOutboundMessage);

                        content = content.Replace(match.Groups["Generator"].Value, value);
                    }
                }

                // ** Inbound wildcard variables
                if (_lastInboundMessage != null)
                {
                    // Same as above for the message set by ManageInboundTaskExecutionCompleted; an
                    // XML inbound result does not update it.
                    var generatorPattern = String.Format("(?<Generator>\\$\\{{(?<GeneratorName>{0})(?:\\[(?<ArrayContent>{1})\\])?\\}})", "CxLastInboundMessage", PATTERN_HL7_FIELD_MARKER);
                    var lastInboundMessageFieldsMatches = Regex.Matches(content, generatorPattern);

                    foreach (Match match in lastInboundMessageFieldsMatches)
                    {
                        var value = hl7FieldMarkerService.ReplaceHL7FieldMarkers(match.Groups["Marker"].Value, _lastInboundMessage);

                        content = content.Replace(match.Groups["Generator"].Value, value);
                    }
                }
            }

            return content;
        }

        /// <summary>
        /// Evaluates function calls matched by FunctionCaller.PATTERN_FUNCTION. Matches are found
        /// once on the incoming text and deduplicated by text, so identical calls are evaluated
        /// once and every copy is replaced. Unknown names and Last are left unchanged.
        /// </summary>
        private String ReplaceFunctions(TaskLineage taskLineage, String content)
        {
            if (!String.IsNullOrEmpty(content))
            {
                var matches = Regex.Matches(content, FunctionCaller.PATTERN_FUNCTION).Cast<Match>().Distinct(m => m.Value);

                foreach (Match match in matches)
                {
                    // ** Get Function names and parameters
                    var functionName = match.Groups["FunctionName"].Value;
                    var parameters = match.Groups["Parameters"].Value;

                    // Function names are compared case-sensitively, so hl7 is treated as an
                    // unknown name and left in the text.
                    if (functionName == "HL7")
                    {
                        content = ApplyFunctionCallerER7(taskLineage, match.Value, parameters, content);
                    }
                    else if (functionName == "XML")
                    {
                        content = ApplyFunctionCallerXML(taskLineage, match.Value, parameters, content);
                    }
                    else if (functionName == "JSON")
                    {
                        content = ApplyFunctionCallerJSON(taskLineage, match.Value, parameters, content);
                    }
                    else if (functionName == "DataSet")
                    {
                        content = ApplyFunctionCallerDataset(taskLineage, match.Value, parameters, content);
                    }
                    else if (functionName == "Value")
                    {
                        content = ApplyFunctionCallerValue(taskLineage, match.Value, parameters, content);
                    }
                    else if (functionName == "Count")
                    {
                        content = ApplyFunctionCallerCount(taskLineage, match.Value, parameters, content);
                    }
                    else if (functionName == "List")
                    {
                        content = ApplyFunctionCallerList(taskLineage, match.Value, parameters, content);
                    }
                    else if (functionName == "Last")
                    {
                        // Nothing special, return value
                    }
                    else if (functionName == "EncodeBase64")
                    {
                        content = ApplyFunctionCallerEncodeBase64(match.Value, parameters, content);
                    }
                    else if (functionName == "ConvertDateTime")
                    {
                        content = ApplyFunctionCallerConvertDateTime(match.Value, parameters, content);
                    }
                }
            }

            return content;
        }

        /// <summary>
        /// Generator references in the parameters are replaced first. Format and argument errors
        /// from parsing or conversion are rethrown with the source-format message.
        /// </summary>
        private String ApplyFunctionCallerConvertDateTime(String functionContent, String parameterContent, String initialContent)
        {
            parameterContent = ReplaceVariableNamesWithValues(parameterContent);

            try
            {
                var functionParameters = new FunctionCallerConvertDateTimeParameters(parameterContent);
                var newValue = DateUtil.ConvertStringDateTime(functionParameters.DateTimeToConvert, functionParameters.SourceFormat, functionParameters.DestinationFormat);

                return UpdateValue(functionContent, newValue, initialContent);
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is FunctionCallerException)
            {
                throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_ConvertDateTimeFunctionWrongSourceFormat"), ex.Message));
            }
        }

        /// <summary>
        /// The value to encode must not be empty; generator references in it are replaced before
        /// encoding.
        /// </summary>
        private String ApplyFunctionCallerEncodeBase64(String functionContent, String parameterContent, String initialContent)
        {
            var functionParameters = new FunctionCallerEncodeBase64Parameters(parameterContent);

            if (!String.IsNullOrEmpty(functionParameters.ValueToEncode))
            {
                functionParameters.ValueToEncode = ReplaceVariableNamesWithValues(functionParameters.ValueToEncode);
                var newValue = Base64Util.EncodeToBase64(functionParameters.ValueToEncode);

                return UpdateValue(functionContent, newValue, initialContent);
            }
            else
            {
                throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_EncodeBase64FunctionParameterEmpty"));
            }
        }

        /// <summary>
        /// Resolves an HL7 element from a message of an earlier execution and puts its value in
        /// place of the call.
        /// </summary>
        private String ApplyFunctionCallerER7(TaskLineage taskLineage, String functionContent, String parameterContent, String initialContent)
        {
            String error = String.Empty;
            BaseTaskDefinition taskDefinition = null;
            String taskName = String.Empty;
            var functionParameters = new FunctionCallerHL7Parameters(parameterContent);

            // Without a task path the current task is used. With one, GetTaskFromTaskPath resolves
            // the scenario, action and task names and reports failures through error.
            if (functionParameters.TaskPath.IsSet)
            {
                taskDefinition = GetTaskFromTaskPath(functionParameters.TaskPath, taskLineage, ref error, out taskName);
            }
            else
            {
                taskDefinition = taskLineage.TaskDefinition;
                taskName = taskDefinition != null ? taskDefinition.Name : String.Empty;
            }

            if (String.IsNullOrEmpty(error))
            {
                if (taskDefinition != null)
                {
                    if (taskDefinition.ContainsTaskExecution)
                    {
                        String content = null;

                        // The source text is chosen as follows: with UseAck, an inbound task gives
                        // the reply it sent; without UseAck, an outbound task gives the last
                        // message it sent; every other combination gives the last execution's
                        // Result, such as an outbound task's response.
                        if (functionParameters.UseAck && taskDefinition is InboundMessageTaskDefinition)
                        {
                            content = ((InboundMessageTaskDefinition) taskDefinition).LastExecutionReturnedMessage;
                        }
                        else if (!functionParameters.UseAck && taskDefinition is OutboundMessageTaskDefinition)
                        {
                            content = ((OutboundMessageTaskDefinition) taskDefinition).LastExecutionOutboundMessage;
                        }
                        else 
                        {
                            content = taskDefinition.LastExecutionResult;
                        }

                        if (!String.IsNullOrEmpty(content))
                        {
                            var hl7Messages = HL7Message.CreateMessagesFromString(content);

                            // MessageIndex is 1-based: 2 selects index 1, and 0 or a negative
                            // value selects the first message.
                            var messageIndex = functionParameters.MessageIndex > 0 ? functionParameters.MessageIndex - 1 : 0;

                            var hl7Message = hl7Messages.ElementAtOrDefault(messageIndex);

                            if (hl7Message != null)
                            {
                                var elementValue = hl7Message.GetElementValue(functionParameters.Segment, functionParameters.SegmentRepetition, functionParameters.Field, functionParameters.FieldRepetition, functionParameters.Component, functionParameters.SubComponent);

                                // An empty element value is substituted; only null counts as
                                // missing, and then the error names the element's position.
                                if (elementValue != null)
                                {
                                    return UpdateValue(functionContent, elementValue, initialContent);
                                }

                                var fieldLocation = HL7Util.GetPositionFromSubComponent(functionParameters.Segment, functionParameters.SegmentRepetition, functionParameters.Field, functionParameters.FieldRepetition, functionParameters.Component, functionParameters.SubComponent);
                                
                                throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_HL7ElementNotFound"), fieldLocation));
                            }
                            else
                            {
                                throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_MessageInvalid"), functionParameters.MessageIndex));
                            }
                        }
                        else
                        {
                            throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_NoMessageInTask"), taskName));
                        }
                    }
                    else
                    {
                        throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskNotExecuted"), taskName));
                    }
                }
                else
                {
                    throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskNotFoundOrInvalid"), taskName));
                }
            }

            // Reached only when the task path lookup set an error; the text is then returned
            // unchanged and that error is not raised.
            return initialContent;
        }

        /// <summary>
        /// Resolves an XPath against an XML message from an earlier execution, choosing the source
        /// text with the same UseAck rules as the HL7 function.
        /// </summary>
        private String ApplyFunctionCallerXML(TaskLineage taskLineage, String functionContent, String parameterContent, String initialContent)
        {
            String error = String.Empty;
            BaseTaskDefinition taskDefinition = null;
            String taskName = String.Empty;
            var functionParameters = new FunctionCallerXMLParameters(parameterContent);

            if (functionParameters.TaskPath.IsSet)
            {
                taskDefinition = GetTaskFromTaskPath(functionParameters.TaskPath, taskLineage, ref error, out taskName);
            }
            else
            {
                taskDefinition = taskLineage.TaskDefinition;
                taskName = taskDefinition != null ? taskDefinition.Name : String.Empty;
            }

            if (String.IsNullOrEmpty(error))
            {
                if (taskDefinition != null)
                {
                    if (taskDefinition.ContainsTaskExecution)
                    {
                        String content = null;

                        if (functionParameters.UseAck && taskDefinition is InboundMessageTaskDefinition)
                        {
                            content = ((InboundMessageTaskDefinition) taskDefinition).LastExecutionReturnedMessage;
                        }
                        else if (!functionParameters.UseAck && taskDefinition is OutboundMessageTaskDefinition)
                        {
                            content = ((OutboundMessageTaskDefinition) taskDefinition).LastExecutionOutboundMessage;
                        }
                        else 
                        {
                            content = taskDefinition.LastExecutionResult;
                        }

                        if (!String.IsNullOrEmpty(content))
                        {
                            // Text that does not read as an XML message gives null here and fails
                            // with the empty-or-invalid message.
                            var xmlMessage = XmlMessageReader.ReadMessageFromString(content, true);
                            if (xmlMessage != null)
                            {
                                // An XPath that selects nothing substitutes an empty string
                                // instead of failing.
                                var value = xmlMessage.GetValue(functionParameters.XPath) ?? String.Empty;

                                return UpdateValue(functionContent, value, initialContent);
                            }
                            else
                            {
                                throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_MessageEmptyOrInvalid"));
                            }
                        }
                        else
                        {
                            throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_NoMessageInTask"), taskName));
                        }
                    }
                    else
                    {
                        throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskNotExecuted"), taskName));
                    }
                }
                else
                {
                    throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskNotFoundOrInvalid"), taskName));
                }
            }

            return initialContent;
        }

        /// <summary>
        /// Resolves a JSON path in the text of an earlier execution and substitutes the selected
        /// token as a string.
        /// </summary>
        private String ApplyFunctionCallerJSON(TaskLineage taskLineage, String functionContent, String parameterContent, String initialContent)
        {
            String error = String.Empty;
            BaseTaskDefinition taskDefinition = null;
            String taskName = String.Empty;
            var functionParameters = new FunctionCallerJSONParameters(parameterContent);

            if (functionParameters.TaskPath.IsSet)
            {
                taskDefinition = GetTaskFromTaskPath(functionParameters.TaskPath, taskLineage, ref error, out taskName);
            }
            else
            {
                taskDefinition = taskLineage.TaskDefinition;
                taskName = taskDefinition != null ? taskDefinition.Name : String.Empty;
            }

            if (String.IsNullOrEmpty(error))
            {
                if (taskDefinition != null)
                {
                    if (taskDefinition.ContainsTaskExecution)
                    {
                        String content = null;

                        // Unlike the HL7 and XML functions there is no UseAck choice: inbound
                        // tasks always give their returned message and outbound tasks their sent
                        // message.
                        if (taskDefinition is InboundMessageTaskDefinition inboundMessgeTaskDefinition)
                        {
                            content = inboundMessgeTaskDefinition.LastExecutionReturnedMessage;
                        }
                        else if (taskDefinition is OutboundMessageTaskDefinition oubtoundMessageTaskDefinition)
                        {
                            content = oubtoundMessageTaskDefinition.LastExecutionOutboundMessage;
                        }
                        else 
                        {
                            content = taskDefinition.LastExecutionResult;
                        }

                        if (!String.IsNullOrEmpty(content))
                        {
                            // JToken.Parse throws on text that is not JSON; SelectToken with no
                            // match gives an empty string.
                            var jPath = JToken.Parse(content);

                            if (jPath != null)
                            {
                                var value = jPath.SelectToken(functionParameters.JsonPath)?.ToString() ?? String.Empty;

                                return UpdateValue(functionContent, value, initialContent);
                            }
                            else
                            {
                                throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_MessageEmptyOrInvalid"));
                            }
                        }
                        else
                        {
                            throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_NoMessageInTask"), taskName));
                        }
                    }
                    else
                    {
                        throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskNotExecuted"), taskName));
                    }
                }
                else
                {
                    throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskNotFoundOrInvalid"), taskName));
                }
            }

            return initialContent;
        }

        /// <summary>
        /// Reads a value from a SQL task's result table: it chooses the execution, the table, the
        /// row or rows, and a column by index or name.
        /// </summary>
        private String ApplyFunctionCallerDataset(TaskLineage taskLineage, String functionContent, String parameterContent, String initialContent)
        {
            String error = String.Empty;
            BaseTaskDefinition taskDefinition = null;
            String taskName = String.Empty;
            var datasetParameters = new FunctionCallerDatasetParameters(parameterContent);

            if (datasetParameters.TaskPath.IsSet)
            {
                taskDefinition = GetTaskFromTaskPath(datasetParameters.TaskPath, taskLineage, ref error, out taskName);
            }
            else
            {
                taskDefinition = taskLineage.TaskDefinition;
                taskName = taskDefinition != null ? taskDefinition.Name : String.Empty;
            }

            if (String.IsNullOrEmpty(error))
            {
                if (taskDefinition != null)
                {
                    if (taskDefinition.ContainsTaskExecution)
                    {
                        // TaskIteration defaults to the last execution; an index past the end is
                        // an error.
                        var taskIteration = FormatUtil.TryParseInt(datasetParameters.TaskIteration, taskDefinition.TaskExecutions.Count - 1);

                        if (taskIteration < taskDefinition.TaskExecutions.Count)
                        {
                            // The chosen execution must be a SQL execution with at least one
                            // table.
                            var sqlQueryTaskExecution = taskDefinition.TaskExecutions[taskIteration] as SQLQueryTaskExecution;
                            
                            if (sqlQueryTaskExecution != null && sqlQueryTaskExecution.QueryResult != null && sqlQueryTaskExecution.QueryResult.ContainsTable)
                            {
                                var dataTable = sqlQueryTaskExecution.QueryResult.Tables.FirstOrDefault();

                                var tableIndex = -1;
                                // A numeric Table is an index into the tables, a non-numeric one a
                                // case-insensitive table name, and an empty one keeps the first
                                // table.
                                if (int.TryParse(datasetParameters.Table, out tableIndex))
                                {
                                    dataTable = sqlQueryTaskExecution.QueryResult.Tables.ElementAtOrDefault(tableIndex);

                                    if (dataTable == null)
                                    {
                                        throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_CannotFindTable"), tableIndex));
                                    }
                                }
                                else if (!String.IsNullOrEmpty(datasetParameters.Table))
                                {
                                    dataTable = sqlQueryTaskExecution.QueryResult.Tables.FirstOrDefault(entry => entry.Name.CompareIgnoreCase(datasetParameters.Table));

                                    if (dataTable == null)
                                    {
                                        throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_CannotFindTable"), datasetParameters.Table));
                                    }
                                }

                                if (dataTable.ContainsRow)
                                {
                                    String value = String.Empty;
                                    // Without a Row and with more than one row, the column is read
                                    // from every row and joined with commas; rows holding 7, 8 and
                                    // 9 give 7,8,9. Otherwise Row goes through
                                    // FunctionCaller.SimplifyIndex with the row count and is
                                    // parsed, defaulting to 0.
                                    if (datasetParameters.Row == null && dataTable.Rows.Count > 1)
                                    {
                                        var datas = new List<String>();
                                        for (Int32 row = 0; row < dataTable.Rows.Count; row++)
                                        {
                                            datas.Add(GetDataEntryValue(dataTable, row, datasetParameters));
                                        }

                                        value = String.Join(",", datas.ToArray());
                                    }
                                    else
                                    {
                                        var rowIndex = FormatUtil.TryParseInt(FunctionCaller.SimplifyIndex(datasetParameters.Row, dataTable.Rows.Count), 0);

                                        if (rowIndex < dataTable.Rows.Count)
                                        {
                                            value = GetDataEntryValue(dataTable, rowIndex, datasetParameters);
                                        }
                                        else
                                        {
                                            throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_CannotFindRow"), datasetParameters.Row));
                                        }
                                    }
                                    
                                    return UpdateValue(functionContent, value, initialContent);
                                }
                                else
                                {
                                    throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_ResultEmpty"));
                                }
                            }
                            else
                            {
                                throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_ResultEmptyOrInvalid"));
                            }
                        }
                        else
                        {
                            throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskIterationNotExecuted"), datasetParameters.TaskIteration));
                        }
                    }
                    else
                    {
                        throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskNotExecuted"), taskName));
                    }
                }
                else
                {
                    throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskNotFoundOrInvalid"), taskName));
                }
            }

            return initialContent;
        }

        /// <summary>
        /// Substitutes the whole source text of an earlier execution, chosen with the same UseAck
        /// rules as the HL7 function; empty text is an error.
        /// </summary>
        private String ApplyFunctionCallerValue(TaskLineage taskLineage, String functionContent, String parameterContent, String initialContent)
        {
            String error = String.Empty;
            BaseTaskDefinition taskDefinition = null;
            String taskName = String.Empty;
            var functionParameters = new FunctionCallerValueParameters(parameterContent);

            if (functionParameters.TaskPath.IsSet)
            {
                taskDefinition = GetTaskFromTaskPath(functionParameters.TaskPath, taskLineage, ref error, out taskName);
            }
            else
            {
                taskDefinition = taskLineage.TaskDefinition;
                taskName = taskDefinition != null ? taskDefinition.Name : String.Empty;
            }

            if (String.IsNullOrEmpty(error))
            {
                if (taskDefinition != null)
                {
                    if (taskDefinition.ContainsTaskExecution)
                    {
                        String content = null;

                        if (functionParameters.UseAck && taskDefinition is InboundMessageTaskDefinition)
                        {
                            content = ((InboundMessageTaskDefinition) taskDefinition).LastExecutionReturnedMessage;
                        }
                        else if (!functionParameters.UseAck && taskDefinition is OutboundMessageTaskDefinition)
                        {
                            content = ((OutboundMessageTaskDefinition) taskDefinition).LastExecutionOutboundMessage;
                        }
                        else 
                        {
                            content = taskDefinition.LastExecutionResult;
                        }

                        if (!String.IsNullOrEmpty(content))
                        {
                            return UpdateValue(functionContent, content, initialContent);
                        }
                        else
                        {
                            throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_NoValueInTask"), taskName));
                        }
                    }
                    else
                    {
                        throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskNotExecuted"), taskName));
                    }
                }
                else
                {
                    throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskNotFoundOrInvalid"), taskName));
                }
            }

            return initialContent;
        }

        /// <summary>
        /// Lists the named generator's possible values and substitutes how many there are, so a
        /// generator with five values yields 5.
        /// </summary>
        private string ApplyFunctionCallerCount(TaskLineage taskLineage, string functionContent, string parameterContent, string initialContent)
        {
            if (!String.IsNullOrEmpty(functionContent))
            {
                var functionParameters = new FunctionCallerCountParameters(parameterContent);

                if (!String.IsNullOrEmpty(functionParameters.GeneratorName))
                {
                    var generator = _generatorContext.GetGenerator(functionParameters.GeneratorName);

                    if (generator != null)
                    {
                        var variableContext = new VariableContext(_generatorContext);
                        // The possible values are computed against the suite's generators, so the
                        // lineage must carry a suite definition.
                        generator.ListPossibleValues(taskLineage.ScenarioSuiteDefinition.Generators, _generatorContext, variableContext);

                        var variableListResult = generator.GetListResult();

                        if (variableListResult != null)
                        {
                            return UpdateValue(functionContent, variableListResult.Count.ToString(), initialContent);
                        }
                        else
                        {
                            throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_InvalidGeneratorForCountFunction"));
                        }
                    }
                    else
                    {
                        throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_GeneratorNotFound"), functionParameters.GeneratorName));
                    }
                }
                else
                {
                    throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_GeneratorNameNotSpecified"));
                }
            }

            return initialContent;
        }

        /// <summary>
        /// Lists the named generator's possible values and substitutes either the entry at Index or
        /// the whole list as text.
        /// </summary>
        private String ApplyFunctionCallerList(TaskLineage taskLineage, String functionContent, String parameterContent, String initialContent)
        {
            if (!String.IsNullOrEmpty(functionContent))
            {
                var functionParameters = new FunctionCallerListParameters(parameterContent);

                if (!String.IsNullOrEmpty(functionParameters.GeneratorName))
                {
                    var generator = _generatorContext.GetGenerator(functionParameters.GeneratorName);

                    if (generator != null)
                    {
                        var variableContext = new VariableContext(_generatorContext);
                        generator.ListPossibleValues(taskLineage.ScenarioSuiteDefinition.Generators, _generatorContext, variableContext);

                        var variableListResult = generator.GetListResult();

                        if (variableListResult != null)
                        {
                            if (!String.IsNullOrEmpty(functionParameters.Index))
                            {
                                // Index goes through FunctionCaller.SimplifyIndex with the list
                                // size, then is parsed with 0 as the default; an index at or past
                                // the size is an error.
                                var index = FormatUtil.TryParseInt(FunctionCaller.SimplifyIndex(functionParameters.Index, variableListResult.Count), 0);

                                if (index < variableListResult.Count)
                                {
                                    return UpdateValue(functionContent, variableListResult.GetEntryValue(index), initialContent);
                                }
                                else
                                {
                                    throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_CannotFindIndex"), functionParameters.Index));
                                }
                            }
                            else
                            {
                                return UpdateValue(functionContent, variableListResult.ToString(), initialContent);
                            }
                        }
                        else
                        {
                            throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_InvalidGeneratorForListFunction"));
                        }
                    }
                    else
                    {
                        throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_GeneratorNotFound"), functionParameters.GeneratorName));
                    }
                }
                else
                {
                    throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_GeneratorNameNotSpecified"));
                }
            }

            return initialContent;
        }
        
        /// <summary>
        /// Picks one entry of a row: a Column that parses as a number after SimplifyIndex is used
        /// as an index, any other value as a column name; no match is an error.
        /// </summary>
        private static String GetDataEntryValue(CxDataTable dataTable, Int32 rowIndex, FunctionCallerDatasetParameters datasetParameters)
        {
            CxDataEntry dataEntry = null;
        
            var row = dataTable.Rows[rowIndex];
            var columnIndex = -1;
            if (int.TryParse(FunctionCaller.SimplifyIndex(datasetParameters.Column, row.Entries.Count), out columnIndex))
            {
                dataEntry = row.GetDataEntry(columnIndex);
            }
            else
            {
                dataEntry = row.GetDataEntry(datasetParameters.Column);
            }

            if (dataEntry == null)
            {
                throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_CannotFindColumn"), datasetParameters.Column));
            }

            return dataEntry.Value;
        }

        /// <summary>
        /// Resolves a task path relative to the lineage: parts left empty keep the caller's own
        /// scenario or action, so a path naming only a task looks in the current action. The first
        /// lookup that fails writes error and stops the later ones.
        /// </summary>
        private static BaseTaskDefinition GetTaskFromTaskPath(FunctionCallerTaskPath taskPath, TaskLineage taskLineage, ref String error, out String taskName)
        {
            BaseTaskDefinition taskDefinition = null;
            ActionDefinition actionDefinition = taskLineage.ActionDefinition;
            ScenarioDefinition scenarioDefinition = taskLineage.ScenarioDefinition;
            ScenarioSuiteDefinition scenarioSuiteDefinition = taskLineage.ScenarioSuiteDefinition;

            taskName = taskPath.Task;
            
            if (!String.IsNullOrEmpty(taskPath.Scenario))
            {
                scenarioDefinition = scenarioSuiteDefinition.GetScenario(taskPath.Scenario);

                if (scenarioDefinition == null)
                {
                    error = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_ScenarioNotFound"), taskPath.Scenario);
                }
            }

            if (String.IsNullOrEmpty(error) && !String.IsNullOrEmpty(taskPath.Action))
            {
                actionDefinition = scenarioDefinition.GetAction(taskPath.Action);

                if (actionDefinition == null)
                {
                    error = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_ActionNotFound"), taskPath.Action);
                }
            }

            if (String.IsNullOrEmpty(error) && !String.IsNullOrEmpty(taskPath.Task))
            {
                taskDefinition = actionDefinition.GetTaskByName(taskPath.Task);

                if (taskDefinition == null)
                {
                    error = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuiteExecutor_TaskNotFound"), taskPath.Task);
                }
            }

            // Returns null without setting error when the path names no task, so callers report
            // the task as not found.
            return taskDefinition;
        }

        /// <summary>
        /// Replaces every occurrence of the call text, treating a null input as empty.
        /// </summary>
        private static String UpdateValue(String find, String replacement, String initialContent)
        {
            initialContent = initialContent ?? String.Empty;
            return initialContent.Replace(find, replacement);
        }

        /// <summary>
        /// Prepares a task's enabled validations: it loads expected messages, substitutes their
        /// content and resets each result to pending.
        /// </summary>
        private void InstantiateTaskValidations(TaskLineage taskLineage, BaseTaskExecution taskExecution, HL7Message hl7Message = null)
        {
            if (taskExecution.ContainsValidation)
            {
                foreach (Validation validation in taskExecution.Validations.Where(validation => validation.Enabled))
                {
                    var hl7Validation = validation as MessageComparisonValidation;

                    if (hl7Validation != null && hl7Validation.ExpectedMessageSource != null)
                    {
                        // The expected message is loaded from its source once and the source
                        // cleared, so later runs reuse the loaded text instead of reading the
                        // files again.
                        hl7Validation.ExpectedMessage = GetContentFromLogReferenceSelection(hl7Validation.ExpectedMessageSource);
                        hl7Validation.ExpectedMessageSource = null;
                    }

                    validation.InstantiateContent(content => InstantiateContent(taskLineage, hl7Message, content));

                    // Succeeded is reset to null so the verdict computation sees the validation as
                    // not yet evaluated.
                    validation.Succeeded = null;
                }
            }
        }

        /// <summary>
        /// Substitutes variables first and then resolves HL7 field markers against the given
        /// message, when there is one.
        /// </summary>
        private String InstantiateContent(TaskLineage taskLineage, HL7Message hl7Message, String content)
        {
            content = ReplaceVariable(taskLineage, content, false);

            if (hl7Message != null)
            {
                content = _hl7FieldMarkerService.ReplaceHL7FieldMarkers(content, hl7Message);
            }
            return content;
        }

        /// <summary>
        /// Instantiates only the generators the task references, and only for a task run on its own
        /// or when no suite, scenario or action flag asked for upfront instantiation. Generators
        /// already present in the context are kept as they are.
        /// </summary>
        private void InstantiateGeneratorsOnDemandIfNeeded(TaskLineage taskLineage, Boolean executingTaskOnly)
        {
            if (executingTaskOnly || (!taskLineage.ScenarioSuiteDefinition.InstanciateGeneratedParameterValuesNow && !taskLineage.ScenarioDefinition.InstanciateGeneratedParameterValuesNow && !taskLineage.ActionDefinition.InstanciateGeneratedParameterValuesNow))
            {
                if (taskLineage.ScenarioSuiteDefinition.ContainsGenerator)
                {
                    _generatorContext = _generatorContext ?? new GeneratorContext();

                    var generators = new List<String>();

                    foreach (Generator generator in taskLineage.ScenarioSuiteDefinition.Generators)
                    {
                        if (!_generatorContext.ContainsGeneratorName(generator.Name))
                        {
                            // Trailing closing braces are trimmed from the generator name before
                            // matching it against the task's arguments.
                            var generatorName = generator.Name.TrimEnd('}');

                            if (taskLineage.TaskDefinition.GetMatchesArgs(generatorName, false).Count > 0)
                            {
                                generators.Add(generator.Name);
                            }
                        }
                    }

                    InstantiateGeneratorsOnDemand(taskLineage.ScenarioSuiteDefinition, generators);
                }
            }
        }

        /// <summary>
        /// Instantiates the named generators in the order given, in a fresh VariableContext whose
        /// sequences are reset and whose recycling sequence variables are registered first. Names
        /// with no generator in the suite are ignored.
        /// </summary>
        private void InstantiateGeneratorsOnDemand(ScenarioSuiteDefinition scenarioSuite, List<String> generators)
        {
            if (scenarioSuite != null && scenarioSuite.ContainsGenerator && generators != null && generators.Count > 0)
            {
                _generatorContext = _generatorContext ?? new GeneratorContext();

                var variableContext = new VariableContext(_generatorContext);
                variableContext.ResetSequences();

                var generatorsToInstantiate = new List<Generator>();

                foreach (String generatorName in generators)
                {
                    var generator = scenarioSuite.Generators.FirstOrDefault(entry => entry.Name == generatorName);

                    if (generator != null)
                    {
                        variableContext.AddRecyclingSequenceVariables(generator);

                        generatorsToInstantiate.Add(generator);
                    }
                }

                if (generatorsToInstantiate.Count > 0)
                {
                    foreach (Generator generator in generatorsToInstantiate)
                    {
                        generator.Instantiate(scenarioSuite.Generators, _generatorContext, variableContext);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the row index of the loaded entries and instantiates every suite generator with
        /// freshly reset sequences.
        /// </summary>
        private void InstantiateScenarioSuiteGenerators(ScenarioSuiteDefinition scenarioSuite)
        {
            LoadedValues.ResetRowIndexForLoadedEntries();

            _generatorContext = _generatorContext ?? new GeneratorContext();
            var variableContext = new VariableContext(_generatorContext);
            variableContext.ResetSequences();

            if (scenarioSuite.ContainsGenerator)
            {
                variableContext.AddRecyclingSequenceVariables(scenarioSuite.Generators);
                Generator.InstantiateGenerators(scenarioSuite.Generators, _generatorContext, variableContext);
            }
        }

        /// <summary>
        /// Returns the HL7 v2 specification for the task's id, or for the reference id from
        /// AppSettings, loading it from the library on first use. Only a found library package of
        /// type V2Specification is loaded; load errors are logged and cached as null.
        /// </summary>
        private SpecificationDefinition GetSpecificationDefinition(String specificationId)
        {
            specificationId = !String.IsNullOrEmpty(specificationId) ? specificationId : ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<String>(AppSettingType.ReferenceSpecificationId);

            if (!String.IsNullOrEmpty(specificationId))
            {
                // The check is repeated inside the lock, so two threads asking for the same id
                // load it only once.
                if (!_specificationDictionary.ContainsKey(specificationId))
                {
                    lock (padLock)
                    {
                        if (!_specificationDictionary.ContainsKey(specificationId))
                        {
                            SpecificationDefinition specificationDefinition = null;

                            var result = Almevan.Shared.Util.LibraryUtil.GetLibraryDocument(specificationId, null);

                            if (result.Found && result.OpenSaveEntry.LibraryExists && result.OpenSaveEntry.DocumentPackageType == DocumentPackageType.V2Specification)
                            {
                                LibraryUtil.DownloadLibraryDocument(result.OpenSaveEntry);

                                if (result.OpenSaveEntry.LocalExists)
                                {
                                    try
                                    {
                                        specificationDefinition = Almevan.Shared.HL7.Util.SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(result.OpenSaveEntry.LocalFullName);
                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorUtil.LogError(ex);
                                    }
                                }
                            }

                            _specificationDictionary[specificationId] = specificationDefinition;
                        }
                    }
                }
        
                return _specificationDictionary[specificationId];
            }

            return null;
        }

        /// <summary>
        /// Returns the XML specification for the task's id, or for the reference XML id from
        /// AppSettings, loading it from the library on first use. Only a found library package of
        /// type XmlSpecification is loaded; load errors are logged and cached as null.
        /// </summary>
        private SpecificationDefinitionXml GetSpecificationDefinitionXml(String specificationId)
        {
            specificationId = !String.IsNullOrEmpty(specificationId) ? specificationId : ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<String>(AppSettingType.ReferenceSpecificationXmlId);

            if (!String.IsNullOrEmpty(specificationId))
            {
                if (!_specificationDictionaryXml.ContainsKey(specificationId))
                {
                    lock (padLock)
                    {
                        SpecificationDefinitionXml specificationDefinitionXml = null;

                        var result = Almevan.Shared.Util.LibraryUtil.GetLibraryDocument(specificationId, null);

                        if (result.Found && result.OpenSaveEntry.LibraryExists && result.OpenSaveEntry.DocumentPackageType == DocumentPackageType.XmlSpecification)
                        {
                            LibraryUtil.DownloadLibraryDocument(result.OpenSaveEntry);

                            if (result.OpenSaveEntry.LocalExists)
                            {
                                try
                                {
                                    specificationDefinitionXml = Almevan.Shared.Xml.Util.SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(result.OpenSaveEntry.LocalFullName);
                                }
                                catch (Exception ex)
                                {
                                    ErrorUtil.LogError(ex);
                                }
                            }
                        }

                        _specificationDictionaryXml[specificationId] = specificationDefinitionXml;
                    }
                }

                return _specificationDictionaryXml[specificationId];
            }

            return null;
        }

        /// <summary>
        /// Blocks in 10 ms steps until every registered receiver has stopped listening.
        /// </summary>
        private void WaitForAllSocketReceiverToFinishListening()
        {
            if (_socketReceivers != null)
            {
                // Iterates over a copy because the error handler can remove entries from the
                // dictionary while this loop runs.
                foreach (var receiver in new List<SocketReceiver>(_socketReceivers.Values))
                {
                    while (receiver.IsListening)
                        Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// Spins in 10 ms steps until a receiver handler or the fake path sets the flag; a stop
        /// request does not end this wait.
        /// </summary>
        private void WaitForInboundTasksToBeValidated()
        {
            while (!_inboundTasksValidated)
                Thread.Sleep(10);
        }

        /// <summary>
        /// Matches library document names against a simple pattern: * matches everything, *.hl7
        /// matches names ending in .hl7, ADT.* matches names starting with ADT, and any other text
        /// must occur in the name. Comparisons are case-sensitive.
        /// </summary>
        private static Boolean MatchNonRegexPattern(String value, String pattern)
        {
            if (pattern == "*")
            {
                return true;
            }
            else if (pattern.StartsWith("*."))
            {
                return value.EndsWith(pattern.Substring(1));
            }
            else if (pattern.EndsWith(".*"))
            {
                return value.StartsWith(pattern.Substring(0, pattern.Length - 2));
            }
            else
            {
                return value.Contains(pattern);
            }
        }

        private static NetworkConnection GetNetworkConnectionFromId(String networkConnectionId)
        {
            var networkConnection = ApplicationContext.Instance.CommonSettings.NetworkConnections.FirstOrDefault(entry => entry.Id == networkConnectionId);

            if (networkConnection != null)
            {
                return networkConnection;
            }

            return new NetworkConnection(DEFAULT_HOST, DEFAULT_PORT, 30);
        }

        /// <summary>
        /// Fills host, port and timeout from the configured connection, or with the defaults; the
        /// returned connection is null when the id is unknown.
        /// </summary>
        private static NetworkConnection GetNetworkConnectionFromId(String networkConnectionId, out String host, out Int32 port, out Double timeout)
        {
            host = DEFAULT_HOST;
            port = DEFAULT_PORT;
            timeout = 30;

            var networkConnection = ApplicationContext.Instance.CommonSettings.NetworkConnections.FirstOrDefault(entry => entry.Id == networkConnectionId);

            if (networkConnection != null)
            {
                host = networkConnection.Ip;
                port = networkConnection.Port;
                timeout = networkConnection.Timeout;
            }

            return networkConnection;
        }

        /// <summary>
        /// Stops every registered receiver. With clearReceivers, the four handlers are detached
        /// first and the dictionary is emptied afterwards. Any exception is swallowed.
        /// </summary>
        private void StopReceivers(Boolean clearReceivers)
        {
            if (_socketReceivers != null)
            {
                try
                {
                    foreach (var socketReceiver in _socketReceivers.Values)
                    {
                        if (clearReceivers)
                        {
                            socketReceiver.Message_Received -= SocketReceiver_Message_Received;
                            socketReceiver.Error_Occured -= SocketReceiver_Error_Occured;
                            socketReceiver.ListenStarted -= SocketReceiver_ListenStarted;
                            socketReceiver.FinishedReceiving -= SocketReceiver_FinishedReceiving;
                        }
                        
                        socketReceiver.StopListening();
                    }

                    if (clearReceivers)
                    {
                        _socketReceivers.Clear();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Completes an inbound execution: it waits for all receivers to stop, writes the log,
        /// parses the HL7 result, instantiates validations against it, computes the verdict and
        /// EndTime, and raises the task event. A null lineage or execution does nothing.
        /// </summary>
        private void ManageInboundTaskExecutionCompleted(TaskLineage taskLineage, InboundMessageTaskExecution taskExecution)
        {
            if (taskLineage != null && taskExecution != null)
            {
                WaitForAllSocketReceiverToFinishListening();

                // ** Write log files if set and if there's a file name
                if (!String.IsNullOrEmpty(taskExecution.LogsFilePath))
                {
                    taskExecution.LogsFilePath = ReplaceVariable(taskLineage, taskExecution.LogsFilePath, false);
                    taskExecution.LogsFilePath = FileUtil.GetRealPath(taskExecution.LogsFilePath, true);
                    Encoding encoding = GetLogsFileEncodingForTask(taskExecution);

                    FileUtil.CreateDirectoryIfNotExists(taskExecution.LogsFilePath);

                    // In append mode the HL7 segment delimiter follows the result, so successive
                    // runs appended to one log stay apart.
                    var content = taskExecution.LogsFileAppend ? taskExecution.Result + HL7Delimiter.Segment : taskExecution.Result;
                    FileUtil.WriteStringToFile(taskExecution.LogsFilePath, content, taskExecution.LogsFileAppend, encoding);
                }

                // ** HL7 Message
                if (!XmlUtil.IsXmlString(taskExecution.Result))
                {
                    // An XML result leaves the previous last inbound message in place.
                    _lastInboundMessage = HL7Message.CreateMessageFromString(taskExecution.Result);
                }

                // ** Verdict
                InstantiateTaskValidations(taskLineage, taskExecution, _lastInboundMessage);

                var specificationDefinition = GetSpecificationDefinition(taskExecution.SpecificationId);
                var specificationDefinitionXml = GetSpecificationDefinitionXml(taskExecution.SpecificationId);

                taskExecution.Verdict = BaseTaskExecution.GetVerdict(taskExecution, specificationDefinition, specificationDefinitionXml);
                taskExecution.EndTime = DateTime.Now;

                // A failed verdict without an error message gets the verdict's name as its error,
                // so reports always show some reason.
                if (taskExecution.Verdict.IsFailedStatus() && String.IsNullOrEmpty(taskExecution.Error))
                {
                    taskExecution.Error = taskExecution.Verdict.ToString();
                }

                ManageTaskExecutionStep(taskLineage, taskExecution);
            }
        }

        /// <summary>
        /// Decodes messages with the task's encoding, or the default HL7 reader encoding when the
        /// task has none.
        /// </summary>
        private Encoding GetEncodingForTask(BaseTaskExecution taskExecution)
        {
            return EncodingUtil.GetEncoding(taskExecution.Encoding, ApplicationContext.Instance.HL7ReaderDefaultEncoding);
        }

        /// <summary>
        /// Log files default to UTF-8 with a byte order mark when the task names no log encoding.
        /// </summary>
        private Encoding GetLogsFileEncodingForTask(BaseTaskExecution taskExecution)
        {
            return EncodingUtil.GetEncoding(taskExecution.LogsFileEncoding, "utf-8-bom");
        }

        /// <summary>
        /// Replaces each generator reference matched by Generator.PATTERN_GENERATOR_GENERIC with
        /// the current value of that generator in the context.
        /// </summary>
        private String ReplaceVariableNamesWithValues(String parameterContent)
        {
            var generatorMatches = Regex.Matches(parameterContent, Generator.PATTERN_GENERATOR_GENERIC);

            if (generatorMatches.Count > 0)
            {
                foreach (Match generatorMatch in generatorMatches)
                {
                    var generatorName = generatorMatch.Groups["Generator"].Value;
                    var generatorInstance = _generatorContext.GetGenerator(generatorName);

                    parameterContent = parameterContent.Replace(generatorMatch.Value, generatorInstance.GetValue());
                }
            }

            return parameterContent;
        }

        /// <summary>
        /// Runs a task's fake script in place of the real work. The script is substituted, in SQL
        /// mode for SQL tasks, and its callback value goes to callbackAction; reported script
        /// errors store the error and mark the execution ExecutionFailed.
        /// </summary>
        private void ExecuteTaskFakeExecutionScript<T>(TaskLineage taskLineage, T taskExecution, Action<TaskLineage, T, String> callbackAction) where T : BaseTaskExecution
        {
            var isSqlQueryTaskExecution = taskExecution is SQLQueryTaskExecution;
            var script = ReplaceVariable(taskLineage, taskLineage.TaskDefinition.FakeExecution.Script, isSqlQueryTaskExecution); 

            _javascriptEngineService.Execute
            (
                script: script,
                context: new TaskExecutionJavascriptEngineContext(taskExecution),
                callback: callback => callbackAction(taskLineage, taskExecution, callback),
                log: error =>
                               {
                                    taskExecution.Error = error;
                                    taskExecution.Verdict = ExecutionStatus.ExecutionFailed;
                               }
            );
        }

        /// <summary>
        /// Reads the fake script's value as a JSON data set and builds Result from it; text that is
        /// not valid JSON becomes Result unchanged.
        /// </summary>
        private void SQLQueryFakeExecutionCallback(TaskLineage taskLineage, SQLQueryTaskExecution taskExecution, String callback)
        {
            try
            {
                taskExecution.QueryResult = CxDataSet.FromJson(callback);

                ExtractCachedColumnNamesAndResult(taskLineage, taskExecution);
            }
            catch (JsonReaderException)
            {
                taskExecution.Result = callback;
            }
        }

        /// <summary>
        /// Reads the fake script's value as a JSON request result and takes Result from its body;
        /// text that is not valid JSON becomes Result unchanged.
        /// </summary>
        private void WebServiceFakeExecutionCallback(TaskLineage taskLineage, WebServiceTaskExecution taskExecution, String callback)
        {
            try
            {
                taskExecution.RequestResult = WebServiceRequestResult.FromJson(callback); ;
                taskExecution.Result = taskExecution.RequestResult.ResponseBody;
            }
            catch (JsonReaderException)
            {
                taskExecution.Result = callback;
            }
        }

        /// <summary>
        /// Used by task types whose fake value needs no parsing.
        /// </summary>
        private void BaseFakeExecutionCallback(TaskLineage taskLineage, BaseTaskExecution taskExecution, String callback)
        {
            taskExecution.Result = callback;
        }

        /// <summary>
        /// Builds Result from the first table only, with one semicolon-separated line per row; a
        /// header line of column names is added, and cached on a SQL task definition, only when
        /// there is more than one column. Two columns and two rows give three lines, while a single
        /// column gives value lines only.
        /// </summary>
        private static void ExtractCachedColumnNamesAndResult(TaskLineage taskLineage, SQLQueryTaskExecution taskExecution)
        {
            if (taskExecution.QueryResult != null && taskExecution.QueryResult.Tables.Count > 0)
            {
                var sb = new StringBuilder();
                var dataTable = taskExecution.QueryResult.Tables[0];

                if (dataTable.Columns.Count > 1)
                {
                    var columnNames = dataTable.Columns.Select(entry => entry.ColumnName);

                    sb.AppendLine(String.Join(";", columnNames.ToArray()));

                    if (taskLineage.TaskDefinition is SQLQueryTaskDefinition)
                    {
                        ((SQLQueryTaskDefinition) taskLineage.TaskDefinition).CachedColumnNames = columnNames.ToList();
                    }
                }

                foreach (CxDataRow dataRow in dataTable.Rows)
                {
                    sb.AppendLine(String.Join(";", dataRow.Entries.Select(entry => entry.ToString()).ToArray()));
                }

                taskExecution.Result = sb.ToString();
            }
        }
    }
}
