// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.MySQLSyntaxProvider (Active Query Builder, a commercial library not served by a package registry):
// the SQL dialect of MySQL (identifiers quoted ` `).
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// SQL dialect of MySQL.
    /// </summary>
    public class MySQLSyntaxProvider : BaseSyntaxProvider
    {
        /// <summary>Gets the character opening a quoted identifier.</summary>
        protected override string QuoteBegin
        {
            get { return "`"; }
        }

        /// <summary>Gets the character closing a quoted identifier.</summary>
        protected override string QuoteEnd
        {
            get { return "`"; }
        }
    }
}
