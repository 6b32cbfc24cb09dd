/*
 * Holds the settings of a task that runs a SQL query (connection choice, database type, connection
 * string and query text) and turns them into execution objects and back. CreateTaskExecution
 * copies these settings and freshly instantiated validations into a new SQLQueryTaskExecution and
 * appends it to TaskExecutions, and LastQueryResult reads the query result from the end of that
 * list. CreateNewFromExecution goes the other way and builds a definition from an execution.
 * ReadXml hands parsing to the versioned scenario suite reader and copies the result into this
 * instance, while WriteXml emits attributes before child elements. GetMatchesArgs searches the
 * query text for a pattern and then adds the base class matches.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Almevan.Test.BusinessObject
{
    public class SQLQueryTaskDefinition : BaseTaskDefinition
    {
        #region Constants

        //Attributes
        public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
        public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string XML_ATTRIBUTE_DATABASE_TYPE = "DatabaseType";
        public const string XML_ATTRIBUTE_CONNECTION_STRING = "ConnectionString";

        //Elements
        public const string XML_ELEMENT_SQL_QUERY = "SQLQuery";

        #endregion Constants

        #region Properties

        public override TestElementType Type
        {
            get { return TestElementType.SQLQueryTask; }
        }

        public bool UseDefaultConnection { get; set; }
        public string DatabaseConnectionName { get; set; }
        public DatabaseType DatabaseType { get; set; }
        public string ConnectionString { get; set; }
        public string SQLQuery { get; set; }
        public List<string> CachedColumnNames { get; set; }

        /// <summary>
        /// False when CachedColumnNames is null or empty, so callers can test this instead of
        /// checking both cases themselves.
        /// </summary>
        public bool ContainsCachedColumnName
        {
            get { return CachedColumnNames != null && CachedColumnNames.Count > 0; }
        }

        /// <summary>
        /// Takes the query result of the most recently appended execution, which is the last one
        /// created by CreateTaskExecution; returns null when ContainsTaskExecution is false.
        /// </summary>
        public CxDataSet LastQueryResult
        {
            get { return ContainsTaskExecution ? (TaskExecutions.Last() as SQLQueryTaskExecution).QueryResult : null; }
        }

        #endregion Properties

        #region Constructors

        public SQLQueryTaskDefinition()
        {
        }

        /// <summary>
        /// Passes true for copySubElements, whereas ReadXml passes false when it copies a freshly
        /// read definition.
        /// </summary>
        public SQLQueryTaskDefinition(SQLQueryTaskDefinition copy)
        {
            CopyProperties(copy, true);
        }

        #endregion Constructors

        #region Public Methods

        public override BaseTaskDefinition Copy()
        {
            return new SQLQueryTaskDefinition(this);
        }

        /// <summary>
        /// Each validation is instantiated separately for this execution, so the execution does not
        /// share the definition's Validation objects.
        /// </summary>
        public override BaseTaskExecution CreateTaskExecution(string actionExecutionId)
        {
            var taskExecution = new SQLQueryTaskExecution(actionExecutionId)
            {
                ValidationType = ValidationType,
                SpecificationId = SpecificationId,
                ExpectedMessageCount = ExpectedMessageCount,
                UseDefaultConnection = UseDefaultConnection,
                DatabaseConnectionName = DatabaseConnectionName,
                DatabaseType = DatabaseType,
                ConnectionString = ConnectionString,
                SQLQuery = SQLQuery,
                LogsFilePath = LogsFilePath,
                LogsFileAppend = LogsFileAppend,
                LogsFileEncoding = LogsFileEncoding
            };

            if (ContainsValidation)
            {
                taskExecution.Validations.AddRange(Validations.Select(entry => entry.CreateInstantiatedValidation<Validation>()));
            }

            // Recording the execution here is what lets LastQueryResult later find its result.
            TaskExecutions.Add(taskExecution);

            return taskExecution;
        }

        /// <summary>
        /// Base properties are always copied; the SQL fields are copied only when the execution is
        /// an SQLQueryTaskExecution, and otherwise they keep their defaults (false, null and the
        /// enum default).
        /// </summary>
        public override BaseTaskDefinition CreateNewFromExecution(BaseTaskExecution taskExecution)
        {
            var definition = new SQLQueryTaskDefinition();
            CopyTaskExecutionProperties(definition, taskExecution);

            if (taskExecution is SQLQueryTaskExecution execution)
            {
                definition.UseDefaultConnection = execution.UseDefaultConnection;
                definition.DatabaseConnectionName = execution.DatabaseConnectionName;
                definition.DatabaseType = execution.DatabaseType;
                definition.ConnectionString = execution.ConnectionString;
                definition.SQLQuery = execution.SQLQuery;
            }

            return definition;
        }

        /// <summary>
        /// In regex mode, pattern is a regular expression and the match collection is kept.
        /// Otherwise a case-sensitive ordinal substring test is used; for example, "FROM" in
        /// "SELECT * FROM T" adds one entry named "SQLQuery". A null or empty query adds nothing,
        /// and the base matches always follow.
        /// </summary>
        public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(string pattern, bool useRegex)
        {
            var matchesArgs = new List<ObjectPropertyMatchPatternArgs>();
            if (!string.IsNullOrEmpty(SQLQuery))
            {
                if (useRegex)
                {
                    var matches = System.Text.RegularExpressions.Regex.Matches(SQLQuery, pattern);
                    if (matches.Count > 0)
                    {
                        matchesArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ELEMENT_SQL_QUERY, matches));
                    }
                }
                else
                {
                    if (SQLQuery.Contains(pattern))
                    {
                        matchesArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ELEMENT_SQL_QUERY));
                    }
                }
            }

            matchesArgs.AddRange(base.GetMatchesArgs(pattern, useRegex));

            return matchesArgs;
        }

        public void UpdateCachedColumnNames()
        {
            // When either value is null or empty, the previous CachedColumnNames is left as it was
            // rather than cleared.
            if (!string.IsNullOrEmpty(DatabaseConnectionName) && !string.IsNullOrEmpty(SQLQuery))
            {
                CachedColumnNames = SqlUtil.GetColumnNames(DatabaseConnectionName, SQLQuery);
            }
        }

        public override void ReadXml(XmlReader reader)
        {
            // ReadTask always uses the 4.3 reader, whatever version the surrounding document had;
            // the copy passes false for copySubElements.
            SQLQueryTaskDefinition definition = Util.ScenarioSuiteReaderUtil.ReadTask<SQLQueryTaskDefinition>(reader);
            CopyProperties(definition, false);
        }
        
        public override void WriteXml(XmlWriter writer)
        {
            // Base attributes are written first because XmlWriter accepts attributes only before
            // any child element of the current element.
            WriteXmlAttributes(writer);

            writer.WriteAttributeString(XML_ATTRIBUTE_USE_DEFAULT_CONNECTION, UseDefaultConnection.ToString());

            // The connection name is omitted when the default connection is used, so it is lost on
            // a write and read round trip in that case.
            if (!UseDefaultConnection && !string.IsNullOrEmpty(DatabaseConnectionName))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_DATABASE_CONNECTION_NAME, DatabaseConnectionName);
            }

            writer.WriteAttributeString(XML_ATTRIBUTE_DATABASE_TYPE, DatabaseType.ToString());

            if (!string.IsNullOrEmpty(ConnectionString))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_CONNECTION_STRING, ConnectionString);
            }

            if (!string.IsNullOrEmpty(SQLQuery))
            {
                // The query text is sanitized before it is written as element content.
                writer.WriteElementString(XML_ELEMENT_SQL_QUERY, XmlUtil.SanitizeXmlString(SQLQuery));
            }

            WriteXmlElements(writer);
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Provides a disabled placeholder fake execution whose script passes a two-row JSON array
        /// with the keys column1 and column2 to callback.
        /// </summary>
        protected override JsScript CreateDefaultFakeExecution()
        {
            return new JsScript
            {
                Enabled = false,
                Script = @"callback(`[
    {
        ""column1"": ""value 1"",
        ""column2"": ""value 2""
    },
    {
        ""column1"": ""value 3"",
        ""column2"": ""value 4""
    }
]`);"
            };
        }

        #endregion Protected Methods

        #region Private Methods

        private void CopyProperties(SQLQueryTaskDefinition copy, bool copySubElements)
        {
            base.CopyProperties(copy, copySubElements);

            // A null copy leaves the SQL fields of this instance unchanged.
            if (copy != null)
            {
                UseDefaultConnection = copy.UseDefaultConnection;
                DatabaseConnectionName = copy.DatabaseConnectionName;
                DatabaseType = copy.DatabaseType;
                ConnectionString = copy.ConnectionString;
                SQLQuery = copy.SQLQuery;
            }
        }

        #endregion Private Methods
    }
}
