using System;
using System.Linq;
using System.Text.RegularExpressions;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Holds no instance fields, only name constants, so one instance can read documents one after
    /// another; the only state a call changes outside the returned objects is
    /// ApplicationContext.Instance.CommonSettings.
    /// </summary>
    public class ScenarioSuiteReader_v3_4 : IScenarioSuiteReader
    {
        #region Attributes

        /// <summary>
        /// Attribute names read through the XmlReader indexer, which returns null when the
        /// attribute is absent; string properties then receive null, and the FormatUtil and
        /// EnumUtil helpers receive null and yield whatever fallback they are given.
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
        public const string XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW = "InstanciateGeneratedParameterValuesNow";

        // HL7Packet
        public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";
        public const string XML_ATTRIBUTE_LIBRARY_FILE_PATH = "LibraryFilePath";
        public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
        public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string XML_ATTRIBUTE_CONNECTION_ATTEMPTS = "ConnectionAttempts";
        public const string XML_ATTRIBUTE_WAIT_FOR_RESPONSE = "WaitForResponse";
        public const string XML_ATTRIBUTE_USE_XML_FORMAT = "UseXmlFormat";
        public const string XML_ATTRIBUTE_USE_XML_VALIDATION = "UseXmlValidation";
        public const string XML_ATTRIBUTE_USE_FILE = "UseFile";
        public const string XML_ATTRIBUTE_CONNECTION_TIMEOUT = "ConnectionTimeout"; // Legacy
        public const string XML_ATTRIBUTE_SPECIFICATION_ID = "SpecificationId";
        public const string XML_ATTRIBUTE_SEGMENT_DELIMITER = "SegmentDelimiter";

        // CommandLine task
        public const string XML_ATTRIBUTE_PARAMETERS = "Parameters";

        // Validation
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_KEY = "Key";
        public const string XML_ATTRIBUTE_OPERATOR = "Operator";
        public const string XML_ATTRIBUTE_VALUE = "Value";

        // HL7 validation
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

        // Message comparison validation
        public const string XML_ATTRIBUTE_EXPECTED_MESSAGE = "ExpectedMessage";

        // NetworkConnection
        public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";

        // Manual task
        public const string XML_ATTRIBUTE_COMMENT = "Comment";

        // InboundPacket
        public const string XML_ATTRIBUTE_LOGS_FILE_PATH = "LogsFilePath";
        public const string XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT = "ListenToMessageCount";
        public const string XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT = "ListenUntilTimeout";
        public const string XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT = "ExpectedMessageCount";

        // HL7FileReaderTask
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

        // XPathValidation
        public const string XML_ATTRIBUTE_XPATH = "XPath";

        // WebServiceTask
        public const string XML_ATTRIBUTE_WEB_SERVICE_TYPE = "WebServiceType";
        public const string XML_ATTRIBUTE_URI = "Uri";
        public const string XML_ATTRIBUTE_SOAP_ACTION = "SOAPAction";

        #endregion

        #region Elements

        /// <summary>
        /// Element names are compared with reader.LocalName, so a namespace prefix on an element
        /// does not affect which branch reads it.
        /// </summary>
        public const string XML_ELEMENT_SCENARIO = "Scenario";
        public const string XML_ELEMENT_ACTION = "Action";
        public const string XML_ELEMENT_TASK = "Task";
        public const string XML_ELEMENT_VALIDATION = "Validation";
        public const string XML_ELEMENT_HL7_VALIDATION = "HL7Validation";
        public const string XML_ELEMENT_DATABASE_CONNECTION = "DatabaseConnection";
        public const string XML_ELEMENT_DESCRIPTION = "Description";
        public const string XML_ELEMENT_NOTES = "Notes";
        public const string XML_ELEMENT_RELATED_STORIES = "RelatedStories";

        // SqlQuery
        public const string XML_ELEMENT_SQL_QUERY = "SQLQuery";
        public const string XML_ELEMENT_QUERY_RESULT_DATA_SET = "QueryResultDataSet";

        // Packet
        public const string XML_ELEMENT_PACKET = "Packet";
        public const string XML_ELEMENT_CALL_RESULT = "CallResult";

        // InboundHL7Task
        public const string XML_ELEMENT_RECEIVED_MESSAGE = "ReceivedMessage";
        public const string XML_ELEMENT_RETURNED_MESSAGE = "ReturnedMessage";

        // NetworkConnection
        public const string XML_ELEMENT_NETWORK_CONNECTION = "NetworkConnection";

        // MessageComparisonValidation
        public const string XML_ELEMENT_EXPECTED_MESSAGE = "ExpectedMessage";
        public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER = "HL7MessageComparisonFilter";

        // Generator
        public const string XML_ELEMENT_GENERATOR = "Generator";

        // FileReaderTask
        public const string XML_ELEMENT_MESSAGE = "Message";

        // WebServiceTask
        public const string XML_ELEMENT_REQUEST = "Request";
        public const string XML_ELEMENT_RESULT = "Result";

        #endregion

        /// <summary>
        /// Reads a suite element at the reader's current position. Unlike the lower levels it
        /// checks NodeType instead of calling MoveToContent, so the caller must already have the
        /// reader on the start tag; otherwise an empty ScenarioSuiteDefinition is returned and the
        /// reader is not moved. On a normal return the reader sits just past the suite's end tag,
        /// or past the self-closing tag.
        /// </summary>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(System.Xml.XmlReader reader)
        {
            ScenarioSuiteDefinition scenarioSuite = new ScenarioSuiteDefinition();

            if (reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Captured before ReadStartElement because a self-closing element has no end tag:
                // the flag decides whether the child loop and ReadEndElement run, and calling
                // ReadEndElement there would read past this element into whatever follows it.
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                scenarioSuite.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                // Every attribute must be read while the reader is still on the start tag; once
                // ReadStartElement moves on, the indexer no longer sees them.
                scenarioSuite.Name = reader[XML_ATTRIBUTE_NAME];
                // Wait values go through the double parser and then an int cast, which truncates
                // toward zero, so "2.9" becomes 2 and "-0.5" becomes 0.
                scenarioSuite.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                scenarioSuite.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                scenarioSuite.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                scenarioSuite.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                scenarioSuite.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

                // The suite's last run time and error are held aside and used only if a scenario
                // inside turns out to carry executions.
                var lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
                var lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        // The loop runs while MoveToContent lands on a start tag; it passes over
                        // whitespace and comments, ends at the suite's end tag, and also ends on
                        // loose text content, after which ReadEndElement throws an XmlException.
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // ReadElementString consumes the whole element and throws if it holds
                            // child elements. Line endings are normalised by dropping each
                            // carriage return and then turning each line feed into
                            // Environment.NewLine, so "a\r\nb" and "a\nb" both become a, NewLine,
                            // b, while a lone "\r" simply disappears.
                            scenarioSuite.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            scenarioSuite.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            scenarioSuite.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO)
                        {
                            // ReadScenarioDefinition consumes the whole Scenario element, leaving
                            // the reader on the next sibling for this loop.
                            var scenario = this.ReadScenarioDefinition(reader);
                            scenarioSuite.Scenarios.Add(scenario);

                            if (scenario.ContainsScenarioExecution)
                            {
                                // Some of the actions are reported as executed, the scenario has to be added to the list of execution
                                var scenarioSuiteExecution = new ScenarioSuiteExecution { StartTime = lastExecutionTime, Error = lastExecutionError };
                                // Each executed scenario gets a fresh suite execution stamped with
                                // the suite's LastExecutionTime and LastExecutionError, and its
                                // scenario executions are linked to that execution's Id; two
                                // executed scenarios therefore give the suite two suite
                                // executions, one per scenario.
                                scenario.ScenarioExecutions.ForEach(entry => entry.ParentId = scenarioSuiteExecution.Id);
                                scenarioSuite.ScenarioSuiteExecutions.Add(scenarioSuiteExecution);
                                // Called after the scenario and the new execution are both added;
                                // scenarios that come later in the file are not yet in
                                // scenarioSuite.Scenarios at this point.
                                ScenarioSuiteExecution.SetVerdictAndError(scenarioSuite, scenarioSuiteExecution);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // Generator reads itself from the reader and must leave it past its
                            // own element, or this loop would meet the same element again.
                            var generator = new Generator();
                            generator.ReadXml(reader);
                            scenarioSuite.Generators.Add(generator);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            var databaseConnection = new DatabaseConnection();
                            databaseConnection.ReadXml(reader);
                            // If the connection doesn't exist then it is created.
                            if (ApplicationContext.Instance.CommonSettings.DatabaseConnections == null || ApplicationContext.Instance.CommonSettings.DatabaseConnections.Any(p => p.Name == databaseConnection.Name) == false)
                            {
                                // A connection is registered only when the shared list is null or
                                // holds no entry with the same Name under exact string equality;
                                // when the name is already present, the stored type and connection
                                // string stay and the values from the file are dropped.
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(databaseConnection.Name, databaseConnection.DatabaseType, databaseConnection.ConnectionString);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_NETWORK_CONNECTION)
                        {
                            var networkConnection = new NetworkConnection();
                            networkConnection.ReadXml(reader);
                            // Network connections, in contrast, go through
                            // AddOrReplaceNetworkConnection, so a definition in the file can take
                            // the place of one already held in the shared settings.
                            ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(networkConnection);
                        }
                        else
                        {
                            // An unknown child is skipped along with its whole subtree, so later
                            // siblings are still read.
                            reader.Skip();
                        }
                    } // while

                    // Consumes the suite's end tag; a mismatched end tag makes it throw here.
                    reader.ReadEndElement();
                } // if

                // Reset sequence
                if (scenarioSuite.ContainsScenario)
                {
                    // Sequence is taken from document order, not from any attribute: three
                    // scenarios in the file get 0, 1 and 2.
                    for (int logIdx = 0; logIdx < scenarioSuite.Scenarios.Count; logIdx++)
                    {
                        scenarioSuite.Scenarios[logIdx].Sequence = logIdx;
                    }
                }
            } // if

            return scenarioSuite;
        }

        /// <summary>
        /// Reads nothing and does not advance the reader; in this layout execution data is rebuilt
        /// from task Status attributes while definitions are read.
        /// </summary>
        public ScenarioSuiteExecution ReadScenarioSuiteExecution(System.Xml.XmlReader reader)
        {
            // Should not exist, since scenario elements are Scenarios
            return new ScenarioSuiteExecution();
        }

        /// <summary>
        /// Reads one Scenario element and its Action children. MoveToContent first passes over
        /// whitespace or comments in front of it; if the reader then is not on an element, the
        /// empty ScenarioDefinition is returned.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(System.Xml.XmlReader reader)
        {
            ScenarioDefinition scenario = new ScenarioDefinition();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                scenario.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                scenario.Name = reader[XML_ATTRIBUTE_NAME];
                // LoopQuantity keeps the raw attribute text without parsing, so a missing
                // attribute leaves it null.
                scenario.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                // PercentToExecute is parsed as an int with no range check here, so values outside
                // 0 to 100 are stored as read.
                scenario.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE]);
                scenario.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                scenario.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                scenario.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                scenario.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);

                // If Variables
                scenario.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

                // Used only to stamp the scenario executions created below for executed actions.
                var lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
                var lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // Same line-ending normalisation as the suite's Description: carriage
                            // returns removed, line feeds turned into Environment.NewLine.
                            scenario.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            scenario.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            scenario.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION)
                        {
                            // ReadActionDefinition consumes the whole Action element before the
                            // loop moves on.
                            var action = this.ReadActionDefinition(reader);
                            scenario.Actions.Add(action);

                            if (action.ContainsActionExecution)
                            {
                                // Some of the tasks are reported as executed, the action has to be added to the list of execution
                                var scenarioExecution = new ScenarioExecution { StartTime = lastExecutionTime, Error = lastExecutionError };
                                // As at suite level, each executed action creates its own
                                // ScenarioExecution stamped with this scenario's last run time and
                                // error, and that action's executions get its Id as ParentId.
                                action.ActionExecutions.ForEach(entry => entry.ParentId = scenarioExecution.Id);
                                scenario.ScenarioExecutions.Add(scenarioExecution);
                                // Runs after the action and the execution are both added, so
                                // actions later in the file are not yet part of the scenario.
                                ScenarioExecution.SetVerdictAndError(scenario, scenarioExecution);
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    } // while

                    reader.ReadEndElement();
                } // if

                // Reset sequence
                if (scenario.ContainsAction)
                {
                    for (int logIdx = 0; logIdx < scenario.Actions.Count; logIdx++)
                    {
                        // Actions are numbered 0 to n-1 in the order they appear in the file.
                        scenario.Actions[logIdx].Sequence = logIdx;
                    }
                }
            } // if

            return scenario;
        }

        /// <summary>
        /// Reads nothing and leaves the reader where it was; it returns a ScenarioExecution built
        /// from an empty string.
        /// </summary>
        public ScenarioExecution ReadScenarioExecution(System.Xml.XmlReader reader)
        {
            // Should not exist, since scenario elements are Actions
            return new ScenarioExecution(string.Empty);
        }

        /// <summary>
        /// Reads one Action element and its Task children, following the same steps as the scenario
        /// reader one level lower.
        /// </summary>
        public ActionDefinition ReadActionDefinition(System.Xml.XmlReader reader)
        {
            ActionDefinition action = new ActionDefinition();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                action.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                action.Name = reader[XML_ATTRIBUTE_NAME];
                // Kept as raw text like the scenario's LoopQuantity; null when absent.
                action.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                action.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE]);
                action.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                action.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                action.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                action.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                action.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

                var lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
                var lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            action.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            action.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            action.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_TASK)
                        {
                            // ReadTaskDefinition picks a concrete task reader from the Type
                            // attribute, and each of those consumes the Task element completely.
                            var task = this.ReadTaskDefinition(reader);
                            action.Tasks.Add(task);

                            if (task.ContainsTaskExecution)
                            {
                                // Some of the tasks are reported as executed, the action has to be added to the list of execution
                                var actionExecution = new ActionExecution { StartTime = lastExecutionTime, Error = lastExecutionError };
                                // The task readers add at most one execution per task, one when
                                // Status is not NotStarted; every task that has one leads here to
                                // a separate ActionExecution stamped with this action's last run
                                // time and error.
                                task.TaskExecutions.ForEach(entry => entry.ParentId = actionExecution.Id);
                                action.ActionExecutions.Add(actionExecution);
                                ActionExecution.SetVerdictAndError(action, actionExecution);
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    } // while

                    reader.ReadEndElement();
                } // if

                // Reset sequence
                if (action.ContainsTask)
                {
                    for (int logIdx = 0; logIdx < action.Tasks.Count; logIdx++)
                    {
                        // Tasks are numbered 0 to n-1 in document order, whatever their Type.
                        action.Tasks[logIdx].Sequence = logIdx;
                    }
                }
            } // if

            return action;
        }

        /// <summary>
        /// Reads nothing and leaves the reader unmoved; it returns an ActionExecution built from an
        /// empty string.
        /// </summary>
        public ActionExecution ReadActionExecution(System.Xml.XmlReader reader)
        {
            // Should not exist, since scenario elements are Tasks
            return new ActionExecution(string.Empty);
        }

        /// <summary>
        /// Reads the Type attribute while the reader is still on the Task start tag; each branch
        /// then calls MoveToContent, which does nothing there. The Type value is not stored, so
        /// OutboundHL7 and OutboundHL7File give the same definition type and only the UseFile
        /// attribute tells them apart. A missing or unknown Type falls through to a manual task
        /// rather than raising an error.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(System.Xml.XmlReader reader)
        {
            var type = ReadTaskType(reader, XML_ATTRIBUTE_TYPE);

            // Create the matching Task or Log (Session)
            switch (type)
            {
                case TestElementType.OutboundHL7Task:
                case TestElementType.OutboundHL7FileTask: return this.ReadOutboundPacket(reader);
                case TestElementType.InboundHL7Task: return this.ReadInboundPacket(reader);
                case TestElementType.SQLQueryTask: return this.ReadQuery(reader);
                case TestElementType.CommandLineTask: return this.ReadCommandLineTask(reader);
                case TestElementType.HL7FileReaderTask: return this.ReadHL7FileReaderTask(reader);
                case TestElementType.WebServiceTask: return this.ReadWebServiceTask(reader);
                default: return this.ReadManualTask(reader);
            }
        }

        /// <summary>
        /// Reads nothing and leaves the reader unmoved; it returns a ManualTaskExecution built from
        /// an empty string.
        /// </summary>
        public BaseTaskExecution ReadTaskExecution(System.Xml.XmlReader reader)
        {
            // Should not exist, since scenario elements are Tasks
            return new ManualTaskExecution(string.Empty);
        }

        /// <summary>
        /// Parses the Type attribute of the current Validation start tag with
        /// ValidationType.Default as fallback, so a missing or unknown name is read as a basic
        /// validation; each branch consumes the element.
        /// </summary>
        public Validation ReadValidation(System.Xml.XmlReader reader)
        {
            var type = EnumUtil.TryParse<ValidationType>(reader[XML_ATTRIBUTE_TYPE], ValidationType.Default);

            // Create the matching Validation
            switch (type)
            {
                case ValidationType.HL7: return this.ReadHL7Validation(reader);
                case ValidationType.XML: return this.ReadXMLValidation(reader);
                case ValidationType.MessageComparison: return this.ReadMessageComparisonValidation(reader);
                case ValidationType.MessageConformance: return this.ReadMessageConformanceValidation(reader);
                case ValidationType.Default:
                default: return this.ReadDefaultValidation(reader);
            }
        }

        /// <summary>
        /// Reads nothing and leaves the reader unmoved; it returns an empty ScenarioSuiteDocument.
        /// </summary>
        public ScenarioSuiteDocument ReadScenarioSuiteDocument(System.Xml.XmlReader reader)
        {
            // Should not exist, since a Scenario only uses ScenarioSuite
            return new ScenarioSuiteDocument();
        }

        /// <summary>
        /// Wraps each text matched by the generator pattern in single quotes. Matches are made
        /// distinct first because string.Replace changes every occurrence at once: when the same
        /// text X appears twice, one pass turns both into 'X', while a second pass over X would
        /// give ''X''. Null or empty input is returned as is.
        /// </summary>
        internal static string SurroundVariableWithQuotes(string content)
        {
            if (string.IsNullOrEmpty(content) == false)
            {
                var matches = Regex.Matches(content, Almevan.Shared.Generator.PATTERN_GENERATOR_GENERIC);
                foreach (string value in matches.Cast<Match>().Select(m => m.Value).Distinct())
                {
                    content = content.Replace(value, string.Format("'{0}'", value));
                }
            }
            return content;
        }

        /// <summary>
        /// Maps the type attribute to TestElementType by exact, case-sensitive comparison against
        /// seven names, so "outboundhl7" or a missing attribute (null) gives ManualTask. The
        /// strings do not follow the enum names: "WebService" maps to WebServiceTask, while
        /// "CommandLineTask" and "HL7FileReaderTask" keep their suffix.
        /// </summary>
        internal static TestElementType ReadTaskType(System.Xml.XmlReader reader, string taskTypeAttributeName)
        {
            //Read the attribute taskType (1.3 to 1.3.1.1)
            var type = reader[taskTypeAttributeName];

            if (type == "OutboundHL7")
            {
                return TestElementType.OutboundHL7Task;
            }

            if (type == "OutboundHL7File")
            {
                return TestElementType.OutboundHL7FileTask;
            }

            if (type == "InboundHL7")
            {
                return TestElementType.InboundHL7Task;
            }

            if (type == "SQLQuery")
            {
                return TestElementType.SQLQueryTask;
            }

            if (type == "CommandLineTask")
            {
                return TestElementType.CommandLineTask;
            }

            if (type == "HL7FileReaderTask")
            {
                return TestElementType.HL7FileReaderTask;
            }

            if (type == "WebService")
            {
                return TestElementType.WebServiceTask;
            }

            return TestElementType.ManualTask;
        }

        internal static string ReplaceLegacyFunctionCaller(string content)
        {
            if (string.IsNullOrEmpty(content) == false)
            {
                // Support of @val(IdTask:[R]1:HL7,3,4):R, legacy format.
                const string PATTERN_VAL_FUNCTION_LEGACY = @"(?<Function>@(?<FunctionName>val)\((?:""(?<Task>[\w\^&'@\{}\[\],\$=!\-#\(\)%\.\+~/\\ ]*)"")?(?:\[(?<IsResult>R?)(?<MsgIndex>\d*)\])?:?(?<Segment>[A-Z][A-Z\d]{2,3})(?:\[(?<SegmentRepetition>\d+)\])?(?:.(?<Field>\d+))?(?:\[(?<FieldRepetition>\d+)\])?(?:.(?<Component>\d+))?(?:.(?<SubComponent>\d+))?\))";
                // The pattern accepts an optional quoted task path, an optional bracket holding R
                // for a result and a message index, an optional colon, a segment of one capital
                // letter followed by two or three capitals or digits, an optional bracketed
                // segment repetition, then field, bracketed field repetition, component and
                // subcomponent; the separator before each of the last three is an unescaped dot,
                // which matches any single character, so "PID,5" is accepted as well as "PID.5".
                var matches = Regex.Matches(content, PATTERN_VAL_FUNCTION_LEGACY);
                if (matches.Count > 0)
                {
                    foreach (Match match in matches)
                    {
                        var valFunctionLegacy = match.Value;
                        // The Task group is empty when no quoted path is present, so
                        // FunctionCallerTaskPath then receives an empty string.
                        var functionCallerTaskPath = new FunctionCallerTaskPath(match.Groups["Task"].Value);
                        // IsResult captures either "R" or nothing, so this is true only when the
                        // bracket starts with R.
                        bool isResult = match.Groups["IsResult"].Value == "R";
                        // Example: @val("T1"[R2]:PID.5.1) gives isResult true, msgIndex 2, segment
                        // PID, segment repetition -1, field 5, field repetition -1, component 1
                        // and subcomponent -1; every numeric group that did not match is empty and
                        // is given -1 as fallback.
                        int msgIndex = FormatUtil.TryParseInt(match.Groups["MsgIndex"].Value, -1);
                        string segment = match.Groups["Segment"].Value;
                        int segmentRepetition = FormatUtil.TryParseInt(match.Groups["SegmentRepetition"].Value, -1);
                        int field = FormatUtil.TryParseInt(match.Groups["Field"].Value, -1);
                        int fieldRepetition = FormatUtil.TryParseInt(match.Groups["FieldRepetition"].Value, -1);
                        int component = FormatUtil.TryParseInt(match.Groups["Component"].Value, -1);
                        int subComponent = FormatUtil.TryParseInt(match.Groups["SubComponent"].Value, -1);
                        // Recreate a new function caller in newer format.
                        var valFunction = new FunctionCallerHL7Parameters(functionCallerTaskPath, isResult, msgIndex, segment, segmentRepetition, field, fieldRepetition, component, subComponent);
                        var valFunctionNew = valFunction.ToString();
                        // Replace changes every copy of the matched text, so a call repeated in
                        // the content is rewritten at its first match and the later identical
                        // matches find nothing left; the match list was built from the original
                        // text, so rewritten text is not scanned again.
                        content = content.Replace(valFunctionLegacy, valFunctionNew);
                    }
                }
            }
            return content;
        }

        // *** Task specific readers methods

        private SQLQueryTaskDefinition ReadQuery(System.Xml.XmlReader reader)
        {
            // Reads an SQL query task: shared task attributes, connection choice, the SQLQuery
            // child and Validation children, then one execution when the task is marked as run.
            var sqlQueryTask = new SQLQueryTaskDefinition();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ExecutionStatus verdict;
                DateTime lastExecutionTime;
                string lastExecutionError;
                // Fills the shared task attributes and hands back status, last run time and error
                // through out parameters; it has to run before ReadStartElement, while the
                // attributes are still visible.
                ReadTaskAttribute(reader, sqlQueryTask, out verdict, out lastExecutionTime, out lastExecutionError);

                // Attributes
                sqlQueryTask.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                // DatabaseConnectionName is stored as text only; the name is not checked against
                // the shared connections here.
                sqlQueryTask.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        // The query text is first quoted around generator matches and then has
                        // legacy @val calls rewritten, so the legacy pattern runs on the quoted
                        // text; unlike Description at the upper levels, its line endings are not
                        // changed.
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            // PI 905 Support script in V2.0
                            // Since version 1 was able to support function caller in SQL Query, the query has to be converted
                                sqlQueryTask.SQLQuery = ReplaceLegacyFunctionCaller(SurroundVariableWithQuotes(reader.ReadElementString()));
                        }
                        else if (ReadTaskElement(reader, sqlQueryTask) == false)
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // This task is reported as executed, we add it to the list of execution
                if (verdict != ExecutionStatus.NotStarted)
                {
                    // A missing or unparseable Status falls back to NotStarted and gives no
                    // execution; an execution added here is what leads the enclosing action to
                    // create its own.
                    sqlQueryTask.TaskExecutions.Add(new SQLQueryTaskExecution { Verdict = verdict, StartTime = lastExecutionTime, Error = lastExecutionError });
                }
            }

            return sqlQueryTask;
        }

        /// <summary>
        /// Reads both outbound HL7 task types; the attributes set connection, retry, response,
        /// format and log file settings, the Packet child is the message to send and CallResult
        /// holds the result of a past run.
        /// </summary>
        private OutboundMessageTaskDefinition ReadOutboundPacket(System.Xml.XmlReader reader)
        {
            var outboundMessageTask = new OutboundMessageTaskDefinition();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ExecutionStatus verdict;
                DateTime lastExecutionTime;
                string lastExecutionError;
                // Receives the CallResult text if that child is present and stays an empty string
                // otherwise.
                string lastResult = string.Empty;
                ReadTaskAttribute(reader, outboundMessageTask, out verdict, out lastExecutionTime, out lastExecutionError);

                // Attributes
                outboundMessageTask.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                outboundMessageTask.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // ConnectionAttempts falls back to the class constant DEFAULT_CONNECTION_ATTEMPTS
                // when the attribute is missing or unparseable.
                outboundMessageTask.ConnectionAttempts = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS], OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS);
                // Unlike the other flags read here, WaitForResponse is given true as fallback, so
                // a missing attribute means the task waits for a response.
                outboundMessageTask.WaitForResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true);
                outboundMessageTask.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                // Any UseXmlValidation value that TryParseBool does not read as true gives HL7
                // validation; only a true value selects XML.
                outboundMessageTask.ValidationType = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_VALIDATION]) ? ValidationType.XML : ValidationType.HL7;
                outboundMessageTask.UseFile = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_FILE]); // Used by OutboundMessageFileTask
                outboundMessageTask.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
                // SegmentDelimiter falls back to the R member of EndOfLineDelimiterType when
                // absent or not a member name.
                outboundMessageTask.SegmentDelimiter = EnumUtil.TryParse<EndOfLineDelimiterType>(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], EndOfLineDelimiterType.R);
                // File paths may contain legacy @val calls, so each path attribute is rewritten;
                // null stays null when the attribute is missing.
                outboundMessageTask.FilePath = ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_FILE_PATH]);
                outboundMessageTask.LibraryFilePath = ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH]);
                outboundMessageTask.LogsFilePath = ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_LOGS_FILE_PATH]);
                outboundMessageTask.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
                outboundMessageTask.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PACKET)
                        {
                            // Can be a @val()
                            outboundMessageTask.Packet = ReplaceLegacyFunctionCaller(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_CALL_RESULT)
                        {
                            // CallResult is read whether or not the task ran, but it is kept only
                            // in the execution created below when Status is not NotStarted; if
                            // several CallResult children appear, the last one wins.
                            lastResult = reader.ReadElementString();
                        }
                        else if (ReadTaskElement(reader, outboundMessageTask) == false)
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // This task is reported as executed, we add it to the list of execution
                if (verdict != ExecutionStatus.NotStarted)
                {
                    outboundMessageTask.TaskExecutions.Add(new OutboundMessageTaskExecution { Verdict = verdict, StartTime = lastExecutionTime, Error = lastExecutionError, Result = lastResult });
                }
            }

            return outboundMessageTask;
        }

        /// <summary>
        /// Reads a manual task, which is also the fallback for unknown Type values; its
        /// ValidationType is fixed to CheckList regardless of the XML.
        /// </summary>
        private ManualTaskDefinition ReadManualTask(System.Xml.XmlReader reader)
        {
            var manualTask = new ManualTaskDefinition { ValidationType = ValidationType.CheckList };

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ExecutionStatus verdict;
                DateTime lastExecutionTime;
                string lastExecutionError;
                ReadTaskAttribute(reader, manualTask, out verdict, out lastExecutionTime, out lastExecutionError);
                // The Comment attribute is read before ReadStartElement and becomes the Result of
                // the execution below; it is null when absent.
                var lastResult = reader[XML_ATTRIBUTE_COMMENT];

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // Description gets legacy call rewriting but, unlike Description at
                            // the suite, scenario and action levels, no line-ending change.
                            manualTask.Description = ReplaceLegacyFunctionCaller(reader.ReadElementString());
                        } // else HL7 CheckList type is no longer supported
                        else if (ReadTaskElement(reader, manualTask) == false)
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // This task is reported as executed, we add it to the list of execution
                if (verdict != ExecutionStatus.NotStarted)
                {
                    manualTask.TaskExecutions.Add(new ManualTaskExecution { Verdict = verdict, StartTime = lastExecutionTime, Error = lastExecutionError, Result = lastResult });
                }
            }

            return manualTask;
        }

        /// <summary>
        /// Reads an inbound HL7 task: listening and logging attributes, the ReceivedMessage and
        /// ReturnedMessage children from a past run, and Validation children.
        /// </summary>
        private InboundMessageTaskDefinition ReadInboundPacket(System.Xml.XmlReader reader)
        {
            var inboundMessageTask = new InboundMessageTaskDefinition();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ExecutionStatus verdict;
                DateTime lastExecutionTime;
                string lastExecutionError;
                string lastResult = string.Empty;
                string lastReturnedMessage = string.Empty;
                ReadTaskAttribute(reader, inboundMessageTask, out verdict, out lastExecutionTime, out lastExecutionError);

                // Attributes
                inboundMessageTask.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                inboundMessageTask.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                inboundMessageTask.LogsFilePath = ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_LOGS_FILE_PATH]);
                inboundMessageTask.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
                // ListenToMessageCount falls back to 1 when missing or unparseable.
                inboundMessageTask.ListenToMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT], 1);
                inboundMessageTask.ListenUntilTimeout = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
                // ReceiverType is set to MLLPr2 whatever the XML holds, and the execution created
                // below gets the same value.
                inboundMessageTask.ReceiverType = ReceiverType.MLLPr2;
                inboundMessageTask.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
                inboundMessageTask.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);
                inboundMessageTask.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);
                inboundMessageTask.ValidationType = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_VALIDATION]) ? ValidationType.XML : ValidationType.HL7;

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_RECEIVED_MESSAGE)
                        {
                            // ReceivedMessage becomes the execution's Result and ReturnedMessage
                            // its ReturnedMessage; for repeated children the last one of each name
                            // wins.
                            lastResult = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_RETURNED_MESSAGE)
                        {
                            lastReturnedMessage = reader.ReadElementString();
                        }
                        else if (ReadTaskElement(reader, inboundMessageTask) == false)
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // This task is reported as executed, we add it to the list of execution
                if (verdict != ExecutionStatus.NotStarted)
                {
                    inboundMessageTask.TaskExecutions.Add(new InboundMessageTaskExecution { Verdict = verdict, StartTime = lastExecutionTime, Error = lastExecutionError, Result = lastResult, ReturnedMessage = lastReturnedMessage, ReceiverType = ReceiverType.MLLPr2 });
                }
            }

            return inboundMessageTask;
        }

        /// <summary>
        /// Reads a command line task: executable path, parameters and Validation children, plus one
        /// execution when the task is marked as run.
        /// </summary>
        private CommandLineTaskDefinition ReadCommandLineTask(System.Xml.XmlReader reader)
        {
            var commandLineTask = new CommandLineTaskDefinition();


            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ExecutionStatus verdict;
                DateTime lastExecutionTime;
                string lastExecutionError;
                ReadTaskAttribute(reader, commandLineTask, out verdict, out lastExecutionTime, out lastExecutionError);

                // Attributes
                commandLineTask.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                // Only Parameters gets legacy call rewriting; FilePath on the line above is kept
                // exactly as read.
                commandLineTask.Parameters = ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_PARAMETERS]);

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        // Validation is the only child recognised here; everything else is
                        // skipped.
                        if (ReadTaskElement(reader, commandLineTask) == false)
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // This task is reported as executed, we add it to the list of execution
                if (verdict != ExecutionStatus.NotStarted)
                {
                    commandLineTask.TaskExecutions.Add(new CommandLineTaskExecution { Verdict = verdict, StartTime = lastExecutionTime, Error = lastExecutionError });
                }
            }

            return commandLineTask;
        }

        /// <summary>
        /// Reads an HL7 file reader task with its source settings, search options and credentials;
        /// a Message child holds the message read in a past run.
        /// </summary>
        private FileReaderTaskDefinition ReadHL7FileReaderTask(System.Xml.XmlReader reader)
        {
            var hl7FileReaderTask = new FileReaderTaskDefinition();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ExecutionStatus verdict;
                DateTime lastExecutionTime;
                string lastExecutionError;
                string lastResult = string.Empty;
                ReadTaskAttribute(reader, hl7FileReaderTask, out verdict, out lastExecutionTime, out lastExecutionError);

                // Attributes
                hl7FileReaderTask.HL7FileReaderType = EnumUtil.TryParse<HL7FileReaderType>(reader[XML_ATTRIBUTE_HL7_FILE_READER_TYPE], HL7FileReaderType.File);
                // Filename, DirectoryPath and FilenamePattern get legacy call rewriting, while
                // Username and Password below are copied as read.
                hl7FileReaderTask.Filename = ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_FILENAME]);
                hl7FileReaderTask.DirectoryPath = ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_DIRECTORY_PATH]);
                hl7FileReaderTask.UseLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                hl7FileReaderTask.RecursiveSearch = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE_SEARCH]);
                hl7FileReaderTask.FilenamePattern = ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_FILENAME_PATTERN]);
                hl7FileReaderTask.UseRegex = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]);
                hl7FileReaderTask.Username = reader[XML_ATTRIBUTE_USERNAME];
                hl7FileReaderTask.Password = reader[XML_ATTRIBUTE_PASSWORD];
                // Timeout uses the int parser's own fallback; no default is given here.
                hl7FileReaderTask.Timeout = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TIMEOUT]);
                hl7FileReaderTask.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
                hl7FileReaderTask.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
                // As for outbound tasks, only a value read as true selects XML validation;
                // anything else gives HL7.
                hl7FileReaderTask.ValidationType = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_VALIDATION]) ? ValidationType.XML : ValidationType.HL7;

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_MESSAGE)
                        {
                            // The Message child becomes the execution's Result; if several appear,
                            // the last one wins.
                            lastResult = reader.ReadElementString();
                        }
                        else if (ReadTaskElement(reader, hl7FileReaderTask) == false)
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // This task is reported as executed, we add it to the list of execution
                if (verdict != ExecutionStatus.NotStarted)
                {
                    hl7FileReaderTask.TaskExecutions.Add(new FileReaderTaskExecution { Verdict = verdict, StartTime = lastExecutionTime, Error = lastExecutionError, Result = lastResult });
                }
            }

            return hl7FileReaderTask;
        }

        /// <summary>
        /// Reads a web service task: method type, connection, address and SOAP action attributes, a
        /// Request body, a Result from a past run and Validation children.
        /// </summary>
        private WebServiceTaskDefinition ReadWebServiceTask(System.Xml.XmlReader reader)
        {
            var webServiceTask = new WebServiceTaskDefinition();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ExecutionStatus verdict;
                DateTime lastExecutionTime;
                string lastExecutionError;
                string lastResult = string.Empty;
                ReadTaskAttribute(reader, webServiceTask, out verdict, out lastExecutionTime, out lastExecutionError);

                // Attributes
                webServiceTask.WebServiceType = EnumUtil.TryParse<WebServiceType>(reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE], WebServiceType.Get);
                // WebServiceType on the line above falls back to Get when the attribute is missing
                // or not a member name.
                webServiceTask.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                webServiceTask.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // Uri and SOAPAction are copied as read, while the Request body below gets legacy
                // call rewriting.
                webServiceTask.Uri = reader[XML_ATTRIBUTE_URI];
                webServiceTask.SOAPAction = reader[XML_ATTRIBUTE_SOAP_ACTION];

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_REQUEST)
                        {
                            webServiceTask.Request = ReplaceLegacyFunctionCaller(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESULT)
                        {
                            // The Result child is kept for the execution created below; if several
                            // appear, the last one wins.
                            lastResult = reader.ReadElementString();
                        }
                        else if (ReadTaskElement(reader, webServiceTask) == false)
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // This task is reported as executed, we add it to the list of execution
                if (verdict != ExecutionStatus.NotStarted)
                {
                    webServiceTask.TaskExecutions.Add(new WebServiceTaskExecution { Verdict = verdict, StartTime = lastExecutionTime, Error = lastExecutionError, Result = lastResult });
                }
            }

            return webServiceTask;
        }

        /// <summary>
        /// Reads the attributes every task type shares. Unlike the suite, scenario and action
        /// readers, the wait values here go through TryParseInt directly rather than TryParseDouble
        /// with a truncating cast. Status falls back to NotStarted, which is what later stops an
        /// execution from being created.
        /// </summary>
        private void ReadTaskAttribute(System.Xml.XmlReader reader, BaseTaskDefinition task, out ExecutionStatus status, out DateTime lastExecutionTime, out string lastExecutionError)
        {
            // Attributes
            task.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
            task.Name = reader[XML_ATTRIBUTE_NAME];
            task.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
            task.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
            task.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
            task.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
            status = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_STATUS], ExecutionStatus.NotStarted);
            // PI214
            lastExecutionTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME]);
            lastExecutionError = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];
        }

        // *** Validation specific reader methods

        private bool ReadTaskElement(System.Xml.XmlReader reader, BaseTaskDefinition task)
        {
            // Returns true after ReadValidation has consumed a Validation child; any other name
            // returns false without moving the reader, so the caller skips it. Task readers test
            // their own child names first, so this runs only for names they did not handle.
            if (reader.LocalName == XML_ELEMENT_VALIDATION)
            {
                task.Validations.Add(this.ReadValidation(reader));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads a basic validation, the fallback for the Default type and for unknown types:
        /// Enabled, Key, Operator and Value attributes, with every child element skipped.
        /// </summary>
        private BasicValidation ReadDefaultValidation(System.Xml.XmlReader reader)
        {
            var validation = new BasicValidation();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                this.ReadValidationAttribute(reader, validation);
                validation.Key = reader[XML_ATTRIBUTE_KEY];
                // Operator falls back to MustContain; Value gets legacy call rewriting on the next
                // line while Key is kept exactly as read.
                validation.Operator = EnumUtil.TryParse<ValidationOperationType>(reader[XML_ATTRIBUTE_OPERATOR], ValidationOperationType.MustContain);
                validation.Value = ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_VALUE]);

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (this.ReadValidationElement(reader, validation) == false)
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
        /// Reads a criterion on one HL7 position (segment, field, repetition, component,
        /// subcomponent) together with the comparison, the joining operator and the grouping
        /// parentheses.
        /// </summary>
        private HL7Validation ReadHL7Validation(System.Xml.XmlReader reader)
        {
            var hl7Validation = new HL7Validation();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                this.ReadValidationAttribute(reader, hl7Validation);
                hl7Validation.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                // These positions use the int parser's own fallback, not the -1 used when legacy
                // calls are rewritten.
                hl7Validation.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD]);
                hl7Validation.FieldRepetition = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD_REPETITION]);
                hl7Validation.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT]);
                hl7Validation.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT]);
                hl7Validation.IsType = EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                hl7Validation.OperationType = EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals);

                // ParentheseValuePicker (RightCriteria becomes Value)
                // Pi875 Support Nested Caller
                hl7Validation.RightCriteria = ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_RIGHT_CRITERIA]);

                // OperatorType uses the case-insensitive parse, so "and" and "AND" both give And,
                // while IsType and OperationType above go through EnumUtil.TryParse.
                hl7Validation.OperatorType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
                // Parentheses are stored as raw strings; they are not counted or matched against
                // each other here.
                hl7Validation.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                hl7Validation.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (this.ReadValidationElement(reader, hl7Validation) == false)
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
        /// Reads a criterion on an XPath location, with the same comparison, operator and
        /// parenthesis attributes as the HL7 criterion.
        /// </summary>
        private XMLValidation ReadXMLValidation(System.Xml.XmlReader reader)
        {
            var xmlValidation = new XMLValidation();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                this.ReadValidationAttribute(reader, xmlValidation);
                // XPath is stored as read, with no legacy call rewriting.
                xmlValidation.XPath = reader[XML_ATTRIBUTE_XPATH];
                xmlValidation.IsType = EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                xmlValidation.OperationType = EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals);
                // ParentheseValuePicker (RightCriteria becomes Value)

                // PI875 Support Nested Caller
                xmlValidation.RightCriteria = ReplaceLegacyFunctionCaller(reader[XML_ATTRIBUTE_RIGHT_CRITERIA]);

                // Same case-insensitive parse with And as fallback as in the HL7 criterion.
                xmlValidation.OperatorType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
                xmlValidation.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                xmlValidation.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (this.ReadValidationElement(reader, xmlValidation) == false)
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return xmlValidation;
        }

        /// <summary>
        /// Reads a comparison against an expected message, which may be given as an attribute or as
        /// a child element, plus an optional HL7 comparison filter.
        /// </summary>
        private MessageComparisonValidation ReadMessageComparisonValidation(System.Xml.XmlReader reader)
        {
            var messageComparisonValidation = new MessageComparisonValidation();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                this.ReadValidationAttribute(reader, messageComparisonValidation);
                // The attribute value is stored as read; a child element with the same name later
                // takes its place with a rewritten value.
                messageComparisonValidation.ExpectedMessage = reader[XML_ATTRIBUTE_EXPECTED_MESSAGE];

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        // XML_ATTRIBUTE_EXPECTED_MESSAGE holds the same text as
                        // XML_ELEMENT_EXPECTED_MESSAGE, so this test matches the child element.
                        if (reader.LocalName == XML_ATTRIBUTE_EXPECTED_MESSAGE) // Tags (web services) can't be inside an element nearly same as attribute
                        {
                            // PI691 Support "Val"
                            messageComparisonValidation.ExpectedMessage = ReplaceLegacyFunctionCaller(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER)
                        {
                            // A new filter is created for each such child, so with several only
                            // the last one remains; its ReadXml must consume the whole element for
                            // the loop to move on.
                            messageComparisonValidation.HL7MessageComparisonFilter = new Almevan.Shared.HL7.HL7MessageComparisonFilter();
                            messageComparisonValidation.HL7MessageComparisonFilter.ReadXml(reader);
                        }
                        else if (this.ReadValidationElement(reader, messageComparisonValidation) == false)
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
        /// Reads a conformance validation, which carries only the shared Enabled attribute here;
        /// every child element is skipped.
        /// </summary>
        private MessageConformanceValidation ReadMessageConformanceValidation(System.Xml.XmlReader reader)
        {
            var messageConformanceValidation = new MessageConformanceValidation();

            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                this.ReadValidationAttribute(reader, messageConformanceValidation);

                reader.ReadStartElement();

                if (isEmptyElement == false)
                {
                    // Elements
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (this.ReadValidationElement(reader, messageConformanceValidation) == false)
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
        /// Sets only Enabled; each validation reader calls it before ReadStartElement, while the
        /// attributes are still visible.
        /// </summary>
        private void ReadValidationAttribute(System.Xml.XmlReader reader, Validation validation)
        {
            // Attributes
            validation.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
        }

        /// <summary>
        /// Returns false for every element, so in each validation reader any child not handled
        /// explicitly is skipped. If it returned true, it would have to consume the element first,
        /// or the caller's loop would meet the same element again and never end.
        /// </summary>
        private bool ReadValidationElement(System.Xml.XmlReader reader, Validation validation)
        {
            return false;
        }
    }
}
