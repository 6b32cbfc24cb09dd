// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.PostgreSQLSyntaxProvider (Active Query Builder, a commercial library not served by a package registry):
// the SQL dialect of PostgreSQL (identifiers quoted with double quotes).
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// SQL dialect of PostgreSQL.
    /// </summary>
    public class PostgreSQLSyntaxProvider : BaseSyntaxProvider
    {
    }
}
