/*
 * Holds the rows of one side of a segment gap analysis, together with the custom columns of its
 * specification and the table library the rows can look values up in. The rows live in a
 * BindingList, so a bound grid sees additions and removals. The custom-column model reads the
 * visible columns sorted by sequence, and the rows cast to their custom-column entry interface.
 * Disposing empties both lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.Table;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// The segment (and segment group) entries of one side of a gap analysis, with the custom columns of its specification.
    /// </summary>
    public class SegmentComparisonCollection : ICustomColumnModel, IDisposable
    {
        private TableLibrary _tableLibrary;

        public SegmentComparisonCollection(TableLibrary tableLibrary)
        {
            SegmentComparisonEntries = new BindingList<SegmentComparisonEntry>();
            CustomColumns = new List<CustomColumn>();
            _tableLibrary = tableLibrary;
        }

        public BindingList<SegmentComparisonEntry> SegmentComparisonEntries { get; private set; }

        public TableLibrary TableLibrary
        {
            get { return _tableLibrary; }
        }

        public List<CustomColumn> CustomColumns { get; set; }

        public List<CustomColumn> VisibleCustomColumns
        {
            // Rebuilt on each read: hidden columns are dropped and the rest are ordered by
            // Sequence, so a change to Visible or Sequence shows up on the next read.
            get { return CustomColumns.Where(c => c.Visible).OrderBy(c => c.Sequence).ToList(); }
        }

        public List<ICustomColumnEntryModel> CustomColumnsEntries
        {
            // Returns a new list on each call; the cast throws InvalidCastException for any entry
            // that does not implement ICustomColumnEntryModel.
            get { return SegmentComparisonEntries.Cast<ICustomColumnEntryModel>().ToList(); }
        }

        public void Dispose()
        {
            // Any exception raised while clearing is swallowed, so Dispose itself does not throw.
            try
            {
                SegmentComparisonEntries.Clear();
                CustomColumns.Clear();
            }
            catch { }
        }
    }
}
