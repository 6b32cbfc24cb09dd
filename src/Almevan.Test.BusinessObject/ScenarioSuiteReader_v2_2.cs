/*
 * Builds a scenario suite object model from a forward-only XmlReader, descending suite, scenario,
 * action, task and validation. Each element reader checks that it sits on its element and copies
 * that element's attributes. It then loops over the children, taking the known ones in a fixed
 * order and skipping the rest, and stops on the element's own end tag so that the caller's
 * reader.Read() steps past it. The validation readers instead consume their whole element. When a
 * child carries recorded results, a parent execution is built from the parent's LastExecutionTime
 * and LastExecutionError, the child executions are linked to it by ParentId, and its verdict is
 * derived from them. Database and network connections found along the way are registered in the
 * shared ApplicationContext settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;

namespace Almevan.Test.BusinessObject
{
	/// <summary>
	/// Implements IScenarioSuiteReader for one layout of the suite file; the scenario, action and
	/// task readers are public so that each level can also be read on its own.
	/// </summary>
	public class ScenarioSuiteReader_v2_2 : IScenarioSuiteReader
	{
		/// <summary>
		/// Expects the reader on the ScenarioSuite start tag; on any other node it returns an empty
		/// definition and leaves the reader where it is. Convert.ToInt32 and Boolean.Parse throw on
		/// malformed Id or boolean text, while a missing Id gives 0.
		/// </summary>
		public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
		{
			var scenarioSuite = new ScenarioSuiteDefinition();
			if (reader.NodeType == XmlNodeType.Element && reader.LocalName.Equals("ScenarioSuite"))
			{
				// Attributes must be read before the first reader.Read(), because once the reader
				// leaves the start tag they are no longer available through the indexer.
				scenarioSuite.Id = Convert.ToInt32(reader["Id"]);
				scenarioSuite.Name = reader["Name"];
				// The waits are parsed as doubles and then truncated by the cast, so "2.9" becomes
				// 2 and "-2.9" becomes -2.
				scenarioSuite.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
				scenarioSuite.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
				scenarioSuite.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
				scenarioSuite.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
                // A missing or empty attribute means false; any text other than true or false, in
                // any letter case, makes Boolean.Parse throw.
                scenarioSuite.InstanciateGeneratedParameterValuesNow = !String.IsNullOrEmpty(reader["InstanciateGeneratedParameterValuesNow"]) ? 
                    Boolean.Parse(reader["InstanciateGeneratedParameterValuesNow"]) : 
                    false;
				// The suite's last execution time and error are held here until a scenario with
				// recorded executions turns up, because the suite execution can only be built at
				// that point.
				var scenarioSuiteStartTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
				var scenarioSuiteError = reader["LastExecutionError"];
                // For a self-closing suite element the reader is left on that element and only the
                // attributes are kept.
                if (!reader.IsEmptyElement)
                {
                    // Move to first child.
                    reader.Read();
                    // Each pass takes the known children in their usual order. A child that
                    // appears out of that order falls through the skip test at the end and is
                    // picked up on the next pass. The loop ends on the first end tag, which after
                    // all children are read is the suite's own closing tag.
                    while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
                    {
                        // MoveToContent steps over whitespace and comments. ReadString leaves the
                        // reader on the Description end tag, and the Read after it moves past that
                        // tag, or past the whole element when it is self-closing.
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Description")
                        {
                            if (!reader.IsEmptyElement)
                                scenarioSuite.Description = reader.ReadString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                            reader.Read();
                        }

                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "RelatedStories")
                        {
                            if (!reader.IsEmptyElement)
                                scenarioSuite.Requirements = reader.ReadString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                            reader.Read();
                        }

                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Notes")
                        {
                            if (!reader.IsEmptyElement)
                                scenarioSuite.Notes = reader.ReadString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
                            reader.Read();
                        }

                        // ReadScenarioDefinition returns on the scenario's end tag, or on the
                        // element itself when it is self-closing. The Read at the bottom of this
                        // loop moves to the next sibling, so consecutive Scenario elements are
                        // read in one pass.
                        while (reader.MoveToContent() == XmlNodeType.Element &&
                            reader.LocalName == "Scenario")
                        {
                            var scenario = ReadScenarioDefinition(reader);
                            if (scenario != null)
                            {
                                scenarioSuite.Scenarios.Add(scenario);
                                // A new suite execution is created for every scenario that carries
                                // executions, so a suite with three executed scenarios gets three
                                // suite executions, all stamped with the same suite time and
                                // error.
                                if (scenario.ContainsScenarioExecution)
                                {
                                    var scenarioSuiteExecution = new ScenarioSuiteExecution
                                                                     {
                                                                         StartTime = scenarioSuiteStartTime,
                                                                         Error = scenarioSuiteError
                                                                     };
                                    // Linking happens before SetVerdictAndError, so the child
                                    // executions already point at the new execution's Id when the
                                    // verdict is derived from the suite.
                                    scenario.ScenarioExecutions.ForEach(entry => entry.ParentId = scenarioSuiteExecution.Id);
                                    scenarioSuite.ScenarioSuiteExecutions.Add(scenarioSuiteExecution);
                                    ScenarioSuiteExecution.SetVerdictAndError(scenarioSuite, scenarioSuiteExecution);
                                }
                            }

                            reader.Read();
                        }

                        // Both element names describe a generator with a single variable, and each
                        // element adds its own generator to the suite.
                        while (reader.MoveToContent() == XmlNodeType.Element &&
                            (reader.LocalName == "MopVariable" || reader.LocalName == "Variable"))
                        {
                            var generator = new Generator { Name = reader["Name"] }; // First variable is always named as the parameter itself
                            var parameterPrefix = reader["PrefixVariable"];
                            // A non-empty PrefixVariable attribute wins over Prefix, and
                            // SuffixVariable likewise wins over Suffix.
                            var prefix = !String.IsNullOrEmpty(parameterPrefix) ? parameterPrefix : reader["Prefix"];
                            var parameterSuffix = reader["SuffixVariable"];
                            var suffix = !String.IsNullOrEmpty(parameterSuffix) ? parameterSuffix : reader["Suffix"];
                            string format;
                            // The doubled braces keep a literal placeholder: prefix "ID-" with
                            // suffix "-X" gives "ID-{0}-X". With no prefix and no suffix the
                            // result is the bare "{0}", and the generator's Format is left
                            // untouched.
                            if ((format = String.Format("{0}{{0}}{1}", prefix, suffix)) != "{0}")
                                generator.Format = format;
                            // The variable reader is handed the same element, and the Read that
                            // follows moves on to the next sibling.
                            var variable = GeneratorReaderUtil.ReadVariable(reader);
                            generator.Variables.Add(variable);

                            scenarioSuite.Generators.Add(generator);
                            reader.Read();
                        }

                        // Each DatabaseConnection element is deserialized with XmlSerializer,
                        // which consumes the element itself.
                        while (reader.MoveToContent() == XmlNodeType.Element &&
                            reader.LocalName.Equals(typeof (DatabaseConnection).Name))
                        {
                            var serializer = new XmlSerializer(typeof (DatabaseConnection));
                            var dbc = (DatabaseConnection) serializer.Deserialize(reader);
                            // A null connection list counts as no match, so the connection is
                            // still added. Matching is by Name only, so an existing entry with
                            // that name is kept and the file's type and connection string are
                            // dropped.
                            var exists = ApplicationContext.Instance.CommonSettings.DatabaseConnections != null &&
                                ApplicationContext.Instance.CommonSettings.DatabaseConnections
                                .Where(d => d.Name == dbc.Name)
                                .Any();
                            if (!exists)
                                ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(dbc.Name, dbc.DatabaseType,
                                    dbc.ConnectionString);
                            reader.Read();
                        }

                        // Statistics is discarded whole; Skip moves past its subtree.
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Statistics")
                        {
                            reader.Skip();
                        }

                        // Only names that an earlier block handles are spared here, so they can be
                        // taken on the next pass; any other element is skipped with its subtree.
                        if (reader.MoveToContent() == XmlNodeType.Element &&
                            !(reader.LocalName == "Description" ||
                            reader.LocalName == "RelatedStories" ||
                            reader.LocalName == "Notes" ||
                            reader.LocalName == "Scenario" ||
                            reader.LocalName == "MopVariable" ||
                            reader.LocalName == "Variable" ||
                            reader.LocalName == "DatabaseConnection"))
                        {
                            reader.Skip();
                        }
                    } // while
                }
			} // outer if
			return scenarioSuite;
		}

        public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
        	return new ScenarioSuiteExecution();
        }

		/// <summary>
		/// Works like the suite reader one level down. It expects the reader on a Scenario start
		/// tag, otherwise it returns an empty definition, and it leaves the reader on the
		/// scenario's end tag.
		/// </summary>
		public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
		{
			var scenario = new ScenarioDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals("Scenario"))
			{
				scenario.Id = Convert.ToInt32(reader["Id"]);
				scenario.Name = reader["Name"];
				scenario.LoopQuantity = reader["LoopQuantity"];
				// Unlike the wait attributes, PercentToExecute must be a whole number: a missing
				// value gives 0, and text such as "50.5" makes Convert.ToInt32 throw.
				scenario.PercentToExecute = Convert.ToInt32(reader["PercentToExecute"]);
				scenario.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
				scenario.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
				scenario.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
				scenario.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
				scenario.InstanciateGeneratedParameterValuesNow = !String.IsNullOrEmpty(reader["InstanciateGeneratedParameterValuesNow"]) ?
					Boolean.Parse(reader["InstanciateGeneratedParameterValuesNow"]) :
					false;
				DateTime scenarioStartTime;
				var startTimeString = reader["LastExecutionTime"];
				// An absent or unparsable LastExecutionTime becomes DateTime.MinValue, and that
				// value is copied to every scenario execution built below.
				var scenarioStart = DateTime.TryParse(startTimeString, out scenarioStartTime) ? scenarioStartTime : DateTime.MinValue;
				var scenarioError = reader["LastExecutionError"];
				if (!reader.IsEmptyElement)
				{
					// Move to first child.
					reader.Read();
					while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
					{
						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Description")
						{
							if (!reader.IsEmptyElement)
								scenario.Description = reader.ReadString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "RelatedStories")
						{
							if (!reader.IsEmptyElement)
								scenario.Requirements = reader.ReadString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Notes")
						{
							if (!reader.IsEmptyElement)
								scenario.Notes = reader.ReadString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
							reader.Read();
						}

						// Each Action element is read by ReadActionDefinition, which stops on the
						// action's end tag; the Read below then moves to the next sibling.
						while (reader.MoveToContent() == XmlNodeType.Element &&
							reader.LocalName == "Action")
						{
							var action = ReadActionDefinition(reader);
							if (action != null)
							{
								scenario.Actions.Add(action);
								// One scenario execution is created for every action that holds
								// executions, in the same way as at suite level.
								if (action.ContainsActionExecution)
								{
									var scenarioExecution = new ScenarioExecution { StartTime = scenarioStart, Error = scenarioError };
									action.ActionExecutions.ForEach(entry => entry.ParentId = scenarioExecution.Id);
									scenario.ScenarioExecutions.Add(scenarioExecution);
									ScenarioExecution.SetVerdictAndError(scenario, scenarioExecution);
								}
							}

							reader.Read();
						}

						// Elements that the earlier blocks handle are not skipped, so one that
						// turns up out of order is read on the next pass.
						if (reader.MoveToContent() == XmlNodeType.Element &&
							!(reader.LocalName == "Description" ||
							reader.LocalName == "RelatedStories" ||
							reader.LocalName == "Notes" ||
							reader.LocalName == "Action"))
						{
							reader.Skip();
						}
					} // while
				}
			} // outer if
			return scenario;
		}

		public ScenarioExecution ReadScenarioExecution(XmlReader reader)
		{
			return new ScenarioExecution(String.Empty);
		}

		/// <summary>
		/// Mirrors ReadScenarioDefinition for an Action element, with Task as the repeated child.
		/// Every action execution it builds is stamped with the action's start time or
		/// DateTime.MinValue.
		/// </summary>
		public ActionDefinition ReadActionDefinition(XmlReader reader)
		{
			var action = new ActionDefinition();

			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals("Action"))
			{
				action.Id = Convert.ToInt32(reader["Id"]);
				action.Name = reader["Name"];
				action.LoopQuantity = reader["LoopQuantity"];
				action.PercentToExecute = Convert.ToInt32(reader["PercentToExecute"]);
				action.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
				action.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
				action.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
				action.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
				action.InstanciateGeneratedParameterValuesNow = !String.IsNullOrEmpty(reader["InstanciateGeneratedParameterValuesNow"]) ?
				   Boolean.Parse(reader["InstanciateGeneratedParameterValuesNow"]) :
				   false;
				DateTime startTime;
				var startTimeString = reader["LastExecutionTime"];
				var actionStart = DateTime.TryParse(startTimeString, out startTime) ? startTime : DateTime.MinValue;
				var actionError = reader["LastExecutionError"];
				if (!reader.IsEmptyElement)
				{
					// Move to first child.
					reader.Read();
					while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
					{
						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Description")
						{
							if (!reader.IsEmptyElement)
								action.Description = reader.ReadString().Replace( "\r", String.Empty ).Replace( "\n",
																							   Environment.NewLine );
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "RelatedStories")
						{
							if (!reader.IsEmptyElement)
								action.Requirements = reader.ReadString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Notes")
						{
							if (!reader.IsEmptyElement)
								action.Notes = reader.ReadString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
							reader.Read();
						}

						while (reader.MoveToContent() == XmlNodeType.Element &&
							reader.LocalName == "Task")
						{
							var task = ReadTaskDefinition(reader);
							if (task != null)
							{
								action.Tasks.Add(task);
								// A task holds an execution only when its Verdict attribute parsed
								// to something other than NotStarted, so unexecuted tasks add no
								// action execution.
								if (task.ContainsTaskExecution)
								{
									var actionExecution = new ActionExecution { StartTime = actionStart, Error = actionError };
									task.TaskExecutions.ForEach(entry => entry.ParentId = actionExecution.Id);
									action.ActionExecutions.Add(actionExecution);
									ActionExecution.SetVerdictAndError(action, actionExecution);
								}
							}

							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element &&
							!(reader.LocalName == "Description" ||
							reader.LocalName == "RelatedStories" ||
							reader.LocalName == "Notes" ||
							reader.LocalName == "Task"))
						{
							reader.Skip();
						}
					} // while
				}
			} // outer if
			return action;
		}

		public ActionExecution ReadActionExecution(XmlReader reader)
		{
			return new ActionExecution(String.Empty);
		}

		/// <summary>
		/// Returns null when the reader is not on a Task element, and also when none of its
		/// children is a Query, OutboundPacket, NetPacket, ManualTask or InboundPacket. The task
		/// type is decided by that child, and when several are present the last one read wins.
		/// </summary>
		public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
		{
			BaseTaskDefinition task = null;

			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals("Task"))
			{
				var taskId = Convert.ToInt32(reader["Id"]);
				var taskName = reader["Name"];
				var verdict = EnumUtil.TryParse(reader["Status"], ExecutionStatus.NotStarted);
				var lastExecutionTime = FormatUtil.TryParseDateTime( reader[ "LastExecutionTime" ] );
				var lastExecutionError = reader["LastExecutionError"];
				var validations = new List<Validation>();
				// A self-closing Task has no type child, so null is returned for it.
				if (!reader.IsEmptyElement)
				{
					// Move to first child.
					reader.Read();
					while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
					{
						// Each type-specific reader stops on its own end tag, and the Read after
						// it moves past that tag.
						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Query")
						{
							task = ReadQuery(reader);
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element &&
							(reader.LocalName == "OutboundPacket" || reader.LocalName == "NetPacket"))
						{
							task = ReadOutboundPacket(reader);
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element &&
							reader.LocalName == "ManualTask")
						{
							task = ReadManualTask(reader);
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element &&
							reader.LocalName == "InboundPacket")
						{
							task = ReadInboundPacket(reader);
							reader.Read();
						}

						// ReadValidation consumes the whole validation element, so this loop needs
						// no extra Read to advance.
						while (reader.MoveToContent() == XmlNodeType.Element &&
							reader.LocalName == typeof(Validation).Name)
						{
							validations.Add( ReadValidation( reader ) );
						}

						// Validation is not in this list, but every Validation has already been
						// consumed by the loop above before this test runs.
						if (reader.MoveToContent() == XmlNodeType.Element &&
							!(reader.LocalName == "Query" ||
							reader.LocalName == "OutboundPacket" ||
							reader.LocalName == "ManualTask" ||
							reader.LocalName == "InboundPacket"))
						{
							reader.Skip();
						}
					} // while
				}
				// Id, Name and the validations are stored here because the concrete task object
				// only exists once its type child has been read.
				if (task != null)
				{
					task.Id = taskId;
					task.Name = taskName;
					// An empty list is stored as null rather than as an empty collection.
					task.Validations = validations.Count > 0 ? validations : null;
					// The task-level time and error go onto the first execution only. That
					// execution exists only when the type-specific reader found a verdict other
					// than NotStarted.
					if (task.ContainsTaskExecution)
					{
						task.TaskExecutions[0].StartTime = lastExecutionTime;
						task.TaskExecutions[0].Error = lastExecutionError;
					}
				}
			} // outer if
			return task;
		}

		public BaseTaskExecution ReadTaskExecution(XmlReader reader)
		{
			return new ManualTaskExecution(String.Empty);
		}

		/// <summary>
		/// Dispatches on the ValidationType attribute. The reader must be on the validation's start
		/// tag, and every branch returns with the element fully consumed.
		/// </summary>
		public Validation ReadValidation(XmlReader reader)
		{
			var validationType = reader["ValidationType"];
            ValidationType validationTypeEnum;
            // The literal "Default" and any value that does not parse are both treated as
            // MessageComparison. ReadDefaultValidation is therefore reached only for a parsed type
            // other than the three named below.
            if (validationType == "Default")
                validationTypeEnum = ValidationType.MessageComparison;
            else
                validationTypeEnum = EnumUtil.TryParse(validationType, ValidationType.MessageComparison);
			switch (validationTypeEnum)
			{
				case ValidationType.HL7:
					return ReadHL7Validation(reader);
				case ValidationType.MessageConformance:
					return ReadMessageConformanceValidation(reader);
                case ValidationType.MessageComparison:
					return ReadMessageComparisonValidation(reader);
				default:
					return ReadDefaultValidation(reader);
			}
		}

		public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
		{
			return new ScenarioSuiteDocument();
		}

		/// <summary>
		/// Builds an SQL task from a Query element and leaves the reader on its end tag. It adds
		/// one execution only when the Verdict attribute is present and is not NotStarted.
		/// </summary>
		private SQLQueryTaskDefinition ReadQuery(XmlReader reader)
		{
			var task = new SQLQueryTaskDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals("Query"))
			{
				task.DatabaseConnectionName = reader["DatabaseConnectionName"];
                // An explicit UseDefaultConnection value wins; without one, the default connection
                // is used exactly when no DatabaseConnectionName is given.
                task.UseDefaultConnection = !String.IsNullOrEmpty(reader["UseDefaultConnection"]) ?
                    Boolean.Parse(reader["UseDefaultConnection"]) :
                    String.IsNullOrEmpty(task.DatabaseConnectionName);
				var verdict = EnumUtil.TryParse<ExecutionStatus>(reader["Verdict"], ExecutionStatus.NotStarted);

				if (!reader.IsEmptyElement)
				{
					// Move to first child.
					reader.Read();
					while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
					{
						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SQLQuery")
						{
							if (!reader.IsEmptyElement)
								task.SQLQuery = ScenarioSuiteReader_v3_4.SurroundVariableWithQuotes(reader.ReadString());
							reader.Read();
						}


						if (reader.MoveToContent() == XmlNodeType.Element &&
							reader.LocalName != "SQLQuery")
						{
							reader.Skip();
						}
					} // while
				}
				if (verdict != ExecutionStatus.NotStarted)
					task.TaskExecutions.Add(new SQLQueryTaskExecution { Verdict = verdict });
			} // outer if
			return task;
		}

		/// <summary>
		/// Accepts both OutboundPacket and NetPacket elements and leaves the reader on the
		/// element's end tag.
		/// </summary>
		private OutboundMessageTaskDefinition ReadOutboundPacket(XmlReader reader)
		{
			var task = new OutboundMessageTaskDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element && (reader.LocalName.Equals("OutboundPacket") || reader.LocalName.Equals("NetPacket")))
			{
				var host = reader["Host"];
				var port = FormatUtil.TryParseInt( reader[ "Port" ] );
				var connectionTimeout = FormatUtil.TryParseDouble( reader[ "ConnectionTimeout" ] );
				// Without the attribute, the default connection is used only when Host is empty
				// and Port parses to 0; for example, Host "lab" with Port 0 still gets its own
				// connection.
				task.UseDefaultConnection = !String.IsNullOrEmpty(reader["UseDefaultConnection"]) ? 
					FormatUtil.TryParseBool(reader["UseDefaultConnection"]) : 
					String.IsNullOrEmpty(host) && port == 0;
                // Reading the file has a side effect here: a matching network connection is
                // created in the shared settings if none exists, and only its Id is kept on the
                // task.
                if ( !task.UseDefaultConnection )
                {
                    var connection = ApplicationContext.Instance.CommonSettings.CreateNetworkConnectionIfNotExists( host,
                                                                                                                    port,
                                                                                                                    connectionTimeout );

                    task.NetworkConnectionId = connection.Id;
                }
				task.SpecificationId = reader["SpecificationId"];
				var callResult = String.Empty;
				var verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);
				if (!reader.IsEmptyElement)
				{
					// Move to first child.
					reader.Read();
					while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
					{
						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Packet")
						{
							if (!reader.IsEmptyElement)
								task.Packet = reader.ReadString();
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "CallResult")
						{
							if (!reader.IsEmptyElement)
								callResult = reader.ReadString();
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element &&
							!(reader.LocalName == "Packet" || reader.LocalName == "CallResult"))
						{
							reader.Skip();
						}
					} // while
				}
				// CallResult is kept only as the execution's Result, so it is lost when the task
				// has no recorded verdict.
				if (verdict != ExecutionStatus.NotStarted)
					task.TaskExecutions.Add(new OutboundMessageTaskExecution { Verdict = verdict, Result = callResult });
			} // outer if
			return task;
		}

		/// <summary>
		/// Every manual task read here is set to the CheckList validation type, whatever the file
		/// contains.
		/// </summary>
		private ManualTaskDefinition ReadManualTask(XmlReader reader)
		{
			var task = new ManualTaskDefinition{ ValidationType = ValidationType.CheckList };
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals("ManualTask"))
			{
				var verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);
				if (!reader.IsEmptyElement)
				{
					// Move to first child.
					reader.Read();
					while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
					{
						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Description")
						{
							if (!reader.IsEmptyElement)
								task.Description = reader.ReadString();
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName != "Description")
						{
							reader.Skip();
						}
					} // while
				}
				if (verdict != ExecutionStatus.NotStarted)
					task.TaskExecutions.Add(new ManualTaskExecution { Verdict = verdict });
			} // outer if
			return task;
		}

		/// <summary>
		/// Unlike the outbound reader, this one has no UseDefaultConnection attribute to consult,
		/// so the default connection depends only on Host and Port.
		/// </summary>
		private InboundMessageTaskDefinition ReadInboundPacket(XmlReader reader)
		{
			var task = new InboundMessageTaskDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName.Equals("InboundPacket"))
			{
				var host = reader["Host"];
				var port = FormatUtil.TryParseInt( reader[ "Port" ] );
				var connectionTimeout = FormatUtil.TryParseDouble(reader["ConnectionTimeout"]);
				task.UseDefaultConnection = String.IsNullOrEmpty(host) && port == 0;
				if (!task.UseDefaultConnection)
				{
                    var connection = ApplicationContext.Instance.CommonSettings.CreateNetworkConnectionIfNotExists( host,
                                                                                                                    port,
                                                                                                                    connectionTimeout );

					task.NetworkConnectionId = connection.Id;
				}
				var receivedMessage = String.Empty;
				var returnedMessage = String.Empty;
				var verdict = EnumUtil.TryParse(reader["Verdict"], ExecutionStatus.NotStarted);
                task.ReceiverType = ReceiverType.MLLPr2; // Default value

				// Receiver type is missing in earlier TestPad file version even if the concept was there.
				if (!reader.IsEmptyElement)
				{
					// Move to first child.
					reader.Read();
					while (reader.NodeType != XmlNodeType.EndElement && reader.LocalName != GetType().Name)
					{
						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "ReceivedMessage")
						{
							if (!reader.IsEmptyElement)
								receivedMessage = reader.ReadString();
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "ReturnedMessage")
						{
							if (!reader.IsEmptyElement)
								returnedMessage = reader.ReadString();
							reader.Read();
						}

						if (reader.MoveToContent() == XmlNodeType.Element &&
							!(reader.LocalName == "ReceivedMessage" || reader.LocalName == "ReturnedMessage"))
						{
							reader.Skip();
						}
					} // while
				}
				// The execution is given the same fixed receiver type as the task, together with
				// the received and returned message text.
				if (verdict != ExecutionStatus.NotStarted)
					task.TaskExecutions.Add(new InboundMessageTaskExecution { Verdict = verdict, Result = receivedMessage, ReturnedMessage = returnedMessage, ReceiverType = ReceiverType.MLLPr2});
			} // outer if
			return task;
		}

		/// <summary>
		/// Reads a generic key, operator and value check. Like every validation reader, it consumes
		/// the whole element and leaves the reader on the next sibling.
		/// </summary>
		private BasicValidation ReadDefaultValidation(XmlReader reader)
		{
			var validation = new BasicValidation();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// IsEmptyElement has to be captured before ReadStartElement, because afterwards
				// the reader is no longer on the start tag.
				var isEmpty = reader.IsEmptyElement;
				validation.Enabled = FormatUtil.TryParseBool( reader[ "Enabled" ] );
				// A missing Key or Value is stored as an empty string, never as null.
				validation.Key = reader["Key"] != null ? reader["Key"] : String.Empty;
				validation.Operator = EnumUtil.TryParse(reader["Operator"],
					ValidationOperationType.MustContain);
				validation.Value = reader["Value"] != null ? reader["Value"] : String.Empty;
				// On a self-closing element ReadStartElement consumes the whole element, which is
				// why ReadEndElement is called only when the element was not empty.
				reader.ReadStartElement();
				if (!isEmpty)
				{
					// All child elements are discarded; the loop stops at the closing tag, which
					// ReadEndElement then consumes.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}
				
			} // outer if
			return validation;
		}

		/// <summary>
		/// The outer element supplies Enabled and Value, and the field location is filled in by the
		/// overload that reads the nested HL7Validation element.
		/// </summary>
		private HL7Validation ReadHL7Validation(XmlReader reader)
		{
			var validation = new HL7Validation();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				var isEmpty = reader.IsEmptyElement;
				validation.Enabled = FormatUtil.TryParseBool( reader[ "Enabled" ] );
				// The outer Value is passed down as RightCriteria, since the nested element does
				// not carry its own criteria.
				var rightCriteria = reader["Value"];
				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// Every nested HL7Validation writes into the same object, so if there are
						// several, the last one's location and operators win.
						if (reader.LocalName == "HL7Validation")
						{
							ReadHL7Validation(reader, validation, rightCriteria);
						}
						else
							reader.Skip();
					}
					reader.ReadEndElement();
				}

			} // outer if
			return validation;
		}

		/// <summary>
		/// Keeps only Enabled and the expected message from the Value attribute; the expected
		/// message stays null when Value is missing. Children are skipped.
		/// </summary>
		private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
		{
			var validation = new MessageComparisonValidation();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				var isEmpty = reader.IsEmptyElement;
				validation.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
				validation.ExpectedMessage = reader["Value"];
				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}

			} // outer if
			return validation;
		}
		/// <summary>
		/// Keeps only the Enabled flag; any children are skipped and the whole element is consumed.
		/// </summary>
		private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
		{
			var validation = new MessageConformanceValidation();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				var isEmpty = reader.IsEmptyElement;
				validation.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
				
				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}

			} // outer if
			return validation;
		}

		/// <summary>
		/// Fills the location and filter fields of a validation that already exists from the nested
		/// element's attributes, then consumes that element. Attributes that are missing or do not
		/// parse fall back to the defaults given here.
		/// </summary>
		private void ReadHL7Validation(XmlReader reader, HL7Validation validation, string rightCriteria)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				var isEmpty = reader.IsEmptyElement;
				validation.Segment = reader["Segment"];
				validation.Field = FormatUtil.TryParseInt(reader["Field"]);
				validation.FieldRepetition = FormatUtil.TryParseInt(reader["FieldRepetition"]);
				validation.Component = FormatUtil.TryParseInt(reader["Component"]);
				validation.SubComponent = FormatUtil.TryParseInt(reader["SubComponent"]);
				validation.IsType = EnumUtil.TryParse(reader["IsType"], FilterIsType.Is);
				validation.OperationType = EnumUtil.TryParse(reader["OperationType"],
					FilterOperationType.Like);
				validation.RightCriteria = rightCriteria;
				validation.OperatorType = EnumUtil.TryParse(reader["OperatorType"], OperatorType.And);
				validation.OpeningParentheses = reader["OpeningParentheses"];
				validation.ClosingParentheses = reader["ClosingParentheses"];
				// The reader leaves the nested element here, so the outer loop in
				// ReadHL7Validation can move on to the next sibling.
				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}
			} // outer if
		}
	}
}
