/*
 * Turns a scenario suite XML stream into the in-memory object tree of suite, scenarios, actions,
 * tasks, validations, attached documents and stored execution records. Each Read method starts on
 * its element's start tag and copies that element's attributes. It then consumes the start tag and
 * loops over the child elements, handing known names to nested Read methods and skipping the rest.
 * Finally it consumes the end tag, so the reader ends just past the element. Tasks, task
 * executions and validations are routed by their Type attribute to a type-specific reader, and
 * these readers share attribute and child handling through common helpers. Reading a suite also
 * registers its database and network connections in the application-wide CommonSettings, so
 * parsing changes shared state beyond the returned object.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using System;
using System.Linq;
using System.Xml;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Implements IScenarioSuiteReader for one fixed file layout, which the name constants below
    /// define. The class holds no instance fields, so the only state any read touches outside the
    /// returned objects is the shared connection settings updated while reading a suite.
    /// </summary>
    public class ScenarioSuiteReader_v3_6_39 : IScenarioSuiteReader
    {
        #region Elements

        #region Attributes
        /// <summary>
        /// Attribute names passed to the reader's string indexer, which returns null when the
        /// attribute is absent. Lookups match the exact, case-sensitive name, so changing a value
        /// here stops existing files from being read.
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
        /// The XML spelling differs from the constant's name and must stay exactly as written,
        /// because files are matched on this text.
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
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        /// <summary>
        /// Same text as XML_ELEMENT_VALIDATION. ReadCheckListValidation looks up its attribute
        /// through the element constant, which finds this attribute only while the two strings stay
        /// equal.
        /// </summary>
        public const string XML_ATTRIBUTE_VALIDATION = "Validation";
        public const string XML_ATTRIBUTE_STATUS = "Status";
        public const string XML_ATTRIBUTE_RESULT = "Result";
        /// <summary>
        /// Read from a Stream child in ReadScenarioSuiteDocument and passed to
        /// StreamUtil.ReadStream as the length to read.
        /// </summary>
        public const string XML_ATTRIBUTE_LENGTH = "Length";
        #endregion

        #region ChildElements
        /// <summary>
        /// Child element names, compared against LocalName, so a namespace prefix on a child does
        /// not stop it from matching. Unknown names are skipped together with their whole subtree.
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
        // Execution
        public const string XML_ELEMENT_SCENARIO_SUITE_EXECUTION = "ScenarioSuiteExecution";
        public const string XML_ELEMENT_SCENARIO_EXECUTION = "ScenarioExecution";
        public const string XML_ELEMENT_ACTION_EXECUTION = "ActionExecution";
        public const string XML_ELEMENT_TASK_EXECUTION = "TaskExecution";
        public const string XML_ELEMENT_OUTBOUND_MESSAGE = "OutboundMessage";
        public const string XML_ELEMENT_RETURNED_MESSAGE = "ReturnedMessage";
        public const string XML_ELEMENT_HEADER = "Header";

        /// <summary>
        /// Document wraps an attached file whose content sits in a Stream child. Instruction holds
        /// the text of a manual task and of its recorded run.
        /// </summary>
        public const string XML_ELEMENT_DOCUMENT = "Document";
        public const string XML_ELEMENT_STREAM = "Stream";
        public const string XML_ELEMENT_INSTRUCTION = "Instruction";

        #endregion

        #endregion

        #region Methods

        #region ScenarioSuiteDefinition
        /// <summary>
        /// Reads the root suite element. Unlike the nested readers it checks NodeType instead of
        /// calling MoveToContent, so the caller must already have the reader on the start tag. On
        /// any other node it returns an empty definition and leaves the reader where it is.
        /// </summary>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            ScenarioSuiteDefinition objToReturn = new ScenarioSuiteDefinition();
            if (reader.NodeType == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because afterwards IsEmptyElement describes
                // the next node. A self-closing element has no end tag, so ReadEndElement below
                // must not run for it.
                bool isEmptyElement = reader.IsEmptyElement;

                // attribute 
                objToReturn.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                objToReturn.Name = reader[XML_ATTRIBUTE_NAME];
                objToReturn.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                objToReturn.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                objToReturn.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                objToReturn.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                // A missing or unparsable PercentToExecute takes
                // IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE. The other numeric
                // attributes use the helper's own int fallback.
                objToReturn.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                objToReturn.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

                // Consumes the start tag, or the whole element when it is self-closing, and leaves
                // the reader on the first child or the following node.
                reader.ReadStartElement();

                // body
                if (!isEmptyElement)
                {
                    // MoveToContent steps over whitespace, comments and processing instructions.
                    // The loop ends at the first node that is not an element, normally the closing
                    // tag. Every branch must consume its child element, or the loop would keep
                    // landing on the same element.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // Line endings are normalised: each CR is removed, then each LF
                            // becomes Environment.NewLine. For example, "a\r\nb" becomes "a" +
                            // NewLine + "b", while a lone CR as in "a\rb" simply disappears,
                            // giving "ab". A repeated Description child overwrites the earlier
                            // one.
                            objToReturn.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            objToReturn.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            objToReturn.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            // Attachments may repeat. Each one is appended in file order.
                            objToReturn.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO)
                        {
                            // Scenarios are appended in document order, and that order becomes
                            // their Sequence after the loop.
                            objToReturn.Scenarios.Add(ReadScenarioDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // Generator parses itself. Its ReadXml has to leave the reader past
                            // the Generator element for this loop to move on.
                            Generator generator = new Generator();
                            generator.ReadXml(reader);
                            objToReturn.Generators.Add(generator);
                        }
                        else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            // Add connection if it is not already present in CommonSettings
                            DatabaseConnection databaseConnection = new DatabaseConnection();
                            // The connection is parsed but not stored on the returned definition.
                            // It is used only to update the shared settings below.
                            databaseConnection.ReadXml(reader);

                            // A connection counts as present when the shared list exists and
                            // already holds an entry with the same Name. A null list counts as
                            // empty, so the connection is added. When a matching name exists, the
                            // existing entry wins, even if the file gives a different type or
                            // connection string.
                            if (!(ApplicationContext.Instance.CommonSettings.DatabaseConnections != null && ApplicationContext.Instance.CommonSettings.DatabaseConnections.Any(p => p.Name == databaseConnection.Name)))
                            {
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(databaseConnection.Name, databaseConnection.DatabaseType, databaseConnection.ConnectionString);
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_NETWORK_CONNECTION)
                        {
                            // Add or replace connection with already existing one with same name
                            NetworkConnection networkConnection = new NetworkConnection();
                            networkConnection.ReadXml(reader);
                            // Unlike database connections, a network connection from the file
                            // replaces any shared one with the same name, so the suite read last
                            // decides its settings.
                            ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(networkConnection);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_SUITE_EXECUTION)
                        {
                            // ReadScenarioSuiteExecution does not call MoveToContent, which works
                            // here because the loop condition has just placed the reader on this
                            // element.
                            objToReturn.ScenarioSuiteExecutions.Add(ReadScenarioSuiteExecution(reader));
                        }
                        else
                        {
                            // Skip moves past the unknown element and all its descendants, which
                            // keeps the loop advancing.
                            reader.Skip();
                        }
                    }
                    // Consumes the suite's closing tag. XmlReader throws here if the loop stopped
                    // on anything else, such as stray text between children.
                    reader.ReadEndElement();
                }
                // Sequence comes from list position, not from the file. For example, three
                // Scenario children are numbered 0, 1 and 2 in the order they appeared.
                if (objToReturn.ContainsScenario)
                {
                    for (int i = 0; i < objToReturn.Scenarios.Count; i++)
                    {
                        objToReturn.Scenarios[i].Sequence = i;
                    }
                }
            }

            return objToReturn;
        }
        #endregion

        #region Scenario
        /// <summary>
        /// Reads one Scenario element. MoveToContent first steps over whitespace, so this works
        /// both from a loop and on a freshly positioned reader. If the current content is not an
        /// element, it returns an empty ScenarioDefinition without consuming anything.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            ScenarioDefinition objToReturn = new ScenarioDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                // Taken before ReadStartElement, for the same reason as in the suite reader: a
                // self-closing Scenario has no end tag to read.
                bool isEmptyElement = reader.IsEmptyElement;

                // Read attribute
                objToReturn.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                objToReturn.Name = reader[XML_ATTRIBUTE_NAME];
                objToReturn.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                objToReturn.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                objToReturn.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                objToReturn.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                // LoopQuantity is kept as the raw attribute text, not parsed, and is null when the
                // attribute is absent.
                objToReturn.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                objToReturn.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // Scenarios and suites pass no fallback for this flag, so the helper's default
                // applies. Actions pass true explicitly.
                objToReturn.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

                // After this call the attribute indexer no longer refers to the Scenario element.
                reader.ReadStartElement();

                // Read content
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            objToReturn.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            objToReturn.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            objToReturn.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            objToReturn.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION)
                        {
                            // Each Action child goes through ReadActionDefinition and is appended
                            // in file order.
                            objToReturn.Actions.Add(ReadActionDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_EXECUTION)
                        {
                            // ReadScenarioExecution checks NodeType instead of calling
                            // MoveToContent, which is sufficient because the loop condition has
                            // just positioned the reader.
                            objToReturn.ScenarioExecutions.Add(ReadScenarioExecution(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    // Matches the ReadStartElement above. It is reached only for a non-empty
                    // element, so a self-closing Scenario never looks for a closing tag.
                    reader.ReadEndElement();
                }
                // Same renumbering as for scenarios: actions get Sequence 0 to n-1 in file order,
                // whatever the file held before.
                if (objToReturn.ContainsAction)
                {
                    for (int i = 0; i < objToReturn.Actions.Count; i++)
                    {
                        objToReturn.Actions[i].Sequence = i;
                    }
                }

            }

            return objToReturn;
        }
        #endregion

        #region Action
        /// <summary>
        /// Reads one Action element. Its attributes are the same as a scenario's, and its children
        /// are tasks, attachments and stored action runs.
        /// </summary>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            ActionDefinition objToReturn = new ActionDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                // Captured before the start tag is consumed. It decides below whether a matching
                // end tag exists.
                bool isEmptyElement = reader.IsEmptyElement;

                // Read attribute
                objToReturn.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                objToReturn.Name = reader[XML_ATTRIBUTE_NAME];
                objToReturn.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                objToReturn.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                objToReturn.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                objToReturn.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                objToReturn.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                objToReturn.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // Here a missing or unparsable flag means true. Scenarios and suites instead get
                // the helper's fallback.
                objToReturn.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW], true);

                // All Action attributes are read by this point. The reader now moves into the
                // body.
                reader.ReadStartElement();

                // Read content
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            objToReturn.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REQUIREMENTS)
                        {
                            objToReturn.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            objToReturn.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            objToReturn.Documents.Add(ReadScenarioSuiteDocument(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_TASK)
                        {
                            // ReadTaskDefinition picks the concrete task class from this child's
                            // Type attribute before reading it.
                            objToReturn.Tasks.Add(ReadTaskDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION_EXECUTION)
                        {
                            // Stored action runs are appended in the order they were written.
                            objToReturn.ActionExecutions.Add(ReadActionExecution(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

                // Tasks are numbered by position, so the second Task element gets Sequence 1.
                if (objToReturn.ContainsTask)
                {
                    for (int i = 0; i < objToReturn.Tasks.Count; i++)
                    {
                        objToReturn.Tasks[i].Sequence = i;
                    }
                }
            }

            return objToReturn;
        }
        #endregion

        #region TaskDefinition
        /// <summary>
        /// Dispatches on the Type attribute without consuming anything, so the reader must already
        /// be on the Task start tag for the indexer to see its attributes. A missing or
        /// unrecognised type falls back to ManualTask, and such a task is read with only the shared
        /// attributes and an Instruction child.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            TestElementType testElementType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], TestElementType.ManualTask);
            switch (testElementType)
            {
                case TestElementType.OutboundHL7Task:
                // Both outbound kinds share one reader and produce an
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
                case TestElementType.ManualTask:
                default:
                    return ReadManualTaskDefinition(reader);
            }
        }

        #endregion

        #region Validation
        /// <summary>
        /// Chooses the validation class from the Type attribute, so the reader must be on the
        /// Validation start tag. A missing or unknown value produces a BasicValidation through
        /// ReadDefaultValidation.
        /// </summary>
        public Validation ReadValidation(XmlReader reader)
        {
            ValidationType validationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], ValidationType.Default);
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
        #endregion


        #region ScenarioSuiteDocument
        /// <summary>
        /// Reads an attachment: Name and FilePath attributes plus an optional Stream child holding
        /// its content. The suite, scenario, action, task and checklist readers all call it.
        /// </summary>
        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            ScenarioSuiteDocument objToReturn = new ScenarioSuiteDocument();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Needed after the start tag is consumed, to decide whether an end tag follows.
                bool isEmptyElement = reader.IsEmptyElement;

                // attribute 
                objToReturn.Name = reader[XML_ATTRIBUTE_NAME];
                objToReturn.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];

                reader.ReadStartElement();

                // body
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_STREAM)
                        {
                            // Length is read from the Stream start tag before
                            // StreamUtil.ReadStream consumes it. A missing Length goes through the
                            // helper's int fallback. If several Stream children appear, only the
                            // last one is kept.
                            int length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);
                            objToReturn.Stream = StreamUtil.ReadStream(reader, length);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    // Closes the Document element. A Document without a body never reaches this
                    // call.
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }
        #endregion

        #region ScenarioSuiteExecution
        /// <summary>
        /// Reads one stored run of the whole suite. The reader must already be on the start tag.
        /// Only the Error child is kept, and every other child is skipped along with its content.
        /// </summary>
        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            ScenarioSuiteExecution objToReturn = new ScenarioSuiteExecution();
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attribute 
                objToReturn.Id = reader[XML_ATTRIBUTE_ID];
                objToReturn.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
                objToReturn.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);
                // Times go through DateUtil's standard-format parser, so they must have been
                // written in that same format to read back.
                objToReturn.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                objToReturn.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                // A missing or unknown verdict reads as NotStarted.
                objToReturn.Verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                // Attributes are complete at this point, and the reader moves into the body.
                reader.ReadStartElement();

                // body
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            objToReturn.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }
        #endregion

        #region ScenarioExecution
        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            // Constructed with an empty string. The identifying fields are then filled from the
            // attributes below.
            ScenarioExecution objToReturn = new ScenarioExecution(string.Empty);
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attribute 
                objToReturn.Id = reader[XML_ATTRIBUTE_ID];
                // ParentId stays as raw text and is null when the attribute is absent.
                objToReturn.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                // LoopIteration and the two wait values go through the helper's int fallback when
                // missing or malformed.
                objToReturn.LoopIteration = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOOP_ITERATION]);
                objToReturn.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
                objToReturn.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);
                objToReturn.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                objToReturn.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                objToReturn.Verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                // body
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            // A repeated Error child overwrites the earlier text.
                            objToReturn.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }
        #endregion

        #region ActionExecution
        /// <summary>
        /// Reads a stored action run with exactly the attributes of a scenario run. It likewise
        /// requires the reader to be on the start tag already.
        /// </summary>
        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            ActionExecution objToReturn = new ActionExecution(string.Empty);
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // attribute 
                objToReturn.Id = reader[XML_ATTRIBUTE_ID];
                objToReturn.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                objToReturn.LoopIteration = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOOP_ITERATION]);
                objToReturn.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
                objToReturn.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);
                objToReturn.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                objToReturn.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                objToReturn.Verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();

                // body
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            objToReturn.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }
        #endregion

        #region TaskExecution
        /// <summary>
        /// Same type dispatch as ReadTaskDefinition, applied to a TaskExecution element. A missing
        /// or unknown Type produces a ManualTaskExecution.
        /// </summary>
        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            TestElementType testElementType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], TestElementType.ManualTask);
            switch (testElementType)
            {
                case TestElementType.OutboundHL7Task:
                // Both outbound kinds are read into an OutboundMessageTaskExecution, mirroring the
                // definition side.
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
                case TestElementType.ManualTask:
                default:
                    return ReadManualTaskExecution(reader);
            }
        }
        #endregion
        #endregion

        #region PrivateMethods
        #region TaskDefinition
        /// <summary>
        /// SQL task: the shared task attributes, then the connection choice. The query text comes
        /// from an SQLQuery child.
        /// </summary>
        private SQLQueryTaskDefinition ReadSQLQueryTaskDefinition(XmlReader reader)
        {
            SQLQueryTaskDefinition objToReturn = new SQLQueryTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;

                // Shared attributes go first and the type-specific ones follow, all while the
                // reader is still on the start tag.
                ReadTaskDefinitionAttribute(reader, objToReturn);
                objToReturn.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                objToReturn.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Type-specific children are tested before the shared ones, so a name
                        // handled here never reaches ReadTaskDefinitionElement.
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            objToReturn.SQLQuery = reader.ReadElementString();
                        }
                        else if (!ReadTaskDefinitionElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

            }

            return objToReturn;
        }

        /// <summary>
        /// Outbound message task: connection and formatting settings as attributes, and the message
        /// body in a Packet child.
        /// </summary>
        private OutboundMessageTaskDefinition ReadOutboundMessageTaskDefinition(XmlReader reader)
        {
            OutboundMessageTaskDefinition objToReturn = new OutboundMessageTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, objToReturn);
                objToReturn.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                objToReturn.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // ConnectionAttempts falls back to
                // OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS, and WaitForResponse
                // falls back to true.
                objToReturn.ConnectionAttempts = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS], OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS);
                objToReturn.WaitForResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true);
                objToReturn.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                objToReturn.UseFile = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_FILE]);
                objToReturn.ConfigurationSpecificationId = reader[XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID];
                // An absent or unknown delimiter gives default(EndOfLineDelimiterType), the enum
                // member whose value is 0.
                objToReturn.SegmentDelimiter = EnumUtil.TryParse<EndOfLineDelimiterType>(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], default(EndOfLineDelimiterType));
                objToReturn.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                objToReturn.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PACKET)
                        {
                            // The Packet text is taken as is, without the line-ending
                            // normalisation applied to Description, Requirements and Notes.
                            objToReturn.Packet = reader.ReadElementString();
                        }
                        else if (!ReadTaskDefinitionElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

            }

            return objToReturn;
        }

        /// <summary>
        /// Used for ManualTask and for any unrecognised task type. It reads only the shared
        /// attributes and an Instruction child.
        /// </summary>
        private ManualTaskDefinition ReadManualTaskDefinition(XmlReader reader)
        {
            ManualTaskDefinition objToReturn = new ManualTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, objToReturn);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_INSTRUCTION)
                        {
                            objToReturn.Instruction = reader.ReadElementString();
                        }
                        else if (!ReadTaskDefinitionElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

            }

            return objToReturn;
        }

        private InboundMessageTaskDefinition ReadInboundMessageTaskDefinition(XmlReader reader)
        {
            InboundMessageTaskDefinition objToReturn = new InboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, objToReturn);
                objToReturn.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                objToReturn.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // A missing or unparsable listen count defaults to 1, and the receiver type
                // defaults to MLLPr2.
                objToReturn.ListenToMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT], 1);
                objToReturn.ListenUntilTimeout = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
                objToReturn.ReceiverType = EnumUtil.TryParse<ReceiverType>(reader[XML_ATTRIBUTE_RECEIVER_TYPE], ReceiverType.MLLPr2);
                objToReturn.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Inbound tasks have no type-specific children, so each child either goes
                        // to the shared handler or is skipped.
                        if (!ReadTaskDefinitionElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

            }

            return objToReturn;
        }

        private CommandLineTaskDefinition ReadCommandLineTaskDefinition(XmlReader reader)
        {
            CommandLineTaskDefinition objToReturn = new CommandLineTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, objToReturn);
                // FilePath and Parameters are both kept as raw attribute strings, null when
                // absent.
                objToReturn.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                objToReturn.Parameters = reader[XML_ATTRIBUTE_PARAMETERS];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadTaskDefinitionElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

            }

            return objToReturn;
        }

        private FileReaderTaskDefinition ReadFileReaderTaskDefinition(XmlReader reader)
        {
            FileReaderTaskDefinition objToReturn = new FileReaderTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, objToReturn);
                // A missing or unknown HL7FileReaderType means File. Timeout below goes through
                // the helper's int fallback.
                objToReturn.HL7FileReaderType = EnumUtil.TryParse<HL7FileReaderType>(reader[XML_ATTRIBUTE_HL7_FILE_READER_TYPE], HL7FileReaderType.File);
                objToReturn.Filename = reader[XML_ATTRIBUTE_FILENAME];
                objToReturn.DirectoryPath = reader[XML_ATTRIBUTE_DIRECTORY_PATH];
                objToReturn.UseLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                objToReturn.RecursiveSearch = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE_SEARCH]);
                objToReturn.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
                objToReturn.UseRegex = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]);
                objToReturn.Username = reader[XML_ATTRIBUTE_USERNAME];
                objToReturn.Password = reader[XML_ATTRIBUTE_PASSWORD];
                objToReturn.Timeout = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TIMEOUT]);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadTaskDefinitionElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }
        /// <summary>
        /// Web service task: a Request child with the body text, plus any number of Header
        /// children.
        /// </summary>
        private WebServiceTaskDefinition ReadWebServiceTaskDefinition(XmlReader reader)
        {
            WebServiceTaskDefinition objToReturn = new WebServiceTaskDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskDefinitionAttribute(reader, objToReturn);
                // WebServiceType falls back to Get when missing or unrecognised.
                objToReturn.WebServiceType = EnumUtil.TryParse<WebServiceType>(reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE], WebServiceType.Get);
                objToReturn.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                objToReturn.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                objToReturn.Uri = reader[XML_ATTRIBUTE_URI];
                objToReturn.SOAPAction = reader[XML_ATTRIBUTE_SOAP_ACTION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_REQUEST)
                        {
                            objToReturn.Request = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HEADER)
                        {
                            WebServiceHeader webServiceHeader = new WebServiceHeader();
                            // Each header parses itself and is appended in file order. Its ReadXml
                            // has to move the reader past the Header element.
                            webServiceHeader.ReadXml(reader);
                            objToReturn.Headers.Add(webServiceHeader);
                        }
                        else if (!ReadTaskDefinitionElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

            }

            return objToReturn;
        }

        /// <summary>
        /// Copies the attributes common to every task type onto result. Callers must invoke it
        /// before ReadStartElement, while the indexer still sees the Task element.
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
            result.LogsFileEncoding = reader[XML_ATTRIBUTE_LOGS_FILE_ENCODING];
            result.ValidationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            // A missing ExpectedMessageCount becomes -1, so an absent value stays distinguishable
            // from an explicit 0.
            result.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
        }

        /// <summary>
        /// Handles the children every task definition may have and reports whether it consumed the
        /// current element. Callers rely on false meaning the reader has not moved, so they can
        /// still Skip that element.
        /// </summary>
        private bool ReadTaskDefinitionElement(XmlReader reader, BaseTaskDefinition result)
        {
            if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
            {
                // Same CR removal and LF-to-NewLine conversion as in the suite, scenario and
                // action readers.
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
                // Each Validation child is routed through ReadValidation by its own Type
                // attribute.
                result.Validations.Add(ReadValidation(reader));
            }
            else if (reader.LocalName == XML_ELEMENT_TASK_EXECUTION)
            {
                // Task runs are nested inside their definition, so reading a task also loads its
                // recorded runs.
                result.TaskExecutions.Add(ReadTaskExecution(reader));
            }
            else
            {
                return false;
            }

            return true;
        }

        #endregion

        #region TaskExecution
        /// <summary>
        /// Outbound task run: the shared run attributes, the connection details recorded for the
        /// run, and the sent text from an OutboundMessage child.
        /// </summary>
        private OutboundMessageTaskExecution ReadOutboundMessageTaskExecution(XmlReader reader)
        {
            OutboundMessageTaskExecution objToReturn = new OutboundMessageTaskExecution();
            // Checks NodeType instead of calling MoveToContent. The dispatch loop has already
            // placed the reader on the element.
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, objToReturn);
                objToReturn.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                objToReturn.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // Unlike the definition reader, no fallback is passed here, so a missing value
                // takes the helper's default rather than DEFAULT_CONNECTION_ATTEMPTS.
                objToReturn.ConnectionAttempts = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS]);
                objToReturn.WaitForResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true);
                objToReturn.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                objToReturn.SegmentDelimiter = EnumUtil.TryParse<EndOfLineDelimiterType>(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], default(EndOfLineDelimiterType));

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_OUTBOUND_MESSAGE)
                        {
                            objToReturn.OutboundMessage = reader.ReadElementString();
                        }
                        else if (!ReadTaskExecutionElements(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }

        /// <summary>
        /// Inbound task run: listening settings as attributes and the received text from a
        /// ReturnedMessage child.
        /// </summary>
        private InboundMessageTaskExecution ReadInboundMessageTaskExecution(XmlReader reader)
        {
            InboundMessageTaskExecution objToReturn = new InboundMessageTaskExecution();
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, objToReturn);
                objToReturn.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                objToReturn.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                objToReturn.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);
                // No fallback is passed here either, so a missing count takes the helper's default
                // instead of the 1 used for definitions.
                objToReturn.ListenToMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT]);
                objToReturn.ListenUntilTimeout = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
                objToReturn.ReceiverType = EnumUtil.TryParse<ReceiverType>(reader[XML_ATTRIBUTE_RECEIVER_TYPE], ReceiverType.MLLPr2);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_RETURNED_MESSAGE)
                        {
                            objToReturn.ReturnedMessage = reader.ReadElementString();
                        }
                        else if (!ReadTaskExecutionElements(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }

        /// <summary>
        /// SQL task run: records the connection used, including its database type and connection
        /// string, plus the query and its result set.
        /// </summary>
        private SQLQueryTaskExecution ReadSQLQueryTaskExecution(XmlReader reader)
        {
            SQLQueryTaskExecution objToReturn = new SQLQueryTaskExecution();
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, objToReturn);
                objToReturn.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                objToReturn.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
                // DatabaseType is matched ignoring case, unlike the other enums in this reader,
                // and falls back to MsSQL.
                objToReturn.DatabaseType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_DATABASE_TYPE], DatabaseType.MsSQL);
                objToReturn.ConnectionString = reader[XML_ATTRIBUTE_CONNECTION_STRING];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            objToReturn.SQLQuery = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_QUERY_RESULT)
                        {
                            // A fresh CxDataSet reads the QueryResult element itself, and its
                            // ReadXml must leave the reader past that element for the loop to
                            // continue. A repeated QueryResult replaces the earlier one.
                            objToReturn.QueryResult = new CxDataSet();
                            objToReturn.QueryResult.ReadXml(reader);
                        }
                        else if (!ReadTaskExecutionElements(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }

        private CommandLineTaskExecution ReadCommandLineTaskExecution(XmlReader reader)
        {
            CommandLineTaskExecution objToReturn = new CommandLineTaskExecution();
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Command-line runs add only FilePath and Parameters to the shared run attributes.
                ReadTaskExecutionAttributes(reader, objToReturn);

                objToReturn.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                objToReturn.Parameters = reader[XML_ATTRIBUTE_PARAMETERS];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadTaskExecutionElements(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }

        private FileReaderTaskExecution ReadFileReaderTaskExecution(XmlReader reader)
        {
            FileReaderTaskExecution objToReturn = new FileReaderTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, objToReturn);
                // The run reads its reader type from FileReaderType, while the definition uses
                // HL7FileReaderType. Both fall back to File.
                objToReturn.FileReaderType = EnumUtil.TryParse<HL7FileReaderType>(reader[XML_ATTRIBUTE_FILE_READER_TYPE], HL7FileReaderType.File);
                objToReturn.UseLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                objToReturn.Filename = reader[XML_ATTRIBUTE_FILENAME];
                objToReturn.DirectoryPath = reader[XML_ATTRIBUTE_DIRECTORY_PATH];
                objToReturn.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
                objToReturn.RecursiveSearch = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE_SEARCH]);
                objToReturn.UseRegex = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]);
                objToReturn.Username = reader[XML_ATTRIBUTE_USERNAME];
                objToReturn.Password = reader[XML_ATTRIBUTE_PASSWORD];
                objToReturn.Timeout = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TIMEOUT]);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadTaskExecutionElements(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }
        /// <summary>
        /// Web service run: the same attributes and Request and Header children as the definition,
        /// followed by the shared run children.
        /// </summary>
        private WebServiceTaskExecution ReadWebServiceTaskExecution(XmlReader reader)
        {
            WebServiceTaskExecution objToReturn = new WebServiceTaskExecution(string.Empty);
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                ReadTaskExecutionAttributes(reader, objToReturn);
                objToReturn.WebServiceType = EnumUtil.TryParse<WebServiceType>(reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE], WebServiceType.Get);
                objToReturn.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                objToReturn.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                objToReturn.Uri = reader[XML_ATTRIBUTE_URI];
                objToReturn.SOAPAction = reader[XML_ATTRIBUTE_SOAP_ACTION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_REQUEST)
                        {
                            objToReturn.Request = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HEADER)
                        {
                            WebServiceHeader webServiceHeader = new WebServiceHeader();
                            webServiceHeader.ReadXml(reader);
                            objToReturn.Headers.Add(webServiceHeader);
                        }
                        else if (!ReadTaskExecutionElements(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }

        /// <summary>
        /// Manual task run. Besides the shared run data it keeps only the Instruction text.
        /// </summary>
        private ManualTaskExecution ReadManualTaskExecution(XmlReader reader)
        {
            ManualTaskExecution objToReturn = new ManualTaskExecution();
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                ReadTaskExecutionAttributes(reader, objToReturn);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_INSTRUCTION)
                        {
                            objToReturn.Instruction = reader.ReadElementString();
                        }
                        else if (!ReadTaskExecutionElements(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

            }

            return objToReturn;
        }

        /// <summary>
        /// Copies the attributes common to every task run. It must be called while the reader is
        /// still on the start tag.
        /// </summary>
        private void ReadTaskExecutionAttributes(XmlReader reader, BaseTaskExecution result)
        {
            result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
            result.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
            result.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);
            result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
            result.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);
            result.LogsFileEncoding = reader[XML_ATTRIBUTE_LOGS_FILE_ENCODING];
            result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
            result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
            result.Verdict = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);
            result.ValidationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            // -1 again marks an absent or unparsable ExpectedMessageCount.
            result.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
        }

        /// <summary>
        /// Shared child handling for task runs: Error and Result text plus nested validations. For
        /// any other name it returns false without moving the reader.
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
                result.Validations.Add(ReadValidation(reader));
            }
            else
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Validation

        /// <summary>
        /// Basic validation: Key, Operator and Value attributes, with Operator falling back to
        /// MustContain.
        /// </summary>
        private BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            BasicValidation objToReturn = new BasicValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, objToReturn);
                objToReturn.Key = reader[XML_ATTRIBUTE_KEY];
                objToReturn.Operator = EnumUtil.TryParse<ValidationOperationType>(reader[XML_ATTRIBUTE_OPERATOR], ValidationOperationType.MustContain);
                objToReturn.Value = reader[XML_ATTRIBUTE_VALUE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }

        /// <summary>
        /// Checklist validation: Validation, Status and Result are read as attributes through
        /// constants whose text equals those attribute names, and Status falls back to NotStarted.
        /// A Document child becomes the single attached document, and a later one replaces an
        /// earlier one.
        /// </summary>
        private CheckListValidation ReadCheckListValidation(XmlReader reader)
        {
            CheckListValidation objToReturn = new CheckListValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, objToReturn);
                objToReturn.Validation = reader[XML_ELEMENT_VALIDATION];
                objToReturn.Status = EnumUtil.TryParse<ExecutionStatus>(reader[XML_ATTRIBUTE_STATUS], ExecutionStatus.NotStarted);
                objToReturn.Result = reader[XML_ELEMENT_RESULT];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            objToReturn.Document = ReadScenarioSuiteDocument(reader);
                        }
                        else if (!ReadValidationElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

            }

            return objToReturn;
        }

        /// <summary>
        /// Row filter on a data set: ColumnName plus the comparison fields shared with the HL7 and
        /// XML validations. OperationType falls back to Like and OperatorType to None.
        /// </summary>
        private DataSetValidation ReadDataSetValidation(XmlReader reader)
        {
            DataSetValidation objToReturn = new DataSetValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, objToReturn);
                objToReturn.ColumnName = reader[XML_ATTRIBUTE_COLUMN_NAME];
                // IsType falls back to default(FilterIsType), the member whose value is 0.
                objToReturn.IsType = EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], default(FilterIsType));
                objToReturn.OperationType = EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Like);
                objToReturn.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                objToReturn.OperatorType = EnumUtil.TryParse<OperatorType>(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.None);
                objToReturn.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                objToReturn.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }

        /// <summary>
        /// Reads the HL7 validation.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        private HL7Validation ReadHL7Validation(XmlReader reader)
        {
            HL7Validation objToReturn = new HL7Validation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;
                ReadValidationAttribute(reader, objToReturn);

                objToReturn.OperatorType = EnumUtil.TryParse<OperatorType>(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.None);
                objToReturn.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                // Segment stays text. The field, repetition, component and sub-component positions
                // are parsed as ints with the helper's fallback.
                objToReturn.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                objToReturn.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD]);
                objToReturn.FieldRepetition = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD_REPETITION]);
                objToReturn.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT]);
                objToReturn.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT]);
                objToReturn.IsType = EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], default(FilterIsType));
                objToReturn.OperationType = EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Like);
                objToReturn.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                objToReturn.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
                // Description is taken from an attribute here, not from a child element as in the
                // definition readers.
                objToReturn.Description = reader[XML_ELEMENT_DESCRIPTION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

            }

            return objToReturn;
        }

        /// <summary>
        /// Reads the message comparison validation.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            MessageComparisonValidation objToReturn = new MessageComparisonValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;


                ReadValidationAttribute(reader, objToReturn);
                // ExpectedMessage may come from an attribute or from a child element. When both
                // are present, the child is read later and overwrites the attribute.
                objToReturn.ExpectedMessage = reader[XML_ELEMENT_EXPECTED_MESSAGE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE)
                        {
                            objToReturn.ExpectedMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER)
                        {
                            // The filter parses itself from the current element. Only the last
                            // filter child is kept.
                            objToReturn.HL7MessageComparisonFilter = new HL7MessageComparisonFilter();
                            objToReturn.HL7MessageComparisonFilter.ReadXml(reader);
                        }
                        else if (!ReadValidationElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

            }

            return objToReturn;
        }

        /// <summary>
        /// Conformance validation carries only the shared Enabled flag, so each child of it is
        /// skipped.
        /// </summary>
        private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            MessageConformanceValidation objToReturn = new MessageConformanceValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;


                ReadValidationAttribute(reader, objToReturn);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }

            }

            return objToReturn;
        }

        /// <summary>
        /// XPath selects the node to test. The remaining comparison fields and their fallbacks
        /// mirror DataSetValidation.
        /// </summary>
        private XMLValidation ReadXMLValidation(XmlReader reader)
        {
            XMLValidation objToReturn = new XMLValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {

                bool isEmptyElement = reader.IsEmptyElement;

                ReadValidationAttribute(reader, objToReturn);
                objToReturn.XPath = reader[XML_ATTRIBUTE_XPATH];
                objToReturn.IsType = EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], default(FilterIsType));
                objToReturn.OperationType = EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Like);
                objToReturn.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                objToReturn.OperatorType = EnumUtil.TryParse<OperatorType>(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.None);
                objToReturn.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                objToReturn.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadValidationElement(reader, objToReturn))
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return objToReturn;
        }


        /// <summary>
        /// Reads the Enabled flag shared by every validation. A missing value takes the helper's
        /// boolean fallback.
        /// </summary>
        private void ReadValidationAttribute(XmlReader reader, Validation validation)
        {
            //try parse each attribute and apply them to the validation
            validation.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
        }

        /// <summary>
        /// Shared child hook for validations. It returns false for every element, so each
        /// validation reader skips any child it does not match itself.
        /// </summary>
        private bool ReadValidationElement(XmlReader reader, Validation validation)
        {
            return false;
        }
        #endregion

        #endregion
    }
}
