/*
 * Maps each DatabaseType to the name shown to users; the switch lists the known types, and any
 * other value falls to the default branch.
 */
namespace Almevan.Shared {

    /// <summary>
    /// Display names of the database types.
    /// </summary>
    public static class DatabaseTypeUtil {

        public static string GetDisplayName(this DatabaseType type) {
            switch (type) {
                case DatabaseType.MsSQL:
                    return "Microsoft SQL Server";
                case DatabaseType.Oracle:
                    return "Oracle";
                case DatabaseType.MySQL:
                    return "MySQL";
                case DatabaseType.OleDb:
                    return "OLE DB";
                case DatabaseType.Odbc:
                    return "ODBC";
                case DatabaseType.OdbcDSN:
                    return "ODBC (DSN)";
                case DatabaseType.PostgreSQL:
                    return "PostgreSQL";
                // The default keeps every input named: an unlisted member gives its enum name, and
                // an undefined value such as (DatabaseType)99 gives "99".
                default:
                    return type.ToString();
            }
        }
    }
}
