// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.MSSQLSyntaxProvider (Active Query Builder, a commercial library not served by a package registry):
// the SQL dialect of Microsoft SQL Server (identifiers quoted [ ]).
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// SQL dialect of Microsoft SQL Server.
    /// </summary>
    public class MSSQLSyntaxProvider : BaseSyntaxProvider
    {
        /// <summary>Gets the character opening a quoted identifier.</summary>
        protected override string QuoteBegin
        {
            get { return "["; }
        }

        /// <summary>Gets the character closing a quoted identifier.</summary>
        protected override string QuoteEnd
        {
            get { return "]"; }
        }
    }
}
