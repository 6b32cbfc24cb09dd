/*
 * Wraps each diagram item of the given list, in order, in a system row, then subscribes to every
 * row so that the table's single event reports row changes; an empty list gives an empty table.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// The systems table: one row per diagram item; a change of a row is notified with the row as sender.
    /// </summary>
    public class TableViewSystemModel
    {
        #region Constructors

        public TableViewSystemModel(List<DiagramItem> diagramItems)
        {
            // Materialised once with ToList so the rows subscribed below are the same objects
            // later read from Entries.
            Entries = diagramItems.Select(p => new TableViewSystemEntryModel(p)).ToList();
            foreach (var entry in Entries)
            {
                entry.PropertyChanged += Entry_PropertyChanged;
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public List<TableViewSystemEntryModel> Entries { get; private set; }

        #endregion

        #region Methods

        private void Entry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, e);
            }
        }

        #endregion
    }
}
