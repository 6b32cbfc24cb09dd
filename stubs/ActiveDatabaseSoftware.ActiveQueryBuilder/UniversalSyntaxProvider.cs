// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.UniversalSyntaxProvider (Active Query Builder, a commercial library not served by a package registry):
// the SQL dialect of any database (ANSI SQL) (identifiers quoted with double quotes).
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// SQL dialect of any database (ANSI SQL).
    /// </summary>
    public class UniversalSyntaxProvider : BaseSyntaxProvider
    {
    }
}
