/*
 * Lists thirteen database connection choices: SQLite, MySQL, OCI_Oracle and ten ODBC variants.
 * Values follow declaration order from zero, so reordering changes the numbers.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum DatabaseAPI
    {
        SQLite,
        MySQL,
        OCI_Oracle,
        ODBC_Oracle,
        ODBC_MS_ACCESS,
        ODBC_IBM_DB2,
        ODBC_Filemaker,
        ODBC_IBM_Informix,
        ODBC_InterBase_Firebird,
        ODBC_MS_SQL_Server,
        ODBC_PostgreSQL,
        ODBC_Sybase_ASA,
        ODBC_Sybase_ASE
    }
}
