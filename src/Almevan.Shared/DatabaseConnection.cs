/*
 * Keeps one named database connection as a database type and a raw connection string, and reads
 * single keys out of that string on demand. Values are parsed anew on each call by a
 * DbConnectionStringBuilder, so nothing is cached and a malformed string yields null. XML reading
 * is delegated to DatabaseConnectionReaderUtil, whose result is copied in; writing puts version,
 * id, name and type in attributes and the connection string in its own element through
 * EncryptedValue.
 */
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.Util;
using System;
using System.Data.Common;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// A named database connection of the common settings (database type and connection string).
    /// </summary>
    public class DatabaseConnection : IXmlSerializable
    {
        #region CONSTANTS

        public const string VERSION = "3.7";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DATABASE_TYPE = "DatabaseType";
        public const string XML_ELEMENT_CONNECTION_STRING = "ConnectionString";

        /// <summary>
        /// Keys looked up by GetDataSourceOrServer, in this order.
        /// </summary>
        private const string KEY_DATA_SOURCE = "Data Source";
        private const string KEY_SERVER = "Server";

        #endregion


        #region CONSTRUCTORS

        public DatabaseConnection()
        {
        }

        public DatabaseConnection(DatabaseConnection copy)
        {
            if (copy != null)
            {
                Id = copy.Id;
                Name = copy.Name;
                DatabaseType = copy.DatabaseType;
                ConnectionString = copy.ConnectionString;
            }
        }

        public DatabaseConnection(string name, DatabaseType databaseType, string connectionString)
        {
            Id = RandomUtil.GetGUID();
            Name = name;
            DatabaseType = databaseType;
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Creates a connection from key/value pairs (key1, value1, key2, value2 …), of the default
        /// database type, as the readers of the older connections do.
        /// </summary>
        public DatabaseConnection(string name, string[] keyValues)
        {
            Id = RandomUtil.GetGUID();
            Name = name;
            // MsSQL whatever the given keys are.
            DatabaseType = DatabaseType.MsSQL;

            StringBuilder connectionString = new StringBuilder();
            if (keyValues != null)
            {
                // Walks the array in pairs; a trailing key without a value is ignored, and pairs
                // whose value is null or empty are skipped. For example
                // {"Server","db1","Password",""} gives "Server=db1;". AppendKeyValuePair quotes or
                // escapes a value when the connection-string syntax needs it.
                for (int i = 0; i + 1 < keyValues.Length; i += 2)
                {
                    if (!string.IsNullOrEmpty(keyValues[i + 1]))
                    {
                        DbConnectionStringBuilder.AppendKeyValuePair(connectionString, keyValues[i], keyValues[i + 1]);
                        connectionString.Append(';');
                    }
                }
            }
            ConnectionString = connectionString.ToString();
        }

        #endregion


        #region PROPERTIES

        public string Id { get; set; }

        public string Name { get; set; }

        public DatabaseType DatabaseType { get; set; }

        public string ConnectionString { get; set; }

        #endregion


        #region METHODS

        /// <summary>
        /// Gets the value of a key of the connection string (null when absent).
        /// </summary>
        public string GetValue(string key)
        {
            if (string.IsNullOrEmpty(ConnectionString) || string.IsNullOrEmpty(key))
            {
                return null;
            }

            // Parsing throws ArgumentException on a malformed string, which is turned into null
            // just like an absent key; key lookups are case-insensitive, so "data source" finds
            // "Data Source".
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = ConnectionString;
            }
            catch (ArgumentException)
            {
                return null;
            }

            object value;
            return builder.TryGetValue(key, out value) && value != null ? value.ToString() : null;
        }

        /// <summary>
        /// Gets a yes/no key of the connection string.
        /// </summary>
        public bool GetBool(string key)
        {
            string value = GetValue(key);
            // Only "true" or "yes" in any case, or exactly "1", count as true; "on", "2" or an
            // absent key give false.
            return !string.IsNullOrEmpty(value)
                && (value.Equals("true", StringComparison.OrdinalIgnoreCase) || value.Equals("yes", StringComparison.OrdinalIgnoreCase) || value == "1");
        }

        public string GetDataSourceOrServer()
        {
            string dataSource = GetValue(KEY_DATA_SOURCE);
            // An empty Data Source value also falls back to Server; if neither is set the result
            // is null.
            return !string.IsNullOrEmpty(dataSource) ? dataSource : GetValue(KEY_SERVER);
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion


        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            DatabaseConnection connection = DatabaseConnectionReaderUtil.ReadDatabaseConnection(reader);
            // If the reader returns null, every property keeps its current value.
            if (connection != null)
            {
                Id = connection.Id;
                Name = connection.Name;
                DatabaseType = connection.DatabaseType;
                ConnectionString = connection.ConnectionString;
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_DATABASE_TYPE, DatabaseType.ToString());
            writer.WriteStartElement(XML_ELEMENT_CONNECTION_STRING);
            // The connection string is handed to EncryptedValue, which writes the content of the
            // ConnectionString element.
            new EncryptedValue(ConnectionString).WriteXml(writer);
            writer.WriteEndElement();
        }

        #endregion
    }
}
