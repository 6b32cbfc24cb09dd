/*
 * Turns a scenario suite stored in the 2.3 XML layout into a ScenarioSuiteDefinition, going down
 * through suite, Scenario, Action and Task elements with one reader method per level. Each method
 * reads its attributes from the start tag, then walks its children in a loop and skips names it
 * does not know. A stored Verdict becomes an execution object on its task, and each enclosing
 * level wraps it in its own execution, linked through ParentId and stamped with that level's
 * LastExecutionTime and LastExecutionError. Variable elements become one-variable generators, and
 * database and network connections are registered in the shared ApplicationContext settings while
 * reading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Holds no fields, so each call works only on the reader it is given and on
    /// ApplicationContext.Instance.CommonSettings. A definition reader expects the reader on its
    /// start element. It returns with the reader on that element's closing tag, or still on the
    /// start tag when the element is empty, and each caller then issues one Read to step past. The
    /// validation readers differ: they consume their element through its end tag.
    /// </summary>
    public class ScenarioSuiteReader_v2_3 : IScenarioSuiteReader
    {
        /// <summary>
        /// Expects the reader to be on the ScenarioSuite start tag already, because unlike the
        /// lower levels it does not call MoveToContent first; any other node returns an empty
        /// definition.
        /// </summary>
        public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
        {
            var result = new ScenarioSuiteDefinition();

            if (reader.NodeType == XmlNodeType.Element && reader.LocalName.Equals("ScenarioSuite"))
            {
                result.Id = FormatUtil.TryParseInt(reader["Id"]);
                result.Name = reader["Name"];

                // The wait limits go through TryParseDouble and a cast to int, so a fractional
                // value such as "2.9" is truncated to 2.
                result.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
                result.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
                result.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
                result.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader["InstanciateGeneratedParameterValuesNow"]);

                // The time and error of the last run are kept aside for the ScenarioSuiteExecution
                // objects built below, one for each scenario that turns out to hold executions.
                var lastExecutionTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
                var lastExecutionError = reader["LastExecutionError"];

                // An empty ScenarioSuite element has no children and no closing tag, so the reader
                // is left on it and the definition carries only its attributes.
                if (!reader.IsEmptyElement)
                {
                    reader.Read();
                    
                    // The loop ends when an iteration starts on an end element, which after the
                    // last child is the suite's own closing tag. GetType().Name is this reader's
                    // class name, so the second test stops the loop only on a node with that name.
                    // Within one pass, children are handled in a fixed order, and a known element
                    // that comes out of that order is left for the next pass instead of being
                    // skipped.
                    while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
                    {
                        // ReadDescription
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Description")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                // ReadString leaves the reader on the Description closing tag.
                                // Carriage returns are dropped and each line feed becomes
                                // Environment.NewLine, so both "a\r\nb" and "a\nb" come out as
                                // "a", NewLine, "b".
                                result.Description = reader.ReadString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                            }
                            // Steps past the closing tag, or past the whole element when it was
                            // empty.
                            reader.Read();
                        }
                        // ReadRelatedStories
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "RelatedStories")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                // RelatedStories text is stored in Requirements and is normalized
                                // the same way as the description.
                                result.Requirements = reader.ReadString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                            }
                            reader.Read();
                        }
                        // ReadNotes
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Notes")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                result.Notes = reader.ReadString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                            }
                            reader.Read();
                        }

                        while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Scenario")
                        {
                            // Returns with the reader on the Scenario closing tag, so the Read at
                            // the end of this loop body moves on to the next sibling.
                            var tempScenario = ReadScenarioDefinition(reader);
                            if (tempScenario != null)
                            {
                                result.Scenarios.Add(tempScenario);

                                // One suite execution is made for each scenario that holds
                                // executions, all with the same stored time and error. A suite
                                // with three scenarios, two of which ran, gets two
                                // ScenarioSuiteExecution entries.
                                if (tempScenario.ContainsScenarioExecution)
                                {
                                    var scenarioSuiteExecution = new ScenarioSuiteExecution
                                    {
                                        StartTime = lastExecutionTime,
                                        Error = lastExecutionError
                                    };
                                   
                                    // The scenario's executions are pointed at the new suite
                                    // execution before it is added. Only then is the verdict
                                    // worked out from the definition and this execution.
                                    tempScenario.ScenarioExecutions.ForEach(entry => entry.ParentId = scenarioSuiteExecution.Id);
                                    result.ScenarioSuiteExecutions.Add(scenarioSuiteExecution);
                                    ScenarioSuiteExecution.SetVerdictAndError(result, scenarioSuiteExecution);
                                }
                            }
                            reader.Read();
                        }

                        while (reader.MoveToContent() == XmlNodeType.Element && (reader.LocalName.Equals("MopVariable") || reader.LocalName.Equals("Variable")))
                        {
                            // Each variable element becomes its own generator, named after the
                            // element's Name attribute and holding that one variable.
                            var generator = new Generator { Name = reader["Name"] };
                            var prefix = reader["PrefixVariable"];
                            // The PrefixVariable attribute wins when it is non-empty; otherwise
                            // Prefix is used. The suffix follows the same rule.
                            var prefixValue = !string.IsNullOrEmpty(prefix) ? prefix : reader["Prefix"];
                            var suffix = reader["SuffixVariable"];
                            var suffixValue = !string.IsNullOrEmpty(suffix) ? suffix : reader["Suffix"];
                            // The doubled braces keep a literal {0} slot between prefix and
                            // suffix. Prefix "ID-" with suffix "/A" gives "ID-{0}/A", while two
                            // missing values format as empty and give just "{0}".
                            var format = string.Format("{0}{{0}}{1}", prefixValue, suffixValue);

                            // A bare "{0}" adds nothing, so the generator keeps the Format it was
                            // created with.
                            if (format != "{0}")
                            {
                                generator.Format = format;
                            }

                            // GeneratorReaderUtil.ReadVariable reads the variable from this
                            // element; the Read below then moves the reader on.
                            var variable = GeneratorReaderUtil.ReadVariable(reader);
                            generator.Variables.Add(variable);
                            result.Generators.Add(generator);

                            reader.Read();
                        }

                        while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals(typeof(DatabaseConnection).Name))
                        {
                            #region DatabaseConnection
                            {
                                // Each connection element is deserialized whole by XmlSerializer
                                // into a DatabaseConnection.
                                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(DatabaseConnection));
                                var dbc = serializer.Deserialize(reader) as DatabaseConnection;

                                // The connection is added to the shared settings only when the
                                // list is null or holds no connection with that name. For a
                                // duplicate name, the connection already registered is kept and
                                // the later one is dropped.
                                if (ApplicationContext.Instance.CommonSettings.DatabaseConnections == null || !ApplicationContext.Instance.CommonSettings.DatabaseConnections.Where(d => d.Name == dbc.Name).Any())
                                    ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(dbc.Name, dbc.DatabaseType, dbc.ConnectionString);
                            }

                            reader.Read();
                            #endregion
                        }

                        // Stored statistics are not read back; Skip moves past the element and its
                        // whole subtree.
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Statistics")
                        {
                            reader.Skip();
                        }

                        // Any element whose name is not handled above is skipped. The known names
                        // are let through, so an out-of-order Description or Scenario is read on
                        // the next pass of the loop.
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName != "Description" && reader.LocalName != "RelatedStories" && reader.LocalName != "Notes" && reader.LocalName != "Scenario" && reader.LocalName != "MopVariable" && reader.LocalName != "Variable" 
                            && reader.LocalName != "DatabaseConnection"                           
                            )
                        {
                            reader.Skip();
                        }
                    }
                }
            }

            return result;
        }

        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            return new ScenarioSuiteExecution();
        }

        /// <summary>
        /// Unlike the suite reader, it calls MoveToContent first, so whitespace before the Scenario
        /// tag is passed over.
        /// </summary>
        public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
        {
            var result = new ScenarioDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals("Scenario"))
            {
                result.Id = FormatUtil.TryParseInt(reader["Id"]);
                result.Name = reader["Name"];
                // LoopQuantity is kept as the raw attribute string.
                result.LoopQuantity = reader["LoopQuantity"];
                result.PercentToExecute = FormatUtil.TryParseInt(reader["PercentToExecute"]);
                result.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
                result.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
                result.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
                result.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader["InstanciateGeneratedParameterValuesNow"]);

                // As at suite level, these values stamp the ScenarioExecution objects created for
                // actions that ran.
                var lastExecutionTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
                var lastExecutionError = reader["LastExecutionError"];

                // An empty Scenario has no children to read and yields a definition with
                // attributes only.
                if (!reader.IsEmptyElement)
                {
                    reader.Read();
                    
                    // Same loop shape as the suite reader: it stops on the Scenario closing tag
                    // and leaves the caller to step past it.
                    while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
                    {
                        // ReadDescription
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Description")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                result.Description = reader.ReadString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                            }
                            reader.Read();
                        }
                        // ReadRelatedStories
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "RelatedStories")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                result.Requirements = reader.ReadString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                            }
                            reader.Read();
                        }
                        // ReadNotes
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Notes")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                result.Notes = reader.ReadString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                            }
                            reader.Read();
                        }

                        // ReadAction
                        while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Action")
                        {
                            // Returns with the reader on the Action closing tag, which the Read
                            // below steps past.
                            var tempAction = ReadActionDefinition(reader);
                            if (tempAction != null)
                            {
                                result.Actions.Add(tempAction);

                                // As at suite level, one ScenarioExecution is created for each
                                // action that holds executions, and those action executions take
                                // its Id as their ParentId.
                                if (tempAction.ContainsActionExecution)
                                {
                                    var scenarioExecution = new ScenarioExecution
                                    {
                                        StartTime = lastExecutionTime,
                                        Error = lastExecutionError
                                    };

                                    tempAction.ActionExecutions.ForEach(entry => entry.ParentId = scenarioExecution.Id);
                                    result.ScenarioExecutions.Add(scenarioExecution);
                                    ScenarioExecution.SetVerdictAndError(result, scenarioExecution);
                                }
                            }
                            reader.Read();
                        }

                        // Any child of a Scenario other than these four names is skipped with its
                        // subtree.
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName != "Description" && reader.LocalName != "RelatedStories" && reader.LocalName != "Notes" && reader.LocalName != "Action")
                        {
                            reader.Skip();
                        }
                    }
                }
            }

            return result;
        }

        public ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            return new ScenarioExecution(string.Empty);
        }

        /// <summary>
        /// Mirrors ReadScenarioDefinition one level down, with Task children in place of Action
        /// children.
        /// </summary>
        public ActionDefinition ReadActionDefinition(XmlReader reader)
        {
            var result = new ActionDefinition();
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals("Action"))
            {
                result.Id = FormatUtil.TryParseInt(reader["Id"]);
                result.Name = reader["Name"];
                result.LoopQuantity = reader["LoopQuantity"];
                result.PercentToExecute = FormatUtil.TryParseInt(reader["PercentToExecute"]);
                result.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
                result.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
                result.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
                result.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
                result.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader["InstanciateGeneratedParameterValuesNow"]);

                var lastExecutionTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
                var lastExecutionError = reader["LastExecutionError"];

                if (!reader.IsEmptyElement)
                {
                    reader.Read();
                    
                    while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
                    {
                        // ReadDescription
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Description")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                result.Description = reader.ReadString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                            }
                            reader.Read();
                        }
                        // ReadRelatedStories
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "RelatedStories")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                result.Requirements = reader.ReadString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                            }
                            reader.Read();
                        }
                        // ReadNotes
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Notes")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                result.Notes = reader.ReadString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
                            }
                            reader.Read();
                        }

                        // ReadTask
                        while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Task")
                        {
                            // May return null when the Task element held none of the four task
                            // kinds; such a task is not added.
                            var tempTask = ReadTaskDefinition(reader);
                            if (tempTask != null)
                            {
                                result.Tasks.Add(tempTask);

                                // An ActionExecution is created for each task that carries an
                                // execution, stamped with the action's stored time and error.
                                if (tempTask.ContainsTaskExecution)
                                {
                                    var actionExecution = new ActionExecution
                                    {
                                        StartTime = lastExecutionTime,
                                        Error = lastExecutionError
                                    };

                                    tempTask.TaskExecutions.ForEach(entry => entry.ParentId = actionExecution.Id);
                                    result.ActionExecutions.Add(actionExecution);
                                    ActionExecution.SetVerdictAndError(result, actionExecution);
                                }
                            }
                            reader.Read();
                        }

                        // Unknown children of an Action are skipped; Task elements are handled by
                        // the loop above.
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName != "Description" && reader.LocalName != "RelatedStories" && reader.LocalName != "Notes" && reader.LocalName != "Task")
                        {
                            reader.Skip();
                        }
                    }
                }
            }

            return result;
        }

        public ActionExecution ReadActionExecution(XmlReader reader)
        {
            return new ActionExecution(string.Empty);
        }

        /// <summary>
        /// The concrete task type is known only once a child element names it. So the Task
        /// attributes are captured first and applied afterwards to whatever object the children
        /// produced.
        /// </summary>
        public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
        {
            BaseTaskDefinition result = null;

            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Task")
            {
                var taskId = FormatUtil.TryParseInt(reader["Id"]);
                var taskName = reader["Name"];
                EnumUtil.TryParse(reader["Status"], ExecutionStatus.NotStarted);

                var lastExecutionTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
                var lastExecutionError = reader["LastExecutionError"];

                // Validations go into a local list because they may appear before the element that
                // decides the task type, when there is no object yet to hold them.
                var validations = new List<Validation>();

                if (!reader.IsEmptyElement)
                {
                    reader.Read();

                    while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
                    {
                        // Read "Query"
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Query")
                        {
                            // If several kind elements are present, each assignment replaces the
                            // previous object, so the last one read decides the task.
                            result = ReadQuery(reader);

                            reader.Read();
                        }

                        // Read "OutboundPacket" or GenericNet (Old OutboundPacket)
                        if (reader.MoveToContent() == XmlNodeType.Element)
                        {
                            // A NetPacket element is read as an outbound packet too.
                            if (reader.LocalName == "OutboundPacket" || reader.LocalName == "NetPacket")
                            {
                                result = ReadOutboundPacket(reader);

                                reader.Read();
                            }
                        }   

                        // Read "ManualTask"
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "ManualTask")
                        {
                            result = ReadManualTask(reader);

                            reader.Read();
                        }

                        // Read "InboundPacket"
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "InboundPacket")
                        {
                            result = ReadInboundPacket(reader);

                            reader.Read();
                        }

                        // No Read follows here: each validation reader consumes its element
                        // through the closing tag, so the loop advances by itself.
                        while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == typeof(Validation).Name)
                        {
                            validations.Add(ReadValidation(reader));
                        }

                        // Validation is not in this list, but any Validation at the reader's
                        // position has already been drained by the loop above.
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName != "Query" && reader.LocalName != "OutboundPacket" && reader.LocalName != "ManualTask" && reader.LocalName != "InboundPacket")
                        {
                            reader.Skip();
                        }
                    }
                }

                // A Task element with no recognized kind yields null, and its Id, name and
                // validations are dropped with it.
                if (result != null)
                {
                    result.Id = taskId;
                    result.Name = taskName;
                    // An empty validation list is stored as null rather than as an empty list.
                    result.Validations = validations.Count > 0 ? validations : null;

                    if (result.ContainsTaskExecution)
                    {
                        // The task readers add at most one execution, so the first entry is the
                        // one the stored Verdict produced.
                        result.TaskExecutions[0].StartTime = lastExecutionTime;
                        result.TaskExecutions[0].Error = lastExecutionError;
                    }
                }
            }

            return result;
        }

        public BaseTaskExecution ReadTaskExecution(XmlReader reader)
        {
            return new ManualTaskExecution(string.Empty);
        }

        /// <summary>
        /// Picks the validation reader from the ValidationType attribute, with MessageComparison as
        /// the fallback passed to EnumUtil.TryParse.
        /// </summary>
        public Validation ReadValidation(XmlReader reader)
        {
            Validation result;

            var validationType = reader["ValidationType"] == "Default" ? ValidationType.MessageComparison : // Special case, some .spa files have Default validations that must be converted
                EnumUtil.TryParse(reader["ValidationType"], ValidationType.MessageComparison);
            switch (validationType)
            {
                case ValidationType.HL7:
                    result = ReadHL7Validation(reader);
                    break;
                case ValidationType.MessageComparison:
                    result = ReadMessageComparisonValidation(reader);
                    break;
                case ValidationType.MessageConformance:
                    result = ReadMessageConformanceValidation(reader);
                    break;
                // Any other ValidationType value is read as a BasicValidation with key, operator
                // and value.
                default:
                    result = ReadDefaultValidation(reader);
                    break;
            }

            return result;
        }

        public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            return new ScenarioSuiteDocument();
        }

        #region Private Methods

        /// <summary>
        /// Reads a Query element into an SQL task and leaves the reader on the Query closing tag.
        /// </summary>
        SQLQueryTaskDefinition ReadQuery(XmlReader reader)
        {
            var result = new SQLQueryTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals("Query"))
            {
                result.DatabaseConnectionName = reader["DatabaseConnectionName"];
                result.UseDefaultConnection = FormatUtil.TryParseBool(reader["UseDefaultConnection"]);
                var verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);

                if (!reader.IsEmptyElement)
                {
                    reader.Read();

                    while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
                    {
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SQLQuery")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                // The query text goes through
                                // ScenarioSuiteReader_v3_4.SurroundVariableWithQuotes before being
                                // stored.
                                result.SQLQuery = ScenarioSuiteReader_v3_4.SurroundVariableWithQuotes(reader.ReadString());
                            }
                            reader.Read();
                        }
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName != "SQLQuery")
                        {
                            reader.Skip();
                        }
                    }
                }

                // A verdict other than NotStarted marks the query as run, so one execution
                // carrying that verdict is added. A NotStarted verdict leaves the definition
                // without executions.
                if (verdict != ExecutionStatus.NotStarted)
                {
                    result.TaskExecutions.Add(new SQLQueryTaskExecution { Verdict = verdict });
                }
            }
            return result;
        }

        /// <summary>
        /// Reads OutboundPacket, and the older NetPacket, into an outbound message task. A network
        /// connection is registered when the packet does not use the default one.
        /// </summary>
        OutboundMessageTaskDefinition ReadOutboundPacket(XmlReader reader)
        {
            var result = new OutboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element && (reader.LocalName.Equals("OutboundPacket") || reader.LocalName.Equals("NetPacket")))
            {
                /* Special case: in some cases, especially for old .spa files (2.7 or lower),
                 * the use of default connection was not well detected. */
                string hostValue = reader["Host"];
                int portValue = FormatUtil.TryParseInt(reader["Port"]);
                double timeoutValue = FormatUtil.TryParseDouble(reader["ConnectionTimeout"]);
                // An explicit UseDefaultConnection attribute is parsed when it is non-empty.
                // Without it, the default connection is assumed when Host is empty and Port parses
                // to 0: Host empty with Port "0" uses the default, while a host with port 2575 and
                // no attribute leads to a dedicated connection.
                result.UseDefaultConnection = !string.IsNullOrEmpty(reader["UseDefaultConnection"]) ? FormatUtil.TryParseBool(reader["UseDefaultConnection"])
                    : string.IsNullOrEmpty(hostValue) && portValue == 0;
                if (!result.UseDefaultConnection)
                {
                    // Create a new network connection if it doesn't exist
                    result.NetworkConnectionId = ApplicationContext.Instance.CommonSettings.CreateNetworkConnectionIfNotExists(hostValue, portValue, timeoutValue).Id;
                }
                result.SpecificationId = reader["SpecificationId"];

                // CallResult text, if present, becomes the Result of the execution built after the
                // loop.
                var callResult = string.Empty;
                var verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);
                if (!reader.IsEmptyElement)
                {
                    reader.Read();

                    while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
                    {
                        // Read "Packet"
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Packet")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                result.Packet = reader.ReadString();
                            }

                            reader.Read();
                        }

                        // Read "CallResult"
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "CallResult")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                callResult = reader.ReadString();
                            }
                            reader.Read();
                        }
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName != "Packet" && reader.LocalName != "CallResult")
                        {
                            reader.Skip();
                        }
                    }
                }
                // When the verdict is NotStarted, the call result is read but not kept.
                if (verdict != ExecutionStatus.NotStarted)
                {
                    result.TaskExecutions.Add(new OutboundMessageTaskExecution
                    {
                        Verdict = verdict,
                        Result = callResult
                    });
                }
            }
            return result;
        }

        ManualTaskDefinition ReadManualTask(XmlReader reader)
        {
            // Manual tasks read from this layout start with the CheckList validation type.
            var result = new ManualTaskDefinition { ValidationType = ValidationType.CheckList};

            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals("ManualTask"))
            {
                var verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);

                if (!reader.IsEmptyElement)
                {
                    reader.Read();

                    while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
                    {
                        // Read "Description"
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Description")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                // The manual task description is stored as read, without the line
                                // ending normalization used for scenario and action descriptions.
                                result.Description = reader.ReadString();
                            }
                            reader.Read();
                        }

                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName != "Description")
                        {
                            reader.Skip();
                        }
                    }
                }
                if (verdict != ExecutionStatus.NotStarted)
                {
                    result.TaskExecutions.Add(new ManualTaskExecution
                    {
                        Verdict = verdict
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Reads an InboundPacket into an inbound message task with the MLLPr2 receiver type.
        /// </summary>
        InboundMessageTaskDefinition ReadInboundPacket(XmlReader reader)
        {
            var result = new InboundMessageTaskDefinition();

            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals("InboundPacket"))
            {
                /* Special case: in some cases, especially for old .spa files (2.7 or lower),
                 * the use of default connection was not well detected. */
                string hostValue = reader["Host"];
                int portValue = FormatUtil.TryParseInt(reader["Port"]);
                double timeoutValue = FormatUtil.TryParseDouble(reader["ConnectionTimeout"]);
                // Unlike the outbound reader, no UseDefaultConnection attribute is consulted: the
                // default connection is used only when Host is empty and Port parses to 0.
                result.UseDefaultConnection = string.IsNullOrEmpty(hostValue) && portValue == 0;
                if (!result.UseDefaultConnection)
                {
                    // Create a new network connection if it doesn't exist
                    result.NetworkConnectionId = ApplicationContext.Instance.CommonSettings.CreateNetworkConnectionIfNotExists(hostValue, portValue, timeoutValue).Id;
                }

                // The received and returned messages are kept in locals and reach the definition
                // only through the execution built after the loop.
                var receivedMessage = string.Empty;
                var returnedMessage = string.Empty;
                var verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);
                result.ReceiverType = ReceiverType.MLLPr2;

                if (!reader.IsEmptyElement)
                {
                    reader.Read();
                    
                    while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
                    {
                        // Read "ReceivedMessage"
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "ReceivedMessage")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                receivedMessage = reader.ReadString();
                            }

                            reader.Read();
                        }

                        // Read "ReturnedMessage"
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "ReturnedMessage")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                returnedMessage = reader.ReadString();
                            }
                            reader.Read();
                        }
                        
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName != "ReceivedMessage" && reader.LocalName != "ReturnedMessage")
                        {
                            reader.Skip();
                        }
                    }
                }
                if (verdict != ExecutionStatus.NotStarted)
                {
                    result.TaskExecutions.Add(new InboundMessageTaskExecution
                    {
                        Verdict = verdict,
                        Result = receivedMessage,
                        ReturnedMessage = returnedMessage,
                        ReceiverType = ReceiverType.MLLPr2 // Only reception of the file name is currently stored, so we need to set the current receiver type.
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a validation that has no dedicated reader; attribute values are taken before
        /// ReadStartElement moves off the start tag.
        /// </summary>
        BasicValidation ReadDefaultValidation(XmlReader reader)
        {
            var result = new BasicValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // IsEmptyElement is recorded first because after ReadStartElement the reader no
                // longer stands on the start tag. An empty element has no end tag, so
                // ReadEndElement is called only when the element was not empty.
                var isEmpty = reader.IsEmptyElement;
                result.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
                // A missing Key or Value attribute becomes an empty string.
                result.Key = reader["Key"] != null ? reader["Key"] : string.Empty;
                result.Operator = EnumUtil.TryParse(reader["Operator"], ValidationOperationType.MustContain);
                result.Value = reader["Value"] != null ? reader["Value"] : string.Empty;

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // Child elements are skipped one by one until the closing tag, which
                    // ReadEndElement then consumes.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        /// <summary>
        /// The HL7 criteria come from a nested HL7Validation element, while the comparison value
        /// sits on the outer element's Value attribute.
        /// </summary>
        HL7Validation ReadHL7Validation(XmlReader reader)
        {
            var result = new HL7Validation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                result.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
                var rightCriteria = reader["Value"];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each nested HL7Validation fills the same object, so with several of them
                        // the last one's segment and field settings win.
                        if (reader.LocalName == "HL7Validation")
                        {
                            ReadHL7Validation(reader, result, rightCriteria);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    // Consuming the outer closing tag leaves the reader on the next sibling, which
                    // is what lets ReadTaskDefinition's validation loop advance without its own
                    // Read.
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
        {
            var result = new MessageComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                result.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
                // The expected message comes from the Value attribute; child elements are ignored.
                result.ExpectedMessage = reader["Value"];

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        /// <summary>
        /// Only the Enabled flag is kept for conformance validations.
        /// </summary>
        MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
        {
            var result = new MessageConformanceValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                result.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        /// <summary>
        /// Fills an existing HL7Validation from a nested element instead of creating one, then
        /// consumes that element through its closing tag so the caller's loop moves on.
        /// </summary>
        void ReadHL7Validation(XmlReader reader, HL7Validation validation, string rightCriteria)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                validation.Segment = reader["Segment"];
                validation.Field = FormatUtil.TryParseInt(reader["Field"]);
                validation.FieldRepetition = FormatUtil.TryParseInt(reader["FieldRepetition"]);
                validation.Component = FormatUtil.TryParseInt(reader["Component"]);
                validation.SubComponent = FormatUtil.TryParseInt(reader["SubComponent"]);
                // The enum attributes are parsed with Is, Like and None as the fallbacks passed to
                // EnumUtil.TryParse.
                validation.IsType = EnumUtil.TryParse(reader["IsType"], FilterIsType.Is);
                validation.OperationType = EnumUtil.TryParse(reader["OperationType"], FilterOperationType.Like);
                validation.RightCriteria = rightCriteria;     // Since 3.0 version, RightCriteria is stored in attribute Value.
                validation.OperatorType = EnumUtil.TryParse(reader["OperatorType"], OperatorType.None);
                validation.OpeningParentheses = reader["OpeningParentheses"];
                validation.ClosingParentheses = reader["ClosingParentheses"];

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        #endregion
    }
}
