// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.QueryStructureTreeOptions (Active Query Builder, a commercial library not served by a package registry):
// the images of the query structure tree; kept as set.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    using System.Windows.Forms;

    /// <summary>
    /// Options of the query structure tree.
    /// </summary>
    public class QueryStructureTreeOptions
    {
        /// <summary>Gets or sets the images of the tree.</summary>
        public ImageList ImageList { get; set; }
    }
}
