/*
 * Turns an XML scenario-suite document into in-memory definition objects, walking it with a
 * forward-only XmlReader from the suite element down through scenarios, actions, tasks and
 * validations, along with the execution records stored beside each of those levels. The element
 * readers share one pattern: read the current element's attributes, remember whether it is
 * self-closing, step inside with ReadStartElement, dispatch each child by LocalName and Skip the
 * rest, then consume the end tag with ReadEndElement. Task and validation readers pick a concrete
 * reader from the Type attribute. Attributes and children common to a family are handled by helper
 * methods, and the child helpers return true only when they consumed an element. Reading a suite
 * also registers database and network connections in the application-wide common settings, so
 * parsing changes shared state beyond the object it returns.
 */
using System;
using System.Linq;

using Almevan.Shared;
using Almevan.Shared.Json.Readers;
using Almevan.Shared.HL7;
using Almevan.Shared.Reader;
using Almevan.Shared.Util;
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Has no fields of its own: every method works only from the XmlReader it is handed and the
    /// objects it builds, apart from the shared connection settings that
    /// ReadScenarioSuiteDefinition updates. Methods must be called with the reader on the element
    /// they read, and each leaves the reader just past that element so the calling loop can
    /// continue with the next sibling.
    /// </summary>
    public class ScenarioSuiteReader_v4_2 : IScenarioSuiteReader
    {
        ///////////////////
        // - ATTRIBUTES -
        ///////////////////

        #region ATTRIBUTES

        public const string XML_ATTRIBUTE_ID = "Id";
        /// <summary>
        /// Attribute names are looked up with the XmlReader indexer, which matches them exactly and
        /// case-sensitively and returns null for an attribute that is absent. That null is what the
        /// TryParse helpers or the string properties receive, so an omitted attribute and a
        /// misspelled one behave the same way.
        /// </summary>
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
        /// The constant's name and its string differ. The string is what has to appear in the XML,
        /// and the suite, scenario and action readers all store it into
        /// InstanciateGeneratedParameterValuesNow.
        /// </summary>
        public const string XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW = "InstanciateGeneratedParameterValuesNow";
        /// <summary>
        /// FilePath is shared by documents, outbound message tasks and command-line tasks and
        /// executions, each storing the raw string without checking that the path exists.
        /// </summary>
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
        public const string XML_ATTRIBUTE_EXPECTED_VALUE = "ExpectedValue";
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
        /// <summary>
        /// The file reader task definition reads its mode from HL7FileReaderType, while the
        /// matching execution record reads FileReaderType below. Both parse into the same
        /// HL7FileReaderType enum with File as the fallback.
        /// </summary>
        public const string XML_ATTRIBUTE_HL7_FILE_READER_TYPE = "HL7FileReaderType";
        public const string XML_ATTRIBUTE_FILENAME = "Filename";
        public const string XML_ATTRIBUTE_DIRECTORY_PATH = "DirectoryPath";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        public const string XML_ATTRIBUTE_RECURSIVE_SEARCH = "RecursiveSearch";
        public const string XML_ATTRIBUTE_FILENAME_PATTERN = "FilenamePattern";
        public const string XML_ATTRIBUTE_USE_REGEX = "UseRegex";
        public const string XML_ATTRIBUTE_USERNAME = "Username";
        /// <summary>
        /// Stored as the plain attribute string on file reader definitions and executions, exactly
        /// as it appears in the XML.
        /// </summary>
        public const string XML_ATTRIBUTE_PASSWORD = "Password";
        public const string XML_ATTRIBUTE_TIMEOUT = "Timeout";
        public const string XML_ATTRIBUTE_MESSAGE_DATE = "MessageDate";
        public const string XML_ATTRIBUTE_MESSAGE_OUTDATED = "MessageOutdated";
        public const string XML_ATTRIBUTE_LOGS_FILE_APPEND = "LogsFileAppend";
        public const string XML_ATTRIBUTE_PURGE_PENDING_MESSAGES = "PurgePendingMessages";
        public const string XML_ATTRIBUTE_XPATH = "XPath";
        public const string XML_ATTRIBUTE_PATH = "Path";
        public const string XML_ATTRIBUTE_WEB_SERVICE_TYPE = "WebServiceType";
        public const string XML_ATTRIBUTE_URI = "Uri";
        public const string XML_ATTRIBUTE_SOAP_ACTION = "SOAPAction";
        public const string XML_ATTRIBUTE_HTTP_METHOD = "HttpMethod";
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
        /// The attribute form of Description is read only by HL7 validations. Suites, scenarios,
        /// actions and tasks read Description as a child element through XML_ELEMENT_DESCRIPTION
        /// instead.
        /// </summary>
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        /// <summary>
        /// The same string also names the Validation child element. Used as an attribute it is read
        /// only by check-list validations for their Validation text, so which meaning applies
        /// depends on whether it is passed to the indexer or compared against LocalName.
        /// </summary>
        public const string XML_ATTRIBUTE_VALIDATION = "Validation";
        public const string XML_ATTRIBUTE_STATUS = "Status";
        public const string XML_ATTRIBUTE_RESULT = "Result";
        public const string XML_ATTRIBUTE_LENGTH = "Length";
        public const string XML_ATTRIBUTE_USE_CUSTOM_RESPONSE = "UseCustomResponse";
        public const string XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID = "CustomResponseSpecificationId";
        public const string XML_ATTRIBUTE_EXPECTED_STATUS_CODE = "ExpectedStatusCode";
        /// <summary>
        /// Read from the suite element only. The suite reader resolves it against the Environment
        /// children as they stream past, because the attribute itself is no longer reachable once
        /// the reader has moved inside the element.
        /// </summary>
        public const string XML_ATTRIBUTE_ACTIVE_ENVIRONMENT_ID = "ActiveEnvironmentId";
        #endregion

        ////////////////
        // - ELEMENTS -
        ////////////////

        #region ELEMENTS

        public const string XML_ELEMENT_SCENARIO = "Scenario";
        /// <summary>
        /// Element names are compared with reader.LocalName, so a namespace prefix on a child does
        /// not stop it from being dispatched. The comparisons are ordinal and case-sensitive string
        /// equality.
        /// </summary>
        public const string XML_ELEMENT_ACTION = "Action";
        public const string XML_ELEMENT_TASK = "Task";
        public const string XML_ELEMENT_FAKE_EXECUTION = "FakeExecution";
        public const string XML_ELEMENT_VALIDATION = "Validation";
        public const string XML_ELEMENT_DATABASE_CONNECTION = "DatabaseConnection";
        public const string XML_ELEMENT_DESCRIPTION = "Description";
        public const string XML_ELEMENT_NOTES = "Notes";
        public const string XML_ELEMENT_REQUIREMENTS = "Requirements";
        /// <summary>
        /// SQLQuery appears both in task definitions and in SQL execution records, and in both it
        /// is read as plain element text.
        /// </summary>
        public const string XML_ELEMENT_SQL_QUERY = "SQLQuery";
        public const string XML_ELEMENT_QUERY_RESULT = "QueryResult";
        public const string XML_ELEMENT_PACKET = "Packet";
        public const string XML_ELEMENT_NETWORK_CONNECTION = "NetworkConnection";
        public const string XML_ELEMENT_EXPECTED_MESSAGE_SOURCE = "ExpectedMessageSource";
        public const string XML_ELEMENT_EXPECTED_MESSAGE = "ExpectedMessage";
        /// <summary>
        /// Read with ReadElementContentAsString, so the expected JSON must be text or CDATA inside
        /// the element, not child elements.
        /// </summary>
        public const string XML_ELEMENT_EXPECTED_JSON = "ExpectedJson";
        public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER = "HL7MessageComparisonFilter";
        public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_IDENTIFICATION = "HL7MessageComparisonIdentification";
        public const string XML_ELEMENT_GENERATOR = "Generator";
        public const string XML_ELEMENT_ENVIRONMENT = "Environment";
        public const string XML_ELEMENT_REQUEST = "Request";
        public const string XML_ELEMENT_RESULT = "Result";
        public const string XML_ELEMENT_ERROR = "Error";
        /// <summary>
        /// The four execution element names sit inside the definition element of the same level:
        /// suite executions inside the suite, scenario executions inside a scenario, and so on.
        /// They are read with that level's execution reader.
        /// </summary>
        public const string XML_ELEMENT_SCENARIO_SUITE_EXECUTION = "ScenarioSuiteExecution";
        public const string XML_ELEMENT_SCENARIO_EXECUTION = "ScenarioExecution";
        public const string XML_ELEMENT_ACTION_EXECUTION = "ActionExecution";
        public const string XML_ELEMENT_TASK_EXECUTION = "TaskExecution";
        public const string XML_ELEMENT_OUTBOUND_MESSAGE = "OutboundMessage";
        public const string XML_ELEMENT_RETURNED_MESSAGE = "ReturnedMessage";
        public const string XML_ELEMENT_HEADER = "Header";
        public const string XML_ELEMENT_QUERY_PARAM = "QueryParam";
        public const string XML_ELEMENT_DOCUMENT = "Document";
        public const string XML_ELEMENT_STREAM = "Stream";
        public const string XML_ELEMENT_INSTRUCTION = "Instruction";
        public const string XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE = "CustomResponseTemplate";
        public const string XML_ELEMENT_OPTIONS = "Options";
        public const string XML_ELEMENT_REQUEST_RESULT = "RequestResult";
        public const string XML_ELEMENT_VALIDATION_RULE = "ValidationRule";
        /// <summary>
        /// Used as a child element name both by JavaScript task definitions and by their execution
        /// records.
        /// </summary>
        public const string XML_ELEMENT_JS_SCRIPT = "JsScript";
        #endregion

        ////////////////////
        // - SERIALIZATION -
        ////////////////////

        #region SERIALIZATION READ

        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            // Reads the suite element the reader already sits on and returns a populated
            // definition, recursing into scenarios, actions and tasks. Unlike the nested readers
            // it checks NodeType without calling MoveToContent first, so the caller must place the
            // reader on the element. If the reader is on anything else, a fresh empty definition
            // is returned and nothing is consumed.
            var scenarioSuiteDefinition = new ScenarioSuiteDefinition();

            if (reader.NodeType == XmlNodeType.Element)
            {

                // Captured before ReadStartElement, because after that call the reader sits on the
                // first child or past the element, and IsEmptyElement no longer describes this
                // element. For a self-closing suite element the flag is true, and the child loop
                // and ReadEndElement are skipped because there is no end tag to consume.
                bool isEmptyElement = reader.IsEmptyElement;
                // All attributes are read here while the reader is still on the start tag. Each
                // missing attribute gives null to TryParseInt, TryParseBool or the string
                // property.
                scenarioSuiteDefinition.Id = reader[XML_ATTRIBUTE_ID].TryParseInt();
                scenarioSuiteDefinition.Name = reader[XML_ATTRIBUTE_NAME];
                scenarioSuiteDefinition.MinWaitBeforeStart = reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START].TryParseInt();
                scenarioSuiteDefinition.MaxWaitBeforeStart = reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START].TryParseInt();
                scenarioSuiteDefinition.MinWaitAfterEnd = reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END].TryParseInt();
                scenarioSuiteDefinition.MaxWaitAfterEnd = reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END].TryParseInt();
                // Passes the shared PERCENT_TO_EXECUTE_DEFAULT_VALUE constant as the fallback, the
                // same one the scenario and action readers pass, so all three levels agree when
                // the attribute is omitted.
                scenarioSuiteDefinition.PercentToExecute = reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE].TryParseInt(IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                scenarioSuiteDefinition.InstanciateGeneratedParameterValuesNow = reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW].TryParseBool();

                // Kept as a plain string and resolved only when Environment children are read.
                // Attributes can't be revisited once ReadStartElement has moved the reader inside
                // the element.
                string activeEnvironmentId = reader[XML_ATTRIBUTE_ACTIVE_ENVIRONMENT_ID];

                // Consumes the start tag, or the whole element when it is self-closing. This
                // leaves the reader on the first child node or just after the element.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace, comments and processing instructions. The
                    // loop therefore runs while the next meaningful node is a child element and
                    // stops at the closing tag. If non-whitespace text sits between children, the
                    // loop also stops there and ReadEndElement throws, because the reader is not
                    // on an end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each branch must consume its entire child element. A branch that left
                        // the reader inside the child would let the next MoveToContent land on a
                        // nested element, which would then be dispatched as if it belonged to the
                        // suite.
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // Windows linebreak
                            scenarioSuiteDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            // Same normalization as Description. Every carriage return is dropped
                            // first and each line feed then becomes Environment.NewLine, so both
                            // 'a\r\nb' and 'a\nb' end up as a, NewLine, b without a doubled CR.
                            // ReadElementString throws XmlException if the element holds child
                            // elements rather than text.
                            scenarioSuiteDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            // Repeated Description, Requirements or Notes elements overwrite one
                            // another, so the last one in the file is kept. Documents, scenarios,
                            // generators and environments are appended instead.
                            scenarioSuiteDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Documents are appended in file order. The same
                            // ReadScenarioSuiteDocument also serves scenarios, actions, tasks and
                            // check-list validations.
                            scenarioSuiteDefinition.Documents.Add(this.ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO)
                        {
                            // Hands the whole Scenario subtree to ReadScenarioDefinition, which
                            // returns with the reader just past the scenario's end tag, ready for
                            // the next sibling.
                            scenarioSuiteDefinition.Scenarios.Add(this.ReadScenarioDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // Generator reads itself through its own ReadXml. The loop depends on
                            // that call leaving the reader after the Generator element, the same
                            // contract every branch here keeps.
                            Generator generator = new Generator();
                            generator.ReadXml(reader);
                            scenarioSuiteDefinition.Generators.Add(generator);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ENVIRONMENT)
                        {
                            // Every environment is kept in Environments whether or not it becomes
                            // the active one.
                            DevelopmentEnvironment environment = new DevelopmentEnvironment();
                            environment.ReadXml(reader);
                            scenarioSuiteDefinition.Environments.Add(environment);

                            // Matches each environment against the remembered ActiveEnvironmentId
                            // as soon as it is read. A missing or empty id never matches. If
                            // several environments share the id, each match overwrites the
                            // previous one, so with environments A, B, B and ActiveEnvironmentId B
                            // the second B becomes active.
                            if(!String.IsNullOrEmpty(activeEnvironmentId) && environment.Id == activeEnvironmentId)
                            {
                                scenarioSuiteDefinition.ActiveEnvironment = environment;
                            }
                        }
                        else if(reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            // Database connections are not stored on the suite definition. They go
                            // into the application-wide common settings, so reading a suite
                            // changes state that later code will see.
                            DatabaseConnection connection = new DatabaseConnection();
                            connection.ReadXml(reader);

                            // The connection is added when the settings have no connection list
                            // yet, or when no existing entry has the same Name. An entry already
                            // present under that name keeps its own database type and connection
                            // string, and the file's values are dropped.
                            if (ApplicationContext.Instance.CommonSettings.DatabaseConnections == null || !ApplicationContext.Instance.CommonSettings.DatabaseConnections.Any(p => p.Name == connection.Name))
                            {
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(connection.Name, connection.DatabaseType, connection.ConnectionString);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_NETWORK_CONNECTION)
                        {
                            // Parsed completely by NetworkConnection.ReadXml, which must leave the
                            // reader after the element.
                            NetworkConnection connection = new NetworkConnection();
                            connection.ReadXml(reader);

                            // Unlike database connections, network connections go through
                            // AddOrReplaceNetworkConnection for every element, so the file's
                            // definition takes precedence over whatever entry that method
                            // considers the same connection.
                            ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(connection);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_SUITE_EXECUTION)
                        {
                            // Suite-level run records stored beside the definition are read by
                            // ReadScenarioSuiteExecution and appended in file order.
                            scenarioSuiteDefinition.ScenarioSuiteExecutions.Add(this.ReadScenarioSuiteExecution(reader));
                        }
                        else
                        {
                            // Unrecognized children are skipped together with their whole subtree,
                            // so reading continues at the next sibling instead of failing.
                            reader.Skip();
                        }
                    }
                    // Consumes the suite's end tag. It runs only for non-empty elements, because a
                    // self-closing element was already fully consumed by ReadStartElement.
                    reader.ReadEndElement();
                }

                // Runs only after every child has been read, so generators that appear after the
                // active environment in the file are still covered. When there is no active
                // environment or no generator, this step is skipped.
                if (scenarioSuiteDefinition.ActiveEnvironment != null && scenarioSuiteDefinition.ContainsGenerator)
                {
                    scenarioSuiteDefinition.SetActiveEnvironmentInVariables();
                }

                // Sequence numbers are assigned after parsing and reflect position among the
                // scenarios actually added. Three Scenario children get 0, 1 and 2, and skipped
                // unknown elements take no number.
                if (scenarioSuiteDefinition.ContainsScenario)
                {
                    for (int i = 0; i < scenarioSuiteDefinition.Scenarios.Count; i++)
                    {
                        scenarioSuiteDefinition.Scenarios[i].Sequence = i;
                    }
                }
            }
            // Returned even when the reader was not on an element, in which case every property
            // keeps its constructor value.
            return scenarioSuiteDefinition;
        }

        /// <summary>
        /// Reads one Scenario element with its description texts, documents, actions and stored
        /// scenario executions. It calls MoveToContent first, so whitespace or comments before the
        /// element are tolerated. When the next content node is not an element, a default
        /// ScenarioDefinition is returned without consuming anything.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            var scenarioDefinition = new ScenarioDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves the reader. A self-closing scenario skips
                // the child loop and has no end tag to read.
                bool isEmptyElement = reader.IsEmptyElement;
                scenarioDefinition.Id = reader[XML_ATTRIBUTE_ID].TryParseInt();
                scenarioDefinition.Name = reader[XML_ATTRIBUTE_NAME];
                scenarioDefinition.MinWaitBeforeStart = reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START].TryParseInt();
                scenarioDefinition.MaxWaitBeforeStart = reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START].TryParseInt();
                scenarioDefinition.MinWaitAfterEnd = reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END].TryParseInt();
                scenarioDefinition.MaxWaitAfterEnd = reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END].TryParseInt();
                // LoopQuantity keeps the raw attribute string, which is null when the attribute is
                // absent, and is not converted to a number here.
                scenarioDefinition.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                scenarioDefinition.PercentToExecute = reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE].TryParseInt(IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // No fallback is passed here, whereas the action reader passes true. A scenario
                // and an action that both omit the attribute can therefore end up with different
                // values.
                scenarioDefinition.InstanciateGeneratedParameterValuesNow = reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW].TryParseBool();
                // True is passed as the fallback, so an omitted Enabled attribute is read as
                // enabled whenever that fallback applies.
                scenarioDefinition.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool(true);

                // Everything after this call concerns child nodes. The reader can no longer read
                // this element's attributes.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // Windows linebreak
                            scenarioDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            // Normalized the same way as Description: carriage returns are
                            // removed, then each line feed becomes Environment.NewLine.
                            scenarioDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            scenarioDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Scenario-level documents accumulate in the order they appear.
                            scenarioDefinition.Documents.Add(this.ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION)
                        {
                            // ReadActionDefinition consumes the entire Action subtree, including
                            // its tasks and validations, before control returns to this loop.
                            scenarioDefinition.Actions.Add(this.ReadActionDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_EXECUTION)
                        {
                            // Stored scenario runs are read by ReadScenarioExecution. Like every
                            // execution reader except the JavaScript one, it relies on this loop's
                            // MoveToContent having positioned the reader.
                            scenarioDefinition.ScenarioExecutions.Add(this.ReadScenarioExecution(reader));
                        }
                        else
                        {
                            // Any other child element is skipped whole, so unknown content inside
                            // a scenario does not stop the read.
                            reader.Skip();
                        }
                    }
                    // Closing tag of the scenario, reached only for non-empty elements.
                    reader.ReadEndElement();
                }

                // Numbering happens after the loop, so Sequence is the zero-based index among the
                // actions actually read. Four actions get 0 to 3.
                if (scenarioDefinition.ContainsAction)
                {
                    for (int i = 0; i < scenarioDefinition.Actions.Count; i++)
                    {
                        scenarioDefinition.Actions[i].Sequence = i;
                    }
                }
            }
            return scenarioDefinition;
        }

        /// <summary>
        /// Reads one Action element: the same timing and percentage attributes as a scenario,
        /// followed by tasks chosen through the Type-based dispatcher and stored action executions.
        /// It calls MoveToContent first and returns a default ActionDefinition when no element
        /// follows.
        /// </summary>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            var actionDefinition = new ActionDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                actionDefinition.Id = reader[XML_ATTRIBUTE_ID].TryParseInt();
                actionDefinition.Name = reader[XML_ATTRIBUTE_NAME];
                actionDefinition.MinWaitBeforeStart = reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START].TryParseInt();
                actionDefinition.MaxWaitBeforeStart = reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START].TryParseInt();
                actionDefinition.MinWaitAfterEnd = reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END].TryParseInt();
                actionDefinition.MaxWaitAfterEnd = reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END].TryParseInt();
                // Like the scenario's, LoopQuantity stays an unparsed string and is null when
                // omitted.
                actionDefinition.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                actionDefinition.PercentToExecute = reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE].TryParseInt(IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // True is passed as the fallback here, while the scenario reader passes none and
                // the suite reader passes none either.
                actionDefinition.InstanciateGeneratedParameterValuesNow = reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW].TryParseBool(true);
                // An omitted Enabled attribute falls back to true, the same as scenarios and
                // tasks.
                actionDefinition.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool(true);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // Windows linebreak
                            actionDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            actionDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            actionDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            actionDefinition.Documents.Add(this.ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_TASK)
                        {
                            // ReadTaskDefinition inspects the Task element's Type attribute while
                            // the reader is still on its start tag, then calls the matching
                            // concrete reader.
                            actionDefinition.Tasks.Add(this.ReadTaskDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION_EXECUTION)
                        {
                            // Stored action runs are read by ReadActionExecution and appended in
                            // file order.
                            actionDefinition.ActionExecutions.Add(this.ReadActionExecution(reader));
                        }
                        else
                        {
                            // Unknown children of an action are skipped with their subtree.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

                // Task Sequence is the zero-based index among the tasks read, in file order,
                // assigned after the loop has finished.
                if (actionDefinition.ContainsTask)
                {
                    for (int i = 0; i < actionDefinition.Tasks.Count; i++)
                    {
                        actionDefinition.Tasks[i].Sequence = i;
                    }
                }
            }
            return actionDefinition;
        }

        /// <summary>
        /// Chooses a task reader from the Type attribute of the element the reader is on. It does
        /// not call MoveToContent itself, so callers reach it after their loop already has.
        /// ManualTask is the fallback given to TryParse, and the default branch also routes every
        /// type without its own case to ReadManualTaskDefinition.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            TestElementType testElementType = reader[XML_ATTRIBUTE_TYPE].TryParse(TestElementType.ManualTask);

            switch (testElementType)
            {
                // Both outbound task types are read by the same method and produce an
                // OutboundMessageTaskDefinition.
                case TestElementType.OutboundHL7Task:
                case TestElementType.OutboundHL7FileTask:
                    return this.ReadOutboundMessageTaskDefinition(reader);
                case TestElementType.InboundHL7Task:
                    return this.ReadInboundMessageTaskDefinition(reader);
                case TestElementType.SQLQueryTask:
                    return this.ReadSQLQueryTaskDefinition(reader);
                case TestElementType.CommandLineTask:
                    return this.ReadCommandLineTaskDefinition(reader);
                case TestElementType.HL7FileReaderTask:
                    return this.ReadFileReaderTaskDefinition(reader);
                case TestElementType.WebServiceTask:
                    return this.ReadWebServiceTaskDefinition(reader);
                case TestElementType.JavascriptTask:
                    return this.ReadJavascriptTaskDefinition(reader);
                // Any Type value not listed above, as well as the ManualTask fallback, produces a
                // ManualTaskDefinition.
                default:
                    return this.ReadManualTaskDefinition(reader);
            }
        }

        /// <summary>
        /// Chooses a validation reader from the element's Type attribute, with
        /// ValidationType.Default as the TryParse fallback. Types without their own case, including
        /// Default, go to ReadDefaultValidation and yield a BasicValidation. Like the task
        /// dispatcher, it reads the attribute from wherever the reader currently is.
        /// </summary>
        public Validation ReadValidation(XmlReader reader)
        {
            ValidationType validationType = reader[XML_ATTRIBUTE_TYPE].TryParse(ValidationType.Default);

            switch (validationType)
            {
                case ValidationType.CheckList:
                    return this.ReadCheckListValidation(reader);
                case ValidationType.DataSet:
                    return this.ReadDataSetValidation(reader);
                case ValidationType.HL7:
                    return this.ReadHL7Validation(reader);
                case ValidationType.MessageComparison:
                    return this.ReadMessageComparisonValidation(reader);
                case ValidationType.MessageConformance:
                    return this.ReadMessageConformanceValidation(reader);
                case ValidationType.XML:
                    return this.ReadXMLValidation(reader);
                case ValidationType.Json:
                    return this.ReadJsonPathValidation(reader);
                case ValidationType.JsonComparison:
                    return this.ReadJsonComparison(reader);
                case ValidationType.HttpRequestResult:
                    return this.ReadHttpRequestResult(reader);
                case ValidationType.Javascript:
                    return this.ReadJavascriptValidation(reader);
                default:
                    return this.ReadDefaultValidation(reader);
            }
        }

        /// <summary>
        /// Reads a Document element, used at suite, scenario, action, task and check-list level.
        /// Name and FilePath come from attributes, and the content comes from an optional Stream
        /// child. It calls MoveToContent first, so leading whitespace is tolerated.
        /// </summary>
        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            var document = new ScenarioSuiteDocument();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Needed after ReadStartElement to tell whether a Stream child can follow. A
                // self-closing Document keeps a null or constructor-default Stream.
                bool isEmptyElement = reader.IsEmptyElement;
                document.Name = reader[XML_ATTRIBUTE_NAME];
                document.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_STREAM)
                        {
                            // Length belongs to the Stream element, so it is read now, while the
                            // reader is on that element's start tag, and then passed to
                            // StreamUtil.ReadStream with the reader. The loop relies on that call
                            // leaving the reader after the Stream element. With several Stream
                            // children, the last one replaces the earlier ones.
                            int length = reader[XML_ATTRIBUTE_LENGTH].TryParseInt();
                            document.Stream = StreamUtil.ReadStream(reader, length);                            
                        }
                        else
                        {
                            // Anything besides Stream inside a Document is skipped whole.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return document;
        }

        /// <summary>
        /// Reads one stored run of the suite. Only the Error child is kept, and the other children
        /// are skipped. It checks NodeType without MoveToContent; within this class it is reached
        /// from the suite loop right after MoveToContent has placed the reader on the element.
        /// </summary>
        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            var scenarioSuiteExecution = new ScenarioSuiteExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                // Execution Ids stay strings, while definition Ids are parsed to int.
                scenarioSuiteExecution.Id = reader[XML_ATTRIBUTE_ID];
                scenarioSuiteExecution.WaitBeforeStart = reader[XML_ATTRIBUTE_WAIT_BEFORE_START].TryParseInt();
                scenarioSuiteExecution.WaitAfterEnd = reader[XML_ATTRIBUTE_WAIT_AFTER_END].TryParseInt();
                // Both timestamps go through DateUtil.TryParseWithStandardFormat with the raw
                // attribute string, which is null when the attribute is absent.
                scenarioSuiteExecution.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                scenarioSuiteExecution.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                // NotStarted is the fallback passed for the verdict, so a record without a Verdict
                // attribute reads as not started when that fallback applies.
                scenarioSuiteExecution.Verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse(ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            // Error is plain element text without the line-break normalization
                            // applied to descriptions. With several Error children, the last one
                            // wins.
                            scenarioSuiteExecution.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return scenarioSuiteExecution;
        }

        /// <summary>
        /// Reads one stored scenario run with its timing, verdict and error. It relies on the
        /// caller having positioned the reader on the element, as the scenario loop does.
        /// </summary>
        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            // Built with an empty string argument. The Id and ParentId read just below are then
            // assigned over the new object.
            var scenarioExecution = new ScenarioExecution(string.Empty);

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                scenarioExecution.Id = reader[XML_ATTRIBUTE_ID];
                scenarioExecution.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                // LoopIteration is parsed as an integer from the attribute without an explicit
                // fallback.
                scenarioExecution.LoopIteration = reader[XML_ATTRIBUTE_LOOP_ITERATION].TryParseInt();
                scenarioExecution.WaitBeforeStart = reader[XML_ATTRIBUTE_WAIT_BEFORE_START].TryParseInt();
                scenarioExecution.WaitAfterEnd = reader[XML_ATTRIBUTE_WAIT_AFTER_END].TryParseInt();
                scenarioExecution.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                scenarioExecution.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                scenarioExecution.Verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse(ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            // Only the Error child is kept. Every other child of a scenario
                            // execution is skipped.
                            scenarioExecution.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return scenarioExecution;
        }

        /// <summary>
        /// Reads one stored action run. The attribute set matches the scenario execution reader,
        /// and again only Error is read from the children.
        /// </summary>
        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            // Constructed with an empty string argument, then filled from the attributes.
            var actionExecution = new ActionExecution(string.Empty);

            if (reader.NodeType == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;
                actionExecution.Id = reader[XML_ATTRIBUTE_ID];
                actionExecution.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                actionExecution.LoopIteration = reader[XML_ATTRIBUTE_LOOP_ITERATION].TryParseInt();
                actionExecution.WaitBeforeStart = reader[XML_ATTRIBUTE_WAIT_BEFORE_START].TryParseInt();
                actionExecution.WaitAfterEnd = reader[XML_ATTRIBUTE_WAIT_AFTER_END].TryParseInt();
                actionExecution.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                actionExecution.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                // NotStarted is passed as the fallback verdict.
                actionExecution.Verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse(ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            actionExecution.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return actionExecution;
        }

        /// <summary>
        /// Mirrors ReadTaskDefinition for stored task runs: the same Type values map to the
        /// execution reader of the same kind, and ManualTask is both the parse fallback and the
        /// catch-all branch. It is reached from ReadTaskDefinitionElement when a TaskExecution
        /// child appears inside a task definition.
        /// </summary>
        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            TestElementType testElementType = reader[XML_ATTRIBUTE_TYPE].TryParse(TestElementType.ManualTask);

            switch (testElementType)
            {
                case TestElementType.OutboundHL7Task:
                case TestElementType.OutboundHL7FileTask:
                    return this.ReadOutboundMessageTaskExecution(reader);
                case TestElementType.InboundHL7Task:
                    return this.ReadInboundMessageTaskExecution(reader);
                case TestElementType.SQLQueryTask:
                    return this.ReadSQLQueryTaskExecution(reader);
                case TestElementType.CommandLineTask:
                    return this.ReadCommandLineTaskExecution(reader);
                case TestElementType.HL7FileReaderTask:
                    return this.ReadFileReaderTaskExecution(reader);
                case TestElementType.WebServiceTask:
                    return this.ReadWebServiceTaskExecution(reader);
                case TestElementType.JavascriptTask:
                    return this.ReadJavascriptTaskExecution(reader);
                default:
                    return this.ReadManualTaskExecution(reader);
            }
        }

        /// <summary>
        /// Reads a task that runs an SQL query. ReadTaskDefinitionAttribute supplies the common
        /// attributes and has to run before ReadStartElement, like every attribute read.
        /// UseDefaultConnection and DatabaseConnectionName choose the connection by name and do not
        /// embed one.
        /// </summary>
        private SQLQueryTaskDefinition ReadSQLQueryTaskDefinition(XmlReader reader)
        {
            var result = new SQLQueryTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                this.ReadTaskDefinitionAttribute(reader, result);
                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Type-specific children are tested first. Anything else goes to
                        // ReadTaskDefinitionElement, and the element is skipped only when that
                        // helper also declines it. Because of this order, a type-specific name
                        // would shadow a shared one of the same spelling.
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            // The query is kept exactly as written, including line breaks, because
                            // no normalization is applied here.
                            result.SQLQuery = reader.ReadElementString();
                        }
                        else if(!this.ReadTaskDefinitionElement(reader, result))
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
        /// Serves both OutboundHL7Task and OutboundHL7FileTask. Connection, retry, format and file
        /// attributes are read here, and the message text comes from a Packet child.
        /// </summary>
        private OutboundMessageTaskDefinition ReadOutboundMessageTaskDefinition(XmlReader reader)
        {
            var result = new OutboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                this.ReadTaskDefinitionAttribute(reader, result);
                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // DEFAULT_CONNECTION_ATTEMPTS is passed as the fallback here, while the matching
                // execution reader passes none, so the two can differ for the same omitted
                // attribute.
                result.ConnectionAttempts = reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS].TryParseInt(OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS);
                // WaitForResponse uses true as its fallback, both here and in the execution
                // reader.
                result.WaitForResponse = reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE].TryParseBool(true);
                result.UseXmlFormat = reader[XML_ATTRIBUTE_USE_XML_FORMAT].TryParseBool();
                result.UseFile = reader[XML_ATTRIBUTE_USE_FILE].TryParseBool();
                result.ConfigurationSpecificationId = reader[XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID];
                // The segment delimiter enum falls back to EndOfLineDelimiterType.R when the
                // attribute is absent or not parseable by TryParse.
                result.SegmentDelimiter = reader[XML_ATTRIBUTE_SEGMENT_DELIMITER].TryParse(EndOfLineDelimiterType.R);
                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                result.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PACKET)
                        {
                            // The outbound message is plain element text, and a later Packet
                            // element overwrites an earlier one.
                            result.Packet = reader.ReadElementString();
                        }
                        else if (!this.ReadTaskDefinitionElement(reader, result))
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
        /// Reads a manual task. Beyond the shared attributes and children it only has an
        /// Instruction text child.
        /// </summary>
        private ManualTaskDefinition ReadManualTaskDefinition(XmlReader reader)
        {
            var result = new ManualTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                this.ReadTaskDefinitionAttribute(reader, result);
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_INSTRUCTION)
                        {
                            result.Instruction = reader.ReadElementString();
                        }
                        else if (!this.ReadTaskDefinitionElement(reader, result))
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
        /// Reads a task that listens for incoming messages, together with its optional custom
        /// response template.
        /// </summary>
        private InboundMessageTaskDefinition ReadInboundMessageTaskDefinition(XmlReader reader)
        {
            var result = new InboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                this.ReadTaskDefinitionAttribute(reader, result);
                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // ListenToMessageCount passes 1 as the fallback here, while the inbound execution
                // reader passes no fallback.
                result.ListenToMessageCount = reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT].TryParseInt(1);
                result.ListenUntilTimeout = reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT].TryParseBool();
                // MLLPr2 is the fallback receiver type passed to TryParse, both here and in the
                // execution reader.
                result.ReceiverType = reader[XML_ATTRIBUTE_RECEIVER_TYPE].TryParse(ReceiverType.MLLPr2);
                result.PurgePendingMessages = reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES].TryParseBool();
                result.UseCustomResponse = reader[XML_ATTRIBUTE_USE_CUSTOM_RESPONSE].TryParseBool();
                result.UseXmlFormat = reader[XML_ATTRIBUTE_USE_XML_FORMAT].TryParseBool();
                result.CustomResponseSpecificationId = reader[XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE)
                        {
                            // Passing the name makes XmlReader verify the element's qualified Name
                            // before reading its text. The element must contain text only.
                            result.CustomResponseTemplate = reader.ReadElementString(XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE);
                        }
                        else if (!this.ReadTaskDefinitionElement(reader, result))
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
        /// Reads a command-line task. The program path and its parameter string are attributes, and
        /// all children are the shared ones.
        /// </summary>
        private CommandLineTaskDefinition ReadCommandLineTaskDefinition(XmlReader reader)
        {
            var result = new CommandLineTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadTaskDefinitionAttribute(reader, result);
                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                // Parameters stays one raw string and is not split into individual arguments here.
                result.Parameters = reader[XML_ATTRIBUTE_PARAMETERS];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Command-line tasks have no children of their own, so every child either
                        // goes to the shared helper or is skipped.
                        if (!this.ReadTaskDefinitionElement(reader, result))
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
        /// Reads a file reader task: file or directory source, search options, credentials and
        /// timeout, all taken from attributes.
        /// </summary>
        private FileReaderTaskDefinition ReadFileReaderTaskDefinition(XmlReader reader)
        {
            var result = new FileReaderTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                this.ReadTaskDefinitionAttribute(reader, result);
                // The attribute is named HL7FileReaderType here, and File is the TryParse
                // fallback.
                result.HL7FileReaderType = reader[XML_ATTRIBUTE_HL7_FILE_READER_TYPE].TryParse(HL7FileReaderType.File);
                result.Filename = reader[XML_ATTRIBUTE_FILENAME];
                result.DirectoryPath = reader[XML_ATTRIBUTE_DIRECTORY_PATH];
                result.UseLibrary = reader[XML_ATTRIBUTE_USE_LIBRARY].TryParseBool();
                result.RecursiveSearch = reader[XML_ATTRIBUTE_RECURSIVE_SEARCH].TryParseBool();
                result.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
                result.UseRegex = reader[XML_ATTRIBUTE_USE_REGEX].TryParseBool();
                result.Username = reader[XML_ATTRIBUTE_USERNAME];
                result.Password = reader[XML_ATTRIBUTE_PASSWORD];
                // Timeout is parsed without an explicit fallback.
                result.Timeout = reader[XML_ATTRIBUTE_TIMEOUT].TryParseInt();
                
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!this.ReadTaskDefinitionElement(reader, result))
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
        /// Reads a web service task. The request body is a Request child, while Header and
        /// QueryParam children accumulate in file order.
        /// </summary>
        private WebServiceTaskDefinition ReadWebServiceTaskDefinition(XmlReader reader)
        {
            var result = new WebServiceTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                this.ReadTaskDefinitionAttribute(reader, result);
                // Both WebServiceType and HttpMethod pass Get as their fallback.
                result.WebServiceType = reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE].TryParse(WebServiceType.Get);
                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.Uri = reader[XML_ATTRIBUTE_URI];
                result.SOAPAction = reader[XML_ATTRIBUTE_SOAP_ACTION];
                result.HttpMethod = reader[XML_ATTRIBUTE_HTTP_METHOD].TryParse(HttpMethodType.Get);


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
                            // Each header reads itself through ReadXml. The loop relies on that
                            // call leaving the reader after the Header element.
                            var header = new WebServiceHeader();
                            header.ReadXml(reader);
                            result.Headers.Add(header);
                        }
                        else if(reader.LocalName == XML_ELEMENT_QUERY_PARAM)
                        {
                            // Query parameters are appended in the order they appear, just like
                            // headers.
                            var queryParam = new WebServiceQueryParam();
                            queryParam.ReadXml(reader);
                            result.QueryParams.Add(queryParam);
                        }
                        else if (!this.ReadTaskDefinitionElement(reader, result))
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
        /// Reads a JavaScript task. Its script is deserialized from a JsScript child through
        /// XmlUtil.ReadXmlSerializable.
        /// </summary>
        private JavascriptTaskDefinition ReadJavascriptTaskDefinition(XmlReader reader)
        {
            var javascriptTaskDefinition = new JavascriptTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                ReadTaskDefinitionAttribute(reader, javascriptTaskDefinition);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_JS_SCRIPT)
                        {
                            // A second JsScript child would replace the first, since the property
                            // holds a single script.
                            javascriptTaskDefinition.JsScript = XmlUtil.ReadXmlSerializable<JsScript>(reader);
                        }
                        else if (!this.ReadTaskDefinitionElement(reader, javascriptTaskDefinition))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return javascriptTaskDefinition;
        }

        /// <summary>
        /// Reads the attributes shared by every task definition from the current start tag, so each
        /// caller invokes it before ReadStartElement. ExpectedMessageCount passes -1 as the
        /// fallback, Enabled passes true, and ValidationType passes ValidationType.Default.
        /// </summary>
        private void ReadTaskDefinitionAttribute(XmlReader reader, BaseTaskDefinition result)
        {
            result.Id = reader[XML_ATTRIBUTE_ID].TryParseInt();
            result.Name = reader[XML_ATTRIBUTE_NAME];
            result.MinWaitBeforeStart = reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START].TryParseInt();
            result.MaxWaitBeforeStart = reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START].TryParseInt();
            result.MinWaitAfterEnd = reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END].TryParseInt();
            result.MaxWaitAfterEnd = reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END].TryParseInt();
            result.Encoding = reader[XML_ATTRIBUTE_ENCODING];
            result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
            result.LogsFileAppend = reader[XML_ATTRIBUTE_LOGS_FILE_APPEND].TryParseBool();
            result.LogsFileEncoding = reader[XML_ATTRIBUTE_LOGS_FILE_ENCODING];
            result.ValidationType = reader[XML_ATTRIBUTE_VALIDATION_TYPE].TryParse(ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            // A fallback of -1 keeps an omitted count apart from an explicit 0.
            result.ExpectedMessageCount = reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT].TryParseInt(-1);
            result.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool(true);
        }

        /// <summary>
        /// Handles the child elements shared by all task definitions and reports whether it
        /// consumed one. Returning false leaves the reader untouched so the caller can Skip.
        /// Validation and TaskExecution children recurse through the Type dispatchers, so any task
        /// can carry any validation kind and its stored runs.
        /// </summary>
        private bool ReadTaskDefinitionElement(XmlReader reader, BaseTaskDefinition result)
        {
            if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
            {
                // Same line-break normalization as at the upper levels: carriage returns are
                // removed, then each line feed becomes Environment.NewLine.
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
                result.Documents.Add(this.ReadScenarioSuiteDocument(reader));
            }
            else if (reader.LocalName == XML_ELEMENT_FAKE_EXECUTION)
            {
                // FakeExecution holds a single script read by JsScriptReaderUtil, and a later
                // FakeExecution element replaces an earlier one.
                result.FakeExecution = JsScriptReaderUtil.ReadJsScript(reader);
            }
            else if (reader.LocalName == XML_ELEMENT_VALIDATION)
            {
                // ReadValidation chooses the concrete reader from the Validation element's Type
                // attribute. Validations are appended in file order.
                result.Validations.Add(this.ReadValidation(reader));
            }
            else if (reader.LocalName == XML_ELEMENT_TASK_EXECUTION)
            {
                result.TaskExecutions.Add(this.ReadTaskExecution(reader));
            }
            else
            {
                // No shared name matched. Nothing has been read, so the caller's Skip still sees
                // the whole element.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads a stored outbound run: connection settings as they were used, the sent message,
        /// and the shared error, result and validation children. It checks NodeType without
        /// MoveToContent and relies on ReadTaskExecution being reached with the reader already on
        /// the element.
        /// </summary>
        private OutboundMessageTaskExecution ReadOutboundMessageTaskExecution(XmlReader reader)
        {
            var result = new OutboundMessageTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadTaskExecutionAttributes(reader, result);
                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // No fallback is passed here, unlike the definition reader, which passes
                // DEFAULT_CONNECTION_ATTEMPTS.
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
                            // The message as sent, kept as plain text. A later OutboundMessage
                            // element overwrites an earlier one.
                            result.OutboundMessage = reader.ReadElementString();
                        }
                        else if (!this.ReadTaskExecutionElements(reader, result))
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
        /// Reads a stored inbound run. ReturnedMessage and CustomResponseTemplate are handled here,
        /// and the remaining children go to ReadTaskExecutionElements.
        /// </summary>
        private InboundMessageTaskExecution ReadInboundMessageTaskExecution(XmlReader reader)
        {
            var result = new InboundMessageTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadTaskExecutionAttributes(reader, result);
                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.PurgePendingMessages = reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES].TryParseBool();
                // No fallback is passed here, while the definition reader passes 1.
                result.ListenToMessageCount = reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT].TryParseInt();
                result.ListenUntilTimeout = reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT].TryParseBool();
                result.ReceiverType = reader[XML_ATTRIBUTE_RECEIVER_TYPE].TryParse(ReceiverType.MLLPr2);
                result.UseCustomResponse = reader[XML_ATTRIBUTE_USE_CUSTOM_RESPONSE].TryParseBool();
                result.UseXmlFormat = reader[XML_ATTRIBUTE_USE_XML_FORMAT].TryParseBool();
                result.CustomResponseSpecificationId = reader[XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_RETURNED_MESSAGE)
                        {
                            result.ReturnedMessage = reader.ReadElementString();
                        }
                        else if(reader.LocalName == XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE)
                        {
                            // As in the definition reader, the name argument makes XmlReader check
                            // the element's Name before returning its text.
                            result.CustomResponseTemplate = reader.ReadElementString(XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE);
                        }
                        else if (!this.ReadTaskExecutionElements(reader, result))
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
        /// Reads a stored SQL run: connection details as used, the query text, and a QueryResult
        /// data set.
        /// </summary>
        private SQLQueryTaskExecution ReadSQLQueryTaskExecution(XmlReader reader)
        {
            var result = new SQLQueryTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadTaskExecutionAttributes(reader, result);
                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
                // The database type goes through EnumUtil.TryParseIgnoreCase with MsSQL as the
                // fallback, so the attribute's letter case does not have to match the enum member.
                result.DatabaseType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_DATABASE_TYPE], DatabaseType.MsSQL);
                // The connection string is stored on the execution record exactly as written in
                // the attribute.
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
                            // A fresh CxDataSet is created for each QueryResult element, so a
                            // second one replaces the first. The loop relies on CxDataSet.ReadXml
                            // leaving the reader after the element.
                            result.QueryResult = new CxDataSet();
                            result.QueryResult.ReadXml(reader);
                        }
                        else if (!this.ReadTaskExecutionElements(reader, result))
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
        /// Reads a stored command-line run: the path and parameters as attributes, then only the
        /// shared execution children.
        /// </summary>
        private CommandLineTaskExecution ReadCommandLineTaskExecution(XmlReader reader)
        {
            var result = new CommandLineTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadTaskExecutionAttributes(reader, result);
                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                result.Parameters = reader[XML_ATTRIBUTE_PARAMETERS];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!this.ReadTaskExecutionElements(reader, result))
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
        /// Reads a stored file reader run. Note that the mode attribute is FileReaderType here,
        /// while the definition reads HL7FileReaderType. Both parse into HL7FileReaderType with
        /// File as the fallback.
        /// </summary>
        private FileReaderTaskExecution ReadFileReaderTaskExecution(XmlReader reader)
        {
            var result = new FileReaderTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadTaskExecutionAttributes(reader, result);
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
                        if (!this.ReadTaskExecutionElements(reader, result))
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
        /// Reads a stored web service run. It takes the same request, header and query parameter
        /// children as the definition, plus a single RequestResult.
        /// </summary>
        private WebServiceTaskExecution ReadWebServiceTaskExecution(XmlReader reader)
        {
            // Constructed with an empty string argument, then filled from the attributes and
            // children.
            var result = new WebServiceTaskExecution(string.Empty);

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadTaskExecutionAttributes(reader, result);
                result.WebServiceType = reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE].TryParse(WebServiceType.Get);
                result.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.Uri = reader[XML_ATTRIBUTE_URI];
                result.SOAPAction = reader[XML_ATTRIBUTE_SOAP_ACTION];
                result.HttpMethod = reader[XML_ATTRIBUTE_HTTP_METHOD].TryParse(HttpMethodType.Get);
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
                        else if (reader.LocalName == XML_ELEMENT_QUERY_PARAM)
                        {
                            var queryParam = new WebServiceQueryParam();
                            queryParam.ReadXml(reader);
                            result.QueryParams.Add(queryParam);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUEST_RESULT)
                        {
                            // RequestResult reads itself through ReadXml. A second RequestResult
                            // element replaces the first.
                            var requestResult = new WebServiceRequestResult();
                            requestResult.ReadXml(reader);
                            result.RequestResult = requestResult;
                        }
                        else if (!this.ReadTaskExecutionElements(reader, result))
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
        /// Reads a stored manual run: an Instruction text plus the shared execution children.
        /// </summary>
        private ManualTaskExecution ReadManualTaskExecution(XmlReader reader)
        {
            var result = new ManualTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadTaskExecutionAttributes(reader, result);
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_INSTRUCTION)
                        {
                            result.Instruction = reader.ReadElementString();
                        }
                        else if (!this.ReadTaskExecutionElements(reader, result))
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
        /// Reads a stored JavaScript run. Unlike the other execution readers it calls MoveToContent
        /// first, so leading whitespace before the element is tolerated.
        /// </summary>
        private JavascriptTaskExecution ReadJavascriptTaskExecution(XmlReader reader)
        {
            var result = new JavascriptTaskExecution();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                ReadTaskExecutionAttributes(reader, result);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_JS_SCRIPT)
                        {
                            // The script that ran is deserialized with
                            // XmlUtil.ReadXmlSerializable, the same call the definition reader
                            // uses.
                            result.JsScript = XmlUtil.ReadXmlSerializable<JsScript>(reader);
                        }
                        else if (!this.ReadTaskExecutionElements(reader, result))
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
        /// Reads the attributes shared by every task execution from the current start tag, so
        /// callers invoke it before ReadStartElement. No Id is read at this level, only ParentId.
        /// The verdict passes NotStarted as its fallback, ValidationType passes Default, and
        /// ExpectedMessageCount passes -1.
        /// </summary>
        private void ReadTaskExecutionAttributes(XmlReader reader, BaseTaskExecution result)
        {
            result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
            result.WaitBeforeStart = reader[XML_ATTRIBUTE_WAIT_BEFORE_START].TryParseInt();
            result.WaitAfterEnd = reader[XML_ATTRIBUTE_WAIT_AFTER_END].TryParseInt();
            result.Encoding = reader[XML_ATTRIBUTE_ENCODING];
            result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
            result.LogsFileAppend = reader[XML_ATTRIBUTE_LOGS_FILE_APPEND].TryParseBool();
            result.LogsFileEncoding = reader[XML_ATTRIBUTE_LOGS_FILE_ENCODING];
            // Both timestamps use the same DateUtil parsing as the suite, scenario and action
            // execution records.
            result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
            result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
            result.Verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse(ExecutionStatus.NotStarted);
            result.ValidationType = reader[XML_ATTRIBUTE_VALIDATION_TYPE].TryParse(ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            result.ExpectedMessageCount = reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT].TryParseInt(-1);
        }

        /// <summary>
        /// Handles Error, Result and Validation children for every task execution kind and returns
        /// false for any other element, leaving the caller to Skip it. Error and Result keep the
        /// last occurrence, while validations accumulate in order.
        /// </summary>
        private bool ReadTaskExecutionElements(XmlReader reader, BaseTaskExecution result)
        {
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
                // The recursion into ReadValidation lets a stored run carry the validations
                // evaluated against it, each with its own Type.
                result.Validations.Add(this.ReadValidation(reader));
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads a basic key, operator and value validation. The operator passes MustContain as its
        /// fallback. Every child element is skipped, because the shared element helper accepts
        /// none.
        /// </summary>
        private BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            var validation = new BasicValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadValidationAttribute(reader, validation);
                validation.Key = reader[XML_ATTRIBUTE_KEY];
                validation.Operator = reader[XML_ATTRIBUTE_OPERATOR].TryParse(ValidationOperationType.MustContain);
                validation.Value = reader[XML_ATTRIBUTE_VALUE];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!this.ReadValidationElement(reader, validation))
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
        /// Reads a check-list validation: the check text, status and result come from attributes,
        /// and an optional single Document comes from a child element.
        /// </summary>
        private CheckListValidation ReadCheckListValidation(XmlReader reader)
        {
            var validation = new CheckListValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadValidationAttribute(reader, validation);                
                validation.Validation = reader[XML_ATTRIBUTE_VALIDATION];
                // Status passes NotStarted as its fallback, the same value used for execution
                // verdicts.
                validation.Status = reader[XML_ATTRIBUTE_STATUS].TryParse(ExecutionStatus.NotStarted);
                validation.Result = reader[XML_ATTRIBUTE_RESULT];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Only one document is kept, so a later Document element replaces an
                            // earlier one.
                            validation.Document = this.ReadScenarioSuiteDocument(reader);
                        }
                        else if (!this.ReadValidationElement(reader, validation))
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
        /// Reads a data-set validation: a column condition with Is or Is-not and an operation, a
        /// right-hand criterion, and a logical operator with parenthesis strings. IsType falls back
        /// to Is, OperationType to Exists, and OperatorType to None.
        /// </summary>
        private DataSetValidation ReadDataSetValidation(XmlReader reader)
        {
            var validation = new DataSetValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadValidationAttribute(reader, validation);                
                validation.ColumnName = reader[XML_ATTRIBUTE_COLUMN_NAME];
                validation.IsType = reader[XML_ATTRIBUTE_IS_TYPE].TryParse(FilterIsType.Is);
                validation.OperationType = reader[XML_ATTRIBUTE_OPERATION_TYPE].TryParse(FilterOperationType.Exists);
                validation.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                validation.OperatorType = reader[XML_ATTRIBUTE_OPERATOR_TYPE].TryParse(OperatorType.None);
                // The parentheses are stored as the raw attribute strings, and are not counted or
                // checked here.
                validation.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                validation.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!this.ReadValidationElement(reader, validation))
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
        /// Reads an HL7 validation that addresses a segment field, repetition, component and
        /// sub-component by integer position. It uses the same Is, operation, criterion, operator
        /// and parenthesis attributes as data-set validations.
        /// </summary>
        private HL7Validation ReadHL7Validation(XmlReader reader)
        {
            var validation = new HL7Validation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadValidationAttribute(reader, validation);
                validation.OperatorType = reader[XML_ATTRIBUTE_OPERATOR_TYPE].TryParse(OperatorType.None);
                validation.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                validation.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                // All four position attributes go through TryParseInt without an explicit
                // fallback.
                validation.Field = reader[XML_ATTRIBUTE_FIELD].TryParseInt();
                validation.FieldRepetition = reader[XML_ATTRIBUTE_FIELD_REPETITION].TryParseInt();
                validation.Component = reader[XML_ATTRIBUTE_COMPONENT].TryParseInt();
                validation.SubComponent = reader[XML_ATTRIBUTE_SUB_COMPONENT].TryParseInt();
                validation.IsType = reader[XML_ATTRIBUTE_IS_TYPE].TryParse(FilterIsType.Is);
                validation.OperationType = reader[XML_ATTRIBUTE_OPERATION_TYPE].TryParse(FilterOperationType.Exists);
                validation.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                validation.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
                // Description comes from an attribute here, not from a child element as at the
                // suite, scenario, action and task levels.
                validation.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!this.ReadValidationElement(reader, validation))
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
        /// Reads a message comparison validation: the expected message, its source, and HL7
        /// comparison filter and identification settings.
        /// </summary>
        private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            var validation = new MessageComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadValidationAttribute(reader, validation);
                // The attribute value is only a starting point. If an ExpectedMessage child
                // element follows, its text overwrites this.
                validation.ExpectedMessage = reader[XML_ATTRIBUTE_EXPECTED_MESSAGE];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE_SOURCE)
                        {
                            // A new LogReferenceSelection is created for each occurrence and reads
                            // itself, so a later ExpectedMessageSource replaces an earlier one.
                            validation.ExpectedMessageSource = new LogReferenceSelection();
                            validation.ExpectedMessageSource.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE)
                        {
                            // For example, an attribute ExpectedMessage of X combined with a child
                            // element containing Y leaves the validation with Y, because children
                            // are read after the attributes.
                            validation.ExpectedMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER)
                        {
                            // The filter and the identification each read themselves into new
                            // objects, and the last occurrence of each element is kept.
                            validation.HL7MessageComparisonFilter = new HL7MessageComparisonFilter();
                            validation.HL7MessageComparisonFilter.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_IDENTIFICATION)
                        {
                            validation.HL7MessageComparisonIdentification = new HL7MessageComparisonIdentification();
                            validation.HL7MessageComparisonIdentification.ReadXml(reader);
                        }
                        else if (!this.ReadValidationElement(reader, validation))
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
        /// Reads a conformance validation, which takes only the shared Enabled attribute. All of
        /// its children are skipped.
        /// </summary>
        private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            var validation = new MessageConformanceValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadValidationAttribute(reader, validation);
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if(!this.ReadValidationElement(reader, validation))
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
        /// Reads an XML validation: an XPath expression with an Is or Is-not, an operation and a
        /// criterion, plus operator and parenthesis strings, all from attributes.
        /// </summary>
        private XMLValidation ReadXMLValidation(XmlReader reader)
        {
            var validation = new XMLValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadValidationAttribute(reader, validation);
                validation.XPath = reader[XML_ATTRIBUTE_XPATH];
                validation.IsType = reader[XML_ATTRIBUTE_IS_TYPE].TryParse(FilterIsType.Is);
                validation.OperationType = reader[XML_ATTRIBUTE_OPERATION_TYPE].TryParse(FilterOperationType.Exists);
                validation.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                validation.OperatorType = reader[XML_ATTRIBUTE_OPERATOR_TYPE].TryParse(OperatorType.None);
                validation.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                validation.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!this.ReadValidationElement(reader, validation))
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
        /// Reads a JSON path validation: Path, Is or Is-not, operation and expected value, all from
        /// attributes.
        /// </summary>
        private JsonPathValidation ReadJsonPathValidation(XmlReader reader)
        {
            var validation = new JsonPathValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadValidationAttribute(reader, validation);
                validation.Path = reader[XML_ATTRIBUTE_PATH];
                validation.IsType = reader[XML_ATTRIBUTE_IS_TYPE].TryParse(FilterIsType.Is);
                validation.OperationType = reader[XML_ATTRIBUTE_OPERATION_TYPE].TryParse(FilterOperationType.Exists);
                validation.ExpectedValue = reader[XML_ATTRIBUTE_EXPECTED_VALUE];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!this.ReadValidationElement(reader, validation))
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
        /// Reads a JSON comparison validation: the expected JSON text and an Options child parsed
        /// by JsonComparisonOptionsReaderUtil.
        /// </summary>
        private JsonComparisonValidation ReadJsonComparison(XmlReader reader)
        {
            var validation = new JsonComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadValidationAttribute(reader, validation);
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_JSON)
                        {
                            // ReadElementContentAsString returns the element's text and moves past
                            // its end tag. It throws if the element contains child elements.
                            validation.ExpectedJson = reader.ReadElementContentAsString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_OPTIONS)
                        {
                            validation.Options = Almevan.Shared.Json.Readers.JsonComparisonOptionsReader.JsonComparisonOptionsReaderUtil.ReadJsonComparisonOptions(reader);
                        }
                        else if (!this.ReadValidationElement(reader, validation))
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
        /// Reads an HTTP request result validation, which adds only an expected status code.
        /// </summary>
        private HttpRequestResultValidation ReadHttpRequestResult(XmlReader reader)
        {
            var validation = new HttpRequestResultValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                this.ReadValidationAttribute(reader, validation);
                // The raw attribute string, which is null when absent, goes to
                // HttpStatusCodeUtil.TryParse.
                validation.ExpectedStatusCode = HttpStatusCodeUtil.TryParse(reader[XML_ATTRIBUTE_EXPECTED_STATUS_CODE]);
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!this.ReadValidationElement(reader, validation))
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
        /// Reads a JavaScript validation, in which each ValidationRule child becomes one JsScript.
        /// </summary>
        private JavascriptValidation ReadJavascriptValidation(XmlReader reader)
        {
            var validation = new JavascriptValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                ReadValidationAttribute(reader, validation);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_VALIDATION_RULE)
                        {
                            // Rules are read by JsScriptReaderUtil and added in file order. Unlike
                            // a task's JsScript, several rules accumulate rather than replace one
                            // another.
                            var validationRule = JsScriptReaderUtil.ReadJsScript(reader);
                            validation.ValidationRules.Add(validationRule);
                        }
                        else if (!this.ReadValidationElement(reader, validation))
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
        /// Enabled is the only attribute shared by all validations. No fallback is passed, whereas
        /// tasks, scenarios and actions pass true for their Enabled attribute.
        /// </summary>
        private void ReadValidationAttribute(XmlReader reader, Validation validation)
        {
            validation.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool();
        }

        /// <summary>
        /// Returns false for every element, so in each validation reader any child not named in
        /// that reader's own branches is skipped whole.
        /// </summary>
        private bool ReadValidationElement(XmlReader reader, Validation validation)
        {
            return false;
        }
        #endregion
    }
}
