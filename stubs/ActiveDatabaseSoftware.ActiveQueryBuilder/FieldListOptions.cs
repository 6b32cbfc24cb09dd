// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.FieldListOptions (Active Query Builder, a commercial library not served by a package registry):
// the options of the field list columns; kept as set.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    /// <summary>
    /// Options of the field lists of the query builder.
    /// </summary>
    public class FieldListOptions
    {
        /// <summary>Gets the options of the description column.</summary>
        public FieldListColumnOptions DescriptionColumnOptions { get; } = new FieldListColumnOptions();

        /// <summary>Gets the options of the mark column.</summary>
        public FieldListMarkColumnOptions MarkColumnOptions { get; } = new FieldListMarkColumnOptions();

        /// <summary>Gets the options of the name column.</summary>
        public FieldListColumnOptions NameColumnOptions { get; } = new FieldListColumnOptions();

        /// <summary>Gets the options of the type column.</summary>
        public FieldListColumnOptions TypeColumnOptions { get; } = new FieldListColumnOptions();
    }
}
