/*
 * Event data for a select query: the constructor sets its query type, connection name and text.
 * Result and DataReader stay null until a DataSet or DbDataReader is assigned to them.
 */
namespace Almevan.Connectors
{
	using System;
	using System.Data;
	using System.Data.Common;

	public class ExecuteSelectQueryEventArgs : EventArgs
	{
		public ExecuteSelectQueryEventArgs()
		{
		}

		public ExecuteSelectQueryEventArgs(ExecuteSelectQueryType type, string databaseConnectionName, string query)
		{
			this.Type = type;
			this.DatabaseConnectionName = databaseConnectionName;
			this.Query = query;
		}

		public ExecuteSelectQueryType Type { get; set; }

		public string DatabaseConnectionName { get; set; }

		public string Query { get; set; }

		public DataSet Result { get; set; }

		public DbDataReader DataReader { get; set; }
	}
}
