// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder. field list column options (Active Query Builder, a commercial library not served by a package registry):
// the colours of a column of the field list; kept as set.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    using System.Drawing;

    /// <summary>
    /// Options of one column of a field list.
    /// </summary>
    public class FieldListColumnOptions
    {
        /// <summary>Gets or sets the text colour of the column.</summary>
        public Color Color { get; set; }

        /// <summary>Gets or sets the text colour of primary key fields.</summary>
        public Color PKColor { get; set; }
    }
}
