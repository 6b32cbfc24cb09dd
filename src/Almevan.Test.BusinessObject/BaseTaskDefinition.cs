/*
 * Holds the settings every test task definition shares: timing bounds, encoding and logs settings,
 * attached documents, validation rules, a fake-execution script and the recorded executions. It
 * reads and writes these as XML through IXmlSerializable. Collections and the fake-execution
 * script are created on first read through their properties, while the Contains* checks test the
 * backing fields first so they never create an empty collection. Subclasses supply the task type,
 * the default fake script, copying, execution creation and the ReadXml/WriteXml entry points, and
 * call the protected helpers here for the common fields. Recorded executions are folded into one
 * status or an error list, optionally filtered by parent action execution id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
public abstract class BaseTaskDefinition : IXmlSerializable
{
    #region XML VARIABLES

    public const string XML_ATTRIBUTE_ID = "Id";
    public const string XML_ATTRIBUTE_TYPE = "Type";
    public const string XML_ATTRIBUTE_NAME = "Name";
    public const string XML_ATTRIBUTE_LAST_EXECUTION_ERROR = "LastExecutionError";
    public const string XML_ATTRIBUTE_MIN_WAIT_BEFORE_START = "MinWaitBeforeStart";
    public const string XML_ATTRIBUTE_MAX_WAIT_BEFORE_START = "MaxWaitBeforeStart";
    public const string XML_ATTRIBUTE_MIN_WAIT_AFTER_END = "MinWaitAfterEnd";
    public const string XML_ATTRIBUTE_MAX_WAIT_AFTER_END = "MaxWaitAfterEnd";
    public const string XML_ATTRIBUTE_ENCODING = "Encoding";
    public const string XML_ATTRIBUTE_LOGS_FILE_PATH = "LogsFilePath";
    public const string XML_ATTRIBUTE_LOGS_FILE_APPEND = "LogsFileAppend";
    public const string XML_ATTRIBUTE_LOGS_FILE_ENCODING = "LogsFileEncoding";
    public const string XML_ATTRIBUTE_VALIDATION_TYPE = "ValidationType";
    public const string XML_ATTRIBUTE_SPECIFICATION_ID = "SpecificationId";
    public const string XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT = "ExpectedMessageCount";
    public const string XML_ATTRIBUTE_ENABLED = "Enabled";
    public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
    public const string XML_ELEMENT_TASK = "Task";
    public const string XML_ELEMENT_DOCUMENT = "Document";
    public const string XML_ELEMENT_FAKE_EXECUTION = "FakeExecution";
    public const string XML_ELEMENT_VALIDATION = "Validation";
    public const string XML_ELEMENT_TASK_EXECUTION = "TaskExecution";
    public const string XML_ELEMENT_DESCRIPTION = "Description";
    public const string XML_ELEMENT_NOTES = "Notes";
    public const string XML_ELEMENT_REQUIREMENTS = "Requirements";

    #endregion

    /// <summary>
    /// Defaults for a new definition: ExpectedMessageCount starts at -1 rather than 0, and the task
    /// starts enabled, which CopyProperties and the Enabled XML attribute carry along.
    /// </summary>
    public BaseTaskDefinition()
    {
        ExpectedMessageCount = -1;
        Enabled = true;
    }

    #region PROPERTIES

    public abstract TestElementType Type { get; }
    public int Sequence { get; set; }
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Notes { get; set; }
    public string Requirements { get; set; }
    private List<ScenarioSuiteDocument> _documents;

    public List<ScenarioSuiteDocument> Documents
    {
        // The backing list is created on first read, so callers can add to Documents without a
        // null check. Use ContainsDocument to test for entries without forcing that allocation.
        get { return _documents ?? (_documents = new List<ScenarioSuiteDocument>()); }
        set { _documents = value; }
    }

    /// <summary>
    /// Checks the field before the property, so asking about an unread definition does not allocate
    /// an empty list.
    /// </summary>
    public bool ContainsDocument { get { return _documents != null && Documents.Count > 0; } }
    public int MinWaitBeforeStart { get; set; }
    public int MaxWaitBeforeStart { get; set; }
    public int MinWaitAfterEnd { get; set; }
    public int MaxWaitAfterEnd { get; set; }
    public string Encoding { get; set; }
    public string LogsFilePath { get; set; }
    public bool LogsFileAppend { get; set; }
    public string LogsFileEncoding { get; set; }

    /// <summary>
    /// Whether the task's logs are saved, ticked before a logs file is chosen (not written: a logs file path says it).
    /// </summary>
    public bool LogsEnabled { get; set; }

    /// <summary>
    /// Reading this goes through the FakeExecution getter, so it creates the subclass default
    /// script when none is set. The result is then whatever that default's Enabled says, or false
    /// when the factory returns null.
    /// </summary>
    public bool ShouldFakeTaskExecution { get { return FakeExecution?.Enabled ?? false; } }

    private JsScript _fakeExecution;

    public JsScript FakeExecution
    {
        // Creates the script on first read through the subclass hook, so FakeExecution is non-null
        // unless CreateDefaultFakeExecution returns null. The copy helper reads the field directly
        // to avoid triggering this.
        get { return _fakeExecution ?? (_fakeExecution = CreateDefaultFakeExecution()); }
        set { _fakeExecution = value; }
    }

    public ValidationType ValidationType { get; set; }
    public string SpecificationId { get; set; }
    public int ExpectedMessageCount { get; set; }
    private List<Validation> _validations;

    public List<Validation> Validations
    {
        get { return _validations ?? (_validations = new List<Validation>()); }
        set { _validations = value; }
    }

    /// <summary>
    /// Same lazy-list pattern as ContainsDocument: a null field means no validations without
    /// creating one.
    /// </summary>
    public bool ContainsValidation { get { return _validations != null && Validations.Count > 0; } }
    public bool Enabled { get; set; }
    private List<BaseTaskExecution> _taskExecutions;

    public List<BaseTaskExecution> TaskExecutions
    {
        get { return _taskExecutions ?? (_taskExecutions = new List<BaseTaskExecution>()); }
        set { _taskExecutions = value; }
    }

    /// <summary>
    /// Reads only the field, so it stays false after ClearExecutionInformation until an execution
    /// is added again.
    /// </summary>
    public bool ContainsTaskExecution { get { return _taskExecutions != null && _taskExecutions.Count > 0; } }

    /// <summary>
    /// Result of the most recently appended execution, by list order rather than by time; empty
    /// string when there are none.
    /// </summary>
    public string LastExecutionResult
    {
        get
        {
            if (!ContainsTaskExecution)
            {
                return string.Empty;
            }

            return TaskExecutions.Last().Result;
        }
    }

    #endregion

    #region METHODS

    public void SetEnabledState(bool enabled)
    {
        Enabled = enabled;
    }

    public abstract BaseTaskDefinition Copy();

    public abstract BaseTaskExecution CreateTaskExecution(string actionExecutionId);

    public abstract BaseTaskDefinition CreateNewFromExecution(BaseTaskExecution taskExecution);

    /// <summary>
    /// Resets each validation's execution state, then drops the execution list. The next
    /// TaskExecutions read yields a fresh empty list, and ContainsTaskExecution turns false.
    /// Overrides can clear their own state and call this.
    /// </summary>
    public virtual void ClearExecutionInformation()
    {
        if (ContainsValidation)
        {
            foreach (Validation validation in Validations)
            {
                validation.ClearExecutionInformation();
            }
        }

        _taskExecutions = null;
    }

    /// <summary>
    /// Collects every property of this task that matches the pattern, for search. With useRegex the
    /// pattern goes to Regex.Matches, and an invalid expression throws ArgumentException. Otherwise
    /// a plain ordinal, case-sensitive substring test is used, so "logs" does not match
    /// "C:\Logs\a.txt". Validation and fake-script matches are appended after the logs path match.
    /// </summary>
    public virtual List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(string pattern, bool useRegex)
    {
        List<ObjectPropertyMatchPatternArgs> results = new List<ObjectPropertyMatchPatternArgs>();
        if (!string.IsNullOrEmpty(LogsFilePath))
        {
            if (useRegex)
            {
                // One result carries all matches in the path; for LogsFilePath "a_b_c" and regex
                // "_", one args object is added holding two matches.
                MatchCollection matches = Regex.Matches(LogsFilePath, pattern);
                if (matches.Count > 0)
                {
                    results.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_LOGS_FILE_PATH, matches));
                }
            }
            else if (LogsFilePath.Contains(pattern))
            {
                results.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_LOGS_FILE_PATH));
            }
        }

        if (ContainsValidation)
        {
            Validations.ForEach(entry => results.AddRange(entry.GetMatchesArgs(pattern, useRegex)));
        }

        // The getter builds the default script if needed, so this branch is skipped only when the
        // subclass factory returns null.
        if (FakeExecution != null)
        {
            results.AddRange(GetMatchesArgsUtil.GetMatchesArgs(FakeExecution, pattern, useRegex));
        }

        return results;
    }

    #endregion

    /// <summary>
    /// Status over all executions, whatever their parent action execution.
    /// </summary>
    public ExecutionStatus GetExecutionStatus()
    {
        return GetExecutionStatus(string.Empty);
    }
    
    /// <summary>
    /// Folds every selected execution's Verdict into one status, pairwise, starting from
    /// NotStarted. With no executions, or none whose ParentId equals the given id, the result stays
    /// NotStarted. A null or empty id selects all executions.
    /// </summary>
    public ExecutionStatus GetExecutionStatus(string actionExecutionId)
    {
        ExecutionStatus taskExecutionStatus = ExecutionStatus.NotStarted;

        if (ContainsTaskExecution)
        {
            IEnumerable<BaseTaskExecution> taskExecutions;

            if (string.IsNullOrEmpty(actionExecutionId))
            {
                taskExecutions = TaskExecutions;
            }
            else
            {
                taskExecutions = this.TaskExecutions.Where(entry => entry.ParentId == actionExecutionId);
            }

            foreach (BaseTaskExecution taskExecution in taskExecutions)
            {
                taskExecutionStatus = ExecutionStatusUtil.GetStatusDisplayPriority(taskExecutionStatus, taskExecution.Verdict);
            }
        }

        return taskExecutionStatus;
    }

    /// <summary>
    /// Same filter as GetExecutionStatus: a null or empty id keeps every execution. Each non-empty
    /// Error becomes one line prefixed with " - ", so an error "timeout" yields " - timeout".
    /// Executions without an error add nothing, and the list is empty when no execution matches.
    /// </summary>
    public List<String> GetExecutionErrors(string actionExecutionId)
    {
        List<String> errors = new List<String>();
        if (ContainsTaskExecution)
        {
            foreach (BaseTaskExecution taskExecution in this.TaskExecutions.Where(entry => string.IsNullOrEmpty(actionExecutionId) || entry.ParentId == actionExecutionId))
            {
                if (!string.IsNullOrEmpty(taskExecution.Error))
                {
                    errors.Add($" - {taskExecution.Error}");
                }
            }
        }

        return errors;
    }

    /// <summary>
    /// Searches the suite scenario by scenario, action by action, and stops at the first action
    /// whose Tasks list contains the task by Equals. Both outs stay null when the suite is null,
    /// holds no scenarios, or no action holds the task.
    /// </summary>
    public static void FindTaskParent(BaseTaskDefinition task, out ActionDefinition action, out ScenarioDefinition scenario, ScenarioSuiteDefinition scenarioSuite)
    {
        action = null;
        scenario = null;

        if (scenarioSuite != null && scenarioSuite.ContainsScenario)
        {
            foreach (ScenarioDefinition scenarioEntry in scenarioSuite.Scenarios)
            {
                if (scenarioEntry.ContainsAction)
                {
                    foreach (ActionDefinition actionEntry in scenarioEntry.Actions)
                    {
                        if ((actionEntry.ContainsTask) &&
                            (actionEntry.Tasks.Contains(task)))
                        {
                            action = actionEntry;
                            scenario = scenarioEntry;

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns one more than the highest Id among the action's tasks. Ids 0, 3 and 1 give 4. A null
    /// action or one without tasks gives 0, and because the running maximum starts at -1, tasks
    /// whose ids are all below -1 also give 0.
    /// </summary>
    public static int GetNextTaskId(ActionDefinition action)
    {
        int id = -1;
        if (action != null && action.ContainsTask)
        {
            foreach (BaseTaskDefinition task in action.Tasks)
            {
                id = (task.Id > id) ? task.Id : id;
            }
        }

        return id + 1;
    }

    /// <summary>
    /// Copies from the argument named copy into this instance, not the other way round. With
    /// copySubElements true, the fake script, documents, validations and executions are cloned.
    /// With false, the same instances are shared by both definitions. List entries are appended
    /// with AddRange, so anything this instance already held stays in front.
    /// </summary>
    protected virtual void CopyProperties(BaseTaskDefinition copy, bool copySubElements)
    {
        if (copy != null)
        {
            Sequence = copy.Sequence;
            Id = copy.Id;
            Name = copy.Name;
            Description = copy.Description;
            Notes = copy.Notes;
            Requirements = copy.Requirements;
            MinWaitBeforeStart = copy.MinWaitBeforeStart;
            MaxWaitBeforeStart = copy.MaxWaitBeforeStart;
            MinWaitAfterEnd = copy.MinWaitAfterEnd;
            MaxWaitAfterEnd = copy.MaxWaitAfterEnd;
            Encoding = copy.Encoding;
            LogsFilePath = copy.LogsFilePath;
            LogsFileAppend = copy.LogsFileAppend;
            LogsFileEncoding = copy.LogsFileEncoding;
            ValidationType = copy.ValidationType;
            SpecificationId = copy.SpecificationId;
            ExpectedMessageCount = copy.ExpectedMessageCount;
            Enabled = copy.Enabled;
            // Reads the source field rather than the property, so a source that never built its
            // default fake script is not forced to create one, and a null stays null.
            _fakeExecution = (copySubElements && copy._fakeExecution != null) ? new JsScript(copy._fakeExecution) : copy._fakeExecution;

            if (copy.ContainsDocument)
            {
                Documents.AddRange(copy.Documents.Select(entry => (copySubElements) ? new ScenarioSuiteDocument(entry) : entry));
            }

            if (copy.ContainsValidation)
            {
                Validations.AddRange(copy.Validations.Select(entry => (copySubElements) ? entry.Copy() : entry));
            }

            if (copy.ContainsTaskExecution)
            {
                TaskExecutions.AddRange(copy.TaskExecutions.Select(entry => (copySubElements) ? entry.Copy() : entry));
            }
        }
    }

    /// <summary>
    /// Fills a new definition from one recorded run so it can be run again with that run's values.
    /// Both the minimum and maximum waits are set to the wait actually used, so the new task waits
    /// a fixed time. Validations are always deep-copied, and the run's start time is appended to
    /// the name: "Login" becomes "Login_" plus the time in DateUtil.StandardFormat.
    /// </summary>
    protected void CopyTaskExecutionProperties(BaseTaskDefinition taskDefinition, BaseTaskExecution taskExecution)
    {
        taskDefinition.Id = Id;
        taskDefinition.Name = $"{Name}_{taskExecution.StartTime.ToString(DateUtil.StandardFormat)}";
        taskDefinition.MinWaitBeforeStart = taskExecution.WaitBeforeStart;
        taskDefinition.MaxWaitBeforeStart = taskExecution.WaitBeforeStart;
        taskDefinition.MinWaitAfterEnd = taskExecution.WaitAfterEnd;
        taskDefinition.MaxWaitAfterEnd = taskExecution.WaitAfterEnd;
        taskDefinition.Encoding = taskExecution.Encoding;
        taskDefinition.LogsFilePath = taskExecution.LogsFilePath;
        taskDefinition.LogsFileAppend = taskExecution.LogsFileAppend;
        taskDefinition.LogsFileEncoding = taskExecution.LogsFileEncoding;
        taskDefinition.ValidationType = taskExecution.ValidationType;
        taskDefinition.SpecificationId = taskExecution.SpecificationId;
        taskDefinition.ExpectedMessageCount = taskExecution.ExpectedMessageCount;

        if (taskExecution.ContainsValidation)
        {
            taskDefinition.Validations.AddRange(taskExecution.Validations.Select(entry => entry.Copy()));
        }
    }

    #region XML SERIALIZABLE

    /// <summary>
    /// Writes the scalar fields as attributes on the element the caller has already opened. Numbers
    /// and enums use their ToString form, and bools are written as "True" or "False".
    /// </summary>
    protected void WriteXmlAttributes(XmlWriter writer)
    {
        writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, this.Type.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
        writer.WriteAttributeString(XML_ATTRIBUTE_MIN_WAIT_BEFORE_START, MinWaitBeforeStart.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_MAX_WAIT_BEFORE_START, MaxWaitBeforeStart.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_MIN_WAIT_AFTER_END, MinWaitAfterEnd.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_MAX_WAIT_AFTER_END, MaxWaitAfterEnd.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_ENCODING, Encoding);
        writer.WriteAttributeString(XML_ATTRIBUTE_LOGS_FILE_PATH, LogsFilePath);
        writer.WriteAttributeString(XML_ATTRIBUTE_LOGS_FILE_APPEND, LogsFileAppend.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_LOGS_FILE_ENCODING, LogsFileEncoding);
        writer.WriteAttributeString(XML_ATTRIBUTE_VALIDATION_TYPE, ValidationType.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_SPECIFICATION_ID, SpecificationId);
        writer.WriteAttributeString(XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT, ExpectedMessageCount.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
    }

    /// <summary>
    /// Writes child elements in a fixed order: description, notes, requirements, documents, fake
    /// script, validations, executions. Empty text and empty collections are left out, so reading a
    /// definition back must allow any of them to be absent.
    /// </summary>
    protected void WriteXmlElements(XmlWriter writer)
    {
        if (!string.IsNullOrEmpty(Description))
        {
            writer.WriteElementString(XML_ELEMENT_DESCRIPTION, Description);
        }

        if (!string.IsNullOrEmpty(Notes))
        {
            writer.WriteElementString(XML_ELEMENT_NOTES, Notes);
        }

        if (!string.IsNullOrEmpty(Requirements))
        {
            writer.WriteElementString(XML_ELEMENT_REQUIREMENTS, Requirements);
        }

        if (ContainsDocument)
        {
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DOCUMENT, Documents);
        }

        // The getter creates the default fake script if none was set, so a freshly built task
        // still writes a FakeExecution element unless the factory returns null.
        if (FakeExecution != null)
        {
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_FAKE_EXECUTION, FakeExecution);
        }

        if (ContainsValidation)
        {
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_VALIDATION, Validations);
        }

        if (ContainsTaskExecution)
        {
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_TASK_EXECUTION, TaskExecutions);
        }
    }

    /// <summary>
    /// Returning null is the usual IXmlSerializable answer when no schema is supplied; the
    /// serializer relies on ReadXml and WriteXml alone.
    /// </summary>
    public XmlSchema GetSchema()
    {
        return null;
    }

    public abstract void ReadXml(XmlReader reader);

    public abstract void WriteXml(XmlWriter writer);

    #endregion

    /// <summary>
    /// Called lazily by the FakeExecution getter the first time the script is read while the field
    /// is null.
    /// </summary>
    protected abstract JsScript CreateDefaultFakeExecution();
}
}
