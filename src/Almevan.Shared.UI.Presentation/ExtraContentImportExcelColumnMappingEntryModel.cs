namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the Excel column (worksheet, column, first and last row) from which one column of the extra content is imported.
    /// </summary>
    public class ExtraContentImportExcelColumnMappingEntryModel : ImportExcelColumnMappingEntryModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtraContentImportExcelColumnMappingEntryModel"/> class.
        /// </summary>
        /// <param name="columnName">The name of the column imported.</param>
        /// <param name="columnDisplayName">The name of the column as shown.</param>
        /// <param name="worksheet">The worksheet read.</param>
        /// <param name="columnIndex">The index of the Excel column read.</param>
        public ExtraContentImportExcelColumnMappingEntryModel(string columnName, string columnDisplayName, string worksheet, int columnIndex)
            : base(columnName, columnDisplayName, worksheet, columnIndex)
        {
        }

        #endregion
    }
}
