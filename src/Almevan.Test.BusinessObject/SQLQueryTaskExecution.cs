/*
 * Task-execution record for running an SQL query, whose Type reports SQLQueryTask. It holds the
 * connection choice, database type, connection string and query text, plus an optional result
 * stored as a CxDataSet. Writing emits the settings as attributes, the query as a sanitized
 * element and the base elements, with the result last and only if present. Reading parses a
 * temporary instance and copies its fields across.
 */
using System.Data;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject {
  public class SQLQueryTaskExecution : BaseTaskExecution {
    #region Constants

    public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
    public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
    public const string XML_ATTRIBUTE_DATABASE_TYPE = "DatabaseType";
    public const string XML_ATTRIBUTE_CONNECTION_STRING = "ConnectionString";
    public const string XML_ELEMENT_SQL_QUERY = "SQLQuery";
    public const string XML_ELEMENT_QUERY_RESULT = "QueryResult";
    #endregion

    public SQLQueryTaskExecution() { }
    public SQLQueryTaskExecution(string parentId) : base(parentId) { }
    public SQLQueryTaskExecution(SQLQueryTaskExecution copy) {
      CopyProperties(copy, true);
    }

    public override TestElementType Type => TestElementType.SQLQueryTask;
    public bool UseDefaultConnection { get; set; }
    public string DatabaseConnectionName { get; set; }
    public DatabaseType DatabaseType { get; set; }
    public string ConnectionString { get; set; }
    public string SQLQuery { get; set; }
    public CxDataSet QueryResult { get; set; }

    /// <summary>
    /// Wraps the given DataSet in a new CxDataSet and replaces any earlier result.
    /// </summary>
    public void SetQueryResult(DataSet dataSet) {
      QueryResult = new CxDataSet(dataSet);
    }

    public override BaseTaskExecution Copy() {
      return new SQLQueryTaskExecution(this);
    }

    public override void ReadXml(XmlReader reader) {
      var taskExecution = ScenarioSuiteReaderUtil.ReadTaskExecution<SQLQueryTaskExecution>(reader);
      CopyProperties(taskExecution, false);
    }

    public override void WriteXml(XmlWriter writer) {
      WriteXmlAttributes(writer);
      writer.WriteAttributeString(XML_ATTRIBUTE_USE_DEFAULT_CONNECTION, UseDefaultConnection.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_DATABASE_CONNECTION_NAME, DatabaseConnectionName);
      writer.WriteAttributeString(XML_ATTRIBUTE_DATABASE_TYPE, DatabaseType.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_CONNECTION_STRING, ConnectionString);
      // The query text goes into a child element after XmlUtil.SanitizeXmlString, so it follows
      // every attribute write.
      writer.WriteElementString(XML_ELEMENT_SQL_QUERY, XmlUtil.SanitizeXmlString(SQLQuery));
      WriteXmlElements(writer);
      // A null result writes no QueryResult element at all, and any result that is written comes
      // after the base elements.
      if (QueryResult != null) {
        writer.WriteXmlSerializable(XML_ELEMENT_QUERY_RESULT, QueryResult);
      }
    }
    /// <summary>
    /// QueryResult is assigned from the source, so a copy and its source refer to the same result
    /// object.
    /// </summary>
    private void CopyProperties(SQLQueryTaskExecution copy, bool copySubElements) {
      base.CopyProperties(copy, copySubElements);
      if (copy != null) {
        UseDefaultConnection = copy.UseDefaultConnection;
        DatabaseConnectionName = copy.DatabaseConnectionName;
        DatabaseType = copy.DatabaseType;
        ConnectionString = copy.ConnectionString;
        SQLQuery = copy.SQLQuery;
        QueryResult = copy.QueryResult;
      }
    }
  }
}
