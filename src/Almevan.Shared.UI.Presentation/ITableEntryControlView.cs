/*
 * Grid of table entries. The presenter holds the table and selected entry, handles row, selection,
 * import and delete-all events, and opens the import dialog.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface ITableEntryControlView : IBaseView
    {
        event EventHandler<EventArgs> Table_DataChanged;
        /// <summary>
        /// Selection changes carry RowSelectionChangedEventArgs, so the handler gets row details as
        /// well as the selected entry.
        /// </summary>
        event EventHandler<RowSelectionChangedEventArgs> GridEntries_SelectionChanged;
        event EventHandler<EventArgs> GridEntries_RowAdded;
        event EventHandler<EventArgs> GridEntries_RowRemoved;
        event EventHandler<EventArgs> Import_Clicked;
        event EventHandler<EventArgs> DeleteAll_Clicked;

        TableModel Table { get; set; }
        TableEntryModel SelectedTableEntry { get; set; }

        TableImportPresenter ShowTableImport();
    }
}
