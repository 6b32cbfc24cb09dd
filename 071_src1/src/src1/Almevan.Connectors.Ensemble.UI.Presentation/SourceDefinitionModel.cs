using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// The source list of the data importer configuration: the Ensemble production items a message may come from.
    /// </summary>
    public class SourceDefinitionModel
    {
        #region Members

        private CxBindingList<SourceDefinitionEntryModel> _entries;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Entries_Changed;

        #endregion

        #region Constructors

        public SourceDefinitionModel(List<SourceDefinition> sourceDefinitions)
        {
            if (sourceDefinitions != null)
            {
                foreach (SourceDefinition sourceDefinition in sourceDefinitions)
                {
                    Entries.Add(new SourceDefinitionEntryModel(sourceDefinition));
                }
            }
        }

        #endregion

        #region Properties

        public CxBindingList<SourceDefinitionEntryModel> Entries
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new CxBindingList<SourceDefinitionEntryModel>();
                    _entries.ListChanged += Entries_ListChanged;
                }

                return _entries;
            }
        }

        #endregion

        #region Methods

        public List<SourceDefinitionEntryModel> GetSelectedItems()
        {
            return Entries.Where(p => p.Selected).ToList();
        }

        /// <summary>
        /// Selects the entries whose names are in the given list.
        /// </summary>
        public void SelectNames(ICollection<string> names)
        {
            foreach (SourceDefinitionEntryModel entry in Entries)
            {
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
