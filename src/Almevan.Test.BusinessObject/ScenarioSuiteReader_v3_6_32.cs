/*
 * Turns a scenario suite XML document into its object model: a suite holds scenarios, a scenario
 * holds actions, an action holds tasks, and a task holds validations, with stored execution
 * records read next to each level. The element readers share one forward-only XmlReader pattern:
 * read the attributes while positioned on the start tag, step inside, dispatch on each child's
 * local name, skip unknown children, then consume the end tag. Task and validation readers
 * dispatch on a Type attribute to type-specific methods, which share helper pairs for the common
 * attributes and the common child elements. Reading a suite also registers embedded database and
 * network connections in the application-wide settings, so it changes state beyond the returned
 * object.
 */
using System;
using System.IO;
using System.Xml;

using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Json;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.Util;

namespace Almevan.Test.BusinessObject
{
    using System.Linq;

    /// <summary>
    /// Reader for one scenario suite file layout, exposed through IScenarioSuiteReader. It holds no
    /// fields, so all state lives in the XmlReader passed to each method and in the objects being
    /// built. Public methods can be called on a reader positioned at the matching element. Private
    /// methods are reached only through the dispatchers and the child loops below.
    /// </summary>
    public class ScenarioSuiteReader_v3_6_32 : IScenarioSuiteReader
    {
        #region XML Constants

        #region XML Attribute Names
        /// <summary>
        /// Attribute names are compared against the file as exact, case-sensitive strings by the
        /// XmlReader indexer. Renaming a value here changes which attribute is read and makes
        /// existing files load with defaults.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_MIN_WAIT_BEFORE_START = "MinWaitBeforeStart";
        public const string XML_ATTRIBUTE_MAX_WAIT_BEFORE_START = "MaxWaitBeforeStart";
        public const string XML_ATTRIBUTE_MIN_WAIT_AFTER_END = "MinWaitAfterEnd";
        public const string XML_ATTRIBUTE_MAX_WAIT_AFTER_END = "MaxWaitAfterEnd";
        public const string XML_ATTRIBUTE_VALIDATION_TYPE = "ValidationType";
        public const string XML_ATTRIBUTE_SPECIFICATION_ID = "SpecificationId";
        public const string XML_ATTRIBUTE_RECEIVED_MESSAGE_DATE = "ReceivedMessageDate";
        public const string XML_ATTRIBUTE_CALL_RESULT_DATE = "CallResultDate";
        public const string XML_ATTRIBUTE_LOOP_QUANTITY = "LoopQuantity";
        public const string XML_ATTRIBUTE_PERCENT_TO_EXECUTE = "PercentToExecute";
        /// <summary>
        /// The constant's name differs from its text; the string value is what is matched in the
        /// file, so the value must stay as written for existing files to keep loading this flag.
        /// </summary>
        public const string XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW = "InstanciateGeneratedParameterValuesNow";
        public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";
        public const string XML_ATTRIBUTE_LIBRARY_FILE_PATH = "LibraryFilePath";
        public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
        public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string XML_ATTRIBUTE_CONNECTION_ATTEMPTS = "ConnectionAttempts";
        public const string XML_ATTRIBUTE_WAIT_FOR_RESPONSE = "WaitForResponse";
        public const string XML_ATTRIBUTE_USE_XML_FORMAT = "UseXmlFormat";
        public const string XML_ATTRIBUTE_USE_XML_VALIDATION = "UseXmlValidation";
        public const string XML_ATTRIBUTE_USE_FILE = "UseFile";
        public const string XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID = "ConfigurationSpecificationId";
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
        /// This attribute name has the same text as XML_ELEMENT_EXPECTED_MESSAGE, which the message
        /// comparison reader uses to read both an attribute and a child element of that name.
        /// </summary>
        public const string XML_ATTRIBUTE_EXPECTED_MESSAGE = "ExpectedMessage";
        public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";
        public const string XML_ATTRIBUTE_COMMENT = "Comment";
        public const string XML_ATTRIBUTE_LOGS_FILE_PATH = "LogsFilePath";
        public const string XML_ATTRIBUTE_LOGS_FILE_ENCODING = "LogsFileEncoding";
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
        public const string XML_ATTRIBUTE_MESSAGE_DATE = "MessageDate";
        public const string XML_ATTRIBUTE_MESSAGE_OUTDATED = "MessageOutdated";
        public const string XML_ATTRIBUTE_LOGS_FILE_APPEND = "LogsFileAppend";
        public const string XML_ATTRIBUTE_PURGE_PENDING_MESSAGES = "PurgePendingMessages";
        public const string XML_ATTRIBUTE_XPATH = "XPath";
        public const string XML_ATTRIBUTE_WEB_SERVICE_TYPE = "WebServiceType";
        public const string XML_ATTRIBUTE_URI = "Uri";
        public const string XML_ATTRIBUTE_SOAP_ACTION = "SOAPAction";
        public const string XML_ATTRIBUTE_WAIT_BEFORE_START = "WaitBeforeStart";
        public const string XML_ATTRIBUTE_WAIT_AFTER_END = "WaitAfterEnd";
        public const string XML_ATTRIBUTE_LOOP_ITERATION = "LoopIteration";
        public const string XML_ATTRIBUTE_START_TIME = "StartTime";
        public const string XML_ATTRIBUTE_EXECUTION_TIME = "ExecutionTime";
        public const string XML_ATTRIBUTE_END_TIME = "EndTime";
        public const string XML_ATTRIBUTE_VERDICT = "Verdict";
        public const string XML_ATTRIBUTE_DATABASE_TYPE = "DatabaseType";
        public const string XML_ATTRIBUTE_CONNECTION_STRING = "ConnectionString";
        public const string XML_ATTRIBUTE_FILE_READER_TYPE = "FileReaderType";
        public const string XML_ATTRIBUTE_PARENT_ID = "ParentId";
        public const string XML_ATTRIBUTE_COLUMN_NAME = "ColumnName";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        /// <summary>
        /// Shares its text with XML_ELEMENT_VALIDATION. The check-list reader uses it as an
        /// attribute, while the task readers use the element constant to find child validation
        /// elements.
        /// </summary>
        public const string XML_ATTRIBUTE_VALIDATION = "Validation";
        public const string XML_ATTRIBUTE_STATUS = "Status";
        public const string XML_ATTRIBUTE_RESULT = "Result";
        public const string XML_ATTRIBUTE_LENGTH = "Length";
        #endregion

        #region XML Element Names
        /// <summary>
        /// Element names are compared with XmlReader.LocalName, so any namespace prefix on an
        /// element is ignored when dispatching.
        /// </summary>
        public const string XML_ELEMENT_SCENARIO = "Scenario";
        public const string XML_ELEMENT_ACTION = "Action";
        public const string XML_ELEMENT_TASK = "Task";
        /// <summary>
        /// Matched as a child element of both task definitions and task executions, and each match
        /// is handed to ReadValidation for type dispatch.
        /// </summary>
        public const string XML_ELEMENT_VALIDATION = "Validation";
        public const string XML_ELEMENT_DATABASE_CONNECTION = "DatabaseConnection";
        public const string XML_ELEMENT_DESCRIPTION = "Description";
        public const string XML_ELEMENT_NOTES = "Notes";
        public const string XML_ELEMENT_REQUIREMENTS = "Requirements";
        public const string XML_ELEMENT_SQL_QUERY = "SQLQuery";
        public const string XML_ELEMENT_QUERY_RESULT = "QueryResult";
        public const string XML_ELEMENT_PACKET = "Packet";
        public const string XML_ELEMENT_NETWORK_CONNECTION = "NetworkConnection";
        public const string XML_ELEMENT_EXPECTED_MESSAGE = "ExpectedMessage";
        public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER = "HL7MessageComparisonFilter";
        public const string XML_ELEMENT_GENERATOR = "Generator";
        public const string XML_ELEMENT_REQUEST = "Request";
        public const string XML_ELEMENT_RESULT = "Result";
        public const string XML_ELEMENT_ERROR = "Error";
        public const string XML_ELEMENT_SCENARIO_SUITE_EXECUTION = "ScenarioSuiteExecution";
        public const string XML_ELEMENT_SCENARIO_EXECUTION = "ScenarioExecution";
        public const string XML_ELEMENT_ACTION_EXECUTION = "ActionExecution";
        public const string XML_ELEMENT_TASK_EXECUTION = "TaskExecution";
        public const string XML_ELEMENT_OUTBOUND_MESSAGE = "OutboundMessage";
        public const string XML_ELEMENT_RETURNED_MESSAGE = "ReturnedMessage";
        public const string XML_ELEMENT_HEADER = "Header";
        public const string XML_ELEMENT_DOCUMENT = "Document";
        public const string XML_ELEMENT_STREAM = "Stream";
        public const string XML_ELEMENT_INSTRUCTION = "Instruction";
        #endregion
        #endregion

        #region Read ScenarioSuite
        /// <summary>
        /// Reads the root suite element together with everything nested in it and returns a
        /// populated ScenarioSuiteDefinition. The caller must leave the reader on the suite start
        /// tag, because this method checks NodeType directly and does not call MoveToContent. If
        /// the reader sits on whitespace or a declaration instead, the method returns an empty
        /// suite and leaves the reader where it was.
        /// </summary>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            // Created before the element check so that a reader that is not on an element still
            // gets a non-null, default suite back.
            var result = new ScenarioSuiteDefinition();

            if (reader.NodeType == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves the reader. For a self-closing tag such
                // as <ScenarioSuite Id="1"/> there is no end tag, so ReadEndElement further down
                // must be skipped; this flag is the only record of that once the reader has moved
                // on.
                var isEmptyElement = reader.IsEmptyElement;
                // All attributes are read here, while the reader is still on the start tag,
                // because the indexer reads the attributes of the current node and would return
                // null after ReadStartElement.
                result.Id = reader[XML_ATTRIBUTE_ID].TryParseInt();
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.MinWaitBeforeStart = reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START].TryParseInt();
                result.MaxWaitBeforeStart = reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START].TryParseInt();
                result.MinWaitAfterEnd = reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END].TryParseInt();
                result.MaxWaitAfterEnd = reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END].TryParseInt();
                // The configured default percentage is the value passed as the fallback when the
                // attribute is absent, so files written without PercentToExecute keep working.
                result.PercentToExecute = reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE].TryParseInt(IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // At suite and scenario level this flag is parsed with the no-argument overload,
                // while action definitions pass true, so the three levels can end up with
                // different values for files that omit the attribute.
                result.InstanciateGeneratedParameterValuesNow = reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW].TryParseBool();

                // Moves past the start tag. On an empty element this also consumes the whole
                // element, which is why the child loop is guarded by isEmptyElement.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace, comments and processing instructions. The
                    // loop runs while the next content node is a child element and stops at the
                    // suite's end tag. Each branch must consume its whole child element; a branch
                    // that left the reader in place would repeat the same child forever.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // Text is normalized by stripping every carriage return and then
                            // turning each line feed into the platform newline. For example
                            // "a\r\nb" becomes "a\nb" and then "a\r\nb" on Windows or "a\nb" on
                            // Linux, and a lone "\r" is dropped entirely.
                            result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Documents, scenarios, generators and executions are appended in file
                            // order, so the order of the lists matches the order of the elements.
                            result.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO)
                        {
                            result.Scenarios.Add(ReadScenarioDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // Generators parse themselves through their own ReadXml, which must
                            // consume the whole Generator element for the loop above to advance.
                            var generator = new Generator();
                            generator.ReadXml(reader);

                            result.Generators.Add(generator);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            // A DatabaseConnection element is not stored on the suite. It is
                            // parsed only to register it in the shared application settings.
                            var databaseConnection = new DatabaseConnection();
                            databaseConnection.ReadXml(reader);
                            // A connection is added only when no existing connection has the same
                            // Name, so a definition already present in the settings wins over the
                            // one in the file. If the DatabaseConnections list is null, the
                            // null-conditional yields null, the comparison with true is false, the
                            // negation is true, and the connection is added.
                            if (!(ApplicationContext.Instance.CommonSettings.DatabaseConnections?.Any(p => p.Name == databaseConnection.Name) == true))
                            {
                                // Only the name, database type and connection string are passed
                                // on; any other data parsed into databaseConnection is not kept.
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(databaseConnection.Name, databaseConnection.DatabaseType, databaseConnection.ConnectionString);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_NETWORK_CONNECTION)
                        {
                            var networkConnection = new NetworkConnection();
                            networkConnection.ReadXml(reader);
                            // Network connections are not gated by an existence check here; every
                            // parsed connection goes to AddOrReplaceNetworkConnection, so the
                            // settings hold whatever that method keeps after the file is read.
                            ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(networkConnection);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_SUITE_EXECUTION)
                        {
                            // Stored suite execution records sit beside the definition content and
                            // are read by the public ReadScenarioSuiteExecution.
                            result.ScenarioSuiteExecutions.Add(ReadScenarioSuiteExecution(reader));
                        }
                        else
                        {
                            // Unknown children, including elements from other file layouts, are
                            // skipped whole, subtree and all, which keeps the loop advancing.
                            reader.Skip();
                        }
                    }

                    // Consumes the suite end tag. It runs only for non-empty elements; an empty
                    // element was fully consumed by ReadStartElement.
                    reader.ReadEndElement();
                }

                // Update Sequence for each scenario
                if (result.ContainsScenario)
                {
                    // Sequence is the zero-based position in file order. Three Scenario elements
                    // get Sequence 0, 1 and 2, whatever their Id attributes say. This runs after
                    // the loop, so scenarios are renumbered even when their Ids are missing or
                    // duplicated.
                    for (var i = 0; i < result.Scenarios.Count; i++)
                    {
                        result.Scenarios[i].Sequence = i;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one Scenario element with its actions and stored executions. Unlike the suite
        /// reader it calls MoveToContent first, so leading whitespace before the element is
        /// tolerated. It is public and can also be called on its own with a reader placed at a
        /// Scenario element.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            var result = new ScenarioDefinition();

            // If the content node is not an element, such as an end tag, an empty
            // ScenarioDefinition is returned and nothing is consumed.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                result.Id = reader[XML_ATTRIBUTE_ID].TryParseInt();
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.MinWaitBeforeStart = reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START].TryParseInt();
                result.MaxWaitBeforeStart = reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START].TryParseInt();
                result.MinWaitAfterEnd = reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END].TryParseInt();
                result.MaxWaitAfterEnd = reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END].TryParseInt();
                // LoopQuantity is kept as the raw attribute string, not parsed to a number, so
                // whatever text the file holds is passed through unchanged.
                result.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                result.PercentToExecute = reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE].TryParseInt(IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                result.InstanciateGeneratedParameterValuesNow = reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW].TryParseBool();

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            result.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION)
                        {
                            // Actions are read recursively through ReadActionDefinition, which
                            // also consumes the whole Action element so this loop can continue
                            // with the next sibling.
                            result.Actions.Add(ReadActionDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_EXECUTION)
                        {
                            // The scenario-level loop accepts ScenarioExecution children only;
                            // ActionExecution or TaskExecution elements at this level fall through
                            // to Skip.
                            result.ScenarioExecutions.Add(ReadScenarioExecution(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // Update Sequence for each action
                if (result.ContainsAction)
                {
                    // Same zero-based renumbering as for scenarios: actions get their Sequence
                    // from their position among this scenario's Action elements.
                    for (var i = 0; i < result.Actions.Count; i++)
                    {
                        result.Actions[i].Sequence = i;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one Action element, its tasks and its stored executions, following the same
        /// attribute-first, then-children pattern as the scenario reader.
        /// </summary>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            var result = new ActionDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                result.Id = reader[XML_ATTRIBUTE_ID].TryParseInt();
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.MinWaitBeforeStart = reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START].TryParseInt();
                result.MaxWaitBeforeStart = reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START].TryParseInt();
                result.MinWaitAfterEnd = reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END].TryParseInt();
                result.MaxWaitAfterEnd = reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END].TryParseInt();
                result.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                result.PercentToExecute = reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE].TryParseInt(IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // Action definitions pass true as the fallback for this flag, unlike suites and
                // scenarios, so an Action element without the attribute gets true.
                result.InstanciateGeneratedParameterValuesNow = reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW].TryParseBool(true);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            result.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_TASK)
                        {
                            // Each Task element is dispatched by its Type attribute in
                            // ReadTaskDefinition, so the list can hold a mix of task definition
                            // subclasses.
                            result.Tasks.Add(ReadTaskDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION_EXECUTION)
                        {
                            // ActionExecution children are read by the public ReadActionExecution,
                            // which expects the reader on the element; MoveToContent in the loop
                            // condition has already placed it there.
                            result.ActionExecutions.Add(ReadActionExecution(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // Update Sequence for each task
                if (result.ContainsTask)
                {
                    // Tasks receive zero-based Sequence values in file order within their action,
                    // the same rule as for scenarios and actions.
                    for (var i = 0; i < result.Tasks.Count; i++)
                    {
                        result.Tasks[i].Sequence = i;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Chooses the task definition reader from the Type attribute of the current element. The
        /// reader must already be on the Task start tag, since the attribute is read without
        /// MoveToContent.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            // A missing or unrecognized Type attribute falls back to ManualTask, so unknown task
            // kinds load as manual tasks instead of failing.
            var taskType = reader[XML_ATTRIBUTE_TYPE].TryParse(TestElementType.ManualTask);

            switch (taskType)
            {
                // Both outbound kinds share one reader, so the returned object is an
                // OutboundMessageTaskDefinition in either case.
                case TestElementType.OutboundHL7Task:
                case TestElementType.OutboundHL7FileTask:
                    return ReadOutboundMessageTaskDefinition(reader);
                case TestElementType.InboundHL7Task:
                    return ReadInboundMessageTaskDefinition(reader);
                case TestElementType.SQLQueryTask:
                    return ReadSQLQueryTaskDefinition(reader);
                case TestElementType.CommandLineTask:
                    return ReadCommandLineTaskDefinition(reader);
                case TestElementType.HL7FileReaderTask:
                    return ReadFileReaderTaskDefinition(reader);
                case TestElementType.WebServiceTask:
                    return ReadWebServiceTaskDefinition(reader);
                // Any type without its own case, including ManualTask itself, goes to the manual
                // task reader, which keeps only the shared attributes and an Instruction element.
                default:
                    return ReadManualTaskDefinition(reader);
            }
        }

        /// <summary>
        /// Chooses the validation reader from the Type attribute of the current Validation element.
        /// Task definitions and task executions both route their Validation children through here.
        /// </summary>
        public Validation ReadValidation(XmlReader reader)
        {
            // Missing or unparseable Type attributes resolve to Default, which the switch maps to
            // the basic key, operator and value validation.
            var validationType = reader[XML_ATTRIBUTE_TYPE].TryParse(ValidationType.Default);

            switch (validationType)
            {
                case ValidationType.CheckList:
                    return ReadCheckListValidation(reader);
                case ValidationType.DataSet:
                    return ReadDataSetValidation(reader);
                case ValidationType.HL7:
                    return ReadHL7Validation(reader);
                case ValidationType.MessageComparison:
                    return ReadMessageComparisonValidation(reader);
                case ValidationType.MessageConformance:
                    return ReadMessageConformanceValidation(reader);
                case ValidationType.XML:
                    return ReadXMLValidation(reader);
                // Default and every value without its own case share the basic validation reader,
                // so an unfamiliar validation type still loads as a BasicValidation.
                case ValidationType.Default:
                default:
                    return ReadDefaultValidation(reader);
            }
        }

        /// <summary>
        /// Reads a Document element: Name and FilePath attributes plus optional embedded content
        /// held in a Stream child. It is shared by suites, scenarios, actions, task definitions and
        /// check-list validations.
        /// </summary>
        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            var result = new ScenarioSuiteDocument();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                // Name and FilePath are taken before stepping inside, because the Stream child's
                // own attributes are read later from a different node.
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_STREAM)
                        {
                            // The Length attribute belongs to the Stream element, so it is read
                            // here while the reader is on that child, before ReadStream moves past
                            // it.
                            var length = reader[XML_ATTRIBUTE_LENGTH].TryParseInt();

                            // The parsed Length is passed to the ReadStream extension together
                            // with the reader. If a document holds several Stream children, each
                            // one replaces the previous value, so the last one is kept.
                            result.Stream = reader.ReadStream(length);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a stored suite execution record: id, waits, start and end times, verdict and an
        /// optional Error child. It checks NodeType directly, so the caller must position the
        /// reader on the element first, as the suite loop does.
        /// </summary>
        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            var result = new ScenarioSuiteExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                // Execution Ids are kept as strings, while definition Ids are parsed to integers,
                // so the two kinds of Id are not interchangeable.
                result.Id = reader[XML_ATTRIBUTE_ID];
                result.WaitBeforeStart = reader[XML_ATTRIBUTE_WAIT_BEFORE_START].TryParseInt();
                result.WaitAfterEnd = reader[XML_ATTRIBUTE_WAIT_AFTER_END].TryParseInt();
                result.StartTime = reader[XML_ATTRIBUTE_START_TIME].TryParseWithStandardFormat();
                result.EndTime = reader[XML_ATTRIBUTE_END_TIME].TryParseWithStandardFormat();
                // A missing or unknown Verdict loads as NotStarted, so an incomplete record reads
                // as an execution that never ran.
                result.Verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse(ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            // The Error text is stored as read, without the newline normalization
                            // applied to descriptions and notes.
                            result.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a stored scenario execution record, which adds a ParentId and a LoopIteration to
        /// the suite-level fields. The attribute and child handling matches the suite execution
        /// reader.
        /// </summary>
        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            // Constructed with an empty string argument; the Id and ParentId are then taken from
            // the attributes below.
            var result = new ScenarioExecution(string.Empty);

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                result.Id = reader[XML_ATTRIBUTE_ID];
                result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                // LoopIteration is parsed as an integer, unlike LoopQuantity on definitions, which
                // is kept as text.
                result.LoopIteration = reader[XML_ATTRIBUTE_LOOP_ITERATION].TryParseInt();
                result.WaitBeforeStart = reader[XML_ATTRIBUTE_WAIT_BEFORE_START].TryParseInt();
                result.WaitAfterEnd = reader[XML_ATTRIBUTE_WAIT_AFTER_END].TryParseInt();
                result.StartTime = reader[XML_ATTRIBUTE_START_TIME].TryParseWithStandardFormat();
                result.EndTime = reader[XML_ATTRIBUTE_END_TIME].TryParseWithStandardFormat();
                result.Verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse(ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            result.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a stored action execution record with the same attributes and Error child as a
        /// scenario execution, building an ActionExecution.
        /// </summary>
        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            var result = new ActionExecution(string.Empty);

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                // As with scenario executions, Id and ParentId are raw strings taken straight from
                // the attributes.
                result.Id = reader[XML_ATTRIBUTE_ID];
                result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                result.LoopIteration = reader[XML_ATTRIBUTE_LOOP_ITERATION].TryParseInt();
                result.WaitBeforeStart = reader[XML_ATTRIBUTE_WAIT_BEFORE_START].TryParseInt();
                result.WaitAfterEnd = reader[XML_ATTRIBUTE_WAIT_AFTER_END].TryParseInt();
                result.StartTime = reader[XML_ATTRIBUTE_START_TIME].TryParseWithStandardFormat();
                result.EndTime = reader[XML_ATTRIBUTE_END_TIME].TryParseWithStandardFormat();
                result.Verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse(ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            result.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Task execution counterpart of ReadTaskDefinition: it dispatches on the Type attribute of
        /// the current TaskExecution element to the matching private reader.
        /// </summary>
        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            // A missing or unknown Type again means ManualTask, so unknown execution records load
            // as manual task executions.
            var taskType = reader[XML_ATTRIBUTE_TYPE].TryParse(TestElementType.ManualTask);

            switch (taskType)
            {
                case TestElementType.OutboundHL7Task:
                case TestElementType.OutboundHL7FileTask:
                    return ReadOutboundMessageTaskExecution(reader);
                case TestElementType.InboundHL7Task:
                    return ReadInboundMessageTaskExecution(reader);
                case TestElementType.SQLQueryTask:
                    return ReadSQLQueryTaskExecution(reader);
                case TestElementType.CommandLineTask:
                    return ReadCommandLineTaskExecution(reader);
                case TestElementType.HL7FileReaderTask:
                    return ReadFileReaderTaskExecution(reader);
                case TestElementType.WebServiceTask:
                    return ReadWebServiceTaskExecution(reader);
                default:
                    return ReadManualTaskExecution(reader);
            }
        }

        /// <summary>
        /// Reads an SQL query task definition: the shared task attributes, connection selection
        /// attributes and the SQLQuery child. The element-specific branch is tested before the
        /// shared element helper, so an SQLQuery child never reaches it.
        /// </summary>
        private SQLQueryTaskDefinition ReadSQLQueryTaskDefinition(XmlReader reader)
        {
            var result = new SQLQueryTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Shared attributes (id, name, waits, logging, validation type, specification and
                // expected message count) are filled by one helper so all task kinds parse them
                // the same way.
                ReadTaskDefinitionAttribute(reader, result);

                // Definitions store only whether to use the default connection and a connection
                // name; the database type and connection string appear on SQL executions instead.
                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            // The query text is stored as read, with no newline normalization.
                            result.SQLQuery = reader.ReadElementString();
                        }
                        else if (!ReadTaskDefinitionElement(reader, result))
                        {
                            // Skip runs only when ReadTaskDefinitionElement returns false, meaning
                            // it did not consume the element; calling Skip after a consumed
                            // element would skip the next sibling.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads an outbound message task definition, which covers both outbound type values.
        /// Connection, format and file attributes are read here, and the message body comes from a
        /// Packet child.
        /// </summary>
        private OutboundMessageTaskDefinition ReadOutboundMessageTaskDefinition(XmlReader reader)
        {
            var result = new OutboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // The class constant supplies the connection attempt count when the attribute is
                // missing; the execution reader passes no such fallback.
                result.ConnectionAttempts = reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS].TryParseInt(OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS);
                // WaitForResponse falls back to true, so an outbound task without the attribute
                // waits for a response.
                result.WaitForResponse = reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE].TryParseBool(true);
                result.UseXmlFormat = reader[XML_ATTRIBUTE_USE_XML_FORMAT].TryParseBool();
                result.UseFile = reader[XML_ATTRIBUTE_USE_FILE].TryParseBool();
                result.ConfigurationSpecificationId = reader[XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID];
                // Segment delimiter falls back to EndOfLineDelimiterType.R when the attribute is
                // absent or unparseable.
                result.SegmentDelimiter = reader[XML_ATTRIBUTE_SEGMENT_DELIMITER].TryParse(EndOfLineDelimiterType.R);
                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                result.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The Packet text is kept raw, without the carriage return and line feed
                        // normalization used for descriptions, so any segment separators inside it
                        // are left as read.
                        if (reader.LocalName == XML_ELEMENT_PACKET)
                        {
                            result.Packet = reader.ReadElementString();
                        }
                        else if (!ReadTaskDefinitionElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a manual task definition: the shared attributes plus an Instruction child holding
        /// the instruction text.
        /// </summary>
        private ManualTaskDefinition ReadManualTaskDefinition(XmlReader reader)
        {
            var result = new ManualTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The instruction text is taken as read, without newline normalization.
                        if (reader.LocalName == XML_ELEMENT_INSTRUCTION)
                        {
                            result.Instruction = reader.ReadElementString();
                        }
                        else if (!ReadTaskDefinitionElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads an inbound message task definition: shared attributes, connection selection,
        /// listening settings and a purge flag; it has no type-specific child elements.
        /// </summary>
        private InboundMessageTaskDefinition ReadInboundMessageTaskDefinition(XmlReader reader)
        {
            var result = new InboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // ListenToMessageCount falls back to 1 here, while the execution reader uses the
                // no-argument overload, so the two can differ for the same missing attribute.
                result.ListenToMessageCount = reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT].TryParseInt(1);
                result.ListenUntilTimeout = reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT].TryParseBool();

                //ReceiverType was added in 3.3.18. For older scenario suite, set default used before 3.3.18 : Manual = 0, Automatic = 1 
                result.ReceiverType = ReceiverType.MLLPr2;

                // Read after ReceiverType is assigned, but still before ReadStartElement, so the
                // attribute indexer still refers to the Task element.
                result.PurgePendingMessages = reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES].TryParseBool();

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // With no type-specific children, every child either goes to the shared
                        // helper or is skipped.
                        if (!ReadTaskDefinitionElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a command line task definition: the shared attributes plus FilePath and
        /// Parameters, both kept as raw strings.
        /// </summary>
        private CommandLineTaskDefinition ReadCommandLineTaskDefinition(XmlReader reader)
        {
            var result = new CommandLineTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                // FilePath and Parameters are stored exactly as written in the file, with no path
                // or argument processing here.
                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                result.Parameters = reader[XML_ATTRIBUTE_PARAMETERS];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadTaskDefinitionElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a file reader task definition: the shared attributes plus file source, search and
        /// credential attributes.
        /// </summary>
        private FileReaderTaskDefinition ReadFileReaderTaskDefinition(XmlReader reader)
        {
            var result = new FileReaderTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                // The definition uses the HL7FileReaderType attribute name, while the execution
                // reader looks for FileReaderType; both fall back to HL7FileReaderType.File.
                result.HL7FileReaderType = reader[XML_ATTRIBUTE_HL7_FILE_READER_TYPE].TryParse(HL7FileReaderType.File);
                result.Filename = reader[XML_ATTRIBUTE_FILENAME];
                result.DirectoryPath = reader[XML_ATTRIBUTE_DIRECTORY_PATH];
                result.UseLibrary = reader[XML_ATTRIBUTE_USE_LIBRARY].TryParseBool();
                result.RecursiveSearch = reader[XML_ATTRIBUTE_RECURSIVE_SEARCH].TryParseBool();
                result.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
                result.UseRegex = reader[XML_ATTRIBUTE_USE_REGEX].TryParseBool();
                result.Username = reader[XML_ATTRIBUTE_USERNAME];
                // Username and Password are read as plain attribute strings like the other file
                // reader settings.
                result.Password = reader[XML_ATTRIBUTE_PASSWORD];
                result.Timeout = reader[XML_ATTRIBUTE_TIMEOUT].TryParseInt();

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadTaskDefinitionElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a web service task definition: method type, connection selection, Uri and
        /// SOAPAction attributes, plus a Request body and any number of Header children.
        /// </summary>
        private WebServiceTaskDefinition ReadWebServiceTaskDefinition(XmlReader reader)
        {
            var result = new WebServiceTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                result.WebServiceType = reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE].TryParse(WebServiceType.Get);
                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.Uri = reader[XML_ATTRIBUTE_URI];
                result.SOAPAction = reader[XML_ATTRIBUTE_SOAP_ACTION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Request and Header are checked before the shared helper, so these names
                        // are handled here and never reach ReadTaskDefinitionElement.
                        if (reader.LocalName == XML_ELEMENT_REQUEST)
                        {
                            result.Request = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HEADER)
                        {
                            // Each Header element parses itself through WebServiceHeader.ReadXml
                            // and is appended, so repeated headers keep their file order.
                            var header = new WebServiceHeader();
                            header.ReadXml(reader);

                            result.Headers.Add(header);
                        }
                        else if (!ReadTaskDefinitionElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Fills the attributes shared by every task definition kind. It reads only attributes and
        /// does not move the reader, so callers must invoke it before ReadStartElement.
        /// </summary>
        private void ReadTaskDefinitionAttribute(XmlReader reader, BaseTaskDefinition result)
        {
            result.Id = reader[XML_ATTRIBUTE_ID].TryParseInt();
            result.Name = reader[XML_ATTRIBUTE_NAME];
            result.MinWaitBeforeStart = reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START].TryParseInt();
            result.MaxWaitBeforeStart = reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START].TryParseInt();
            result.MinWaitAfterEnd = reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END].TryParseInt();
            result.MaxWaitAfterEnd = reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END].TryParseInt();
            result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
            result.LogsFileAppend = reader[XML_ATTRIBUTE_LOGS_FILE_APPEND].TryParseBool();
            result.LogsFileEncoding = reader[XML_ATTRIBUTE_LOGS_FILE_ENCODING];
            // A missing or unparseable ValidationType falls back to Default.
            result.ValidationType = reader[XML_ATTRIBUTE_VALIDATION_TYPE].TryParse(ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            // -1 is the fallback when ExpectedMessageCount is absent, so files without the
            // attribute load with -1.
            result.ExpectedMessageCount = reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT].TryParseInt(-1);
        }

        /// <summary>
        /// Handles the child elements common to every task definition. It returns true when it
        /// consumed the element and false when it left the reader untouched, which tells the caller
        /// to Skip it.
        /// </summary>
        private bool ReadTaskDefinitionElement(XmlReader reader, BaseTaskDefinition result)
        {
            // Description, Requirements and Notes get the same newline normalization here as at
            // suite, scenario and action level.
            if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
            {
                result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
            }
            else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
            {
                result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
            }
            else if (reader.LocalName == XML_ELEMENT_NOTES)
            {
                result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
            }
            else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
            {
                result.Documents.Add(ReadScenarioSuiteDocument(reader));
            }
            else if (reader.LocalName == XML_ELEMENT_VALIDATION)
            {
                // Validations go through the ReadValidation dispatcher, so one task can hold
                // validations of different subclasses.
                result.Validations.Add(ReadValidation(reader));
            }
            else if (reader.LocalName == XML_ELEMENT_TASK_EXECUTION)
            {
                // Task definitions nest their stored TaskExecution records, which go through the
                // ReadTaskExecution dispatcher.
                result.TaskExecutions.Add(ReadTaskExecution(reader));
            }
            else
            {
                // The reader has not moved, so the caller still sees the unmatched element and
                // decides to skip it.
                return false;
            }

            // Each matched branch above has consumed a whole element, which is the condition for
            // returning true.
            return true;
        }

        /// <summary>
        /// Reads an outbound message task execution: the shared execution attributes, the
        /// connection and format settings that were used, and the sent message from an
        /// OutboundMessage child.
        /// </summary>
        private OutboundMessageTaskExecution ReadOutboundMessageTaskExecution(XmlReader reader)
        {
            var result = new OutboundMessageTaskExecution();

            // Reached from ReadTaskExecution, which is called only from the definition child loop
            // after MoveToContent, so the reader is already on the element.
            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // No fallback is passed here, unlike the definition reader's connection attempt
                // constant.
                result.ConnectionAttempts = reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS].TryParseInt();
                result.WaitForResponse = reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE].TryParseBool(true);
                result.UseXmlFormat = reader[XML_ATTRIBUTE_USE_XML_FORMAT].TryParseBool();
                result.SegmentDelimiter = reader[XML_ATTRIBUTE_SEGMENT_DELIMITER].TryParse(EndOfLineDelimiterType.R);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_OUTBOUND_MESSAGE)
                        {
                            // The outbound message text is stored raw.
                            result.OutboundMessage = reader.ReadElementString();
                        }
                        else if (!ReadTaskExecutionElements(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads an inbound message task execution: shared execution attributes, connection and
        /// listening settings, and the message text from a ReturnedMessage child.
        /// </summary>
        private InboundMessageTaskExecution ReadInboundMessageTaskExecution(XmlReader reader)
        {
            var result = new InboundMessageTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.PurgePendingMessages = reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES].TryParseBool();
                // Parsed with the no-argument overload, unlike the fallback of 1 used for inbound
                // task definitions.
                result.ListenToMessageCount = reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT].TryParseInt();
                result.ListenUntilTimeout = reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT].TryParseBool();

                //ReceiverType was added in 3.3.18. For older scenario suite, set default used before 3.3.18 : Manual = 0, Automatic = 1 
                result.ReceiverType = ReceiverType.MLLPr2;

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_RETURNED_MESSAGE)
                        {
                            // The returned message text is stored raw; other children go to the
                            // shared execution helper or are skipped.
                            result.ReturnedMessage = reader.ReadElementString();
                        }
                        else if (!ReadTaskExecutionElements(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads an SQL query task execution: shared attributes, the connection details that were
        /// used, the SQLQuery text and a QueryResult data set.
        /// </summary>
        private SQLQueryTaskExecution ReadSQLQueryTaskExecution(XmlReader reader)
        {
            var result = new SQLQueryTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
                // The database type is parsed case-insensitively through EnumUtil, unlike the
                // other enum attributes in this reader, with MsSQL as the fallback.
                result.DatabaseType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_DATABASE_TYPE], DatabaseType.MsSQL);
                result.ConnectionString = reader[XML_ATTRIBUTE_CONNECTION_STRING];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            result.SQLQuery = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_QUERY_RESULT)
                        {
                            // A fresh CxDataSet is created for each QueryResult child and reads
                            // itself from the reader, so a later QueryResult replaces an earlier
                            // one.
                            result.QueryResult = new CxDataSet();
                            result.QueryResult.ReadXml(reader);
                        }
                        else if (!ReadTaskExecutionElements(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a command line task execution: shared attributes plus FilePath and Parameters as
        /// raw strings.
        /// </summary>
        private CommandLineTaskExecution ReadCommandLineTaskExecution(XmlReader reader)
        {
            var result = new CommandLineTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                result.Parameters = reader[XML_ATTRIBUTE_PARAMETERS];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadTaskExecutionElements(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a file reader task execution: shared attributes plus the file source, search and
        /// credential settings that were used.
        /// </summary>
        private FileReaderTaskExecution ReadFileReaderTaskExecution(XmlReader reader)
        {
            var result = new FileReaderTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                // Uses the FileReaderType attribute name, not the HL7FileReaderType name read for
                // definitions, with File as the fallback.
                result.FileReaderType = reader[XML_ATTRIBUTE_FILE_READER_TYPE].TryParse(HL7FileReaderType.File);
                result.UseLibrary = reader[XML_ATTRIBUTE_USE_LIBRARY].TryParseBool();
                result.Filename = reader[XML_ATTRIBUTE_FILENAME];
                result.DirectoryPath = reader[XML_ATTRIBUTE_DIRECTORY_PATH];
                result.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
                result.RecursiveSearch = reader[XML_ATTRIBUTE_RECURSIVE_SEARCH].TryParseBool();
                result.UseRegex = reader[XML_ATTRIBUTE_USE_REGEX].TryParseBool();
                result.Username = reader[XML_ATTRIBUTE_USERNAME];
                result.Password = reader[XML_ATTRIBUTE_PASSWORD];
                result.Timeout = reader[XML_ATTRIBUTE_TIMEOUT].TryParseInt();

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadTaskExecutionElements(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a web service task execution: method type, connection, Uri and SOAPAction
        /// attributes, plus Request and repeated Header children, as in the definition reader.
        /// </summary>
        private WebServiceTaskExecution ReadWebServiceTaskExecution(XmlReader reader)
        {
            var result = new WebServiceTaskExecution(string.Empty);

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                // A missing or unparseable WebServiceType falls back to Get, matching the
                // definition reader.
                result.WebServiceType = reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE].TryParse(WebServiceType.Get);
                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.Uri = reader[XML_ATTRIBUTE_URI];
                result.SOAPAction = reader[XML_ATTRIBUTE_SOAP_ACTION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_REQUEST)
                        {
                            result.Request = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HEADER)
                        {
                            var header = new WebServiceHeader();
                            header.ReadXml(reader);

                            result.Headers.Add(header);
                        }
                        else if (!ReadTaskExecutionElements(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a manual task execution: shared execution attributes plus an Instruction child.
        /// </summary>
        private ManualTaskExecution ReadManualTaskExecution(XmlReader reader)
        {
            var result = new ManualTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_INSTRUCTION)
                        {
                            result.Instruction = reader.ReadElementString();
                        }
                        else if (!ReadTaskExecutionElements(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Fills the attributes shared by every task execution kind. It does not move the reader
        /// and must run before ReadStartElement. Unlike the definition helper, it reads no Id and
        /// no Name attribute.
        /// </summary>
        private void ReadTaskExecutionAttributes(XmlReader reader, BaseTaskExecution result)
        {
            result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
            result.WaitBeforeStart = reader[XML_ATTRIBUTE_WAIT_BEFORE_START].TryParseInt();
            result.WaitAfterEnd = reader[XML_ATTRIBUTE_WAIT_AFTER_END].TryParseInt();
            result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
            result.LogsFileAppend = reader[XML_ATTRIBUTE_LOGS_FILE_APPEND].TryParseBool();
            result.LogsFileEncoding = reader[XML_ATTRIBUTE_LOGS_FILE_ENCODING];
            result.StartTime = reader[XML_ATTRIBUTE_START_TIME].TryParseWithStandardFormat();
            result.EndTime = reader[XML_ATTRIBUTE_END_TIME].TryParseWithStandardFormat();
            // A missing Verdict loads as NotStarted, as for suite, scenario and action executions.
            result.Verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse(ExecutionStatus.NotStarted);
            result.ValidationType = reader[XML_ATTRIBUTE_VALIDATION_TYPE].TryParse(ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            // -1 is the fallback for ExpectedMessageCount, the same as for task definitions.
            result.ExpectedMessageCount = reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT].TryParseInt(-1);
        }

        /// <summary>
        /// Handles Error, Result and Validation children common to task executions, returning true
        /// only when it consumed the element, so callers Skip on false.
        /// </summary>
        private bool ReadTaskExecutionElements(XmlReader reader, BaseTaskExecution result)
        {
            // Error and Result are stored as raw text, without newline normalization.
            if (reader.LocalName == XML_ELEMENT_ERROR)
            {
                result.Error = reader.ReadElementString();
            }
            else if (reader.LocalName == XML_ELEMENT_RESULT)
            {
                result.Result = reader.ReadElementString();
            }
            else if (reader.LocalName == XML_ELEMENT_VALIDATION)
            {
                // Validations recorded with an execution go through the same type dispatch as
                // definition validations.
                result.Validations.Add(ReadValidation(reader));
            }
            else
            {
                // No element was consumed, so the caller must skip it to keep its loop advancing.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads a basic validation: the Enabled flag plus Key, Operator and Value attributes. It
        /// is used for the Default type and for any type without its own reader.
        /// </summary>
        private BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            var result = new BasicValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                result.Key = reader[XML_ATTRIBUTE_KEY];
                // A missing or unknown Operator falls back to MustContain.
                result.Operator = reader[XML_ATTRIBUTE_OPERATOR].TryParse(ValidationOperationType.MustContain);
                result.Value = reader[XML_ATTRIBUTE_VALUE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a check-list validation: validation text, status, result and at most one attached
        /// document.
        /// </summary>
        private CheckListValidation ReadCheckListValidation(XmlReader reader)
        {
            var result = new CheckListValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                result.Validation = reader[XML_ATTRIBUTE_VALIDATION];
                // Status falls back to NotStarted, the same enum and fallback used for execution
                // verdicts.
                result.Status = reader[XML_ATTRIBUTE_STATUS].TryParse(ExecutionStatus.NotStarted);
                result.Result = reader[XML_ATTRIBUTE_RESULT];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // A check list keeps a single Document, not a list, so a second
                            // Document child replaces the first.
                            result.Document = ReadScenarioSuiteDocument(reader);
                        }
                        else if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a data set validation: a column name compared through Is, operation and right-hand
        /// criteria attributes, combined with neighbouring validations through an operator and
        /// opening and closing parentheses.
        /// </summary>
        private DataSetValidation ReadDataSetValidation(XmlReader reader)
        {
            var result = new DataSetValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                result.ColumnName = reader[XML_ATTRIBUTE_COLUMN_NAME];
                // The fallbacks are Is for IsType, Equals for OperationType and And for
                // OperatorType, so a bare element means "column is equal to criteria, combined
                // with AND".
                result.IsType = reader[XML_ATTRIBUTE_IS_TYPE].TryParse(FilterIsType.Is);
                result.OperationType = reader[XML_ATTRIBUTE_OPERATION_TYPE].TryParse(FilterOperationType.Equals);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                result.OperatorType = reader[XML_ATTRIBUTE_OPERATOR_TYPE].TryParse(OperatorType.And);
                result.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                result.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads an HL7 validation: the segment, field, repetition, component and sub-component
        /// position, a comparison with right-hand criteria, and grouping through an operator and
        /// parentheses.
        /// </summary>
        private HL7Validation ReadHL7Validation(XmlReader reader)
        {
            var result = new HL7Validation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                result.OperatorType = reader[XML_ATTRIBUTE_OPERATOR_TYPE].TryParse(OperatorType.And);
                result.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                result.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                // The four position values are parsed as integers with the no-argument overload.
                result.Field = reader[XML_ATTRIBUTE_FIELD].TryParseInt();
                result.FieldRepetition = reader[XML_ATTRIBUTE_FIELD_REPETITION].TryParseInt();
                result.Component = reader[XML_ATTRIBUTE_COMPONENT].TryParseInt();
                result.SubComponent = reader[XML_ATTRIBUTE_SUB_COMPONENT].TryParseInt();
                result.IsType = reader[XML_ATTRIBUTE_IS_TYPE].TryParse(FilterIsType.Is);
                result.OperationType = reader[XML_ATTRIBUTE_OPERATION_TYPE].TryParse(FilterOperationType.Equals);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                result.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
                // XML_ELEMENT_DESCRIPTION has the same text as the Description attribute name, so
                // this reads a Description attribute on the validation element, not a child
                // element.
                result.Description = reader[XML_ELEMENT_DESCRIPTION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a message comparison validation: the expected message, which may come from an
        /// attribute or a child element, and an optional HL7 comparison filter.
        /// </summary>
        private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            var result = new MessageComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                // The attribute value is read first; an ExpectedMessage child, when present,
                // replaces it inside the loop below.
                result.ExpectedMessage = reader[XML_ELEMENT_EXPECTED_MESSAGE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE)
                        {
                            // Taken as raw text, and later children of the same name replace
                            // earlier ones.
                            result.ExpectedMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER)
                        {
                            // A new filter is created for each HL7MessageComparisonFilter child
                            // and reads itself from the reader, consuming the whole element.
                            result.HL7MessageComparisonFilter = new HL7MessageComparisonFilter();
                            result.HL7MessageComparisonFilter.ReadXml(reader);
                        }
                        else if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a message conformance validation, which carries only the common Enabled flag;
        /// every child element is skipped.
        /// </summary>
        private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            var result = new MessageConformanceValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads an XML validation: an XPath expression with Is, operation, right-hand criteria,
        /// operator and parenthesis attributes, using the same fallbacks as the data set
        /// validation.
        /// </summary>
        private XMLValidation ReadXMLValidation(XmlReader reader)
        {
            var result = new XMLValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                // The XPath text is stored as written; it is not compiled or checked while
                // reading.
                result.XPath = reader[XML_ATTRIBUTE_XPATH];
                result.IsType = reader[XML_ATTRIBUTE_IS_TYPE].TryParse(FilterIsType.Is);
                result.OperationType = reader[XML_ATTRIBUTE_OPERATION_TYPE].TryParse(FilterOperationType.Equals);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                result.OperatorType = reader[XML_ATTRIBUTE_OPERATOR_TYPE].TryParse(OperatorType.And);
                result.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                result.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the attribute shared by every validation kind. Like the task helpers it only reads
        /// attributes and must run before ReadStartElement.
        /// </summary>
        private void ReadValidationAttribute(XmlReader reader, Validation validation)
        {
            // Enabled is parsed with the no-argument overload, so an element without it gets that
            // overload's fallback value.
            validation.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool();
        }

        /// <summary>
        /// Hook for child elements common to all validations; each validation reader calls it for
        /// children it does not handle itself.
        /// </summary>
        private bool ReadValidationElement(XmlReader reader, Validation validation)
        {
            // Returning false leaves the element unconsumed, so the caller skips it; with this
            // body, validations keep only the children their own readers match.
            return false;
        }
        #endregion
    }
}
