/*
 * Holds one scenario suite as the root of a test definition tree: its settings, scenarios,
 * documents, generators, environments and past executions, and reads and writes it as XML. The
 * child collections are created lazily by their getters, while each matching Contains flag checks
 * the backing field directly so that asking does not create a list. Reading parses a whole suite
 * into a temporary instance and copies its references in, then trims environment variables against
 * the environments that were loaded. Writing emits the attributes first, then the child elements,
 * then only those shared database and network connections from the application settings that this
 * suite uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Resources;
using Almevan.Test.BusinessObject.Util;
using AlmevanProperty = Almevan.Shared.Generator;
using Almevan.Shared.Entity;
    
namespace Almevan.Test.BusinessObject
{
    [XmlRoot(XML_ELEMENT_SCENARIO_SUITE)]
    public class ScenarioSuiteDefinition : IXmlSerializable, IConfigurationDetail
    {
        /// <summary>
        /// Written as the Version attribute by WriteXml; ReadXml in this class does not compare it
        /// against anything.
        /// </summary>
        public const String VERSION = "4.3";

        public const String XML_ATTRIBUTE_VERSION = "Version";
        public const String XML_ATTRIBUTE_ID = "Id";
        public const String XML_ATTRIBUTE_NAME = "Name";
        public const String XML_ATTRIBUTE_MIN_WAIT_BEFORE_START = "MinWaitBeforeStart";
        public const String XML_ATTRIBUTE_MAX_WAIT_BEFORE_START = "MaxWaitBeforeStart";
        public const String XML_ATTRIBUTE_MIN_WAIT_AFTER_END = "MinWaitAfterEnd";
        public const String XML_ATTRIBUTE_MAX_WAIT_AFTER_END = "MaxWaitAfterEnd";
        public const String XML_ATTRIBUTE_LOOP_QUANTITY = "LoopQuantity";
        public const String XML_ATTRIBUTE_PERCENT_TO_EXECUTE = "PercentToExecute";
        /// <summary>
        /// These values become the XML attribute names in the output, so changing one changes the
        /// written format, including this one's spelling.
        /// </summary>
        public const String XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW = "InstanciateGeneratedParameterValuesNow";
        public const String XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        public const String XML_ATTRIBUTE_ACTIVE_ENVIRONMENT_ID = "ActiveEnvironmentId";

        public const String XML_ELEMENT_SCENARIO_SUITE = "ScenarioSuite";
        public const String XML_ELEMENT_DOCUMENT = "Document";
        public const String XML_ELEMENT_SCENARIO = "Scenario";
        public const String XML_ELEMENT_GENERATOR = "Generator";
        public const String XML_ELEMENT_ENVIRONMENT = "Environment";
        public const String XML_ELEMENT_DATABASE_CONNECTION = "DatabaseConnection";
        public const String XML_ELEMENT_DESCRIPTION = "Description";
        public const String XML_ELEMENT_NOTES = "Notes";
        public const String XML_ELEMENT_REQUIREMENTS = "Requirements";
        public const String XML_ELEMENT_NETWORK_CONNECTION = "NetworkConnection";

        public const string XML_ELEMENT_SCENARIO_SUITE_EXECUTION = "ScenarioSuiteExecution";

        /// <summary>
        /// Backing fields stay null until first read through their property; the Contains
        /// properties test them for null so checking emptiness never allocates.
        /// </summary>
        private List<ScenarioDefinition> _scenarios;

        /// <summary>
        /// Documents property
        /// </summary>
        private List<ScenarioSuiteDocument> _documents;

        private List<AlmevanProperty> _generators;

        private List<DevelopmentEnvironment> _environments;

        private List<ScenarioSuiteExecution> _scenarioSuiteExecutions;

        #region Constructor
        /// <summary>
        /// Sets the defaults a new suite gets; XmlSerializer also uses this constructor before
        /// calling ReadXml.
        /// </summary>
        public ScenarioSuiteDefinition()
        {
            this.LoopQuantity = IConfigurationDetailUtil.LOOP_QUANTITY_DEFAULT_VALUE;
            this.PercentToExecute = IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE;
            this.InstanciateGeneratedParameterValuesNow = false;
        }

        /// <summary>
        /// Deep copy: child lists hold new copies of their elements. This constructor does not
        /// chain to the parameterless one, so a null copy leaves LoopQuantity null and
        /// PercentToExecute at 0 instead of the usual defaults.
        /// </summary>
        public ScenarioSuiteDefinition(ScenarioSuiteDefinition copy)
        {
            this.CopyProperties(copy, true);
        }
        #endregion

        #region Properties
        public Int32 Id { get; set; }

        public TestElementType Type
        {
            // Fixed for this class, so a suite always reports itself as a ScenarioSuite element.
            get { return TestElementType.ScenarioSuite; }
        }

        public String Name { get; set; }

        public String Description { get; set; }

        public String Notes { get; set; }

        public String Requirements { get; set; }

        /// <summary>
        /// Documents property
        /// </summary>
        public List<ScenarioSuiteDocument> Documents 
        {
            // Creates an empty list on first read, so callers can Add without a null check;
            // setting null just makes the next read create a fresh list.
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

        public Boolean ContainsDocument
        {
            get 
            {
                // Reads the field first so that a suite with no documents reports false without
                // the getter allocating a list.
                return (this._documents != null && this.Documents.Count > 0);
            }       
        }

        public Int32 MinWaitBeforeStart { get; set; }

        public Int32 MaxWaitBeforeStart { get; set; }

        public Int32 MinWaitAfterEnd { get; set; }

        public Int32 MaxWaitAfterEnd { get; set; }

        /// <summary>
        /// Kept as a string and copied and defaulted as is; it is not parsed here.
        /// </summary>
        public String LoopQuantity { get; set; }

        public Int32 PercentToExecute { get; set; }

        public Boolean InstanciateGeneratedParameterValuesNow { get; set; }

        public List<ScenarioDefinition> Scenarios
        {
            get
            {
                if (_scenarios == null)
                {
                    _scenarios = new List<ScenarioDefinition>();
                }

                return this._scenarios;
            }

            set
            {
                this._scenarios = value;
            }
        }

        public Boolean ContainsScenario
        {
            get
            {
                return (this._scenarios != null && this.Scenarios.Count > 0);
            }
        }

        public List<AlmevanProperty> Generators
        {
            get
            {
                if (this._generators == null)
                {
                    this._generators = new List<AlmevanProperty>();
                }

                return this._generators;
            }

            set
            {
                this._generators = value;
            }
        }

        public Boolean ContainsGenerator
        {
            get
            {
                return (this._generators != null && this.Generators.Count > 0);
            }
        }

        public List<DevelopmentEnvironment> Environments
        {
            get
            {
                if (this._environments == null)
                {
                    this._environments = new List<DevelopmentEnvironment>();
                }

                return this._environments;
            }

            set
            {
                this._environments = value;
            }
        }

        public Boolean ContainsEnvironment
        {
            get
            {
                return (this._environments != null && this.Environments.Count > 0);
            }
        }

        public DevelopmentEnvironment ActiveEnvironment { get; set; }

        public List<ScenarioSuiteExecution> ScenarioSuiteExecutions
        {
            get
            {
                if (this._scenarioSuiteExecutions == null)
                {
                    this._scenarioSuiteExecutions = new List<ScenarioSuiteExecution>();
                }

                return this._scenarioSuiteExecutions;
            }

            set
            {
                this._scenarioSuiteExecutions = value;
            }
        }

        public Boolean ContainsScenarioSuiteExecution
        {
            get
            {
                // Uses only the field, so after ClearExecutionInformation sets it to null this
                // returns false.
                return this._scenarioSuiteExecutions != null && this._scenarioSuiteExecutions.Count > 0;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the first scenario whose name matches exactly, using ordinal and case-sensitive
        /// string equality; returns null when there are no scenarios or no match. Duplicate names
        /// yield the earliest in list order.
        /// </summary>
        public ScenarioDefinition GetScenario(String name)
        {
            if (!this.ContainsScenario)
            {
                return null;
            }

            return this.Scenarios.FirstOrDefault(s => s.Name == name);
        }

        /// <summary>
        /// Same lookup as GetScenario but keyed on Id; with duplicate Ids the first in list order
        /// wins.
        /// </summary>
        public ScenarioDefinition GetScenarioById(Int32 id)
        {
            if (!this.ContainsScenario)
            {
                return null;
            }

            return this.Scenarios.FirstOrDefault(p => p.Id == id);
        }

        /// <summary>
        /// Sums each scenario's own task count, e.g. scenarios reporting 3 and 2 tasks give 5;
        /// returns 0 when there are no scenarios.
        /// </summary>
        public Int32 GetTaskNumber()
        {
            Int32 taskNumber = 0;

            if (this.ContainsScenario)
            {
                foreach (ScenarioDefinition scenario in Scenarios)
                {
                    taskNumber += scenario.GetTaskNumber();
                }
            }

            return taskNumber;
        }

        /// <summary>
        /// Renumbers scenarios 0, 1, 2 in their current list order. WriteXml sorts scenarios by
        /// Sequence, so calling this after reordering the list makes the saved order match it; with
        /// recurse each scenario also renumbers its own children.
        /// </summary>
        public void ResetChildrenSequence(Boolean recurse)
        {
            for (Int32 i = 0; i < this.Scenarios.Count; i++)
            {
                this.Scenarios[i].Sequence = i;

                if (recurse == true)
                {
                    this.Scenarios[i].ResetChildrenSequence(recurse);
                }
            }
        }

        public List<BaseTaskDefinition> GetAllTaskWithLibraryFile()
        {
            List<BaseTaskDefinition> tasks = new List<BaseTaskDefinition>();

            if (this.ContainsScenario)
            {
                foreach (ScenarioDefinition scenario in this.Scenarios)
                {
                    if (scenario.ContainsAction)
                    {
                        foreach (ActionDefinition action in scenario.Actions)
                        {
                            if (action.ContainsTask)
                            {
                                // The type test runs before the cast in the same condition, so the
                                // cast happens only for tasks reporting OutboundHL7FileTask; such
                                // a task must be an OutboundMessageTaskDefinition or the cast
                                // throws. Tasks with a null or empty LibraryFilePath are left out.
                                tasks.AddRange(action.Tasks.Where(entry => entry.Type == TestElementType.OutboundHL7FileTask && !String.IsNullOrEmpty(((OutboundMessageTaskDefinition)entry).LibraryFilePath)));
                            }
                        }
                    }
                }
            }

            return tasks;
        }

        /// <summary>
        /// Clears execution data down through every scenario, then drops the suite's own execution
        /// list so it reads as empty and a later read starts a new list.
        /// </summary>
        public void ClearExecutionInformation()
        {
            if (this.ContainsScenario)
            {
                foreach (ScenarioDefinition scenario in Scenarios)
                {
                    scenario.ClearExecutionInformation();
                }
            }

            this._scenarioSuiteExecutions = null;
        }

        /// <summary>
        /// Resets every generator variable to its uninstantiated state; sequence variables also
        /// lose their current sequence value, so the next instantiation starts from scratch.
        /// </summary>
        public void ClearVariableInstantiation()
        {
            if (this.ContainsGenerator)
            {
                foreach (AlmevanProperty generator in this.Generators)
                {
                    if (generator.ContainsVariable)
                    {
                        foreach (Variable variable in generator.Variables)
                        {
                            variable.InstantiatedObject = null;

                            if (variable is ISequenceVariable)
                            {
                                (variable as ISequenceVariable).SequenceValue = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends a new empty execution to this suite and returns it so the caller fills it in; it
        /// is already in the list and will be saved by WriteXml.
        /// </summary>
        public ScenarioSuiteExecution CreateScenarioSuiteExecution()
        {
            ScenarioSuiteExecution execution = new ScenarioSuiteExecution();
            this.ScenarioSuiteExecutions.Add(execution);

            return execution;
        }

        /// <summary>
        /// Folds every execution's verdict into one status, starting from NotStarted and combining
        /// pairwise via GetStatusDisplayPriority, so the result depends only on that priority rule.
        /// With no executions the result is NotStarted.
        /// </summary>
        public ExecutionStatus GetExecutionStatus()
        {
            ExecutionStatus executionStatus = ExecutionStatus.NotStarted;

            if (this.ContainsScenarioSuiteExecution)
            {
                foreach (ScenarioSuiteExecution execution in this.ScenarioSuiteExecutions)
                {
                    executionStatus = ExecutionStatusUtil.GetStatusDisplayPriority(executionStatus, execution.Verdict);
                }
            }

            return executionStatus;
        }

        /// <summary>
        /// Collects each execution's error text in execution order, skipping null or empty ones;
        /// the list is empty when nothing failed or nothing ran.
        /// </summary>
        public List<String> GetExecutionErrors()
        {
            List<String> errors = new List<String>();

            if (this.ContainsScenarioSuiteExecution)
            {
                foreach (ScenarioSuiteExecution execution in this.ScenarioSuiteExecutions)
                {
                    if (!String.IsNullOrEmpty(execution.Error))
                    {
                        errors.Add(execution.Error);
                    }
                }
            }

            return errors;
        }

        /// <summary>
        /// Creates a new suite definition from the specified suite execution.
        /// </summary>
        public ScenarioSuiteDefinition CreateNewFromExecution(ScenarioSuiteExecution scenarioSuiteExecution)
        {
            // Builds a replay of one run. Min and Max waits are both set to the wait that run
            // used, so the new suite waits exactly that long. The name gets the run's start time
            // appended, e.g. a suite named Suite becomes Suite_ plus that time in
            // DateUtil.StandardFormat. Description, notes, documents, generators and environments
            // are not carried over, and loop and percent settings take the constructor defaults.
            ScenarioSuiteDefinition suiteDefinition = new ScenarioSuiteDefinition()
            {
                Id                          = this.Id,
                Name                        = String.Format("{0}_{1}",this.Name,scenarioSuiteExecution.StartTime.ToString(DateUtil.StandardFormat)),
                MinWaitBeforeStart          = scenarioSuiteExecution.WaitBeforeStart,
                MaxWaitBeforeStart          = scenarioSuiteExecution.WaitBeforeStart,
                MinWaitAfterEnd             = scenarioSuiteExecution.WaitAfterEnd,
                MaxWaitAfterEnd             = scenarioSuiteExecution.WaitAfterEnd
            };

            if (this.ContainsScenario)
            {
                foreach (ScenarioDefinition scenario in Scenarios)
                {
                    if (scenario.ContainsScenarioExecution)
                    {
                        // Only scenario executions whose ParentId equals this suite execution's Id
                        // belong to the run; each becomes its own scenario, so a scenario run
                        // twice in that suite run appears twice.
                        foreach (ScenarioExecution execution in scenario.ScenarioExecutions.Where(entry => entry.ParentId == scenarioSuiteExecution.Id))
                        {
                            suiteDefinition.Scenarios.Add(scenario.CreateNewFromExecution(execution));
                        }
                    }
                }
            }

            return suiteDefinition;
        }

        public List<BaseTaskDefinition> GetAllTasks()
        {
            // Does not test ContainsScenario, as the Scenarios getter returns an empty list when
            // there are none and the result is then empty.
            return this.Scenarios.SelectMany(x => x.GetAllTasks()).ToList();
        }

        /// <summary>
        /// Prune environment definitions that were partially deleted (some variable value were removed)
        /// </summary>
        public void PruneEnvironmentsInVariables()
        {
            // Hands every environment variable the suite's current environment list; ReadXml calls
            // this after loading.
            this.GetEnvironmentVariables().ForEach(x => x.PruneEnvironments(this.Environments));
        }

        /// <summary>
        /// Sets the active environment for all environment variables.
        /// </summary>
        public void SetActiveEnvironmentInVariables()
        {
            // Pushes ActiveEnvironment, which may be null, into every environment variable;
            // changing ActiveEnvironment later needs this call again to reach the variables.
            this.GetEnvironmentVariables().ForEach(x => x.ActiveEnvironment = this.ActiveEnvironment);
        }

        #region Private method
        /// <summary>
        /// When copySubElements is true each child is rebuilt through its copy constructor; when
        /// false the same child instances are shared by both suites. Children are appended with
        /// AddRange, so calling this on a suite that already has children adds to them and can
        /// duplicate entries. A null copy does nothing.
        /// </summary>
        private void CopyProperties(ScenarioSuiteDefinition copy, Boolean copySubElements)
        {
            if (copy != null)
            {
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
                // Copied by reference even in a deep copy, so it refers to the source's
                // environment object, not to one of the copies added to Environments below.
                this.ActiveEnvironment = copy.ActiveEnvironment;

                if (copy.ContainsDocument)
                {
                    this.Documents.AddRange(copy.Documents.Select(entry => copySubElements == true ? new ScenarioSuiteDocument(entry) : entry));
                }

                if (copy.ContainsScenario)
                {
                    this.Scenarios.AddRange(copy.Scenarios.Select(entry => copySubElements == true ? new ScenarioDefinition(entry) : entry));
                }

                if (copy.ContainsScenarioSuiteExecution)
                {
                    this.ScenarioSuiteExecutions.AddRange(copy.ScenarioSuiteExecutions.Select(entry => copySubElements == true ? new ScenarioSuiteExecution(entry) : entry));
                }

                if (copy.ContainsGenerator)
                {
                    this.Generators.AddRange(copy.Generators.Select(entry => copySubElements == true ? new AlmevanProperty(entry, copySubElements) : entry));
                }

                if (copy.ContainsEnvironment)
                {
                    this.Environments.AddRange(copy.Environments.Select(entry => copySubElements == true ? new DevelopmentEnvironment(entry) : entry));
                }
            }
        }

        private List<EnvironmentVariable> GetEnvironmentVariables()
        {
            // Flattens the variables of every generator and keeps only those that are
            // EnvironmentVariable instances.
            return this.Generators.SelectMany(x => x.Variables).OfType<EnvironmentVariable>().ToList();
        }
        #endregion
        #endregion

        #region IXmlSerializable
        public XmlSchema GetSchema()
        {
            // IXmlSerializable convention: no schema is supplied.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // MoveToContent skips leading whitespace, comments and the XML declaration; anything
            // but an element there is rejected with a localized InvalidFormat error.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // The whole suite is parsed by ScenarioSuiteReaderUtil, then copied in without
                // deep copying, since the temporary instance is dropped and sharing its children
                // costs nothing. Because copying appends, this expects an empty instance, as the
                // serializer provides.
                ScenarioSuiteDefinition copy = ScenarioSuiteReaderUtil.ReadScenarioSuite(reader);
                this.CopyProperties(copy, false);

                // Prune Environments in variables
                this.PruneEnvironmentsInVariables();
            }
            else
            {
                throw new ScenarioSuiteReaderException(ScenarioSuiteReaderErrorType.InvalidFormat, ResourceUtil.GetResource(Resource.ResourceManager, "lblScenarioSuite_InvalidFormat"));
            }
        }

        /// <summary>
        /// XmlWriter needs all attributes before any child element or text, so every attribute is
        /// written before the first element below.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Write Param entries
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, ScenarioSuiteDefinition.VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, this.Id.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, this.Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN_WAIT_BEFORE_START, this.MinWaitBeforeStart.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX_WAIT_BEFORE_START, this.MaxWaitBeforeStart.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN_WAIT_AFTER_END, this.MinWaitAfterEnd.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX_WAIT_AFTER_END, this.MaxWaitAfterEnd.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_PERCENT_TO_EXECUTE, this.PercentToExecute.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW, this.InstanciateGeneratedParameterValuesNow.ToString());
            // The null-conditional keeps a suite without an active environment from throwing here.
            writer.WriteAttributeString(XML_ATTRIBUTE_ACTIVE_ENVIRONMENT_ID, this.ActiveEnvironment?.Id);

            // Text elements are left out when empty, so a null and an empty description save the
            // same way.
            if (!String.IsNullOrEmpty(this.Description))
            {
                writer.WriteElementString(XML_ELEMENT_DESCRIPTION, this.Description);
            }

            if (!String.IsNullOrEmpty(this.Notes))
            {
                writer.WriteElementString(XML_ELEMENT_NOTES, this.Notes);
            }

            if (!String.IsNullOrEmpty(this.Requirements))
            {
                writer.WriteElementString(XML_ELEMENT_REQUIREMENTS, this.Requirements);
            }

            if (this.ContainsDocument)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, ScenarioSuiteDefinition.XML_ELEMENT_DOCUMENT, Documents);
            }

            if (this.ContainsScenarioSuiteExecution)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, ScenarioSuiteDefinition.XML_ELEMENT_SCENARIO_SUITE_EXECUTION, ScenarioSuiteExecutions);
            }

            if (this.ContainsScenario)
            {
                // Scenarios are written in Sequence order, not list order; see
                // ResetChildrenSequence.
                XmlUtil.WriteXmlSerializableEnumerable(writer, ScenarioSuiteDefinition.XML_ELEMENT_SCENARIO, this.Scenarios.OrderBy(p => p.Sequence));
            }

            if (this.ContainsGenerator)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, ScenarioSuiteDefinition.XML_ELEMENT_GENERATOR, this.Generators);
            }

            if (this.ContainsEnvironment)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, ScenarioSuiteDefinition.XML_ELEMENT_ENVIRONMENT, this.Environments);
            }

            // Write required database connections
            if (ApplicationContext.Instance.CommonSettings.ContainsDatabaseConnection)
            {
                foreach (DatabaseConnection databaseConnection in ApplicationContext.Instance.CommonSettings.DatabaseConnections)
                {
                    // Each later check runs only while contains is still false, so the costlier
                    // scans are skipped once a connection is known to be needed.
                    Boolean contains = (databaseConnection.Name == ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DatabaseConnectionName));

                    if (!contains && this.ContainsScenario)
                    {
                        // Inspect definition in scenario's SQLQueryTaskDefinition
                        contains = this.Scenarios.SelectMany(s => s.Actions, (s, a) => new { s, a })
                        .SelectMany(a => a.a.Tasks, (a, t) => new { a, t }).Where(a => a.t is SQLQueryTaskDefinition && (a.t as SQLQueryTaskDefinition).DatabaseConnectionName == databaseConnection.Name).Select(a => a.t).Any();
                    }

                    if (!contains && this.ContainsGenerator)
                    {
                        // Inspect definition in generator's SQLQueryVariable
                        contains = this.Generators.Any(p => p.ContainsVariable && p.Variables.Any(q => q.Type == VariableType.SQLQuery && (q as SQLQueryVariable).DatabaseConnectionName == databaseConnection.Name));
                    }

                    if (contains)
                    {
                        XmlUtil.WriteXmlSerializable<DatabaseConnection>(writer, ScenarioSuiteDefinition.XML_ELEMENT_DATABASE_CONNECTION, databaseConnection);
                    }
                }
            }

            // Write required network connections
            if (ApplicationContext.Instance.CommonSettings.NetworkConnections.Count > 0)
            {
                // Collects the connection Id of every inbound, outbound or web service task that
                // does not use the default connection; the type checks run inbound first, then
                // outbound, else web service. The list can hold duplicates, which do no harm
                // because the filter below walks the settings list, writing each matching
                // connection once.
                List<String> requiredConnectionIds = this.Scenarios.SelectMany(s => s.Actions, (s, a) => new { s, a })
                    .SelectMany(a => a.a.Tasks, (a, t) => new { a, t }).Where(a => (a.t is InboundMessageTaskDefinition && (a.t as InboundMessageTaskDefinition).UseDefaultConnection == false) ||
                        (a.t is OutboundMessageTaskDefinition && (a.t as OutboundMessageTaskDefinition).UseDefaultConnection == false) ||
                        (a.t is WebServiceTaskDefinition && (a.t as WebServiceTaskDefinition).UseDefaultConnection == false))
                    .Select(a => a.t is InboundMessageTaskDefinition ? (a.t as InboundMessageTaskDefinition).NetworkConnectionId : (a.t is OutboundMessageTaskDefinition ? (a.t as OutboundMessageTaskDefinition).NetworkConnectionId : (a.t as WebServiceTaskDefinition).NetworkConnectionId)).ToList();

                // Connections are taken from the application settings, not the suite, so one whose
                // Id is not configured there is left out without notice.
                IEnumerable<NetworkConnection> required = ApplicationContext.Instance.CommonSettings.NetworkConnections.Where(entry => requiredConnectionIds.Contains(entry.Id));

                XmlUtil.WriteXmlSerializableEnumerable(writer, ScenarioSuiteDefinition.XML_ELEMENT_NETWORK_CONNECTION, required);
            }
        }
        #endregion
    }
}
