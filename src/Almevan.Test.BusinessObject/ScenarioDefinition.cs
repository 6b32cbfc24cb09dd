/*
 * Models one scenario of a scenario suite: its settings, an ordered list of actions, attached
 * documents and a history of execution runs, plus XML round-tripping of all of these. The three
 * collections are created lazily by their getters, while the Contains* checks read the backing
 * fields so they can be asked without allocating a list. Runs are appended through
 * CreateScenarioExecution, then filtered by the parent suite execution id when status, errors or a
 * replay definition are derived, and ClearExecutionInformation drops them and cascades to the
 * actions. ReadXml parses through ScenarioSuiteReaderUtil and takes over the result by shallow
 * copy, while the copy constructor deep-copies children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class ScenarioDefinition : IXmlSerializable, IConfigurationDetail
    {
        #region "Constants"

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
        /// The attribute text uses the property's spelling, InstanciateGeneratedParameterValuesNow,
        /// not the constant's name.
        /// </summary>
        public const string XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW = "InstanciateGeneratedParameterValuesNow";
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";

        public const string XML_ELEMENT_SCENARIO = "Scenario";
        public const string XML_ELEMENT_DOCUMENT = "Document";
        public const string XML_ELEMENT_ACTION = "Action";
        public const string XML_ELEMENT_DESCRIPTION = "Description";
		public const string XML_ELEMENT_NOTES = "Notes";
		public const string XML_ELEMENT_REQUIREMENTS = "Requirements";
        public const string XML_ELEMENT_SCENARIO_EXECUTION = "ScenarioExecution";

        #endregion

        #region "Private Variables"

        /// <summary>
        /// Each backing field may be null until its property getter runs or a setter assigns a
        /// list; a null field and an empty list both count as "no entries".
        /// </summary>
        private List<ActionDefinition> _actions;
        private List<ScenarioSuiteDocument> _documents;
        private List<ScenarioExecution> _scenarioExecutions;

        #endregion
        
        #region "Construction"

        public ScenarioDefinition()
        {
            // Defaults for a brand-new scenario; the copy constructor does not run these, so
            // copying from null leaves LoopQuantity null, PercentToExecute 0 and Enabled false.
            this.LoopQuantity = IConfigurationDetailUtil.LOOP_QUANTITY_DEFAULT_VALUE;
            this.PercentToExecute = IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE;
            this.InstanciateGeneratedParameterValuesNow = false;
            this.Enabled = true;
        }

        public ScenarioDefinition(ScenarioDefinition copy)
        {
            // Passing true deep-copies documents, actions and executions through their copy
            // constructors, so edits to the copy do not reach the source's children.
            this.CopyProperties(copy, true);
        }

        #endregion

        #region "Properties"

        public int Sequence { get; set; }
        public int Id { get; set; }

        public TestElementType Type
        {
            get
            {
                return TestElementType.Scenario;
            }
        }

        public string Name { get; set; }
        public string Description { get; set; }
		public string Notes { get; set; }
		public string Requirements { get; set; }

        public List<ScenarioSuiteDocument> Documents
        {
            get
            {
                if (this._documents == null)
                {
                    this._documents = new List<ScenarioSuiteDocument>();
                }
                return this._documents;
            }
            set
            {
                this._documents = value;
            }
        }

        /// <summary>
        /// Reads the field first so asking does not create an empty list through the getter.
        /// </summary>
        public bool ContainsDocument
        {
            get
            {
                return this._documents != null
                    && this.Documents.Count > 0;
            }
        }

        public int MinWaitBeforeStart { get; set; }
        public int MaxWaitBeforeStart { get; set; }
        public int MinWaitAfterEnd { get; set; }
        public int MaxWaitAfterEnd { get; set; }
        public string LoopQuantity { get; set; }
        public int PercentToExecute { get; set; }
		public bool InstanciateGeneratedParameterValuesNow { get; set; }
        

        public List<ActionDefinition> Actions
        {
            get
            {
                if (this._actions == null)
                {
                    this._actions = new List<ActionDefinition>();
                }

                return _actions;
            }
            set
            {
                this._actions = value;
            }
        }

        public bool ContainsAction
        {
            get
            {
                return this._actions != null
                    && this.Actions.Count > 0;
            }
        }

        public bool Enabled { get; set; }

        public List<ScenarioExecution> ScenarioExecutions
        {
            get
            {
                if (this._scenarioExecutions == null)
                {
                    this._scenarioExecutions = new List<ScenarioExecution>();
                }
                return _scenarioExecutions;
            }
            set
            {
                this._scenarioExecutions = value;
            }
        }

        public bool ContainsScenarioExecution
        {
            get
            {
                return this._scenarioExecutions != null
                    && this._scenarioExecutions.Count > 0;
            }
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Pushes the state down to every action before setting this scenario's own flag; reading
        /// Actions here creates an empty list if none exists.
        /// </summary>
        public void SetEnabledState(bool enabled)
        {
            foreach (ActionDefinition action in this.Actions)
            {
                action.SetEnabledState(enabled);
            }

            this.Enabled = enabled;
        }

        /// <summary>
        /// Returns one more than the highest Id in the suite, or 0 for a null or empty suite; ids
        /// 0, 3 and 1 give 4. Because the search starts at -1, a suite whose ids are all below -1
        /// also yields 0.
        /// </summary>
        public static int GetNextScenarioId(ScenarioSuiteDefinition scenarioSuite)
        {
            int maxId = -1;
            if (scenarioSuite != null
                && scenarioSuite.ContainsScenario)
            {
                foreach(ScenarioDefinition entry in scenarioSuite.Scenarios)
                {
                    maxId = entry.Id > maxId ? entry.Id : maxId;
                }
            }

            return maxId + 1;
        }

        /// <summary>
        /// Exact, case-sensitive name match; with duplicate names the first action in list order
        /// wins, and null is returned when there are no actions.
        /// </summary>
        public ActionDefinition GetAction(string name)
        {
            if(!this.ContainsAction)
            {
                return null;
            }

            return this.Actions.FirstOrDefault(a => a.Name == name);
        }

        public ActionDefinition GetActionById(int id)
        {
            if (!this.ContainsAction)
            {
                return null;
            }

            return this.Actions.FirstOrDefault(p => p.Id == id);
        }

        /// <summary>
        /// Sums each action's own task count, giving 0 when the scenario has no actions.
        /// </summary>
        public int GetTaskNumber()
        {
            int i = 0;
            if (this.ContainsAction)
            {
                foreach(ActionDefinition action in this.Actions)
                {
                    i += action.GetTaskNumber();
                }
            }

            return i;
        }

        /// <summary>
        /// Renumbers actions 0..n-1 in current list order, so list position becomes the serialized
        /// order; with recurse each action also renumbers its own children.
        /// </summary>
        public void ResetChildrenSequence(bool recurse)
        {
            for(int i = 0; i < this.Actions.Count; i++)
            {
                this.Actions[i].Sequence = i;
                if(recurse)
                {
                    this.Actions[i].ResetChildrenSequence();
                }
            }
        }

        /// <summary>
        /// Setting the field to null, rather than clearing the list, makes
        /// ContainsScenarioExecution false and lets the getter build a fresh list on the next run.
        /// </summary>
        public void ClearExecutionInformation()
        {
            if(this.ContainsAction)
            {
                foreach(ActionDefinition action in this.Actions)
                {
                    action.ClearExecutionInformation();
                }
            }

            this._scenarioExecutions = null;
        }

        /// <summary>
        /// Every call appends a new run; nothing prevents several runs sharing the same parent id,
        /// such as one per loop iteration.
        /// </summary>
        public ScenarioExecution CreateScenarioExecution(string scenarioSuiteExecutionId)
        {
            ScenarioExecution scenarioExecution = new ScenarioExecution(scenarioSuiteExecutionId);

            this.ScenarioExecutions.Add(scenarioExecution);

            return scenarioExecution;
        }

        /// <summary>
        /// An empty id makes the overload below fold over all runs regardless of parent.
        /// </summary>
        public ExecutionStatus GetExecutionStatus()
        {
            return this.GetExecutionStatus(string.Empty);
        }

        /// <summary>
        /// Starts from NotStarted and folds each matching run's verdict into the result through
        /// ExecutionStatusUtil.GetStatusDisplayPriority, so with no runs or no match the answer
        /// stays NotStarted.
        /// </summary>
        public ExecutionStatus GetExecutionStatus(string scenarioSuiteExecutionId)
        {
            ExecutionStatus result = ExecutionStatus.NotStarted;

            if (this.ContainsScenarioExecution)
            {
                // A null or empty id selects every run; any other id keeps only runs whose
                // ParentId equals it.
                IEnumerable<ScenarioExecution> scenarioExecutions = string.IsNullOrEmpty(scenarioSuiteExecutionId) ? this.ScenarioExecutions : this.ScenarioExecutions.Where(entry => entry.ParentId == scenarioSuiteExecutionId);

                foreach (ScenarioExecution scenarioExecution in scenarioExecutions)
                {
                    result = ExecutionStatusUtil.GetStatusDisplayPriority(result, scenarioExecution.Verdict);
                }
            }

            return result;
        }

        public List<string> GetExecutionErrors(string scenarioSuiteExecutionId)
        {
            List<string> errors = new List<string>();

            if (this.ContainsScenarioExecution)
            {
                IEnumerable<ScenarioExecution> scenarioExecutions = this.ScenarioExecutions.Where(entry => string.IsNullOrEmpty(scenarioSuiteExecutionId) || entry.ParentId == scenarioSuiteExecutionId);

                // The count covers all matching runs, including those without errors, and picks
                // the prefix: with three runs and an error only in iteration 2 the entry is "[2]>
                // msg", with a single run it is " > msg".
                int countExecutions = scenarioExecutions.Count();

                foreach (ScenarioExecution scenarioExecution in scenarioExecutions)
                {
                    if (!string.IsNullOrEmpty(scenarioExecution.Error))
                    {
                        if (countExecutions > 1)
                        {
                            errors.Add($"[{scenarioExecution.LoopIteration}]> {scenarioExecution.Error}");
                        }
                        else
                        {
                            errors.Add($" > {scenarioExecution.Error}");
                        }
                    }
                }
            }

            return errors;
        }

        /// <summary>
        /// Builds a replay definition of one run: same Id, name suffixed with the run's start time,
        /// and min and max waits both set to the waits actually used so the replay waits exactly
        /// that long. Other settings, description and documents take constructor defaults.
        /// </summary>
        public ScenarioDefinition CreateNewFromExecution(ScenarioExecution scenarioExecution)
        {
            ScenarioDefinition scenarioDefinition = new ScenarioDefinition
            {
                Id = this.Id,
                Name = $"{this.Name}_{scenarioExecution.StartTime.ToString(DateUtil.StandardFormat)}",
                MinWaitBeforeStart = scenarioExecution.WaitBeforeStart,
                MaxWaitBeforeStart = scenarioExecution.WaitBeforeStart,
                MinWaitAfterEnd = scenarioExecution.WaitAfterEnd,
                MaxWaitAfterEnd = scenarioExecution.WaitAfterEnd
            };

            if (this.ContainsAction)
            {
                foreach (ActionDefinition action in this.Actions)
                {
                    if (action.ContainsActionExecution)
                    {
                        // Only action executions whose ParentId is this run's Id are used; an
                        // action executed several times in the run yields several actions in the
                        // new definition.
                        foreach (ActionExecution actionExecution in action.ActionExecutions.Where(entry => entry.ParentId == scenarioExecution.Id))
                        {
                            scenarioDefinition.Actions.Add(action.CreateNewFromExecution(actionExecution));
                        }
                    }
                }
            }

            return scenarioDefinition;
        }

        /// <summary>
        /// Flattens the tasks of all actions in action list order; creates an empty action list if
        /// none exists.
        /// </summary>
        public List<BaseTaskDefinition> GetAllTasks()
        {
            return this.Actions.SelectMany(x => x.Tasks).ToList();
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// With copySubElements false the child objects are shared by reference, with true each is
        /// rebuilt through its copy constructor. Items are appended to this instance's lists rather
        /// than replacing them, and a null source leaves everything unchanged.
        /// </summary>
        private void CopyProperties(ScenarioDefinition copy, bool copySubElements)
        {
            if (copy != null)
            {
                this.Sequence = copy.Sequence;
                this.Id = copy.Id;
                this.Name = copy.Name;
                this.Description = copy.Description;
				this.Notes = copy.Notes;
				this.Requirements = copy.Requirements;
                this.MinWaitBeforeStart = copy.MinWaitBeforeStart;
                this.MaxWaitBeforeStart = copy.MaxWaitBeforeStart;
                this.MinWaitAfterEnd = copy.MinWaitAfterEnd;
                this.MaxWaitAfterEnd = copy.MaxWaitAfterEnd;
                this.LoopQuantity = copy.LoopQuantity;
                this.PercentToExecute = copy.PercentToExecute;
				this.InstanciateGeneratedParameterValuesNow = copy.InstanciateGeneratedParameterValuesNow;
                this.Enabled = copy.Enabled;
                if (copy.ContainsDocument)
                {
                    this.Documents.AddRange(copy.Documents.Select(entry => copySubElements ? new ScenarioSuiteDocument(entry) : entry));
                }
                if (copy.ContainsAction)
                {
                    this.Actions.AddRange(copy.Actions.Select(entry => copySubElements ? new ActionDefinition(entry) : entry));
                }
                if (copy.ContainsScenarioExecution)
                {
                    this.ScenarioExecutions.AddRange(copy.ScenarioExecutions.Select(entry => copySubElements ? new ScenarioExecution(entry) : entry));
                }
            }
        }
        
		#endregion

		#region "Xml Serialization"

		/// <summary>
		/// No schema is supplied; the XML layout is fixed by WriteXml and the reader utility.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}
		
		public void ReadXml(XmlReader reader)
		{
			// The parsed instance is used only here and then discarded, so taking its children by
			// reference without copying is enough.
			ScenarioDefinition scenarioDefinition = ScenarioSuiteReaderUtil.ReadScenario(reader);
			this.CopyProperties(scenarioDefinition, false);
		}

		public void WriteXml(XmlWriter writer)
		{
			// All attributes are written before any child element, because XmlWriter accepts
			// attributes only until the element gets content.
			writer.WriteAttributeString(XML_ATTRIBUTE_ID, this.Id.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_NAME, this.Name);
			writer.WriteAttributeString(XML_ATTRIBUTE_MIN_WAIT_BEFORE_START, this.MinWaitBeforeStart.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_MAX_WAIT_BEFORE_START, this.MaxWaitBeforeStart.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_MIN_WAIT_AFTER_END, this.MinWaitAfterEnd.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_MAX_WAIT_AFTER_END, this.MaxWaitAfterEnd.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_LOOP_QUANTITY, this.LoopQuantity.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_PERCENT_TO_EXECUTE, this.PercentToExecute.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW, this.InstanciateGeneratedParameterValuesNow.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, this.Enabled.ToString());

            // Optional text elements are omitted when null or empty, so absent and empty values
            // look the same after a round trip.
            if (!string.IsNullOrEmpty(this.Description))
            {
                writer.WriteElementString(XML_ELEMENT_DESCRIPTION, this.Description);
            }

			if (!string.IsNullOrEmpty(this.Notes))
			{
				writer.WriteElementString(XML_ELEMENT_NOTES, this.Notes);
			}

			if (!string.IsNullOrEmpty(this.Requirements))
			{
				writer.WriteElementString(XML_ELEMENT_REQUIREMENTS, this.Requirements);
			}

            // Child groups are written in the order documents, executions, then actions.
            if (this.ContainsDocument)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DOCUMENT, this.Documents);
            }
            if (this.ContainsScenarioExecution)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_SCENARIO_EXECUTION, this.ScenarioExecutions);
            }
			if (this.ContainsAction)
			{
				// Actions are written sorted by Sequence rather than list order; OrderBy is
				// stable, so equal sequences keep their list order.
				XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ACTION, this.Actions.OrderBy(p => p.Sequence));
			}
		}

		#endregion
	}
}
