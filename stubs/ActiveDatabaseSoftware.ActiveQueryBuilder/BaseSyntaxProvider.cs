// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.BaseSyntaxProvider (Active Query Builder, a commercial library not served by a package registry):
// the SQL dialect of a database: how an identifier is quoted.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// The SQL dialect of a database.
    /// </summary>
    public abstract class BaseSyntaxProvider
    {
        #region Methods

        /// <summary>
        /// Quotes a (possibly schema-qualified) identifier for the dialect.
        /// </summary>
        /// <param name="identifier">The identifier, its parts separated by dots.</param>
        /// <returns>The quoted identifier.</returns>
        public string QuoteIdentifier(string identifier)
        {
            string[] parts = identifier.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = this.QuoteBegin + parts[i] + this.QuoteEnd;
            }

            return string.Join(".", parts);
        }

        #endregion Methods

        #region Properties

        /// <summary>Gets the character opening a quoted identifier.</summary>
        protected virtual string QuoteBegin
        {
            get { return "\""; }
        }

        /// <summary>Gets the character closing a quoted identifier.</summary>
        protected virtual string QuoteEnd
        {
            get { return "\""; }
        }

        #endregion Properties
    }
}
