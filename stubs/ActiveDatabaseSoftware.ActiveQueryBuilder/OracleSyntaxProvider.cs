// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.OracleSyntaxProvider (Active Query Builder, a commercial library not served by a package registry):
// the SQL dialect of Oracle (identifiers quoted with double quotes).
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// SQL dialect of Oracle.
    /// </summary>
    public class OracleSyntaxProvider : BaseSyntaxProvider
    {
    }
}
