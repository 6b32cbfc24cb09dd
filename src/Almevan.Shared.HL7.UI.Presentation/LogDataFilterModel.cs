using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the data filter panel: the filters of the user and the messages they apply to.
    /// </summary>
    public class LogDataFilterModel
    {
        #region Events

        /// <summary>
        /// Occurs when a filter is added, removed or changed.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

        #endregion

        #region Members

        private BindingList<LogDataFilterEntryModel> _dataFilters;

        #endregion

        #region Constructors

        public LogDataFilterModel()
        {
            DataFilters = new BindingList<LogDataFilterEntryModel>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the data filters by the given ones.
        /// </summary>
        /// <param name="dataFilters">New data filters; null leaves none.</param>
        public void ResetDataFilters(List<LogDataFilterEntryModel> dataFilters)
        {
            DataFilters.Clear();
            if (dataFilters != null)
            {
                foreach (LogDataFilterEntryModel dataFilter in dataFilters)
                {
                    DataFilters.Add(dataFilter);
                }
            }
        }

        private void DataFilters_ListChanged(object sender, ListChangedEventArgs e)
        {
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the filters of the user.
        /// </summary>
        public BindingList<LogDataFilterEntryModel> DataFilters
        {
            get { return _dataFilters; }
            private set
            {
                if (_dataFilters != null)
                {
                    _dataFilters.ListChanged -= DataFilters_ListChanged;
                }
                _dataFilters = value;
                _dataFilters.ListChanged += DataFilters_ListChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether there is at least one filter.
        /// </summary>
        public bool ContainsDataFilters
        {
            get { return DataFilters != null && DataFilters.Count > 0; }
        }

        /// <summary>
        /// Gets a value indicating whether there are messages to filter.
        /// </summary>
        public bool ContainsMessages
        {
            get { return LowMemoryUsageModeEnabled ? MessagePointers != null && MessagePointers.Count > 0 : Messages != null && Messages.Count > 0; }
        }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public HashSet<string> SegmentNames { get; set; }

        public bool LowMemoryUsageModeEnabled { get; set; }

        public List<Message.Message> Messages { get; set; }

        public List<MessagePointer> MessagePointers { get; set; }

        public Dictionary<string, List<MessageSegmentPair>> Segments { get; set; }

        public Dictionary<string, List<MessageSegmentPointerPair>> SegmentPointers { get; set; }

        /// <summary>
        /// Gets or sets the messages kept by the filters.
        /// </summary>
        public List<Message.Message> SelectedMessages { get; set; }

        /// <summary>
        /// Gets or sets the message pointers kept by the filters (low memory usage mode).
        /// </summary>
        public List<MessagePointer> SelectedMessagePointers { get; set; }

        /// <summary>
        /// Gets or sets the elements found for each selected message.
        /// </summary>
        public List<List<object>> Elements { get; set; }

        #endregion

    }
}
