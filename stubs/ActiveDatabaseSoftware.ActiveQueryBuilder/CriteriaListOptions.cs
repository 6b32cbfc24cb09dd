// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.CriteriaListOptions (Active Query Builder, a commercial library not served by a package registry):
// the look of the query builder's criteria list; kept as set.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    using System.Drawing;

    /// <summary>
    /// Options of the criteria list.
    /// </summary>
    public class CriteriaListOptions
    {
        /// <summary>Gets or sets the font of the criteria list.</summary>
        public Font CriteriaListFont { get; set; }
    }
}
