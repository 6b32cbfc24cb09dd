// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.OracleMetadataProvider (Active Query Builder, a commercial library not served by a package registry):
// reads the table and view names of Oracle.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// Metadata provider of Oracle.
    /// </summary>
    public class OracleMetadataProvider : BaseMetadataProvider
    {
    }
}
