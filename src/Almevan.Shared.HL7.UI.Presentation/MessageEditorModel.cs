using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the message editor: the log opened, the filters and orders applied, and the messages displayed.
    /// </summary>
    public class MessageEditorModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets the log opened in the editor.
        /// </summary>
        public LogReferenceSelectionModel LogReferenceSelection { get; set; }

        /// <summary>
        /// Gets or sets the enabled data filters applied to the displayed messages.
        /// </summary>
        public List<DataFilter> ActiveDataFilters { get; set; }

        /// <summary>
        /// Gets or sets the enabled data orders applied to the displayed messages.
        /// </summary>
        public List<DataOrder> ActiveDataOrders { get; set; }

        /// <summary>
        /// Gets or sets the messages displayed, once filtered and ordered.
        /// </summary>
        public List<Message.Message> DisplayedMessages { get; set; }

        /// <summary>
        /// Gets or sets the message pointers displayed (low memory usage mode).
        /// </summary>
        public List<MessagePointer> DisplayedMessagePointers { get; set; }

        #endregion
    }
}
