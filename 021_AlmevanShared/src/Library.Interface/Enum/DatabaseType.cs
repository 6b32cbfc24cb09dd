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
        PostgreSQL,
        MSAccess,
        MSSQL,
        MicrosoftSQLServer,
        MicrosoftSqlServer,
        MsSql,
        ODBC,
        SQLServer,
        Sql,
        SqlServer,
        Undefined
    }
}
