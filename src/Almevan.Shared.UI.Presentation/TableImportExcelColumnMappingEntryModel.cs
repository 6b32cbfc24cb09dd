namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the Excel column (worksheet, column, first and last row) from which one column of the table entries is imported.
    /// </summary>
    public class TableImportExcelColumnMappingEntryModel : ImportExcelColumnMappingEntryModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TableImportExcelColumnMappingEntryModel"/> class.
        /// </summary>
        /// <param name="columnName">The name of the column imported.</param>
        /// <param name="columnDisplayName">The name of the column as shown.</param>
        /// <param name="worksheet">The worksheet read.</param>
        /// <param name="columnIndex">The index of the Excel column read.</param>
        public TableImportExcelColumnMappingEntryModel(string columnName, string columnDisplayName, string worksheet, int columnIndex)
            : base(columnName, columnDisplayName, worksheet, columnIndex)
        {
        }

        #endregion
    }
}
