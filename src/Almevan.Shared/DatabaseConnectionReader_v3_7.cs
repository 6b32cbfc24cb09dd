/*
 * Builds a DatabaseConnection from one XML element at the reader's position. Id, Name and
 * DatabaseType come from attributes, and the connection string comes from a ConnectionString child
 * read through EncryptedValue. The reader ends just past the element, and unknown children are
 * skipped.
 */
using System.Xml;

using Almevan.Shared.Util;
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared
{
    public class DatabaseConnectionReader_v3_7 : IDatabaseConnectionReader
    {
        #region Constants

        private const string XML_ATTRIBUTE_ID = "Id";
        private const string XML_ATTRIBUTE_NAME = "Name";
        private const string XML_ATTRIBUTE_DATABASE_TYPE = "DatabaseType";
        private const string XML_ELEMENT_CONNECTION_STRING = "ConnectionString";

        #endregion

        #region Database Connection Reader

        /// <summary>
        /// Reads a Database Connection
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public DatabaseConnection ReadDatabaseConnection(XmlReader reader)
        {
            // Created up front so a default instance is returned even when no element is found.
            var connection = new DatabaseConnection();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;

                connection.Id = reader[XML_ATTRIBUTE_ID];
                connection.Name = reader[XML_ATTRIBUTE_NAME];
                // MsSQL is handed to EnumUtil.TryParse as the default value.
                connection.DatabaseType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_DATABASE_TYPE], DatabaseType.MsSQL);

                // For an empty element this consumes the whole element, so no end tag is read
                // later.
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Ends at the first content node that is not an element, normally the closing
                    // tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CONNECTION_STRING)
                        {
                            var encryptedValue = new EncryptedValue();
                            encryptedValue.ReadXml(reader);

                            // If several ConnectionString children appear, the last one wins.
                            connection.ConnectionString = encryptedValue.Value;
                        }
                        else
                        {
                            // Unknown children are skipped entirely, descendants included.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return connection;
        }

        #endregion
    }
}
