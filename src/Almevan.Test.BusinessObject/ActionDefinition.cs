/*
 * Models one action of a scenario: its wait bounds, loop and percent settings, optional text
 * fields, attached documents, child tasks and the executions recorded for it. The child lists are
 * created lazily by their getters, while the Contains checks read the backing fields so that
 * asking does not allocate. Runs are added through CreateActionExecution and folded per scenario
 * execution id by GetExecutionStatus and GetExecutionErrors, and CreateNewFromExecution turns one
 * recorded run back into a new definition. Reading XML parses a separate instance through
 * ScenarioSuiteReaderUtil and copies it in, while writing emits attributes first, then optional
 * text elements, documents, executions and tasks ordered by Sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class ActionDefinition : IXmlSerializable, IConfigurationDetail
    {
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_MIN_WAIT_BEFORE_START = "MinWaitBeforeStart";
        public const string XML_ATTRIBUTE_MAX_WAIT_BEFORE_START = "MaxWaitBeforeStart";
        public const string XML_ATTRIBUTE_MIN_WAIT_AFTER_END = "MinWaitAfterEnd";
        public const string XML_ATTRIBUTE_MAX_WAIT_AFTER_END = "MaxWaitAfterEnd";
        public const string XML_ATTRIBUTE_LAST_EXECUTION_TIME = "LastExecutionTime";
        public const string XML_ATTRIBUTE_LAST_EXECUTION_ERROR = "LastExecutionError";
        public const string XML_ATTRIBUTE_LOOP_QUANTITY = "LoopQuantity";
        public const string XML_ATTRIBUTE_PERCENT_TO_EXECUTE = "PercentToExecute";
        /// <summary>
        /// The XML name is spelled like the property InstanciateGeneratedParameterValuesNow, not
        /// like this constant's name, so the constant and the attribute in stored files must stay
        /// in step.
        /// </summary>
        public const string XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW = "InstanciateGeneratedParameterValuesNow";
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        public const string XML_ELEMENT_ACTION = "Action";
        public const string XML_ELEMENT_DOCUMENT = "Document";
        public const string XML_ELEMENT_TASK = "Task";
        public const string XML_ELEMENT_DESCRIPTION = "Description";
        public const string XML_ELEMENT_NOTES = "Notes";
        public const string XML_ELEMENT_REQUIREMENTS = "Requirements";
        public const string XML_ELEMENT_ACTION_EXECUTION = "ActionExecution";

        /// <summary>
        /// Each stays null until its property getter is first read; ContainsTask, ContainsDocument
        /// and ContainsActionExecution test these fields for null before reading the lists.
        /// </summary>
        private List<BaseTaskDefinition> _tasks;
        private List<ScenarioSuiteDocument> _documents;
        private List<ActionExecution> _actionExecutions;

        /// <summary>
        /// The wait bounds keep their default of 0; the loop quantity and the percent come from
        /// IConfigurationDetailUtil.
        /// </summary>
        public ActionDefinition()
        {
            LoopQuantity = IConfigurationDetailUtil.LOOP_QUANTITY_DEFAULT_VALUE;
            PercentToExecute = IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE;
            InstanciateGeneratedParameterValuesNow = true;
            Enabled = true;
        }

        /// <summary>
        /// This constructor does not run the defaults above, so a null copy leaves LoopQuantity
        /// null, PercentToExecute 0 and Enabled false.
        /// </summary>
        public ActionDefinition(ActionDefinition copy)
        {
            CopyProperties(copy, true);
        }
        public int Sequence { get; set; }
        public int Id { get; set; }
        public TestElementType Type { get { return TestElementType.Action; } }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public string Requirements { get; set; }

        
        /// <summary>
        /// A null assigned through the setter is replaced by a new empty list on the next get.
        /// </summary>
        public List<ScenarioSuiteDocument> Documents
        {
            get
            {
                if (_documents == null)
                {
                    _documents = new List<ScenarioSuiteDocument>();
                }
                return _documents;
            }
            set
            {
                _documents = value;
            }
        }

        
        /// <summary>
        /// Reads the field first, so a definition with no documents is not given an empty list just
        /// by being asked.
        /// </summary>
        public bool ContainsDocument
        {
            get
            {
                return _documents != null && Documents.Count > 0;
            }
        }
        
        public int MinWaitBeforeStart { get; set; }
        
        public int MaxWaitBeforeStart { get; set; }
        
        public int MinWaitAfterEnd { get; set; }
        
        public int MaxWaitAfterEnd { get; set; }
        
        /// <summary>
        /// Kept as a string and written to XML as is, with no parsing here.
        /// </summary>
        public string LoopQuantity { get; set; }
        
        public int PercentToExecute { get; set; }
        
        public bool InstanciateGeneratedParameterValuesNow { get; set; }
        
        public List<BaseTaskDefinition> Tasks
        {
            get
            {
                if (_tasks == null)
                {
                    _tasks = new List<BaseTaskDefinition>();
                }

                return _tasks;
            }
            set
            {
                _tasks = value;
            }
        }

        
        public bool ContainsTask
        {
            get
            {
                return _tasks != null && Tasks.Count > 0;
            }
        }

        public bool Enabled { get; set; }

        
        /// <summary>
        /// There is no setter; the list is only dropped by ClearExecutionInformation and rebuilt
        /// empty on the next read.
        /// </summary>
        public List<ActionExecution> ActionExecutions
        {
            get
            {
                if (_actionExecutions == null)
                {
                    _actionExecutions = new List<ActionExecution>();
                }
                return _actionExecutions;
            }
        }
        
        public bool ContainsActionExecution
        {
            get
            {
                return _actionExecutions != null && _actionExecutions.Count > 0;
            }
        }

        /// <summary>
        /// Each task is switched before the action's own flag, so the tasks and the action end in
        /// the same state.
        /// </summary>
        public void SetEnabledState(bool enabled)
        {
            foreach (var task in Tasks)
            {
                task.SetEnabledState(enabled);
            }

            Enabled = enabled;
        }


        /// <summary>
        /// Sets scenario to the first scenario whose Actions list holds this very object; Equals is
        /// not overridden, so the match is by reference. The result is null when the suite is null,
        /// has no scenarios, or none holds the action.
        /// </summary>
        public static void FindActionParent(ActionDefinition action, out ScenarioDefinition scenario, ScenarioSuiteDefinition scenarioSuite)
        {
            scenario = null;
            if (scenarioSuite != null && scenarioSuite.ContainsScenario)
            {
                foreach (var scenarioDefinition in scenarioSuite.Scenarios)
                {
                    if (scenarioDefinition.ContainsAction && scenarioDefinition.Actions.Contains(action))
                    {
                        scenario = scenarioDefinition;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the highest Id plus one, so gaps are not reused: Ids 0, 3 and 1 give 4, and a
        /// null or empty scenario gives -1 + 1 = 0.
        /// </summary>
        public static int GetNextActionId(ScenarioDefinition scenario)
        {
            var maxId = -1;
            if (scenario != null && scenario.ContainsAction)
            {
                foreach (var action in scenario.Actions)
                {
                    maxId = action.Id > maxId ? action.Id : maxId;
                }
            }

            return maxId + 1;
        }

        /// <summary>
        /// Same value as Tasks.Count, but returns 0 without creating the list when there are no
        /// tasks.
        /// </summary>
        public int GetTaskNumber()
        {
            if (!ContainsTask)
            {
                return 0;
            }

            return Tasks.Count;
        }

        /// <summary>
        /// The first task with that Id wins; returns null when there are no tasks or none matches.
        /// </summary>
        public BaseTaskDefinition GetTaskById(int id)
        {
            if (!ContainsTask)
            {
                return null;
            }
            return Tasks.FirstOrDefault(p => p.Id == id);
        }

        public BaseTaskDefinition GetTaskByName(string name)
        {
            if (!ContainsTask)
            {
                return null;
            }

            return Tasks.FirstOrDefault(p => p.Name == name);
        }

        /// <summary>
        /// Numbers the tasks 0 to n-1 in the list's current order; WriteXml sorts by Sequence, so
        /// after reordering the list this must run or the old order is written.
        /// </summary>
        public void ResetChildrenSequence()
        {
            for (var index = 0; index < Tasks.Count; index++)
            {
                Tasks[index].Sequence = index;
            }
        }

        /// <summary>
        /// Clears every task's execution data first, then drops the action's own executions; the
        /// next read of ActionExecutions gives an empty list.
        /// </summary>
        public void ClearExecutionInformation()
        {
            if (ContainsTask)
            {
                foreach (var task in Tasks)
                {
                    task.ClearExecutionInformation();
                }
            }

            _actionExecutions = null;
        }

        /// <summary>
        /// The id is handed to the new execution; the status and error methods later filter by
        /// comparing ParentId with such ids.
        /// </summary>
        public ActionExecution CreateActionExecution(string scenarioExecutionId)
        {
            var actionExecution = new ActionExecution(scenarioExecutionId);
            ActionExecutions.Add(actionExecution);
            return actionExecution;
        }

        public ExecutionStatus GetExecutionStatus()
        {
            return GetExecutionStatus(string.Empty);
        }

        /// <summary>
        /// Starts at NotStarted and folds each matching execution's Verdict through
        /// ExecutionStatusUtil.GetStatusDisplayPriority. A null or empty id takes every execution,
        /// and with no match the result stays NotStarted.
        /// </summary>
        public ExecutionStatus GetExecutionStatus(string scenarioExecutionId)
        {
            var executionStatus = ExecutionStatus.NotStarted;
            if (ContainsActionExecution)
            {
                var actionExecutionList = string.IsNullOrEmpty(scenarioExecutionId) ? ActionExecutions : ActionExecutions.Where(entry => entry.ParentId == scenarioExecutionId);
                foreach (var actionExecution in actionExecutionList)
                {
                    executionStatus = ExecutionStatusUtil.GetStatusDisplayPriority(executionStatus, actionExecution.Verdict);
                }
            }

            return executionStatus;
        }

        /// <summary>
        /// A null or empty id takes every execution. The count covers all matching executions,
        /// including those with no error, so with two runs only one of which failed you get
        /// "[2]&gt; timeout", and with one run "&gt; timeout".
        /// </summary>
        public List<string> GetExecutionErrors(string scenarioExecutionId)
        {
            var executionErrors = new List<string>();
            if (ContainsActionExecution)
            {
                var actionExecutionList = ActionExecutions.Where(entry => string.IsNullOrEmpty(scenarioExecutionId) || entry.ParentId == scenarioExecutionId);
                var actionExecutionListCount = actionExecutionList.Count();
                foreach (var actionExecution in actionExecutionList)
                {
                    if (!string.IsNullOrEmpty(actionExecution.Error))
                    {
                        if (actionExecutionListCount > 1)
                        {
                            executionErrors.Add(string.Format("[{0}]> {1}", actionExecution.LoopIteration, actionExecution.Error));
                        }
                        else
                        {
                            executionErrors.Add(string.Format("> {0}", actionExecution.Error));
                        }
                    }
                }
            }
            return executionErrors;
        }


        /// <summary>
        /// Builds a definition that replays one run: same Id, Name with the run's start time
        /// appended in DateUtil.StandardFormat, and both min and max waits pinned to the waits
        /// actually used. Loop, percent and the other settings keep the constructor defaults. Each
        /// task adds one new task per execution whose ParentId equals this run's Id, so a task that
        /// ran twice in the run appears twice.
        /// </summary>
        public ActionDefinition CreateNewFromExecution(ActionExecution actionExecution)
        {
            var action = new ActionDefinition
            {
                Id = Id,
                Name = string.Format("{0}_{1}", Name, actionExecution.StartTime.ToString(DateUtil.StandardFormat)),
                MinWaitBeforeStart = actionExecution.WaitBeforeStart,
                MaxWaitBeforeStart = actionExecution.WaitBeforeStart,
                MinWaitAfterEnd = actionExecution.WaitAfterEnd,
                MaxWaitAfterEnd = actionExecution.WaitAfterEnd,
            };

            if (ContainsTask)
            {
                foreach (var task in Tasks)
                {
                    if (task.ContainsTaskExecution)
                    {
                        foreach (var taskExecution in task.TaskExecutions.Where(entry => entry.ParentId == actionExecution.Id))
                        {
                            action.Tasks.Add(task.CreateNewFromExecution(taskExecution));
                        }
                    }
                }
            }

            return action;
        }

        /// <summary>
        /// With copySubElements true, documents, tasks (through Copy) and executions are cloned;
        /// with false, the same child objects are shared. The children are appended to any existing
        /// lists, not swapped in, and a null copy changes nothing.
        /// </summary>
        private void CopyProperties(ActionDefinition copy, bool copySubElements)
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
                LoopQuantity = copy.LoopQuantity;
                PercentToExecute = copy.PercentToExecute;
                InstanciateGeneratedParameterValuesNow = copy.InstanciateGeneratedParameterValuesNow;
                Enabled = copy.Enabled;

                if (copy.ContainsDocument)
                {
                    Documents.AddRange(copy.Documents.Select(entry => copySubElements ? new ScenarioSuiteDocument(entry) : entry));
                }

                if (copy.ContainsTask)
                {
                    Tasks.AddRange(copy.Tasks.Select(entry => copySubElements ? entry.Copy() : entry));
                }

                if (copy.ContainsActionExecution)
                {
                    ActionExecutions.AddRange(copy.ActionExecutions.Select(entry => copySubElements ? new ActionExecution(entry) : entry));
                }
            }
        }

        /// <summary>
        /// No schema is supplied; the XML shape is set by ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The parsed instance is discarded afterwards, so its children are taken over without
        /// cloning.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var copy = ScenarioSuiteReaderUtil.ReadAction(reader);
            CopyProperties(copy, false);
        }

        /// <summary>
        /// XmlWriter takes attributes only before any child content, so every attribute is written
        /// before the elements. Empty text fields and empty lists write nothing at all.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN_WAIT_BEFORE_START, MinWaitBeforeStart.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX_WAIT_BEFORE_START, MaxWaitBeforeStart.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN_WAIT_AFTER_END, MinWaitAfterEnd.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX_WAIT_AFTER_END, MaxWaitAfterEnd.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LOOP_QUANTITY, LoopQuantity);
            writer.WriteAttributeString(XML_ATTRIBUTE_PERCENT_TO_EXECUTE, PercentToExecute.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW, InstanciateGeneratedParameterValuesNow.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            
            if (!string.IsNullOrEmpty(Description))
            {
                writer.WriteElementString(XML_ELEMENT_DESCRIPTION, Description);
            }
            
            if (!string.IsNullOrEmpty(Requirements))
            {
                writer.WriteElementString(XML_ELEMENT_REQUIREMENTS, Requirements);
            }

            if (!string.IsNullOrEmpty(Notes))
            {
                writer.WriteElementString(XML_ELEMENT_NOTES, Notes);
            }

            if (ContainsDocument)
            {
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_DOCUMENT, Documents);
            }

            if (ContainsActionExecution)
            {
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_ACTION_EXECUTION, ActionExecutions);
            }

            if (ContainsTask)
            {
                // Tasks are written in Sequence order, not list order; two tasks with the same
                // Sequence keep their list order, since OrderBy is stable.
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_TASK, Tasks.OrderBy(p => p.Sequence));
            }
        }
    }
}
