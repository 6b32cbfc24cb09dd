/*
 * Builds scenario suite objects from version 4 XML by walking a forward-only XmlReader: the suite
 * reader calls the scenario reader, which calls the action reader, which calls the task readers,
 * and each task reader hands its Validation and TaskExecution children to the validation and
 * execution readers. Every element reader follows the same steps: capture IsEmptyElement, read
 * attributes, ReadStartElement, loop over child elements by LocalName while skipping unknown ones,
 * then ReadEndElement only for non-empty elements. Type attributes choose the concrete task, task
 * execution or validation class. Reading a suite also writes connections into the shared
 * ApplicationContext settings and numbers scenarios, actions and tasks by document order.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Json.Readers;
using Almevan.Shared.Reader;
using Almevan.Shared.Util;
using System;
using System.Linq;
using System.Xml;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Generates scenario suite POCOs from an XmlReader ScenarioSuiteReader v4
    /// </summary>
    public class ScenarioSuiteReader_v4_0 : IScenarioSuiteReader
    {
        /// <summary>
        /// Alias for the XML_ATTRIBUTE_ID value
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";

        /// <summary>
        /// Alias for the Name XML_ELEMENT value
        /// </summary>
        public const string XML_ATTRIBUTE_NAME = "Name";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_MIN_WAIT_BEFORE_START value
        /// </summary>
        public const string XML_ATTRIBUTE_MIN_WAIT_BEFORE_START = "MinWaitBeforeStart";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_MAX_WAIT_BEFORE_START value
        /// </summary>
        public const string XML_ATTRIBUTE_MAX_WAIT_BEFORE_START = "MaxWaitBeforeStart";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_MIN_WAIT_AFTER_END value
        /// </summary>
        public const string XML_ATTRIBUTE_MIN_WAIT_AFTER_END = "MinWaitAfterEnd";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_MAX_WAIT_AFTER_END value
        /// </summary>
        public const string XML_ATTRIBUTE_MAX_WAIT_AFTER_END = "MaxWaitAfterEnd";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_ENCODING value
        /// </summary>
        public const string XML_ATTRIBUTE_ENCODING = "Encoding";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_VALIDATION_TYPE value
        /// </summary>
        public const string XML_ATTRIBUTE_VALIDATION_TYPE = "ValidationType";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_SPECIFICATION_ID value
        /// </summary>
        public const string XML_ATTRIBUTE_SPECIFICATION_ID = "SpecificationId";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_RECEIVED_MESSAGE_DATE value
        /// </summary>
        public const string XML_ATTRIBUTE_RECEIVED_MESSAGE_DATE = "ReceivedMessageDate";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_CALL_RESULT_DATE value
        /// </summary>
        public const string XML_ATTRIBUTE_CALL_RESULT_DATE = "CallResultDate";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_LOOP_QUANTITY value
        /// </summary>
        public const string XML_ATTRIBUTE_LOOP_QUANTITY = "LoopQuantity";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_PERCENT_TO_EXECUTE value
        /// </summary>
        public const string XML_ATTRIBUTE_PERCENT_TO_EXECUTE = "PercentToExecute";

        /// <summary>
        /// Alias for XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW value
        /// </summary>
        public const string XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW = "InstanciateGeneratedParameterValuesNow";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_FILE_PATH value
        /// </summary>
        public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_LIBRARY_FILE_PATH value
        /// </summary>
        public const string XML_ATTRIBUTE_LIBRARY_FILE_PATH = "LibraryFilePath";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_USE_DEFAULT_CONNECTION value
        /// </summary>
        public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_DATABASE_CONNECTION_NAME value
        /// </summary>
        public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_CONNECTION_ATTEMPTS value
        /// </summary>
        public const string XML_ATTRIBUTE_CONNECTION_ATTEMPTS = "ConnectionAttempts";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_WAIT_FOR_RESPONSE value
        /// </summary>
        public const string XML_ATTRIBUTE_WAIT_FOR_RESPONSE = "WaitForResponse";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_USE_XML_FORMAT value
        /// </summary>
        public const string XML_ATTRIBUTE_USE_XML_FORMAT = "UseXmlFormat";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_USE_XML_VALIDATION value
        /// </summary>
        public const string XML_ATTRIBUTE_USE_XML_VALIDATION = "UseXmlValidation";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_USE_FILE value
        /// </summary>
        public const string XML_ATTRIBUTE_USE_FILE = "UseFile";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID value
        /// </summary>
        public const string XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID = "ConfigurationSpecificationId";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_SEGMENT_DELIMITER value
        /// </summary>
        public const string XML_ATTRIBUTE_SEGMENT_DELIMITER = "SegmentDelimiter";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_PARAMETERS value
        /// </summary>
        public const string XML_ATTRIBUTE_PARAMETERS = "Parameters";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_ENABLED value
        /// </summary>
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_TYPE value
        /// </summary>
        public const string XML_ATTRIBUTE_TYPE = "Type";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_KEY value
        /// </summary>
        public const string XML_ATTRIBUTE_KEY = "Key";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_OPERATOR value
        /// </summary>
        public const string XML_ATTRIBUTE_OPERATOR = "Operator";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_VALUE value
        /// </summary>
        public const string XML_ATTRIBUTE_VALUE = "Value";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_SEGMENT value
        /// </summary>
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";

        /// <summary>
        /// Alias for the Field XML_ELEMENT value
        /// </summary>
        public const string XML_ATTRIBUTE_FIELD = "Field";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_FIELD_REPETITION value
        /// </summary>
        public const string XML_ATTRIBUTE_FIELD_REPETITION = "FieldRepetition";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_COMPONENT value
        /// </summary>
        public const string XML_ATTRIBUTE_COMPONENT = "Component";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_SUB_COMPONENT value
        /// </summary>
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_IS_TYPE value
        /// </summary>
        public const string XML_ATTRIBUTE_IS_TYPE = "IsType";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_OPERATION_TYPE value
        /// </summary>
        public const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_RIGHT_CRITERIA value
        /// </summary>
        public const string XML_ATTRIBUTE_RIGHT_CRITERIA = "RightCriteria";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_EXPECTED_VALUE value
        /// </summary>
        public const string XML_ATTRIBUTE_EXPECTED_VALUE = "ExpectedValue";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_OPERATOR_TYPE value
        /// </summary>
        public const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_OPENING_PARENTHESES value
        /// </summary>
        public const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_CLOSING_PARENTHESES value
        /// </summary>
        public const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";

        /// <summary>
        /// Alias for the ExpectedMessage XML_ELEMENT value
        /// </summary>
        public const string XML_ATTRIBUTE_EXPECTED_MESSAGE = "ExpectedMessage";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_NETWORK_CONNECTION_ID value
        /// </summary>
        public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";

        /// <summary>
        /// Alias for the Comment XML_ELEMENT value
        /// </summary>
        public const string XML_ATTRIBUTE_COMMENT = "Comment";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_LOGS_FILE_PATH value
        /// </summary>
        public const string XML_ATTRIBUTE_LOGS_FILE_PATH = "LogsFilePath";

        /// <summary>
        /// Alias for LogsFileEncoding XML_ELEMENT value
        /// </summary>
        public const string XML_ATTRIBUTE_LOGS_FILE_ENCODING = "LogsFileEncoding";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT value
        /// </summary>
        public const string XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT = "ListenToMessageCount";

        /// <summary>
        /// Alias for XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT value
        /// </summary>
        public const string XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT = "ListenUntilTimeout";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_RECEIVER_TYPE value
        /// </summary>
        public const string XML_ATTRIBUTE_RECEIVER_TYPE = "ReceiverType";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT value
        /// </summary>
        public const string XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT = "ExpectedMessageCount";

        /// <summary>
        /// Alias for the HL7FileReaderType XML_ELEMENT value
        /// </summary>
        public const string XML_ATTRIBUTE_HL7_FILE_READER_TYPE = "HL7FileReaderType";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_FILENAME value
        /// </summary>
        public const string XML_ATTRIBUTE_FILENAME = "Filename";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_DIRECTORY_PATH value
        /// </summary>
        public const string XML_ATTRIBUTE_DIRECTORY_PATH = "DirectoryPath";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_USE_LIBRARY value
        /// </summary>
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_RECURSIVE_SEARCH value
        /// </summary>
        public const string XML_ATTRIBUTE_RECURSIVE_SEARCH = "RecursiveSearch";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_FILENAME_PATTERN value
        /// </summary>
        public const string XML_ATTRIBUTE_FILENAME_PATTERN = "FilenamePattern";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_USE_REGEX value
        /// </summary>
        public const string XML_ATTRIBUTE_USE_REGEX = "UseRegex";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_USERNAME value
        /// </summary>
        public const string XML_ATTRIBUTE_USERNAME = "Username";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_PASSWORD value
        /// </summary>
        public const string XML_ATTRIBUTE_PASSWORD = "Password";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_TIMEOUT value
        /// </summary>
        public const string XML_ATTRIBUTE_TIMEOUT = "Timeout";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_MESSAGE_DATE value
        /// </summary>
        public const string XML_ATTRIBUTE_MESSAGE_DATE = "MessageDate";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_MESSAGE_OUTDATED
        /// </summary>
        public const string XML_ATTRIBUTE_MESSAGE_OUTDATED = "MessageOutdated";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_LOGS_FILE_APPEND value
        /// </summary>
        public const string XML_ATTRIBUTE_LOGS_FILE_APPEND = "LogsFileAppend";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_PURGE_PENDING_MESSAGES value
        /// </summary>
        public const string XML_ATTRIBUTE_PURGE_PENDING_MESSAGES = "PurgePendingMessages";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_XPATH value
        /// </summary>
        public const string XML_ATTRIBUTE_XPATH = "XPath";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_PATH value
        /// </summary>
        public const string XML_ATTRIBUTE_PATH = "Path";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_WEB_SERVICE_TYPE value
        /// </summary>
        public const string XML_ATTRIBUTE_WEB_SERVICE_TYPE = "WebServiceType";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_URI value
        /// </summary>
        public const string XML_ATTRIBUTE_URI = "Uri";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_SOAP_ACTION value
        /// </summary>
        public const string XML_ATTRIBUTE_SOAP_ACTION = "SOAPAction";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_HTTP_METHOD value
        /// </summary>
        public const string XML_ATTRIBUTE_HTTP_METHOD = "HttpMethod";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_WAIT_BEFORE_START value
        /// </summary>
        public const string XML_ATTRIBUTE_WAIT_BEFORE_START = "WaitBeforeStart";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_WAIT_AFTER_END value
        /// </summary>
        public const string XML_ATTRIBUTE_WAIT_AFTER_END = "WaitAfterEnd";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_LOOP_ITERATION value
        /// </summary>
        public const string XML_ATTRIBUTE_LOOP_ITERATION = "LoopIteration";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_START_TIME value
        /// </summary>
        public const string XML_ATTRIBUTE_START_TIME = "StartTime";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_EXECUTION_TIME value
        /// </summary>
        public const string XML_ATTRIBUTE_EXECUTION_TIME = "ExecutionTime";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_END_TIME value
        /// </summary>
        public const string XML_ATTRIBUTE_END_TIME = "EndTime";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_VERDICT value
        /// </summary>
        public const string XML_ATTRIBUTE_VERDICT = "Verdict";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_DATABASE_TYPE value
        /// </summary>
        public const string XML_ATTRIBUTE_DATABASE_TYPE = "DatabaseType";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_CONNECTION_STRING value
        /// </summary>
        public const string XML_ATTRIBUTE_CONNECTION_STRING = "ConnectionString";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_FILE_READER_TYPE value
        /// </summary>
        public const string XML_ATTRIBUTE_FILE_READER_TYPE = "FileReaderType";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_PARENT_ID value
        /// </summary>
        public const string XML_ATTRIBUTE_PARENT_ID = "ParentId";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_COLUMN_NAME value
        /// </summary>
        public const string XML_ATTRIBUTE_COLUMN_NAME = "ColumnName";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_DESCRIPTION value
        /// </summary>
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_VALIDATION value
        /// </summary>
        public const string XML_ATTRIBUTE_VALIDATION = "Validation";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_STATUS value
        /// </summary>
        public const string XML_ATTRIBUTE_STATUS = "Status";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_RESULT value
        /// </summary>
        public const string XML_ATTRIBUTE_RESULT = "Result";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_LENGTH value
        /// </summary>
        public const string XML_ATTRIBUTE_LENGTH = "Length";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_USE_CUSTOM_RESPONSE value
        /// </summary>
        public const string XML_ATTRIBUTE_USE_CUSTOM_RESPONSE = "UseCustomResponse";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID value
        /// </summary>
        public const string XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID = "CustomResponseSpecificationId";

        /// <summary>
        /// Alias for the XML_ATTRIBUTE_EXPECTED_STATUS_CODE value
        /// </summary>
        public const string XML_ATTRIBUTE_EXPECTED_STATUS_CODE = "ExpectedStatusCode";

        /// <summary>
        /// Alias for the XML_ELEMENT_SCENARIO value
        /// </summary>
        public const string XML_ELEMENT_SCENARIO = "Scenario";

        /// <summary>
        /// Alias for the XML_ELEMENT_ACTION value
        /// </summary>
        public const string XML_ELEMENT_ACTION = "Action";

        /// <summary>
        /// Alias for the XML_ELEMENT_TASK value
        /// </summary>
        public const string XML_ELEMENT_TASK = "Task";

        /// <summary>
        /// Alias for the XML_ELEMENT_FAKE_EXECUTION value
        /// </summary>
        public const string XML_ELEMENT_FAKE_EXECUTION = "FakeExecution";

        /// <summary>
        /// Alias for the XML_ELEMENT_VALIDATION value
        /// </summary>
        public const string XML_ELEMENT_VALIDATION = "Validation";

        /// <summary>
        /// Alias for the XML_ELEMENT_DATABASE_CONNECTION value
        /// </summary>
        public const string XML_ELEMENT_DATABASE_CONNECTION = "DatabaseConnection";

        /// <summary>
        /// Alias for the XML_ELEMENT_DESCRIPTION value
        /// </summary>
        public const string XML_ELEMENT_DESCRIPTION = "Description";

        /// <summary>
        /// Alias for the XML_ELEMENT_NOTES value
        /// </summary>
        public const string XML_ELEMENT_NOTES = "Notes";

        /// <summary>
        /// Alias for the XML_ELEMENT_REQUIREMENTS value
        /// </summary>
        public const string XML_ELEMENT_REQUIREMENTS = "Requirements";

        /// <summary>
        /// Alias for the XML_ELEMENT_SQL_QUERY value
        /// </summary>
        public const string XML_ELEMENT_SQL_QUERY = "SQLQuery";

        /// <summary>
        /// Alias for the XML_ELEMENT_QUERY_RESULT value
        /// </summary>
        public const string XML_ELEMENT_QUERY_RESULT = "QueryResult";

        /// <summary>
        /// Alias for the XML_ELEMENT_PACKET value
        /// </summary>
        public const string XML_ELEMENT_PACKET = "Packet";

        /// <summary>
        /// Alias for the XML_ELEMENT_NETWORK_CONNECTION value
        /// </summary>
        public const string XML_ELEMENT_NETWORK_CONNECTION = "NetworkConnection";

        /// <summary>
        /// Alias for the XML_ELEMENT_EXPECTED_MESSAGE_SOURCE value
        /// </summary>
        public const string XML_ELEMENT_EXPECTED_MESSAGE_SOURCE = "ExpectedMessageSource";

        /// <summary>
        /// Alias for the XML_ELEMENT_EXPECTED_MESSAGE value
        /// </summary>
        public const string XML_ELEMENT_EXPECTED_MESSAGE = "ExpectedMessage";

        /// <summary>
        /// Alias for the XML_ELEMENT_EXPECTED_JSON value
        /// </summary>
        public const string XML_ELEMENT_EXPECTED_JSON = "ExpectedJson";

        /// <summary>
        /// Alias for the XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER value
        /// </summary>
        public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER = "HL7MessageComparisonFilter";

        /// <summary>
        /// Alias for the XML_ELEMENT_HL7_MESSAGE_COMPARISON_IDENTIFICATION value
        /// </summary>
        public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_IDENTIFICATION = "HL7MessageComparisonIdentification";

        /// <summary>
        /// Alias for the XML_ELEMENT_GENERATOR value
        /// </summary>
        public const string XML_ELEMENT_GENERATOR = "Generator";

        /// <summary>
        /// Alias for the XML_ELEMENT_REQUEST value
        /// </summary>
        public const string XML_ELEMENT_REQUEST = "Request";

        /// <summary>
        /// Alias for the XML_ELEMENT_RESULT value
        /// </summary>
        public const string XML_ELEMENT_RESULT = "Result";

        /// <summary>
        /// Alias for the XML_ELEMENT_ERROR value
        /// </summary>
        public const string XML_ELEMENT_ERROR = "Error";

        /// <summary>
        /// Alias for the XML_ELEMENT_SCENARIO_SUITE_EXECUTION value
        /// </summary>
        public const string XML_ELEMENT_SCENARIO_SUITE_EXECUTION = "ScenarioSuiteExecution";

        /// <summary>
        /// Alias for the ScenarioExecution XML_ELEMENT value
        /// </summary>
        public const string XML_ELEMENT_SCENARIO_EXECUTION = "ScenarioExecution";

        /// <summary>
        /// Alias for the ActionExecution XML_ELEMENT value
        /// </summary>
        public const string XML_ELEMENT_ACTION_EXECUTION = "ActionExecution";

        /// <summary>
        /// Alias for the XML_ELEMENT_TASK_EXECUTION value
        /// </summary>
        public const string XML_ELEMENT_TASK_EXECUTION = "TaskExecution";

        /// <summary>
        /// Alias for the XML_ELEMENT_OUTBOUND_MESSAGE value
        /// </summary>
        public const string XML_ELEMENT_OUTBOUND_MESSAGE = "OutboundMessage";

        /// <summary>
        /// Alias for the XML_ELEMENT_RETURNED_MESSAGE value
        /// </summary>
        public const string XML_ELEMENT_RETURNED_MESSAGE = "ReturnedMessage";

        /// <summary>
        /// Alias for the XML_ELEMENT_HEADER value
        /// </summary>
        public const string XML_ELEMENT_HEADER = "Header";

        /// <summary>
        /// Alias for the QueryParam XML_ELEMENT value
        /// </summary>
        public const string XML_ELEMENT_QUERY_PARAM = "QueryParam";

        /// <summary>
        /// Alias for the XML_ELEMENT_DOCUMENT value
        /// </summary>
        public const string XML_ELEMENT_DOCUMENT = "Document";

        /// <summary>
        /// Alias for the XML_ELEMENT_STREAM value
        /// </summary>
        public const string XML_ELEMENT_STREAM = "Stream";

        /// <summary>
        /// Alias for the XML_ELEMENT_INSTRUCTION value
        /// </summary>
        public const string XML_ELEMENT_INSTRUCTION = "Instruction";

        /// <summary>
        /// Alias for the XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE value
        /// </summary>
        public const string XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE = "CustomResponseTemplate";

        /// <summary>
        /// Alias for the XML_ELEMENT_OPTIONS value
        /// </summary>
        public const string XML_ELEMENT_OPTIONS = "Options";

        /// <summary>
        /// Alias for the XML_ELEMENT_REQUEST_RESULT value
        /// </summary>
        public const string XML_ELEMENT_REQUEST_RESULT = "RequestResult";

        /// <summary>
        /// Alias for the XML_ELEMENT_VALIDATION_RULE value
        /// </summary>
        public const string XML_ELEMENT_VALIDATION_RULE = "ValidationRule";

        /// <summary>
        /// Alias for the XML_ELEMENT_JS_SCRIPT value
        /// </summary>
        public const string XML_ELEMENT_JS_SCRIPT = "JsScript";

        /// <summary>
        /// Read scenario suite definition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            // Created before any check and returned in every case, so callers always get a
            // non-null definition; when the reader is not on an element nothing is consumed and
            // every property keeps its constructor value.
            ScenarioSuiteDefinition result = new ScenarioSuiteDefinition();

            // Checks NodeType directly instead of calling MoveToContent, so the caller must
            // already have the reader on the suite start element; if it still sits on an XML
            // declaration, a comment or whitespace, an empty definition comes back and the reader
            // does not move.
            if (reader.NodeType == XmlNodeType.Element)
            {
                // Captured before ReadStartElement because that call moves past the start tag,
                // after which IsEmptyElement would describe the next node. For a self-closing
                // suite element, ReadStartElement consumes the whole element, so both the child
                // loop and ReadEndElement below must be skipped.
                bool isElementEndSuiteScenario = reader.IsEmptyElement;

                // Attributes are read before ReadStartElement because the indexer only sees the
                // attributes of the current element. A missing attribute gives null from the
                // indexer, so Name, which is stored without parsing, stays null when absent.
                result.Id = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]));
                result.Name = (reader[XML_ATTRIBUTE_NAME]);
                // Each wait bound is parsed on its own; nothing here compares the minimum with the
                // maximum, so the values reach the definition exactly as written.
                result.MinWaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]));
                result.MaxWaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]));
                result.MinWaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]));
                result.MaxWaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]));
                // PercentToExecute is the one numeric attribute at this level read with an
                // explicit fallback: a missing or non-numeric value becomes
                // IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE rather than the
                // one-argument TryParseInt result.
                result.PercentToExecute = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE));
                // Uses the one-argument TryParseBool. ReadActionDefinition passes true instead, so
                // a suite and an action that both omit this attribute can end up with different
                // values.
                result.InstanciateGeneratedParameterValuesNow = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]));

                // Go to next node
                reader.ReadStartElement();

                // Skipped for a self-closing element, whose content ReadStartElement has already
                // consumed; calling ReadEndElement then would try to close a node that belongs to
                // the parent.
                if (!isElementEndSuiteScenario)
                {
                    // MoveToContent steps over whitespace, comments and processing instructions
                    // and stops at the next content node. The loop runs while that node is a child
                    // element and stops at the suite end tag; text placed directly inside the
                    // suite also stops it, and the ReadEndElement that follows then throws because
                    // the reader is not on an end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Children are matched on LocalName only, so a namespace prefix does not
                        // change which branch runs. Every branch must leave the reader just past
                        // the child it handled; otherwise the loop would see the same element
                        // again or lose a sibling.
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // ReadElementString returns the text of a text-only element and moves
                            // past its end tag; it throws if the element has child elements. The
                            // carriage-return constant is stripped before the newline constant is
                            // expanded to Environment.NewLine. The order matters whenever
                            // Environment.NewLine itself contains the stripped character, because
                            // stripping afterwards would remove part of each new line break.
                            result.Description = (reader.ReadElementString()
                                .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                                .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));
                        }

                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            // Same newline handling as Description. A second Requirements element
                            // replaces the first value rather than appending to it.
                            result.Requirements = (reader.ReadElementString()
                                .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                                .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));
                        }

                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            // Notes follow the same text-only rule and newline handling as
                            // Description and Requirements; the last Notes element read is the one
                            // kept.
                            result.Notes = (reader.ReadElementString()
                                .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                                .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));
                        }

                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Unlike the text fields, documents accumulate: each Document child is
                            // appended in document order, and ReadScenarioSuiteDocument consumes
                            // the element together with any Stream inside it.
                            result.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }

                        else if (reader.LocalName == XML_ELEMENT_SCENARIO)
                        {
                            // Each scenario is read in full, actions, tasks and executions
                            // included, before the loop moves on. The order of these Add calls is
                            // the order later used to assign Sequence.
                            result.Scenarios.Add(ReadScenarioDefinition(reader));
                        }

                        else if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // Generator parses its own element through ReadXml; the loop depends
                            // on ReadXml leaving the reader just after the Generator end tag, or
                            // the next MoveToContent would land inside or before it.
                            Generator generator = new Generator();
                            generator.ReadXml(reader);
                            result.Generators.Add(generator);
                        }

                        else if (reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            // The parsed connection is held only in a local variable and is not
                            // stored on the suite; its only lasting effect is on the shared
                            // ApplicationContext settings.
                            DatabaseConnection databaseConnection = new DatabaseConnection();
                            databaseConnection.ReadXml(reader);

                            // Registration keeps the first entry for a Name: the connection is
                            // added when the settings list is null or holds no entry with that
                            // name, and an existing entry is left untouched even if its type or
                            // connection string differ. Example: settings already hold "Main"; a
                            // suite declaring "Main" with another connection string leaves the old
                            // string in place.
                            if (ApplicationContext.Instance.CommonSettings.DatabaseConnections == null || !ApplicationContext.Instance.CommonSettings.DatabaseConnections.Any(p => p.Name == databaseConnection.Name))
                            {
                                // Only Name, DatabaseType and ConnectionString are handed to the
                                // settings, as separate values rather than the DatabaseConnection
                                // object itself.
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(databaseConnection.Name, databaseConnection.DatabaseType, databaseConnection.ConnectionString);
                            }
                        }

                        else if (reader.LocalName == XML_ELEMENT_NETWORK_CONNECTION)
                        {
                            // As with database connections, the parsed object is not kept on the
                            // suite; it is passed on to the shared settings.
                            NetworkConnection networkConnection = new NetworkConnection();
                            networkConnection.ReadXml(reader);

                            // Unlike the database branch, no existence check is made here:
                            // AddOrReplaceNetworkConnection is called for every NetworkConnection
                            // child, so reading a suite changes shared application state for
                            // network connections as well.
                            ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(networkConnection);
                        }
    
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_SUITE_EXECUTION)
                        {
                            // Each ScenarioSuiteExecution child becomes one entry in the execution
                            // history. ReadScenarioSuiteExecution checks NodeType instead of
                            // calling MoveToContent, which works here because the loop condition
                            // has just placed the reader on the element.
                            result.ScenarioSuiteExecutions.Add(ReadScenarioSuiteExecution(reader));
                        }

                        else
                        {
                            // Skip moves past the whole unrecognised element, children included,
                            // so unknown elements are ignored instead of ending the loop or being
                            // read as text.
                            reader.Skip();
                        }
                    }

                    // Consumes the suite end tag. It throws XmlException if the loop stopped on
                    // anything other than an end element, such as loose text inside the suite.
                    reader.ReadEndElement();
                }

                // Sequence is assigned only after all children are read, so it counts positions
                // among Scenario elements alone; interleaved Document, Generator or connection
                // elements do not shift it.
                if (result.ContainsScenario)
                {
                    for (int scenarioIndex = 0; scenarioIndex < result.Scenarios.Count; scenarioIndex++)
                    {
                        // Zero-based and overwriting whatever Sequence the scenario reader left:
                        // with three Scenario children the first gets 0, the second 1 and the
                        // third 2.
                        result.Scenarios[scenarioIndex].Sequence = scenarioIndex;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Read scenario definition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            // Created up front and returned even when no element is found, so the suite loop
            // always appends a non-null scenario.
            ScenarioDefinition result = new ScenarioDefinition();

            // Unlike the suite reader, this calls MoveToContent first, so leading whitespace or
            // comments are tolerated; if the next content node is not an element, the empty
            // definition is returned.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement for the same reason as in the suite reader; a
                // self-closing Scenario yields a definition that has attributes but no actions.
                bool isElementEndScenario = reader.IsEmptyElement;

                result.Id = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]));
                result.Name = (reader[XML_ATTRIBUTE_NAME]);
                result.MinWaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]));
                result.MaxWaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]));
                result.MinWaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]));
                result.MaxWaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]));
                // LoopQuantity is stored as the raw attribute string without parsing, so any text,
                // or null when absent, reaches the scenario unchanged.
                result.LoopQuantity = (reader[XML_ATTRIBUTE_LOOP_QUANTITY]);
                // Same PercentToExecute fallback as at suite level,
                // IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE.
                result.PercentToExecute = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE));
                // One-argument TryParseBool, as for the suite; only the action level passes true
                // as the fallback.
                result.InstanciateGeneratedParameterValuesNow = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]));

                // Go to next node
                reader.ReadStartElement();

                // For a self-closing Scenario the loop and ReadEndElement are bypassed, because
                // ReadStartElement has already moved past the whole element.
                if (!isElementEndScenario)
                {
                    // Iterates over the Scenario's child elements until MoveToContent reaches a
                    // node that is not an element, normally the Scenario end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Description, Requirements and Notes are handled the same way at suite,
                        // scenario, action and task level: text-only content, newline
                        // normalisation, and the last occurrence wins.
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            result.Description = (reader.ReadElementString()
                                .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                                .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));
                        }

                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            result.Requirements = (reader.ReadElementString()
                                .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                                .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));
                        }

                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            result.Notes = (reader.ReadElementString()
                                .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                                .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));
                        }

                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Scenario-level documents are read with the same
                            // ReadScenarioSuiteDocument method used for the suite and its tasks.
                            result.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }

                        else if (reader.LocalName == XML_ELEMENT_ACTION)
                        {
                            // Actions are appended in document order; that order becomes their
                            // Sequence once the loop ends.
                            result.Actions.Add(ReadActionDefinition(reader));
                        }

                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_EXECUTION)
                        {
                            // ReadScenarioExecution requires the reader to be on the element
                            // already; the loop's MoveToContent guarantees that before this branch
                            // runs.
                            result.ScenarioExecutions.Add(ReadScenarioExecution(reader));
                        }

                        else
                        {
                            // Unknown children of a Scenario, including Task elements placed
                            // directly under it, are skipped entirely.
                            reader.Skip();
                        }
                    }

                    // Consumes the Scenario end tag so the suite loop resumes at the next sibling.
                    reader.ReadEndElement();
                }

                // Numbering runs after the loop so it reflects every Action child, whatever other
                // elements sit between them.
                if (result.ContainsAction)
                {
                    for (int actionIndex = 0; actionIndex < result.Actions.Count; actionIndex++)
                    {
                        // Zero-based by position among Action children: four actions are numbered
                        // 0, 1, 2 and 3.
                        result.Actions[actionIndex].Sequence = actionIndex;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Read action definition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            // Returned in every case, including when the reader is not on an element.
            ActionDefinition result = new ActionDefinition();

            // Calls MoveToContent so the action reader can be started from whitespace or a
            // comment; a non-element node yields an empty action.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Must be read before ReadStartElement; a self-closing Action has attributes but
                // no tasks, and ReadEndElement must not run for it.
                bool isElementEndAction = reader.IsEmptyElement;

                result.Id = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]));
                result.Name = (reader[XML_ATTRIBUTE_NAME]);
                result.MinWaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]));
                result.MaxWaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]));
                result.MinWaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]));
                result.MaxWaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]));
                // As for scenarios, LoopQuantity is kept as the raw string, or null if absent.
                result.LoopQuantity = (reader[XML_ATTRIBUTE_LOOP_QUANTITY]);
                result.PercentToExecute = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE));
                // Here true is passed as the fallback, so an action without this attribute, or
                // with an unparseable value, gets true, while a suite or scenario without it gets
                // the one-argument TryParseBool result.
                result.InstanciateGeneratedParameterValuesNow = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW], true));

                // Go to next node
                reader.ReadStartElement();

                // Prevents the child loop and ReadEndElement from running on a self-closing
                // Action.
                if (!isElementEndAction)
                {
                    // Reads Action children until the Action end tag; loose text inside the action
                    // would end the loop early and make ReadEndElement throw.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            result.Description = (reader.ReadElementString()
                                .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                                .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));
                        }

                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            result.Requirements = (reader.ReadElementString()
                                .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                                .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));
                        }

                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            result.Notes = (reader.ReadElementString()
                                .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                                .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));
                        }

                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            result.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }

                        else if (reader.LocalName == XML_ELEMENT_TASK)
                        {
                            // ReadTaskDefinition chooses the concrete task class from the Task
                            // element's Type attribute; the list holds all of them through
                            // BaseTaskDefinition.
                            result.Tasks.Add(ReadTaskDefinition(reader));
                        }

                        else if (reader.LocalName == XML_ELEMENT_ACTION_EXECUTION)
                        {
                            // Action execution history is read from ActionExecution children;
                            // ReadActionExecution relies on the reader already being on the
                            // element, which the loop condition ensures.
                            result.ActionExecutions.Add(ReadActionExecution(reader));
                        }

                        else
                        {
                            // Any other child, including a Scenario nested inside an Action, is
                            // skipped together with its content.
                            reader.Skip();
                        }
                    }

                    // Consumes the Action end tag so the scenario loop continues with the next
                    // sibling.
                    reader.ReadEndElement();
                }

                // Task numbering is done after the loop, so interleaved Description or
                // ActionExecution elements do not affect it.
                if (result.ContainsTask)
                {
                    for (int taskIndex = 0; taskIndex < result.Tasks.Count; taskIndex++)
                    {
                        // Zero-based position among Task children, whatever concrete type each
                        // task has: the second Task gets 1 even if the first was a manual task and
                        // this one an SQL query task.
                        result.Tasks[taskIndex].Sequence = taskIndex;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Read task definition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            // Reads Type from the current node without MoveToContent, so the reader must already
            // be on the Task start element, as it is inside the action loop. ManualTask is passed
            // as the fallback, and the switch default also builds a manual task, so any Type no
            // case names is read as a manual task.
            switch (EnumUtil.TryParse<TestElementType>(reader[XML_ATTRIBUTE_TYPE], TestElementType.ManualTask))
            {
                // Both outbound kinds share one reader and one result class. That reader does not
                // read the Type attribute back, so the returned object does not record which of
                // the two kinds was written.
                case TestElementType.OutboundHL7Task:
                case TestElementType.OutboundHL7FileTask:
                    {
                        return (ReadOutboundMessageTaskDefinition(reader));
                    }

                // Inbound message tasks get their own reader with listening, receiver and custom
                // response attributes.
                case TestElementType.InboundHL7Task:
                    {
                        return (ReadInboundMessageTaskDefinition(reader));
                    }

                // SQL query tasks also read the connection attributes and the SQLQuery text
                // element.
                case TestElementType.SQLQueryTask:
                    {
                        return (ReadSQLQueryTaskDefinition(reader));
                    }

                // Command-line tasks only add FilePath and Parameters attributes to the shared
                // task data.
                case TestElementType.CommandLineTask:
                    {
                        return (ReadCommandLineTaskDefinition(reader));
                    }

                // HL7FileReaderTask is the enum value that maps to the FileReaderTaskDefinition
                // reader.
                case TestElementType.HL7FileReaderTask:
                    {
                        return (ReadFileReaderTaskDefinition(reader));
                    }

                // Web service tasks read request, header and query-parameter children in addition
                // to the shared ones.
                case TestElementType.WebServiceTask:
                    {
                        return (ReadWebServiceTaskDefinition(reader));
                    }

                // JavaScript tasks read a JsScript child deserialised through XmlUtil.
                case TestElementType.JavascriptTask:
                    {
                        return (ReadJavascriptTaskDefinition(reader));
                    }

                // Reached for ManualTask and for every TestElementType value that no case above
                // lists.
                default:
                    {
                        // The manual reader calls MoveToContent itself, so it also works when this
                        // method was called with the reader before the element.
                        return (ReadManualTaskDefinition(reader));
                    }
            }
        }

        /// <summary>
        /// Read validation
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        public Validation ReadValidation(XmlReader reader)
        {
            // Declared without a value but assigned in every branch of the switch, default
            // included, so it is definitely set before return.
            Validation result;

            // The Validation element's own Type attribute chooses the class;
            // ValidationType.Default is the fallback, and both that value and any unlisted one
            // produce a BasicValidation. The attribute is read from the current node without
            // MoveToContent, so the reader must already be on the Validation element.
            switch (EnumUtil.TryParse<ValidationType>(reader[XML_ATTRIBUTE_TYPE], ValidationType.Default))
            {
                // Check-list validations carry Validation, Status and Result attributes and may
                // hold a single Document.
                case ValidationType.CheckList:
                    {
                        result = ReadCheckListValidation(reader);
                        break;
                    }

                // Data set validations read column-based filter attributes with parentheses for
                // grouping.
                case ValidationType.DataSet:
                    {
                        result = ReadDataSetValidation(reader);
                        break;
                    }

                // HL7 validations address a value by segment, field, repetition, component and
                // sub-component.
                case ValidationType.HL7:
                    {
                        result = ReadHL7Validation(reader);
                        break;
                    }

                // Message comparison reads an expected message plus optional source, filter and
                // identification children.
                case ValidationType.MessageComparison:
                    {
                        result = ReadMessageComparisonValidation(reader);
                        break;
                    }

                // Message conformance carries only the shared Enabled attribute.
                case ValidationType.MessageConformance:
                    {
                        result = ReadMessageConformanceValidation(reader);
                        break;
                    }

                // XML validations locate the compared value with an XPath attribute.
                case ValidationType.XML:
                    {
                        result = ReadXMLValidation(reader);
                        break;
                    }

                // ValidationType.Json builds a JsonPathValidation; JsonComparison is a separate
                // type with its own reader.
                case ValidationType.Json:
                    {
                        result = ReadJsonPathValidation(reader);
                        break;
                    }

                // JSON comparison reads an ExpectedJson text child and an optional Options child.
                case ValidationType.JsonComparison:
                    {
                        result = ReadJsonComparison(reader);
                        break;
                    }

                // The HTTP request result validation reads only ExpectedStatusCode beyond Enabled.
                case ValidationType.HttpRequestResult:
                    {
                        result = ReadHttpRequestResult(reader);
                        break;
                    }

                // JavaScript validations collect every ValidationRule child as a script.
                case ValidationType.Javascript:
                    {
                        result = ReadJavascriptValidation(reader);
                        break;
                    }

                // Default is listed beside default so that an explicit Default type and an
                // unrecognised one follow the same path.
                case ValidationType.Default:
                default:
                    {
                        // BasicValidation uses Key, Operator and Value attributes.
                        result = ReadDefaultValidation(reader);
                        break;
                    }
            }

            return (result);
        }

        /// <summary>
        /// Read scenario suite document
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            // Returned even when the reader is not on an element, so every caller always appends a
            // non-null document.
            ScenarioSuiteDocument result = new ScenarioSuiteDocument();

            // MoveToContent lets this be called both from loops that have already positioned the
            // reader and from places that have not.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read before ReadStartElement; a self-closing Document has a Name and FilePath
                // but no Stream.
                bool isElementEndDocument = reader.IsEmptyElement;

                // Name and FilePath are raw attribute strings and stay null when missing.
                result.Name = (reader[XML_ATTRIBUTE_NAME]);
                result.FilePath = (reader[XML_ATTRIBUTE_FILE_PATH]);

                // Go to next node
                reader.ReadStartElement();

                // Protects against calling ReadEndElement for a self-closing Document.
                if (!isElementEndDocument)
                {
                    // Looks only for Stream children; every other child is skipped.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_STREAM)
                        {
                            // Length is read from the Stream element before StreamUtil.ReadStream
                            // runs, because the attribute is reachable only while the reader is on
                            // that start tag. A missing or non-numeric Length is passed on as the
                            // one-argument TryParseInt result.
                            int streamLength = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);
                            // StreamUtil.ReadStream receives the reader on the Stream element and
                            // must consume it completely, or the loop would not advance. With
                            // several Stream children, the last one read replaces the earlier
                            // ones.
                            result.Stream = (StreamUtil.ReadStream(reader, streamLength));
                        }

                        else
                        {
                            // Unrecognised children of a Document are skipped with their content.
                            reader.Skip();
                        }
                    }

                    // Consumes the Document end tag so the caller's loop resumes at the next
                    // sibling.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read scenario suite execution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            // Returned in every case; a reader not on an element yields an execution with
            // constructor values only.
            ScenarioSuiteExecution result = new ScenarioSuiteExecution();

            // Checks NodeType instead of calling MoveToContent, so the caller must place the
            // reader on the element; the suite loop does so before calling.
            if (reader.NodeType == XmlNodeType.Element)
            {
                // Captured before ReadStartElement; a self-closing execution has attributes but no
                // Error.
                bool isElementEndSuiteScenarioExecution = reader.IsEmptyElement;

                // Execution Ids stay strings, whereas definition Ids are parsed to int.
                result.Id = reader[XML_ATTRIBUTE_ID];
                // Recorded waits are single values, not the min/max pairs used by definitions.
                result.WaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]));
                result.WaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]));
                // Both times go through DateUtil.TryParseWithStandardFormat; a missing attribute
                // passes null to it.
                result.StartTime = (DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]));
                result.EndTime = (DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]));
                // NotStarted is the fallback verdict for a missing or unrecognised value.
                result.Verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                // Go to next node
                reader.ReadStartElement();

                // Prevents the child loop and ReadEndElement from running on a self-closing
                // execution.
                if (!isElementEndSuiteScenarioExecution)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            // Error text is stored verbatim, without the newline normalisation
                            // used for descriptions; a second Error element overwrites the first.
                            result.Error = (reader.ReadElementString());
                        }

                        else
                        {
                            // Every child other than Error is skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the execution end tag so the suite loop can continue.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }


        /// <summary>
        /// Read scenario execution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            // The constructor receives StringUtil.STRING_EMPTY; Id and ParentId are then set from
            // the attributes, which may be null.
            ScenarioExecution result = new ScenarioExecution(StringUtil.STRING_EMPTY);

            // Same precondition as the suite execution reader: the reader must already be on the
            // element, which the scenario loop guarantees.
            if (reader.NodeType == XmlNodeType.Element)
            {
                // Read before the reader advances; a self-closing ScenarioExecution keeps Error
                // unset.
                bool isElementEndScenarioExecution = reader.IsEmptyElement;

                result.Id = reader[XML_ATTRIBUTE_ID];
                // ParentId is stored as a raw string; nothing here checks that it refers to an
                // existing execution.
                result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                // LoopIteration is parsed as an int, unlike the LoopQuantity string on
                // definitions.
                result.LoopIteration = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOOP_ITERATION]));
                result.WaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]));
                result.WaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]));
                result.StartTime = (DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]));
                result.EndTime = (DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]));
                // Missing or unrecognised verdicts become ExecutionStatus.NotStarted.
                result.Verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                // Go to next node
                reader.ReadStartElement();

                // Self-closing elements skip the loop and the end-tag read.
                if (!isElementEndScenarioExecution)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            // Only Error is read from children; its text is kept verbatim and the
                            // last one wins.
                            result.Error = (reader.ReadElementString());
                        }

                        else
                        {
                            // Any other child of a scenario execution is skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the ScenarioExecution end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }


        /// <summary>
        /// Read action execution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            // As for scenario executions, the constructor gets the empty-string constant and the
            // attributes fill in the rest.
            ActionExecution result = new ActionExecution(StringUtil.STRING_EMPTY);

            // Requires the reader to already be on the ActionExecution element; the action loop
            // places it there.
            if (reader.NodeType == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, as in every element reader here.
                bool isElementEndActionExecution = reader.IsEmptyElement;

                // Id and ParentId are kept as raw strings, null when absent.
                result.Id = reader[XML_ATTRIBUTE_ID];
                result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                // LoopIteration and both waits are parsed as ints with the one-argument
                // TryParseInt.
                result.LoopIteration = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOOP_ITERATION]));
                result.WaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]));
                result.WaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]));
                result.StartTime = (DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]));
                result.EndTime = (DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]));
                // NotStarted is the fallback verdict.
                result.Verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                // Go to next node
                reader.ReadStartElement();

                // Skips the body handling for a self-closing ActionExecution.
                if (!isElementEndActionExecution)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            // Error text is stored verbatim; the last Error element wins.
                            result.Error = (reader.ReadElementString());
                        }

                        else
                        {
                            // All other children are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the ActionExecution end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read task execution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            // Same dispatch as ReadTaskDefinition, but for executions; Type is read without
            // MoveToContent, so the reader must be on the TaskExecution element, and any Type no
            // case names yields a manual task execution.
            switch (EnumUtil.TryParse<TestElementType>(reader[XML_ATTRIBUTE_TYPE], TestElementType.ManualTask))
            {
                case TestElementType.OutboundHL7Task:
                case TestElementType.OutboundHL7FileTask:
                    {
                        // Both outbound kinds share one execution reader; as with definitions, the
                        // kind is not read back into the result.
                        return (ReadOutboundMessageTaskExecution(reader));
                    }

                case TestElementType.InboundHL7Task:
                    {
                        return (ReadInboundMessageTaskExecution(reader));
                    }

                case TestElementType.SQLQueryTask:
                    {
                        return (ReadSQLQueryTaskExecution(reader));
                    }

                case TestElementType.CommandLineTask:
                    {
                        return (ReadCommandLineTaskExecution(reader));
                    }

                // HL7FileReaderTask maps to FileReaderTaskExecution.
                case TestElementType.HL7FileReaderTask:
                    {
                        return (ReadFileReaderTaskExecution(reader));
                    }

                case TestElementType.WebServiceTask:
                    {
                        return (ReadWebServiceTaskExecution(reader));
                    }

                case TestElementType.JavascriptTask:
                    {
                        return (ReadJavascriptTaskExecution(reader));
                    }

                // Reached for ManualTask and for every value not listed above.
                default:
                    {
                        return (ReadManualTaskExecution(reader));
                    }
            }
        }



        /// <summary>
        /// Read SQLQueryTaskDefinition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private SQLQueryTaskDefinition ReadSQLQueryTaskDefinition(XmlReader reader)
        {
            // Returned even when no element is found.
            SQLQueryTaskDefinition result = new SQLQueryTaskDefinition();

            // MoveToContent makes this reader usable whether or not the caller has already skipped
            // whitespace.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement; a self-closing SQL task has attributes but no
                // query text.
                bool isElementEndSQLQueryTaskDefinition = reader.IsEmptyElement;

                // Shared task attributes are read first, while the reader is still on the start
                // tag; the SQL-specific attributes follow for the same reason.
                ReadTaskDefinitionAttribute(reader, result);

                // UseDefaultConnection uses the one-argument TryParseBool; DatabaseConnectionName
                // is the raw string.
                result.UseDefaultConnection = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]));
                result.DatabaseConnectionName = (reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME]);

                // Go to next node
                reader.ReadStartElement();

                // Prevents the child loop and ReadEndElement from running on a self-closing task.
                if (!isElementEndSQLQueryTaskDefinition)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            // SQLQuery text is stored verbatim, without newline normalisation; the
                            // element must be text-only or ReadElementString throws.
                            result.SQLQuery = (reader.ReadElementString());
                        }
                        else if (!ReadTaskDefinitionElement(reader, result))
                        {
                            // Reached only when neither the SQL branch nor
                            // ReadTaskDefinitionElement took the child; ReadTaskDefinitionElement
                            // returns false without moving the reader, so Skip is what advances
                            // past the unknown element.
                            reader.Skip();
                        }
                    }

                    // Consumes the task end tag so the action loop can continue.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read HL7MessageTaskDefinition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private OutboundMessageTaskDefinition ReadOutboundMessageTaskDefinition(XmlReader reader)
        {
            // Handles both OutboundHL7Task and OutboundHL7FileTask elements.
            OutboundMessageTaskDefinition result = new OutboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndHL7MessageTaskDefinition = reader.IsEmptyElement;

                // Shared attributes come from ReadTaskDefinitionAttribute; the outbound-specific
                // ones follow while the reader is still on the start tag.
                ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]));
                result.NetworkConnectionId = (reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID]);
                // ConnectionAttempts falls back to
                // OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS; the matching
                // execution reader passes no fallback for the same attribute.
                result.ConnectionAttempts = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS], OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS));
                // WaitForResponse uses true as its fallback, so the flag is set unless the
                // attribute is present and parses as false.
                result.WaitForResponse = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true));
                result.UseXmlFormat = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]));
                result.UseFile = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_FILE]));
                // ConfigurationSpecificationId is a raw string, separate from the SpecificationId
                // read by ReadTaskDefinitionAttribute.
                result.ConfigurationSpecificationId = (reader[XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID]);
                // SegmentDelimiter falls back to EndOfLineDelimiterType.R when missing or
                // unrecognised.
                result.SegmentDelimiter = (EnumUtil.TryParse<EndOfLineDelimiterType>(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], EndOfLineDelimiterType.R));
                result.FilePath = (reader[XML_ATTRIBUTE_FILE_PATH]);
                // FilePath and LibraryFilePath are both kept as raw strings; which one applies is
                // not decided here.
                result.LibraryFilePath = (reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH]);

                // Go to next node
                reader.ReadStartElement();

                // Self-closing outbound tasks skip the child loop and ReadEndElement.
                if (!isElementEndHL7MessageTaskDefinition)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PACKET)
                        {
                            // Packet text is stored verbatim; no newline normalisation is applied
                            // to message content.
                            result.Packet = (reader.ReadElementString());
                        }
                        else if (!ReadTaskDefinitionElement(reader, result))
                        {
                            // Children not handled here or by the shared task reader are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the outbound task end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read ManualTaskDefinition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private ManualTaskDefinition ReadManualTaskDefinition(XmlReader reader)
        {
            // Also the fallback reader for any Task whose Type is unrecognised.
            ManualTaskDefinition result = new ManualTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndManualTaskDefinition = reader.IsEmptyElement;

                // Manual tasks read only the shared attributes.
                ReadTaskDefinitionAttribute(reader, result);

                // Go to next node
                reader.ReadStartElement();

                // Self-closing manual tasks skip the child loop and ReadEndElement.
                if (!isElementEndManualTaskDefinition)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_INSTRUCTION)
                        {
                            // Instruction text is stored verbatim, without the newline
                            // normalisation applied to Description.
                            result.Instruction = (reader.ReadElementString());
                        }
                        else if (!ReadTaskDefinitionElement(reader, result))
                        {
                            // Unknown children are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the manual task end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read InboundMessageTaskDefinition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private InboundMessageTaskDefinition ReadInboundMessageTaskDefinition(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            InboundMessageTaskDefinition result = new InboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndHL7MessageTaskDefinition = reader.IsEmptyElement;

                // Shared task attributes first, then the inbound-specific ones below.
                ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]));
                result.NetworkConnectionId = (reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID]);
                // ListenToMessageCount falls back to 1 here; the inbound execution reader gives no
                // explicit fallback.
                result.ListenToMessageCount = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT], 1));
                result.ListenUntilTimeout = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]));
                // ReceiverType falls back to ReceiverType.MLLPr2.
                result.ReceiverType = (EnumUtil.TryParse<ReceiverType>(reader[XML_ATTRIBUTE_RECEIVER_TYPE], ReceiverType.MLLPr2));
                // Each of these flags uses the one-argument TryParseBool.
                result.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);
                result.UseCustomResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_CUSTOM_RESPONSE]);
                result.UseXmlFormat = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]));
                // CustomResponseSpecificationId is kept as the raw string.
                result.CustomResponseSpecificationId = (reader[XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID]);

                // Go to next node
                reader.ReadStartElement();

                // Self-closing inbound tasks skip the child loop and ReadEndElement.
                if (!isElementEndHL7MessageTaskDefinition)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE)
                        {
                            // The named ReadElementString overload also checks the element's
                            // qualified name; the branch already matched LocalName, so a prefixed
                            // CustomResponseTemplate would pass the LocalName test but make this
                            // call throw.
                            result.CustomResponseTemplate = (reader.ReadElementString(XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE));
                        }
                        else if (!ReadTaskDefinitionElement(reader, result))
                        {
                            // Unknown children are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the inbound task end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read CommandLineTaskDefinition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private CommandLineTaskDefinition ReadCommandLineTaskDefinition(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            CommandLineTaskDefinition result = new CommandLineTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndCommandLineTaskDefinition = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                // FilePath and Parameters are raw strings; Parameters is not split or parsed here.
                result.FilePath = (reader[XML_ATTRIBUTE_FILE_PATH]);
                result.Parameters = (reader[XML_ATTRIBUTE_PARAMETERS]);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndCommandLineTaskDefinition)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // There are no command-line-specific children, so every child either goes
                        // to the shared task handler or is skipped.
                        if (!ReadTaskDefinitionElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the command-line task end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read FileReaderTaskDefinition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private FileReaderTaskDefinition ReadFileReaderTaskDefinition(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            FileReaderTaskDefinition result = new FileReaderTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndFileReaderTaskDefinition = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                // The definition reads the HL7FileReaderType attribute, while
                // ReadFileReaderTaskExecution reads FileReaderType; both fall back to
                // HL7FileReaderType.File.
                result.HL7FileReaderType = (EnumUtil.TryParse<HL7FileReaderType>(reader[XML_ATTRIBUTE_HL7_FILE_READER_TYPE], HL7FileReaderType.File));
                result.Filename = (reader[XML_ATTRIBUTE_FILENAME]);
                result.DirectoryPath = (reader[XML_ATTRIBUTE_DIRECTORY_PATH]);
                result.UseLibrary = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]));
                result.RecursiveSearch = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE_SEARCH]));
                // FilenamePattern is a raw string; UseRegex decides how it is to be read later,
                // not here.
                result.FilenamePattern = (reader[XML_ATTRIBUTE_FILENAME_PATTERN]);
                result.UseRegex = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]));
                // Username and Password are taken as plain attribute strings.
                result.Username = (reader[XML_ATTRIBUTE_USERNAME]);
                result.Password = (reader[XML_ATTRIBUTE_PASSWORD]);
                // Timeout is parsed with the one-argument TryParseInt.
                result.Timeout = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TIMEOUT]));

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndFileReaderTaskDefinition)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Only shared task children are recognised; all others are skipped.
                        if (!ReadTaskDefinitionElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the file reader task end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read WebServiceTaskDefinition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private WebServiceTaskDefinition ReadWebServiceTaskDefinition(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            WebServiceTaskDefinition result = new WebServiceTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndWebServiceTaskDefinition = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                // WebServiceType and HttpMethod each fall back to their Get value.
                result.WebServiceType = (EnumUtil.TryParse<WebServiceType>(reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE], WebServiceType.Get));
                result.UseDefaultConnection = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]));
                result.NetworkConnectionId = (reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID]);
                // Uri and SOAPAction are stored as raw strings.
                result.Uri = (reader[XML_ATTRIBUTE_URI]);
                result.SOAPAction = (reader[XML_ATTRIBUTE_SOAP_ACTION]);
                result.HttpMethod = (EnumUtil.TryParse<HttpMethodType>(reader[XML_ATTRIBUTE_HTTP_METHOD], HttpMethodType.Get));

                // Go to next node
                reader.ReadStartElement();

                // Self-closing web service tasks skip the child loop and ReadEndElement.
                if (!isElementEndWebServiceTaskDefinition)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_REQUEST)
                        {
                            // Request text is stored verbatim; a second Request replaces the
                            // first.
                            result.Request = (reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_HEADER)
                        {
                            // Each Header parses itself through ReadXml and must leave the reader
                            // after its end tag; headers accumulate in document order.
                            WebServiceHeader webServiceHeader = new WebServiceHeader();
                            webServiceHeader.ReadXml(reader);
                            result.Headers.Add(webServiceHeader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_QUERY_PARAM)
                        {
                            // Query parameters accumulate in document order, each parsing its own
                            // element.
                            WebServiceQueryParam webServiceQueryParam = new WebServiceQueryParam();
                            webServiceQueryParam.ReadXml(reader);
                            result.QueryParams.Add(webServiceQueryParam);
                        }
                        else if (!ReadTaskDefinitionElement(reader, result))
                        {
                            // Reached when no web-service or shared task branch took the child.
                            reader.Skip();
                        }
                    }

                    // Consumes the web service task end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read JavascriptTaskDefinition
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private JavascriptTaskDefinition ReadJavascriptTaskDefinition(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            JavascriptTaskDefinition result = new JavascriptTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndJavascriptTaskDefinition = reader.IsEmptyElement;

                // Only shared attributes are read; the script comes from a child element.
                ReadTaskDefinitionAttribute(reader, result);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndJavascriptTaskDefinition)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_JS_SCRIPT)
                        {
                            // XmlUtil.ReadXmlSerializable deserialises the JsScript element and
                            // must leave the reader after it for the loop to continue; a second
                            // JsScript child replaces the first.
                            result.JsScript = XmlUtil.ReadXmlSerializable<JsScript>(reader);
                        }
                        else if (!ReadTaskDefinitionElement(reader, result))
                        {
                            // Unknown children are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the JavaScript task end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read TaskDefinition Attribute
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <param name="result">Object to fill</param>
        private void ReadTaskDefinitionAttribute(XmlReader reader, BaseTaskDefinition result)
        {
            // Shared by every task definition reader and called while the reader is still on the
            // task start tag; it only reads attributes and does not move the reader.
            result.Id = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]));
            result.Name = (reader[XML_ATTRIBUTE_NAME]);
            result.MinWaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]));
            result.MaxWaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]));
            result.MinWaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]));
            result.MaxWaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]));
            // Encoding, LogsFilePath and LogsFileEncoding are raw strings, null when absent.
            result.Encoding = (reader[XML_ATTRIBUTE_ENCODING]);
            result.LogsFilePath = (reader[XML_ATTRIBUTE_LOGS_FILE_PATH]);
            result.LogsFileAppend = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]));
            result.LogsFileEncoding = (reader[XML_ATTRIBUTE_LOGS_FILE_ENCODING]);
            // ValidationType falls back to ValidationType.Default; it is stored on the task and is
            // separate from each Validation child's own Type.
            result.ValidationType = (EnumUtil.TryParse<ValidationType>(reader[XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default));
            result.SpecificationId = (reader[XML_ATTRIBUTE_SPECIFICATION_ID]);
            // ExpectedMessageCount is given -1 as an explicit fallback instead of the one-argument
            // TryParseInt result.
            result.ExpectedMessageCount = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1));
        }

        /// <summary>
        /// Read TaskDefinition element
        /// </summary>
        /// <param name="reader">XmlReader object</param>
        /// <param name="result">BaseTaskDefinition object</param>
        /// <returns>Return false if no element was read</returns>
        private bool ReadTaskDefinitionElement(XmlReader reader, BaseTaskDefinition result)
        {
            // Handles the children every task type shares and reports through its return value
            // whether it consumed one. Callers test their task-specific names first, so a specific
            // branch would shadow a shared one with the same name. On false the reader has not
            // moved, and the caller must Skip.
            if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
            {
                // Same newline normalisation as at suite, scenario and action level.
                result.Description = (reader.ReadElementString()
                        .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                        .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));

                return (true);
            }

            if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
            {
                result.Requirements = (reader.ReadElementString()
                    .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                    .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));

                return (true);
            }

            if (reader.LocalName == XML_ELEMENT_NOTES)
            {
                result.Notes = (reader.ReadElementString()
                    .Replace(StringUtil.CARRIAGE_RETURN_CHARACTER_LINUX, StringUtil.STRING_EMPTY)
                    .Replace(StringUtil.NEW_LINE_CHARACTER_LINUX, Environment.NewLine));

                return (true);
            }

            // Task documents accumulate, as they do at every other level.
            if (reader.LocalName == XML_ELEMENT_DOCUMENT)
            {
                result.Documents.Add(ReadScenarioSuiteDocument(reader));

                return (true);
            }

            if (reader.LocalName == XML_ELEMENT_FAKE_EXECUTION)
            {
                // FakeExecution is read as a script through JsScriptReaderUtil.ReadJsScript; a
                // second FakeExecution replaces the first.
                result.FakeExecution = (JsScriptReaderUtil.ReadJsScript(reader));

                return (true);
            }

            if (reader.LocalName == XML_ELEMENT_VALIDATION)
            {
                // ReadValidation dispatches on the Validation element's own Type attribute,
                // independent of the task's ValidationType attribute.
                result.Validations.Add(ReadValidation(reader));

                return (true);
            }

            if (reader.LocalName == XML_ELEMENT_TASK_EXECUTION)
            {
                // Each TaskExecution child is dispatched on its own Type attribute, not on the
                // definition's. A manual task definition holding a TaskExecution typed
                // SQLQueryTask, for example, yields an SQLQueryTaskExecution.
                result.TaskExecutions.Add(ReadTaskExecution(reader));

                return (true);
            }

            // False means nothing was consumed, so the caller's Skip advances past the element.
            return (false);
        }

        /// <summary>
        /// Read OutboundMessageTaskExecution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private OutboundMessageTaskExecution ReadOutboundMessageTaskExecution(XmlReader reader)
        {
            // Returned in every case; a reader not on an element yields an empty execution.
            OutboundMessageTaskExecution result = new OutboundMessageTaskExecution();

            // Checks NodeType without MoveToContent, so the reader must already be on the element,
            // as it is when called from a task loop through ReadTaskExecution.
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isElementEndHL7MessageTaskExecution = reader.IsEmptyElement;

                // Shared execution attributes come first, while the reader is still on the start
                // tag.
                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]));
                result.NetworkConnectionId = (reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID]);
                // No fallback is passed here, unlike the definition reader's
                // DEFAULT_CONNECTION_ATTEMPTS.
                result.ConnectionAttempts = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS]));
                // WaitForResponse uses true as fallback, matching the definition reader.
                result.WaitForResponse = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true));
                result.UseXmlFormat = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]));
                // SegmentDelimiter falls back to EndOfLineDelimiterType.R, as in the definition.
                result.SegmentDelimiter = (EnumUtil.TryParse<EndOfLineDelimiterType>(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], EndOfLineDelimiterType.R));

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndHL7MessageTaskExecution)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_OUTBOUND_MESSAGE)
                        {
                            // The recorded outbound message is stored verbatim.
                            result.OutboundMessage = (reader.ReadElementString());
                        }
                        else if (!ReadTaskExecutionElements(reader, result))
                        {
                            // Reached when neither OutboundMessage nor a shared execution child
                            // matched.
                            reader.Skip();
                        }
                    }

                    // Consumes the execution end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read InboundMessageTaskExecution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private InboundMessageTaskExecution ReadInboundMessageTaskExecution(XmlReader reader)
        {
            InboundMessageTaskExecution result = new InboundMessageTaskExecution();

            // Requires the reader to be on the element already.
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isElementEndHL7MessageTaskExecution = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]));
                result.NetworkConnectionId = (reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID]);
                // PurgePendingMessages is read here with the one-argument TryParseBool, as in the
                // definition.
                result.PurgePendingMessages = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]));
                // No fallback is passed here, unlike the definition reader's fallback of 1.
                result.ListenToMessageCount = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT]));
                result.ListenUntilTimeout = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]));
                // ReceiverType falls back to ReceiverType.MLLPr2.
                result.ReceiverType = (EnumUtil.TryParse<ReceiverType>(reader[XML_ATTRIBUTE_RECEIVER_TYPE], ReceiverType.MLLPr2));
                result.UseCustomResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_CUSTOM_RESPONSE]);
                result.UseXmlFormat = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]));
                result.CustomResponseSpecificationId = (reader[XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID]);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndHL7MessageTaskExecution)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_RETURNED_MESSAGE)
                        {
                            // The returned message is stored verbatim; the last ReturnedMessage
                            // element wins.
                            result.ReturnedMessage = (reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE)
                        {
                            // Same named ReadElementString overload as in the definition reader,
                            // with the same qualified-name check.
                            result.CustomResponseTemplate = (reader.ReadElementString(XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE));
                        }
                        else if (!ReadTaskExecutionElements(reader, result))
                        {
                            // Unknown children are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the inbound execution end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read SQLQueryTaskExecution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private SQLQueryTaskExecution ReadSQLQueryTaskExecution(XmlReader reader)
        {
            SQLQueryTaskExecution result = new SQLQueryTaskExecution();

            // Requires the reader to be on the element already.
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isElementEndSQLQueryTaskExecution = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]));
                result.DatabaseConnectionName = (reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME]);
                // DatabaseType is the only enum here read with TryParseIgnoreCase rather than
                // TryParse, with DatabaseType.MsSQL as fallback.
                result.DatabaseType = (EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_DATABASE_TYPE], DatabaseType.MsSQL));
                // The connection string is stored as the raw attribute value.
                result.ConnectionString = (reader[XML_ATTRIBUTE_CONNECTION_STRING]);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndSQLQueryTaskExecution)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            // The executed query text is stored verbatim.
                            result.SQLQuery = (reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_QUERY_RESULT)
                        {
                            // A new CxDataSet reads the QueryResult element itself and must leave
                            // the reader after it; a second QueryResult replaces the first data
                            // set.
                            result.QueryResult = new CxDataSet();
                            result.QueryResult.ReadXml(reader);
                        }
                        else if (!ReadTaskExecutionElements(reader, result))
                        {
                            // Reached when no SQL or shared execution branch matched.
                            reader.Skip();
                        }
                    }

                    // Consumes the SQL execution end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read CommandLineTaskExecution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private CommandLineTaskExecution ReadCommandLineTaskExecution(XmlReader reader)
        {
            CommandLineTaskExecution result = new CommandLineTaskExecution();

            // Requires the reader to be on the element already.
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isElementEndCommandLineTaskExecution = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                // FilePath and Parameters are raw strings, as in the definition.
                result.FilePath = (reader[XML_ATTRIBUTE_FILE_PATH]);
                result.Parameters = (reader[XML_ATTRIBUTE_PARAMETERS]);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndCommandLineTaskExecution)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Only the shared execution children are recognised; every other child is
                        // skipped.
                        if (!ReadTaskExecutionElements(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the command-line execution end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read FileReaderTaskExecution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private FileReaderTaskExecution ReadFileReaderTaskExecution(XmlReader reader)
        {
            FileReaderTaskExecution result = new FileReaderTaskExecution();

            // Requires the reader to be on the element already.
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isElementEndFileReaderTaskExecution = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                // Reads the FileReaderType attribute, not the HL7FileReaderType attribute used by
                // the definition; both fall back to HL7FileReaderType.File.
                result.FileReaderType = (EnumUtil.TryParse<HL7FileReaderType>(reader[XML_ATTRIBUTE_FILE_READER_TYPE], HL7FileReaderType.File));
                result.UseLibrary = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]));
                result.Filename = (reader[XML_ATTRIBUTE_FILENAME]);
                result.DirectoryPath = (reader[XML_ATTRIBUTE_DIRECTORY_PATH]);
                result.FilenamePattern = (reader[XML_ATTRIBUTE_FILENAME_PATTERN]);
                result.RecursiveSearch = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE_SEARCH]));
                result.UseRegex = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]));
                // Username and Password are taken as plain attribute strings, as in the
                // definition.
                result.Username = (reader[XML_ATTRIBUTE_USERNAME]);
                result.Password = (reader[XML_ATTRIBUTE_PASSWORD]);
                // Timeout is parsed with the one-argument TryParseInt.
                result.Timeout = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TIMEOUT]));

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndFileReaderTaskExecution)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Only shared execution children are recognised.
                        if (!ReadTaskExecutionElements(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the file reader execution end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read WebServiceTaskExecution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private WebServiceTaskExecution ReadWebServiceTaskExecution(XmlReader reader)
        {
            // The constructor receives StringUtil.STRING_EMPTY; all other values come from
            // attributes and children.
            WebServiceTaskExecution result = new WebServiceTaskExecution(StringUtil.STRING_EMPTY);

            // Requires the reader to be on the element already.
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isElementEndWebServiceTaskExecution = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                // WebServiceType and HttpMethod each fall back to their Get value, as in the
                // definition.
                result.WebServiceType = (EnumUtil.TryParse<WebServiceType>(reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE], WebServiceType.Get));
                result.UseDefaultConnection = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]));
                result.NetworkConnectionId = (reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID]);
                result.Uri = (reader[XML_ATTRIBUTE_URI]);
                result.SOAPAction = (reader[XML_ATTRIBUTE_SOAP_ACTION]);
                result.HttpMethod = (EnumUtil.TryParse<HttpMethodType>(reader[XML_ATTRIBUTE_HTTP_METHOD], HttpMethodType.Get));

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndWebServiceTaskExecution)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_REQUEST)
                        {
                            // The recorded request body is stored verbatim.
                            result.Request = (reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_HEADER)
                        {
                            WebServiceHeader webServiceHeader = new WebServiceHeader();
                            webServiceHeader.ReadXml(reader);
                            // Headers accumulate in document order, each parsed by
                            // WebServiceHeader.ReadXml.
                            result.Headers.Add(webServiceHeader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_QUERY_PARAM)
                        {
                            WebServiceQueryParam webServiceQueryParam = new WebServiceQueryParam();
                            webServiceQueryParam.ReadXml(reader);
                            // Query parameters accumulate in document order.
                            result.QueryParams.Add(webServiceQueryParam);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUEST_RESULT)
                        {
                            // RequestResult is a single value; a second RequestResult element
                            // replaces the first.
                            WebServiceRequestResult webServiceRequestResult = new WebServiceRequestResult();
                            webServiceRequestResult.ReadXml(reader);
                            result.RequestResult = (webServiceRequestResult);
                        }
                        else if (!ReadTaskExecutionElements(reader, result))
                        {
                            // Reached when no web-service or shared execution branch matched.
                            reader.Skip();
                        }
                    }

                    // Consumes the web service execution end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read ManualTaskExecution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private ManualTaskExecution ReadManualTaskExecution(XmlReader reader)
        {
            ManualTaskExecution result = new ManualTaskExecution();

            // Requires the reader to be on the element already.
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isElementEndManualTaskExecution = reader.IsEmptyElement;

                // Manual executions read only the shared execution attributes.
                ReadTaskExecutionAttributes(reader, result);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndManualTaskExecution)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_INSTRUCTION)
                        {
                            // Instruction text is stored verbatim.
                            result.Instruction = (reader.ReadElementString());
                        }
                        else if (!ReadTaskExecutionElements(reader, result))
                        {
                            // Unknown children are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the manual execution end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read JavascriptTaskExecution
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private JavascriptTaskExecution ReadJavascriptTaskExecution(XmlReader reader)
        {
            JavascriptTaskExecution result = new JavascriptTaskExecution();

            // Unlike the other task execution readers, this one calls MoveToContent, so it also
            // accepts a reader positioned before the element.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndJavascriptTaskExecution = reader.IsEmptyElement;

                // Only shared execution attributes; the script comes from a child element.
                ReadTaskExecutionAttributes(reader, result);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndJavascriptTaskExecution)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_JS_SCRIPT)
                        {
                            // The JsScript child is deserialised through
                            // XmlUtil.ReadXmlSerializable; a second one replaces the first.
                            result.JsScript = XmlUtil.ReadXmlSerializable<JsScript>(reader);
                        }
                        else if (!ReadTaskExecutionElements(reader, result))
                        {
                            // Unknown children are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the JavaScript execution end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read TaskExecution Attribute
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <param name="result">Object to fill</param>
        private void ReadTaskExecutionAttributes(XmlReader reader, BaseTaskExecution result)
        {
            // Task executions read ParentId but no Id, unlike the scenario and action execution
            // readers; the method only reads attributes and does not move the reader.
            result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
            // Waits are single recorded values, parsed with the one-argument TryParseInt.
            result.WaitBeforeStart = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]));
            result.WaitAfterEnd = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]));
            result.Encoding = (reader[XML_ATTRIBUTE_ENCODING]);
            result.LogsFilePath = (reader[XML_ATTRIBUTE_LOGS_FILE_PATH]);
            result.LogsFileAppend = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]));
            result.LogsFileEncoding = (reader[XML_ATTRIBUTE_LOGS_FILE_ENCODING]);
            // Start and end times use DateUtil.TryParseWithStandardFormat, as for scenario and
            // action executions.
            result.StartTime = (DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]));
            result.EndTime = (DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]));
            // NotStarted is the fallback verdict.
            result.Verdict = (EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted));
            // ValidationType falls back to ValidationType.Default, as in
            // ReadTaskDefinitionAttribute.
            result.ValidationType = (EnumUtil.TryParse<ValidationType>(reader[XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default));
            result.SpecificationId = (reader[XML_ATTRIBUTE_SPECIFICATION_ID]);
            // Same -1 fallback for ExpectedMessageCount as in the definition attributes.
            result.ExpectedMessageCount = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1));
        }

        /// <summary>
        /// Read TaskExecution elements
        /// </summary>
        /// <param name="reader">XmlReader object</param>
        /// <param name="result">BaseTaskExecution object</param>
        /// <returns>Return false if no element was read</returns>
        private bool ReadTaskExecutionElements(XmlReader reader, BaseTaskExecution result)
        {
            // Handles the children shared by every task execution, Error, Result and Validation,
            // and returns false without moving the reader, so the caller can Skip anything else.
            if (reader.LocalName == XML_ELEMENT_ERROR)
            {
                // Error text is stored verbatim; a later Error replaces an earlier one.
                result.Error = (reader.ReadElementString());

                return (true);
            }

            if (reader.LocalName == XML_ELEMENT_RESULT)
            {
                // Result is a plain string from a text-only element; the last one read wins.
                result.Result = (reader.ReadElementString());

                return (true);
            }

            if (reader.LocalName == XML_ELEMENT_VALIDATION)
            {
                // Execution validations are dispatched by their own Type attribute, exactly like
                // definition validations.
                result.Validations.Add(ReadValidation(reader));

                return (true);
            }

            // False tells the caller nothing was consumed.
            return (false);
        }

        /// <summary>
        /// Read DefaultValidation
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            // Returned for ValidationType.Default and for any unrecognised Type.
            BasicValidation result = new BasicValidation();

            // MoveToContent makes the reader tolerant of whitespace before the element.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement; a self-closing validation has attributes only.
                bool isElementEndDefaultValidation = reader.IsEmptyElement;

                // Every validation reader calls ReadValidationAttribute first, while the reader is
                // on the start tag, to set Enabled.
                ReadValidationAttribute(reader, result);

                // Key and Value are raw strings, null when absent.
                result.Key = (reader[XML_ATTRIBUTE_KEY]);
                // Operator falls back to ValidationOperationType.MustContain when missing or
                // unrecognised.
                result.Operator = (EnumUtil.TryParse<ValidationOperationType>(reader[XML_ATTRIBUTE_OPERATOR], ValidationOperationType.MustContain));
                result.Value = (reader[XML_ATTRIBUTE_VALUE]);

                // Go to next node
                reader.ReadStartElement();

                // Self-closing validations skip the child loop and ReadEndElement.
                if (!isElementEndDefaultValidation)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, result))
                        {
                            // Children not taken by ReadValidationElement are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the validation end tag so the task loop can continue.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read CheckListValidation
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private CheckListValidation ReadCheckListValidation(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            CheckListValidation result = new CheckListValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndCheckListValidation = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                // The Validation attribute on a Validation element is read as the check-list item
                // text.
                result.Validation = (reader[XML_ATTRIBUTE_VALIDATION]);
                // Status falls back to ExecutionStatus.NotStarted; Result is the raw attribute
                // string.
                result.Status = (EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_STATUS], ExecutionStatus.NotStarted));
                result.Result = (reader[XML_ATTRIBUTE_RESULT]);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndCheckListValidation)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // A check-list validation holds a single Document, so unlike tasks a
                            // second Document replaces the first.
                            result.Document = ReadScenarioSuiteDocument(reader);
                        }
                        else if (!ReadValidationElement(reader, result))
                        {
                            // Unknown children are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the validation end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read DataSetValidation
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private DataSetValidation ReadDataSetValidation(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            DataSetValidation result = new DataSetValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndDataSetValidation = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                // ColumnName names the data set column the filter applies to.
                result.ColumnName = (reader[XML_ATTRIBUTE_COLUMN_NAME]);
                // Filter defaults: IsType falls back to Is, OperationType to Equals and
                // OperatorType to And.
                result.IsType = (EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is));
                result.OperationType = (EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals));
                result.RightCriteria = (reader[XML_ATTRIBUTE_RIGHT_CRITERIA]);
                result.OperatorType = (EnumUtil.TryParse<OperatorType>(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And));
                // Opening and closing parentheses are kept as raw strings, not parsed or balanced
                // here.
                result.OpeningParentheses = (reader[XML_ATTRIBUTE_OPENING_PARENTHESES]);
                result.ClosingParentheses = (reader[XML_ATTRIBUTE_CLOSING_PARENTHESES]);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndDataSetValidation)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Only ReadValidationElement is consulted; every other child is skipped.
                        if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the validation end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read HL7Validation
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private HL7Validation ReadHL7Validation(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            HL7Validation result = new HL7Validation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndHL7Validation = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                // OperatorType falls back to OperatorType.And when missing or unrecognised.
                result.OperatorType = (EnumUtil.TryParse<OperatorType>(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And));
                result.OpeningParentheses = (reader[XML_ATTRIBUTE_OPENING_PARENTHESES]);
                result.Segment = (reader[XML_ATTRIBUTE_SEGMENT]);
                // Field, FieldRepetition, Component and SubComponent are each parsed with the
                // one-argument TryParseInt, so a missing one is stored as that result.
                result.Field = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD]));
                result.FieldRepetition = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD_REPETITION]));
                result.Component = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT]));
                result.SubComponent = (FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT]));
                // IsType and OperationType fall back to Is and Equals, as in the other
                // filter-style validations.
                result.IsType = (EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is));
                result.OperationType = (EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals));
                result.RightCriteria = (reader[XML_ATTRIBUTE_RIGHT_CRITERIA]);
                result.ClosingParentheses = (reader[XML_ATTRIBUTE_CLOSING_PARENTHESES]);
                // Description is read from an attribute here, not from a child element, and gets
                // no newline normalisation.
                result.Description = (reader[XML_ATTRIBUTE_DESCRIPTION]);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndHL7Validation)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // No HL7-specific children exist; all others are skipped.
                        if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the validation end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read MessageComparisonValidation
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            MessageComparisonValidation result = new MessageComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndMessageComparisonValidation = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                // ExpectedMessage is first taken from an attribute named like the element
                // constant; an ExpectedMessage child read later overwrites it, so with both
                // present the element text wins.
                result.ExpectedMessage = (reader[XML_ELEMENT_EXPECTED_MESSAGE]);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndMessageComparisonValidation)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE_SOURCE)
                        {
                            // LogReferenceSelection parses its own element and must leave the
                            // reader after it.
                            result.ExpectedMessageSource = new LogReferenceSelection();
                            result.ExpectedMessageSource.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE)
                        {
                            // Element text is stored verbatim and replaces any value from the
                            // attribute.
                            result.ExpectedMessage = (reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER)
                        {
                            // A new filter object is created for each occurrence, so only the last
                            // one is kept.
                            result.HL7MessageComparisonFilter = (new HL7MessageComparisonFilter());
                            result.HL7MessageComparisonFilter.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_IDENTIFICATION)
                        {
                            // Identification settings are read the same way; the last occurrence
                            // wins.
                            result.HL7MessageComparisonIdentification = new HL7MessageComparisonIdentification();
                            result.HL7MessageComparisonIdentification.ReadXml(reader);
                        }
                        else if (!ReadValidationElement(reader, result))
                        {
                            // Unknown children are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the validation end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read MessageConformanceValidation
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            MessageConformanceValidation result = new MessageConformanceValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndMessageConformanceValidation = reader.IsEmptyElement;

                // Only the shared Enabled attribute is read for this type.
                ReadValidationAttribute(reader, result);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndMessageConformanceValidation)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Every child goes through ReadValidationElement or is skipped.
                        if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the validation end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read XMLValidation
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private XMLValidation ReadXMLValidation(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            XMLValidation result = new XMLValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndXmlValidation = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                // XPath is kept as the raw expression string; it is not compiled or checked here.
                result.XPath = (reader[XML_ATTRIBUTE_XPATH]);
                // Same filter defaults as the other filter validations: Is, Equals and And.
                result.IsType = (EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is));
                result.OperationType = (EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals));
                result.RightCriteria = (reader[XML_ATTRIBUTE_RIGHT_CRITERIA]);
                result.OperatorType = (EnumUtil.TryParse<OperatorType>(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And));
                // Parentheses are raw strings.
                result.OpeningParentheses = (reader[XML_ATTRIBUTE_OPENING_PARENTHESES]);
                result.ClosingParentheses = (reader[XML_ATTRIBUTE_CLOSING_PARENTHESES]);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndXmlValidation)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Every child goes through ReadValidationElement or is skipped.
                        if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the validation end tag.
                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Read JsonPathValidation
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private JsonPathValidation ReadJsonPathValidation(XmlReader reader)
        {
            // Built for ValidationType.Json.
            JsonPathValidation result = new JsonPathValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndJsonPathValidation = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                // Path is the raw path string.
                result.Path = reader[XML_ATTRIBUTE_PATH];
                // IsType and OperationType fall back to Is and Equals; there is no OperatorType or
                // parentheses for this type.
                result.IsType = (EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is));
                result.OperationType = (EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals));
                // ExpectedValue is the raw attribute string.
                result.ExpectedValue = (reader[XML_ATTRIBUTE_EXPECTED_VALUE]);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndJsonPathValidation)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Every child goes through ReadValidationElement or is skipped.
                        if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the validation end tag.
                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Read JsonComparison
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private JsonComparisonValidation ReadJsonComparison(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            JsonComparisonValidation result = new JsonComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndJsonComparisonValidation = reader.IsEmptyElement;

                // Only Enabled comes from attributes; the JSON and options come from children.
                ReadValidationAttribute(reader, result);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndJsonComparisonValidation)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_JSON)
                        {
                            // ReadElementContentAsString returns the element's text and moves past
                            // its end tag; it throws if ExpectedJson has child elements, so JSON
                            // text must be plain or in CDATA.
                            result.ExpectedJson = (reader.ReadElementContentAsString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_OPTIONS)
                        {
                            // Options are parsed by JsonComparisonOptionsReaderUtil, which must
                            // consume the Options element; a second Options child replaces the
                            // first.
                            result.Options = (Almevan.Shared.Json.Readers.JsonComparisonOptionsReader.JsonComparisonOptionsReaderUtil.ReadJsonComparisonOptions(reader));
                        }
                        else if (!ReadValidationElement(reader, result))
                        {
                            // Unknown children are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the validation end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read HttpRequestResultValidation
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private HttpRequestResultValidation ReadHttpRequestResult(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            HttpRequestResultValidation result = new HttpRequestResultValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndHttpRequestResultValidation = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                // The expected status code is parsed by HttpStatusCodeUtil.TryParse from the raw
                // attribute, null when absent.
                result.ExpectedStatusCode = HttpStatusCodeUtil.TryParse(reader[XML_ATTRIBUTE_EXPECTED_STATUS_CODE]);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndHttpRequestResultValidation)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Every child goes through ReadValidationElement or is skipped.
                        if (!ReadValidationElement(reader, result))
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the validation end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read JavascriptValidation
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <returns>Object set with all the instructions read</returns>
        private JavascriptValidation ReadJavascriptValidation(XmlReader reader)
        {
            // Returned even if the reader is not on an element.
            JavascriptValidation result = new JavascriptValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isElementEndJavascriptValidation = reader.IsEmptyElement;

                // Only Enabled comes from attributes.
                ReadValidationAttribute(reader, result);

                // Go to next node
                reader.ReadStartElement();

                if (!isElementEndJavascriptValidation)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_VALIDATION_RULE)
                        {
                            // Each ValidationRule child is read as a script through
                            // JsScriptReaderUtil.ReadJsScript, which must consume the element.
                            var validationRule = JsScriptReaderUtil.ReadJsScript(reader);
                            // Rules accumulate in document order; none replaces another.
                            result.ValidationRules.Add(validationRule);
                        }
                        else if (!ReadValidationElement(reader, result))
                        {
                            // Unknown children are skipped.
                            reader.Skip();
                        }
                    }

                    // Consumes the validation end tag.
                    reader.ReadEndElement();
                }
            }

            return (result);
        }

        /// <summary>
        /// Read Validation Attribute
        /// </summary>
        /// <param name="reader">Object to read the instructions</param>
        /// <param name="validation">Object to fill</param>
        private void ReadValidationAttribute(XmlReader reader, Validation validation)
        {
            // Enabled uses the one-argument TryParseBool, so no explicit fallback is passed for a
            // missing attribute.
            validation.Enabled = (FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]));
        }

        /// <summary>
        /// Read Validation element
        /// </summary>
        /// <param name="reader">XmlReader object</param>
        /// <param name="validation">Validation object</param>
        /// <returns>Return false if no element was read</returns>
        private bool ReadValidationElement(XmlReader reader, Validation validation)
        {
            return false;
        }
    }
}
