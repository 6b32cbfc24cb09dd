// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.MySQLMetadataProvider (Active Query Builder, a commercial library not served by a package registry):
// reads the table and view names of MySQL.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// Metadata provider of MySQL.
    /// </summary>
    public class MySQLMetadataProvider : BaseMetadataProvider
    {
    }
}
