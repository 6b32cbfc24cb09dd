/*
 * Runs SQL text against ADO.NET connections from several providers and writes the resulting
 * DataSet as XML. ExecuteSelectQueries takes a general DbConnection, picks a provider-specific
 * overload by its runtime type, and fills a new DataSet through that provider's data adapter.
 * CreateCommand builds the text command that ExecuteReader and ExecuteScalar run directly, so
 * those two need a connection that is already open.
 */
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Xml;
using Npgsql;
using MySql.Data.MySqlClient;

namespace Almevan.Shared.Util
{
	public class DatabaseUtil
	{
        public static void WriteDataSetInXml(DataSet dataSet, XmlWriter writer)
        {
            // A null data set or writer writes nothing. The output is tables, then table, then
            // headers holding one header per column, then one row per DataRow with one column
            // element per value in column order, so each value lines up with its header by
            // position.
            if (dataSet != null && writer != null)
            {
                writer.WriteStartElement("tables");
                foreach (DataTable table in dataSet.Tables)
                {
                    writer.WriteStartElement("table");
                    {
                        writer.WriteStartElement("headers");
                        foreach (DataColumn column in table.Columns)
                        {
                            writer.WriteElementString("header", column.ColumnName);
                        }
                        writer.WriteEndElement();
                    }
                    foreach (DataRow row in table.Rows)
                    {
                        writer.WriteStartElement("row");
                        foreach (var item in row.ItemArray)
                        {
                            // DBNull.Value becomes empty text here, so a null cell and an empty
                            // string produce the same element.
                            writer.WriteElementString("column", item.ToString());
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        public static DataSet ExecuteSelectQueries(DbConnection connection, string query)
        {
            // Each cast gives the argument its concrete static type, so the call binds to a typed
            // overload below instead of calling this method again. Any connection type not listed
            // goes to the OleDb overload.
            if (connection is OracleConnection)
            {
                return ExecuteSelectQueries(connection as OracleConnection, query);
            }
            else if (connection is SqlConnection)
            {
                return ExecuteSelectQueries(connection as SqlConnection, query);
            }
            else if (connection is OdbcConnection)
            {
                return ExecuteSelectQueries(connection as OdbcConnection, query);
            }
            else if (connection is NpgsqlConnection)
            {
                return ExecuteSelectQueries(connection as NpgsqlConnection, query);
            }
            else if (connection is MySqlConnection)
            {
                return ExecuteSelectQueries(connection as MySqlConnection, query);
            }
            else
            {
                return ExecuteSelectQueries(connection as OleDbConnection, query);
            }
        }

        public static DataSet ExecuteSelectQueries(OracleConnection connection, string query)
        {
            DataSet ds = new DataSet();
            // Fill opens a closed connection and closes it again afterwards, and it adds one table
            // for each result set the query returns; the same holds for the other adapters below.
            new OracleDataAdapter(query, connection).Fill(ds);
            return ds;
        }

        public static DataSet ExecuteSelectQueries(SqlConnection connection, string query)
        {
            DataSet ds = new DataSet();
            new SqlDataAdapter(query, connection).Fill(ds);
            return ds;
        }

        public static DataSet ExecuteSelectQueries(OleDbConnection connection, string query)
        {
            DataSet ds = new DataSet();
            new OleDbDataAdapter(query, connection).Fill(ds);
            return ds;
        }

        public static DataSet ExecuteSelectQueries(OdbcConnection connection, string query)
        {
            DataSet ds = new DataSet();
            new OdbcDataAdapter(query, connection).Fill(ds);
            return ds;
        }

        public static DataSet ExecuteSelectQueries(NpgsqlConnection connection, string query)
        {
            DataSet ds = new DataSet();
            new NpgsqlDataAdapter(query, connection).Fill(ds);
            return ds;
        }

        public static DataSet ExecuteSelectQueries(MySqlConnection connection, string query)
        {
            DataSet ds = new DataSet();
            new MySqlDataAdapter(query, connection).Fill(ds);
            return ds;
        }

        public static DbCommand CreateCommand(DbConnection connection, string query)
        {
            if (connection != null)
            {
                // The command is plain text, with no parameters or transaction set; the caller
                // owns it and must dispose it.
                DbCommand cmd = connection.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = query;
                return cmd;
            }
            return null;
        }

        public static DbDataReader ExecuteReader(DbConnection connection, string query)
        {
            if (connection != null && !string.IsNullOrEmpty(query))
            {
                // The connection must already be open, and the caller owns the returned reader and
                // must dispose it. A null connection or an empty query returns null without
                // running anything.
                return CreateCommand(connection, query).ExecuteReader();
            }
            return null;
        }

        public static T ExecuteScalar<T>(DbConnection connection, string query, T defaultValue)
        {
            T returnedValue = defaultValue;
            if (connection != null && !string.IsNullOrEmpty(query))
            {
                var result = CreateCommand(connection, query)?.ExecuteScalar();
                // No rows gives null and a SQL NULL gives DBNull.Value; in both cases defaultValue
                // is kept.
                if (result != null && result != System.DBNull.Value)
                {
                    // This is an unboxing cast, so T must match the provider's exact type: a count
                    // returned as a boxed int and read with T as long throws InvalidCastException.
                    returnedValue = (T)result;
                }
            }
            return returnedValue;
        }
    }
}
