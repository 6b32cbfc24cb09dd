/*
 * Defines a variable whose value is drawn from the rows of a SQL query, either as a random entry
 * or as the next entry of a sequence. Instantiate and ListPossibleValues first resolve generator
 * names in the connection name and the query, then look up the connection through
 * GetDatabaseConnection. If no connection resolves, no query runs and the variable keeps a null
 * value. Sequence state travels between runs: the context supplies the existing sequence value by
 * Id, and the updated value is stored in SequenceValue. WriteXml and CopyProperties carry every
 * setting plus that stored sequence value.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared
{

    public class SQLQueryVariable : Variable, ISequenceVariable, IListVariable
    {

        #region FIELDS

        public const string XML_ATTRIBUTE_ALLOW_NULL = "AllowNull";
        public const string XML_ATTRIBUTE_IS_SEQUENCE = "IsSequence";
        public const string XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING = "IsSequenceRecycling";
        public const string XML_ATTRIBUTE_LIMITATION_MIN = "LimitationMin";
        public const string XML_ATTRIBUTE_LIMITATION_MAX = "LimitationMax";
        public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string XML_ATTRIBUTE_SQL_QUERY = "SQLQuery";

        public const string XML_ELEMENT_SEQUENCE_VALUE = "SequenceValue";

        #endregion


        #region PROPERTIES

        /// <summary>
        /// Both limits start at zero here even though DefaultLimitationMin and DefaultLimitationMax
        /// report 1 and 10.
        /// </summary>
        public SQLQueryVariable()
        {
            this.LimitationMin = 0;
            this.LimitationMax = 0;
        }
        public SQLQueryVariable(SQLQueryVariable copy, ObjectIdCreationType createId) : this()
        {
            CopyProperties(copy, createId);
        }

        public override VariableType Type { get { return VariableType.SQLQuery; } }

        public bool AllowNull { get; set; }
        public bool IsSequence { get; set; }
        public bool IsSequenceRecycling { get; set; }
        public double LimitationMin { get; set; }
        public double LimitationMax { get; set; }
        public string DatabaseConnectionName { get; set; }
        public string SQLQuery { get; set; }
        public object SequenceValue { get; set; }

        /// <summary>
        /// Stays null until ListPossibleValues fills it for a sequence, and Instantiate clears it
        /// again.
        /// </summary>
        public SQLQueryVariableListResult ListResult { get; set; }
        public bool ContainsListResult { get { return ListResult != null; } }

        public override int DefaultLimitationMin { get { return 1; } }
        public override int DefaultLimitationMax { get { return 10; } }

        #endregion


        #region METHODS

        /// <summary>
        /// Exposes ListResult through IListVariable, so callers get null whenever no list has been
        /// built.
        /// </summary>
        public IVariableListResult GetListResult()
        {
            return ListResult;
        }

        /// <summary>
        /// Extends the base list with generator names found in the connection name and in the query
        /// text, so both fields count as references.
        /// </summary>
        public override List<string> GetReferencedGeneratorNames()
        {
            var result = base.GetReferencedGeneratorNames();
            if (!string.IsNullOrEmpty(DatabaseConnectionName)) { result.AddRange(Generator.ExtractGeneratorNames(DatabaseConnectionName)); }
            if (!string.IsNullOrEmpty(SQLQuery)) { result.AddRange(Generator.ExtractGeneratorNames(SQLQuery)); }
            return result;
        }

        /// <summary>
        /// Both cached results are cleared first, so a failed lookup leaves a null value rather
        /// than one from the previous run.
        /// </summary>
        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            InstantiatedObject = null;
            ListResult = null;

            // Generator names are substituted only when the text is non-empty and a generator
            // context exists; otherwise the raw text is used as stored.
            string databaseConnectionName = !string.IsNullOrEmpty(DatabaseConnectionName) && generatorContext != null ? generatorContext.ReplaceGeneratorNames(DatabaseConnectionName) : DatabaseConnectionName;
            string sqlQuery = !string.IsNullOrEmpty(SQLQuery) && generatorContext != null ? generatorContext.ReplaceGeneratorNames(SQLQuery) : SQLQuery;
            DatabaseConnection databaseConnection = GetDatabaseConnection(databaseConnectionName);

            if (databaseConnection != null)
            {
                // A null value is possible only when AllowNull is set, IsSequence is not set and
                // ValidPossibility(10) returns true; sequences and non-nullable variables always
                // query.
                if (IsSequence || !AllowNull || !Almevan.Shared.Util.RandomUtil.ValidPossibility(10))
                {
                    if (IsSequence)
                    {
                        // The previous position comes from the context by Id and is passed by ref,
                        // so the helper can advance it; the advanced value is kept in
                        // SequenceValue.
                        var sequenceValue = variableContext.GetExistingSequenceValue(Id);
                        InstantiatedObject = SequenceUtil.GetRandomEntryFromSQLQuery(databaseConnection, sqlQuery, LimitationMin, LimitationMax, ref sequenceValue);
                        SequenceValue = sequenceValue;
                    }
                    else { InstantiatedObject = RandomUtil.GetRandomEntryFromSQLQuery(databaseConnection, sqlQuery, (int)LimitationMin, (int)LimitationMax); }
                }
            }
            // Registration happens on every path, including when no connection was found and the
            // value is null.
            variableContext.AddVariable(this);
        }

        /// <summary>
        /// Builds the list only for sequences and only when none is cached; a non-sequence variable
        /// leaves ListResult null.
        /// </summary>
        public override void ListPossibleValues(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            if (!ContainsListResult)
            {
                ListResult = null;

                if (IsSequence)
                {
                    string databaseConnectionName = !string.IsNullOrEmpty(DatabaseConnectionName) && generatorContext != null ? generatorContext.ReplaceGeneratorNames(DatabaseConnectionName) : DatabaseConnectionName;
                    string sqlQuery = !string.IsNullOrEmpty(SQLQuery) && generatorContext != null ? generatorContext.ReplaceGeneratorNames(SQLQuery) : SQLQuery;
                    DatabaseConnection databaseConnection = GetDatabaseConnection(databaseConnectionName);
                    if (databaseConnection != null) { ListResult = SequenceUtil.GetRandomEntryFromSQLQueryList(databaseConnection, sqlQuery, (int)LimitationMin, (int)LimitationMax); }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_ALLOW_NULL, AllowNull.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE, IsSequence.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING, IsSequenceRecycling.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MIN, LimitationMin.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MAX, LimitationMax.ToString());
            // The connection-name attribute is omitted when empty, while SQLQuery is written
            // unconditionally.
            if (!string.IsNullOrEmpty(DatabaseConnectionName)) { writer.WriteAttributeString(XML_ATTRIBUTE_DATABASE_CONNECTION_NAME, DatabaseConnectionName); }
            writer.WriteAttributeString(XML_ATTRIBUTE_SQL_QUERY, SQLQuery);
            // The sequence value goes into a child element after all attributes, because
            // attributes can no longer be added once a child element has started.
            if (SequenceValue != null)
            {
                writer.WriteStartElement(XML_ELEMENT_SEQUENCE_VALUE);
                WriteObject(writer, SequenceValue.GetType(), SequenceValue);
                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// Only base properties are copied when the source is not a SQLQueryVariable. Otherwise
        /// ListResult and InstantiatedObject are assigned as they stand rather than recomputed.
        /// </summary>
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);
            var copyVariable = variable as SQLQueryVariable;
            if (copyVariable != null)
            {
                AllowNull = copyVariable.AllowNull;
                IsSequence = copyVariable.IsSequence;
                IsSequenceRecycling = copyVariable.IsSequenceRecycling;
                LimitationMin = copyVariable.LimitationMin;
                LimitationMax = copyVariable.LimitationMax;
                DatabaseConnectionName = copyVariable.DatabaseConnectionName;
                SQLQuery = copyVariable.SQLQuery;
                SequenceValue = copyVariable.SequenceValue;
                ListResult = copyVariable.ListResult;
                InstantiatedObject = copyVariable.InstantiatedObject;
            }
        }

        /// <summary>
        /// Falls back to the connection named in the application settings when the given name
        /// matches no configured connection; the result can still be null.
        /// </summary>
        private DatabaseConnection GetDatabaseConnection(string databaseConnectionName)
        {
            var result = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(databaseConnectionName);
            if (result == null)
            {
                result = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DatabaseConnectionName));
            }
            return result;
        }

        #endregion
    }

}
