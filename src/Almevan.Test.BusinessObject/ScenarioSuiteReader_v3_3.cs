/*
 * Turns an XML scenario suite into a ScenarioSuiteDefinition by walking a forward-only XmlReader
 * down the nesting suite, scenario, action and task, where each task wraps one concrete task
 * element plus any Validation elements. Each reader method follows the same pattern: read
 * IsEmptyElement and the attributes, call ReadStartElement, loop over child elements dispatching
 * on LocalName and skipping the rest, then call ReadEndElement. Stored results kept as Verdict and
 * LastExecution attributes become execution objects built from the bottom up, with each level
 * linking its child executions to a new parent through ParentId. Database and network connections
 * found in the suite go into the shared ApplicationContext settings rather than into the result.
 */
using System;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using Jurassic;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Reader for the format that uses the element and attribute names below. It holds no instance
    /// state, only constants, so one instance can read several suites in turn. It borrows text
    /// conversion helpers from static members of ScenarioSuiteReader_v3_4.
    /// </summary>
    public class ScenarioSuiteReader_v3_3 : IScenarioSuiteReader
    {
        #region Properties

        /// <summary>
        /// Attribute names are matched exactly, case included, through the XmlReader indexer. A
        /// missing attribute yields null, and that null is what the FormatUtil, EnumUtil and
        /// DateUtil parsers receive as input.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";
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
        /// Stored files carry the string value, not the constant name, so the value must stay
        /// exactly as written for existing files to keep loading this flag.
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
        /// Holds the same text as XML_ELEMENT_EXPECTED_MESSAGE. ReadMessageComparisonValidation
        /// reads it first as an attribute and then as a child element of the same name.
        /// </summary>
        public const string XML_ATTRIBUTE_EXPECTED_MESSAGE = "ExpectedMessage";
        public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";
        public const string XML_ATTRIBUTE_COMMENT = "Comment";
        public const string XML_ATTRIBUTE_LOGS_FILE_PATH = "LogsFilePath";
        public const string XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT = "ListenToMessageCount";
        public const string XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT = "ListenUntilTimeout";
        public const string XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT = "ExpectedMessageCount";
        public const string XML_ATTRIBUTE_HL7_FILE_READER_TYPE = "HL7FileReaderType";
        public const string XML_ATTRIBUTE_FILENAME = "Filename";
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

        /// <summary>
        /// Element names are compared with XmlReader.LocalName, so a namespace prefix on an element
        /// does not stop it from matching.
        /// </summary>
        public const string XML_ELEMENT_SCENARIO = "Scenario";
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
        #endregion

        /// <summary>
        /// Reads one suite element. Unlike the nested readers it does not call MoveToContent first,
        /// so the caller must already have the reader on the suite start tag. Otherwise an empty
        /// definition is returned and the reader is not moved. On a normal return the reader sits
        /// after the suite's end tag.
        /// </summary>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            var suiteDef = new ScenarioSuiteDefinition();

            if (reader.NodeType == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because for a self-closing element that call
                // consumes the whole element and leaves no end tag for ReadEndElement to match.
                var isEmpty = reader.IsEmptyElement;

                suiteDef.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                suiteDef.Name = reader[XML_ATTRIBUTE_NAME];
                // Wait attributes are parsed as doubles and then cast, which truncates toward
                // zero: "2.9" becomes 2 and "-1.5" becomes -1. The task level parses the same
                // attributes with TryParseInt instead.
                suiteDef.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                suiteDef.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                suiteDef.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                suiteDef.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                suiteDef.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);
                // The suite's last run time and error are held in locals, not on the definition.
                // They are used only if some scenario turns out to carry executions and a suite
                // execution must be built.
                var lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
                var lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                // Moves past the start tag so the loop sees the first child. The attributes must
                // be read before this point, because afterwards the reader is no longer on the
                // suite element.
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // MoveToContent skips whitespace, comments and processing instructions, and
                    // the loop ends on the suite's end tag. Text content sitting directly inside
                    // the suite also ends the loop, and ReadEndElement then throws XmlException
                    // because the reader is not on an end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // Line endings are normalised in two steps. Every carriage return is
                            // dropped, then every line feed becomes Environment.NewLine, so "a CR
                            // LF b" becomes "a LF b" and then a, NewLine, b. A lone carriage
                            // return simply disappears.
                            suiteDef.Description = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            suiteDef.Requirements = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            suiteDef.Notes = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO)
                        {
                            // ReadScenarioDefinition consumes the whole scenario element, so the
                            // loop continues at the next sibling.
                            var scenarioDef = ReadScenarioDefinition(reader);
                            suiteDef.Scenarios.Add(scenarioDef);

                            // A suite execution is created for each scenario that carries
                            // executions, not once per suite. Two such scenarios therefore give
                            // two suite executions sharing the same start time and error.
                            if (scenarioDef.ContainsScenarioExecution)
                            {
                                var suiteExecution = new ScenarioSuiteExecution
                                {
                                    StartTime = lastExecutionTime,
                                    Error = lastExecutionError,
                                };
                                // Runs after the object initialiser, so the new execution's Id is
                                // available to copy. Every execution of this scenario points at
                                // that suite execution through ParentId.
                                scenarioDef.ScenarioExecutions.ForEach(entry => entry.ParentId = suiteExecution.Id);
                                suiteDef.ScenarioSuiteExecutions.Add(suiteExecution);
                                // Called after the linking and the Add, so the suite's execution
                                // list and the scenario's linked executions are both in place when
                                // it runs.
                                ScenarioSuiteExecution.SetVerdictAndError(suiteDef, suiteExecution);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // Generator and the connection types parse their own elements through
                            // ReadXml. The loop relies on each of them leaving the reader after
                            // its element; otherwise the same element would be matched again.
                            var generator = new Generator();
                            generator.ReadXml(reader);
                            suiteDef.Generators.Add(generator);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            var databaseConnection = new DatabaseConnection();
                            databaseConnection.ReadXml(reader);

                            // A connection is registered in the shared settings only when none
                            // with the same Name exists yet. With duplicates, the first one seen,
                            // or one already configured, wins. When the settings list is null, the
                            // connection is always added.
                            if (ApplicationContext.Instance.CommonSettings.DatabaseConnections == null || 
                                !ApplicationContext.Instance.CommonSettings.DatabaseConnections.Any(p => p.Name == databaseConnection.Name))
                            {
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(databaseConnection.Name, 
                                                                                                 databaseConnection.DatabaseType, 
                                                                                                 databaseConnection.ConnectionString);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_NETWORK_CONNECTION)
                        {
                            // Unlike database connections, no name check happens here. Whether an
                            // existing entry is added to or replaced is left to
                            // AddOrReplaceNetworkConnection.
                            var newNetwork = new NetworkConnection();
                            newNetwork.ReadXml(reader);
                            ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(newNetwork);
                        }
                        else
                        {
                            // Skip moves past the whole element and its descendants. Unrecognised
                            // elements are ignored without ending the loop.
                            reader.Skip();
                        }
                    }

                    // Reached only for non-empty elements; it consumes the suite's closing tag.
                    reader.ReadEndElement();
                }

                // Sequence is set from file order, zero based, overwriting anything set while
                // reading: three scenarios get 0, 1 and 2.
                if (suiteDef.ContainsScenario)
                {
                    for (int index = 0; index < suiteDef.Scenarios.Count; index++)
                    {
                        suiteDef.Scenarios[index].Sequence = index;
                    }
                }
            }

            return suiteDef;
        }

        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            return new ScenarioSuiteExecution();
        }

        /// <summary>
        /// Reads one scenario element. It calls MoveToContent first, so whitespace before the start
        /// tag is tolerated. Its structure mirrors the suite reader, with actions as children and
        /// scenario executions built from action executions.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            var ScenarioDef = new ScenarioDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;

                ScenarioDef.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                ScenarioDef.Name = reader[XML_ATTRIBUTE_NAME];
                // LoopQuantity is kept as the raw attribute string, unlike the numeric attributes
                // around it.
                ScenarioDef.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                // PercentToExecute is parsed with TryParseInt, while the waits below go through
                // TryParseDouble and a truncating cast.
                ScenarioDef.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE]);
                ScenarioDef.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                ScenarioDef.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                ScenarioDef.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                ScenarioDef.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                ScenarioDef.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);
                // Held in locals and used only when an action brings executions, as in the suite
                // reader.
                var lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
                var lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            ScenarioDef.Description = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            ScenarioDef.Requirements = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            ScenarioDef.Notes = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION)
                        {
                            // ReadActionDefinition consumes the action element, so the loop
                            // resumes at the next sibling.
                            var actionDef = ReadActionDefinition(reader);
                            ScenarioDef.Actions.Add(actionDef);

                            // One scenario execution is created per action that has executions.
                            // Each one gets this scenario's last run time and error, and that
                            // action's executions are linked to it.
                            if (actionDef.ContainsActionExecution)
                            {
                                var scenarioExecution = new ScenarioExecution
                                {
                                    StartTime = lastExecutionTime,
                                    Error = lastExecutionError,
                                };
                                actionDef.ActionExecutions.ForEach(entry => entry.ParentId = scenarioExecution.Id);
                                ScenarioDef.ScenarioExecutions.Add(scenarioExecution);
                                // Runs after the linking and the Add, so the scenario's execution
                                // list already includes the new entry.
                                ScenarioExecution.SetVerdictAndError(ScenarioDef, scenarioExecution);
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // Actions are numbered 0, 1, 2 in file order, replacing any Sequence values set by
                // ReadActionDefinition.
                if (ScenarioDef.ContainsAction)
                {
                    for (int index = 0; index < ScenarioDef.Actions.Count; index++)
                    {
                        ScenarioDef.Actions[index].Sequence = index;
                    }
                }
            }

            return ScenarioDef;
        }

        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            return new ScenarioExecution(String.Empty);
        }

        /// <summary>
        /// Reads one action element using the same pattern one level down. Task children come from
        /// ReadTaskDefinition, and each task with an execution produces an action execution.
        /// </summary>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            var actionDef = new ActionDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;

                actionDef.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                actionDef.Name = reader[XML_ATTRIBUTE_NAME];
                actionDef.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                actionDef.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE]);
                actionDef.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                actionDef.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                actionDef.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                actionDef.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                actionDef.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);
                var lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
                var lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            actionDef.Description = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            actionDef.Requirements = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            actionDef.Notes = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_TASK)
                        {
                            // ReadTaskDefinition consumes the whole Task wrapper, including its
                            // validations.
                            var taskDef = ReadTaskDefinition(reader);
                            actionDef.Tasks.Add(taskDef);

                            // A task reader gives a task an execution only when its Verdict
                            // attribute is something other than NotStarted. An action execution
                            // therefore exists only for tasks that were run.
                            if (taskDef.ContainsTaskExecution)
                            {
                                var actionExecution = new ActionExecution
                                {
                                    StartTime = lastExecutionTime, 
                                    Error = lastExecutionError
                                };
                                // Links every execution of this task to the new action execution
                                // through its Id, which exists once the initialiser has run.
                                taskDef.TaskExecutions.ForEach(entry => entry.ParentId = actionExecution.Id);
                                actionDef.ActionExecutions.Add(actionExecution);
                                ActionExecution.SetVerdictAndError(actionDef, actionExecution);
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // Task Sequence values are assigned from file order after all tasks are read,
                // starting at 0.
                if (actionDef.ContainsTask)
                {
                    for (int index = 0; index < actionDef.Tasks.Count; index++)
                    {
                        actionDef.Tasks[index].Sequence = index;
                    }
                }
            }

            return actionDef;
        }

        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            return new ActionExecution(String.Empty);
        }

        /// <summary>
        /// Reads a Task wrapper whose attributes are common to all task kinds and whose children
        /// are one concrete task element plus Validation elements. The child reader creates the
        /// concrete definition, and only afterwards are the wrapper's values copied onto it. That
        /// is why those values are first held in locals.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            BaseTaskDefinition taskDef = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;

                var id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                var name = reader[XML_ATTRIBUTE_NAME];
                var status = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_STATUS], ExecutionStatus.NotStarted);
                var lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
                var lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                // Waits at this level go through TryParseInt, not the double-and-cast route used
                // for suites, scenarios and actions.
                var minWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                var maxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                var minWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                var maxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);

                // Validations are gathered in a local list because they may come before the task
                // element, when no definition exists yet to hold them.
                var tempValidations = new List<Validation>();

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each task element replaces taskDef, so if several appear, only the last
                        // one read is kept.
                        if (reader.LocalName == XML_ELEMENT_QUERY)
                        {
                            taskDef = ReadQuery(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_OUTBOUND_PACKET)
                        {
                            taskDef = ReadOutboundPacket(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_MANUAL_TASK)
                        {
                            taskDef = ReadManualTask(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_INBOUND_PACKET)
                        {
                            taskDef = ReadInboundPacket(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_COMMAND_LINE_TASK)
                        {
                            taskDef = ReadCommandLineTask(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_FILE_READER_TASK)
                        {
                            taskDef = ReadHL7FileReaderTask(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_VALIDATION)
                        {
                            // ReadValidation consumes the whole Validation element, whichever
                            // concrete reader it picks.
                            tempValidations.Add(ReadValidation(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // taskDef stays null when the wrapper holds no recognised task element or the
                // reader is not on an element, and then none of the copying below happens.
                if (taskDef != null)
                {
                    // Applied after the concrete reader has returned, so the wrapper's attributes
                    // are the values kept.
                    taskDef.Id = id;
                    taskDef.Name = name;
                    taskDef.MinWaitBeforeStart = minWaitBeforeStart;
                    taskDef.MaxWaitBeforeStart = maxWaitBeforeStart;
                    taskDef.MinWaitAfterEnd = minWaitAfterEnd;
                    taskDef.MaxWaitAfterEnd = maxWaitAfterEnd;
                    // No validations are stored as null rather than as an empty list.
                    taskDef.Validations = tempValidations.Count > 0 ? tempValidations : null;

                    // Each concrete task reader adds at most one execution, so index 0 is the only
                    // entry. The wrapper's run time and error go onto it, because the inner
                    // readers set only the verdict and results.
                    if (taskDef.ContainsTaskExecution)
                    {
                        taskDef.TaskExecutions[0].StartTime = lastExecutionTime;
                        taskDef.TaskExecutions[0].Error = lastExecutionError;
                    }
                }
            }

            return taskDef;
        }

        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            return new ManualTaskExecution(String.Empty);
        }

        /// <summary>
        /// Chooses a validation reader from the Type attribute without moving the reader, so the
        /// reader must already be on the Validation element. Any type other than the three named
        /// cases, including whatever EnumUtil returns for an unparseable attribute, goes to
        /// ReadDefaultValidation. Each branch reads and consumes the whole element.
        /// </summary>
        public Validation ReadValidation(XmlReader reader)
        {
            var validationType = EnumUtil.TryParse<ValidationType>(reader[XML_ATTRIBUTE_TYPE], ValidationType.Default);

            switch (validationType)
            {
                case ValidationType.HL7:
                    return ReadHL7Validation(reader);
                case ValidationType.MessageComparison:
                    return ReadMessageComparisonValidation(reader);
                case ValidationType.MessageConformance:
                    return ReadMessageConformanceValidation(reader);
                default:
                    return ReadDefaultValidation(reader);
            }
        }

        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            return new ScenarioSuiteDocument();
        }

        #region Task Definition

        /// <summary>
        /// Reads a Query task: the connection choice comes from attributes and the SQL text from an
        /// SQLQuery child.
        /// </summary>
        private SQLQueryTaskDefinition ReadQuery(XmlReader reader)
        {
            var taskDef = new SQLQueryTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;

                taskDef.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                taskDef.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
                // A Verdict of NotStarted, which is also the fallback, means the task has no
                // stored run. Any other value produces one execution record once the element has
                // been read.
                var verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            // The SQL text passes through the v3_4 reader's
                            // SurroundVariableWithQuotes before it is stored. It gets no line
                            // ending normalisation.
                            taskDef.SQLQuery = ScenarioSuiteReader_v3_4.SurroundVariableWithQuotes(reader.ReadElementString());
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // At most one execution is added, carrying only the verdict. ReadTaskDefinition
                // later fills in its start time and error.
                if (verdict != ExecutionStatus.NotStarted)
                {
                    taskDef.TaskExecutions.Add(new SQLQueryTaskExecution
                    {
                        Verdict = verdict
                    });
                }
            }

            return taskDef;
        }

        /// <summary>
        /// Reads an OutboundPacket task. Connection, format, file and log settings come from
        /// attributes; the message body comes from a Packet child and any stored call result from a
        /// CallResult child.
        /// </summary>
        private OutboundMessageTaskDefinition ReadOutboundPacket(XmlReader reader)
        {
            var taskDef = new OutboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;

                taskDef.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                taskDef.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS is passed as the
                // fallback for a missing or unparseable attempt count.
                taskDef.ConnectionAttempts = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS], OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS);
                taskDef.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                taskDef.UseFile = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_FILE]);
                taskDef.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
                // default(EndOfLineDelimiterType) is the enum's zero value, passed as the fallback
                // delimiter.
                taskDef.SegmentDelimiter = EnumUtil.TryParse<EndOfLineDelimiterType>(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], default(EndOfLineDelimiterType));
                taskDef.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                taskDef.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
                taskDef.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
                // -1 is passed as the fallback for the expected message count, so the fallback
                // here is -1 rather than 0.
                taskDef.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
                taskDef.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);
                // Filled from a CallResult child. It stays empty if that child is absent and is
                // used only when an execution is created.
                var result = String.Empty;
                var verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PACKET)
                        {
                            // Packet text is kept as read, with no line ending or function-call
                            // conversion. If there are several Packet children, the last one is
                            // kept.
                            taskDef.Packet = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_CALL_RESULT)
                        {
                            result = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // The execution records the verdict and the call result text, which is empty when
                // no CallResult child was present.
                if (verdict != ExecutionStatus.NotStarted)
                {
                    taskDef.TaskExecutions.Add(new OutboundMessageTaskExecution
                    {
                        Verdict = verdict,
                        Result = result
                    });
                }
            }

            return taskDef;
        }

        private ManualTaskDefinition ReadManualTask(XmlReader reader)
        {
            // Manual tasks always get ValidationType.CheckList. It is set before any attribute is
            // read and never changed afterwards.
            var taskDef = new ManualTaskDefinition { ValidationType = ValidationType.CheckList };

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                var verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);
                // The Comment attribute ends up as the execution's Result, not on the definition,
                // and only when a verdict other than NotStarted exists.
                var comment = reader[XML_ATTRIBUTE_COMMENT];

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // Manual task descriptions go through ReplaceLegacyFunctionCaller,
                            // while suite, scenario and action descriptions get only line ending
                            // normalisation.
                            taskDef.Description = ScenarioSuiteReader_v3_4.ReplaceLegacyFunctionCaller(reader.ReadElementString());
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
                    taskDef.TaskExecutions.Add(new ManualTaskExecution
                    {
                        Verdict = verdict,
                        Result = comment
                    });
                }
            }

            return taskDef;
        }

        /// <summary>
        /// Reads an InboundPacket task. Listening settings come from attributes; stored received
        /// and returned messages come from child elements.
        /// </summary>
        private InboundMessageTaskDefinition ReadInboundPacket(XmlReader reader)
        {
            var taskDef = new InboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;

                taskDef.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                taskDef.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                taskDef.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
                taskDef.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
                // The fallback passed for ListenToMessageCount is 1, while the expected count
                // below uses -1.
                taskDef.ListenToMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT], 1);
                taskDef.ListenUntilTimeout = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
                // The receiver type is fixed to MLLPr2 for every inbound task read here; no
                // attribute is consulted for it.
                taskDef.ReceiverType = ReceiverType.MLLPr2;
                taskDef.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
                taskDef.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);
                taskDef.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);
                var resultMessage = String.Empty;
                var callResultMessage = String.Empty;
                var verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_RECEIVED_MESSAGE)
                        {
                            // ReceivedMessage becomes the execution's Result and ReturnedMessage
                            // its ReturnedMessage. Both stay empty when their element is absent.
                            resultMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_RETURNED_MESSAGE)
                        {
                            callResultMessage = reader.ReadElementString();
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
                    // The execution repeats MLLPr2 so that it matches the definition's receiver
                    // type.
                    taskDef.TaskExecutions.Add(new InboundMessageTaskExecution
                    {
                        Verdict = verdict,
                        Result = resultMessage,
                        ReturnedMessage = callResultMessage,
                        ReceiverType = ReceiverType.MLLPr2
                    });
                }
            }

            return taskDef;
        }

        /// <summary>
        /// Command-line tasks take their file path and parameters from attributes only.
        /// </summary>
        private CommandLineTaskDefinition ReadCommandLineTask(XmlReader reader)
        {
            var taskDef = new CommandLineTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;

                taskDef.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                taskDef.Parameters = reader[XML_ATTRIBUTE_PARAMETERS];
                var verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // Every child element is skipped, so this loop only serves to reach the end
                    // tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }

                if (verdict != ExecutionStatus.NotStarted)
                {
                    taskDef.TaskExecutions.Add(new CommandLineTaskExecution
                    {
                        Verdict = verdict
                    });
                }
            }

            return taskDef;
        }

        /// <summary>
        /// Reads an HL7FileReaderTask. Source, search and credential settings come from attributes,
        /// and a stored result comes from a Message child.
        /// </summary>
        private FileReaderTaskDefinition ReadHL7FileReaderTask(XmlReader reader)
        {
            var taskDef = new FileReaderTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;

                // HL7FileReaderType.File is the fallback passed when the reader type attribute is
                // missing or cannot be parsed.
                taskDef.HL7FileReaderType = EnumUtil.TryParse<HL7FileReaderType>(reader[XML_ATTRIBUTE_HL7_FILE_READER_TYPE], HL7FileReaderType.File);
                taskDef.Filename = reader[XML_ATTRIBUTE_FILENAME];
                taskDef.DirectoryPath = reader[XML_ATTRIBUTE_DIRECTORY_PATH];
                taskDef.UseLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                taskDef.RecursiveSearch = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE_SEARCH]);
                taskDef.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
                taskDef.UseRegex = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]);
                taskDef.Username = reader[XML_ATTRIBUTE_USERNAME];
                taskDef.Password = reader[XML_ATTRIBUTE_PASSWORD];
                taskDef.Timeout = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TIMEOUT]);
                taskDef.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
                taskDef.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
                var result = String.Empty;
                var verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The Message child's text becomes the execution's Result; if there are
                        // several, the last one is kept.
                        if (reader.LocalName == XML_ELEMENT_MESSAGE)
                        {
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
                    taskDef.TaskExecutions.Add(new FileReaderTaskExecution
                    {
                        Verdict = verdict,
                        Result = result
                    });
                }
            }

            return taskDef;
        }

        #endregion

        #region Validation

        /// <summary>
        /// Reads a default validation: Enabled first through ReadValidationAttribute, then the key,
        /// operator and value from attributes.
        /// </summary>
        private BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            var validation = new BasicValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                ReadValidationAttribute(reader, validation);
                validation.Key = reader[XML_ATTRIBUTE_KEY];
                // MustContain is the operator passed as the fallback.
                validation.Operator = EnumUtil.TryParse<ValidationOperationType>(reader[XML_ATTRIBUTE_OPERATOR], ValidationOperationType.MustContain);
                // The value passes through ReplaceLegacyFunctionCaller, like the other
                // user-entered criteria in this reader.
                validation.Value = ScenarioSuiteReader_v3_4.ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_VALUE]);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // ReadValidationElement reports no element as handled, so every child
                        // element here is skipped.
                        if (!ReadValidationElement(reader, validation))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return validation;
        }

        /// <summary>
        /// Reads an HL7 field check. The segment name is kept as text; field, repetition, component
        /// and subcomponent are parsed as integers; and the comparison settings are parsed as
        /// enums, each with its own fallback.
        /// </summary>
        private HL7Validation ReadHL7Validation(XmlReader reader)
        {
            var validation = new HL7Validation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                ReadValidationAttribute(reader, validation);
                validation.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                validation.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD]);
                validation.FieldRepetition = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD_REPETITION]);
                validation.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT]);
                validation.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT]);
                validation.IsType = EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], default(FilterIsType));
                // Exists is the fallback operation, and the OperatorType below falls back to And.
                validation.OperationType = EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Exists);
                // Right-hand criteria go through ReplaceLegacyFunctionCaller before being stored.
                validation.RightCriteria = ScenarioSuiteReader_v3_4.ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_RIGHT_CRITERIA]);
                validation.OperatorType = EnumUtil.TryParse<OperatorType>(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
                // Parentheses are kept as raw attribute strings with no parsing.
                validation.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                validation.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, validation))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return validation;
        }

        /// <summary>
        /// Reads a message comparison validation. The expected message may come from an attribute
        /// or a child element, and an optional filter child refines the comparison.
        /// </summary>
        private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            var validation = new MessageComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                ReadValidationAttribute(reader, validation);
                // The attribute form sets ExpectedMessage first, without conversion. An
                // ExpectedMessage child, if present, overwrites it after
                // ReplaceLegacyFunctionCaller, so the element form wins.
                validation.ExpectedMessage = reader[XML_ATTRIBUTE_EXPECTED_MESSAGE];

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE)
                        {
                            validation.ExpectedMessage = ScenarioSuiteReader_v3_4.ReplaceLegacyFunctionCaller(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER)
                        {
                            // A new filter is created for each HL7MessageComparisonFilter child
                            // and parses itself through ReadXml. A second such child replaces the
                            // first.
                            validation.HL7MessageComparisonFilter = new HL7MessageComparisonFilter();
                            validation.HL7MessageComparisonFilter.ReadXml(reader);
                        }
                        else if (!ReadValidationElement(reader, validation))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return validation;
        }

        /// <summary>
        /// Conformance validations carry only the Enabled flag; every child element is skipped.
        /// </summary>
        private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            var validation = new MessageConformanceValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                ReadValidationAttribute(reader, validation);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, validation))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return validation;
        }

        /// <summary>
        /// Shared by every validation reader. It must run while the reader is still on the start
        /// tag, before ReadStartElement moves it.
        /// </summary>
        private void ReadValidationAttribute(XmlReader reader, Validation validation)
        {
            validation.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
        }

        /// <summary>
        /// Returns false for every element, so each validation reader skips any child it does not
        /// match itself.
        /// </summary>
        private bool ReadValidationElement(XmlReader reader, Validation validation)
        {
            return false;
        }
        #endregion
    }
}
