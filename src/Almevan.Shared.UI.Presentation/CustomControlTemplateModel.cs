/*
 * Wraps a set of custom controls in a BindingList of entry models and relays their events: each
 * entry's DataChanging and DataChanged are re-raised as Entry_DataChanging and Entry_DataChanged
 * with the entry as sender, and any change to the list raises DataChanged. Entries given at
 * construction are subscribed in the loop, entries added later from the ListChanged handler. A
 * null set gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the custom controls of a custom template.
    /// </summary>
    public class CustomControlTemplateModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomControlTemplateModel"/> class.
        /// </summary>
        /// <param name="customControls">The custom controls.</param>
        public CustomControlTemplateModel(IEnumerable<ICustomControl> customControls)
        {
            Entries = new BindingList<CustomControlTemplateEntryModel>(
                (customControls ?? Enumerable.Empty<ICustomControl>()).Select(entry => new CustomControlTemplateEntryModel(entry)).ToList());

            foreach (CustomControlTemplateEntryModel entry in Entries)
            {
                Subscribe(entry);
            }

            Entries.ListChanged += Entries_ListChanged;
        }

        #endregion

        #region Properties

        public BindingList<CustomControlTemplateEntryModel> Entries { get; private set; }

        #endregion

        #region Events

        public event EventHandler<EventArgs> DataChanged;

        public event EventHandler<DataChangingEventArgs> Entry_DataChanging;

        public event EventHandler<DataChangedEventArgs> Entry_DataChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the groups the custom controls belong to, to offer them.
        /// </summary>
        public List<string> GetGroupList()
        {
            // Null and empty groups are left out and duplicates merged; for example groups B, A,
            // "", B give A, B.
            return Entries.Select(entry => entry.Group).Where(group => !string.IsNullOrEmpty(group)).Distinct().OrderBy(group => group).ToList();
        }

        /// <summary>
        /// Gets the custom controls, in their sequence.
        /// </summary>
        public List<ICustomControl> GetObjectFromModel()
        {
            // The order is by Sequence, not list position; entries with equal sequences keep their
            // list order, as OrderBy is stable.
            return Entries.OrderBy(entry => entry.Sequence).Select(entry => entry.GetObjectFromModel()).ToList();
        }

        private void Subscribe(CustomControlTemplateEntryModel entry)
        {
            // Removing before adding keeps a single subscription per handler, so an entry
            // subscribed twice still relays each change once.
            entry.DataChanging -= Entry_Changing;
            entry.DataChanging += Entry_Changing;
            entry.DataChanged -= Entry_Changed;
            entry.DataChanged += Entry_Changed;
        }

        #endregion

        #region Handlers

        private void Entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                Subscribe(Entries[e.NewIndex]);
            }

            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        private void Entry_Changing(object sender, DataChangingEventArgs e)
        {
            // The same args object is passed on, so a listener that sets Cancel stops the entry
            // from applying the change.
            if (Entry_DataChanging != null)
            {
                Entry_DataChanging(sender, e);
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
