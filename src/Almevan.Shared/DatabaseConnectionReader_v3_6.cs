/*
 * Builds one DatabaseConnection from the attributes of the current XML element, then moves the
 * reader past that element. When the ConnectionString attribute is missing or empty, a connection
 * string is composed from the separate provider, server, schema, user and password attributes. Any
 * child elements are skipped without being read.
 */
using System;
using System.Xml;

using Almevan.Shared.Util;

namespace Almevan.Shared
{
	/// <summary>
	/// Represents a database connection reader implementation (v3.6).
	/// </summary>
	public class DatabaseConnectionReader_v3_6 : IDatabaseConnectionReader
	{
		#region Constants
		private const string XML_ATTRIBUTE_ID = "Id";
		private const string XML_ATTRIBUTE_NAME = "Name";
		private const string XML_ATTRIBUTE_DATABASE_TYPE = "DatabaseType";
		private const string XML_ATTRIBUTE_CONNECTION_STRING = "ConnectionString";
		private const string XML_ATTRIBUTE_PROVIDER = "Provider";
		private const string XML_ATTRIBUTE_SERVER = "Server";
		private const string XML_ATTRIBUTE_SCHEMA = "Schema";
		private const string XML_ATTRIBUTE_USERNAME = "Username";
		private const string XML_ATTRIBUTE_PASSWORD = "Password";
		#endregion

		#region IDatabaseConnectionReader
		/// <summary>
		/// Reads database connections from the specified XML reader.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Database connection.</returns>
		public DatabaseConnection ReadDatabaseConnection(XmlReader reader)
		{
			DatabaseConnection returnedDatabaseConnection = new DatabaseConnection();
			// If no element follows, the default DatabaseConnection is returned and no further
			// input is consumed.
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				#region Variables
				// Captured before ReadStartElement moves off the start tag; an empty element has
				// no end tag, so ReadEndElement must then be avoided.
				bool isEmptyElement = reader.IsEmptyElement;
				#endregion Variables

				returnedDatabaseConnection.Id = reader[XML_ATTRIBUTE_ID];
				returnedDatabaseConnection.Name = reader[XML_ATTRIBUTE_NAME];
				// MsSQL is passed as the fallback for a missing or unrecognised DatabaseType
				// value.
				returnedDatabaseConnection.DatabaseType = EnumUtil.TryParse<DatabaseType>(reader[XML_ATTRIBUTE_DATABASE_TYPE], DatabaseType.MsSQL);
				returnedDatabaseConnection.ConnectionString = reader[XML_ATTRIBUTE_CONNECTION_STRING];
				if (String.IsNullOrEmpty(returnedDatabaseConnection.ConnectionString))
				{
					// The array alternates key and value, e.g. "Data Source" followed by the
					// Server attribute; only the resulting ConnectionString of the temporary
					// connection is kept.
					returnedDatabaseConnection.ConnectionString = new DatabaseConnection(null, new string[] { "Provider", reader[XML_ATTRIBUTE_PROVIDER], "Data Source", reader[XML_ATTRIBUTE_SERVER], "Initial Catalog", reader[XML_ATTRIBUTE_SCHEMA], "User Id", reader[XML_ATTRIBUTE_USERNAME], "Password", reader[XML_ATTRIBUTE_PASSWORD] }).ConnectionString;
				}
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					// Each child element is skipped whole, so the loop stops at the parent's end
					// tag.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}
			}

			return returnedDatabaseConnection;
		}
		#endregion IDatabaseConnectionReader
	}
}
