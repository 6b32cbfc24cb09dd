using Almevan.Shared.Table;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the mapping between the columns of the table entries and the Excel columns they are imported from.
    /// </summary>
    public class TableImportExcelColumnMappingModel : ImportExcelColumnMappingModel<TableImportExcelColumnMappingEntryModel>
    {
        #region Methods

        /// <summary>
        /// Gets the Excel columns of the entries.
        /// </summary>
        public List<ImportTableInfosExcelColumn> GetImportTableInfosExcelColumns()
        {
            return Entries.Select(entry => new ImportTableInfosExcelColumn(entry.ColumnName, entry.Worksheet, entry.ColumnIndex, entry.StartRowIndex, entry.EndRowIndex)).ToList();
        }

        /// <summary>
        /// Sets the worksheet, column and rows of the entries from the Excel columns saved with the same column names.
        /// </summary>
        /// <param name="excelColumns">The Excel columns.</param>
        public void SetImportTableInfosExcelColumns(List<ImportTableInfosExcelColumn> excelColumns)
        {
            if (excelColumns != null)
            {
                foreach (ImportTableInfosExcelColumn excelColumn in excelColumns)
                {
                    SetExcelColumn(excelColumn.ColumnName, excelColumn.WorksheetName, excelColumn.ColumnIndex, excelColumn.StartRowIndex, excelColumn.EndRowIndex);
                }
            }
        }

        #endregion
    }
}
