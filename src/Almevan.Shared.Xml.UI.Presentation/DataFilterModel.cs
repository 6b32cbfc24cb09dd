using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The XML data filters shown by the data filter control.
    /// </summary>
    public class DataFilterModel
    {
        #region Events

        /// <summary>
        /// Raised when a data filter is added, removed or edited.
        /// </summary>
        public event EventHandler<EventArgs> Entries_Changed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFilterModel"/> class.
        /// </summary>
        public DataFilterModel(IEnumerable<DataFilter> dataFilters)
        {
            Entries = new BindingList<DataFilterEntryModel>((dataFilters ?? Enumerable.Empty<DataFilter>()).Select(entry => new DataFilterEntryModel(entry)).ToList());
            Entries.ListChanged += (sender, e) => Entries_Changed?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The data filters, one row each.
        /// </summary>
        public BindingList<DataFilterEntryModel> Entries { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the edited data filters.
        /// </summary>
        public List<DataFilter> GetDataFilters()
        {
            return Entries.Select(entry => entry.DataFilter).ToList();
        }

        #endregion
    }
}
