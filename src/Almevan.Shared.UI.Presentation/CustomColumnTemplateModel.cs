using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the columns of a custom grid control: the columns every grid has come first and keep their place.
    /// </summary>
    public class CustomColumnTemplateModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomColumnTemplateModel"/> class.
        /// </summary>
        /// <param name="customColumns">The columns.</param>
        /// <param name="existingColumnCount">How many of the first columns every grid has.</param>
        public CustomColumnTemplateModel(IEnumerable<CustomColumn> customColumns, int existingColumnCount)
        {
            Entries = new BindingList<CustomColumnTemplateEntryModel>(
                (customColumns ?? Enumerable.Empty<CustomColumn>()).Select((entry, index) => new CustomColumnTemplateEntryModel(entry, index < existingColumnCount)).ToList());

            foreach (CustomColumnTemplateEntryModel entry in Entries)
            {
                entry.DataChanged += Entry_Changed;
            }

            Entries.ListChanged += Entries_ListChanged;
        }

        #endregion

        #region Properties

        public BindingList<CustomColumnTemplateEntryModel> Entries { get; private set; }

        #endregion

        #region Events

        public event EventHandler<EventArgs> DataChanged;

        public event EventHandler<DataChangedEventArgs> Entry_DataChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the columns, in their sequence.
        /// </summary>
        public List<CustomColumn> GetObjectFromModel()
        {
            return Entries.OrderBy(entry => entry.Sequence).Select(entry => entry.GetObjectFromModel()).ToList();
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
