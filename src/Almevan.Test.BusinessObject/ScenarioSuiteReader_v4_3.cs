/*
 * Turns a scenario suite stored as XML into an object tree, descending from suite to scenarios,
 * actions, tasks and validations, with recorded execution elements read alongside each level. Each
 * read method expects the XmlReader on its element's start tag and reads the attributes first. It
 * then loops over the child elements, hands each known name to a nested reader, skips unknown
 * ones, and leaves the reader past the end tag so the parent's loop can go on. Tasks and
 * validations are routed by their Type attribute to type-specific readers that share helpers for
 * common attributes and children. Reading a suite also writes database and network connections
 * into the application-wide common settings, and renumbers scenario, action and task sequences by
 * their position in the file.
 */
namespace Almevan.Test.BusinessObject
{
	#region " Directives "

	using System;
	using System.Xml;
	using System.IO;
	using System.Linq;

	using Almevan.Shared;
	using Almevan.Shared.Json.Readers.JsonComparisonOptionsReader;
	using Almevan.Shared.Xml;
	using Almevan.Shared.Util;
	using Almevan.Shared.HL7;
	using Almevan.Shared.Reader;
	using Almevan.Shared.Entity;

	#endregion " Directives "

	/// <summary />
	public class ScenarioSuiteReader_v4_3 : IScenarioSuiteReader
	{
		#region " Constants "

		/// <summary>
		/// Every name below is compared verbatim against LocalName or looked up with the reader's
		/// attribute indexer, so each string value must match what is stored in suite files.
		/// Editing a value stops that item from being read out of existing files, while renaming a
		/// constant only affects code.
		/// </summary>
		public const String XML_ATTRIBUTE_ID 								= "Id";
		public const String XML_ATTRIBUTE_NAME 								= "Name";
		public const String XML_ATTRIBUTE_MIN_WAIT_BEFORE_START 			= "MinWaitBeforeStart";
		public const String XML_ATTRIBUTE_MAX_WAIT_BEFORE_START 			= "MaxWaitBeforeStart";
		public const String XML_ATTRIBUTE_MIN_WAIT_AFTER_END 				= "MinWaitAfterEnd";
		public const String XML_ATTRIBUTE_MAX_WAIT_AFTER_END 				= "MaxWaitAfterEnd";
		public const String XML_ATTRIBUTE_ENCODING 							= "Encoding";
		public const String XML_ATTRIBUTE_VALIDATION_TYPE 					= "ValidationType";
		public const String XML_ATTRIBUTE_SPECIFICATION_ID                  = "SpecificationId";

		//
		// Added in version 3.2
		//
		public const String XML_ATTRIBUTE_RECEIVED_MESSAGE_DATE 			= "ReceivedMessageDate";
		public const String XML_ATTRIBUTE_CALL_RESULT_DATE 					= "CallResultDate";
		public const String XML_ATTRIBUTE_LOOP_QUANTITY 					= "LoopQuantity";
		public const String XML_ATTRIBUTE_PERCENT_TO_EXECUTE 				= "PercentToExecute";
		/// <summary>
		/// The constant's name and its text are spelled differently; only the text matters when
		/// reading, so it must stay exactly as it appears in stored files.
		/// </summary>
		public const String XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW 			= "InstanciateGeneratedParameterValuesNow";
		public const String XML_ATTRIBUTE_FILE_PATH 						= "FilePath";
		public const String XML_ATTRIBUTE_LIBRARY_FILE_PATH 				= "LibraryFilePath";
		public const String XML_ATTRIBUTE_USE_DEFAULT_CONNECTION 			= "UseDefaultConnection";
		public const String XML_ATTRIBUTE_DATABASE_CONNECTION_NAME		 	= "DatabaseConnectionName";
		public const String XML_ATTRIBUTE_CONNECTION_ATTEMPTS 				= "ConnectionAttempts";
		public const String XML_ATTRIBUTE_WAIT_FOR_RESPONSE 				= "WaitForResponse";
		public const String XML_ATTRIBUTE_USE_XML_FORMAT 					= "UseXmlFormat";
		public const String XML_ATTRIBUTE_USE_XML_VALIDATION				= "UseXmlValidation";
		public const String XML_ATTRIBUTE_USE_FILE 							= "UseFile";
		public const String XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID 	= "ConfigurationSpecificationId";
		public const String XML_ATTRIBUTE_SEGMENT_DELIMITER 				= "SegmentDelimiter";
		public const String XML_ATTRIBUTE_PARAMETERS 						= "Parameters";
		public const String XML_ATTRIBUTE_ENABLED 							= "Enabled";
		public const String XML_ATTRIBUTE_TYPE 								= "Type";
		public const String XML_ATTRIBUTE_KEY 								= "Key";
		public const String XML_ATTRIBUTE_OPERATOR 							= "Operator";
		public const String XML_ATTRIBUTE_VALUE 							= "Value";
		public const String XML_ATTRIBUTE_SEGMENT 							= "Segment";
		public const String XML_ATTRIBUTE_FIELD 							= "Field";
		public const String XML_ATTRIBUTE_FIELD_REPETITION 					= "FieldRepetition";
		public const String XML_ATTRIBUTE_COMPONENT 						= "Component";
		public const String XML_ATTRIBUTE_SUB_COMPONENT 					= "SubComponent";
		public const String XML_ATTRIBUTE_IS_TYPE 							= "IsType";
		public const String XML_ATTRIBUTE_OPERATION_TYPE                    = "OperationType";
		public const String XML_ATTRIBUTE_RIGHT_CRITERIA                    = "RightCriteria";
		public const String XML_ATTRIBUTE_EXPECTED_VALUE 					= "ExpectedValue";
		public const String XML_ATTRIBUTE_OPERATOR_TYPE 					= "OperatorType";
		public const String XML_ATTRIBUTE_OPENING_PARENTHESES 				= "OpeningParentheses";
		public const String XML_ATTRIBUTE_CLOSING_PARENTHESES 				= "ClosingParentheses";
		public const String XML_ATTRIBUTE_EXPECTED_MESSAGE 					= "ExpectedMessage";
		public const String XML_ATTRIBUTE_NETWORK_CONNECTION_ID				= "NetworkConnectionId";
		public const String XML_ATTRIBUTE_COMMENT							= "Comment";
		public const String XML_ATTRIBUTE_LOGS_FILE_PATH					= "LogsFilePath";
		public const String XML_ATTRIBUTE_LOGS_FILE_ENCODING					= "LogsFileEncoding";
		public const String XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT			= "ListenToMessageCount";
		public const String XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT				= "ListenUntilTimeout";
		public const String XML_ATTRIBUTE_RECEIVER_TYPE						= "ReceiverType";
		public const String XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT			= "ExpectedMessageCount";
		public const String XML_ATTRIBUTE_HL7_FILE_READER_TYPE				= "HL7FileReaderType";
		public const String XML_ATTRIBUTE_FILENAME							= "Filename";
		public const String XML_ATTRIBUTE_DIRECTORY_PATH					= "DirectoryPath";
		public const String XML_ATTRIBUTE_USE_LIBRARY						= "UseLibrary";
		public const String XML_ATTRIBUTE_RECURSIVE_SEARCH					= "RecursiveSearch";
		public const String XML_ATTRIBUTE_FILENAME_PATTERN					= "FilenamePattern";
		public const String XML_ATTRIBUTE_USE_REGEX							= "UseRegex";
		public const String XML_ATTRIBUTE_USERNAME							= "Username";
		public const String XML_ATTRIBUTE_PASSWORD							= "Password";
		public const String XML_ATTRIBUTE_TIMEOUT							= "Timeout";
		public const String XML_ATTRIBUTE_MESSAGE_DATE						= "MessageDate";
		public const String XML_ATTRIBUTE_MESSAGE_OUTDATED					= "MessageOutdated";
		public const String XML_ATTRIBUTE_LOGS_FILE_APPEND					= "LogsFileAppend";
		public const String XML_ATTRIBUTE_PURGE_PENDING_MESSAGES			= "PurgePendingMessages";
		public const String XML_ATTRIBUTE_XPATH								= "XPath";
		public const String XML_ATTRIBUTE_PATH								= "Path";
		public const String XML_ATTRIBUTE_WEB_SERVICE_TYPE					= "WebServiceType";
		public const String XML_ATTRIBUTE_URI								= "Uri";
		public const String XML_ATTRIBUTE_SOAP_ACTION						= "SOAPAction";
		public const String XML_ATTRIBUTE_HTTP_METHOD						= "HttpMethod";

		//
		// Scenario suite execution, scenario content, action content, task content.
		//
		public const String XML_ATTRIBUTE_WAIT_BEFORE_START					= "WaitBeforeStart";
		public const String XML_ATTRIBUTE_WAIT_AFTER_END					= "WaitAfterEnd";
		public const String XML_ATTRIBUTE_LOOP_ITERATION					= "LoopIteration";
		public const String XML_ATTRIBUTE_START_TIME						= "StartTime";
		public const String XML_ATTRIBUTE_EXECUTION_TIME					= "ExecutionTime";
		public const String XML_ATTRIBUTE_END_TIME							= "EndTime";
		public const String XML_ATTRIBUTE_VERDICT							= "Verdict";

		//
		// Scenario suite attributes in version 3.3
		//
		public const String XML_ATTRIBUTE_DATABASE_TYPE						= "DatabaseType";
		public const String XML_ATTRIBUTE_CONNECTION_STRING					= "ConnectionString";
		public const String XML_ATTRIBUTE_FILE_READER_TYPE					= "FileReaderType";
		public const String XML_ATTRIBUTE_PARENT_ID							= "ParentId";
		public const String XML_ATTRIBUTE_COLUMN_NAME						= "ColumnName";
		/// <summary>
		/// Description is also an element name further down; XML keeps attribute and element names
		/// apart, so HL7 validations read it as an attribute while suites, scenarios, actions and
		/// tasks read it as a child element.
		/// </summary>
		public const String XML_ATTRIBUTE_DESCRIPTION						= "Description";
		public const String XML_ATTRIBUTE_VALIDATION						= "Validation";
		public const String XML_ATTRIBUTE_STATUS							= "Status";
		/// <summary>
		/// Result is also the text of XML_ELEMENT_RESULT: the check-list validation reads it as an
		/// attribute, while task executions read it as a child element's text.
		/// </summary>
		public const String XML_ATTRIBUTE_RESULT							= "Result";

		//
		// Added in version 3.4
		//
		public const String XML_ATTRIBUTE_LENGTH 							= "Length";

		//
		// Added in version 3.6
		//
		public const String XML_ATTRIBUTE_USE_CUSTOM_RESPONSE = "UseCustomResponse";
		public const String XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID = "CustomResponseSpecificationId";
		public const String XML_ATTRIBUTE_CUSTOM_RESPONSE_SEGMENT_DELIMITER = "CustomResponseSegmentDelimiter";

		//
		// Version 3.8
		//
		public const String XML_ATTRIBUTE_EXPECTED_STATUS_CODE = "ExpectedStatusCode";

		//
		// Version 3.9
		//
		public const String XML_ATTRIBUTE_ACTIVE_ENVIRONMENT_ID = "ActiveEnvironmentId";


		//
		// File version 2.0
		//
		public const String XML_ELEMENT_SCENARIO			= "Scenario";
		/// <summary>
		/// Element names are matched in the while loops of the read methods; a name not handled for
		/// the parent being read is skipped together with its whole subtree rather than raising an
		/// error.
		/// </summary>
		public const String XML_ELEMENT_ACTION				= "Action";
		public const String XML_ELEMENT_TASK				= "Task";
		public const String XML_ELEMENT_FAKE_EXECUTION		= "FakeExecution";
		public const String XML_ELEMENT_VALIDATION			= "Validation";

		//
		// File version 2.2
		//
		public const String XML_ELEMENT_DATABASE_CONNECTION	= "DatabaseConnection";
		public const String XML_ELEMENT_DESCRIPTION 		= "Description";

		//
		// File version 3.2
		//
		public const String XML_ELEMENT_NOTES				= "Notes";
		public const String XML_ELEMENT_REQUIREMENTS		= "Requirements";
		public const String XML_ELEMENT_SQL_QUERY			= "SQLQuery";
		public const String XML_ELEMENT_QUERY_RESULT		= "QueryResult";
		public const String XML_ELEMENT_PACKET				= "Packet";
		public const String XML_ELEMENT_NETWORK_CONNECTION	= "NetworkConnection";

		//
		// File version 3.3
		//
		public const String XML_ELEMENT_EXPECTED_MESSAGE_SOURCE = "ExpectedMessageSource";
		public const String XML_ELEMENT_EXPECTED_MESSAGE = "ExpectedMessage";
		public const String XML_ELEMENT_EXPECTED_JSON = "ExpectedJson";
		public const String XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER = "HL7MessageComparisonFilter";
		public const String XML_ELEMENT_HL7_MESSAGE_COMPARISON_IDENTIFICATION = "HL7MessageComparisonIdentification";

		//
		// File version 3.5
		//
		public const String XML_ELEMENT_GENERATOR			= "Generator";

		//
		// File version 3.7
		//
		public const String XML_ELEMENT_ENVIRONMENT			= "Environment";

		//
		// File version 3.8
		//
		public const String XML_ELEMENT_REQUEST = "Request";
		public const String XML_ELEMENT_RESULT = "Result";
		public const String XML_ELEMENT_ERROR				= "Error";
		/// <summary>
		/// Execution elements sit beside the definitions they belong to: ScenarioSuiteExecution
		/// inside a suite, ScenarioExecution inside a scenario, ActionExecution inside an action
		/// and TaskExecution inside a task.
		/// </summary>
		public const String XML_ELEMENT_SCENARIO_SUITE_EXECUTION = "ScenarioSuiteExecution";
		public const String XML_ELEMENT_SCENARIO_EXECUTION	= "ScenarioExecution";
		public const String XML_ELEMENT_ACTION_EXECUTION	= "ActionExecution";
		public const String XML_ELEMENT_TASK_EXECUTION		= "TaskExecution";
		public const String XML_ELEMENT_OUTBOUND_MESSAGE	= "OutboundMessage";
		public const String XML_ELEMENT_RETURNED_MESSAGE	= "ReturnedMessage";
		public const String XML_ELEMENT_HEADER = "Header";
		public const String XML_ELEMENT_QUERY_PARAM = "QueryParam";
		public const String XML_ELEMENT_DOCUMENT = "Document";
		public const String XML_ELEMENT_STREAM = "Stream";
		public const String XML_ELEMENT_INSTRUCTION = "Instruction";
		public const String XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE = "CustomResponseTemplate";
		public const String XML_ELEMENT_OPTIONS = "Options";
		public const String XML_ELEMENT_REQUEST_RESULT = "RequestResult";
		public const String XML_ELEMENT_VALIDATION_RULE = "ValidationRule";
		/// <summary>
		/// JsScript is the child element name for the script of both JavaScript task definitions
		/// and JavaScript task executions.
		/// </summary>
		public const String XML_ELEMENT_JS_SCRIPT = "JsScript";
		#endregion " Constants "

		#region " Read Methods "

		/// <summary />
		public ScenarioSuiteDefinition ReadScenarioSuiteDefinition(XmlReader reader)
		{
			// Builds the whole suite tree in one pass. The reader must already sit on the suite's
			// start element: unlike the nested readers, this method does not call MoveToContent,
			// so if the reader is still on a declaration or whitespace nothing is read and the
			// new, empty definition is returned.
			ScenarioSuiteDefinition result = new ScenarioSuiteDefinition();

			if (reader.NodeType == XmlNodeType.Element)
			{
				// IsEmptyElement must be captured now, because ReadStartElement moves past a
				// self-closing tag such as <ScenarioSuite Id="1"/> and there is then no end tag;
				// calling ReadEndElement in that case would fail. Every reader in this class
				// follows the same capture, ReadStartElement, conditional loop and ReadEndElement
				// pattern.
				Boolean isEmpty = reader.IsEmptyElement;

				// Attributes are read while the reader is still on the start tag, since they are
				// no longer reachable after ReadStartElement. A missing attribute makes the
				// indexer return null, which is what FormatUtil.TryParseInt receives.
				result.Id 					= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ID]);
				result.Name 				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_NAME];
				result.MinWaitBeforeStart 	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
				result.MaxWaitBeforeStart 	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
				result.MinWaitAfterEnd 		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
				result.MaxWaitAfterEnd 		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);

				// PercentToExecute is the one suite attribute with an explicit fallback, the
				// shared IConfigurationDetailUtil default, passed for when the attribute is absent
				// or unparsable.
				result.PercentToExecute 						= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
				result.InstanciateGeneratedParameterValuesNow 	= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);

				// The active environment is known only by its id at this point; it is kept as a
				// string so it can be matched against each Environment element as the body is
				// read.
				String activeEnvironmentId = reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ACTIVE_ENVIRONMENT_ID];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					// MoveToContent skips whitespace, comments and processing instructions; the
					// loop continues while the next content node is a child element and stops at
					// the suite's end tag, which ReadEndElement below consumes. Each branch has to
					// leave the reader past the child it handled, otherwise the loop would see the
					// same element again.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// Names are compared through LocalName, so a namespace prefix on an
						// element does not change which branch is taken.
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_DESCRIPTION)
						{
							// Line breaks are normalized in two steps: every carriage return is
							// dropped, then every line feed becomes Environment.NewLine. For
							// example "a\r\nb" becomes "a\nb" and then "a" + NewLine + "b"; a lone
							// "\r" disappears entirely. Requirements and Notes get the same
							// treatment at every level.
							result.Description 	= reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_REQUIREMENTS)
						{
							result.Requirements	= reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_NOTES)
						{
							result.Notes = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_DOCUMENT)
						{
							// Documents may repeat; each is appended in file order through
							// ReadScenarioSuiteDocument, the same reader used for scenarios,
							// actions, tasks and check-list validations.
							result.Documents.Add(this.ReadScenarioSuiteDocument(reader));
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_SCENARIO)
						{
							// ReadScenarioDefinition recurses into actions and tasks, so the
							// entire scenario subtree is consumed before control returns to this
							// loop.
							result.Scenarios.Add(this.ReadScenarioDefinition(reader));
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_GENERATOR)
						{
							// Generators and environments deserialize themselves through their own
							// ReadXml, which receives the reader on their start element and must
							// advance past their end tag for this loop to continue correctly.
							Generator generator = new Generator();
							generator.ReadXml(reader);
							result.Generators.Add(generator);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_ENVIRONMENT)
						{
							DevelopmentEnvironment environment = new DevelopmentEnvironment();
							environment.ReadXml(reader);
							result.Environments.Add(environment);

							//
							// Makes sure the active environment is defined before the generators and variables.
							//
							if ( !String.IsNullOrEmpty(activeEnvironmentId) && (environment.Id == activeEnvironmentId))
							{
								// Matching happens as each environment is read, but the variable
								// update further down runs only after the whole body, so the file
								// order of Environment and Generator elements does not matter for
								// it. If several environments share the active id, the last one
								// read is kept; a missing or empty id never matches.
								result.ActiveEnvironment = environment;
							}
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_DATABASE_CONNECTION)
						{
							// Database connections are not stored on the suite object; they are
							// merged into the process-wide ApplicationContext settings, so reading
							// a suite changes shared state that outlives the returned definition.
							DatabaseConnection databaseConnection = new DatabaseConnection();
							databaseConnection.ReadXml(reader);

							//
							// Adds predefined database connection to the common settings.
							//
							if	(
									ApplicationContext.Instance.CommonSettings.DatabaseConnections == null ||
									!ApplicationContext.Instance.CommonSettings.DatabaseConnections.Any(p => p.Name == databaseConnection.Name)
								)
							{
								// The add happens only when the shared list is null or holds no
								// connection with the same Name. An existing entry of that name,
								// whether configured beforehand or added by an earlier element or
								// suite, is left as it is, and this element's values are dropped.
								ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(databaseConnection.Name, databaseConnection.DatabaseType, databaseConnection.ConnectionString);
							}
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_NETWORK_CONNECTION)
						{
							// Unlike database connections, no name check is made here: every
							// NetworkConnection element is passed to AddOrReplaceNetworkConnection
							// on the shared settings.
							NetworkConnection networkConnection = new NetworkConnection();
							networkConnection.ReadXml(reader);

							//
							// Adds predefined network connection to the common settings.
							//
							ApplicationContext.Instance.CommonSettings.AddOrReplaceNetworkConnection(networkConnection);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_SCENARIO_SUITE_EXECUTION)
						{
							// Recorded suite runs are read by ReadScenarioSuiteExecution, which
							// keeps the execution attributes and an Error child.
							result.ScenarioSuiteExecutions.Add(this.ReadScenarioSuiteExecution(reader));
						}
						else
						{
							// Unknown children are skipped along with their whole subtree, so
							// files carrying extra elements still load.
							reader.Skip();
						}
					}
					// Reached only for non-empty elements; it consumes the suite's end tag and
					// leaves the reader on whatever follows it.
					reader.ReadEndElement();
				}

				//
				// Updates generator chance to execute based on the active environment.
				//
				if	(
						(result.ActiveEnvironment != null) &&
						(result.ContainsGenerator)
					)
				{
					// Runs only when an active environment was matched and at least one generator
					// was read, and only after the body loop, so it sees every generator and
					// environment from the file.
					result.SetActiveEnvironmentInVariables();
				}

				//
				// Update the scenario sequence based on its index as, in prior version, the Sequence attribute was use incorrectly.
				//
				if (result.ContainsScenario)
				{
					// Sequence is set to the zero-based list position: with three Scenario
					// elements the first gets 0, the second 1 and the third 2, so moving an
					// element within the file changes its Sequence.
					for (Int32 i = 0; i < result.Scenarios.Count; i++)
					{
						result.Scenarios[i].Sequence = i;
					}
				}
			}
			return result;
		}

		/// <summary />
		public ScenarioDefinition ReadScenarioDefinition(XmlReader reader)
		{
			// Unlike the suite reader, this one calls MoveToContent first, so it also works when
			// handed a reader on whitespace or a comment just before the Scenario element.
			ScenarioDefinition result = new ScenarioDefinition();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;

				result.Id 						= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ID]);
				result.Name 					= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_NAME];
				result.MinWaitBeforeStart 		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
				result.MaxWaitBeforeStart 		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
				result.MinWaitAfterEnd 			= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
				result.MaxWaitAfterEnd 			= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);

				// LoopQuantity is stored as the raw attribute string and is not parsed here; a
				// missing attribute leaves it null.
				result.LoopQuantity 							= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LOOP_QUANTITY];
				result.PercentToExecute 						= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
				result.InstanciateGeneratedParameterValuesNow 	= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW]);
				// Enabled falls back to true, so a scenario without the attribute is read as
				// enabled.
				result.Enabled 									= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ENABLED], true);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_DESCRIPTION)
						{
							result.Description = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_REQUIREMENTS)
						{
							result.Requirements = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_NOTES)
						{
							result.Notes = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_DOCUMENT)
						{
							result.Documents.Add(this.ReadScenarioSuiteDocument(reader));
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_ACTION)
						{
							// Each Action child is read completely, tasks and nested validations
							// included, before the next sibling is examined.
							result.Actions.Add(this.ReadActionDefinition(reader));
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_SCENARIO_EXECUTION)
						{
							// Executions recorded for this scenario stay on the scenario;
							// ReadScenarioExecution reads only attributes and an Error child.
							result.ScenarioExecutions.Add(this.ReadScenarioExecution(reader));
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}

				//
				// Update the action sequence based on its index as, in prior version, the Sequence attribute was use incorrectly.
				//
				if (result.ContainsAction)
				{
					// Actions are renumbered by position the same way as scenarios, so the first
					// Action element gets Sequence 0.
					for (Int32 i = 0; i < result.Actions.Count; i++)
					{
						result.Actions[i].Sequence = i;
					}
				}
			}
			return result;
		}

		/// <summary />
		public ActionDefinition ReadActionDefinition(XmlReader reader)
		{
			ActionDefinition result = new ActionDefinition();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;

				result.Id 							= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ID]);
				result.Name 						= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_NAME];
				result.MinWaitBeforeStart 			= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
				result.MaxWaitBeforeStart 			= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
				result.MinWaitAfterEnd 				= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
				result.MaxWaitAfterEnd 				= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);

				result.LoopQuantity 				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LOOP_QUANTITY];
				result.PercentToExecute 			= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PERCENT_TO_EXECUTE], IConfigurationDetailUtil.PERCENT_TO_EXECUTE_DEFAULT_VALUE);
				// Here InstanciateGeneratedParameterValuesNow falls back to true, whereas the
				// suite and scenario readers pass no fallback for the same attribute.
				result.InstanciateGeneratedParameterValuesNow 	= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_INSTANTIATE_VARIABLE_NOW], true);
				result.Enabled 						= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ENABLED], true);
                
				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_DESCRIPTION)
						{
							result.Description = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_REQUIREMENTS)
						{
							result.Requirements = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_NOTES)
						{
							result.Notes = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_DOCUMENT)
						{
							result.Documents.Add(this.ReadScenarioSuiteDocument(reader));
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_TASK)
						{
							// ReadTaskDefinition picks the concrete reader from the element's Type
							// attribute, so the Tasks list holds a mix of derived task definition
							// types.
							result.Tasks.Add(this.ReadTaskDefinition(reader));
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_ACTION_EXECUTION)
						{
							result.ActionExecutions.Add(this.ReadActionExecution(reader));
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}

				//
				// Update the task sequence based on its index as, in prior version, the Sequence attribute was use incorrectly.
				//
				if (result.ContainsTask)
				{
					// Tasks are renumbered by position as well: with two Task elements the first
					// gets Sequence 0 and the second 1.
					for (Int32 i = 0; i < result.Tasks.Count; i++)
					{
						result.Tasks[i].Sequence = i;
					}
				}
			}
			return result;
		}

		/// <summary />
		public BaseTaskDefinition ReadTaskDefinition(XmlReader reader)
		{
			// Only the Type attribute is read here through the indexer, so the reader is still on
			// the task's start element when the chosen reader takes over. A missing Type goes
			// through the ManualTask fallback, and any value without its own case ends in the
			// default branch as well.
			TestElementType type = EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_TYPE], TestElementType.ManualTask);

			switch (type)
			{

				//
				// Sends and receives an HL7 message.
				//
				case TestElementType.OutboundHL7Task:
				// Both outbound kinds are read into OutboundMessageTaskDefinition by the same
				// method; its UseFile, FilePath and LibraryFilePath attributes carry the
				// file-related settings.
				case TestElementType.OutboundHL7FileTask:

					return this.ReadOutboundMessageTaskDefinition(reader);

				//
				// Receives an HL7 message.
				//
				case TestElementType.InboundHL7Task:

					return this.ReadInboundMessageTaskDefinition(reader);

				//
				// Executes a SQL query.
				//
				case TestElementType.SQLQueryTask:

					return this.ReadSQLQueryTaskDefinition(reader);

				//
				// Executes a command line.
				//
				case TestElementType.CommandLineTask:

					return this.ReadCommandLineTaskDefinition(reader);

				//
				// Executes the specified HL7 file reader.
				//
				case TestElementType.HL7FileReaderTask:

					return this.ReadFileReaderTaskDefinition(reader);


				//
				// Executes a web service call.
				//
				case TestElementType.WebServiceTask:

					return this.ReadWebServiceTaskDefinition(reader);

				// JavaScript tasks carry their script in a JsScript child element.
				case TestElementType.JavascriptTask:

					return this.ReadJavascriptTaskDefinition(reader);

				default:

					// Manual tasks are the catch-all; their only type-specific content is an
					// Instruction element.
					return this.ReadManualTaskDefinition(reader);
			}
		}

		/// <summary />
		public Validation ReadValidation(XmlReader reader)
		{
			// Same routing scheme as tasks: the Type attribute picks the reader,
			// ValidationType.Default is the fallback, and Default plus any value without its own
			// case is read by ReadDefaultValidation. The reader stays on the Validation start
			// element for the chosen method.
			ValidationType type = EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_TYPE], ValidationType.Default);
			switch (type)
			{
				//
				// Checks a list of validation.
				//
				case ValidationType.CheckList:

					return this.ReadCheckListValidation(reader);

				//
				// Checks a value in a data set (a CxDataSet object generally read from a HL7 Data Set Definition - XML file)
				//
				case ValidationType.DataSet:

					return this.ReadDataSetValidation(reader);

				//
				// Checks an HL7 field value.
				//
				case ValidationType.HL7:

					return this.ReadHL7Validation(reader);

				//
				// Compares a message with another one.
				//
				case ValidationType.MessageComparison:

					return this.ReadMessageComparisonValidation(reader);

				//
				// Checks if a message conforms to an HL7 specification.
				//
				case ValidationType.MessageConformance:

					return this.ReadMessageConformanceValidation(reader);

				//
				// Checks an XML value.
				//
				case ValidationType.XML:

					return this.ReadXMLValidation(reader);

				//
				// Checks an Json value.
				//
				case ValidationType.Json:

					return this.ReadJsonPathValidation(reader);
                    
                // JsonComparison is a separate validation type from Json, with its own reader for
                // an expected document and comparison options.
                case ValidationType.JsonComparison:

                    return this.ReadJsonComparison(reader);
				case ValidationType.HttpRequestResult:

					return this.ReadHttpRequestResult(reader);
				case ValidationType.Javascript:

					return this.ReadJavascriptValidation(reader);
				case ValidationType.Default:
				default:

					return this.ReadDefaultValidation(reader);

			}
		}

		/// <summary>
		/// Reads a named attachment: Name and FilePath come from attributes and the content from an
		/// optional Stream child. Without a Stream child, Stream keeps whatever the new object was
		/// created with.
		/// </summary>
		public ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
		{
			ScenarioSuiteDocument result = new ScenarioSuiteDocument();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;

				result.Name		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_NAME];
				result.FilePath	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_FILE_PATH];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_STREAM)
						{
							// The indexer now reads the Stream element's own Length attribute,
							// because the reader has moved onto that child; the length and the
							// reader positioned on Stream are then passed to
							// StreamUtil.ReadStream.
							Int32 length 	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LENGTH]);
							result.Stream 	= StreamUtil.ReadStream(reader, length);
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

		/// <summary />
		public ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
		{
			// Execution readers test NodeType directly instead of calling MoveToContent, so they
			// depend on the caller having just moved to the element, which every calling loop in
			// this class does with MoveToContent.
			ScenarioSuiteExecution result = new ScenarioSuiteExecution();

			if (reader.NodeType == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;

				// Execution ids are kept as strings, whereas definition ids are parsed as
				// integers.
				result.Id				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ID];
				result.WaitBeforeStart	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WAIT_BEFORE_START]);
				result.WaitAfterEnd		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WAIT_AFTER_END]);
				// Times go through DateUtil's standard-format parser, and Verdict falls back to
				// ExecutionStatus.NotStarted when absent or unknown.
				result.StartTime		= DateUtil.TryParseWithStandardFormat(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_START_TIME]);
				result.EndTime			= DateUtil.TryParseWithStandardFormat(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_END_TIME]);
				result.Verdict			= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_ERROR)
						{
							// Error is the only child read; if several Error elements occur, the
							// last one read is kept.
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

		/// <summary />
		public ScenarioExecution ReadScenarioExecution(XmlReader reader)
		{
			//
			// There's no need to provide an ID here. It will be deserialized right after.
			//
			ScenarioExecution result = new ScenarioExecution(String.Empty);

			if (reader.NodeType == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;

				// ParentId is stored as the raw string from the file; nothing here compares it
				// with the id of the enclosing scenario.
				result.Id				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ID];
				result.ParentId			= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PARENT_ID];

				// LoopIteration and the two wait values are parsed as integers without an explicit
				// fallback.
				result.LoopIteration	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LOOP_ITERATION]);
				result.WaitBeforeStart	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WAIT_BEFORE_START]);
				result.WaitAfterEnd		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WAIT_AFTER_END]);
				result.StartTime		= DateUtil.TryParseWithStandardFormat(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_START_TIME]);
				result.EndTime			= DateUtil.TryParseWithStandardFormat(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_END_TIME]);
				result.Verdict			= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_ERROR)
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

		/// <summary />
		public ActionExecution ReadActionExecution(XmlReader reader)
		{
			//
			// There's no need to provide an ID here. It will be deserialized right after.
			//
			ActionExecution result = new ActionExecution(String.Empty);
			// Identical in shape to ReadScenarioExecution; only the result type differs.
			if (reader.NodeType == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;

				result.Id				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ID];
				result.ParentId			= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PARENT_ID];

				result.LoopIteration	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LOOP_ITERATION]);
				result.WaitBeforeStart	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WAIT_BEFORE_START]);
				result.WaitAfterEnd		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WAIT_AFTER_END]);
				result.StartTime		= DateUtil.TryParseWithStandardFormat(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_START_TIME]);
				result.EndTime			= DateUtil.TryParseWithStandardFormat(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_END_TIME]);
				result.Verdict			= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_ERROR)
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

		/// <summary />
		public BaseTaskExecution ReadTaskExecution(XmlReader reader)
		{
			// Mirrors ReadTaskDefinition case for case, so a new task type needs a case in both
			// switches to get its own definition and execution types; otherwise it is read by the
			// manual readers.
			TestElementType type = EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_TYPE], TestElementType.ManualTask);

			switch (type)
			{

				//
				// Sends and receives an HL7 message.
				//
				case TestElementType.OutboundHL7Task:
				case TestElementType.OutboundHL7FileTask:

					return this.ReadOutboundMessageTaskExecution(reader);

				//
				// Receives an HL7 message.
				//
				case TestElementType.InboundHL7Task:

					return this.ReadInboundMessageTaskExecution(reader);

				//
				// Executes a SQL query.
				//
				case TestElementType.SQLQueryTask:

					return this.ReadSQLQueryTaskExecution(reader);

				//
				// Executes a command line.
				//
				case TestElementType.CommandLineTask:

					return this.ReadCommandLineTaskExecution(reader);

				//
				// Executes the specified HL7 file reader.
				//
				case TestElementType.HL7FileReaderTask:

					return this.ReadFileReaderTaskExecution(reader);


				//
				// Executes a web service call.
				//
				case TestElementType.WebServiceTask:

					return this.ReadWebServiceTaskExecution(reader);

				case TestElementType.JavascriptTask:

					return this.ReadJavascriptTaskExecution(reader);

				default:

					return this.ReadManualTaskExecution(reader);
			}
		}

		#endregion " Read Methods "

		#region " Task Methods "

		private SQLQueryTaskDefinition ReadSQLQueryTaskDefinition(XmlReader reader)
		{
			SQLQueryTaskDefinition result = new SQLQueryTaskDefinition();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				// Shared task attributes are read first through ReadTaskDefinitionAttribute, while
				// the reader is still on the start tag; SQL-specific attributes follow.
				this.ReadTaskDefinitionAttribute(reader, result);

				result.UseDefaultConnection 	= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
				result.DatabaseConnectionName 	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// Type-specific children are tested before the shared
						// ReadTaskDefinitionElement, and anything neither recognizes is skipped;
						// ReadTaskDefinitionElement returns true only when it has consumed the
						// element.
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_SQL_QUERY)
						{
							// SQLQuery is stored as read, without the line-break normalization
							// applied to Description, Requirements and Notes.
							result.SQLQuery = reader.ReadElementString();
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

		private OutboundMessageTaskDefinition ReadOutboundMessageTaskDefinition(XmlReader reader)
		{
			OutboundMessageTaskDefinition result = new OutboundMessageTaskDefinition();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskDefinitionAttribute(reader, result);

				result.UseDefaultConnection		= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
				result.NetworkConnectionId		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
				// ConnectionAttempts falls back to
				// OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS and WaitForResponse to
				// true, so both keep defined values when the attributes are omitted.
				result.ConnectionAttempts		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_CONNECTION_ATTEMPTS], OutboundMessageTaskDefinition.DEFAULT_CONNECTION_ATTEMPTS);
				result.WaitForResponse			= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true);
				result.UseXmlFormat				= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_XML_FORMAT]);
				result.UseFile = FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_FILE]);
				result.ConfigurationSpecificationId = reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID];
				result.SegmentDelimiter = EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_SEGMENT_DELIMITER], EndOfLineDelimiterType.RN);
				result.FilePath                 = reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_FILE_PATH];
				result.LibraryFilePath          = reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LIBRARY_FILE_PATH];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_PACKET)
						{
							// Packet keeps the element's text exactly as ReadElementString returns
							// it.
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

		private ManualTaskDefinition ReadManualTaskDefinition(XmlReader reader)
		{
			ManualTaskDefinition result = new ManualTaskDefinition();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskDefinitionAttribute(reader, result);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_INSTRUCTION)
						{
							// Instruction is stored without the line-break normalization applied
							// to Description, Requirements and Notes.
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

		private InboundMessageTaskDefinition ReadInboundMessageTaskDefinition(XmlReader reader)
		{
			InboundMessageTaskDefinition result = new InboundMessageTaskDefinition();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskDefinitionAttribute(reader, result);

				result.UseDefaultConnection				= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
				result.NetworkConnectionId				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
				// ListenToMessageCount falls back to 1 in the definition, while the execution
				// reader passes no fallback for the same attribute.
				result.ListenToMessageCount				= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT], 1);
				result.ListenUntilTimeout				= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
				result.ReceiverType						= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_RECEIVER_TYPE], ReceiverType.MLLPr2);
				result.PurgePendingMessages				= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);

				// The custom-response attributes use the unqualified constant names; they refer to
				// the same constants as the qualified form used elsewhere.
				result.UseCustomResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_CUSTOM_RESPONSE]);
				result.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
				result.CustomResponseSpecificationId = reader[XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID];
				result.CustomResponseSegmentDelimiter			= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_CUSTOM_RESPONSE_SEGMENT_DELIMITER], EndOfLineDelimiterType.RN);


				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE)
						{
							// The ReadElementString overload that takes a name also checks that
							// the current element carries that name and throws XmlException
							// otherwise; the branch condition already guarantees the match.
							result.CustomResponseTemplate = reader.ReadElementString(ScenarioSuiteReader_v4_3.XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE);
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

		private CommandLineTaskDefinition ReadCommandLineTaskDefinition(XmlReader reader)
		{
			CommandLineTaskDefinition result = new CommandLineTaskDefinition();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskDefinitionAttribute(reader, result);

				// FilePath and Parameters are kept as raw strings; no splitting or path checks
				// happen while reading.
				result.FilePath		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_FILE_PATH];
				result.Parameters	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PARAMETERS];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// Command-line tasks have no type-specific child elements, so every child
						// goes straight to the shared element reader or is skipped.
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

		private FileReaderTaskDefinition ReadFileReaderTaskDefinition(XmlReader reader)
		{
			FileReaderTaskDefinition result = new FileReaderTaskDefinition();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskDefinitionAttribute(reader, result);

				// File reader settings come entirely from attributes; HL7FileReaderType falls back
				// to HL7FileReaderType.File.
				result.HL7FileReaderType 	= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_HL7_FILE_READER_TYPE], HL7FileReaderType.File);
				result.Filename				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_FILENAME];
				result.DirectoryPath    	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_DIRECTORY_PATH];
				result.UseLibrary          	= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_LIBRARY]);
				result.RecursiveSearch  	= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_RECURSIVE_SEARCH]);
				result.FilenamePattern		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_FILENAME_PATTERN];
				result.UseRegex				= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_REGEX]);
				result.Username				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USERNAME];
				result.Password				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PASSWORD];
				result.Timeout				= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_TIMEOUT]);

				reader.ReadStartElement();
				if (!isEmpty)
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

		private WebServiceTaskDefinition ReadWebServiceTaskDefinition(XmlReader reader)
		{
			WebServiceTaskDefinition result = new WebServiceTaskDefinition();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskDefinitionAttribute(reader, result);

				// WebServiceType and HttpMethod both fall back to their Get members when absent or
				// unknown.
				result.WebServiceType 			= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WEB_SERVICE_TYPE], WebServiceType.Get);
				result.UseDefaultConnection 	= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
				result.NetworkConnectionId 		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
				result.Uri 						= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_URI];
				result.SOAPAction 				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_SOAP_ACTION];
				result.HttpMethod 				= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_HTTP_METHOD], HttpMethodType.Get);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// Request holds the body text, while Header and QueryParam children may
						// repeat and are appended in file order, each deserializing itself through
						// its own ReadXml.
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_REQUEST)
						{
							result.Request = reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_HEADER)
						{
							WebServiceHeader header = new WebServiceHeader();
							header.ReadXml(reader);

							result.Headers.Add(header);
						}
						else if (reader.LocalName == XML_ELEMENT_QUERY_PARAM)
						{
							WebServiceQueryParam queryParam = new WebServiceQueryParam();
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

		private JavascriptTaskDefinition ReadJavascriptTaskDefinition(XmlReader reader)
		{
			JavascriptTaskDefinition result = new JavascriptTaskDefinition();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskDefinitionAttribute(reader, result);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_JS_SCRIPT)
						{
							// ReadXmlSerializable<JsScript> is a generic extension on the reader;
							// the loop resumes at whatever node that call leaves the reader on.
							result.JsScript = reader.ReadXmlSerializable<JsScript>();
						}
						else
						{
							if (!this.ReadTaskDefinitionElement(reader, result))
							{
								reader.Skip();
							}
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

		private void ReadTaskDefinitionAttribute(XmlReader reader, BaseTaskDefinition result)
		{
			// Reads the attributes every task definition shares, so it has to run before
			// ReadStartElement, while the reader is on the task's start tag. Enabled falls back to
			// true, as it does for scenarios and actions.
			result.Id 					= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ID]);
			result.Name 				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_NAME];
			result.MinWaitBeforeStart 	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MIN_WAIT_BEFORE_START]);
			result.MaxWaitBeforeStart 	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MAX_WAIT_BEFORE_START]);
			result.MinWaitAfterEnd 		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MIN_WAIT_AFTER_END]);
			result.MaxWaitAfterEnd 		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_MAX_WAIT_AFTER_END]);
			result.Encoding 			= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ENCODING];
			result.LogsFilePath			= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LOGS_FILE_PATH];
			result.LogsFileAppend		= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LOGS_FILE_APPEND]);
			result.LogsFileEncoding		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LOGS_FILE_ENCODING];

			// ValidationType and SpecificationId are stored on the task itself, separately from
			// the Validation child elements gathered by ReadTaskDefinitionElement.
			result.ValidationType		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default);
			result.SpecificationId  	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_SPECIFICATION_ID];

			// The fallback passed for ExpectedMessageCount is -1, and ReadTaskExecutionAttributes
			// passes the same value, so definitions and executions agree when the attribute is
			// missing.
			result.ExpectedMessageCount	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);

			result.Enabled 				= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ENABLED], true);
		}

		private Boolean ReadTaskDefinitionElement(XmlReader reader, BaseTaskDefinition result)
		{
			// Handles the children every task type can have and reports whether it consumed the
			// current element. Callers skip the element themselves on a false return, so any
			// branch added here must both consume its element and return true.
			if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_DESCRIPTION)
			{
				result.Description = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
				return true;
			}
			else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_REQUIREMENTS)
			{
				result.Requirements = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
				return true;
			}
			else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_NOTES)
			{
				result.Notes = reader.ReadElementString().Replace("\r", String.Empty).Replace("\n", Environment.NewLine);
				return true;
			}
			else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_DOCUMENT)
			{
				result.Documents.Add(this.ReadScenarioSuiteDocument(reader));
				return true;
			}
			else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_FAKE_EXECUTION)
			{
				// FakeExecution is read as a script through JsScriptReaderUtil, the same helper
				// the JavaScript validation uses for its rules.
				result.FakeExecution = JsScriptReaderUtil.ReadJsScript(reader);
				return true;
			}
			else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_VALIDATION)
			{
				// Validations nest inside tasks and are routed by their own Type attribute through
				// ReadValidation.
				result.Validations.Add(this.ReadValidation(reader));
				return true;
			}
			else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_TASK_EXECUTION)
			{
				// Each TaskExecution child goes through ReadTaskExecution, which picks the
				// execution type from that element's own Type attribute, independently of the
				// enclosing definition's type.
				result.TaskExecutions.Add(this.ReadTaskExecution(reader));
				return true;
			}
			// Returning false leaves the reader untouched, still on the unrecognized element, for
			// the caller to skip.
			return false;
		}

		private OutboundMessageTaskExecution ReadOutboundMessageTaskExecution(XmlReader reader)
		{
			OutboundMessageTaskExecution result = new OutboundMessageTaskExecution();

			if (reader.NodeType == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				// Shared execution attributes come first through ReadTaskExecutionAttributes,
				// while the reader is on the start tag.
				this.ReadTaskExecutionAttributes(reader, result);

				result.UseDefaultConnection = FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
				result.NetworkConnectionId	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
				// Unlike the definition reader, ConnectionAttempts has no fallback passed here;
				// WaitForResponse still falls back to true.
				result.ConnectionAttempts	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_CONNECTION_ATTEMPTS]);
				result.WaitForResponse		= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WAIT_FOR_RESPONSE], true);
				result.UseXmlFormat			= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_XML_FORMAT]);
				result.SegmentDelimiter		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_SEGMENT_DELIMITER], EndOfLineDelimiterType.RN);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// Type-specific children are checked first, then the shared execution
						// children through ReadTaskExecutionElements, and anything left is
						// skipped.
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_OUTBOUND_MESSAGE)
						{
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

		private InboundMessageTaskExecution ReadInboundMessageTaskExecution(XmlReader reader)
		{
			InboundMessageTaskExecution result = new InboundMessageTaskExecution();

			if (reader.NodeType == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskExecutionAttributes(reader, result);

				result.UseDefaultConnection = FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
				result.NetworkConnectionId		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_NETWORK_CONNECTION_ID];

				result.PurgePendingMessages		= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PURGE_PENDING_MESSAGES]);
				// No fallback is passed for ListenToMessageCount here, unlike the definition
				// reader, which passes 1.
				result.ListenToMessageCount		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LISTEN_TO_MESSAGE_COUNT]);
				result.ListenUntilTimeout		= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LISTEN_UNTIL_TIMEOUT]);
				result.ReceiverType				= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_RECEIVER_TYPE], ReceiverType.MLLPr2);

				result.UseCustomResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_CUSTOM_RESPONSE]);
				result.UseXmlFormat = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_XML_FORMAT]);
				result.CustomResponseSpecificationId = reader[XML_ATTRIBUTE_CUSTOM_RESPONSE_SPECIFICATION_ID];
				result.CustomResponseSegmentDelimiter			= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_CUSTOM_RESPONSE_SEGMENT_DELIMITER], EndOfLineDelimiterType.RN);


				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_RETURNED_MESSAGE)
						{
							result.ReturnedMessage = reader.ReadElementString();
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE)
						{
							result.CustomResponseTemplate = reader.ReadElementString(ScenarioSuiteReader_v4_3.XML_ELEMENT_CUSTOM_RESPONSE_TEMPLATE);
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

		private SQLQueryTaskExecution ReadSQLQueryTaskExecution(XmlReader reader)
		{
			SQLQueryTaskExecution result = new SQLQueryTaskExecution();

			if (reader.NodeType == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskExecutionAttributes(reader, result);

				result.UseDefaultConnection		= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
				result.DatabaseConnectionName	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
				// DatabaseType is parsed with the IgnoreCase variant and falls back to
				// DatabaseType.MsSQL; the execution stores the type and connection string itself,
				// while the definition carries only a connection name.
				result.DatabaseType				= EnumUtil.TryParseIgnoreCase(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_DATABASE_TYPE], DatabaseType.MsSQL);
				result.ConnectionString 		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_CONNECTION_STRING];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_SQL_QUERY)
						{
							result.SQLQuery = reader.ReadElementString();
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_QUERY_RESULT)
						{
							// A fresh CxDataSet is created for each QueryResult child and reads
							// itself from the reader; a second QueryResult would replace the
							// first.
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

		private CommandLineTaskExecution ReadCommandLineTaskExecution(XmlReader reader)
		{
			CommandLineTaskExecution result = new CommandLineTaskExecution();

			if (reader.NodeType == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskExecutionAttributes(reader, result);

				result.FilePath		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_FILE_PATH];
				result.Parameters	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PARAMETERS];

				reader.ReadStartElement();
				if (!isEmpty)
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

		private FileReaderTaskExecution ReadFileReaderTaskExecution(XmlReader reader)
		{
			FileReaderTaskExecution result = new FileReaderTaskExecution();

			if (reader.NodeType == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskExecutionAttributes(reader, result);

				// This reads the FileReaderType attribute, a different name from the
				// HL7FileReaderType read for the definition, into the same enum with the same File
				// fallback.
				result.FileReaderType		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_FILE_READER_TYPE], HL7FileReaderType.File);
				result.UseLibrary			= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_LIBRARY]);
				result.Filename				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_FILENAME];
				result.DirectoryPath		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_DIRECTORY_PATH];
				result.FilenamePattern		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_FILENAME_PATTERN];
				result.RecursiveSearch		= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_RECURSIVE_SEARCH]);
				result.UseRegex				= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_REGEX]);
				result.Username				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USERNAME];
				result.Password				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PASSWORD];
				result.Timeout				= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_TIMEOUT]);

				reader.ReadStartElement();
				if (!isEmpty)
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

		private WebServiceTaskExecution ReadWebServiceTaskExecution(XmlReader reader)
		{
			// The execution is created with an empty id string; ReadTaskExecutionAttributes sets
			// no Id, so the constructor's value is what remains.
			WebServiceTaskExecution result = new WebServiceTaskExecution(String.Empty);

			if (reader.NodeType == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskExecutionAttributes(reader, result);

				result.WebServiceType 			= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WEB_SERVICE_TYPE], WebServiceType.Get);
				result.UseDefaultConnection 	= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_USE_DEFAULT_CONNECTION]);
				result.NetworkConnectionId 		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_NETWORK_CONNECTION_ID];
				result.Uri 						= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_URI];
				result.SOAPAction 				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_SOAP_ACTION];
				result.HttpMethod 				= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_HTTP_METHOD], HttpMethodType.Get);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_REQUEST)
						{
							result.Request = reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_HEADER)
						{
							WebServiceHeader webServiceHeader = new WebServiceHeader();
							webServiceHeader.ReadXml(reader);

							result.Headers.Add(webServiceHeader);
						}
						else if (reader.LocalName == XML_ELEMENT_QUERY_PARAM)
						{
							WebServiceQueryParam queryParam = new WebServiceQueryParam();
							queryParam.ReadXml(reader);

							result.QueryParams.Add(queryParam);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_REQUEST_RESULT)
						{
							WebServiceRequestResult webServiceRequestResult = new WebServiceRequestResult();
							webServiceRequestResult.ReadXml(reader);

							result.RequestResult = webServiceRequestResult;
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

		private ManualTaskExecution ReadManualTaskExecution(XmlReader reader)
		{
			ManualTaskExecution result = new ManualTaskExecution();

			if (reader.NodeType == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskExecutionAttributes(reader, result);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_INSTRUCTION)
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

		/// <summary />
		private JavascriptTaskExecution ReadJavascriptTaskExecution(XmlReader reader)
		{
			JavascriptTaskExecution result = new JavascriptTaskExecution();

			// This execution reader calls MoveToContent, while the other task execution readers
			// test NodeType directly; both behave the same when called from the loops in this
			// class, which have already moved to the element.
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadTaskExecutionAttributes(reader, result);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_JS_SCRIPT)
						{
							result.JsScript= reader.ReadXmlSerializable<JsScript>();
						}
						else
						{
							if (!this.ReadTaskExecutionElements(reader, result))
							{
								reader.Skip();
							}
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

		private void ReadTaskExecutionAttributes(XmlReader reader, BaseTaskExecution result)
		{
			// Reads the attributes common to all task executions: ParentId, waits, encoding and
			// log settings, times, verdict and validation settings. No Id or Name is read at this
			// level.
			result.ParentId				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PARENT_ID];
			result.WaitBeforeStart		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WAIT_BEFORE_START]);
			result.WaitAfterEnd			= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_WAIT_AFTER_END]);
			result.Encoding 			= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ENCODING];
			result.LogsFilePath			= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LOGS_FILE_PATH];
			result.LogsFileAppend		= FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LOGS_FILE_APPEND]);
			result.LogsFileEncoding		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_LOGS_FILE_ENCODING];
			result.StartTime			= DateUtil.TryParseWithStandardFormat(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_START_TIME]);
			result.EndTime				= DateUtil.TryParseWithStandardFormat(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_END_TIME]);
			result.Verdict				= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_VERDICT], ExecutionStatus.NotStarted);

			//
			// Added in version 3.4
			//
			result.ValidationType 		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_VALIDATION_TYPE], ValidationType.Default);
			result.SpecificationId 		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_SPECIFICATION_ID];
			// Uses the same -1 fallback for ExpectedMessageCount as ReadTaskDefinitionAttribute.
			result.ExpectedMessageCount	= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT], -1);
		}

		private Boolean ReadTaskExecutionElements(XmlReader reader, BaseTaskExecution result)
		{
			// Counterpart of ReadTaskDefinitionElement for executions: handles Error and Result
			// texts and nested Validation elements, and returns false without moving the reader
			// for anything else.
			if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_ERROR)
			{
				result.Error = reader.ReadElementString();
				return true;
			}
			else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_RESULT)
			{
				// Error and Result are stored without line-break normalization; a repeated element
				// overwrites the earlier text.
				result.Result = reader.ReadElementString();
				return true;
			}
			else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_VALIDATION)
			{
				result.Validations.Add(this.ReadValidation(reader));
				return true;
			}
			return false;
		}

		#endregion

		#region " Validation Methods "

		private BasicValidation ReadDefaultValidation(XmlReader reader)
		{
			// BasicValidation is the fallback kind, configured by the Key, Operator and Value
			// attributes; Operator falls back to ValidationOperationType.MustContain.
			BasicValidation result = new BasicValidation();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				// Attributes shared by every validation kind are read first through
				// ReadValidationAttribute, before ReadStartElement moves off the start tag.
				this.ReadValidationAttribute(reader, result);

				result.Key 			= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_KEY];
				result.Operator 	= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_OPERATOR], ValidationOperationType.MustContain);
				result.Value 		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_VALUE];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (!this.ReadValidationElement(reader, result))
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

		private CheckListValidation ReadCheckListValidation(XmlReader reader)
		{
			CheckListValidation result = new CheckListValidation();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadValidationAttribute(reader, result);

				// A check-list item keeps its state in attributes: the Validation text, Status
				// with a NotStarted fallback, and Result.
				result.Validation 	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_VALIDATION];
				result.Status 		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_STATUS], ExecutionStatus.NotStarted);
				result.Result 		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_RESULT];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_DOCUMENT)
						{
							// Only one Document is kept; a later Document child replaces an
							// earlier one, whereas suites, scenarios, actions and tasks collect a
							// list.
							result.Document = this.ReadScenarioSuiteDocument(reader);
						}
						else if (!this.ReadValidationElement(reader, result))
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

		private DataSetValidation ReadDataSetValidation(XmlReader reader)
		{
			DataSetValidation result = new DataSetValidation();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadValidationAttribute(reader, result);

				// The condition is built from attributes: column name, IsType falling back to Is,
				// OperationType falling back to Equals, RightCriteria, the OperatorType that links
				// it to neighbouring conditions (falling back to And), and parentheses strings
				// kept as raw text.
				result.ColumnName 			= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_COLUMN_NAME];
				result.IsType 				= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
				result.OperationType 		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals);
				result.RightCriteria 		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_RIGHT_CRITERIA];
				result.OperatorType 		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
				result.OpeningParentheses 	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_OPENING_PARENTHESES];
				result.ClosingParentheses 	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_CLOSING_PARENTHESES];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (!this.ReadValidationElement(reader, result))
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

		private HL7Validation ReadHL7Validation(XmlReader reader)
		{
			HL7Validation result = new HL7Validation();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadValidationAttribute(reader, result);

				result.OperatorType 		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
				result.OpeningParentheses 	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_OPENING_PARENTHESES];
				result.Segment				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_SEGMENT];
				// Field, FieldRepetition, Component and SubComponent are parsed as integers with
				// no fallback; together with Segment they name one position inside an HL7 message.
				result.Field 				= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_FIELD]);
				result.FieldRepetition 		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_FIELD_REPETITION]);
				result.Component 			= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_COMPONENT]);
				result.SubComponent 		= FormatUtil.TryParseInt(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_SUB_COMPONENT]);
				result.IsType 				= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
				result.OperationType		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals);
				result.RightCriteria 		= reader[XML_ATTRIBUTE_RIGHT_CRITERIA];
				result.ClosingParentheses 	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_CLOSING_PARENTHESES];
				// Description is read from an attribute here, not from a child element as for
				// suites, scenarios, actions and tasks.
				result.Description			= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_DESCRIPTION];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (!this.ReadValidationElement(reader, result))
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

		private MessageComparisonValidation ReadMessageComparisonValidation(XmlReader reader)
		{
			MessageComparisonValidation result = new MessageComparisonValidation();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadValidationAttribute(reader, result);

				// ExpectedMessage may come from this attribute and again from an ExpectedMessage
				// child; the child is read later in the loop and overwrites the attribute value.
				result.ExpectedMessage = reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_EXPECTED_MESSAGE];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_EXPECTED_MESSAGE_SOURCE)
						{
							// The expected-message source, the filter and the identification are
							// each created fresh and read by their own ReadXml; a repeated child
							// replaces the earlier one.
							result.ExpectedMessageSource = new LogReferenceSelection();
							result.ExpectedMessageSource.ReadXml(reader);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_EXPECTED_MESSAGE)
						{
							result.ExpectedMessage = reader.ReadElementString();
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER)
						{
							result.HL7MessageComparisonFilter = new HL7MessageComparisonFilter();
							result.HL7MessageComparisonFilter.ReadXml(reader);
						}
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_HL7_MESSAGE_COMPARISON_IDENTIFICATION)
						{
							result.HL7MessageComparisonIdentification = new HL7MessageComparisonIdentification();
							result.HL7MessageComparisonIdentification.ReadXml(reader);
						}
						else if (!this.ReadValidationElement(reader, result))
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

		private MessageConformanceValidation ReadMessageConformanceValidation(XmlReader reader)
		{
			MessageConformanceValidation result = new MessageConformanceValidation();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadValidationAttribute(reader, result);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (!this.ReadValidationElement(reader, result))
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

		private XMLValidation ReadXMLValidation(XmlReader reader)
		{
			XMLValidation result = new XMLValidation();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadValidationAttribute(reader, result);

				// XPath selects the value to check; the remaining attributes follow the same
				// condition scheme as the DataSet validation.
				result.XPath 				= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_XPATH];
				result.IsType 				= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
				result.OperationType 		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals);
				result.RightCriteria 		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_RIGHT_CRITERIA];
				result.OperatorType 		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
				result.OpeningParentheses 	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_OPENING_PARENTHESES];
				result.ClosingParentheses 	= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_CLOSING_PARENTHESES];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (!this.ReadValidationElement(reader, result))
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

		private JsonPathValidation ReadJsonPathValidation(XmlReader reader)
		{
			JsonPathValidation result = new JsonPathValidation();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadValidationAttribute(reader, result);

				// JSON path validations compare against ExpectedValue rather than the
				// RightCriteria used by the XML and DataSet kinds.
				result.Path					= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_PATH];
				result.IsType 				= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
				result.OperationType 		= EnumUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals);
				result.ExpectedValue 		= reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_EXPECTED_VALUE];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (!this.ReadValidationElement(reader, result))
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

        private JsonComparisonValidation ReadJsonComparison(XmlReader reader)
        {
            JsonComparisonValidation result = new JsonComparisonValidation();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                Boolean isEmpty = reader.IsEmptyElement;
                this.ReadValidationAttribute(reader, result);
                
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_EXPECTED_JSON)
                        {
                            // ReadElementContentAsString consumes the whole ExpectedJson element
                            // and returns its text; it throws if the element contains child
                            // elements, so the JSON has to be stored as text or CDATA.
                            result.ExpectedJson = reader.ReadElementContentAsString();
                        }
						else if (reader.LocalName == ScenarioSuiteReader_v4_3.XML_ELEMENT_OPTIONS)
						{
							// The Options element is handed to JsonComparisonOptionsReaderUtil
							// with the reader on its start tag, and the returned object replaces
							// any earlier options.
							result.Options = JsonComparisonOptionsReaderUtil.ReadJsonComparisonOptions(reader);
						}
						else if (!this.ReadValidationElement(reader, result))
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
            return result;
        }

		private HttpRequestResultValidation ReadHttpRequestResult(XmlReader reader)
		{
			HttpRequestResultValidation result = new HttpRequestResultValidation();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadValidationAttribute(reader, result);

				// ExpectedStatusCode is parsed from the raw attribute string by
				// HttpStatusCodeUtil.TryParse.
				result.ExpectedStatusCode 	= HttpStatusCodeUtil.TryParse(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_EXPECTED_STATUS_CODE]);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (!this.ReadValidationElement(reader, result))
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

		private JavascriptValidation ReadJavascriptValidation(XmlReader reader)
		{
			JavascriptValidation result = new JavascriptValidation();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;
				this.ReadValidationAttribute(reader, result);

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_VALIDATION_RULE)
						{
							// Each ValidationRule child becomes one JsScript, appended in file
							// order, so the rules keep the order they have in the file.
							JsScript jsScript = JsScriptReaderUtil.ReadJsScript(reader);
							result.ValidationRules.Add(jsScript);
						}
						else if (!this.ReadValidationElement(reader, result))
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return result;
		}

		private void ReadValidationAttribute(XmlReader reader, Validation validation)
		{
			validation.Enabled = FormatUtil.TryParseBool(reader[ScenarioSuiteReader_v4_3.XML_ATTRIBUTE_ENABLED]);
		}

		private Boolean ReadValidationElement(XmlReader reader, Validation validation)
		{
			return false;
		}

		#endregion

	}
}
