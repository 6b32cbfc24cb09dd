// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.MSSQLMetadataProvider (Active Query Builder, a commercial library not served by a package registry):
// reads the table and view names of Microsoft SQL Server.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// Metadata provider of Microsoft SQL Server.
    /// </summary>
    public class MSSQLMetadataProvider : BaseMetadataProvider
    {
    }
}
