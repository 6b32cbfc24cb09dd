/*
 * Holds one selectable list of Ensemble names for the configuration view; the source and target
 * subclasses build it from plain definitions. The list is created on first access to Entries,
 * which also hooks its ListChanged event. Additions, item changes, deletions and resets are
 * reported as Entries_Changed. SelectNames marks stored choices after the list is built, and
 * GetSelectedItems returns the marked entries in list order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// A source or target list of the data importer configuration: the Ensemble production items to choose from.
    /// </summary>
    public abstract class DefinitionModel<TEntry> where TEntry : DefinitionEntryModel
    {
        #region Members

        private CxBindingList<TEntry> _entries;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Entries_Changed;

        #endregion

        #region Properties

        public CxBindingList<TEntry> Entries
        {
            get
            {
                // Lazy creation attaches the ListChanged handler exactly once, and before the
                // subclass constructors add their entries.
                if (_entries == null)
                {
                    _entries = new CxBindingList<TEntry>();
                    _entries.ListChanged += Entries_ListChanged;
                }

                return _entries;
            }
        }

        #endregion

        #region Methods

        public List<TEntry> GetSelectedItems()
        {
            return Entries.Where(p => p.Selected).ToList();
        }

        /// <summary>
        /// Selects the entries whose names are in the given list.
        /// </summary>
        public void SelectNames(ICollection<string> names)
        {
            foreach (TEntry entry in Entries)
            {
                // This only sets Selected to true, so entries not named keep their earlier state;
                // names must not be null.
                if (names.Contains(entry.Name))
                {
                    entry.Selected = true;
                }
            }
        }

        #endregion

        #region Events handlers

        private void Entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            // ItemMoved and property-descriptor changes are not forwarded.
            if ((e.ListChangedType == ListChangedType.ItemAdded) ||
                (e.ListChangedType == ListChangedType.ItemChanged) ||
                (e.ListChangedType == ListChangedType.ItemDeleted) ||
                (e.ListChangedType == ListChangedType.Reset))
            {
                OnEntries_Changed(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Events Triggers

        protected void OnEntries_Changed(object sender, EventArgs e)
        {
            if (Entries_Changed != null)
            {
                Entries_Changed(sender, e);
            }
        }

        #endregion
    }
}
