/*
 * Parses a scenario-suite XML document into a tree of definition objects. The levels are suite,
 * scenarios, actions, tasks and validations, and each is read by its own method, which recurses
 * into the next level. Every element reader keeps the same cursor discipline: read the attributes
 * while on the start tag, consume it, loop over child elements by LocalName while skipping unknown
 * ones, then consume the end tag. Recorded run results come from the Verdict, LastExecutionTime
 * and LastExecutionError attributes. They are rebuilt bottom-up into execution objects whose
 * ParentId links each level to the one above. Reading can also add database and network
 * connections named in the file to ApplicationContext.Instance.CommonSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Implements IScenarioSuiteReader for one layout of the suite file. The definition readers
    /// chain suite to scenario to action to task. ReadScenarioSuiteExecution,
    /// ReadScenarioExecution, ReadActionExecution, ReadTaskExecution and ReadScenarioSuiteDocument
    /// return new objects without reading anything.
    /// </summary>
    public class ScenarioSuiteReader_v3_0 : IScenarioSuiteReader
    {
        #region Field
        //Attribute
        public const string XML_ATTRIBUTE_ID = "Id";
        /// <summary>
        /// Attribute and element names are matched exactly and case-sensitively, through the
        /// reader's attribute indexer and through == comparisons against LocalName.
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
        public const string XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW = "InstanciateGeneratedParameterValuesNow";
        //Task
        public const string XML_ATTRIBUTE_VERDICT = "Verdict";
        public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";
        public const string XML_ATTRIBUTE_LIBRARY_FILE_PATH = "LibraryFilePath";
        public const string XML_ATTRIBUTE_HOST = "Host";
        public const string XML_ATTRIBUTE_PORT = "Port";
        public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
        public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string XML_ATTRIBUTE_USE_XML_FORMAT = "UseXmlFormat";
        public const string XML_ATTRIBUTE_USE_FILE = "UseFile";
        public const string XML_ATTRIBUTE_CONNECTION_TIMEOUT = "ConnectionTimeout";
        public const string XML_ATTRIBUTE_SPECIFICATION_ID = "SpecificationId";
        public const string XML_ATTRIBUTE_PARAMETERS = "Parameters";
        //Validation
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_VALIDATION_TYPE = "ValidationType";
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
        public const string XML_ATTRIBUTE_CRITERIA = "Criteria";
        public const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        public const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        public const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";

        //Element
        public const string XML_ELEMENT_SCENARIO = "Scenario";
        public const string XML_ELEMENT_ACTION = "Action";
        public const string XML_ELEMENT_TASK = "Task";
        public const string XML_ELEMENT_OUTBOUND_PACKET = "OutboundPacket";
        public const string XML_ELEMENT_QUERY = "Query";
        public const string XML_ELEMENT_MANUAL_TASK = "ManualTask";
        public const string XML_ELEMENT_INBOUND_PACKET = "InboundPacket";
        public const string XML_ELEMENT_COMMAND_LINE_TASK = "CommandLineTask";
        public const string XML_ELEMENT_VARIABLE = "Variable";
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
        #endregion

        #region IScenarioSuiteReader Members

        /// <summary>
        /// Expects the reader to be already positioned on the suite start tag, because it checks
        /// NodeType instead of calling MoveToContent. On any other node it returns an empty
        /// ScenarioSuiteDefinition and leaves the reader where it was.
        /// </summary>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            var scenarioSuitDefinition = new ScenarioSuiteDefinition();

            if (reader.NodeType == XmlNodeType.Element)
            {
                // Captured before ReadStartElement because on a self-closing tag that call
                // consumes the whole element. Calling ReadEndElement afterwards would then consume
                // the next end tag, which belongs to the parent, or throw if none is there.
                var isEmptyElement = reader.IsEmptyElement;
                // Id is parsed as an int while Name is kept as raw attribute text, null when the
                // attribute is absent.
                scenarioSuitDefinition.Id = reader[XML_ATTRIBUTE_ID].TryParseInt();
                scenarioSuitDefinition.Name = reader[XML_ATTRIBUTE_NAME];
                // Wait values are parsed as double and then cast to int, which truncates toward
                // zero: a value parsed as 2.9 is stored as 2, and -1.5 as -1.
                scenarioSuitDefinition.MinWaitBeforeStart = (int)reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START].TryParseDouble();
                scenarioSuitDefinition.MaxWaitBeforeStart = (int)reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START].TryParseDouble();
                scenarioSuitDefinition.MinWaitAfterEnd = (int)reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END].TryParseDouble();
                scenarioSuitDefinition.MaxWaitAfterEnd = (int)reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END].TryParseDouble();
                scenarioSuitDefinition.InstanciateGeneratedParameterValuesNow = reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW].TryParseBool();
                // Time and error stay in locals rather than on the suite, because they are copied
                // into each ScenarioSuiteExecution built in the loop below.
                var executionTime = reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME].TryParseDateTime();
                var error = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                // All attributes must be read before this call, since it moves the reader off the
                // start tag and the indexer no longer sees them.
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace, comments and processing instructions, so the
                    // loop runs once per child element and ends at the suite's end tag. Each
                    // branch must move the reader past the element it handles, or the same element
                    // would be seen again. Description, RelatedStories and Notes text drops every
                    // \r and then turns each \n into Environment.NewLine, so "a\r\nb" and "a\nb"
                    // both become a, NewLine, b.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        //Read description
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                            scenarioSuitDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                       
                        //Read requirements
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                            scenarioSuitDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);

                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                            scenarioSuitDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);


                        //Read scenario
                        else if (reader.LocalName == XML_ELEMENT_SCENARIO)
                        {
                            // ReadScenarioDefinition consumes the whole Scenario element, so the
                            // loop continues at the next sibling.
                            var scenarioDefinition = ReadScenarioDefinition(reader);
                            scenarioSuitDefinition.Scenarios.Add(scenarioDefinition);

                            if (scenarioDefinition.ContainsScenarioExecution)
                            {
                                // One suite execution is created per scenario that carries
                                // execution data, and each is stamped with the suite's own time
                                // and error. A suite with three executed scenarios therefore gets
                                // three ScenarioSuiteExecution entries sharing the same time and
                                // error.
                                var scenarioSuiteExecution = new ScenarioSuiteExecution
                                                                 {
                                                                     StartTime = executionTime,
                                                                     Error = error,
                                                                 };

                                // Re-parents the scenario's executions to the Id the new suite
                                // execution holds right after construction, since nothing here
                                // assigns that Id.
                                scenarioDefinition.ScenarioExecutions.ForEach(delegate(ScenarioExecution entry)
                                                                                  {
                                                                                      entry.ParentId = scenarioSuiteExecution.Id;
                                                                                  });
                                scenarioSuitDefinition.ScenarioSuiteExecutions.Add(scenarioSuiteExecution);

                                // Runs after the execution has been added to the suite, with the
                                // whole suite definition passed in alongside it.
                                ScenarioSuiteExecution.SetVerdictAndError(scenarioSuitDefinition, scenarioSuiteExecution);
                            }
                        }

                        //Read variable
                        else if (reader.LocalName == XML_ELEMENT_VARIABLE)
                        {
                            // Each Variable element becomes its own Generator holding exactly one
                            // variable, named by the element's Name attribute.
                            var generator = new Generator { Name = reader[XML_ATTRIBUTE_NAME] };
                            string prefixVariable = reader["PrefixVariable"];
                            // PrefixVariable wins over Prefix whenever it is non-empty; the suffix
                            // follows the same rule with SuffixVariable and Suffix.
                            string prefix = !string.IsNullOrEmpty(prefixVariable) ? prefixVariable : reader["Prefix"];
                            string suffixVariable = reader["SuffixVariable"];
                            string suffix = !string.IsNullOrEmpty(suffixVariable) ? suffixVariable : reader["Suffix"];
                            // {{0}} yields a literal {0} placeholder and null parts interpolate as
                            // empty text. Prefix "PID-" with no suffix gives "PID-{0}", while no
                            // prefix and no suffix gives "{0}", and in that case Format is left
                            // unset.
                            var format = $"{prefix}{{0}}{suffix}";
                            if (format != "{0}")
                                generator.Format = format;
                            // Called only after the prefix and suffix attributes are read, while
                            // the reader still sits on the Variable start tag.
                            var variable = GeneratorReaderUtil.ReadVariable(reader);
                            generator.Variables.Add(variable);
                            scenarioSuitDefinition.Generators.Add(generator);

                        }

                        //Read DB connection
                        else if (reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            var databaseConnection = new DatabaseConnection();
                            databaseConnection.ReadXml(reader);
                            // The connection is registered in the shared CommonSettings only when
                            // no existing entry has the same Name. A null DatabaseConnections list
                            // counts as no match, so the connection is added. The comparison is
                            // case-sensitive, so "Main" and "main" become two entries.
                            if (!(ApplicationContext.Instance.CommonSettings.DatabaseConnections?.Any(p => p.Name == databaseConnection.Name) ?? false))
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(databaseConnection.Name, databaseConnection.DatabaseType, databaseConnection.ConnectionString);
                            // One extra Read advances past the node where ReadXml leaves the
                            // reader, before the loop looks for the next child.
                            reader.Read();
                        }

                        //Read unknown element
                        else
                        {
                            // Skip moves past the unknown element and all its descendants, keeping
                            // the loop in step with sibling elements.
                            reader.Skip();
                        }
                    }

                    // Consumes the suite's end tag, leaving the reader on whatever follows the
                    // suite element.
                    reader.ReadEndElement();
                }

                if (scenarioSuitDefinition.ContainsScenario)
                {
                    // Sequence is renumbered from 0 in document order after all children are read.
                    // Scenarios appearing as A, B, C get Sequence 0, 1, 2 whatever their Id values
                    // are.
                    for (int i = 0; i < scenarioSuitDefinition.Scenarios.Count; i++)
                    {
                        scenarioSuitDefinition.Scenarios[i].Sequence = i;
                    }
                }
            }

            return scenarioSuitDefinition;
        }

        /// <summary>
        /// Returns a new ScenarioSuiteExecution without reading or moving the reader; suite
        /// executions are built inside ReadScenarioSuiteDefinition instead, so callers must not
        /// rely on this to consume an element.
        /// </summary>
        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            return new ScenarioSuiteExecution();
        }

        /// <summary>
        /// Calls MoveToContent first, so it may be handed a reader sitting on whitespace before the
        /// Scenario start tag. If the content node is not an element, an empty definition is
        /// returned and nothing is consumed.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            var scenarioDefinition = new ScenarioDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                scenarioDefinition.Id = reader[XML_ATTRIBUTE_ID].TryParseInt();
                scenarioDefinition.Name = reader[XML_ATTRIBUTE_NAME];
                // LoopQuantity is stored as raw attribute text without parsing, while
                // PercentToExecute is parsed as an int.
                scenarioDefinition.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                scenarioDefinition.PercentToExecute = reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE].TryParseInt();
                scenarioDefinition.MinWaitBeforeStart = (int)reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START].TryParseDouble();
                scenarioDefinition.MaxWaitBeforeStart = (int)reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START].TryParseDouble();
                scenarioDefinition.MinWaitAfterEnd = (int)reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END].TryParseDouble();
                scenarioDefinition.MaxWaitAfterEnd = (int)reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END].TryParseDouble();
                scenarioDefinition.InstanciateGeneratedParameterValuesNow = reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW].TryParseBool();
                var executionTime = reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME].TryParseDateTime();
                var error = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                // Same ordering rule as at suite level: attributes and the empty-element flag are
                // taken before the start tag is consumed.
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        //Read description
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                            scenarioDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);

                        //Read requirements
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                            scenarioDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);

                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                            scenarioDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);


                        //Read action
                        else if (reader.LocalName == XML_ELEMENT_ACTION)
                        {
                            var actionDefinition = ReadActionDefinition(reader);
                            scenarioDefinition.Actions.Add(actionDefinition);

                            if (actionDefinition.ContainsActionExecution)
                            {
                                // Mirrors the suite level. Each action with recorded executions
                                // gets its own ScenarioExecution, stamped with the scenario's time
                                // and error, and that action's executions are re-parented to it.
                                var scenarioExecution = new ScenarioExecution
                                {
                                    StartTime = executionTime,
                                    Error = error,
                                };

                                actionDefinition.ActionExecutions.ForEach(delegate(ActionExecution entry)
                                                                              {
                                                                                  entry.ParentId = scenarioExecution.Id;
                                                                              });
                                scenarioDefinition.ScenarioExecutions.Add(scenarioExecution);

                                // Runs after the execution is added, so the scenario definition
                                // passed in already contains it.
                                ScenarioExecution.SetVerdictAndError(scenarioDefinition, scenarioExecution);
                            }
                        }

                        //Read unknown element
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the Scenario end tag so the calling suite loop resumes at the next
                    // sibling.
                    reader.ReadEndElement();
                }
                if (scenarioDefinition.ContainsAction)
                {
                    // Actions are numbered 0 to n-1 in file order, overwriting any earlier
                    // Sequence values.
                    for (int i = 0; i < scenarioDefinition.Actions.Count; i++)
                    {
                        scenarioDefinition.Actions[i].Sequence = i;
                    }
                }
            }

            return scenarioDefinition;
        }

        /// <summary>
        /// Returns a ScenarioExecution built with an empty string and leaves the reader untouched.
        /// </summary>
        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            return new ScenarioExecution(string.Empty);
        }

        /// <summary>
        /// Reads one Action element with the same attribute, child-loop and Sequence pattern as
        /// ReadScenarioDefinition; Task is the only child that builds objects.
        /// </summary>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            var actionDefinition = new ActionDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                actionDefinition.Id = reader[XML_ATTRIBUTE_ID].TryParseInt();
                actionDefinition.Name = reader[XML_ATTRIBUTE_NAME];
                actionDefinition.LoopQuantity = reader[XML_ATTRIBUTE_LOOP_QUANTITY];
                actionDefinition.PercentToExecute = reader[XML_ATTRIBUTE_PERCENT_TO_EXECUTE].TryParseInt();
                actionDefinition.MinWaitBeforeStart = (int)reader[XML_ATTRIBUTE_MIN_WAIT_BEFORE_START].TryParseDouble();
                actionDefinition.MaxWaitBeforeStart = (int)reader[XML_ATTRIBUTE_MAX_WAIT_BEFORE_START].TryParseDouble();
                actionDefinition.MinWaitAfterEnd = (int)reader[XML_ATTRIBUTE_MIN_WAIT_AFTER_END].TryParseDouble();
                actionDefinition.MaxWaitAfterEnd = (int)reader[XML_ATTRIBUTE_MAX_WAIT_AFTER_END].TryParseDouble();
                actionDefinition.InstanciateGeneratedParameterValuesNow = reader[XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW].TryParseBool();
                var executionTime = reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME].TryParseDateTime();
                var error = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        //Read description
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                            actionDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);

                        //Read requirements
                        else if (reader.LocalName == XML_ELEMENT_RELATED_STORIES)
                            actionDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);

                        else if (reader.LocalName == XML_ELEMENT_NOTES)
                            actionDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);

                        //Read task
                        else if (reader.LocalName == XML_ELEMENT_TASK)
                        {
                            // Each Task child is added to Tasks in document order, and the
                            // position in that list becomes its Sequence after the loop.
                            var taskDefinition = ReadTaskDefinition(reader);
                            actionDefinition.Tasks.Add(taskDefinition);

                            if (taskDefinition.ContainsTaskExecution)
                            {
                                // An ActionExecution is created for each task that has recorded
                                // executions, carrying the action's time and error.
                                var actionExecution = new ActionExecution
                                                          {
                                                              StartTime = executionTime,
                                                              Error = error,
                                                          };

                                // Task executions are re-parented to the action execution's Id,
                                // linking them the same way as the scenario and suite levels.
                                taskDefinition.TaskExecutions.ForEach(delegate(BaseTaskExecution entry)
                                                                          {
                                                                              entry.ParentId = actionExecution.Id;
                                                                          });
                                actionDefinition.ActionExecutions.Add(actionExecution);

                                ActionExecution.SetVerdictAndError(actionDefinition, actionExecution);
                            }
                        }
                        //Read unknown element
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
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
        /// Returns an ActionExecution built with an empty string; the reader is neither read nor
        /// moved.
        /// </summary>
        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            return new ActionExecution(string.Empty);
        }

        /// <summary>
        /// Task is a wrapper: its attributes hold Id, Name and the last run's time and error, while
        /// the concrete task type comes from whichever task child appears. If several task children
        /// appear, each assignment replaces the previous one, so the last wins. If none appears, or
        /// the reader is not on an element, null is returned.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            BaseTaskDefinition taskDefinition = null;

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                // Id and Name are held in locals until the loop ends, because the concrete task
                // object only exists once its child element has been read.
                var parendId = reader[XML_ATTRIBUTE_ID].TryParseInt();
                var name = reader[XML_ATTRIBUTE_NAME];
                var status = reader[XML_ATTRIBUTE_STATUS].TryParse<ExecutionStatus>(ExecutionStatus.NotStarted);
                var executionTime = reader[XML_ATTRIBUTE_LAST_EXECUTION_TIME].TryParseDateTime();
                var error = reader[XML_ATTRIBUTE_LAST_EXECUTION_ERROR];
                // Validation children are collected in document order and may appear before or
                // after the task child.
                var validations = new List<Validation>();

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        //Read query
                        if (reader.LocalName == XML_ELEMENT_QUERY)
                            taskDefinition = ReadQuery(reader);

                        //Read outbound packet
                        else if (reader.LocalName == XML_ELEMENT_OUTBOUND_PACKET)
                            taskDefinition = ReadOutboundPacket(reader);

                        //Read manual task
                        else if (reader.LocalName == XML_ELEMENT_MANUAL_TASK)
                            taskDefinition = ReadManualTask(reader);

                        //Read inbound packet
                        else if (reader.LocalName == XML_ELEMENT_INBOUND_PACKET)
                            taskDefinition = ReadInboundPacket(reader);

                        //Read command line task
                        else if (reader.LocalName == XML_ELEMENT_COMMAND_LINE_TASK)
                            taskDefinition = ReadCommandLineTask(reader);

                        //Read validation
                        else if (reader.LocalName == XML_ELEMENT_VALIDATION)
                            validations.Add(ReadValidation(reader));

                        //Read unknown element
                        else
                        {
                            // Unrecognized children, including any extra wrapper content, are
                            // skipped with their whole subtree.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                if (taskDefinition != null)
                {
                    // Wrapper attributes are copied onto the concrete task after the loop; none of
                    // the child readers set Id or Name, so nothing they read is overwritten.
                    taskDefinition.Id = parendId;
                    taskDefinition.Name = name;
                    // An empty list is stored as null, so a task without Validation children ends
                    // with Validations equal to null rather than an empty list.
                    taskDefinition.Validations = validations.Count > 0 ? validations : null;
                    if (taskDefinition.ContainsTaskExecution)
                    {
                        // Only the first execution receives the time and error. The child readers
                        // add at most one execution, and only when their Verdict attribute gives
                        // something other than NotStarted.
                        taskDefinition.TaskExecutions[0].StartTime = executionTime;
                        taskDefinition.TaskExecutions[0].Error = error;
                    }
                }
            }

            return taskDefinition;
        }

        /// <summary>
        /// Returns a ManualTaskExecution built with an empty string regardless of input and does
        /// not read from the reader.
        /// </summary>
        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            return new ManualTaskExecution(string.Empty);
        }

        /// <summary>
        /// Reads ValidationType straight from the current node without MoveToContent, so the reader
        /// must already be on the Validation start tag, as it is when called from
        /// ReadTaskDefinition's loop. The value "Default" maps to MessageComparison, which is also
        /// the fallback passed to TryParse.
        /// </summary>
        public Validation ReadValidation(XmlReader reader)
        {
            // Handle older version default value
            var validationType = reader[XML_ATTRIBUTE_VALIDATION_TYPE] == "Default"
                                     ? ValidationType.MessageComparison
                                     : reader[XML_ATTRIBUTE_VALIDATION_TYPE].TryParse<ValidationType>(
                                         ValidationType.MessageComparison);
            // HL7, MessageComparison and MessageConformance have dedicated readers. Any other
            // ValidationType value, such as CheckList, goes to ReadDefaultValidation and produces
            // a BasicValidation.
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

        /// <summary>
        /// Returns an empty ScenarioSuiteDocument and leaves the reader untouched.
        /// </summary>
        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            return new ScenarioSuiteDocument();
        }

        #endregion

        #region Method Private

        /// <summary>
        /// Reads the Query child of a Task into an SQLQueryTaskDefinition. Only the SQLQuery child
        /// element is used, and a recorded verdict yields exactly one SQLQueryTaskExecution.
        /// </summary>
        private SQLQueryTaskDefinition ReadQuery(XmlReader reader)
        {
            var query = new SQLQueryTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                query.UseDefaultConnection = reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool();
                query.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
                // NotStarted is the fallback and also serves as the marker for no recorded run, so
                // an explicit Verdict="NotStarted" creates no execution either.
                var verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse<ExecutionStatus>(ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The SQL text passes through SurroundVariableWithQuotes on
                        // ScenarioSuiteReader_v3_4 before it is stored; a repeated SQLQuery
                        // element replaces the earlier text.
                        if (reader.LocalName == XML_ELEMENT_SQL_QUERY)
                            query.SQLQuery = ScenarioSuiteReader_v3_4.SurroundVariableWithQuotes(reader.ReadElementString());
                        //Read unknown element
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                if (verdict != ExecutionStatus.NotStarted)
                    query.TaskExecutions.Add(new SQLQueryTaskExecution {Verdict = verdict});
            }

            return query;
        }

        /// <summary>
        /// Reads the OutboundPacket child of a Task. The target is either the default connection or
        /// a network connection looked up or created in the shared settings.
        /// </summary>
        private OutboundMessageTaskDefinition ReadOutboundPacket(XmlReader reader)
        {
            var outboundPacket = new OutboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                var host = reader[XML_ATTRIBUTE_HOST];
                var port = reader[XML_ATTRIBUTE_PORT].TryParseInt();
                var connectionTimeout = reader[XML_ATTRIBUTE_CONNECTION_TIMEOUT].TryParseDouble();
                // A non-empty UseDefaultConnection attribute decides the value. Otherwise the
                // default connection is used only when Host is empty and Port parses to 0.
                // Host="lab" with Port="2575" gives false, while an empty Host with Port="0" gives
                // true.
                outboundPacket.UseDefaultConnection = !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION])
                                                          ? reader[XML_ATTRIBUTE_USE_DEFAULT_CONNECTION].TryParseBool()
                                                          : string.IsNullOrEmpty(host) && port == 0;
                // Off the default, CreateNetworkConnectionIfNotExists may add an entry to the
                // shared CommonSettings, and only its Id is kept on the task. An explicit
                // UseDefaultConnection="false" reaches this call even when Host is empty.
                if (!outboundPacket.UseDefaultConnection)
                    outboundPacket.NetworkConnectionId =
                        ApplicationContext.Instance.CommonSettings.CreateNetworkConnectionIfNotExists(host, port,
                                                                                                      connectionTimeout).
                            Id;

                outboundPacket.UseXmlFormat = reader[XML_ATTRIBUTE_USE_XML_FORMAT].TryParseBool();
                outboundPacket.UseFile = reader[XML_ATTRIBUTE_USE_FILE].TryParseBool();
                outboundPacket.SpecificationId = reader[XML_ATTRIBUTE_SPECIFICATION_ID];
                outboundPacket.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                outboundPacket.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];

                // CallResult defaults to empty text, so the execution's Result is not null when
                // the element is missing.
                var callResult = string.Empty;
                var verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse<ExecutionStatus>(ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PACKET)
                            outboundPacket.Packet = reader.ReadElementString();
                        else if (reader.LocalName == XML_ELEMENT_CALL_RESULT)
                            callResult = reader.ReadElementString();
                        //Read unknown element
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // One OutboundMessageTaskExecution holding the verdict and the call result is
                // added, and only when a run was recorded.
                if (verdict != ExecutionStatus.NotStarted)
                    outboundPacket.TaskExecutions.Add(new OutboundMessageTaskExecution {Verdict = verdict, Result = callResult });
            }

            return outboundPacket;
        }

        private ManualTaskDefinition ReadManualTask(XmlReader reader)
        {
            // Manual tasks always get ValidationType CheckList on construction. Only Description
            // is read from the children, and it is stored without the line-ending conversion
            // applied at suite, scenario and action level.
            var manualTask = new ManualTaskDefinition {ValidationType = ValidationType.CheckList};
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                var verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse<ExecutionStatus>(ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                            manualTask.Description = reader.ReadElementString();

                        //Read unknown element
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                if (verdict != ExecutionStatus.NotStarted)
                    manualTask.TaskExecutions.Add(new ManualTaskExecution {Verdict = verdict});
            }

            return manualTask;
        }

        /// <summary>
        /// Reads the InboundPacket child of a Task. There is no UseDefaultConnection attribute
        /// here, so the default connection is inferred solely from an empty Host and Port 0.
        /// </summary>
        private InboundMessageTaskDefinition ReadInboundPacket(XmlReader reader)
        {
            var inboundMessageTaskDefinition = new InboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                var host = reader[XML_ATTRIBUTE_HOST];
                var port = reader[XML_ATTRIBUTE_PORT].TryParseInt();
                var connectionTimeout = reader[XML_ATTRIBUTE_CONNECTION_TIMEOUT].TryParseDouble();
                inboundMessageTaskDefinition.UseDefaultConnection = string.IsNullOrEmpty(host) && port == 0;
                if (!inboundMessageTaskDefinition.UseDefaultConnection)
                    inboundMessageTaskDefinition.NetworkConnectionId =
                        ApplicationContext.Instance.CommonSettings.CreateNetworkConnectionIfNotExists(host, port,
                                                                                                      connectionTimeout).
                            Id;
                // Received and returned messages default to empty text. They are used only when a
                // Verdict other than NotStarted creates an execution.
                var receivedMessage = string.Empty;
                var returnedMessage = string.Empty;
                var verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse<ExecutionStatus>(ExecutionStatus.NotStarted);
                // The receiver type is fixed to MLLPr2 on the definition and on any execution
                // created below; no attribute selects it.
                inboundMessageTaskDefinition.ReceiverType = ReceiverType.MLLPr2;

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_RECEIVED_MESSAGE)
                            receivedMessage = reader.ReadElementString();
                        else if (reader.LocalName == XML_ELEMENT_RETURNED_MESSAGE)
                            returnedMessage = reader.ReadElementString();
                        //Read unknown element
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                if (verdict != ExecutionStatus.NotStarted)
                    inboundMessageTaskDefinition.TaskExecutions.Add(new InboundMessageTaskExecution
                    {
                        Verdict = verdict,
                        Result = receivedMessage,
                        ReturnedMessage = returnedMessage,
                        ReceiverType = ReceiverType.MLLPr2
                    });
            }

            return inboundMessageTaskDefinition;
        }

        /// <summary>
        /// Reads the CommandLineTask child of a Task. FilePath and Parameters are kept as raw
        /// attribute text, and every child element is skipped.
        /// </summary>
        private CommandLineTaskDefinition ReadCommandLineTask(XmlReader reader)
        {
            var commandLineTask = new CommandLineTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                commandLineTask.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
                commandLineTask.Parameters = reader[XML_ATTRIBUTE_PARAMETERS];
                var verdict = reader[XML_ATTRIBUTE_VERDICT].TryParse<ExecutionStatus>(ExecutionStatus.NotStarted);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        //Read unknown element
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                if (verdict != ExecutionStatus.NotStarted)
                    commandLineTask.TaskExecutions.Add(new CommandLineTaskExecution {Verdict = verdict});
            }

            return commandLineTask;
        }

        /// <summary>
        /// Builds a BasicValidation for validation types without a dedicated reader, taking
        /// everything from attributes and skipping all children.
        /// </summary>
        private BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            var hL7Validation = new BasicValidation();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                hL7Validation.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool();
                // Absent Key or Value attributes, for which the indexer returns null, are stored
                // as empty strings; Operator gets MustContain as its TryParse fallback.
                hL7Validation.Key = reader[XML_ATTRIBUTE_KEY] != null ? reader[XML_ATTRIBUTE_KEY] : string.Empty;
                hL7Validation.Operator = reader[XML_ATTRIBUTE_OPERATOR].TryParse(ValidationOperationType.MustContain);
                hL7Validation.Value = reader[XML_ATTRIBUTE_VALUE] != null ? reader[XML_ATTRIBUTE_VALUE] : string.Empty;
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        //Read unknown element
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return hL7Validation;
        }

        /// <summary>
        /// The outer Validation element supplies Enabled and a Value attribute that becomes
        /// RightCriteria. Each nested HL7Validation child then writes its settings into the same
        /// object, so with two children the second overwrites the first field by field.
        /// </summary>
        private HL7Validation ReadHL7Validation(XmlReader reader)
        {
            var hL7Validation = new HL7Validation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                hL7Validation.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool();
                var rightCriteria = reader[XML_ATTRIBUTE_VALUE];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_HL7_VALIDATION)
                            ReadHL7Validation(reader, hL7Validation, rightCriteria);

                        //Read unknown element
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return hL7Validation;
        }

        /// <summary>
        /// Keeps the Value attribute as ExpectedMessage, null when absent, and skips all children.
        /// </summary>
        private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            var validation = new MessageComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                validation.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool();
                validation.ExpectedMessage = reader[XML_ATTRIBUTE_VALUE];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        //Read unknown element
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
        /// Reads only Enabled from the attributes; every child element is skipped.
        /// </summary>
        private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            var validation = new MessageConformanceValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                validation.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool();
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        //Read unknown element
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
        /// Fills a caller-owned HL7Validation from one nested HL7Validation element and consumes
        /// that element, so the outer loop continues at the next sibling.
        /// </summary>
        private void ReadHL7Validation(XmlReader reader, HL7Validation validation, string rightCriteria)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                validation.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                // Field, FieldRepetition, Component and SubComponent are each parsed separately as
                // ints from their own attributes.
                validation.Field = reader[XML_ATTRIBUTE_FIELD].TryParseInt();
                validation.FieldRepetition = reader[XML_ATTRIBUTE_FIELD_REPETITION].TryParseInt();
                validation.Component = reader[XML_ATTRIBUTE_COMPONENT].TryParseInt();
                validation.SubComponent = reader[XML_ATTRIBUTE_SUB_COMPONENT].TryParseInt();
                // IsType and OperationType are parsed with TryParse, with Is and Equals passed as
                // fallbacks.
                validation.IsType = reader[XML_ATTRIBUTE_IS_TYPE].TryParse(FilterIsType.Is);
                validation.OperationType = reader[XML_ATTRIBUTE_OPERATION_TYPE].TryParse(FilterOperationType.Equals);
                
                // RightCriteria comes from the enclosing Validation element rather than from this
                // element, so every nested child gets the same value.
                validation.RightCriteria = rightCriteria;
                // Parsed case-insensitively through EnumUtil with And as the fallback, so "and"
                // and "AND" both give And.
                validation.OperatorType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
                // Parenthesis attributes are kept as raw strings and are null when absent.
                validation.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                validation.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        //Read unknown element
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        #endregion
    }
}
