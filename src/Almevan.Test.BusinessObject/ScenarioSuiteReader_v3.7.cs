/*
 * Builds an object tree from a scenario-suite XML document by walking a forward-only XmlReader.
 * The tree holds suite, scenario, action and task definitions, their validations, attached
 * documents and recorded executions. ReadScenarioSuiteDefinition is the entry point. Each level
 * reads its attributes while the reader is on its start tag, then loops over child elements and
 * passes each to the reader for the next level down, so control descends suite → scenario → action
 * → task → validation. Task and validation elements are routed by their Type attribute to
 * type-specific methods that share helper routines for common attributes and children. Database
 * and network connections found in a suite are merged into application-wide settings rather than
 * kept on the result.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Holds no fields, only name constants and methods, so all parsing state lives in the
    /// XmlReader passed to each call. Instances can therefore be reused. Every public and private
    /// reader method must leave the reader just past the element it consumed, because each parent
    /// loop relies on that to make progress.
    /// </summary>
    public class ScenarioSuiteReader_v3_7 : IScenarioSuiteReader
    {
        #region XML Tags

        /// <summary>
        /// Attribute names as they appear in suite files. The string values, not the constant
        /// names, define the file format, so changing a value makes existing files unreadable by
        /// these methods.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";

        public const string XML_ATTRIBUTE_NAME = "Name";

        public const string XML_ATTRIBUTE_MIN_WAIT_BEFORE_START = "MinWaitBeforeStart";

        public const string XML_ATTRIBUTE_MAX_WAIT_BEFORE_START = "MaxWaitBeforeStart";

        public const string XML_ATTRIBUTE_MIN_WAIT_AFTER_END = "MinWaitAfterEnd";

        public const string XML_ATTRIBUTE_MAX_WAIT_AFTER_END = "MaxWaitAfterEnd";

        public const string XML_ATTRIBUTE_ENCODING = "Encoding";

        public const string XML_ATTRIBUTE_VALIDATION_TYPE = "ValidationType";

        public const string XML_ATTRIBUTE_SPECIFICATION_ID = "SpecificationId";

        public const string XML_ATTRIBUTE_RECEIVED_MESSAGE_DATE = "ReceivedMessageDate";

        public const string XML_ATTRIBUTE_CALL_RESULT_DATE = "CallResultDate";

        public const string XML_ATTRIBUTE_LOOP_QUANTITY = "LoopQuantity";

        public const string XML_ATTRIBUTE_PERCENT_TO_EXECUTE = "PercentToExecute";

        /// <summary>
        /// The constant name and its text differ. Files must contain the attribute spelled exactly
        /// as in this string, so search by value rather than by constant name when tracing where
        /// the attribute is used.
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

        public const string XML_ATTRIBUTE_EXPECTED_MESSAGE = "ExpectedMessage";

        public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";

        public const string XML_ATTRIBUTE_COMMENT = "Comment";

        public const string XML_ATTRIBUTE_LOGS_FILE_PATH = "LogsFilePath";

        public const string XML_ATTRIBUTE_LOGS_FILE_ENCODING = "LogsFileEncoding";

        public const string XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT = "ListenToMessageCount";

        public const string XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT = "ListenUntilTimeout";

        public const string XML_ATTRIBUTE_RECEIVER_TYPE = "ReceiverType";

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

        /// <summary>
        /// Shares its text with XML_ELEMENT_DESCRIPTION. This causes no clash, because attributes
        /// are looked up through the reader indexer and elements through LocalName.
        /// </summary>
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

        /// <summary>
        /// Same text as XML_ELEMENT_VALIDATION. It is only read as an attribute on a CheckList
        /// validation, while the element form marks Validation children of tasks and executions.
        /// </summary>
        public const string XML_ATTRIBUTE_VALIDATION = "Validation";

        public const string XML_ATTRIBUTE_STATUS = "Status";

        /// <summary>
        /// Same text as XML_ELEMENT_RESULT. As an attribute it is read on CheckList validations; as
        /// an element it is read as a task execution's result text.
        /// </summary>
        public const string XML_ATTRIBUTE_RESULT = "Result";

        public const string XML_ATTRIBUTE_LENGTH = "Length";

        public const string XML_ATTRIBUTE_USE_CUSTOM_RESPONSE = "UseCustomResponse";

        public const string XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID = "CustomResponseSpecificationId";

        /// <summary>
        /// Element names are compared against reader.LocalName, so a namespace prefix on an element
        /// in the file does not affect matching.
        /// </summary>
        public const string XML_ELEMENT_SCENARIO = "Scenario";

        public const string XML_ELEMENT_ACTION = "Action";

        public const string XML_ELEMENT_TASK = "Task";

        public const string XML_ELEMENT_VALIDATION = "Validation";

        public const string XML_ELEMENT_DATABASE_CONNECTION = "DatabaseConnection";

        public const string XML_ELEMENT_DESCRIPTION = "Description";

        public const string XML_ELEMENT_NOTES = "Notes";

        public const string XML_ELEMENT_REQUIREMENTS = "Requirements";

        public const string XML_ELEMENT_SQL_QUERY = "SQLQuery";

        public const string XML_ELEMENT_QUERY_RESULT = "QueryResult";

        public const string XML_ELEMENT_PACKET = "Packet";

        public const string XML_ELEMENT_NETWORK_CONNECTION = "NetworkConnection";

        public const string XML_ELEMENT_EXPECTED_MESSAGE_SOURCE = "ExpectedMessageSource";

        public const string XML_ELEMENT_EXPECTED_MESSAGE = "ExpectedMessage";

        public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER = "HL7MessageComparisonFilter";

        public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_IDENTIFICATION = "HL7MessageComparisonIdentification";

        public const string XML_ELEMENT_GENERATOR = "Generator";

        public const string XML_ELEMENT_REQUEST = "Request";

        public const string XML_ELEMENT_RESULT = "Result";

        public const string XML_ELEMENT_ERROR = "Error";

        /// <summary>
        /// The execution elements hold recorded run results. They are nested inside the definition
        /// element they belong to and are read by the Read…Execution methods.
        /// </summary>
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

        public const string XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE = "CustomResponseTemplate";
        #endregion

        #region Reader methods

        /// <summary>
        /// Reads the suite element the reader is currently on and returns a filled definition. It
        /// checks NodeType directly instead of calling MoveToContent. If the reader is still on the
        /// XML declaration or on whitespace, nothing is read and an empty definition comes back
        /// with the reader unmoved. The caller must therefore position the reader on the suite
        /// start tag first.
        /// </summary>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            var result = new ScenarioSuiteDefinition();

            if (reader.NodeType == XmlNodeType.Element)
            {
                // IsEmptyElement must be captured before ReadStartElement. A self-closing suite
                // tag has no end tag, and once ReadStartElement has run the reader no longer sits
                // on the start tag where the question can be asked.
                bool isEmptyElement = reader.IsEmptyElement;

                // Parse attribute(s)
                result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                // String attributes such as Name come back null when absent, because the XmlReader
                // indexer returns null for a missing attribute.
                result.Name = reader[XML_ATTRIBUTE_NAME];
                // The four wait bounds are parsed as integers without a fallback argument. An
                // absent or unparsable value therefore gets whatever FormatUtil.TryParseInt
                // returns on its own.
                result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                // Passes a shared default constant as the fallback, so a suite that omits
                // PercentToExecute takes that constant rather than the parser's own result.
                result.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // No fallback is passed for this flag here. The action reader passes true for the
                // same attribute, so the default differs between levels.
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

                // Every attribute must be read before this call. It moves the reader off the start
                // tag onto the first child node, after which the indexer no longer sees the
                // suite's attributes.
                reader.ReadStartElement();
                // For a self-closing element, ReadStartElement has already moved past it, so the
                // child loop and ReadEndElement are both bypassed.
                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace, comments and processing instructions. The
                    // loop runs while the next content node is a child element and stops at the
                    // suite's end tag. If non-whitespace text sits between children, the loop also
                    // stops there, and ReadEndElement then throws an XmlException.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        //Parse child element(s)
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                            result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                            result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                            result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Read Document element
                            result.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO)
                        {
                            // Read Scenario element
                            result.Scenarios.Add(ReadScenarioDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // Generator parses itself. Its ReadXml must consume the whole
                            // Generator element, otherwise this loop would meet the same element
                            // again and never advance.
                            var generator = new Generator();
                            generator.ReadXml(reader);

                            // Generators are kept in document order. Nothing here checks for
                            // duplicates.
                            result.Generators.Add(generator);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            // The parsed connection is not stored on the suite result. It is used
                            // only to register a named connection in the application-wide
                            // settings, so reading a suite changes shared state for the rest of
                            // the program.
                            var databaseConnection = new DatabaseConnection();
                            databaseConnection.ReadXml(reader);

                            // The first definition of a name wins. A connection is added only when
                            // the settings have no list yet or no entry with the same Name,
                            // compared with == and so case-sensitive. Example: settings hold "Lab"
                            // and the suite defines "Lab" and "Pharmacy"; only "Pharmacy" is added
                            // and the existing "Lab" entry keeps its type and connection string.
                            if (ApplicationContext.Instance.CommonSettings.DatabaseConnections == null ||
                                !ApplicationContext.Instance.CommonSettings.DatabaseConnections.Any(p => p.Name == databaseConnection.Name))
                            {
                                // Only the name, database type and connection string are passed to
                                // the settings. Any other values parsed by
                                // DatabaseConnection.ReadXml are not forwarded from here.
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(databaseConnection.Name, databaseConnection.DatabaseType, databaseConnection.ConnectionString);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_NETWORK_CONNECTION)
                        {
                            // Read NetworkConnection element
                            var connection = new NetworkConnection();
                            // ReadXml must consume the NetworkConnection element so the loop can
                            // advance. Every NetworkConnection element is then passed to
                            // AddOrReplaceNetworkConnection, whereas database connections are
                            // skipped when their name is already registered.
                            connection.ReadXml(reader);

                            // Merge connections
                            ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(connection);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_SUITE_EXECUTION)
                        {
                            // Read ScenarioSuiteExecution element
                            result.ScenarioSuiteExecutions.Add(ReadScenarioSuiteExecution(reader));
                        }
                        else
                        {
                            // Skip moves past the whole unrecognised element, including its
                            // children. Without it the loop would stay on the same node forever.
                            reader.Skip();
                        }
                    }
                    // Consumes the suite's end tag so the reader ends up after the element. This
                    // call is reached only for non-empty elements, since a self-closing tag has no
                    // end tag to read.
                    reader.ReadEndElement();
                }

                // Propagate sequence
                if (result.ContainsScenario)
                {
                    // Sequence is the zero-based position among Scenario children in document
                    // order, and it overwrites any earlier value. For example, three scenarios
                    // become 0, 1 and 2 even if Document or Generator elements appear between
                    // them.
                    for (int i = 0; i < result.Scenarios.Count; i++)
                    {
                        result.Scenarios[i].Sequence = i;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one Scenario element. MoveToContent first skips whitespace before it, so the
        /// method works when called from the parent loop or on a freshly positioned reader. If the
        /// next content node is not an element, the definition keeps its constructor defaults and
        /// the reader is not advanced past anything but whitespace.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            var result = new ScenarioDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement for the same reason as in the suite reader: a
                // self-closing Scenario has no end tag.
                bool isEmptyElement = reader.IsEmptyElement;

                result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                result.Name = reader[XML_ATTRIBUTE_NAME];

                result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);

                // LoopQuantity is stored as the raw attribute string and is not parsed here, so
                // non-numeric text reaches the definition unchanged and null means the attribute
                // was absent.
                result.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                // Uses the same shared PercentToExecute fallback constant as the suite reader.
                result.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Children are handled in any order and may repeat. Description, Requirements
                    // and Notes are overwritten by later occurrences, while Documents, Actions and
                    // executions accumulate.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                            result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                            result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                            result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Read Document element
                            result.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION)
                        {
                            // Read Action element
                            result.Actions.Add(ReadActionDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_EXECUTION)
                        {
                            // Read ScenarioExecution element
                            result.ScenarioExecutions.Add(ReadScenarioExecution(reader));
                        }
                        else
                        {
                            // Unrecognised children, including any Scenario nested inside a
                            // Scenario, are skipped whole.
                            reader.Skip();
                        }
                    }
                    // Consumes the Scenario end tag so the suite loop resumes at the next sibling.
                    reader.ReadEndElement();
                }

                // Propagate sequence
                if (result.ContainsAction)
                {
                    // Actions are numbered 0 to n−1 in the order they appeared inside this
                    // Scenario. The numbering restarts at 0 for each scenario.
                    for (int i = 0; i < result.Actions.Count; i++)
                    {
                        result.Actions[i].Sequence = i;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one Action element with the same structure as the scenario reader, one level
        /// lower, with Task children in place of Action children.
        /// </summary>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            var result = new ActionDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                result.Name = reader[XML_ATTRIBUTE_NAME];

                result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);

                result.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                result.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // Passes true as the fallback for this flag, where the suite and scenario readers
                // pass none. An action that omits the attribute is therefore treated differently
                // from a scenario that omits it.
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW], true);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Task children are routed through ReadTaskDefinition, which chooses the
                    // concrete task class from each child's Type attribute.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                            result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                            result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                            result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Read Document element
                            result.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_TASK)
                        {
                            // Read Task element
                            result.Tasks.Add(ReadTaskDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION_EXECUTION)
                        {
                            // Read ActionExecution element
                            result.ActionExecutions.Add(ReadActionExecution(reader));
                        }
                        else
                        {
                            // Unrecognised children are skipped whole, so a misspelled element
                            // name is ignored silently rather than reported.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

                // Propagate sequence
                if (result.ContainsTask)
                {
                    // Tasks are numbered 0 to n−1 in document order within this action, whatever
                    // concrete task class each entry has.
                    for (int i = 0; i < result.Tasks.Count; i++)
                    {
                        result.Tasks[i].Sequence = i;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Chooses the concrete reader from the Type attribute of the current node. The attribute
        /// is read before any MoveToContent, so the caller must already have the reader on the Task
        /// start tag. A missing or unrecognised Type falls back to ManualTask, and the element is
        /// then read as a manual task.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            // Determine TaskType based on "Type" attribute
            var taskType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], TestElementType.ManualTask);

            switch (taskType)
            {
                // Both outbound task types go to the same reader and produce the same
                // OutboundMessageTaskDefinition class.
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
                // Any type not listed, including ManualTask itself, is read by the manual reader,
                // which accepts only an Instruction child besides the common ones.
                default:
                    return ReadManualTaskDefinition(reader);
            }
        }

        /// <summary>
        /// Uses the same dispatch pattern as tasks: the Type attribute of the current Validation
        /// element picks the reader. ValidationType.Default, a missing Type and any unrecognised
        /// value all end in ReadDefaultValidation. The method is reached from both task definitions
        /// and task executions, so validations may appear inside either.
        /// </summary>
        public Validation ReadValidation(XmlReader reader)
        {
            // Determine ValidationType based on "Type" attribute
            var validationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], ValidationType.Default);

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
                case ValidationType.Default:
                default:
                    return ReadDefaultValidation(reader);
            }
        }

        /// <summary>
        /// Reads a Document element. Name and FilePath come from attributes, and the file content
        /// comes from an optional Stream child. If several Stream children are present, each
        /// overwrites the previous one and the last one wins. A Document without a Stream child
        /// leaves Stream at its constructor value.
        /// </summary>
        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            var result = new ScenarioSuiteDocument();
            // MoveToContent makes the method usable both from parent loops and from validation
            // readers that call it directly.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Parse child element(s)
                        if (reader.LocalName == XML_ELEMENT_STREAM)
                        {
                            // Length is read while the reader is still on the Stream start tag. It
                            // is then passed with the reader to StreamUtil.ReadStream, which must
                            // consume the Stream element, otherwise the loop would repeat on it.
                            var length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);
                            result.Stream = StreamUtil.ReadStream(reader, length);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    // Consumes the Document end tag, so the calling loop continues at the next
                    // sibling.
                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one recorded run of the whole suite: identifier, applied waits, start and end
        /// times, verdict and an optional Error text. Id is kept as the raw string here, whereas
        /// definition Ids are parsed as integers. Like the suite reader, it checks NodeType without
        /// MoveToContent, so the reader must already be on the start tag.
        /// </summary>
        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            var result = new ScenarioSuiteExecution();
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Parse attribute(s)
                result.Id = reader[XML_ATTRIBUTE_ID];
                // These waits are single values, unlike the minimum and maximum bounds on
                // definitions.
                result.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
                result.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);

                // Both times go through the standard-format date parser. Verdict falls back to
                // NotStarted when the attribute is missing or is not an ExecutionStatus name.
                result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                result.Verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Parse child element(s)
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            // ReadElementString returns the element's text and moves past its end
                            // tag. It throws an XmlException if the Error element contains child
                            // elements.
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
        /// Reads a scenario run. It reads the same fields as a suite run, plus ParentId and
        /// LoopIteration.
        /// </summary>
        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            var result = new ScenarioExecution(string.Empty);
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Parse attribute(s)
                result.Id = reader[XML_ATTRIBUTE_ID];
                result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                // LoopIteration is parsed as an integer without a fallback argument.
                result.LoopIteration = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOOP_ITERATION]);
                result.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
                result.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);

                result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                result.Verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Parse child element(s)
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            // A repeated Error element overwrites the previous text, and the last
                            // one wins.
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
        /// Reads an action run with exactly the same attributes and children as a scenario run.
        /// </summary>
        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            var result = new ActionExecution(string.Empty);
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Parse attribute(s)
                result.Id = reader[XML_ATTRIBUTE_ID];
                result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                result.LoopIteration = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOOP_ITERATION]);
                result.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
                result.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);

                result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                result.Verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Parse child element(s)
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
        /// Mirrors ReadTaskDefinition for recorded runs, using the same Type values and the same
        /// ManualTask fallback. The reader must already sit on the TaskExecution start tag, because
        /// Type is read before anything moves the reader. It is reached from
        /// ReadTaskDefinitionElement, so task executions are always nested inside their task
        /// definition.
        /// </summary>
        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            // Determine TaskType based on "Type" attribute
            var taskType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], TestElementType.ManualTask);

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
        /// Reads an SQL query task. Shared attributes come first through
        /// ReadTaskDefinitionAttribute, then the SQL-specific ones. SQLQuery is matched before the
        /// common child handler, and any child neither recognises is skipped.
        /// </summary>
        private SQLQueryTaskDefinition ReadSQLQueryTaskDefinition(XmlReader reader)
        {
            var result = new SQLQueryTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskDefinitionAttribute(reader, result);

                // UseDefaultConnection and DatabaseConnectionName are stored as read. The
                // connection itself is resolved elsewhere by name, against the settings the suite
                // reader may have extended.
                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The query text is taken verbatim, without the line-ending normalisation
                        // applied to Description, Requirements and Notes.
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            // Read SQLQuery element
                            result.SQLQuery = reader.ReadElementString();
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
        /// Reads an outbound message task, used for both outbound task types. Besides the common
        /// attributes it reads connection, retry, response, format, delimiter and file-path
        /// settings, and it takes the message body from a Packet child.
        /// </summary>
        private OutboundMessageTaskDefinition ReadOutboundMessageTaskDefinition(XmlReader reader)
        {
            var result = new OutboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // ConnectionAttempts falls back to the class constant DEFAULT_CONNECTION_ATTEMPTS,
                // and WaitForResponse passes true as its fallback.
                result.ConnectionAttempts = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS], OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS);
                result.WaitForResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true);
                result.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                result.UseFile = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_FILE]);
                result.ConfigurationSpecificationId = reader[XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID];
                // SegmentDelimiter is parsed as an EndOfLineDelimiterType name, with R as the
                // fallback for missing or unknown values.
                result.SegmentDelimiter = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], EndOfLineDelimiterType.R);
                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                result.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The Packet text is stored verbatim. Line endings inside it are not
                        // rewritten, unlike Description and Notes.
                        if (reader.LocalName == XML_ELEMENT_PACKET)
                        {
                            // Read Packet element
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
        /// Reads a manual task. Its only specific child is Instruction, and it has no attributes of
        /// its own beyond the common ones.
        /// </summary>
        private ManualTaskDefinition ReadManualTaskDefinition(XmlReader reader)
        {
            var result = new ManualTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskDefinitionAttribute(reader, result);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Instruction text is taken as-is through ReadElementString, so markup
                        // nested inside it makes that call throw.
                        if (reader.LocalName == XML_ELEMENT_INSTRUCTION)
                        {
                            // Read Instruction element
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
        /// Reads an inbound message task with listening, receiver, purge and custom-response
        /// settings. CustomResponseTemplate is its only specific child element.
        /// </summary>
        private InboundMessageTaskDefinition ReadInboundMessageTaskDefinition(XmlReader reader)
        {
            var result = new InboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // Passes 1 as the fallback for ListenToMessageCount, so a task that omits it is
                // set up to listen for one message.
                result.ListenToMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT], 1);
                result.ListenUntilTimeout = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
                // ReceiverType is parsed by name, with MLLPr2 as the fallback.
                result.ReceiverType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_RECEIVER_TYPE], ReceiverType.MLLPr2);
                result.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);
                result.UseCustomResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_CUSTOM_RESPONSE]);
                result.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                result.CustomResponseSpecificationId = reader[XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE)
                        {
                            // This overload of ReadElementString also checks the element name and
                            // throws an XmlException on a mismatch. The branch condition above
                            // guarantees the name matches.
                            result.CustomResponseTemplate = reader.ReadElementString(XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE);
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
        /// Reads a command-line task. FilePath and Parameters are raw attribute strings, and all of
        /// its children are handled by the common child reader.
        /// </summary>
        private CommandLineTaskDefinition ReadCommandLineTaskDefinition(XmlReader reader)
        {
            var result = new CommandLineTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskDefinitionAttribute(reader, result);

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
        /// Reads a file-reader task. Apart from HL7FileReaderType, whose fallback is File, the
        /// search settings are plain strings or flags taken straight from attributes.
        /// </summary>
        private FileReaderTaskDefinition ReadFileReaderTaskDefinition(XmlReader reader)
        {
            var result = new FileReaderTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskDefinitionAttribute(reader, result);

                result.HL7FileReaderType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_HL7_FILE_READER_TYPE], HL7FileReaderType.File);
                result.Filename = reader[XML_ATTRIBUTE_FILENAME];
                result.DirectoryPath = reader[XML_ATTRIBUTE_DIRECTORY_PATH];
                result.UseLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                result.RecursiveSearch = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE_SEARCH]);
                result.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
                result.UseRegex = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]);
                // Username and Password are copied from the attributes as plain text, with no
                // transformation in this reader.
                result.Username = reader[XML_ATTRIBUTE_USERNAME];
                result.Password = reader[XML_ATTRIBUTE_PASSWORD];
                // Timeout is parsed as an integer without a fallback argument.
                result.Timeout = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TIMEOUT]);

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
        /// Reads a web-service task. Its specific children are Request text and any number of
        /// Header elements; all other children go to the common handler.
        /// </summary>
        private WebServiceTaskDefinition ReadWebServiceTaskDefinition(XmlReader reader)
        {
            var result = new WebServiceTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskDefinitionAttribute(reader, result);

                // WebServiceType falls back to Get when absent or unrecognised.
                result.WebServiceType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE], WebServiceType.Get);
                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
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
                            // Read Request element
                            result.Request = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HEADER)
                        {
                            // Read Header element
                            var header = new WebServiceHeader();
                            // WebServiceHeader.ReadXml must consume the whole Header element.
                            // Headers accumulate in document order, and duplicates are kept.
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
        /// Reads the attributes common to every task definition. It must run while the reader is
        /// still on the task start tag, before ReadStartElement. Each type-specific definition
        /// reader calls it first, so a new shared attribute belongs here rather than in each
        /// type-specific method.
        /// </summary>
        private void ReadTaskDefinitionAttribute(XmlReader reader, BaseTaskDefinition result)
        {
            // Attributes
            result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
            result.Name = reader[XML_ATTRIBUTE_NAME];
            result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
            result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
            result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
            result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
            // Only for message task
            result.Encoding = reader[XML_ATTRIBUTE_ENCODING];
            result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
            result.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);
            result.LogsFileEncoding = reader[XML_ATTRIBUTE_LOGS_FILE_ENCODING];

            // ValidationType falls back to Default when absent or unrecognised.
            result.ValidationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            // Passes -1 as the fallback for ExpectedMessageCount, so an absent attribute yields -1
            // rather than 0.
            result.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
        }

        /// <summary>
        /// Handles the child elements every task definition accepts and reports whether it consumed
        /// the current element. When it returns false the reader has not moved, so the caller can
        /// Skip. Callers test their own element names first, so a type-specific element would win
        /// over one of these if the names were ever equal.
        /// </summary>
        private bool ReadTaskDefinitionElement(XmlReader reader, BaseTaskDefinition result)
        {
            // The line-ending rewrite first removes every carriage return and then replaces each
            // line feed. For example, "a\r\nb" becomes "a\nb" and then "a" + Environment.NewLine +
            // "b", so mixed line endings come out uniform.
            if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
            {
                //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                return true;
            }
            if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
            {
                //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                return true;
            }
            if (reader.LocalName == XML_ELEMENT_NOTES)
            {
                //The \r should be the real \r since we override the tag set by the user (if \r already in the file)
                result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                return true;
            }
            // Documents accumulate, so several Document children all appear on the task, in file
            // order.
            if (reader.LocalName == XML_ELEMENT_DOCUMENT)
            {
                // Read Document element
                result.Documents.Add(ReadScenarioSuiteDocument(reader));
                return true;
            }
            // Each Validation child goes through ReadValidation, which chooses the validation
            // class from the child's own Type attribute, independent of the task's ValidationType
            // attribute.
            if (reader.LocalName == XML_ELEMENT_VALIDATION)
            {
                // Read Validation element
                result.Validations.Add(ReadValidation(reader));
                return true;
            }
            // TaskExecution children hold recorded runs of this task. ReadTaskExecution again
            // dispatches on their Type attribute, so an execution's class follows its own Type,
            // not the enclosing definition's.
            if (reader.LocalName == XML_ELEMENT_TASK_EXECUTION)
            {
                // Read TaskExecution element
                result.TaskExecutions.Add(ReadTaskExecution(reader));
                return true;
            }
            // Returns false without moving the reader, leaving the choice to skip with the caller.
            return false;
        }

        /// <summary>
        /// Reads a recorded outbound run. It checks NodeType rather than calling MoveToContent, so
        /// it relies on ReadTaskExecution having been called with the reader on the start tag.
        /// </summary>
        private OutboundMessageTaskExecution ReadOutboundMessageTaskExecution(XmlReader reader)
        {
            var result = new OutboundMessageTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // ConnectionAttempts is parsed without a fallback argument here. The definition
                // reader passes DEFAULT_CONNECTION_ATTEMPTS for the same attribute.
                result.ConnectionAttempts = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS]);
                result.WaitForResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true);
                result.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                result.SegmentDelimiter = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], EndOfLineDelimiterType.R);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_OUTBOUND_MESSAGE)
                        {
                            // OutboundMessage holds the message text as stored in the execution
                            // record, taken verbatim.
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
        /// Reads a recorded inbound run. It reads the same settings as the inbound definition, plus
        /// the ReturnedMessage text and the custom response template.
        /// </summary>
        private InboundMessageTaskExecution ReadInboundMessageTaskExecution(XmlReader reader)
        {
            var result = new InboundMessageTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);
                // ListenToMessageCount is parsed without a fallback argument here, while the
                // definition reader passes 1.
                result.ListenToMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT]);
                result.ListenUntilTimeout = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
                result.ReceiverType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_RECEIVER_TYPE], ReceiverType.MLLPr2);
                result.UseCustomResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_CUSTOM_RESPONSE]);
                result.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                result.CustomResponseSpecificationId = reader[XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // ReturnedMessage is checked before CustomResponseTemplate and before the
                        // common handler. Each is read with ReadElementString, so nested markup in
                        // either makes the call throw.
                        if (reader.LocalName == XML_ELEMENT_RETURNED_MESSAGE)
                        {
                            result.ReturnedMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE)
                        {
                            result.CustomResponseTemplate = reader.ReadElementString(XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE);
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
        /// Reads a recorded SQL run, including the connection details stored with it and an
        /// optional QueryResult data set.
        /// </summary>
        private SQLQueryTaskExecution ReadSQLQueryTaskExecution(XmlReader reader)
        {
            var result = new SQLQueryTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
                // TryParseIgnoreCase accepts the database type name in any letter case and falls
                // back to MsSQL.
                result.DatabaseType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_DATABASE_TYPE], DatabaseType.MsSQL);
                // ConnectionString is copied from the attribute unchanged.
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
                            // Each QueryResult element creates a new CxDataSet, so a second
                            // QueryResult replaces the first. Its ReadXml must consume the
                            // QueryResult element for the loop to advance.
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
        /// Reads a recorded command-line run. It has no children of its own; Error, Result and
        /// Validation are handled by the common execution helper.
        /// </summary>
        private CommandLineTaskExecution ReadCommandLineTaskExecution(XmlReader reader)
        {
            var result = new CommandLineTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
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
        /// Reads a recorded file-reader run with the same search settings as the definition.
        /// </summary>
        private FileReaderTaskExecution ReadFileReaderTaskExecution(XmlReader reader)
        {
            var result = new FileReaderTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskExecutionAttributes(reader, result);

                // The execution takes the reader type from the FileReaderType attribute, whereas
                // the definition uses HL7FileReaderType. Both parse into HL7FileReaderType with
                // File as the fallback, so renaming either attribute affects only one side.
                result.FileReaderType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_FILE_READER_TYPE], HL7FileReaderType.File);
                result.UseLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                result.Filename = reader[XML_ATTRIBUTE_FILENAME];
                result.DirectoryPath = reader[XML_ATTRIBUTE_DIRECTORY_PATH];
                result.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
                result.RecursiveSearch = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE_SEARCH]);
                result.UseRegex = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]);
                result.Username = reader[XML_ATTRIBUTE_USERNAME];
                result.Password = reader[XML_ATTRIBUTE_PASSWORD];
                result.Timeout = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TIMEOUT]);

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
        /// Reads a recorded web-service run with the same attributes and Request and Header
        /// children as the definition.
        /// </summary>
        private WebServiceTaskExecution ReadWebServiceTaskExecution(XmlReader reader)
        {
            // Constructed with an empty string. The identifying attributes are then filled in by
            // ReadTaskExecutionAttributes.
            var result = new WebServiceTaskExecution(string.Empty);

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadTaskExecutionAttributes(reader, result);

                result.WebServiceType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE], WebServiceType.Get);
                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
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
                            // Headers are appended in the order they appear, exactly as in the
                            // definition reader.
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
        /// Reads a recorded manual run. Its only specific child is Instruction.
        /// </summary>
        private ManualTaskExecution ReadManualTaskExecution(XmlReader reader)
        {
            var result = new ManualTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Attributes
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
        /// Reads the attributes common to every task execution and must run before
        /// ReadStartElement. It covers ParentId, applied waits, encoding and log settings, timing,
        /// verdict, validation type, specification and expected message count. It is called first
        /// by every type-specific execution reader.
        /// </summary>
        private void ReadTaskExecutionAttributes(XmlReader reader, BaseTaskExecution result)
        {
            // Attributes
            result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
            result.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
            result.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);
            result.Encoding = reader[XML_ATTRIBUTE_ENCODING];
            result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
            result.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);
            result.LogsFileEncoding = reader[XML_ATTRIBUTE_LOGS_FILE_ENCODING];
            result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
            result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
            // Verdict falls back to NotStarted and ValidationType falls back to Default when
            // absent or unrecognised.
            result.Verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);
            result.ValidationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            // Uses the same -1 fallback for ExpectedMessageCount as the definition helper.
            result.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
        }

        /// <summary>
        /// Handles the children common to every task execution: Error and Result text, which later
        /// occurrences overwrite, and Validation elements, which accumulate. Returns false without
        /// moving the reader for anything else.
        /// </summary>
        private bool ReadTaskExecutionElements(XmlReader reader, BaseTaskExecution result)
        {
            if (reader.LocalName == XML_ELEMENT_ERROR)
            {
                result.Error = reader.ReadElementString();
                return true;
            }
            if (reader.LocalName == XML_ELEMENT_RESULT)
            {
                result.Result = reader.ReadElementString();
                return true;
            }
            if (reader.LocalName == XML_ELEMENT_VALIDATION)
            {
                result.Validations.Add(ReadValidation(reader));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads a basic validation made of a Key, an Operator and a Value. Its child elements are
        /// all skipped, because ReadValidationElement recognises none.
        /// </summary>
        private BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            var result = new BasicValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Read attribute(s)
                ReadValidationAttribute(reader, result);
                result.Key = reader[XML_ATTRIBUTE_KEY];
                // Operator is parsed as a ValidationOperationType name, with MustContain as the
                // fallback.
                result.Operator = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR], ValidationOperationType.MustContain);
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
        /// Reads a checklist validation. It takes its Validation text, Status and Result from
        /// attributes, and an optional attached Document from a child element.
        /// </summary>
        private CheckListValidation ReadCheckListValidation(XmlReader reader)
        {
            var result = new CheckListValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Read attribute(s)
                ReadValidationAttribute(reader, result);
                result.Validation = reader[XML_ATTRIBUTE_VALIDATION];
                // Status falls back to NotStarted when absent or unrecognised.
                result.Status = EnumUtil.TryParse(reader[XML_ATTRIBUTE_STATUS], ExecutionStatus.NotStarted);
                result.Result = reader[XML_ATTRIBUTE_RESULT];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Parse child element(s)
                        if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Only a single Document is kept, so with several Document children
                            // the last one wins.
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
        /// Reads a filter-style validation on a data-set column. IsType, OperationType and
        /// OperatorType are enum-parsed, while RightCriteria and the parenthesis strings are kept
        /// as raw text.
        /// </summary>
        private DataSetValidation ReadDataSetValidation(XmlReader reader)
        {
            var result = new DataSetValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Read attribute(s)
                ReadValidationAttribute(reader, result);
                result.ColumnName = reader[XML_ATTRIBUTE_COLUMN_NAME];
                // IsType falls back to Is and OperationType to Equals. Both are parsed
                // case-sensitively.
                result.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], Almevan.Shared.FilterIsType.Is);
                result.OperationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATION_TYPE], Almevan.Shared.FilterOperationType.Equals);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                // OperatorType is parsed ignoring case, with And as the fallback.
                result.OperatorType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_OPERATOR_TYPE], Almevan.Shared.OperatorType.And);
                // The parentheses are stored as raw strings exactly as written in the attribute,
                // not as counts.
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
        /// Reads a validation that addresses a position inside an HL7 message by segment name and
        /// numeric field, repetition, component and sub-component, combined with the same filter
        /// attributes as data-set validations.
        /// </summary>
        private HL7Validation ReadHL7Validation(XmlReader reader)
        {
            var result = new HL7Validation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Read attribute(s)
                ReadValidationAttribute(reader, result);
                result.OperatorType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_OPERATOR_TYPE], Almevan.Shared.OperatorType.And);
                result.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                result.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                // The four position numbers are parsed as integers without a fallback argument.
                result.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD]);
                result.FieldRepetition = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD_REPETITION]);
                result.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT]);
                result.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT]);
                result.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], Almevan.Shared.FilterIsType.Is);
                result.OperationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATION_TYPE], Almevan.Shared.FilterOperationType.Equals);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                result.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
                // On this validation, Description comes from an attribute rather than a child
                // element, and it skips the line-ending rewrite used for task descriptions.
                result.Description = reader[XML_ATTRIBUTE_DESCRIPTION];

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
        /// Reads a message-comparison validation. The expected message may come from an attribute
        /// or a child element, with an optional source selection, filter and identification.
        /// </summary>
        private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            var result = new MessageComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Read attribute(s)
                ReadValidationAttribute(reader, result);
                // Set from the attribute first. An ExpectedMessage child read later in the loop
                // overwrites it, so the child wins when both are present.
                result.ExpectedMessage = reader[XML_ATTRIBUTE_EXPECTED_MESSAGE];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Parse child element(s)
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE_SOURCE)
                        {
                            // LogReferenceSelection.ReadXml must consume the ExpectedMessageSource
                            // element so the loop can advance.
                            result.ExpectedMessageSource = new LogReferenceSelection();
                            result.ExpectedMessageSource.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE)
                        {
                            result.ExpectedMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER)
                        {
                            // Both comparison objects parse themselves through ReadXml, and a
                            // repeated element replaces the previous object.
                            result.HL7MessageComparisonFilter = new HL7MessageComparisonFilter();
                            result.HL7MessageComparisonFilter.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_IDENTIFICATION)
                        {
                            result.HL7MessageComparisonIdentification = new HL7MessageComparisonIdentification();
                            result.HL7MessageComparisonIdentification.ReadXml(reader);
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
        /// Reads a conformance validation. It carries only the common Enabled attribute, and all
        /// children are skipped.
        /// </summary>
        private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            var result = new MessageConformanceValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Read attribute(s)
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
        /// Reads an XML validation. The XPath string is stored raw, together with the same filter
        /// and parenthesis attributes as data-set validations.
        /// </summary>
        private XMLValidation ReadXMLValidation(XmlReader reader)
        {
            var result = new XMLValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Read attribute(s)
                ReadValidationAttribute(reader, result);
                result.XPath = reader[XML_ATTRIBUTE_XPATH];
                // Fallbacks are Is for IsType, Equals for OperationType and And for OperatorType;
                // only OperatorType is parsed ignoring case.
                result.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                result.OperationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                result.OperatorType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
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
        /// Reads the attribute shared by every validation class and must be called before
        /// ReadStartElement. Each validation reader calls it first. No fallback is passed, so a
        /// missing Enabled gets whatever TryParseBool returns on its own.
        /// </summary>
        private void ReadValidationAttribute(XmlReader reader, Validation validation)
        {
            validation.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
        }

        /// <summary>
        /// Returns false for every element without moving the reader. Each validation reader
        /// therefore skips any child it does not match itself.
        /// </summary>
        private bool ReadValidationElement(XmlReader reader, Validation validation)
        {
            return false;
        }

        #endregion
    }
}
