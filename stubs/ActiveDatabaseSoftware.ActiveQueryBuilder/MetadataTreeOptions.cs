// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.MetadataTreeOptions (Active Query Builder, a commercial library not served by a package registry):
// the images and node texts of the metadata tree; kept as set.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    using System.Windows.Forms;

    /// <summary>
    /// Options of the metadata tree.
    /// </summary>
    public class MetadataTreeOptions
    {
        /// <summary>Gets or sets the images of the tree.</summary>
        public ImageList ImageList { get; set; }

        /// <summary>Gets or sets the text of the procedures node.</summary>
        public string ProceduresNodeText { get; set; }

        /// <summary>Gets or sets the text of the synonyms node.</summary>
        public string SynonymsNodeText { get; set; }

        /// <summary>Gets or sets the text of the tables node.</summary>
        public string TablesNodeText { get; set; }

        /// <summary>Gets or sets the text of the views node.</summary>
        public string ViewsNodeText { get; set; }
    }
}
