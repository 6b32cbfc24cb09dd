using Almevan.Shared.Table;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the mapping between the columns of the table entries and the Excel columns they are imported from.
    /// </summary>
    public class TableImportExcelColumnMappingModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TableImportExcelColumnMappingModel"/> class with no entry.
        /// </summary>
        public TableImportExcelColumnMappingModel()
        {
            Entries = new BindingList<TableImportExcelColumnMappingEntryModel>();
            Entries.ListChanged += Entries_ListChanged;
        }

        #endregion

        #region Properties

        public BindingList<TableImportExcelColumnMappingEntryModel> Entries { get; private set; }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the entries are added, removed or changed.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

        /// <summary>
        /// Occurs when a property of an entry changes.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> Entry_DataChanged;

        #endregion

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
                    TableImportExcelColumnMappingEntryModel entry = Entries.FirstOrDefault(p => p.ColumnName == excelColumn.ColumnName);
                    if (entry != null)
                    {
                        entry.Worksheet = excelColumn.WorksheetName;
                        entry.ColumnIndex = excelColumn.ColumnIndex;
                        entry.StartRowIndex = excelColumn.StartRowIndex;
                        entry.EndRowIndex = excelColumn.EndRowIndex;
                    }
                }
            }
        }

        #endregion

        #region Handlers

        private void Entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                Entries[e.NewIndex].DataChanged -= Entry_Changed;
                Entries[e.NewIndex].DataChanged += Entry_Changed;
            }

            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        private void Entry_Changed(object sender, DataChangedEventArgs e)
        {
            if (Entry_DataChanged != null)
            {
                Entry_DataChanged(sender, e);
            }
        }

        #endregion
    }
}
