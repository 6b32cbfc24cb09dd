/*
 * Builds a scenario suite object tree from XML by walking a forward-only XmlReader down a fixed
 * hierarchy of suite, scenarios, actions, tasks and validations, with recorded executions attached
 * at each level. Each element reader takes the attributes while on the start tag, consumes that
 * tag, dispatches children by local name, skips unknown ones and consumes the end tag. This leaves
 * the reader just past the element, ready for the parent's loop. Tasks, task executions and
 * validations are chosen by their Type attribute and share helpers for common attributes and
 * children. Reading a suite also registers its database and network connections in the shared
 * ApplicationContext settings.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using static Almevan.Shared.Util.DateUtil;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Implements IScenarioSuiteReader for this file layout. Each public Read method expects the
    /// XmlReader on the element it reads and always returns a new object. When the node is not an
    /// element, nothing is consumed and the object keeps its constructor values. The class holds
    /// only constants and no instance state, so one instance can read several documents one after
    /// another.
    /// </summary>
    public class ScenarioSuiteReader_v3_6_22 : IScenarioSuiteReader
    {
        /// <summary>
        /// Attribute names exactly as they appear in the file. Because they are const, their values
        /// are compiled into any assembly that references them, so renaming one changes the file
        /// format and requires rebuilding the referencing code. Some strings, such as Validation
        /// and Description, are also used as element names below.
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
        /// Read by the suite, scenario and action readers; only the action reader passes an
        /// explicit fallback of true for it.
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
        /// <summary>
        /// WaitBeforeStart, WaitAfterEnd, LoopIteration, StartTime, EndTime and Verdict are taken
        /// from execution elements, which hold recorded runs rather than definitions. StartTime and
        /// EndTime go through DateUtil.TryParseWithStandardFormat.
        /// </summary>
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
        public const string XML_ATTRIBUTE_VALIDATION = "Validation";
        public const string XML_ATTRIBUTE_STATUS = "Status";
        public const string XML_ATTRIBUTE_RESULT = "Result";
        public const string XML_ATTRIBUTE_LENGTH = "Length";

        /// <summary>
        /// Element names are matched against XmlReader.LocalName, so namespace prefixes play no
        /// part in dispatching children. The comparison is ordinal and case-sensitive: a child
        /// named scenario is skipped, not read as Scenario.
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

        #region BaseTestSuiteElement

        /// <summary>
        /// Reads the root suite element and everything nested in it. Unlike the nested readers, it
        /// checks NodeType without calling MoveToContent, so the caller must already have the
        /// reader on the element. If the reader sits on the XML declaration or on whitespace, an
        /// empty definition is returned and nothing is consumed.
        /// </summary>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            ScenarioSuiteDefinition result = new ScenarioSuiteDefinition();
            if (reader.NodeType == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because after that call the reader is on
                // another node. A self-closing element such as <X Id="3"/> has no end tag, so the
                // child loop and ReadEndElement must both be skipped. Otherwise ReadEndElement
                // would throw an XmlException on whatever node follows.
                bool isEmptyElement = reader.IsEmptyElement;
                result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                // Name is taken raw. The XmlReader indexer yields null for a missing attribute,
                // and that null is stored as it is.
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                // Only PercentToExecute gets an explicit fallback,
                // IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE. The four wait
                // attributes use whatever the one-argument TryParseInt overload returns for a
                // missing value.
                result.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

                // All attributes must be read before this call. After it the reader is on the
                // first child or the next sibling, and the indexer would then look at that node's
                // attributes instead.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace, comments and processing instructions, so the
                    // loop runs once per child element and stops at the parent's end tag. Text
                    // between children also stops the loop, and ReadEndElement then throws, so
                    // children must be elements only. Every branch has to consume its element, or
                    // the loop would see the same node forever.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // ReadElementString reads the text of a leaf element and moves past
                            // its end tag; it throws if the element has child elements. The
                            // Replace calls unify line breaks: "a\r\nb" becomes "a\nb" and then
                            // "a" + Environment.NewLine + "b", while a lone "\r" is dropped
                            // entirely.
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
                            // Repeated Document children are all kept, appended in file order.
                            result.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO)
                        {
                            // Scenarios are appended in file order, and their Sequence values are
                            // set from that order after the loop.
                            result.Scenarios.Add(ReadScenarioDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // Generator parses its own element through ReadXml and must leave the
                            // reader past that element for this loop to move on.
                            Generator generator = new Generator();
                            generator.ReadXml(reader);
                            result.Generators.Add(generator);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            DatabaseConnection com = new DatabaseConnection();
                            com.ReadXml(reader);
                            // The connection goes into the process-wide ApplicationContext
                            // settings, not into the returned suite. A name already present is
                            // left alone: if the settings hold a connection named Main and the
                            // file also defines Main, the stored one keeps its type and connection
                            // string. The null check lets the first connection be added when no
                            // list exists yet.
                            if (ApplicationContext.Instance.CommonSettings.DatabaseConnections == null ||
                                !ApplicationContext.Instance.CommonSettings.DatabaseConnections.Any(p => p.Name == com.Name))
                            {
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(com.Name, com.DatabaseType, com.ConnectionString);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_NETWORK_CONNECTION)
                        {
                            NetworkConnection com = new NetworkConnection();
                            com.ReadXml(reader);
                            // There is no lookup by name here. The choice between adding and
                            // replacing is left to AddOrReplaceNetworkConnection, unlike database
                            // connections, which are skipped when their name already exists.
                            ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(com);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_SUITE_EXECUTION)
                        {
                            // Recorded runs of the whole suite are kept on the definition, in file
                            // order.
                            result.ScenarioSuiteExecutions.Add(ReadScenarioSuiteExecution(reader));
                        }
                        else
                        {
                            // Skip moves past the unknown element together with its whole subtree,
                            // so unrecognized children are ignored instead of stalling the loop.
                            reader.Skip();
                        }
                    }

                    // Consumes the end tag so the reader finishes on the node after this element.
                    // It is reached only for elements that are not self-closing.
                    reader.ReadEndElement();
                }

                // Set the sequence number
                if (result.ContainsScenario)
                {
                    // Sequence is the zero-based position among Scenario children only. For
                    // children Scenario, Notes, Scenario, Foo, Scenario, the three scenarios get
                    // 0, 1 and 2.
                    for (int i = 0; i < result.Scenarios.Count; i++)
                    {
                        result.Scenarios[i].Sequence = i;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads one Scenario element with its actions and recorded executions. Unlike the suite
        /// reader it calls MoveToContent first, so the reader may still be on whitespace before the
        /// element.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            ScenarioDefinition result = new ScenarioDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                // LoopQuantity is stored as the raw attribute string and is not parsed, so any
                // text in the file reaches the definition unchanged.
                result.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                result.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // No fallback is passed here, unlike the action reader, which passes true.
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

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
                            result.Actions.Add(ReadActionDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_EXECUTION)
                        {
                            // Only executions nested directly in this scenario are read here.
                            // Their Error child is the only content kept; any other child is
                            // skipped.
                            result.ScenarioExecutions.Add(ReadScenarioExecution(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // Set the sequence number
                if (result.ContainsAction)
                {
                    // Actions are numbered 0, 1, 2 and so on by position among Action children,
                    // ignoring any other children between them.
                    for (int i = 0; i < result.Actions.Count; i++)
                    {
                        result.Actions[i].Sequence = i;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads one Action element with its tasks and action executions. The flow matches the
        /// scenario reader, with Task children in place of Action children.
        /// </summary>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            ActionDefinition result = new ActionDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                result.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                result.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // Actions pass true as the fallback for this flag, while the suite and scenario
                // readers pass none. An action without the attribute can therefore end up with a
                // different value than a scenario without it.
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW], true);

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
                            // Each Task child goes through ReadTaskDefinition, which picks the
                            // concrete reader from the child's Type attribute.
                            result.Tasks.Add(ReadTaskDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION_EXECUTION)
                        {
                            result.ActionExecutions.Add(ReadActionExecution(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // Set the sequence number
                if (result.ContainsTask)
                {
                    // A task's Sequence is its zero-based position among Task children. Skipped or
                    // other children do not take a number.
                    for (int i = 0; i < result.Tasks.Count; i++)
                    {
                        result.Tasks[i].Sequence = i;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Chooses the task reader from the Type attribute of the current node and returns the
        /// result as BaseTaskDefinition. The attribute is read before any MoveToContent, so the
        /// reader must already be on the Task element, as it is when called from the action loop.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            // An absent or unrecognized Type falls back to ManualTask. An unknown task kind is
            // then read as a manual task, which keeps only the common attributes and Instruction.
            TestElementType type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], TestElementType.ManualTask);

            switch (type)
            {
                case TestElementType.OutboundHL7Task:
                // Both outbound kinds go to the same reader and produce an
                // OutboundMessageTaskDefinition.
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
                default:
                    return ReadManualTaskDefinition(reader);
            }
        }

        /// <summary>
        /// Uses the same kind of dispatch for validations, keyed on their Type attribute. Absent or
        /// unrecognized values map to ValidationType.Default and a BasicValidation.
        /// </summary>
        public Validation ReadValidation(XmlReader reader)
        {
            ValidationType type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], ValidationType.Default);

            switch (type)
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
                // Default is listed explicitly and shares its branch with unknown values, so both
                // produce a BasicValidation.
                case ValidationType.Default:
                default:
                    return ReadDefaultValidation(reader);
            }
        }

        /// <summary>
        /// Reads an attached document: the name and path come from attributes, and the content
        /// comes from an optional Stream child. Documents are read at every level of the hierarchy
        /// and for check-list validations.
        /// </summary>
        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            ScenarioSuiteDocument result = new ScenarioSuiteDocument();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_STREAM)
                        {
                            // The Length attribute is read while the reader is still on the Stream
                            // start tag. StreamUtil.ReadStream receives the reader and that
                            // length, and it must consume the Stream element so the loop advances.
                            // A second Stream child replaces the first.
                            var length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);
                            result.Stream = StreamUtil.ReadStream(reader, length);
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
        /// Reads one recorded run of the whole suite. Like the suite reader, it checks NodeType
        /// without MoveToContent, so the caller's loop must already have positioned it.
        /// </summary>
        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            ScenarioSuiteExecution result = new ScenarioSuiteExecution();
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                // Execution Ids are kept as strings, while definition Ids go through TryParseInt.
                result.Id = reader[XML_ATTRIBUTE_ID];
                result.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
                result.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);
                // StartTime and EndTime must be written in the format
                // DateUtil.TryParseWithStandardFormat expects.
                result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                // A missing or unrecognized Verdict reads as ExecutionStatus.NotStarted.
                result.Verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            // Error is read raw, without the line-break rewriting applied to
                            // Description, Requirements and Notes.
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
        /// Reads one recorded scenario run. ParentId is copied as a string and LoopIteration goes
        /// through TryParseInt; the Error child is the only content kept.
        /// </summary>
        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            // The constructor gets an empty string, and the Id from the attribute is assigned
            // immediately afterwards.
            ScenarioExecution result = new ScenarioExecution(string.Empty);
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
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

        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            // Uses the same layout and steps as the scenario execution reader, producing an
            // ActionExecution.
            ActionExecution result = new ActionExecution(string.Empty);
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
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
        /// Picks the task execution reader from the Type attribute, with the same mapping and
        /// ManualTask fallback as ReadTaskDefinition. Each recorded run is read into the execution
        /// class that matches its task kind.
        /// </summary>
        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            TestElementType type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], TestElementType.ManualTask);

            switch (type)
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
        /// Reads an SQL query task: the common task attributes, the connection choice, and the
        /// query text from an SQLQuery child.
        /// </summary>
        private SQLQueryTaskDefinition ReadSQLQueryTaskDefinition(XmlReader reader)
        {
            SQLQueryTaskDefinition result = new SQLQueryTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // The shared attribute helper must run here, before ReadStartElement moves the
                // reader off the start tag.
                ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            // The query text is stored exactly as read, so line breaks inside the
                            // SQL are not converted to Environment.NewLine.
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
        /// Reads an outbound message task. Connection, retry and format settings come from
        /// attributes, and the message itself comes from a Packet child.
        /// </summary>
        private OutboundMessageTaskDefinition ReadOutboundMessageTaskDefinition(XmlReader reader)
        {
            OutboundMessageTaskDefinition result = new OutboundMessageTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // Without the attribute, ConnectionAttempts takes
                // OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS; the matching
                // execution reader passes no such fallback.
                result.ConnectionAttempts = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS], OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS);
                // WaitForResponse reads as true when the attribute is absent, while UseXmlFormat
                // and UseFile get no explicit fallback.
                result.WaitForResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true);
                result.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                result.UseFile = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_FILE]);
                result.ConfigurationSpecificationId = reader[XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID];
                // The segment delimiter falls back to EndOfLineDelimiterType.R when absent or
                // unrecognized.
                result.SegmentDelimiter = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], EndOfLineDelimiterType.R);
                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                result.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PACKET)
                        {
                            // Packet text is stored raw, with no line-break rewriting.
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
        /// Reads a manual task: only the common attributes plus an Instruction child. This is also
        /// the reader for any task whose Type is missing or unrecognized.
        /// </summary>
        private ManualTaskDefinition ReadManualTaskDefinition(XmlReader reader)
        {
            ManualTaskDefinition result = new ManualTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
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
        /// Reads an inbound task. The listening settings come from attributes, and the task has no
        /// child element of its own beyond the shared ones.
        /// </summary>
        private InboundMessageTaskDefinition ReadInboundMessageTaskDefinition(XmlReader reader)
        {
            InboundMessageTaskDefinition result = new InboundMessageTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // ListenToMessageCount falls back to 1 when the attribute is absent or unparsable.
                result.ListenToMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT], 1);
                result.ListenUntilTimeout = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
                // ReceiverType is always set to ReceiverType.MLLPr2 here; no attribute for it is
                // read.
                result.ReceiverType = ReceiverType.MLLPr2;
                result.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);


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
        /// Reads a command-line task. FilePath and Parameters come from attributes and are stored
        /// as raw strings.
        /// </summary>
        private CommandLineTaskDefinition ReadCommandLineTaskDefinition(XmlReader reader)
        {
            CommandLineTaskDefinition result = new CommandLineTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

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
        /// Reads a file reader task. Location, search and credential settings are attributes, and
        /// HL7FileReaderType falls back to File.
        /// </summary>
        private FileReaderTaskDefinition ReadFileReaderTaskDefinition(XmlReader reader)
        {
            FileReaderTaskDefinition result = new FileReaderTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                result.HL7FileReaderType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_HL7_FILE_READER_TYPE], HL7FileReaderType.File);
                result.Filename = reader[XML_ATTRIBUTE_FILENAME];
                result.DirectoryPath = reader[XML_ATTRIBUTE_DIRECTORY_PATH];
                result.UseLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                result.RecursiveSearch = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE_SEARCH]);
                result.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
                result.UseRegex = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]);
                result.Username = reader[XML_ATTRIBUTE_USERNAME];
                // Username and Password are kept as the raw attribute strings.
                result.Password = reader[XML_ATTRIBUTE_PASSWORD];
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
        /// Reads a web service task: the request body from a Request child and any number of Header
        /// children.
        /// </summary>
        private WebServiceTaskDefinition ReadWebServiceTaskDefinition(XmlReader reader)
        {
            WebServiceTaskDefinition result = new WebServiceTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, result);

                // WebServiceType falls back to WebServiceType.Get.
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
                            // Each Header child becomes a WebServiceHeader that reads its own
                            // element; headers are appended in file order.
                            WebServiceHeader header = new WebServiceHeader();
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
        /// Reads the attributes shared by every task definition. It must be called while the reader
        /// is still on the task's start tag, before ReadStartElement.
        /// </summary>
        private void ReadTaskDefinitionAttribute(XmlReader reader, BaseTaskDefinition result)
        {
            result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
            result.Name = reader[XML_ATTRIBUTE_NAME];
            result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
            result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
            result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
            result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
            result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
            result.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);
            result.ValidationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            // ExpectedMessageCount falls back to -1 rather than 0, so an absent attribute and an
            // explicit 0 end up as different values.
            result.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
        }

        /// <summary>
        /// Handles the child elements that every task definition can hold and reports whether it
        /// consumed one. True means the element was read and the reader moved past it; false means
        /// nothing was consumed and the caller must skip the element.
        /// </summary>
        private bool ReadTaskDefinitionElement(XmlReader reader, BaseTaskDefinition result)
        {
            if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
            {
                // Gets the same line-break rewriting as the suite, scenario and action readers.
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
                result.Validations.Add(ReadValidation(reader));
            }
            else if (reader.LocalName == XML_ELEMENT_TASK_EXECUTION)
            {
                // Recorded task runs are nested inside the task definition and are dispatched by
                // their own Type attribute.
                result.TaskExecutions.Add(ReadTaskExecution(reader));
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads an outbound task run: the settings used, plus the message text from an
        /// OutboundMessage child.
        /// </summary>
        private OutboundMessageTaskExecution ReadOutboundMessageTaskExecution(XmlReader reader)
        {
            OutboundMessageTaskExecution result = new OutboundMessageTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // ConnectionAttempts is read here with the one-argument overload, with no
                // DEFAULT_CONNECTION_ATTEMPTS fallback.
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
        /// Reads an inbound task run: the listening settings, plus the text from a ReturnedMessage
        /// child.
        /// </summary>
        private InboundMessageTaskExecution ReadInboundMessageTaskExecution(XmlReader reader)
        {
            InboundMessageTaskExecution result = new InboundMessageTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);
                // No fallback of 1 is passed here, unlike the definition reader.
                result.ListenToMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT]);
                result.ListenUntilTimeout = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
                // Fixed to MLLPr2, as in the definition reader.
                result.ReceiverType = ReceiverType.MLLPr2;

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_RETURNED_MESSAGE)
                        {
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
        /// Reads an SQL task run: the connection details, the query, and the result set from a
        /// QueryResult child.
        /// </summary>
        private SQLQueryTaskExecution ReadSQLQueryTaskExecution(XmlReader reader)
        {
            SQLQueryTaskExecution result = new SQLQueryTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
                // This is the only enum read with TryParseIgnoreCase; it falls back to
                // DatabaseType.MsSQL.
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
                            // A new CxDataSet fills itself from the QueryResult element and must
                            // leave the reader past it. A second QueryResult child replaces the
                            // first.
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
        /// Reads a command-line task run, with FilePath and Parameters taken raw as in the
        /// definition reader.
        /// </summary>
        private CommandLineTaskExecution ReadCommandLineTaskExecution(XmlReader reader)
        {
            CommandLineTaskExecution result = new CommandLineTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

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
        /// Reads a file reader task run, carrying the same location, search and credential
        /// attributes as the definition.
        /// </summary>
        private FileReaderTaskExecution ReadFileReaderTaskExecution(XmlReader reader)
        {
            FileReaderTaskExecution result = new FileReaderTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, result);

                // Execution elements carry this setting in FileReaderType, while definitions use
                // HL7FileReaderType; both fall back to File.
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
        /// Reads a web service task run, with Request and Header children handled as in the
        /// definition reader.
        /// </summary>
        private WebServiceTaskExecution ReadWebServiceTaskExecution(XmlReader reader)
        {
            // Created with an empty string, as the scenario and action executions are.
            WebServiceTaskExecution result = new WebServiceTaskExecution(string.Empty);

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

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
                            WebServiceHeader header = new WebServiceHeader();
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
        /// Reads a manual task run: the common run attributes and the Instruction text.
        /// </summary>
        private ManualTaskExecution ReadManualTaskExecution(XmlReader reader)
        {
            ManualTaskExecution result = new ManualTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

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
        /// Reads the attributes shared by every task run. Like its definition counterpart, it must
        /// run before ReadStartElement.
        /// </summary>
        private void ReadTaskExecutionAttributes(XmlReader reader, BaseTaskExecution result)
        {
            result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
            result.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
            result.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);
            result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
            result.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);
            result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
            result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
            result.Verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);
            result.ValidationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            // Uses the same -1 fallback for ExpectedMessageCount as task definitions.
            result.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
        }

        /// <summary>
        /// Handles the Error, Result and Validation children of task runs. For anything else it
        /// returns false without consuming anything, and the caller then skips the element.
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
                // Validations recorded with a run go through the same Type dispatch as those on
                // definitions.
                result.Validations.Add(ReadValidation(reader));
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads a Default validation from its Key, Operator and Value attributes. Operator falls
        /// back to ValidationOperationType.MustContain.
        /// </summary>
        private BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            BasicValidation result = new BasicValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                result.Key = reader[XML_ATTRIBUTE_KEY];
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
        /// Reads a check-list validation: Validation, Status and Result attributes, plus an
        /// optional attached Document.
        /// </summary>
        private CheckListValidation ReadCheckListValidation(XmlReader reader)
        {
            CheckListValidation result = new CheckListValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                // Reads the attribute named Validation; the element constant used here holds that
                // same string.
                result.Validation = reader[XML_ELEMENT_VALIDATION];
                // Status falls back to ExecutionStatus.NotStarted.
                result.Status = EnumUtil.TryParse(reader[XML_ATTRIBUTE_STATUS], ExecutionStatus.NotStarted);
                result.Result = reader[XML_ATTRIBUTE_RESULT];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Only one document is held, so a second Document child replaces the
                            // first.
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
        /// Reads a data set validation, a filter row built from attributes. IsType, OperationType
        /// and OperatorType fall back to Is, Empty and Or. The parentheses are raw strings, so
        /// grouping text is kept exactly as written.
        /// </summary>
        private DataSetValidation ReadDataSetValidation(XmlReader reader)
        {
            DataSetValidation result = new DataSetValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                result.ColumnName = reader[XML_ATTRIBUTE_COLUMN_NAME];
                result.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                result.OperationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Empty);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                result.OperatorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.Or);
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
        /// Reads an HL7 validation. The location is given by Segment plus the integer attributes
        /// Field, FieldRepetition, Component and SubComponent. The comparison attributes use the
        /// same fallbacks as the data set validation.
        /// </summary>
        private HL7Validation ReadHL7Validation(XmlReader reader)
        {
            HL7Validation result = new HL7Validation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                result.OperatorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.Or);
                result.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                result.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                result.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD]);
                result.FieldRepetition = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD_REPETITION]);
                result.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT]);
                result.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT]);
                result.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                result.OperationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Empty);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                result.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
                // Description comes from an attribute here, not a child element, and is not put
                // through the line-break rewriting.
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
        /// Reads a message comparison validation: the expected message and an optional comparison
        /// filter.
        /// </summary>
        private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            MessageComparisonValidation result = new MessageComparisonValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                // The attribute is read first, and an ExpectedMessage child overrides it. With
                // ExpectedMessage="A" on the element and a child containing B, the result holds B.
                result.ExpectedMessage = reader[XML_ELEMENT_EXPECTED_MESSAGE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE)
                        {
                            result.ExpectedMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER)
                        {
                            // A fresh filter is created for each filter child and reads its own
                            // element, so a second filter element replaces the first.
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
        /// Reads a message conformance validation; only the shared attributes are taken.
        /// </summary>
        private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            MessageConformanceValidation result = new MessageConformanceValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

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
        /// Reads an XML validation: XPath plus the same comparison attributes and fallbacks as the
        /// data set validation.
        /// </summary>
        private XMLValidation ReadXMLValidation(XmlReader reader)
        {
            XMLValidation result = new XMLValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, result);

                result.XPath = reader[XML_ATTRIBUTE_XPATH];
                result.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                result.OperationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Empty);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                result.OperatorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.Or);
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
        /// Reads the attributes that every validation shares; it is called before ReadStartElement.
        /// </summary>
        private void ReadValidationAttribute(XmlReader reader, Validation validation)
        {
            // Enabled uses the one-argument TryParseBool, with no explicit fallback.
            validation.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
        }

        /// <summary>
        /// Each validation reader calls this for children it does not match itself, and it skips
        /// the child when false comes back.
        /// </summary>
        private bool ReadValidationElement(XmlReader reader, Validation validation)
        {
            return false;
        }
        #endregion
    }
}
