/*
 * Turns a scenario suite XML document into an object tree by walking an XmlReader forward once.
 * The suite reader reads its attributes and passes each child element to the scenario reader,
 * which passes actions to the action reader, which passes tasks to the task reader, which in turn
 * picks a task-specific reader and the validation readers. Each reader captures IsEmptyElement and
 * its attributes before ReadStartElement, loops over child elements with MoveToContent, skips
 * unknown ones and consumes its own end tag, so each call leaves the reader just past the element
 * it was given. Stored run data (verdict, last execution time and error) becomes execution objects
 * linked upward through ParentId. Database and network connections found in the suite are
 * registered in the shared ApplicationContext settings as a side effect of reading.
 */
using System;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Almevan.Shared;
using Almevan.Shared.HL7;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Represents a reader for ScenarioSuiteDefinition and ScenarioSuiteExecution
    /// </summary>
    public class ScenarioSuiteReader_v3_2 : IScenarioSuiteReader
    {
        // attributes
        public const string XML_ATTRIBUTE_ID = "Id";
        /// <summary>
        /// Each attribute constant is looked up through the XmlReader indexer on the current
        /// element, which matches the name exactly and case-sensitively and yields null when the
        /// attribute is absent; the readers below pass that null to the FormatUtil, EnumUtil and
        /// DateUtil parsers or assign it directly, so an absent string attribute reaches the
        /// property as null.
        /// </summary>
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_MIN_WAIT_BEFORE_START = "MinWaitBeforeStart";
        public const string XML_ATTRIBUTE_MAX_WAIT_BEFORE_START = "MaxWaitBeforeStart";
        public const string XML_ATTRIBUTE_MIN_WAIT_AFTER_END = "MinWaitAfterEnd";
        public const string XML_ATTRIBUTE_MAX_WAIT_AFTER_END = "MaxWaitAfterEnd";
        public const string XML_ATTRIBUTE_STATUS = "Status";
        public const string XML_ATTRIBUTE_LAST_EXECUTION_TIME = "LastExecutionTime";
        public const string XML_ATTRIBUTE_LAST_EXECUTION_ERROR = "LastExecutionError";
        public const string XML_ATTRIBUTE_LOOP_QUANTITY = "LoopQuantity";
        public const string XML_ATTRIBUTE_PERCENT_TO_EXECUTE = "PercentToExecute";
        /// <summary>
        /// The constant name and the attribute text differ; only the string value matters when
        /// reading, so renaming the constant is harmless, while changing the string stops existing
        /// files from supplying this attribute.
        /// </summary>
        public const string XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW = "InstanciateGeneratedParameterValuesNow";
        public const string XML_ATTRIBUTE_VERDICT = "Verdict";
        public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";
        public const string XML_ATTRIBUTE_LIBRARY_FILE_PATH = "LibraryFilePath";
        public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
        public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string XML_ATTRIBUTE_CONNECTION_ATTEMPTS = "ConnectionAttempts";
        public const string XML_ATTRIBUTE_USE_XML_FORMAT = "UseXmlFormat";
        public const string XML_ATTRIBUTE_USE_FILE = "UseFile";
        public const string XML_ATTRIBUTE_SPECIFICATION_ID = "SpecificationId";
        public const string XML_ATTRIBUTE_SEGMENT_DELIMITER = "SegmentDelimiter";
        public const string XML_ATTRIBUTE_PARAMETERS = "Parameters";
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_KEY = "Key";
        public const string XML_ATTRIBUTE_OPERATOR = "Operator";
        public const string XML_ATTRIBUTE_VALUE = "Value";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_FIELD_REPETITION = "FieldRepetition";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_IS_TYPE = "IsType";
        public const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        public const string XML_ATTRIBUTE_RIGHT_CRITERIA = "RightCriteria";
        public const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        public const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        public const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";
        /// <summary>
        /// The same text is also used as an element name below, and ReadMessageComparisonValidation
        /// reads both the attribute and the element form.
        /// </summary>
        public const string XML_ATTRIBUTE_EXPECTED_MESSAGE = "ExpectedMessage";
        public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";
        public const string XML_ATTRIBUTE_COMMENT = "Comment";
        public const string XML_ATTRIBUTE_LOGS_FILE_PATH = "LogsFilePath";
        public const string XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT = "ListenToMessageCount";
        public const string XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT = "ListenUntilTimeout";
        public const string XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT = "ExpectedMessageCount";
        public const string XML_ATTRIBUTE_HL7_FILE_READER_TYPE = "HL7FileReaderType";
        public const string XML_ATTRIBUTE_DIRECTORY_PATH = "DirectoryPath";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        public const string XML_ATTRIBUTE_RECURSIVE_SEARCH = "RecursiveSearch";
        public const string XML_ATTRIBUTE_FILENAME_PATTERN = "FilenamePattern";
        public const string XML_ATTRIBUTE_USE_REGEX = "UseRegex";
        public const string XML_ATTRIBUTE_USERNAME = "Username";
        public const string XML_ATTRIBUTE_PASSWORD = "Password";
        public const string XML_ATTRIBUTE_TIMEOUT = "Timeout";
        public const string XML_ATTRIBUTE_LOGS_FILE_APPEND = "LogsFileAppend";
        public const string XML_ATTRIBUTE_PURGE_PENDING_MESSAGES = "PurgePendingMessages";

        // tags
        public const string XML_ELEMENT_SCENARIO = "Scenario";
        /// <summary>
        /// Element constants are compared with reader.LocalName using ordinal string equality, so a
        /// namespace prefix on an element is ignored but the letter case must match exactly.
        /// </summary>
        public const string XML_ELEMENT_ACTION = "Action";
        public const string XML_ELEMENT_TASK = "Task";
        public const string XML_ELEMENT_OUTBOUND_PACKET = "OutboundPacket";
        public const string XML_ELEMENT_QUERY = "Query";
        public const string XML_ELEMENT_MANUAL_TASK = "ManualTask";
        public const string XML_ELEMENT_INBOUND_PACKET = "InboundPacket";
        public const string XML_ELEMENT_COMMAND_LINE_TASK = "CommandLineTask";
        public const string XML_ELEMENT_HL7_FILE_READER_TASK = "HL7FileReaderTask";
        public const string XML_ELEMENT_VALIDATION = "Validation";
        public const string XML_ELEMENT_HL7_VALIDATION = "HL7Validation";
        public const string XML_ELEMENT_DATABASE_CONNECTION = "DatabaseConnection";
        public const string XML_ELEMENT_DESCRIPTION = "Description";
        public const string XML_ELEMENT_NOTES = "Notes";
        public const string XML_ELEMENT_RELATED_STORIES = "RelatedStories";
        public const string XML_ELEMENT_SQL_QUERY = "SQLQuery";
        public const string XML_ELEMENT_QUERY_RESULT_DATA_SET = "QueryResultDataSet";
        public const string XML_ELEMENT_PACKET = "Packet";
        public const string XML_ELEMENT_CALL_RESULT = "CallResult";
        public const string XML_ELEMENT_RECEIVED_MESSAGE = "ReceivedMessage";
        public const string XML_ELEMENT_RETURNED_MESSAGE = "ReturnedMessage";
        public const string XML_ELEMENT_NETWORK_CONNECTION = "NetworkConnection";
        public const string XML_ELEMENT_EXPECTED_MESSAGE = "ExpectedMessage";
        public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER = "HL7MessageComparisonFilter";
        public const string XML_ELEMENT_GENERATOR = "Generator";
        public const string XML_ELEMENT_MESSAGE = "Message";

        #region Scenario suite

        /// <summary>
        /// <para>Creates and returns a scenario suite.</para>
        /// </summary>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            // A definition object is always returned, even when the reader is not on an element,
            // in which case it keeps only the values its constructor sets.
            ScenarioSuiteDefinition scenarioSuiteDefinition = new ScenarioSuiteDefinition();

            // Unlike the nested readers this method does not call MoveToContent first, so the
            // caller must already have positioned the reader on the suite element; on whitespace
            // or a declaration the whole body is skipped and nothing is consumed.
            if (reader.NodeType == XmlNodeType.Element)
            {
                // IsEmptyElement must be captured now: after ReadStartElement the reader sits on
                // the next node, and a self-closing element has no end tag, so calling
                // ReadEndElement for it would consume the parent's end tag or throw.
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                scenarioSuiteDefinition.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                scenarioSuiteDefinition.Name = reader[XML_ATTRIBUTE_NAME];
                // Wait values are parsed as double and then truncated toward zero by the cast, so
                // a stored value that parses to 2.7 becomes 2 and one that parses to -0.5 becomes
                // 0; the other three wait attributes here and in the scenario and action readers
                // follow the same pattern.
                scenarioSuiteDefinition.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                scenarioSuiteDefinition.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                scenarioSuiteDefinition.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                scenarioSuiteDefinition.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                scenarioSuiteDefinition.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);
                // Created lazily, at most once per suite, when the first scenario carrying
                // execution data is read; it stays null if no scenario has any, and then no suite
                // execution is recorded.
                ScenarioSuiteExecution scenarioSuiteExecution = null;

                // The last execution time and error are read now because the attributes are no
                // longer reachable once ReadStartElement moves past the start tag; they are used
                // only if a suite execution is created later.
                var lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
                var lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                // Consumes the start tag, or the whole element if it is self-closing, and moves to
                // the first child node; every attribute read must happen before this call.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // MoveToContent skips whitespace, comments and processing instructions, so
                        // the loop sees only child elements and stops at the suite's end tag. Each
                        // branch must consume its whole child element, otherwise the next
                        // iteration would see the same element again and never advance.
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // Line breaks are normalized by dropping every carriage return and
                            // then turning each line feed into Environment.NewLine; for example
                            // a\r\nb becomes a\nb and then a, Environment.NewLine, b, while a lone
                            // \r simply disappears. Related stories and notes below get the same
                            // treatment.
                            scenarioSuiteDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            // RelatedStories text is stored in the Requirements property.
                            scenarioSuiteDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            scenarioSuiteDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO)
                        {
                            // ReadScenarioDefinition consumes the whole Scenario element including
                            // its end tag, leaving the reader on the next sibling for this loop.
                            ScenarioDefinition scenario = this.ReadScenarioDefinition(reader);
                            scenarioSuiteDefinition.Scenarios.Add(scenario);

                            // Only scenarios that came back with execution data cause the suite to
                            // get an execution record.
                            if (scenario.ContainsScenarioExecution)
                            {
                                if (scenarioSuiteExecution == null)
                                {
                                    // The suite execution takes its start time and error from the
                                    // suite element's attributes read before ReadStartElement, and
                                    // is added to the suite's list once; later scenarios with
                                    // results reuse it.
                                    scenarioSuiteExecution = new ScenarioSuiteExecution {StartTime = lastExecutionTime, Error = lastExecutionError};
                                    scenarioSuiteDefinition.ScenarioSuiteExecutions.Add(scenarioSuiteExecution);
                                }
                                // Every execution of this scenario is linked to the single suite
                                // execution through ParentId, so all scenarios with results share
                                // the same parent regardless of their order in the file.
                                scenario.ScenarioExecutions.ForEach(entry => entry.ParentId = scenarioSuiteExecution.Id);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // The loop relies on Generator.ReadXml consuming the entire Generator
                            // element; if it stopped inside, the next iteration would start on one
                            // of its children.
                            var generator = new Generator();
                            generator.ReadXml(reader);
                            scenarioSuiteDefinition.Generators.Add(generator);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            var databaseConnection = new DatabaseConnection();
                            // Reading the connection changes no settings by itself. It is then
                            // registered only when the shared settings hold no collection yet or
                            // hold no connection with the same Name, compared ordinally and
                            // case-sensitively; an existing connection with that name stays
                            // unchanged and the one from the file is dropped.
                            databaseConnection.ReadXml(reader);

                            // Ref #29987 - prevent overwriting current default DB connection
                            // If DB connection already exists then do not insert new connection
                            if (ApplicationContext.Instance.CommonSettings.DatabaseConnections == null || ApplicationContext.Instance.CommonSettings.DatabaseConnections.Any(p => p.Name == databaseConnection.Name) == false)
                            {
                                //add the DB connection to the collection of database connections
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(databaseConnection.Name, databaseConnection.DatabaseType, databaseConnection.ConnectionString);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_NETWORK_CONNECTION)
                        {
                            var networkConnection = new NetworkConnection();
                            // As with generators, the loop depends on ReadXml consuming the whole
                            // NetworkConnection element.
                            networkConnection.ReadXml(reader);

                            // Unlike database connections, network connections from the file go
                            // through AddOrReplaceNetworkConnection, so reading a suite can change
                            // the shared network settings seen by the rest of the application.
                            ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(networkConnection);
                        }
                        else
                        {
                            // Unknown child elements are skipped together with their whole
                            // subtree, so elements this reader does not handle do not stop the
                            // read.
                            reader.Skip();
                        }
                    }

                    // Consumes the suite's own end tag; it runs only for non-empty elements
                    // because a self-closing element has none.
                    reader.ReadEndElement();
                }

                if (scenarioSuiteExecution != null)
                {
                    // Runs once, after every scenario has been added, so SetVerdictAndError
                    // receives the full scenario list together with the shared execution.
                    ScenarioSuiteExecution.SetVerdictAndError(scenarioSuiteDefinition, scenarioSuiteExecution);
                }

                if (scenarioSuiteDefinition.ContainsScenario)
                {
                    // set scenario sequence
                    for (int i = 0; i < scenarioSuiteDefinition.Scenarios.Count; i++)
                    {
                        // Sequence is the zero-based position in document order among the
                        // scenarios read: three Scenario elements get 0, 1 and 2, and elements
                        // skipped as unknown take no slot.
                        scenarioSuiteDefinition.Scenarios[i].Sequence = i;
                    }
                }
            }

            return scenarioSuiteDefinition;
        }

        /// <summary>
        /// <para>Creates and returns a scenario suite execution.</para>
        /// </summary>
        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            return new ScenarioSuiteExecution();
        }

        #endregion

        #region Scenario

        /// <summary>
        /// Creates and returns scenario definition.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            // As with the suite, a definition is returned even when the reader is not on an
            // element.
            ScenarioDefinition scenarioDefinition = new ScenarioDefinition();
            
            // MoveToContent first skips whitespace or comments, so the caller may hand over a
            // position just before the Scenario element.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                scenarioDefinition.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                // Attributes are read in the same way as for the suite: integer Id, raw Name,
                // truncated doubles for the waits and a boolean for instantiating generated
                // values.
                scenarioDefinition.Name = reader[XML_ATTRIBUTE_NAME];
                // LoopQuantity is kept as the raw attribute string, not parsed, while
                // PercentToExecute is parsed as an integer.
                scenarioDefinition.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                scenarioDefinition.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE]);
                scenarioDefinition.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                scenarioDefinition.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                scenarioDefinition.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                scenarioDefinition.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                scenarioDefinition.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

                // Read before ReadStartElement for the same reason as in the suite reader; these
                // values become the start time and error of any scenario execution created below.
                var lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
                var lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            scenarioDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            scenarioDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            scenarioDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION)
                        {
                            // ReadActionDefinition consumes the whole Action element and returns
                            // it with its own ActionExecutions already built from its tasks.
                            ActionDefinition action = this.ReadActionDefinition(reader);
                            scenarioDefinition.Actions.Add(action);
                            // A new ScenarioExecution is created for each action that has
                            // execution data, so a scenario with two such actions ends up with two
                            // scenario executions, each the parent of only that action's
                            // executions.
                            if (action.ContainsActionExecution)
                            {
                                var scenarioExecution = new ScenarioExecution { StartTime = lastExecutionTime, Error = lastExecutionError };
                                // ParentId links are set from scenarioExecution.Id right after
                                // construction and before the execution is added to the list.
                                action.ActionExecutions.ForEach(entry => entry.ParentId = scenarioExecution.Id);
                                scenarioDefinition.ScenarioExecutions.Add(scenarioExecution);
                                // SetVerdictAndError is called right after each such action is
                                // added, so each call sees only the actions read so far; the call
                                // after the last one sees them all.
                                ScenarioExecution.SetVerdictAndError(scenarioDefinition, scenarioExecution);
                            } 
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the Scenario end tag so the suite loop resumes at the next sibling.
                    reader.ReadEndElement();
                }

                if (scenarioDefinition.ContainsAction)
                {
                    // set action sequence
                    for (int i = 0; i < scenarioDefinition.Actions.Count; i++)
                    {
                        // Actions are numbered from zero in document order, only after all of them
                        // have been read.
                        scenarioDefinition.Actions[i].Sequence = i;
                    }
                }
            }

            return scenarioDefinition;
        }

        /// <summary>
        /// Creates and returns scenario execution.
        /// </summary>
        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            return new ScenarioExecution(string.Empty);
        }
                
        #endregion Scenario

        #region Action

        /// <summary>
        /// Creates and returns action definition.
        /// </summary>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            ActionDefinition actionDefinition = new ActionDefinition();

            // Called with the reader on an Action element; MoveToContent makes it tolerant of
            // leading whitespace or comments.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                actionDefinition.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                // Attribute parsing mirrors the scenario reader: the same names, integer parsing
                // for Id and PercentToExecute, a raw string for LoopQuantity and truncated doubles
                // for the four wait values.
                actionDefinition.Name = reader[XML_ATTRIBUTE_NAME];
                actionDefinition.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                actionDefinition.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE]);
                actionDefinition.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                actionDefinition.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                actionDefinition.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                actionDefinition.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                actionDefinition.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

                // The stored time and error are kept for any action execution created below.
                var lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
                var lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            actionDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            actionDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            actionDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_TASK)
                        {
                            // ReadTaskDefinition consumes the whole Task element and returns a
                            // concrete task type chosen by its child element.
                            BaseTaskDefinition task = this.ReadTaskDefinition(reader);
                            actionDefinition.Tasks.Add(task);
                            // Each task with a recorded result gets its own ActionExecution,
                            // stamped with the action's stored time and error and made the parent
                            // of that task's executions.
                            if (task.ContainsTaskExecution)
                            {
                                var actionExecution = new ActionExecution { StartTime = lastExecutionTime, Error = lastExecutionError };
                                task.TaskExecutions.ForEach(entry => entry.ParentId = actionExecution.Id);
                                actionDefinition.ActionExecutions.Add(actionExecution);
                                // As in the scenario reader, the verdict is set after each such
                                // task using the tasks read so far.
                                ActionExecution.SetVerdictAndError(actionDefinition, actionExecution);
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                if (actionDefinition.ContainsTask)
                {
                    // set task sequence
                    for (int i = 0; i < actionDefinition.Tasks.Count; i++)
                    {
                        // Tasks are numbered from zero in the order they appear.
                        actionDefinition.Tasks[i].Sequence = i;
                    }
                }
            }

            return actionDefinition;
        }
        
        /// <summary>
        /// Creates and returns action execution.
        /// </summary>
        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            return new ActionExecution(string.Empty);
        }
        
        #endregion Action

        #region Task

        /// <summary>
        /// Creates and returns task definition.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            // Stays null until a recognized task child is read; if none is found, null is returned
            // and none of the attributes collected below are applied.
            BaseTaskDefinition taskDefinition = null;

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                int id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                // The common task attributes are held in locals because the concrete task object
                // does not exist until a child element is read; they are copied onto it after the
                // loop.
                string name = reader[XML_ATTRIBUTE_NAME];
                var status = EnumUtil.TryParse(reader[XML_ATTRIBUTE_STATUS], ExecutionStatus.NotStarted);
                DateTime lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
                string lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];
                // Here the wait values go through TryParseInt rather than the truncated-double
                // path used for suites, scenarios and actions.
                var minWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                var maxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                var minWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                var maxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);

                // Validations are gathered in document order and may appear before or after the
                // task child element.
                List<Validation> validations = new List<Validation>();

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // If several task-type children are present, each is read in turn and the
                        // last one replaces the earlier ones.
                        if (reader.LocalName == XML_ELEMENT_QUERY)
                        {
                            taskDefinition = this.ReadQuery(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_OUTBOUND_PACKET)
                        {
                            taskDefinition = this.ReadOutboundPacket(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_MANUAL_TASK)
                        {
                            taskDefinition = this.ReadManualTask(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_INBOUND_PACKET)
                        {
                            taskDefinition = this.ReadInboundPacket(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_COMMAND_LINE_TASK)
                        {
                            taskDefinition = this.ReadCommandLineTask(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_FILE_READER_TASK)
                        {
                            taskDefinition = this.ReadHL7FileReaderTask(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_VALIDATION)
                        {
                            // ReadValidation is called while the reader is still on the Validation
                            // element so it can read the Type attribute before choosing a reader.
                            validations.Add(this.ReadValidation(reader));
                        }

                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                if (taskDefinition != null)
                {
                    // The common values are copied only after the specific reader has finished, so
                    // they override any value that reader gave to these same properties.
                    taskDefinition.Id = id;
                    taskDefinition.Name = name;
                    taskDefinition.MinWaitBeforeStart = minWaitBeforeStart;
                    taskDefinition.MaxWaitBeforeStart = maxWaitBeforeStart;
                    taskDefinition.MinWaitAfterEnd = minWaitAfterEnd;
                    taskDefinition.MaxWaitAfterEnd = maxWaitAfterEnd;
                    // An empty validation list is stored as null rather than as an empty list.
                    taskDefinition.Validations = validations.Count > 0 ? validations : null;

                    // Each task-specific reader adds at most one execution, so index 0 is the one
                    // that can exist; it receives the Task element's stored time and error, which
                    // the specific readers never see.
                    if (taskDefinition.ContainsTaskExecution)
                    {
                        taskDefinition.TaskExecutions[0].StartTime = lastExecutionTime;
                        taskDefinition.TaskExecutions[0].Error = lastExecutionError;
                    }
                }
            }

            // Null when the Task element held no recognized task child.
            return taskDefinition;
        }

        /// <summary>
        /// Creates and returns task execution.
        /// </summary>
        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            return new ManualTaskExecution(string.Empty);
        }

        #endregion Task

        #region Validation

        /// <summary>
        /// Creates and returns a validation.
        /// </summary>
        public Validation ReadValidation(XmlReader reader)
        {
            // The Type attribute selects the validation class; HL7, MessageComparison and
            // MessageConformance have their own readers, and every other value, including Default,
            // goes to ReadDefaultValidation.
            ValidationType type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], ValidationType.Default);

            switch (type)
            {
                case ValidationType.HL7:
                    return this.ReadHL7Validation(reader);
                case ValidationType.MessageComparison:
                    return this.ReadMessageComparisonValidation(reader);
                case ValidationType.MessageConformance:
                    return this.ReadMessageConformanceValidation(reader);
                default:
                    return this.ReadDefaultValidation(reader);
            }
        }
        
        #endregion Validation

        #region Document

        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            return new ScenarioSuiteDocument();
        }

        #endregion Document
        
        /// <summary>
        /// Creates and returns the SQL query.
        /// </summary>
        private SQLQueryTaskDefinition ReadQuery(XmlReader reader)
        {
            // Returned even when no run data is present; a SQLQueryTaskExecution is added only
            // when the Verdict attribute yields something other than NotStarted.
            SQLQueryTaskDefinition sqlQueryTaskDefinition = new SQLQueryTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                sqlQueryTaskDefinition.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                // The connection name is stored as the raw attribute, alongside the
                // UseDefaultConnection flag read just before it.
                sqlQueryTaskDefinition.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
                // The verdict is read before ReadStartElement, with NotStarted passed as the
                // fallback value.
                ExecutionStatus verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            // The query text is passed through
                            // ScenarioSuiteReader_v3_4.SurroundVariableWithQuotes before it is
                            // stored; other children of the element are skipped.
                            sqlQueryTaskDefinition.SQLQuery = ScenarioSuiteReader_v3_4.SurroundVariableWithQuotes(reader.ReadElementString());
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // A verdict of NotStarted is treated as no stored run at all, so no execution
                // object is created.
                if (verdict != ExecutionStatus.NotStarted)
                {
                    sqlQueryTaskDefinition.TaskExecutions.Add(new SQLQueryTaskExecution { Verdict = verdict });
                }
            }

            return sqlQueryTaskDefinition;
        }

        /// <summary>
        /// Creates and returns the outbound packet.
        /// </summary>
        private OutboundMessageTaskDefinition ReadOutboundPacket(XmlReader reader)
        {
            OutboundMessageTaskDefinition outboundMessageTaskDefinition = new OutboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                outboundMessageTaskDefinition.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                outboundMessageTaskDefinition.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // ConnectionAttempts falls back to
                // OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS, and
                // ExpectedMessageCount below falls back to -1, instead of the parser's plain
                // default.
                outboundMessageTaskDefinition.ConnectionAttempts = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS], OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS);
                outboundMessageTaskDefinition.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                outboundMessageTaskDefinition.UseFile = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_FILE]);
                outboundMessageTaskDefinition.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
                // The segment delimiter is parsed with EndOfLineDelimiterType.R passed as the
                // fallback value.
                outboundMessageTaskDefinition.SegmentDelimiter = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], EndOfLineDelimiterType.R);
                outboundMessageTaskDefinition.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                outboundMessageTaskDefinition.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
                outboundMessageTaskDefinition.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
                outboundMessageTaskDefinition.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
                outboundMessageTaskDefinition.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);
                // Starts empty, so the execution's Result is an empty string rather than null when
                // no CallResult element is present.
                string callResult = String.Empty;
                ExecutionStatus verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PACKET)
                        {
                            // The packet text is stored exactly as read, with no line-break
                            // normalization.
                            outboundMessageTaskDefinition.Packet = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_CALL_RESULT)
                        {
                            // Kept only for the execution record; if several CallResult elements
                            // appear, the last one wins.
                            callResult = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                if (verdict != ExecutionStatus.NotStarted)
                {
                    // The call result becomes the execution's Result, together with the parsed
                    // verdict.
                    outboundMessageTaskDefinition.TaskExecutions.Add(new OutboundMessageTaskExecution { Verdict = verdict, Result = callResult });
                }
            }

            return outboundMessageTaskDefinition;
        }

        /// <summary>
        /// Creates and returns the manual task.
        /// </summary>
        private ManualTaskDefinition ReadManualTask(XmlReader reader)
        {
            ManualTaskDefinition manualTaskDefinition = new ManualTaskDefinition();
            // Every manual task gets the CheckList validation type before anything is read;
            // nothing in the file overrides it.
            manualTaskDefinition.ValidationType = ValidationType.CheckList;

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                ExecutionStatus verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);
                // The Comment attribute becomes the Result of the execution created below when
                // there is a verdict.
                string comment = reader[XML_ATTRIBUTE_COMMENT];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // The description goes through
                            // ScenarioSuiteReader_v3_4.ReplaceLegacyFunctionCaller and, unlike the
                            // suite, scenario and action descriptions, is not line-break
                            // normalized.
                            manualTaskDefinition.Description = ScenarioSuiteReader_v3_4.ReplaceLegacyFunctionCaller(reader.ReadElementString());
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                if (verdict != ExecutionStatus.NotStarted)
                {
                    manualTaskDefinition.TaskExecutions.Add(new ManualTaskExecution { Verdict = verdict, Result = comment });
                }
            }

            return manualTaskDefinition;
        }

        /// <summary>
        /// Creates and returns the inbound packet.
        /// </summary>
        private InboundMessageTaskDefinition ReadInboundPacket(XmlReader reader)
        {
            InboundMessageTaskDefinition inboundMessageTaskDefinition = new InboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                inboundMessageTaskDefinition.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                inboundMessageTaskDefinition.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                inboundMessageTaskDefinition.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
                inboundMessageTaskDefinition.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
                // ListenToMessageCount falls back to 1, while ExpectedMessageCount below falls
                // back to -1.
                inboundMessageTaskDefinition.ListenToMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT], 1);
                inboundMessageTaskDefinition.ListenUntilTimeout = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
                // The receiver type is fixed to MLLPr2 and is not read from the file; the
                // execution created below gets the same value.
                inboundMessageTaskDefinition.ReceiverType = ReceiverType.MLLPr2;
                inboundMessageTaskDefinition.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
                inboundMessageTaskDefinition.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);
                inboundMessageTaskDefinition.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);
                // Both message strings start empty so the execution fields are not null when the
                // matching elements are missing.
                string receivedMessage = string.Empty;
                string returnedMessage = string.Empty;
                ExecutionStatus verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_RECEIVED_MESSAGE)
                        {
                            receivedMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_RETURNED_MESSAGE)
                        {
                            returnedMessage = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                if (verdict != ExecutionStatus.NotStarted)
                {
                    // The received message becomes the execution's Result, and the returned
                    // message is kept in its own field.
                    inboundMessageTaskDefinition.TaskExecutions.Add(new InboundMessageTaskExecution { Verdict = verdict, Result = receivedMessage, ReturnedMessage = returnedMessage, ReceiverType = ReceiverType.MLLPr2 });
                }
            }

            return inboundMessageTaskDefinition;
        }

        /// <summary>
        /// Creates and returns the command line task.
        /// </summary>
        private CommandLineTaskDefinition ReadCommandLineTask(XmlReader reader)
        {
            CommandLineTaskDefinition commandLineTaskDefinition = new CommandLineTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                commandLineTaskDefinition.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                // Parameters is taken as a single raw string.
                commandLineTaskDefinition.Parameters = reader[XML_ATTRIBUTE_PARAMETERS];
                ExecutionStatus verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Every child element is skipped; only attributes carry data for this task
                        // type.
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }

                if (verdict != ExecutionStatus.NotStarted)
                {
                    commandLineTaskDefinition.TaskExecutions.Add(new CommandLineTaskExecution { Verdict = verdict });
                }
            }

            return commandLineTaskDefinition;
        }

        /// <summary>
        /// Creates and returns the HL7 file reader task.
        /// </summary>
        private FileReaderTaskDefinition ReadHL7FileReaderTask(XmlReader reader)
        {
            FileReaderTaskDefinition fileReaderTaskDefinition = new FileReaderTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                HL7FileReaderType hL7FileReaderType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_HL7_FILE_READER_TYPE], HL7FileReaderType.Directory);
                // A missing value falls back to Directory through the parse fallback, and an
                // explicit NotSet is also mapped to Directory, so the stored type is never NotSet.
                fileReaderTaskDefinition.HL7FileReaderType = hL7FileReaderType != HL7FileReaderType.NotSet ? hL7FileReaderType : HL7FileReaderType.Directory;
                fileReaderTaskDefinition.DirectoryPath = reader[XML_ATTRIBUTE_DIRECTORY_PATH];
                fileReaderTaskDefinition.UseLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                fileReaderTaskDefinition.RecursiveSearch = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE_SEARCH]);
                fileReaderTaskDefinition.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
                fileReaderTaskDefinition.UseRegex = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]);
                fileReaderTaskDefinition.Username = reader[XML_ATTRIBUTE_USERNAME];
                fileReaderTaskDefinition.Password = reader[XML_ATTRIBUTE_PASSWORD];
                // Timeout is parsed with TryParseInt and no explicit fallback, unlike
                // ExpectedMessageCount below, which falls back to -1.
                fileReaderTaskDefinition.Timeout = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TIMEOUT]);
                fileReaderTaskDefinition.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
                fileReaderTaskDefinition.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
                string result = string.Empty;
                ExecutionStatus verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_MESSAGE)
                        {
                            // The text of the Message child becomes the execution's Result; if
                            // several Message elements appear, the last one wins.
                            result = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                if (verdict != ExecutionStatus.NotStarted)
                {
                    fileReaderTaskDefinition.TaskExecutions.Add(new FileReaderTaskExecution { Verdict = verdict, Result = result });
                }
            }

            return fileReaderTaskDefinition;
        }

        /// <summary>
        /// Loads a default validation.
        /// </summary>
        private BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            BasicValidation defaultValidation = new BasicValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                this.ReadValidationAttribute(reader, defaultValidation);
                // The shared Enabled attribute has just been read through ReadValidationAttribute;
                // the default validation then adds its Key, Operator and Value.
                defaultValidation.Key = reader[XML_ATTRIBUTE_KEY];
                // The operator is parsed with MustContain passed as the fallback value.
                defaultValidation.Operator = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR], ValidationOperationType.MustContain);
                // Value goes through ReplaceLegacyFunctionCaller before it is stored.
                defaultValidation.Value = ScenarioSuiteReader_v3_4.ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_VALUE]);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // child element
                        if (!this.ReadValidationElement(reader, defaultValidation))
                        {
                            // Children are first offered to ReadValidationElement, and any child
                            // it does not report as handled is skipped so the loop advances.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return defaultValidation;
        }

        /// <summary>
        /// Loads a hl7 validation.
        /// </summary>
        private HL7Validation ReadHL7Validation(XmlReader reader)
        {
            HL7Validation hl7Validation = new HL7Validation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                this.ReadValidationAttribute(reader, hl7Validation);
                hl7Validation.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                // Field, repetition, component and subcomponent positions are parsed as separate
                // integers; the fallbacks for IsType, OperationType and OperatorType below are Is,
                // Equals and Or.
                hl7Validation.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD]);
                hl7Validation.FieldRepetition = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD_REPETITION]);
                hl7Validation.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT]);
                hl7Validation.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT]);
                hl7Validation.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                hl7Validation.OperationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals);
                // The right-hand criterion goes through ReplaceLegacyFunctionCaller, while the
                // parenthesis attributes are stored as raw strings.
                hl7Validation.RightCriteria = ScenarioSuiteReader_v3_4.ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_RIGHT_CRITERIA]);
                hl7Validation.OperatorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.Or);
                hl7Validation.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                hl7Validation.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // child element
                        if (!this.ReadValidationElement(reader, hl7Validation))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return hl7Validation;
        }

        /// <summary>
        /// Loads a message comparison validation.
        /// </summary>
        private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            MessageComparisonValidation messageComparisonValidation = new MessageComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                this.ReadValidationAttribute(reader, messageComparisonValidation);
                // The ExpectedMessage attribute is read first, and an ExpectedMessage child
                // element read later replaces it; only the element value is passed through
                // ReplaceLegacyFunctionCaller.
                messageComparisonValidation.ExpectedMessage = reader[XML_ATTRIBUTE_EXPECTED_MESSAGE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE)
                        {
                            messageComparisonValidation.ExpectedMessage = ScenarioSuiteReader_v3_4.ReplaceLegacyFunctionCaller(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER)
                        {
                            // A new filter is created for each HL7MessageComparisonFilter element,
                            // so a later one replaces an earlier one, and its ReadXml must consume
                            // the whole element for the loop to advance.
                            messageComparisonValidation.HL7MessageComparisonFilter = new HL7MessageComparisonFilter();
                            messageComparisonValidation.HL7MessageComparisonFilter.ReadXml(reader);
                        }
                        else if (!this.ReadValidationElement(reader, messageComparisonValidation))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return messageComparisonValidation;
        }

        /// <summary>
        /// Loads a message conformance validation.
        /// </summary>
        private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            MessageConformanceValidation messageConformanceValidation = new MessageConformanceValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attributes
                this.ReadValidationAttribute(reader, messageConformanceValidation);

                // This validation type has no attributes of its own beyond the shared Enabled
                // flag.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // childs
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // child element
                        if (!this.ReadValidationElement(reader, messageConformanceValidation))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return messageConformanceValidation;
        }

        /// <summary>
        /// Holds the attribute reading shared by all four validation readers; it must be called
        /// while the reader is still on the start tag, before ReadStartElement.
        /// </summary>
        private void ReadValidationAttribute(XmlReader reader, Validation validation)
        {
            // Enabled is parsed with TryParseBool from the Validation element's own attribute.
            validation.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
        }

        private bool ReadValidationElement(XmlReader reader, Validation validation)
        {
            return false;
        }
    }
}
