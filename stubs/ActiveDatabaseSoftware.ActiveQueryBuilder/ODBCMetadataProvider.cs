// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.ODBCMetadataProvider (Active Query Builder, a commercial library not served by a package registry):
// reads the table and view names of an ODBC data source.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// Metadata provider of an ODBC data source.
    /// </summary>
    public class ODBCMetadataProvider : BaseMetadataProvider
    {
    }
}
