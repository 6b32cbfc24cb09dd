/*
 * Enumerates the database connection kinds, including ODBC both plain and by DSN.
 */
namespace Almevan.Shared
{
    public enum DatabaseType
    {
        MsSQL,
        Oracle,
        MySQL,
        OleDb,
        Odbc,
        OdbcDSN,
        PostgreSQL
    }
}
