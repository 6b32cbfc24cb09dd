using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the mapping between the columns of the extra content and the Excel columns they are imported from.
    /// </summary>
    public class ExtraContentImportExcelColumnMappingModel : ImportExcelColumnMappingModel<ExtraContentImportExcelColumnMappingEntryModel>
    {
        #region Methods

        /// <summary>
        /// Gets the Excel columns of the entries.
        /// </summary>
        public List<ImportExtraContentInfosExcelColumn> GetImportExtraContentInfosExcelColumns()
        {
            return Entries.Select(entry => new ImportExtraContentInfosExcelColumn(entry.ColumnName, entry.Worksheet, entry.ColumnIndex, entry.StartRowIndex, entry.EndRowIndex)).ToList();
        }

        /// <summary>
        /// Sets the worksheet, column and rows of the entries from the Excel columns saved with the same column names.
        /// </summary>
        /// <param name="excelColumns">The Excel columns.</param>
        public void SetImportExtraContentInfosExcelColumns(List<ImportExtraContentInfosExcelColumn> excelColumns)
        {
            if (excelColumns != null)
            {
                foreach (ImportExtraContentInfosExcelColumn excelColumn in excelColumns)
                {
                    SetExcelColumn(excelColumn.ColumnName, excelColumn.WorksheetName, excelColumn.ColumnIndex, excelColumn.StartRowIndex, excelColumn.EndRowIndex);
                }
            }
        }

        #endregion
    }
}
