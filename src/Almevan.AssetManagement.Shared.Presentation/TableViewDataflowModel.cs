/*
 * Flattens the dataflows into one list of rows, dataflow by dataflow and segment by segment, so a
 * dataflow with no segments adds no row. Each row's PropertyChanged is subscribed before the row
 * is added, and the table's own event passes it on, so a view can watch one object to learn which
 * row's Enabled flag changed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// The dataflows table: one row per segment of each dataflow; a change of a row is notified with the row as sender.
    /// </summary>
    public class TableViewDataflowModel
    {
        #region Constructors

        public TableViewDataflowModel(Diagram diagram, List<Dataflow> dataflows)
        {
            Entries = new List<TableViewDataflowEntryModel>();
            foreach (var dataflow in dataflows)
            {
                foreach (var segment in dataflow.Segments)
                {
                    var entry = new TableViewDataflowEntryModel(diagram, dataflow, segment);
                    // The handler is attached before the row joins Entries, so no row in the list
                    // goes unwatched.
                    entry.PropertyChanged += Entry_PropertyChanged;
                    Entries.Add(entry);
                }
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public List<TableViewDataflowEntryModel> Entries { get; private set; }

        #endregion

        #region Methods

        private void Entry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raised only when someone listens; the row stays the sender and the args pass through
            // unchanged, so PropertyName is still the row's, e.g. "Enabled".
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, e);
            }
        }

        #endregion
    }
}
