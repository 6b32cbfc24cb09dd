/*
 * Turns a scenario suite XML document into an object tree: the suite holds scenarios, each
 * scenario holds actions, each action holds tasks, and each task may carry validations. Each
 * reader method starts with the XmlReader on an element. It reads that element's attributes first,
 * then consumes the start tag, walks the child elements while skipping unknown ones, and consumes
 * the end tag, so the caller finds the reader just past the element. Recorded results are rebuilt
 * bottom-up: a task with a verdict other than NotStarted gets one execution, and each level above
 * wraps a child's executions in a new parent execution and links them through ParentId. Reading a
 * suite also writes database and network connections into the shared ApplicationContext settings,
 * so it has effects beyond the returned object.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Almevan.Test.BusinessObject
{
	/// <summary>
	/// Reads one layout of the scenario suite XML. The public Read methods fulfil
	/// IScenarioSuiteReader, and the private ones handle the concrete task and validation elements.
	/// The class holds no instance fields.
	/// </summary>
	public class ScenarioSuiteReader_v3_1 : IScenarioSuiteReader
	{
		/// <summary>
		/// Builds a suite from the element the reader is on. Unlike the lower-level readers, it
		/// does not call MoveToContent first, so the caller must already have placed the reader on
		/// the suite element. On any other node type it returns an empty suite and does not move
		/// the reader.
		/// </summary>
		public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
		{
			ScenarioSuiteDefinition scenarioSuiteDefinition = new ScenarioSuiteDefinition();
			if (reader.NodeType == XmlNodeType.Element)
			{
				// Captured before ReadStartElement because after that call the reader sits on the
				// first child, and IsEmptyElement no longer describes the suite element. For an
				// empty element, ReadStartElement consumes the whole thing, so no ReadEndElement
				// may follow.
				bool isEmptyElement = reader.IsEmptyElement;
				// All attributes are read here, while the reader is still on the start tag. The
				// indexer returns null for a missing attribute, and that null is passed to the
				// FormatUtil parsers as is.
				scenarioSuiteDefinition.Id = FormatUtil.TryParseInt(reader["Id"]);
				scenarioSuiteDefinition.Name = reader["Name"];
				// Waits are parsed as doubles and then truncated toward zero by the cast, so "2.9"
				// becomes 2 and "-1.5" becomes -1. Task-level waits further down are parsed as
				// ints instead.
				scenarioSuiteDefinition.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
				scenarioSuiteDefinition.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
				scenarioSuiteDefinition.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
				scenarioSuiteDefinition.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
				scenarioSuiteDefinition.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader["InstanciateGeneratedParameterValuesNow"]);
				// The suite's last run time and error are kept aside and are used only if some
				// scenario carries recorded executions.
				DateTime startTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
				string error = reader["LastExecutionError"];
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					// MoveToContent skips whitespace and comments. The loop ends at the suite's
					// end tag or at any non-element content, and every branch must advance past
					// the current child, or the loop would see it again.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == "Description")
						{
							// Line endings are normalised: every CR is dropped, then each LF
							// becomes Environment.NewLine. So "a\r\nb" and "a\nb" both end up as
							// "a" + NewLine + "b", and a lone CR disappears.
							scenarioSuiteDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == "RelatedStories")
						{
							// The RelatedStories element fills Requirements, using the same
							// line-ending rule as Description.
							scenarioSuiteDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == "Notes")
						{
							scenarioSuiteDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == "Scenario")
						{
							// Scenarios are kept in document order, and their Sequence values are
							// set after the loop.
							ScenarioDefinition scenarioDefinition = this.ReadScenarioDefinition(reader);
							scenarioSuiteDefinition.Scenarios.Add(scenarioDefinition);
							// Each scenario that comes with recorded executions gets its own new
							// suite execution, stamped with the suite-level time and error. A
							// suite with three such scenarios therefore ends up with three suite
							// executions.
							if (scenarioDefinition.ContainsScenarioExecution)
							{
								ScenarioSuiteExecution scenarioSuiteExecution = new ScenarioSuiteExecution
								{
									StartTime = startTime,
									Error = error
								};
								// Each of the scenario's executions is pointed at the new suite
								// execution through ParentId, using whatever Id the new object was
								// created with.
								scenarioDefinition.ScenarioExecutions.ForEach(delegate(ScenarioExecution entry)
								{
									entry.ParentId = scenarioSuiteExecution.Id;
								});
								scenarioSuiteDefinition.ScenarioSuiteExecutions.Add(scenarioSuiteExecution);
								// Called after the new execution has been added to the suite, and
								// after the scenario was added to Scenarios, so both are in place
								// when the verdict and error are set.
								ScenarioSuiteExecution.SetVerdictAndError(scenarioSuiteDefinition, scenarioSuiteExecution);
							}
						}
						else if (reader.LocalName == "Variable")
						{
							// A Variable element is read as a Generator that takes its Name
							// attribute and holds a single Variable.
							Generator generator = new Generator
							{
								Name = reader["Name"]
							};
							// When the attribute is missing or empty, the generator keeps its
							// default ValueType. "DictionaryTable" maps to Dictionary, and any
							// other text is parsed as a GeneratorValueType name, with an unknown
							// name becoming CustomValue.
							string instantiatedObjectType = reader["InstantiatedObjectType"];
							if (!string.IsNullOrEmpty(instantiatedObjectType))
							{
								if (instantiatedObjectType == "DictionaryTable")
								{
									generator.ValueType = GeneratorValueType.Dictionary;
								}
								else
								{
									generator.ValueType = EnumUtil.TryParse<GeneratorValueType>(instantiatedObjectType, GeneratorValueType.CustomValue);
								}
							}
							// A non-empty PrefixVariable or SuffixVariable takes precedence over
							// the plain Prefix or Suffix attribute.
							string prefixVariable = reader["PrefixVariable"];
							string prefix = (!string.IsNullOrEmpty(prefixVariable)) ? prefixVariable : reader["Prefix"];
							string suffixVariable = reader["SuffixVariable"];
							string suffix = (!string.IsNullOrEmpty(suffixVariable)) ? suffixVariable : reader["Suffix"];
							// Builds prefix + "{0}" + suffix, where the doubled braces yield a
							// literal placeholder. Null parts format as empty, so Prefix "ID-"
							// with no suffix gives "ID-{0}".
							string text = string.Format("{0}{{0}}{1}", prefix, suffix);
							// With neither a prefix nor a suffix the text is exactly "{0}", and
							// Format is left at whatever value the new Generator holds.
							if (text != "{0}")
							{
								generator.Format = text;
							}
							// Reads from the Variable element itself, so this call must be what
							// moves the reader past that element for the loop to continue.
							Variable item = GeneratorReaderUtil.ReadVariable(reader);
							generator.Variables.Add(item);
							scenarioSuiteDefinition.Generators.Add(generator);
						}
						else if (reader.LocalName == "Generator")
						{
							// Generator elements read themselves through ReadXml. The result goes
							// into the same Generators list as converted Variable elements, in
							// document order.
							Generator generator2 = new Generator();
							generator2.ReadXml(reader);
							scenarioSuiteDefinition.Generators.Add(generator2);
						}
						else if (reader.LocalName == "DatabaseConnection")
						{
							// DatabaseConnection children are not stored on the suite; they are
							// merged into the process-wide CommonSettings instead.
							DatabaseConnection databaseConnection = new DatabaseConnection();
							databaseConnection.ReadXml(reader);
							// A connection already registered under the same name wins, and the
							// one from the file is dropped. The continue is fine here because
							// ReadXml has already consumed the element.
							if (ApplicationContext.Instance.CommonSettings.DatabaseConnections != null && ApplicationContext.Instance.CommonSettings.DatabaseConnections.Any((DatabaseConnection p) => p.Name == databaseConnection.Name))
							{
								continue;
							}
							ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(databaseConnection.Name, databaseConnection.DatabaseType, databaseConnection.ConnectionString);
						}
						else if (reader.LocalName == "NetworkConnection")
						{
							NetworkConnection networkConnection = new NetworkConnection();
							networkConnection.ReadXml(reader);
							// Network connections use add-or-replace instead, so for them the
							// file's entry wins over an existing one.
							ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(networkConnection);
						}
						else
						{
							// Unknown children are skipped together with their subtrees, so
							// foreign elements do not stop the read.
							reader.Skip();
						}
					}
					// Consumes the suite's end tag, leaving the reader on the node after the
					// suite. If the loop stopped on text instead of an end tag, ReadEndElement
					// throws an XmlException.
					reader.ReadEndElement();
				}
				// Sequence is rewritten as each scenario's zero-based position in document order,
				// so three scenarios get 0, 1 and 2.
				if (scenarioSuiteDefinition.ContainsScenario)
				{
					for (int i = 0; i < scenarioSuiteDefinition.Scenarios.Count; i++)
					{
						scenarioSuiteDefinition.Scenarios[i].Sequence = i;
					}
				}
			}
			return scenarioSuiteDefinition;
		}

		/// <summary>
		/// Returns a new ScenarioSuiteExecution without reading from or moving the reader.
		/// </summary>
		public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
		{
			return new ScenarioSuiteExecution();
		}

		/// <summary>
		/// Builds a scenario from the next element, in the same order as the suite reader:
		/// attributes first, then children, then the end tag. It calls MoveToContent itself, so it
		/// can start on whitespace before the element. If no element follows, it returns an empty
		/// ScenarioDefinition.
		/// </summary>
		public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
		{
			ScenarioDefinition scenarioDefinition = new ScenarioDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				scenarioDefinition.Id = FormatUtil.TryParseInt(reader["Id"]);
				scenarioDefinition.Name = reader["Name"];
				// LoopQuantity is stored as the raw attribute string, and is null when absent; no
				// numeric parsing happens here.
				scenarioDefinition.LoopQuantity = reader["LoopQuantity"];
				// PercentToExecute is parsed as an integer, and no range check is applied here.
				scenarioDefinition.PercentToExecute = FormatUtil.TryParseInt(reader["PercentToExecute"]);
				scenarioDefinition.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
				scenarioDefinition.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
				scenarioDefinition.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
				scenarioDefinition.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
				scenarioDefinition.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader["InstanciateGeneratedParameterValuesNow"]);
				// The scenario's own time and error are held for any scenario execution built from
				// its actions.
				DateTime startTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
				string error = reader["LastExecutionError"];
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == "Description")
						{
							scenarioDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == "RelatedStories")
						{
							scenarioDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == "Notes")
						{
							scenarioDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == "Action")
						{
							// Actions are read with the same pattern, and the returned action is
							// added even when it has no tasks.
							ActionDefinition actionDefinition = this.ReadActionDefinition(reader);
							scenarioDefinition.Actions.Add(actionDefinition);
							// Mirrors the suite level: each action with recorded executions
							// produces a separate new scenario execution, and that action's
							// executions are re-parented to it.
							if (actionDefinition.ContainsActionExecution)
							{
								ScenarioExecution scenarioExecution = new ScenarioExecution
								{
									StartTime = startTime,
									Error = error
								};
								actionDefinition.ActionExecutions.ForEach(delegate(ActionExecution entry)
								{
									entry.ParentId = scenarioExecution.Id;
								});
								scenarioDefinition.ScenarioExecutions.Add(scenarioExecution);
								// SetVerdictAndError runs once for each such action, after its
								// scenario execution has been added.
								ScenarioExecution.SetVerdictAndError(scenarioDefinition, scenarioExecution);
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				// Actions are renumbered 0 to n-1 in the order they were read.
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
		/// Returns a new ScenarioExecution built with an empty string, without reading from or
		/// moving the reader.
		/// </summary>
		public ScenarioExecution ReadScenarioExecution(XmlReader reader)
		{
			return new ScenarioExecution(string.Empty);
		}

		/// <summary>
		/// Builds an action from the next element; an action groups tasks, and this method has the
		/// same shape as ReadScenarioDefinition.
		/// </summary>
		public ActionDefinition ReadActionDefinition(XmlReader reader)
		{
			ActionDefinition actionDefinition = new ActionDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				actionDefinition.Id = FormatUtil.TryParseInt(reader["Id"]);
				actionDefinition.Name = reader["Name"];
				actionDefinition.LoopQuantity = reader["LoopQuantity"];
				actionDefinition.PercentToExecute = FormatUtil.TryParseInt(reader["PercentToExecute"]);
				actionDefinition.MinWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MinWaitBeforeStart"]);
				actionDefinition.MaxWaitBeforeStart = (int)FormatUtil.TryParseDouble(reader["MaxWaitBeforeStart"]);
				actionDefinition.MinWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MinWaitAfterEnd"]);
				actionDefinition.MaxWaitAfterEnd = (int)FormatUtil.TryParseDouble(reader["MaxWaitAfterEnd"]);
				actionDefinition.InstanciateGeneratedParameterValuesNow = FormatUtil.TryParseBool(reader["InstanciateGeneratedParameterValuesNow"]);
				DateTime startTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
				string error = reader["LastExecutionError"];
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == "Description")
						{
							actionDefinition.Description = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == "RelatedStories")
						{
							actionDefinition.Requirements = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == "Notes")
						{
							actionDefinition.Notes = reader.ReadElementString().Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == "Task")
						{
							// ReadTaskDefinition returns null when the Task element had no
							// recognised kind child. The element is already consumed by then, so
							// continue simply moves on to the next child without adding anything.
							BaseTaskDefinition baseTaskDefinition = this.ReadTaskDefinition(reader);
							if (baseTaskDefinition == null)
							{
								continue;
							}
							actionDefinition.Tasks.Add(baseTaskDefinition);
							// Only tasks with a recorded execution create an ActionExecution,
							// which carries the action's own LastExecutionTime and
							// LastExecutionError.
							if (baseTaskDefinition.ContainsTaskExecution)
							{
								ActionExecution actionExecution = new ActionExecution
								{
									StartTime = startTime,
									Error = error
								};
								baseTaskDefinition.TaskExecutions.ForEach(delegate(BaseTaskExecution entry)
								{
									entry.ParentId = actionExecution.Id;
								});
								actionDefinition.ActionExecutions.Add(actionExecution);
								ActionExecution.SetVerdictAndError(actionDefinition, actionExecution);
							}
						}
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
						// Null tasks were never added, so the sequence numbers have no gaps: a
						// Task, an empty Task and another Task give 0 and 1.
						actionDefinition.Tasks[i].Sequence = i;
					}
				}
			}
			return actionDefinition;
		}

		/// <summary>
		/// Returns a new ActionExecution built with an empty string, without reading from or moving
		/// the reader.
		/// </summary>
		public ActionExecution ReadActionExecution(XmlReader reader)
		{
			return new ActionExecution(string.Empty);
		}

		/// <summary>
		/// Task elements are wrappers: the common attributes sit on Task, while the concrete kind
		/// comes from a child element such as Query or OutboundPacket. Returns null when the reader
		/// is not on an element or when no known kind child is found.
		/// </summary>
		public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
		{
			BaseTaskDefinition baseTaskDefinition = null;
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				int id = FormatUtil.TryParseInt(reader["Id"]);
				string name = reader["Name"];
				EnumUtil.TryParse<ExecutionStatus>(reader["Status"], ExecutionStatus.NotStarted);
				DateTime startTime = FormatUtil.TryParseDateTime(reader["LastExecutionTime"]);
				string error = reader["LastExecutionError"];
				// Task waits are parsed directly as integers, unlike the
				// parse-as-double-then-truncate used at the suite, scenario and action levels.
				int minWaitBeforeStart = FormatUtil.TryParseInt(reader["MinWaitBeforeStart"]);
				int maxWaitBeforeStart = FormatUtil.TryParseInt(reader["MaxWaitBeforeStart"]);
				int minWaitAfterEnd = FormatUtil.TryParseInt(reader["MinWaitAfterEnd"]);
				int maxWaitAfterEnd = FormatUtil.TryParseInt(reader["MaxWaitAfterEnd"]);
				// Validation children are collected separately and attached only once the concrete
				// task object exists, because they may appear before the kind element.
				List<Validation> list = new List<Validation>();
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// If several kind children are present, each replaces the previous object,
						// so the last one in the file wins and the earlier ones are lost.
						if (reader.LocalName == "Query")
						{
							baseTaskDefinition = this.ReadQuery(reader);
						}
						else if (reader.LocalName == "OutboundPacket")
						{
							baseTaskDefinition = this.ReadOutboundPacket(reader);
						}
						else if (reader.LocalName == "ManualTask")
						{
							baseTaskDefinition = this.ReadManualTask(reader);
						}
						else if (reader.LocalName == "InboundPacket")
						{
							baseTaskDefinition = this.ReadInboundPacket(reader);
						}
						else if (reader.LocalName == "CommandLineTask")
						{
							baseTaskDefinition = this.ReadCommandLineTask(reader);
						}
						else if (reader.LocalName == "HL7FileReaderTask")
						{
							baseTaskDefinition = this.ReadHL7FileReaderTask(reader);
						}
						else if (reader.LocalName == "Validation")
						{
							list.Add(this.ReadValidation(reader));
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				// The wrapper's attributes are copied onto the concrete task only after the loop,
				// overwriting any value the kind reader set for these properties.
				if (baseTaskDefinition != null)
				{
					baseTaskDefinition.Id = id;
					baseTaskDefinition.Name = name;
					baseTaskDefinition.MinWaitBeforeStart = minWaitBeforeStart;
					baseTaskDefinition.MaxWaitBeforeStart = maxWaitBeforeStart;
					baseTaskDefinition.MinWaitAfterEnd = minWaitAfterEnd;
					baseTaskDefinition.MaxWaitAfterEnd = maxWaitAfterEnd;
					// An empty list is stored as null, so users of the task see null rather than
					// an empty collection when there is no Validation child.
					baseTaskDefinition.Validations = ((list.Count > 0) ? list : null);
					// Only TaskExecutions[0] receives the wrapper's time and error. The kind
					// readers below each add at most one execution.
					if (baseTaskDefinition.ContainsTaskExecution)
					{
						baseTaskDefinition.TaskExecutions[0].StartTime = startTime;
						baseTaskDefinition.TaskExecutions[0].Error = error;
					}
				}
			}
			return baseTaskDefinition;
		}

		/// <summary>
		/// Returns a new ManualTaskExecution built with an empty string, without reading from or
		/// moving the reader.
		/// </summary>
		public BaseTaskExecution ReadTaskExecution(XmlReader reader)
		{
			return new ManualTaskExecution(string.Empty);
		}

		/// <summary>
		/// Picks a validation reader based on the ValidationType attribute of the current element.
		/// The reader must already be on that element, because the attribute is read before any
		/// MoveToContent.
		/// </summary>
		public Validation ReadValidation(XmlReader reader)
		{
			// The name "MessageValidation" is treated as MessageConformance. Any other text is
			// parsed as a ValidationType, and missing or unknown values become Default.
			ValidationType validationType = (reader["ValidationType"] == "MessageValidation") ? ValidationType.MessageConformance : EnumUtil.TryParse<ValidationType>(reader["ValidationType"], ValidationType.Default);
			if (validationType == ValidationType.HL7)
			{
				return this.ReadHL7Validation(reader);
			}
			// HL7, MessageComparison and MessageConformance each have their own reader. Every
			// other type, including Default, is read as a BasicValidation.
			if (validationType != ValidationType.MessageComparison)
			{
				if (validationType != ValidationType.MessageConformance)
				{
					return this.ReadDefaultValidation(reader);
				}
				return this.ReadMessageConformanceValidation(reader);
			}
			else
			{
				return this.ReadMessageComparisonValidation(reader);
			}
		}

		/// <summary>
		/// Reads a Query kind element into an SQL query task, taking the connection attributes as
		/// written.
		/// </summary>
		private SQLQueryTaskDefinition ReadQuery(XmlReader reader)
		{
			SQLQueryTaskDefinition sqlqueryTaskDefinition = new SQLQueryTaskDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				sqlqueryTaskDefinition.UseDefaultConnection = FormatUtil.TryParseBool(reader["UseDefaultConnection"]);
				sqlqueryTaskDefinition.DatabaseConnectionName = reader["DatabaseConnectionName"];
				// Verdict decides whether an execution is recorded: NotStarted, or a missing or
				// unparsable value, means none is.
				ExecutionStatus executionStatus = EnumUtil.TryParse<ExecutionStatus>(reader["Verdict"], ExecutionStatus.NotStarted);
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == "SQLQuery")
						{
							// Only the SQLQuery child is used, and its text passes through
							// ScenarioSuiteReader_v3_4.SurroundVariableWithQuotes before being
							// stored. Other children are skipped.
							sqlqueryTaskDefinition.SQLQuery = ScenarioSuiteReader_v3_4.SurroundVariableWithQuotes(reader.ReadElementString());
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				// For any other status, a single execution holding only the verdict is added. Its
				// start time and error are filled in afterwards by ReadTaskDefinition.
				if (executionStatus != ExecutionStatus.NotStarted)
				{
					sqlqueryTaskDefinition.TaskExecutions.Add(new SQLQueryTaskExecution
					{
						Verdict = executionStatus
					});
				}
			}
			return sqlqueryTaskDefinition;
		}

		/// <summary>
		/// Reads an OutboundPacket kind element into an outbound message task.
		/// </summary>
		private OutboundMessageTaskDefinition ReadOutboundPacket(XmlReader reader)
		{
			OutboundMessageTaskDefinition outboundMessageTaskDefinition = new OutboundMessageTaskDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				outboundMessageTaskDefinition.UseDefaultConnection = FormatUtil.TryParseBool(reader["UseDefaultConnection"]);
				outboundMessageTaskDefinition.NetworkConnectionId = reader["NetworkConnectionId"];
				// DEFAULT_CONNECTION_ATTEMPTS is passed as the fallback value for a missing or
				// unparsable attribute.
				outboundMessageTaskDefinition.ConnectionAttempts = FormatUtil.TryParseInt(reader["ConnectionAttempts"], OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS);
				outboundMessageTaskDefinition.UseXmlFormat = FormatUtil.TryParseBool(reader["UseXmlFormat"]);
				outboundMessageTaskDefinition.UseFile = FormatUtil.TryParseBool(reader["UseFile"]);
				outboundMessageTaskDefinition.SpecificationId = reader["SpecificationId"];
				// A missing or unknown delimiter name falls back to R.
				outboundMessageTaskDefinition.SegmentDelimiter = EnumUtil.TryParse<EndOfLineDelimiterType>(reader["SegmentDelimiter"], EndOfLineDelimiterType.R);
				outboundMessageTaskDefinition.FilePath = reader["FilePath"];
				outboundMessageTaskDefinition.LibraryFilePath = reader["LibraryFilePath"];
				outboundMessageTaskDefinition.LogsFilePath = reader["LogsFilePath"];
				// ExpectedMessageCount falls back to -1 here, and also in the inbound and file
				// reader tasks.
				outboundMessageTaskDefinition.ExpectedMessageCount = FormatUtil.TryParseInt(reader["ExpectedMessageCount"], -1);
				outboundMessageTaskDefinition.LogsFileAppend = FormatUtil.TryParseBool(reader["LogsFileAppend"]);
				// CallResult text is kept aside and used only if a verdict was recorded; without
				// one it is discarded.
				string result = string.Empty;
				ExecutionStatus executionStatus = EnumUtil.TryParse<ExecutionStatus>(reader["Verdict"], ExecutionStatus.NotStarted);
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == "Packet")
						{
							// Packet text is stored as read, without the line-ending normalisation
							// applied to descriptions.
							outboundMessageTaskDefinition.Packet = reader.ReadElementString();
						}
						else if (reader.LocalName == "CallResult")
						{
							result = reader.ReadElementString();
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				if (executionStatus != ExecutionStatus.NotStarted)
				{
					outboundMessageTaskDefinition.TaskExecutions.Add(new OutboundMessageTaskExecution
					{
						Verdict = executionStatus,
						Result = result
					});
				}
			}
			return outboundMessageTaskDefinition;
		}

		/// <summary>
		/// Reads a ManualTask kind element. Its ValidationType is CheckList even when the reader is
		/// not on an element.
		/// </summary>
		private ManualTaskDefinition ReadManualTask(XmlReader reader)
		{
			ManualTaskDefinition manualTaskDefinition = new ManualTaskDefinition();
			manualTaskDefinition.ValidationType = ValidationType.CheckList;
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				ExecutionStatus executionStatus = EnumUtil.TryParse<ExecutionStatus>(reader["Verdict"], ExecutionStatus.NotStarted);
				// The Comment attribute becomes the execution's Result when a verdict is present.
				string result = reader["Comment"];
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == "Description")
						{
							// The Description is stored raw here, unlike suite, scenario and
							// action descriptions, whose line endings are normalised.
							manualTaskDefinition.Description = reader.ReadElementString();
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				if (executionStatus != ExecutionStatus.NotStarted)
				{
					manualTaskDefinition.TaskExecutions.Add(new ManualTaskExecution
					{
						Verdict = executionStatus,
						Result = result
					});
				}
			}
			return manualTaskDefinition;
		}

		/// <summary>
		/// Reads an InboundPacket kind element into an inbound message task.
		/// </summary>
		private InboundMessageTaskDefinition ReadInboundPacket(XmlReader reader)
		{
			InboundMessageTaskDefinition inboundMessageTaskDefinition = new InboundMessageTaskDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				inboundMessageTaskDefinition.UseDefaultConnection = FormatUtil.TryParseBool(reader["UseDefaultConnection"]);
				inboundMessageTaskDefinition.NetworkConnectionId = reader["NetworkConnectionId"];
				inboundMessageTaskDefinition.LogsFilePath = reader["LogsFilePath"];
				inboundMessageTaskDefinition.SpecificationId = reader["SpecificationId"];
				// ListenToMessageCount falls back to 1.
				inboundMessageTaskDefinition.ListenToMessageCount = FormatUtil.TryParseInt(reader["ListenToMessageCount"], 1);
				inboundMessageTaskDefinition.ListenUntilTimeout = FormatUtil.TryParseBool(reader["ListenUntilTimeout"]);
				// ReceiverType is not read from the XML: both the definition and any execution are
				// set to MLLPr2.
				inboundMessageTaskDefinition.ReceiverType = ReceiverType.MLLPr2;
				inboundMessageTaskDefinition.ExpectedMessageCount = FormatUtil.TryParseInt(reader["ExpectedMessageCount"], -1);
				inboundMessageTaskDefinition.LogsFileAppend = FormatUtil.TryParseBool(reader["LogsFileAppend"]);
				inboundMessageTaskDefinition.PurgePendingMessages = FormatUtil.TryParseBool(reader["PurgePendingMessages"]);
				string result = string.Empty;
				string returnedMessage = string.Empty;
				ExecutionStatus executionStatus = EnumUtil.TryParse<ExecutionStatus>(reader["Verdict"], ExecutionStatus.NotStarted);
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// ReceivedMessage becomes the execution's Result and ReturnedMessage
						// becomes its ReturnedMessage; both stay empty strings if the element is
						// absent.
						if (reader.LocalName == "ReceivedMessage")
						{
							result = reader.ReadElementString();
						}
						else if (reader.LocalName == "ReturnedMessage")
						{
							returnedMessage = reader.ReadElementString();
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				if (executionStatus != ExecutionStatus.NotStarted)
				{
					inboundMessageTaskDefinition.TaskExecutions.Add(new InboundMessageTaskExecution
					{
						Verdict = executionStatus,
						Result = result,
						ReturnedMessage = returnedMessage,
						ReceiverType = ReceiverType.MLLPr2
					});
				}
			}
			return inboundMessageTaskDefinition;
		}

		/// <summary>
		/// Reads a CommandLineTask kind element. Only the FilePath and Parameters attributes and
		/// the Verdict are used, and every child element is skipped.
		/// </summary>
		private CommandLineTaskDefinition ReadCommandLineTask(XmlReader reader)
		{
			CommandLineTaskDefinition commandLineTaskDefinition = new CommandLineTaskDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				commandLineTaskDefinition.FilePath = reader["FilePath"];
				commandLineTaskDefinition.Parameters = reader["Parameters"];
				ExecutionStatus executionStatus = EnumUtil.TryParse<ExecutionStatus>(reader["Verdict"], ExecutionStatus.NotStarted);
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}
				if (executionStatus != ExecutionStatus.NotStarted)
				{
					commandLineTaskDefinition.TaskExecutions.Add(new CommandLineTaskExecution
					{
						Verdict = executionStatus
					});
				}
			}
			return commandLineTaskDefinition;
		}

		/// <summary>
		/// Reads an HL7FileReaderTask kind element into a file reader task.
		/// </summary>
		private FileReaderTaskDefinition ReadHL7FileReaderTask(XmlReader reader)
		{
			FileReaderTaskDefinition fileReaderTaskDefinition = new FileReaderTaskDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				HL7FileReaderType hl7FileReaderType = EnumUtil.TryParse<HL7FileReaderType>(reader["HL7FileReaderType"], HL7FileReaderType.Directory);
				// SingleFile is mapped to Directory, so the stored type is never SingleFile. Other
				// values are kept as parsed, and a missing or unparsable value falls back to
				// Directory.
				fileReaderTaskDefinition.HL7FileReaderType = ((hl7FileReaderType != HL7FileReaderType.SingleFile) ? hl7FileReaderType : HL7FileReaderType.Directory);
				fileReaderTaskDefinition.DirectoryPath = reader["DirectoryPath"];
				fileReaderTaskDefinition.FilenamePattern = reader["FilenamePattern"];
				fileReaderTaskDefinition.UseRegex = FormatUtil.TryParseBool(reader["UseRegex"]);
				fileReaderTaskDefinition.Username = reader["Username"];
				fileReaderTaskDefinition.Password = reader["Password"];
				fileReaderTaskDefinition.Timeout = FormatUtil.TryParseInt(reader["Timeout"]);
				fileReaderTaskDefinition.SpecificationId = reader["SpecificationId"];
				fileReaderTaskDefinition.ExpectedMessageCount = FormatUtil.TryParseInt(reader["ExpectedMessageCount"], -1);
				string result = string.Empty;
				ExecutionStatus executionStatus = EnumUtil.TryParse<ExecutionStatus>(reader["Verdict"], ExecutionStatus.NotStarted);
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// The Message child becomes the execution's Result; if there are several,
						// the last one wins.
						if (reader.LocalName == "Message")
						{
							result = reader.ReadElementString();
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				if (executionStatus != ExecutionStatus.NotStarted)
				{
					fileReaderTaskDefinition.TaskExecutions.Add(new FileReaderTaskExecution
					{
						Verdict = executionStatus,
						Result = result
					});
				}
			}
			return fileReaderTaskDefinition;
		}

		/// <summary>
		/// Reads a key, operator and value validation, skipping any child elements.
		/// </summary>
		private BasicValidation ReadDefaultValidation(XmlReader reader)
		{
			BasicValidation basicValidation = new BasicValidation();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				basicValidation.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
				// Missing Key or Value attributes become empty strings rather than null.
				basicValidation.Key = ((reader["Key"] != null) ? reader["Key"] : string.Empty);
				// Operator falls back to MustContain.
				basicValidation.Operator = EnumUtil.TryParse<ValidationOperationType>(reader["Operator"], ValidationOperationType.MustContain);
				basicValidation.Value = ((reader["Value"] != null) ? reader["Value"] : string.Empty);
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}
			}
			return basicValidation;
		}

		/// <summary>
		/// Reads an HL7 validation. Enabled and Value come from the Validation element, while the
		/// field location and operators come from its HL7Validation child.
		/// </summary>
		private HL7Validation ReadHL7Validation(XmlReader reader)
		{
			HL7Validation hl7Validation = new HL7Validation();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				hl7Validation.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
				// The Value attribute of the outer element is passed down as the right-hand
				// criteria for the child.
				string rightCriteria = reader["Value"];
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == "HL7Validation")
						{
							// Each HL7Validation child writes into the same object, so with
							// several children the last one's settings remain.
							this.ReadHL7Validation(reader, hl7Validation, rightCriteria);
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return hl7Validation;
		}

		/// <summary>
		/// Reads a message comparison validation, in which the Value attribute holds the expected
		/// message.
		/// </summary>
		private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
		{
			MessageComparisonValidation messageComparisonValidation = new MessageComparisonValidation();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				messageComparisonValidation.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
				messageComparisonValidation.ExpectedMessage = reader["Value"];
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == "HL7MessageComparisonFilter")
						{
							// A new filter object is created for each HL7MessageComparisonFilter
							// child and reads itself, so a later filter replaces an earlier one.
							messageComparisonValidation.HL7MessageComparisonFilter = new HL7MessageComparisonFilter();
							messageComparisonValidation.HL7MessageComparisonFilter.ReadXml(reader);
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return messageComparisonValidation;
		}

		/// <summary>
		/// Reads a message conformance validation, taking only Enabled and skipping all children.
		/// </summary>
		private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
		{
			MessageConformanceValidation messageConformanceValidation = new MessageConformanceValidation();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				messageConformanceValidation.Enabled = FormatUtil.TryParseBool(reader["Enabled"]);
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}
			}
			return messageConformanceValidation;
		}

		/// <summary>
		/// Fills the given HL7Validation from an HL7Validation child element instead of returning a
		/// new object. Enum parts fall back to Is, Equals and Or when missing or unknown.
		/// </summary>
		private void ReadHL7Validation(XmlReader reader, HL7Validation validation, string rightCriteria)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				validation.Segment = reader["Segment"];
				validation.Field = FormatUtil.TryParseInt(reader["Field"]);
				validation.FieldRepetition = FormatUtil.TryParseInt(reader["FieldRepetition"]);
				validation.Component = FormatUtil.TryParseInt(reader["Component"]);
				validation.SubComponent = FormatUtil.TryParseInt(reader["SubComponent"]);
				validation.IsType = EnumUtil.TryParse<FilterIsType>(reader["IsType"], FilterIsType.Is);
				validation.OperationType = EnumUtil.TryParse<FilterOperationType>(reader["OperationType"], FilterOperationType.Equals);
				// RightCriteria comes from the parent element's Value attribute, not from this
				// element.
				validation.RightCriteria = rightCriteria;
				validation.OperatorType = EnumUtil.TryParse<OperatorType>(reader["OperatorType"], OperatorType.Or);
				// Parentheses are kept as raw attribute strings, and are null when absent.
				validation.OpeningParentheses = reader["OpeningParentheses"];
				validation.ClosingParentheses = reader["ClosingParentheses"];
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}
			}
		}

		/// <summary>
		/// Returns a new ScenarioSuiteDocument without reading from or moving the reader.
		/// </summary>
		public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
		{
			return new ScenarioSuiteDocument();
		}

		/// <summary>
		/// Attribute names of this XML layout. Most of them also appear as string literals in the
		/// read methods above, so a rename has to be made in both places.
		/// </summary>
		public const string XML_ATTRIBUTE_ID = "Id";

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

		public const string XML_ATTRIBUTE_VERDICT = "Verdict";

		public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";

		public const string XML_ATTRIBUTE_LIBRARY_FILE_PATH = "LibraryFilePath";

		public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";

		public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";

		public const string XML_ATTRIBUTE_CONNECTION_ATTEMPTS = "ConnectionAttempts";

		public const string XML_ATTRIBUTE_USE_XML_FORMAT = "UseXmlFormat";

		public const string XML_ATTRIBUTE_USE_FILE = "UseFile";

		public const string XML_ATTRIBUTE_SPECIFICATION_ID = "SpecificationId";

		public const string XML_ATTRIBUTE_SEGMENT_DELIMITER = "SegmentDelimiter";

		public const string XML_ATTRIBUTE_PARAMETERS = "Parameters";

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

		public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";

		public const string XML_ATTRIBUTE_COMMENT = "Comment";

		public const string XML_ATTRIBUTE_LOGS_FILE_PATH = "LogsFilePath";

		public const string XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT = "ListenToMessageCount";

		public const string XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT = "ListenUntilTimeout";

		public const string XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT = "ExpectedMessageCount";

		public const string XML_ATTRIBUTE_HL7_FILE_READER_TYPE = "HL7FileReaderType";

		public const string XML_ATTRIBUTE_DIRECTORY_PATH = "DirectoryPath";

		public const string XML_ATTRIBUTE_FILENAME_PATTERN = "FilenamePattern";

		public const string XML_ATTRIBUTE_USE_REGEX = "UseRegex";

		public const string XML_ATTRIBUTE_USERNAME = "Username";

		public const string XML_ATTRIBUTE_PASSWORD = "Password";

		public const string XML_ATTRIBUTE_TIMEOUT = "Timeout";

		public const string XML_ATTRIBUTE_LOGS_FILE_APPEND = "LogsFileAppend";

		public const string XML_ATTRIBUTE_PURGE_PENDING_MESSAGES = "PurgePendingMessages";

		/// <summary>
		/// Element names. Of these, OutboundPacket, Query, ManualTask, InboundPacket,
		/// CommandLineTask and HL7FileReaderTask are the kind children recognised inside a Task
		/// element.
		/// </summary>
		public const string XML_ELEMENT_SCENARIO = "Scenario";

		public const string XML_ELEMENT_ACTION = "Action";

		public const string XML_ELEMENT_TASK = "Task";

		public const string XML_ELEMENT_OUTBOUND_PACKET = "OutboundPacket";

		public const string XML_ELEMENT_QUERY = "Query";

		public const string XML_ELEMENT_MANUAL_TASK = "ManualTask";

		public const string XML_ELEMENT_INBOUND_PACKET = "InboundPacket";

		public const string XML_ELEMENT_COMMAND_LINE_TASK = "CommandLineTask";

		public const string XML_ELEMENT_HL7_FILE_READER_TASK = "HL7FileReaderTask";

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

		public const string XML_ELEMENT_NETWORK_CONNECTION = "NetworkConnection";

		public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER = "HL7MessageComparisonFilter";

		public const string XML_ELEMENT_GENERATOR = "Generator";

		public const string XML_ELEMENT_MESSAGE = "Message";
	}
}
