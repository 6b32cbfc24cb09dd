/*
 * Builds an in-memory scenario suite from a v2.5 XML document by walking the nesting suite,
 * scenario, action and task, with each level's reader consuming its own element and handing child
 * elements to the reader one level down. The element readers share one shape: read attributes and
 * IsEmptyElement while on the start tag, call ReadStartElement, loop over child elements until an
 * end tag, then call ReadEndElement only for non-empty elements. Stored last-run state (verdict,
 * time, error) is turned into execution objects, and ParentId links each level's executions to an
 * execution created for the level above. Variables become suite generators, while database and
 * network connections found in the file are registered in the shared ApplicationContext settings
 * rather than kept on the suite.
 */
namespace Almevan.Test.BusinessObject
{
    using Almevan.Shared;
    using Almevan.Shared.HL7;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;
    using Almevan.Shared.Util;
    
    /// <summary>
    /// Reader for the v2.5 layout. The private task and validation readers are reached only through
    /// ReadTaskDefinition and ReadValidation, which choose one of them from the element name or the
    /// ValidationType attribute.
    /// </summary>
    public class ScenarioSuiteReader_v2_5 : IScenarioSuiteReader
    {
        #region ScenarioSuiteDefinition

        /// <summary>
        /// Unlike the other readers, this one checks NodeType without calling MoveToContent first,
        /// so the caller must already have the reader on the suite element. Otherwise it returns an
        /// empty suite and leaves the reader where it was. On success the reader ends just past the
        /// suite's end tag, or past the self-closing tag for an empty suite.
        /// </summary>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            ScenarioSuiteDefinition scenarioSuite = new ScenarioSuiteDefinition();

            if (reader.NodeType == XmlNodeType.Element)
            {
                // Must be captured before ReadStartElement: for a self-closing element that call
                // consumes the whole tag, there is no end tag, and ReadEndElement would then throw
                // an XmlException because the reader is not on an end element.
                bool isEmptyElement = reader.IsEmptyElement;

                scenarioSuite.Id = FormatUtil.TryParseInt(reader["Id"]);
                scenarioSuite.Name = reader["Name"];
                // The text is parsed as a double and the cast truncates toward zero, so a value
                // parsed as 1500.9 is stored as 1500. The same cast is applied to the other three
                // wait bounds.
                scenarioSuite.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
                scenarioSuite.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
                scenarioSuite.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
                scenarioSuite.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
                scenarioSuite.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader["InstanciateGeneratedParameterValuesNow"]);
                // The last run's time and error are taken from attributes now, because attributes
                // are no longer available once ReadStartElement has moved past the start tag. They
                // are used only if a child scenario turns out to carry executions.
                var lastExecutionTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
                var lastExecutionError = reader["LastExecutionError"];
                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    // MoveToContent skips whitespace, comments and processing instructions, so the
                    // loop ends on the suite's end tag. Each branch must move the reader past the
                    // current element; a branch that did not would see the same element again on
                    // the next pass.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == "Description")
                        {
                            // Line endings are normalized to the platform's form: "a\r\nb" first
                            // becomes "a\nb", and then every "\n" becomes Environment.NewLine.
                            // Lone "\r" characters are simply dropped.
                            scenarioSuite.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", System.Environment.NewLine);
                            // ReadElementString has already moved the reader to the next node, so
                            // continue sends control back to MoveToContent and the first test.
                            // Without it, that next node would fall into the remaining checks in
                            // the same pass, whose final else would Skip it.
                            continue;
                        }

                        if (reader.LocalName == "RelatedStories")
                        {
                            scenarioSuite.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", System.Environment.NewLine);
                            continue;
                        }

                        if (reader.LocalName == "Notes")
                        {
                            scenarioSuite.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", System.Environment.NewLine);
                            continue;
                        }

                        // The element name must equal the class name, i.e. "ScenarioDefinition";
                        // renaming the class would change which elements are recognised.
                        if (reader.LocalName == typeof(ScenarioDefinition).Name)
                        {
                            ScenarioDefinition scenario = ReadScenarioDefinition(reader);
                            scenarioSuite.Scenarios.Add(scenario);
                            // A fresh suite execution is created for every scenario that carries
                            // executions, using the suite-level last time and error. A suite with
                            // two such scenarios therefore ends up with two suite executions.
                            if (scenario.ContainsScenarioExecution)
                            {
                                var scenarioSuiteExecution = new ScenarioSuiteExecution
                                                                 {
                                                                     StartTime = lastExecutionTime,
                                                                     Error = lastExecutionError
                                                                 };

                                // Re-parents the scenario's executions under the new suite
                                // execution through its Id, so the execution tree mirrors the
                                // definition tree.
                                scenario.ScenarioExecutions.ForEach(entry => entry.ParentId = scenarioSuiteExecution.Id);
                                scenarioSuite.ScenarioSuiteExecutions.Add(scenarioSuiteExecution);
                                ScenarioSuiteExecution.SetVerdictAndError(scenarioSuite, scenarioSuiteExecution);
                            }
                        }
                        else if (reader.LocalName.Equals("MopVariable") || reader.LocalName.Equals("Variable"))
                        {
                            // Both "MopVariable" and "Variable" elements become one generator
                            // holding a single variable. The name and prefix/suffix attributes are
                            // read first, while the reader still sits on the element's start tag.
                            var generator = new Generator
                                                {
                                                    Name = reader["Name"]
                                                };

                            string prefix = reader["PrefixVariable"];
                            // A non-empty PrefixVariable wins over Prefix. For example,
                            // PrefixVariable="" with Prefix="ID-" gives "ID-". A missing attribute
                            // reads as null, which also falls back.
                            string prefixFormat = !string.IsNullOrEmpty(prefix) ? prefix : reader["Prefix"];

                            string suffix = reader["SuffixVariable"];
                            string suffixFormat = !string.IsNullOrEmpty(suffix) ? suffix : reader["Suffix"];

                            // The doubled braces produce a literal placeholder, and null parts
                            // interpolate as empty. For example, prefix "ID-" with no suffix gives
                            // "ID-{0}", while no prefix and no suffix gives just "{0}".
                            string format = $"{prefixFormat}{{0}}{suffixFormat}";

                            // A bare "{0}" adds nothing around the value, so Format is set only
                            // when a prefix or suffix is present and keeps its default otherwise.
                            if (format != "{0}")
                            {
                                generator.Format = format;
                            }

                            // This call reads the variable from the current element and is the
                            // step that moves the reader on for this branch.
                            var variable = GeneratorReaderUtil.ReadVariable(reader);
                            generator.Variables.Add(variable);

                            scenarioSuite.Generators.Add(generator);
                        }
                        else if (reader.LocalName.Equals(typeof(DatabaseConnection).Name))
                        {
                            // The connection element is read through XmlSerializer, so its layout
                            // follows DatabaseConnection's serialization attributes, not the
                            // hand-written pattern above.
                            XmlSerializer xmlSerializer = new XmlSerializer(typeof(DatabaseConnection));
                            var dbc = xmlSerializer.Deserialize(reader) as DatabaseConnection;
                            // A connection is registered only when the shared list is null or
                            // holds no entry with the same Name, so an already known connection
                            // keeps its settings and duplicates in the file are ignored after the
                            // first.
                            if (ApplicationContext.Instance.CommonSettings.DatabaseConnections == null || ApplicationContext.Instance.CommonSettings.DatabaseConnections.Where(d => d.Name == dbc.Name).Any() == false)
                            {
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(dbc.Name, dbc.DatabaseType, dbc.ConnectionString);
                            }
                            reader.Read();
                        }
                        else
                        {
                            // Unrecognised elements are skipped together with their whole subtree,
                            // which keeps the loop advancing.
                            reader.Skip();
                        }
                    }

                    // Consumes the suite's end tag; this runs only for non-empty elements,
                    // matching the IsEmptyElement check above.
                    reader.ReadEndElement();
                }
                
                // Setting sequence number given its order in his parent collection
                if (scenarioSuite.ContainsScenario)
                {
                    // Sequence is the zero-based position in document order, so three scenarios
                    // get 0, 1 and 2 regardless of their Id attributes.
                    for (int i = 0; i < scenarioSuite.Scenarios.Count; i++)
                    {
                        scenarioSuite.Scenarios[i].Sequence = i;
                    }
                }
            }

            return scenarioSuite;
        }

        #endregion
        
        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            return new ScenarioSuiteExecution();
        }

        #region ScenarioDefinition

        /// <summary>
        /// MoveToContent lets the caller start on whitespace before the element. The method has the
        /// same shape as the suite reader, one level down: its children are actions, and the stored
        /// last run becomes ScenarioExecution objects.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            ScenarioDefinition scenario = new ScenarioDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                scenario.Id = FormatUtil.TryParseInt(reader["Id"]);
                scenario.Name = reader["Name"];
                // LoopQuantity is stored as the raw attribute string without parsing; a missing
                // attribute gives null.
                scenario.LoopQuantity = reader["LoopQuantity"];
                scenario.PercentToExecute = FormatUtil.TryParseInt(reader["PercentToExecute"]);
                scenario.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
                scenario.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
                scenario.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
                scenario.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
                scenario.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader["InstanciateGeneratedParameterValuesNow"]);
                var lastExecutionTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
                var lastExecutionError = reader["LastExecutionError"];
                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    // A single else-if chain handles each element exactly once per pass, so no
                    // continue is needed here, unlike in the suite reader.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == "Description")
                        {
                            scenario.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", System.Environment.NewLine);
                        }
                        else if (reader.LocalName == "RelatedStories")
                        {
                            scenario.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", System.Environment.NewLine);
                        }
                        else if (reader.LocalName == "Notes")
                        {
                            scenario.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", System.Environment.NewLine);
                        }
                        else if (reader.LocalName == typeof(ActionDefinition).Name)
                        {
                            // The element name must be "ActionDefinition". The action reader
                            // consumes the whole element, including its end tag, before returning.
                            ActionDefinition action = ReadActionDefinition(reader);
                            scenario.Actions.Add(action);
                            // Mirrors the suite level: each action with executions yields its own
                            // scenario execution, stamped with this scenario's last time and
                            // error, and the action's executions are linked to it by ParentId.
                            if (action.ContainsActionExecution)
                            {
                                var scenarioExecution = new ScenarioExecution
                                                            {
                                                                StartTime = lastExecutionTime,
                                                                Error = lastExecutionError
                                                            };

                                action.ActionExecutions.ForEach(entry => entry.ParentId = scenarioExecution.Id);
                                scenario.ScenarioExecutions.Add(scenarioExecution);
                                ScenarioExecution.SetVerdictAndError(scenario, scenarioExecution);
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
                
                // Setting sequence number given its order in his parent collection
                if (scenario.ContainsAction)
                {
                    // Actions are numbered 0, 1, 2 … in document order.
                    for (int i = 0; i < scenario.Actions.Count; i++)
                    {
                        scenario.Actions[i].Sequence = i;
                    }
                }
            }

            return scenario;
        }

        #endregion
        
        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            return new ScenarioExecution(string.Empty);
        }

        #region ActionDefinition

        /// <summary>
        /// Reads one action. Its child task elements are named after BaseTaskDefinition and wrap
        /// the concrete task kind, which ReadTaskDefinition resolves.
        /// </summary>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            ActionDefinition action = new ActionDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                action.Id = FormatUtil.TryParseInt(reader["Id"]);
                action.Name = reader["Name"];
                action.LoopQuantity = reader["LoopQuantity"];
                action.PercentToExecute = FormatUtil.TryParseInt(reader["PercentToExecute"]);
                action.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
                action.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
                action.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
                action.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
                action.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader["InstanciateGeneratedParameterValuesNow"]);
                var lastExecutionTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
                var lastExecutionError = reader["LastExecutionError"];
                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == "Description")
                        {
                            action.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", System.Environment.NewLine);
                        }
                        else if (reader.LocalName == "RelatedStories")
                        {
                            action.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", System.Environment.NewLine);
                        }
                        else if (reader.LocalName == "Notes")
                        {
                            action.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", System.Environment.NewLine);
                        }
                        else if (reader.LocalName == typeof(BaseTaskDefinition).Name)
                        {
                            // The wrapper element name is the base class name; the concrete task
                            // type is decided inside ReadTaskDefinition from the wrapper's child
                            // element.
                            BaseTaskDefinition task = ReadTaskDefinition(reader);
                            action.Tasks.Add(task);
                            // Each task that carries executions produces one action execution
                            // using this action's last time and error, and the task's executions
                            // are re-parented onto it.
                            if (task.ContainsTaskExecution)
                            {
                                var actionExecution = new ActionExecution()
                                                          {
                                                              StartTime = lastExecutionTime,
                                                              Error = lastExecutionError
                                                          };

                                task.TaskExecutions.ForEach(entry => entry.ParentId = actionExecution.Id);
                                action.ActionExecutions.Add(actionExecution);
                                ActionExecution.SetVerdictAndError(action, actionExecution);
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
                
                // Setting sequence number given its order in his parent collection
                if (action.ContainsTask)
                {
                    // Tasks are numbered by position, starting at 0.
                    for (int i = 0; i < action.Tasks.Count; i++)
                    {
                        action.Tasks[i].Sequence = i;
                    }
                }
            }

            return action;
        }

        #endregion
        
        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            return new ActionExecution(string.Empty);
        }

        #region TaskDefinition

        /// <summary>
        /// The wrapper element supplies Id, Name and last-run time and error, while a child element
        /// decides the concrete task type. Because the concrete object exists only after that child
        /// is read, the wrapper's values are applied after the loop. Validation children can appear
        /// before or after the kind element and are collected separately.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            BaseTaskDefinition taskDefinition = null;

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                
                int id = FormatUtil.TryParseInt(reader["Id"]);
                string name = reader["Name"];
                EnumUtil.TryParse(reader["Status"], ExecutionStatus.NotStarted);
                var lastExecutionTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
                var lastExecutionError = reader["LastExecutionError"];
                // Validations are gathered here because the task they belong to may not have been
                // created yet when they are read.
                var validations = new List<Validation>();

                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each recognised kind element replaces taskDefinition, so if a wrapper
                        // holds several, only the last one read is kept.
                        if (reader.LocalName == typeof(SQLQueryTaskDefinition).Name)
                        {
                            taskDefinition = ReadQuery(reader);
                        }
                        else if (reader.LocalName == "OutboundPacket" || reader.LocalName == "NetPacket")
                        {
                            // Both "OutboundPacket" and "NetPacket" are read as outbound message
                            // tasks.
                            taskDefinition = ReadOutboundPacket(reader);
                        }
                        else if (reader.LocalName == typeof(ManualTaskDefinition).Name)
                        {
                            taskDefinition = ReadManualTask(reader);
                        }
                        else if (reader.LocalName == typeof(InboundMessageTaskDefinition).Name)
                        {
                            taskDefinition = ReadInboundPacket(reader);
                        }
                        else if (reader.LocalName == typeof(CommandLineTaskDefinition).Name)
                        {
                            taskDefinition = ReadCommandLineTask(reader);
                        }
                        else if (reader.LocalName == typeof(Validation).Name)
                        {
                            // ReadValidation picks the validation type from the element's
                            // ValidationType attribute.
                            validations.Add(ReadValidation(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // End of the element "Task" or "OutboundPacket" or "ManualTask"
                    if (taskDefinition != null)
                    {
                        // Applied only when a kind child was found; the kind readers themselves
                        // leave Id and Name unset.
                        taskDefinition.Id = id;
                        taskDefinition.Name = name;
                        // An empty list is stored as null, so a task without Validation children
                        // has Validations == null rather than an empty list.
                        taskDefinition.Validations = validations.Any() ? validations : null;

                        // The kind readers add at most one execution, and only for a stored
                        // verdict other than NotStarted, so index 0 is that execution. The
                        // wrapper's last time and error are copied onto it.
                        if (taskDefinition.ContainsTaskExecution)
                        {
                            taskDefinition.TaskExecutions[0].StartTime = lastExecutionTime;
                            taskDefinition.TaskExecutions[0].Error = lastExecutionError;
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            // Returns null when the wrapper is self-closing or holds no recognised kind element.
            return taskDefinition;
        }

        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            return new ManualTaskExecution(string.Empty);
        }

        #endregion

        #region Validation

        /// <summary>
        /// The attribute value "Default" bypasses parsing, so validationType stays
        /// MessageComparison and such elements are read as message comparisons. Any other value
        /// goes through EnumUtil.TryParse with MessageComparison as the fallback. The switch then
        /// hands the element to the matching reader, which consumes it.
        /// </summary>
        public Validation ReadValidation(XmlReader reader)
        {
            ValidationType validationType = ValidationType.MessageComparison;
            
            if (reader["ValidationType"] != "Default")
            {
                validationType = EnumUtil.TryParse(reader["ValidationType"], ValidationType.MessageComparison);
            }

            switch (validationType)
            {
                case ValidationType.HL7:
                    return ReadHL7Validation(reader);
                case ValidationType.MessageComparison:
                    return ReadMessageComparisonValidation(reader);
                case ValidationType.MessageConformance:
                    return ReadMessageConformanceValidation(reader);
                case ValidationType.Default:
                    return ReadDefaultValidation(reader);
                default:
                    return ReadDefaultValidation(reader);
            }

        }

        #endregion

        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            return new ScenarioSuiteDocument();
        }

        /// <summary>
        /// Reads an SQL query task: the connection settings come from attributes and the query text
        /// from the "SQLQuery" child. The stored verdict becomes an execution only if it differs
        /// from NotStarted.
        /// </summary>
        private SQLQueryTaskDefinition ReadQuery(XmlReader reader)
        {
            SQLQueryTaskDefinition taskDefinition = new SQLQueryTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                
                taskDefinition.DatabaseConnectionName = reader["DatabaseConnectionName"];
                taskDefinition.UseDefaultConnection = FormatUtil.TryParseBool(reader["UseDefaultConnection"]);
                // The verdict is read before ReadStartElement because it is an attribute of the
                // start tag; it is used only after the children have been read.
                ExecutionStatus verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);
                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == "SQLQuery")
                        {
                            // The query text goes through the v3.4 reader's static helper, so both
                            // formats prepare variables inside queries in the same way.
                            taskDefinition.SQLQuery = ScenarioSuiteReader_v3_4.SurroundVariableWithQuotes(reader.ReadElementString());
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // _reader contains the status of the last exection so making it fake a new instance sets NotStarted
                if (verdict != ExecutionStatus.NotStarted)
                {
                    // For example, any parsed verdict other than NotStarted yields exactly one
                    // execution carrying it, while a missing or NotStarted verdict leaves
                    // TaskExecutions untouched.
                    taskDefinition.TaskExecutions.Add(new SQLQueryTaskExecution 
                    { 
                        Verdict = verdict, 
                    });
                }
            }

            return taskDefinition;
        }

        /// <summary>
        /// Reads an outbound message task. The connection comes from attributes, the packet from
        /// the "Packet" child, and the last call's output from "CallResult"; that output is kept
        /// only on the execution created for a stored verdict.
        /// </summary>
        private OutboundMessageTaskDefinition ReadOutboundPacket(XmlReader reader)
        {
            OutboundMessageTaskDefinition taskDefinition = new OutboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                string host = reader["Host"];
                int port = FormatUtil.TryParseInt(reader["Port"]);
                double connectionTimeout = FormatUtil.TryParseDouble(reader["ConnectionTimeout"]);

                // UseDefaultConnection for versions < 5
                taskDefinition.UseDefaultConnection = !string.IsNullOrEmpty(reader["UseDefaultConnection"]) ? FormatUtil.TryParseBool(reader["UseDefaultConnection"]) : string.IsNullOrEmpty(host) && port == 0;

                // When the attribute is absent, the default connection is chosen exactly when Host
                // is empty and Port parses to 0. Otherwise a named network connection is looked up
                // or created in the shared settings and only its Id is kept on the task.
                if (taskDefinition.UseDefaultConnection == false)
                {
                    taskDefinition.NetworkConnectionId = ApplicationContext.Instance.CommonSettings.CreateNetworkConnectionIfNotExists(host, port, connectionTimeout).Id;
                }

                taskDefinition.UseXmlFormat = FormatUtil.TryParseBool(reader["UseXmlFormat"]);
                taskDefinition.UseFile = FormatUtil.TryParseBool(reader["UseFile"]);
                taskDefinition.SpecificationId = reader["SpecificationId"];
                taskDefinition.FilePath = reader["FilePath"];
                taskDefinition.LibraryFilePath = reader["LibraryFilePath"];

                // Stays empty when there is no "CallResult" child, so an execution created from
                // the verdict then has an empty Result.
                string result = string.Empty;
                ExecutionStatus verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == "Packet")
                        {
                            // The packet text is stored as read, without the line-ending
                            // normalization applied to descriptions.
                            taskDefinition.Packet = reader.ReadElementString();
                        }
                        else if (reader.LocalName == "CallResult")
                        {
                            result = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // End of the element "OutboundPacket"
                    reader.ReadEndElement();
                }

                // _reader contains the status of the last exection so making it fake a new instance return taskDefinition sets NotStarted
                if (verdict != ExecutionStatus.NotStarted)
                {
                    // The execution carries both the stored verdict and the text of the last call
                    // result.
                    taskDefinition.TaskExecutions.Add(new OutboundMessageTaskExecution
                                                          {
                                                              Verdict = verdict, 
                                                              Result = result
                                                          });
                }
            }

            return taskDefinition;
        }

        /// <summary>
        /// Manual tasks are always given the CheckList validation type; only the "Description"
        /// child and the Verdict attribute are read.
        /// </summary>
        private ManualTaskDefinition ReadManualTask(XmlReader reader)
        {
            ManualTaskDefinition taskDefinition = new ManualTaskDefinition()
            {
                ValidationType = ValidationType.CheckList
            };

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                ExecutionStatus verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == "Description")
                        {
                            // Stored as read, without the line-ending normalization used for
                            // scenario and action descriptions.
                            taskDefinition.Description = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
                
                // _reader contains the status of the last exection so making it fake a new instance return taskDefinition sets NotStarted
                if (verdict != ExecutionStatus.NotStarted)
                {
                    taskDefinition.TaskExecutions.Add(new ManualTaskExecution
                                                          {
                                                              Verdict = verdict
                                                          });
                }
            }

            return taskDefinition;
        }

        /// <summary>
        /// Reads an inbound message task. The receiver type is fixed to MLLPr2 for both the
        /// definition and any execution created, whatever the file contains.
        /// </summary>
        private InboundMessageTaskDefinition ReadInboundPacket(XmlReader reader)
        {
            InboundMessageTaskDefinition taskDefinition = new InboundMessageTaskDefinition();

            // Besides being on an element, the reader must be on one named "InboundPacket" or
            // "InboundMessageTaskDefinition"; otherwise a default definition is returned and the
            // reader is not moved.
            if (reader.MoveToContent() == XmlNodeType.Element && (reader.LocalName.Equals("InboundPacket") || reader.LocalName.Equals(typeof(InboundMessageTaskDefinition).Name)))
            {
                bool isEmptyElement = reader.IsEmptyElement;

                string host = reader["Host"];
                int port = FormatUtil.TryParseInt(reader["Port"]);
                double connectionTimeout = FormatUtil.TryParseDouble(reader["ConnectionTimeout"]);

                // There is no explicit UseDefaultConnection attribute here, unlike the outbound
                // reader. For example, an empty Host with Port parsed as 0 selects the default
                // connection, while a Host with a non-zero Port creates or reuses a named network
                // connection and stores its Id.
                taskDefinition.UseDefaultConnection = string.IsNullOrEmpty(host) && port == 0;
                if (taskDefinition.UseDefaultConnection == false)
                {
                    taskDefinition.NetworkConnectionId = ApplicationContext.Instance.CommonSettings.CreateNetworkConnectionIfNotExists(host, port, connectionTimeout).Id;
                }

                string receivedPacket = string.Empty;
                string returnedPacket = string.Empty;
                ExecutionStatus verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);
                taskDefinition.ReceiverType = ReceiverType.MLLPr2;

                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The received and returned messages are kept only on the execution built
                        // from the verdict; the definition itself does not store them.
                        if (reader.LocalName == "ReceivedMessage")
                        {
                            receivedPacket = reader.ReadElementString();
                        }
                        else if (reader.LocalName == "ReturnedMessage")
                        {
                            returnedPacket = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // _reader contains the status of the last exection so making it fake a new instance return taskDefinition sets NotStarted
                if (verdict != ExecutionStatus.NotStarted)
                {
                    // The received message becomes the execution's Result, and the reply becomes
                    // ReturnedMessage.
                    taskDefinition.TaskExecutions.Add(new InboundMessageTaskExecution
                    {
                        Verdict = verdict,
                        Result = receivedPacket,
                        ReturnedMessage = returnedPacket,
                        ReceiverType = ReceiverType.MLLPr2
                    });
                }
            }

            return taskDefinition;
        }

        /// <summary>
        /// Only attributes are used; every child element is skipped. FilePath and Parameters are
        /// stored as raw strings, null when missing.
        /// </summary>
        private CommandLineTaskDefinition ReadCommandLineTask(XmlReader reader)
        {
            CommandLineTaskDefinition taskDefinition = new CommandLineTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                taskDefinition.FilePath = reader["FilePath"];
                taskDefinition.Parameters = reader["Parameters"];
                ExecutionStatus verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }

                // _reader contains the status of the last exection so making it fake a new instance return taskDefinition sets NotStarted
                if (verdict != ExecutionStatus.NotStarted)
                {
                    taskDefinition.TaskExecutions.Add(new CommandLineTaskExecution
                    {
                        Verdict = verdict
                    });
                }
            }

            return taskDefinition;
        }

        /// <summary>
        /// Used for ValidationType values that are not otherwise handled. Key and Value come from
        /// attributes, and children are ignored.
        /// </summary>
        private BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            BasicValidation validation = new BasicValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                
                validation.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
                // XmlReader's indexer returns null for a missing attribute, so Key and Value fall
                // back to an empty string and are never null.
                validation.Key = reader["Key"] != null ? reader["Key"] : string.Empty;
                // A missing or unparsable Operator falls back to MustContain, as passed to
                // EnumUtil.TryParse.
                validation.Operator = EnumUtil.TryParse(reader["Operator"], ValidationOperationType.MustContain);
                validation.Value = reader["Value"] != null ? reader["Value"] : string.Empty;

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return validation;
        }

        /// <summary>
        /// The outer Validation element supplies Enabled and the compared value, while a nested
        /// "HL7Validation" child supplies the location in the message. Both feed one HL7Validation
        /// object.
        /// </summary>
        private HL7Validation ReadHL7Validation(XmlReader reader)
        {
            HL7Validation validation = new HL7Validation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                validation.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
                // Read from the outer element now, because it is no longer reachable once
                // ReadStartElement moves into the children; it is passed to the nested reader,
                // which stores it as RightCriteria.
                string rightCriteria = reader["Value"];

                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == "HL7Validation")
                        {
                            // Each "HL7Validation" child fills the same object, so with several
                            // children the values of the last one read remain.
                            ReadHL7Validation(reader, validation, rightCriteria);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // End of the element "Validation"
                    reader.ReadEndElement();
                }
            }

            return validation;
        }

        private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            MessageComparisonValidation validation = new MessageComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                validation.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
                // A missing Value attribute leaves ExpectedMessage null; unlike the default
                // validation, it is not replaced with an empty string.
                validation.ExpectedMessage = reader["Value"];

                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return validation;
        }

        /// <summary>
        /// Only the Enabled flag is read; any child elements are skipped.
        /// </summary>
        private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            MessageConformanceValidation validation = new MessageConformanceValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                validation.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);

                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return validation;
        }

        /// <summary>
        /// This overload fills the object passed in instead of returning one. It reads the segment,
        /// the field and component indexes, and the filter settings from the nested element's
        /// attributes, and always overwrites RightCriteria with the value taken from the outer
        /// element.
        /// </summary>
        private void ReadHL7Validation(XmlReader reader, HL7Validation validation, string rightCriteria)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                validation.Segment = reader["Segment"];
                validation.Field = FormatUtil.TryParseInt(reader["Field"]);
                validation.FieldRepetition = FormatUtil.TryParseInt(reader["FieldRepetition"]);
                validation.Component = FormatUtil.TryParseInt(reader["Component"]);
                validation.SubComponent = FormatUtil.TryParseInt(reader["SubComponent"]);
                // The fallbacks passed in are Is for IsType, Like for OperationType and And for
                // OperatorType; they apply when an attribute is missing or does not parse.
                validation.IsType = EnumUtil.TryParse(reader["IsType"], FilterIsType.Is);
                validation.OperationType = EnumUtil.TryParse(reader["OperationType"], FilterOperationType.Like);
                validation.RightCriteria = rightCriteria;
                validation.OperatorType = EnumUtil.TryParse(reader["OperatorType"], OperatorType.And);
                // The parenthesis attributes are kept as raw strings, null when absent, so
                // grouping is taken as written in the file.
                validation.OpeningParentheses = reader["OpeningParentheses"];
                validation.ClosingParentheses = reader["ClosingParentheses"];

                reader.ReadStartElement();
                
                if (isEmptyElement == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    // End of the element "HL7Validation"
                    reader.ReadEndElement();
                }
            }
        }
    }
}
