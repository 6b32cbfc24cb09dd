// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.PostgreSQLMetadataProvider (Active Query Builder, a commercial library not served by a package registry):
// reads the table and view names of PostgreSQL.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// Metadata provider of PostgreSQL.
    /// </summary>
    public class PostgreSQLMetadataProvider : BaseMetadataProvider
    {
    }
}
