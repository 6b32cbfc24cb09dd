// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder. field list mark column options (Active Query Builder, a commercial library not served by a package registry):
// the icon of primary key fields in the field list; kept as set.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    using System.Drawing;

    /// <summary>
    /// Options of the mark column of a field list.
    /// </summary>
    public class FieldListMarkColumnOptions
    {
        /// <summary>Gets or sets the icon of primary key fields.</summary>
        public Image PKIcon { get; set; }
    }
}
