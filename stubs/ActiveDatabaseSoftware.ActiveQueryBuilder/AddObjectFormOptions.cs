// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.AddObjectFormOptions (Active Query Builder, a commercial library not served by a package registry):
// the look of the query builder's "add object" dialog; kept as set.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    using System.Drawing;

    /// <summary>
    /// Options of the dialog that adds a table to the query.
    /// </summary>
    public class AddObjectFormOptions
    {
        /// <summary>Gets or sets the smallest size of the dialog.</summary>
        public Size MinimumSize { get; set; }
    }
}
