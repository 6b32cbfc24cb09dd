/*
 * Selects a database connection reader from the Version attribute of the current element and
 * passes the read on to it. A missing or empty Version picks the v3_6 reader; "3.7" and every
 * other value pick v3_7.
 */
using System.Xml;

namespace Almevan.Shared
{
    public static class DatabaseConnectionReaderUtil
    {
        /// <summary>
        /// Reads a  Data Access Connection
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static DatabaseConnection ReadDatabaseConnection(XmlReader reader)
        {
            var handler = GetReader(reader);            
            return handler?.ReadDatabaseConnection(reader);
        }

        #region Helper Methods

        private static IDatabaseConnectionReader GetReader(XmlReader reader)
        {
            var version = reader["Version"];
            return GetReader(version);
        }

        /// <summary>
        /// Example: Version="3.6" is not listed, so it falls to default and uses v3_7; only an
        /// absent or empty attribute reaches v3_6.
        /// </summary>
        private static IDatabaseConnectionReader GetReader(string version)
        {
            switch (version)
            {
                case null:
                case "":
                    return new DatabaseConnectionReader_v3_6();
                case "3.7":
                default:
                    return new DatabaseConnectionReader_v3_7();
            }
        }
        #endregion
    }
}
