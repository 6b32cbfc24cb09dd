/*
 * Rebuilds an in-memory scenario suite from a forward-only XmlReader, including its scenarios,
 * actions, tasks, validations and recorded executions. Each Read method expects the reader on its
 * element's start tag and copies that element's attributes into a new object. It then walks the
 * child elements with MoveToContent, handing each known name to the matching Read method or to the
 * object's own ReadXml and skipping the rest, and finally consumes the end tag so the caller's
 * loop resumes on the next sibling. Task and validation readers pick a concrete subtype from the
 * Type attribute, and shared helpers fill the attributes and children common to every task
 * definition, task execution and validation. Database and network connections found in a suite are
 * registered in ApplicationContext's common settings rather than kept on the result, so reading a
 * suite changes process-wide state.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using System;
using System.Linq;
using System.Xml;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Holds no fields, so one instance can read any number of documents in turn. The only state it
    /// touches outside the objects it returns is the connection lists in
    /// ApplicationContext.Instance.CommonSettings.
    /// </summary>
    public class ScenarioSuiteReader_v3_5 : IScenarioSuiteReader
    {
        #region Constants

        /// <summary>
        /// Attribute names are looked up through the reader's indexer, which yields null for a name
        /// absent from the current element. The FormatUtil and EnumUtil parsers then receive that
        /// null, and string properties simply keep it.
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
        /// The identifier and its string differ: files must spell the attribute
        /// InstanciateGeneratedParameterValuesNow. The lookup is case-sensitive, so any other
        /// spelling reads as absent.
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
        /// Element names are compared with reader.LocalName, so a namespace prefix on an element
        /// does not affect which branch handles it.
        /// </summary>
        public const string XML_ELEMENT_SCENARIO = "Scenario";
        public const string XML_ELEMENT_ACTION = "Action";
        public const string XML_ELEMENT_TASK = "Task";
        public const string XML_ELEMENT_VALIDATION = "Validation";

        public const string XML_ELEMENT_DATABASE_CONNECTION = "DatabaseConnection";
        public const string XML_ELEMENT_DESCRIPTION = "Description";
        public const string XML_ELEMENT_NOTES = "Notes";
        public const string XML_ELEMENT_RELATED_STORIES = "RelatedStories";
        public const string XML_ELEMENT_SQL_QUERY = "SQLQuery";
        public const string XML_ELEMENT_QUERY_RESULT = "QueryResult";
        public const string XML_ELEMENT_PACKET = "Packet";
        public const string XML_ELEMENT_NETWORK_CONNECTION = "NetworkConnection";
        /// <summary>
        /// Same text as XML_ATTRIBUTE_EXPECTED_MESSAGE. ReadMessageComparisonValidation accepts the
        /// expected message either as an attribute or as a child element with this name.
        /// </summary>
        public const string XML_ELEMENT_EXPECTED_MESSAGE = "ExpectedMessage";
        public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER = "HL7MessageComparisonFilter";
        public const string XML_ELEMENT_GENERATOR = "Generator";
        public const string XML_ELEMENT_REQUEST = "Request";
        public const string XML_ELEMENT_RESULT = "Result";
        public const string XML_ELEMENT_ERROR = "Error";
        /// <summary>
        /// These elements record past runs. Each sits inside the matching definition element:
        /// ScenarioSuiteExecution in the suite, ScenarioExecution in a scenario, ActionExecution in
        /// an action and TaskExecution in a task.
        /// </summary>
        public const string XML_ELEMENT_SCENARIO_SUITE_EXECUTION = "ScenarioSuiteExecution";
        public const string XML_ELEMENT_SCENARIO_EXECUTION = "ScenarioExecution";
        public const string XML_ELEMENT_ACTION_EXECUTION = "ActionExecution";
        public const string XML_ELEMENT_TASK_EXECUTION = "TaskExecution";
        public const string XML_ELEMENT_OUTBOUND_MESSAGE = "OutboundMessage";
        public const string XML_ELEMENT_RETURNED_MESSAGE = "ReturnedMessage";
        public const string XML_ELEMENT_FILE = "File";
        public const string XML_ELEMENT_HEADER = "Header";
        public const string XML_ELEMENT_INSTRUCTION = "Instruction";
        
        #endregion

        /// <summary>
        /// Entry point for a whole suite. Unlike the nested definition readers it checks NodeType
        /// without calling MoveToContent first, so the caller must already have moved the reader
        /// onto the suite element. If the reader sits on whitespace, a declaration or anything
        /// else, an empty ScenarioSuiteDefinition is returned and the reader is not moved.
        /// </summary>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            var result = new ScenarioSuiteDefinition();

            if (reader.NodeType == XmlNodeType.Element)
            {
                // IsEmptyElement must be captured before ReadStartElement, which moves past the
                // start tag. A self-closing element such as <X Id="1"/> has no end tag, so the
                // child loop and ReadEndElement are skipped for it. Calling ReadEndElement there
                // would consume whatever end tag follows, which belongs to an enclosing element.
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                // All attributes are read while the reader is still on the start tag, because
                // after ReadStartElement the indexer no longer sees them. Id and the four wait
                // values go through FormatUtil.TryParseInt without an explicit fallback.
                result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                // PercentToExecute is the only numeric attribute here with an explicit fallback.
                // It is the shared IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE, so
                // suites, scenarios and actions that omit it all get the same value.
                result.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);
                
                reader.ReadStartElement();

                // For a self-closing suite, ReadStartElement has already moved past the whole
                // element, so no child or end tag is read.
                if (!isEmpty)
                {
                    // MoveToContent skips whitespace, comments and processing instructions between
                    // children. The loop ends when the reader lands on the end tag or on any other
                    // non-element content. Every branch must therefore advance past its element,
                    // or the same element would be seen again forever.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            // Removing every carriage return and then replacing each line feed
                            // with Environment.NewLine normalizes line endings. For example, text
                            // a CR LF b first becomes a LF b and then a, NewLine, b, while a lone
                            // CR is dropped. ReadElementString throws if the element holds child
                            // elements rather than text.
                            result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            // The RelatedStories text is stored in the Requirements property, with
                            // the same line-ending normalization as Description.
                            result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_FILE)
                        {
                            // Each File element adds one ScenarioSuiteDocument built from its
                            // text. Repeated filenames are not merged, so two identical File
                            // elements give two documents.
                            var filename = reader.ReadElementString();
                            result.Documents.Add(new ScenarioSuiteDocument(filename));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO)
                        {
                            // ReadScenarioDefinition consumes the whole Scenario element,
                            // including its closing tag, which leaves the reader on the next
                            // sibling for this loop.
                            result.Scenarios.Add(this.ReadScenarioDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // Generator parses itself through its own ReadXml, and this loop
                            // relies on that call moving the reader past the Generator element.
                            var generator = new Generator();
                            generator.ReadXml(reader);
                            result.Generators.Add(generator);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            var databaseConnection = new DatabaseConnection();
                            databaseConnection.ReadXml(reader);
                            // The null-conditional Any gives null when DatabaseConnections is
                            // null, and null == true is false. The connection is therefore added
                            // both when the list is missing and when no entry has the same Name.
                            // An existing entry with that Name is left unchanged, so the first
                            // connection registered under a name wins.
                            if (!(ApplicationContext.Instance.CommonSettings.DatabaseConnections?.Any(p => p.Name == databaseConnection.Name) == true))
                            {
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(databaseConnection.Name, databaseConnection.DatabaseType, databaseConnection.ConnectionString);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_NETWORK_CONNECTION)
                        {
                            var networkConnection = new NetworkConnection();
                            networkConnection.ReadXml(reader);
                            // Network connections go through AddOrReplaceNetworkConnection
                            // instead, so a connection read here can replace one already
                            // registered, whereas database connections are only ever added.
                            ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(networkConnection);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_SUITE_EXECUTION)
                        {
                            result.ScenarioSuiteExecutions.Add(this.ReadScenarioSuiteExecution(reader));
                        }
                        else
                        {
                            // Unknown children are skipped together with their whole subtree, so
                            // files with extra elements still load. Skip leaves the reader on the
                            // following node, which keeps the loop moving.
                            reader.Skip(); //skip element not supported
                        }
                    }

                    // Consumes the suite's end tag. If the loop stopped on something else, such as
                    // text placed directly inside the suite element, ReadEndElement throws an
                    // XmlException.
                    reader.ReadEndElement();
                }

                //when all scenarios are read, we update there sequences correctly, because they are read in random order with "parallel" scenarios.
                if (result.ContainsScenario == true)
                {
                    // Sequence is overwritten with the list index regardless of any value set
                    // earlier. Three scenarios read in document order therefore carry 0, 1 and 2,
                    // and an empty scenario list is left untouched.
                    for (int i = 0; i < result.Scenarios.Count; i++)
                    {
                        result.Scenarios[i].Sequence = i;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one Scenario element, following the suite reader's pattern. MoveToContent lets it
        /// start from whitespace before the element, and if the reader is then not on an element an
        /// empty ScenarioDefinition is returned. Compared with the suite, it adds LoopQuantity and
        /// handles Action and ScenarioExecution children.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            var result = new ScenarioDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                // LoopQuantity is copied as the raw attribute string, not parsed. An absent
                // attribute yields null, and any text, numeric or not, is kept as written.
                result.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                result.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // No fallback is passed here, while ReadActionDefinition passes true for the same
                // attribute. A scenario and an action that both omit it can therefore end up with
                // different values.
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_FILE)
                        {
                            var filename = reader.ReadElementString();
                            result.Documents.Add(new ScenarioSuiteDocument(filename));
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION)
                        {
                            // Actions are appended in document order, and each
                            // ReadActionDefinition call consumes its whole element, nested tasks
                            // included.
                            result.Actions.Add(this.ReadActionDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO_EXECUTION)
                        {
                            // The execution readers check NodeType without MoveToContent. That
                            // holds here because the loop condition has already moved the reader
                            // onto the ScenarioExecution element.
                            result.ScenarioExecutions.Add(this.ReadScenarioExecution(reader));
                        }
                        else
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }

                //when all actions are read, we update there sequences correctly, because they are read in random order with "parallel" actions.
                if (result.ContainsAction == true)
                {
                    // Same renumbering as for suite scenarios: Actions[i].Sequence becomes i,
                    // giving 0 to n-1 in the order the actions were added.
                    for (int i = 0; i < result.Actions.Count; i++)
                    {
                        result.Actions[i].Sequence = i;
                    }
                }        
            }

            return result;
        }

        /// <summary>
        /// Reads one Action element with its Task and ActionExecution children, following the
        /// scenario reader's pattern.
        /// </summary>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            var result = new ActionDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
                result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
                result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
                result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
                result.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                result.PercentToExecute = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
                // Here true is the fallback, so an action that omits the attribute is treated as
                // having it set.
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW], true);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                        {
                            result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                        {
                            result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                        }
                        else if (reader.LocalName == XML_ELEMENT_FILE)
                        {
                            var filename = reader.ReadElementString();
                            result.Documents.Add(new ScenarioSuiteDocument(filename));
                        }
                        else if (reader.LocalName == XML_ELEMENT_TASK)
                        {
                            // ReadTaskDefinition chooses the concrete task class from the Type
                            // attribute of the Task element itself, so that attribute must sit on
                            // the Task element and not on a child.
                            result.Tasks.Add(this.ReadTaskDefinition(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACTION_EXECUTION)
                        {
                            result.ActionExecutions.Add(this.ReadActionExecution(reader));
                        }
                        else
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }

                //when all tasks are read, we update there sequences correctly, because they are read in random order with "parallel" tasks.
                if (result.ContainsTask == true)
                {
                    // Renumbers tasks in the order they were added. For example, four Task
                    // elements get Sequence 0, 1, 2 and 3.
                    for (int i = 0; i < result.Tasks.Count; i++)
                    {
                        result.Tasks[i].Sequence = i;
                    }
                }         
            }

            return result;
        }

        /// <summary>
        /// Dispatches on the Type attribute of the element the reader is on. It does not call
        /// MoveToContent itself, so the caller must already be on the Task element. A missing or
        /// unrecognized Type parses to the ManualTask fallback, and that value plus any enum value
        /// not listed below all go to ReadManualTaskDefinition.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            BaseTaskDefinition result = null;

            var taskType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], TestElementType.ManualTask);

            switch (taskType)
            {
                // Both outbound variants are read by the same method into
                // OutboundMessageTaskDefinition, and the parsed Type is not passed to that method.
                case TestElementType.OutboundHL7Task:
                case TestElementType.OutboundHL7FileTask:
                    result = this.ReadOutboundMessageTaskDefinition(reader);
                    break;
                case TestElementType.InboundHL7Task:
                    result = this.ReadInboundMessageTaskDefinition(reader);
                    break;
                case TestElementType.SQLQueryTask:
                    result = this.ReadSQLQueryTaskDefinition(reader);
                    break;
                case TestElementType.CommandLineTask:
                    result = this.ReadCommandLineTaskDefinition(reader);
                    break;
                // HL7FileReaderTask maps to ReadFileReaderTaskDefinition, which reads
                // file-location and search attributes and no message children.
                case TestElementType.HL7FileReaderTask:
                    result = this.ReadFileReaderTaskDefinition(reader);
                    break;
                case TestElementType.WebServiceTask:
                    result = this.ReadWebServiceTaskDefinition(reader);
                    break;
                default:
                    result = this.ReadManualTaskDefinition(reader);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Validation dispatcher, called for Validation children of both task definitions and task
        /// executions. Like ReadTaskDefinition, it reads Type from the current element. A missing
        /// or unknown Type becomes ValidationType.Default, and that value and any other value not
        /// listed fall through to ReadDefaultValidation, which yields a BasicValidation.
        /// </summary>
        public Validation ReadValidation(XmlReader reader)
        {
            Validation result = null;

            var type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], ValidationType.Default);

            switch (type)
            {
                case ValidationType.HL7:
                    result = this.ReadHL7Validation(reader);
                    break;
                case ValidationType.XML:
                    result = this.ReadXMLValidation(reader);
                    break;
                case ValidationType.MessageComparison:
                    result = this.ReadMessageComparisonValidation(reader);
                    break;
                case ValidationType.MessageConformance:
                    result = this.ReadMessageConformanceValidation(reader);
                    break;
                case ValidationType.DataSet:
                    result = this.ReadDataSetValidation(reader);
                    break;
                default:
                    result = this.ReadDefaultValidation(reader);
                    break;
            }

            return result;
        }

        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            return new ScenarioSuiteDocument();
        }

        #region Execution

        /// <summary>
        /// Reads one ScenarioSuiteExecution element holding the timing and verdict of a suite run.
        /// It checks NodeType directly instead of calling MoveToContent, which works because its
        /// caller's loop has already moved onto the element. Called on whitespace, it would return
        /// an empty execution and leave the reader in place.
        /// </summary>
        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            ScenarioSuiteExecution result = new ScenarioSuiteExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it

                // Execution Ids are kept as strings, unlike definition Ids, which are parsed to
                // integers. Start and end times go through DateUtil.TryParseWithStandardFormat,
                // and a missing or unknown Verdict becomes ExecutionStatus.NotStarted.
                result.Id = reader[XML_ATTRIBUTE_ID];
                result.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
                result.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);
                result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                result.Verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);     

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Error is the only child kept for a suite execution; every other child is
                        // skipped with its subtree.
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            result.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            ScenarioExecution result = new ScenarioExecution(string.Empty);

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                // Besides the suite-execution attributes, a scenario run also carries ParentId,
                // kept as raw text, and LoopIteration, parsed with FormatUtil.TryParseInt.
                result.Id = reader[XML_ATTRIBUTE_ID];
                result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                result.LoopIteration = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOOP_ITERATION]);
                result.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
                result.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);
                result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                result.Verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);
                
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            result.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }  
            }

            return result;
        }

        /// <summary>
        /// Action executions use the same attribute set and the same Error-only child handling as
        /// ReadScenarioExecution, producing an ActionExecution instead.
        /// </summary>
        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            ActionExecution result = new ActionExecution(string.Empty);

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                result.Id = reader[XML_ATTRIBUTE_ID];
                result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
                result.LoopIteration = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOOP_ITERATION]);
                result.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
                result.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);
                result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
                result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
                result.Verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ERROR)
                        {
                            result.Error = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }               
            }

            return result;
        }

        /// <summary>
        /// Dispatches task executions on the same Type attribute and with the same ManualTask
        /// fallback as ReadTaskDefinition. A TaskExecution element therefore needs its own Type
        /// attribute, because it does not take the Type of the Task element that contains it.
        /// </summary>
        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            BaseTaskExecution result = null;

            var taskType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], TestElementType.ManualTask);

            switch (taskType)
            {
                case TestElementType.OutboundHL7Task:
                case TestElementType.OutboundHL7FileTask:
                    result = this.ReadOutboundMessageTaskExecution(reader);
                    break;
                case TestElementType.InboundHL7Task:
                    result = this.ReadInboundMessageTaskExecution(reader);
                    break;
                case TestElementType.SQLQueryTask:
                    result = this.ReadSQLQueryTaskExecution(reader);
                    break;
                case TestElementType.CommandLineTask:
                    result = this.ReadCommandLineTaskExecution(reader);
                    break;
                case TestElementType.HL7FileReaderTask:
                    result = this.ReadFileReaderTaskExecution(reader);
                    break;
                case TestElementType.WebServiceTask:
                    result = this.ReadWebServiceTaskExecution(reader);
                    break;
                default:
                    result = this.ReadManualTaskExecution(reader);
                    break;
            }

            return result;
        }

        #endregion Execution


        #region Underlying Methods
        
        /// <summary>
        /// Reads an SQL query task. Common attributes come from ReadTaskDefinitionAttribute. The
        /// SQLQuery child is matched before the shared element handler, so its text is stored as
        /// read, without line-ending normalization.
        /// </summary>
        private SQLQueryTaskDefinition ReadSQLQueryTaskDefinition(XmlReader reader)
        {
            var result = new SQLQueryTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                // DatabaseConnectionName is copied without looking it up, so a name that is not
                // registered in the common settings is still accepted while reading.
                result.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            result.SQLQuery = reader.ReadElementString();
                        }
                        else if (this.ReadTaskDefinitionElement(reader, result) == false)
                        {
                            // ReadTaskDefinitionElement returns false only when it has not
                            // consumed the element, so this Skip is what moves the reader past
                            // unknown children.
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads an outbound message task definition; both outbound Type values arrive here.
        /// </summary>
        private OutboundMessageTaskDefinition ReadOutboundMessageTaskDefinition(XmlReader reader)
        {
            var result = new OutboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // ConnectionAttempts falls back to
                // OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS and, on the next line,
                // WaitForResponse falls back to true. The remaining flags use TryParseBool without
                // a fallback.
                result.ConnectionAttempts = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS], OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS);
                result.WaitForResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true);
                result.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                result.UseFile = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_FILE]);
                result.ConfigurationSpecificationId = reader[XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID];
                // SegmentDelimiter is parsed as an EndOfLineDelimiterType, so a missing or
                // unrecognized value gives N.
                result.SegmentDelimiter = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], EndOfLineDelimiterType.N);
                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                result.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
                result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
                result.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);

                reader.ReadStartElement();

                if (isEmpty == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PACKET)
                        {
                            // Packet text is stored exactly as ReadElementString returns it,
                            // without the line-ending normalization applied to Description or
                            // Notes.
                            result.Packet = reader.ReadElementString();
                        }
                        else if (this.ReadTaskDefinitionElement(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }            
            }

            return result;
        }

        /// <summary>
        /// Reads manual tasks and also serves as the fallback for any Task whose Type is missing or
        /// not handled by ReadTaskDefinition.
        /// </summary>
        private ManualTaskDefinition ReadManualTaskDefinition(XmlReader reader)
        {
            var result = new ManualTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskDefinitionAttribute(reader, result);
                // This assignment must stay after ReadTaskDefinitionAttribute, which sets
                // ValidationType from the attribute. In this order, any ValidationType in the file
                // is overwritten with CheckList.
                result.ValidationType = ValidationType.CheckList; // avoid NotSupported implementation, we must set this value only when reading a 3.8 XML file to force (when there's no "ValidationType) the Checklist UC.

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Description is matched here before ReadTaskDefinitionElement sees it.
                        // For manual tasks it is therefore stored as read, without the
                        // carriage-return removal and Environment.NewLine replacement that the
                        // shared handler applies.
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            result.Description = reader.ReadElementString();
                        }
                        else if (this.ReadTaskDefinitionElement(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }            
            }

            return result;
        }

        /// <summary>
        /// Reads an inbound message task definition. It has no task-specific child elements, so
        /// every child either goes to ReadTaskDefinitionElement or is skipped.
        /// </summary>
        private InboundMessageTaskDefinition ReadInboundMessageTaskDefinition(XmlReader reader)
        {
            var result = new InboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskDefinitionAttribute(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
                // ListenToMessageCount falls back to 1 when absent, while the execution reader
                // passes no fallback for the same attribute.
                result.ListenToMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT], 1);
                result.ListenUntilTimeout = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
                result.ReceiverType = ReceiverType.MLLPr2; //attribute not set in XML
                result.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);
                result.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!this.ReadTaskDefinitionElement(reader, result))
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }


            return result;
        }

        /// <summary>
        /// Reads a command-line task. FilePath and Parameters are kept as raw attribute strings, so
        /// Parameters is neither split nor checked here.
        /// </summary>
        private CommandLineTaskDefinition ReadCommandLineTaskDefinition(XmlReader reader)
        {
            var result = new CommandLineTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskDefinitionAttribute(reader, result);

                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                result.Parameters = reader[XML_ATTRIBUTE_PARAMETERS];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (this.ReadTaskDefinitionElement(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads an HL7 file reader task. Filename, DirectoryPath, FilenamePattern, Username and
        /// Password are raw strings, null when their attribute is absent. Timeout is parsed with
        /// FormatUtil.TryParseInt without a fallback.
        /// </summary>
        private FileReaderTaskDefinition ReadFileReaderTaskDefinition(XmlReader reader)
        {
            var result = new FileReaderTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskDefinitionAttribute(reader, result);

                // The reader kind comes from the HL7FileReaderType attribute and falls back to
                // HL7FileReaderType.File.
                result.HL7FileReaderType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_HL7_FILE_READER_TYPE], HL7FileReaderType.File);
                result.Filename = reader[XML_ATTRIBUTE_FILENAME];
                result.DirectoryPath = reader[XML_ATTRIBUTE_DIRECTORY_PATH];
                result.UseLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                result.RecursiveSearch = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE_SEARCH]);
                result.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
                result.UseRegex = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]);
                result.Username = reader[XML_ATTRIBUTE_USERNAME];
                result.Password = reader[XML_ATTRIBUTE_PASSWORD];
                result.Timeout = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TIMEOUT]);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (this.ReadTaskDefinitionElement(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a web service task. Request and Header children are matched before the shared
        /// handler, and the remaining children go to ReadTaskDefinitionElement.
        /// </summary>
        private WebServiceTaskDefinition ReadWebServiceTaskDefinition(XmlReader reader)
        {
            var result = new WebServiceTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement for the same reason as in the other readers: a
                // self-closing element has no end tag to read.
                bool isEmpty = reader.IsEmptyElement;

                this.ReadTaskDefinitionAttribute(reader, result);

                // WebServiceType falls back to Get when the attribute is missing or does not name
                // a WebServiceType value.
                result.WebServiceType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE], WebServiceType.Get);
                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.Uri = reader[XML_ATTRIBUTE_URI];
                result.SOAPAction = reader[XML_ATTRIBUTE_SOAP_ACTION];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_REQUEST)
                        {
                            result.Request = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HEADER)
                        {
                            // Each Header element becomes one WebServiceHeader, parsed by its own
                            // ReadXml and appended in document order, so repeated headers are all
                            // kept. The loop relies on ReadXml moving past the Header element.
                            var header = new WebServiceHeader();
                            header.ReadXml(reader);
                            result.Headers.Add(header);
                        }
                        else if (this.ReadTaskDefinitionElement(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Fills the attributes that every task definition shares. It must run while the reader is
        /// still on the start tag, before ReadStartElement. Called afterwards, the indexer would no
        /// longer see the task's attributes.
        /// </summary>
        private void ReadTaskDefinitionAttribute(XmlReader reader, BaseTaskDefinition result)
        {
            result.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
            result.Name = reader[XML_ATTRIBUTE_NAME];
            result.MinWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
            result.MaxWaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
            result.MinWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
            result.MaxWaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
            // ValidationType falls back to ValidationType.Default. ReadManualTaskDefinition
            // overwrites this value afterwards.
            result.ValidationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            // ExpectedMessageCount falls back to -1 rather than 0, so an absent attribute can be
            // told apart from an explicit 0.
            result.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
        }

        /// <summary>
        /// Shared child-element handler for task definitions. It returns true when it has consumed
        /// the element and false when it has not touched it, in which case the caller must Skip. A
        /// branch that returned true without reading its element would make the caller's loop meet
        /// the same element forever.
        /// </summary>
        private bool ReadTaskDefinitionElement(XmlReader reader, BaseTaskDefinition result)
        {
            if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
            {
                result.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
            }
            else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
            {
                result.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
            }
            else if (reader.LocalName == XML_ELEMENT_NOTES)
            {
                result.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
            }
            else if (reader.LocalName == XML_ELEMENT_FILE)
            {
                var filename = reader.ReadElementString();
                result.Documents.Add(new ScenarioSuiteDocument(filename));
            }
            else if (reader.LocalName == XML_ELEMENT_VALIDATION)
            {
                // ReadValidation consumes the Validation element itself. This early return gives
                // the same result as falling through to the final return true.
                result.Validations.Add(this.ReadValidation(reader));
                return true; //element supported, don't skip it
            }
            else if (reader.LocalName == XML_ELEMENT_TASK_EXECUTION)
            {
                // A TaskExecution nested in a task definition is dispatched on its own Type
                // attribute through ReadTaskExecution and added to this task's TaskExecutions.
                result.TaskExecutions.Add(this.ReadTaskExecution(reader));
            }
            else
            {
                return false; //element not supported
            }

            return true;
        }

        /// <summary>
        /// Reads one recorded run of an outbound message task. The attributes shared by every task
        /// execution are read first by ReadTaskExecutionAttributes, then the outbound-specific
        /// ones, all before ReadStartElement.
        /// </summary>
        private OutboundMessageTaskExecution ReadOutboundMessageTaskExecution(XmlReader reader)
        {
            var result = new OutboundMessageTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                // ConnectionAttempts is parsed without the DEFAULT_CONNECTION_ATTEMPTS fallback
                // the definition reader uses. An execution without the attribute therefore gets
                // whatever TryParseInt returns for a missing value.
                result.ConnectionAttempts = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_CONNECTION_ATTEMPTS]);
                result.WaitForResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true);
                result.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
                result.SegmentDelimiter = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SEGMENT_DELIMITER], EndOfLineDelimiterType.N);            
                result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
                result.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_OUTBOUND_MESSAGE)
                        {
                            // The OutboundMessage child's text is stored exactly as read, with no
                            // line-ending change.
                            result.OutboundMessage = reader.ReadElementString();
                        }
                        else if (this.ReadTaskExecutionElements(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }              
            }

            return result;
        }

        /// <summary>
        /// Reads one recorded run of an inbound message task; ReturnedMessage is its only
        /// inbound-specific child.
        /// </summary>
        private InboundMessageTaskExecution ReadInboundMessageTaskExecution(XmlReader reader)
        {
            var result = new InboundMessageTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.PurgePendingMessages = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);
                // ListenToMessageCount has no fallback here, whereas the definition reader falls
                // back to 1.
                result.ListenToMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT]);
                result.ListenUntilTimeout = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
                result.ReceiverType = ReceiverType.MLLPr2; //attribute not set in XML
                result.LogsFilePath = reader[XML_ATTRIBUTE_LOGS_FILE_PATH];
                result.LogsFileAppend = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOGS_FILE_APPEND]);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_RETURNED_MESSAGE)
                        {
                            result.ReturnedMessage = reader.ReadElementString();
                        }
                        else if (this.ReadTaskExecutionElements(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one recorded run of an SQL query task, including the connection details and the
        /// query result.
        /// </summary>
        private SQLQueryTaskExecution ReadSQLQueryTaskExecution(XmlReader reader)
        {
            var result = new SQLQueryTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskExecutionAttributes(reader, result);

                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
                // DatabaseType is parsed case-insensitively, so mssql and MSSQL both match MsSQL.
                // A missing or unknown value also gives MsSQL.
                result.DatabaseType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_DATABASE_TYPE], DatabaseType.MsSQL);
                result.ConnectionString = reader[XML_ATTRIBUTE_CONNECTION_STRING];

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                        {
                            result.SQLQuery = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_QUERY_RESULT)
                        {
                            // A fresh CxDataSet is created for each QueryResult element and fills
                            // itself through ReadXml, so a second QueryResult element replaces the
                            // first. The loop relies on ReadXml leaving the reader after the
                            // element.
                            result.QueryResult = new CxDataSet();
                            result.QueryResult.ReadXml(reader);
                        }
                        else if (this.ReadTaskExecutionElements(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one recorded run of a command-line task. It has no task-specific children, so
        /// every child goes to ReadTaskExecutionElements or is skipped.
        /// </summary>
        private CommandLineTaskExecution ReadCommandLineTaskExecution(XmlReader reader)
        {
            var result = new CommandLineTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskExecutionAttributes(reader, result);

                result.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                result.Parameters = reader[XML_ATTRIBUTE_PARAMETERS];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (this.ReadTaskExecutionElements(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one recorded run of an HL7 file reader task.
        /// </summary>
        private FileReaderTaskExecution ReadFileReaderTaskExecution(XmlReader reader)
        {
            var result = new FileReaderTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskExecutionAttributes(reader, result);

                // The execution reads the reader kind from the FileReaderType attribute, while the
                // definition reader uses HL7FileReaderType. Both fall back to
                // HL7FileReaderType.File.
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
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (this.ReadTaskExecutionElements(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one recorded run of a web service task. Request and Header children are handled as
        /// in ReadWebServiceTaskDefinition, and all other children go to ReadTaskExecutionElements.
        /// </summary>
        private WebServiceTaskExecution ReadWebServiceTaskExecution(XmlReader reader)
        {
            var result = new WebServiceTaskExecution(string.Empty);

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                this.ReadTaskExecutionAttributes(reader, result);

                result.WebServiceType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_WEB_SERVICE_TYPE], WebServiceType.Get);
                result.UseDefaultConnection = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
                result.NetworkConnectionId = reader[XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
                result.Uri = reader[XML_ATTRIBUTE_URI];
                result.SOAPAction = reader[XML_ATTRIBUTE_SOAP_ACTION];

                reader.ReadStartElement();
                if (!isEmpty)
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
                        else if (this.ReadTaskExecutionElements(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads manual task runs and also serves as the fallback for any TaskExecution whose Type
        /// is missing or not listed in ReadTaskExecution. Instruction is its only specific child.
        /// </summary>
        private ManualTaskExecution ReadManualTaskExecution(XmlReader reader)
        {
            var result = new ManualTaskExecution();

            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadTaskExecutionAttributes(reader, result);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_INSTRUCTION)
                        {
                            result.Instruction = reader.ReadElementString();
                        }
                        else if (this.ReadTaskExecutionElements(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Fills the attributes that every task execution shares. Like ReadTaskDefinitionAttribute,
        /// it must run before ReadStartElement. The fallbacks match the other readers: NotStarted
        /// for Verdict, Default for ValidationType and -1 for ExpectedMessageCount.
        /// </summary>
        private void ReadTaskExecutionAttributes(XmlReader reader, BaseTaskExecution result)
        {
            result.ParentId = reader[XML_ATTRIBUTE_PARENT_ID];
            result.WaitBeforeStart = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_BEFORE_START]);
            result.WaitAfterEnd = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_WAIT_AFTER_END]);
            result.StartTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_START_TIME]);
            result.EndTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_END_TIME]);
            result.Verdict = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);          
            result.ValidationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default);
            result.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
            result.ExpectedMessageCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
        }

        /// <summary>
        /// Shared child handler for task executions, with the same contract as
        /// ReadTaskDefinitionElement: true once the element has been consumed, false when the
        /// caller must skip it. It knows only Error, Result and Validation, so any other child of
        /// an execution that the specific reader does not match is skipped.
        /// </summary>
        private bool ReadTaskExecutionElements(XmlReader reader, BaseTaskExecution result)
        {
            if (reader.LocalName == XML_ELEMENT_ERROR)
            {
                result.Error = reader.ReadElementString();
                return true; //element supported, don't skip it
            }
            else if (reader.LocalName == XML_ELEMENT_RESULT)
            {
                // Result is stored as plain text exactly as read, alongside Error.
                result.Result = reader.ReadElementString();
                return true; //element supported, don't skip it
            }
            else if (reader.LocalName == XML_ELEMENT_VALIDATION)
            {
                result.Validations.Add(this.ReadValidation(reader));
                return true; //element supported, don't skip it
            }

            return false; //element not supported
        }

        #endregion Underlying Methods
        #region Validations
        /// <summary>
        /// Builds a BasicValidation, used for ValidationType.Default and every type not handled by
        /// ReadValidation's other cases. Key and Value are raw strings, and Operator falls back to
        /// ValidationOperationType.MustContain.
        /// </summary>
        private BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            BasicValidation result = new BasicValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadValidationAttribute(reader, result);

                result.Key = reader[XML_ATTRIBUTE_KEY];
                result.Operator = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR], ValidationOperationType.MustContain);
                result.Value = reader[XML_ATTRIBUTE_VALUE];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (this.ReadValidationElement(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a DataSet validation that filters on one ColumnName. IsType, OperationType and
        /// OperatorType fall back to Is, Like and And. The parenthesis attributes are kept as raw
        /// strings, so they are neither counted nor matched here.
        /// </summary>
        private DataSetValidation ReadDataSetValidation(XmlReader reader)
        {
            DataSetValidation result = new DataSetValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadValidationAttribute(reader, result);

                result.ColumnName = reader[XML_ATTRIBUTE_COLUMN_NAME];
                result.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                result.OperationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Like);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                result.OperatorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
                result.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                result.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (this.ReadValidationElement(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads an HL7 validation that addresses a value by Segment plus Field, FieldRepetition,
        /// Component and SubComponent numbers. The numbers go through FormatUtil.TryParseInt
        /// without a fallback, and the filter attributes use the same fallbacks as the DataSet and
        /// XML readers.
        /// </summary>
        private HL7Validation ReadHL7Validation(XmlReader reader)
        {
            HL7Validation result = new HL7Validation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadValidationAttribute(reader, result);

                result.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                result.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD]);
                result.FieldRepetition = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD_REPETITION]);
                result.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT]);
                result.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT]);
                result.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                result.OperationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Like);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                result.OperatorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
                result.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                result.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (this.ReadValidationElement(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads an XML validation. The XPath attribute is kept as raw text and is not compiled or
        /// checked while reading.
        /// </summary>
        private XMLValidation ReadXMLValidation(XmlReader reader)
        {
            XMLValidation result = new XMLValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadValidationAttribute(reader, result);

                result.XPath = reader[XML_ATTRIBUTE_XPATH];
                result.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                result.OperationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Like);
                result.RightCriteria = reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
                result.OperatorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
                result.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                result.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (this.ReadValidationElement(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a message comparison validation, whose expected message may come from an
        /// attribute, a child element, or both.
        /// </summary>
        private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            MessageComparisonValidation result = new MessageComparisonValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadValidationAttribute(reader, result);

                // The attribute value is only a starting point, because an ExpectedMessage child
                // read later replaces it. For <Validation
                // ExpectedMessage="A"><ExpectedMessage>B</ExpectedMessage></Validation> the result
                // holds B. With no child it holds A, and with neither it holds null.
                result.ExpectedMessage = reader[XML_ATTRIBUTE_EXPECTED_MESSAGE];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_MESSAGE)
                        {
                            result.ExpectedMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER)
                        {
                            // A new filter is created for each element and parsed by its own
                            // ReadXml, so a repeated element replaces the earlier filter. The loop
                            // relies on that call moving past the element.
                            result.HL7MessageComparisonFilter = new HL7MessageComparisonFilter();
                            result.HL7MessageComparisonFilter.ReadXml(reader);
                        }
                        else if (this.ReadValidationElement(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a message conformance validation, which has no attribute besides Enabled and no
        /// children of its own, so every child element is skipped.
        /// </summary>
        private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            MessageConformanceValidation result = new MessageConformanceValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement; // here reader is currently on the first child element and then we know it 

                this.ReadValidationAttribute(reader, result);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (this.ReadValidationElement(reader, result) == false)
                        {
                            reader.Skip(); //skip element not supported
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the one attribute common to every validation. Enabled uses TryParseBool without a
        /// fallback, so a validation without the attribute gets whatever that method returns for
        /// null.
        /// </summary>
        private void ReadValidationAttribute(System.Xml.XmlReader reader, Validation validation)
        {
            validation.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
        }

        /// <summary>
        /// Returns false for every element, so each validation child not matched by the specific
        /// reader is skipped by its caller.
        /// </summary>
        private bool ReadValidationElement(System.Xml.XmlReader reader, Validation validation)
        {
            return false; //element not supported
        }

        #endregion Validations
    }
}
