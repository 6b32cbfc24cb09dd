using System;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the mapping between the columns of imported entries (table entries, extra content) and the Excel columns they are imported from.
    /// </summary>
    /// <typeparam name="TEntry">The entry model of a column.</typeparam>
    public abstract class ImportExcelColumnMappingModel<TEntry> where TEntry : ImportExcelColumnMappingEntryModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportExcelColumnMappingModel{TEntry}"/> class with no entry.
        /// </summary>
        protected ImportExcelColumnMappingModel()
        {
            Entries = new BindingList<TEntry>();
            Entries.ListChanged += Entries_ListChanged;
        }

        #endregion

        #region Properties

        public BindingList<TEntry> Entries { get; private set; }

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
        /// Sets the worksheet, column and rows of the entry of the column name, if there is one.
        /// </summary>
        protected void SetExcelColumn(string columnName, string worksheetName, int columnIndex, int startRowIndex, int endRowIndex)
        {
            TEntry entry = Entries.FirstOrDefault(p => p.ColumnName == columnName);
            if (entry != null)
            {
                entry.Worksheet = worksheetName;
                entry.ColumnIndex = columnIndex;
                entry.StartRowIndex = startRowIndex;
                entry.EndRowIndex = endRowIndex;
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
