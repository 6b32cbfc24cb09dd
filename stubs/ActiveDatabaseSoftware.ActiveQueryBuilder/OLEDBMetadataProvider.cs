// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.OLEDBMetadataProvider (Active Query Builder, a commercial library not served by a package registry):
// reads the table and view names of an OLE DB data source.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// Metadata provider of an OLE DB data source.
    /// </summary>
    public class OLEDBMetadataProvider : BaseMetadataProvider
    {
    }
}
