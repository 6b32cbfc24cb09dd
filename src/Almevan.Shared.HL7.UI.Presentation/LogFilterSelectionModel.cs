using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Log selection of the search-and-filter panels: the loaded log, kept whole, and the data filter applied to it.
    /// </summary>
    public class LogFilterSelectionModel : LogReferenceSelectionModel, INotifyPropertyChanged
    {
        #region Events

        /// <summary>
        /// Occurs when a property shown in a view changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public LogFilterSelectionModel()
        {
        }

        public LogFilterSelectionModel(LogReferenceSelectionType selectionType)
            : base(selectionType)
        {
        }

        /// <summary>
        /// Creates an empty selection of the given type, with the titles of the selector.
        /// </summary>
        /// <param name="selectionType">What the user may select.</param>
        /// <param name="title">Title of the selector.</param>
        /// <param name="querySpecificationTitle">Title of the query side when it is a specification.</param>
        /// <param name="queryFileTitle">Title of the query side when it is a log.</param>
        public LogFilterSelectionModel(LogReferenceSelectionType selectionType, string title, string querySpecificationTitle, string queryFileTitle)
            : base(selectionType)
        {
            Title = title;
            QuerySpecificationTitle = querySpecificationTitle;
            QueryFileTitle = queryFileTitle;
        }

        /// <summary>
        /// Creates a copy of a selection (the loaded messages and the filters are shared).
        /// </summary>
        /// <param name="copy">Selection to copy.</param>
        public LogFilterSelectionModel(LogFilterSelectionModel copy)
            : base(copy)
        {
            if (copy != null)
            {
                QuerySpecificationTitle = copy.QuerySpecificationTitle;
                QueryFileTitle = copy.QueryFileTitle;
                DisableLogTabSelection = copy.DisableLogTabSelection;
                LogDataFilter = copy.LogDataFilter;
                OriginalMessages = copy.OriginalMessages;
                OriginalMessagePointers = copy.OriginalMessagePointers;
                LogMessageSegmentFilter = copy.LogMessageSegmentFilter;
                LogDataOrder = copy.LogDataOrder;
                DisplayRetrieveSelectionDataDistribution = copy.DisplayRetrieveSelectionDataDistribution;
                LazyLoad = copy.LazyLoad;
                PasteEnabled = copy.PasteEnabled;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the title of the query side when it is a specification.
        /// </summary>
        public string QuerySpecificationTitle { get; set; }

        /// <summary>
        /// Gets or sets the title of the query side when it is a log.
        /// </summary>
        public string QueryFileTitle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the log tab cannot be selected.
        /// </summary>
        public bool DisableLogTabSelection { get; set; }

        /// <summary>
        /// Gets a value indicating whether the messages come from a data access connection rather than files.
        /// </summary>
        public bool IsDatabaseSelection
        {
            get { return SelectionType == LogReferenceSelectionType.DatabaseOrFile && DataAccessConnection != null; }
        }

        /// <summary>
        /// Gets or sets the data filter of the log.
        /// </summary>
        public LogDataFilterModel LogDataFilter { get; set; }

        /// <summary>
        /// Gets or sets all the messages of the log, before the message/segment filter.
        /// </summary>
        public List<Message.Message> OriginalMessages { get; set; }

        /// <summary>
        /// Gets or sets all the message pointers of the log, before the message/segment filter.
        /// </summary>
        public List<MessagePointer> OriginalMessagePointers { get; set; }

        /// <summary>
        /// Gets or sets the message/segment filter of the log.
        /// </summary>
        public LogMessageSegmentFilterModel LogMessageSegmentFilter { get; set; }

        /// <summary>
        /// Gets or sets the data order of the log.
        /// </summary>
        public LogDataOrderModel LogDataOrder { get; set; }

        /// <summary>
        /// Gets the number of messages of the log, before any filter.
        /// </summary>
        public int TotalMessageQuantity
        {
            get
            {
                if (LowMemoryUsageModeEnabled)
                {
                    return OriginalMessagePointers != null ? OriginalMessagePointers.Count : 0;
                }
                return OriginalMessages != null ? OriginalMessages.Count : 0;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the data distribution and its fields are shown.
        /// </summary>
        public bool DisplayRetrieveSelectionDataDistribution { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the messages are loaded in the background, with progress steps.
        /// </summary>
        public bool LazyLoad { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user may paste messages in the list.
        /// </summary>
        public bool PasteEnabled { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for a property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
