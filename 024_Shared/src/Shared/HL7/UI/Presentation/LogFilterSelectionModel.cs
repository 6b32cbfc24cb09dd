using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Log selection of the search-and-filter panels: the loaded log, kept whole, and the data filter applied to it.
    /// </summary>
    public class LogFilterSelectionModel : LogReferenceSelectionModel
    {
        #region Constructors

        public LogFilterSelectionModel()
        {
        }

        public LogFilterSelectionModel(LogReferenceSelectionType selectionType)
            : base(selectionType)
        {
        }

        #endregion

        #region Properties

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
    }
}
