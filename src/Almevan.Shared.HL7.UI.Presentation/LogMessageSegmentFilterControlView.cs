namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;

    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for log message segment filter control view.
    /// </summary>
    public interface ILogMessageSegmentFilterControlView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when user clicks on add file button.
        /// </summary>
        event EventHandler<EventArgs> Log_AddFileClicked;

        /// <summary>
        /// Occurs when user drop files.
        /// </summary>
        event EventHandler<DataObjectEventArgs> Log_AddFileDrop;

        /// <summary>
        /// Occurs when user changed the data in the view.
        /// </summary>
        event EventHandler<EventArgs> Log_DataChanged;

        /// <summary>
        /// Occurs when user clicks on select all log button.
        /// </summary>
        event EventHandler<EventArgs> Log_SelectAllClicked;

        /// <summary>
        /// Occurs when user clicks on unselect all log button.
        /// </summary>
        event EventHandler<EventArgs> Log_UnselectAllClicked;

        /// <summary>
        /// Occurs when user clicks on delete all log button.
        /// </summary>
        event EventHandler<EventArgs> Log_DeleteAllClicked;

        /// <summary>
        /// Occurs when user changed low memory usage mode.
        /// </summary>
        event EventHandler<EventArgs> Log_LowMemoryUsageModeChanged;

        /// <summary>
        /// Occurs when the selected message changed.
        /// </summary>
        event EventHandler<EventArgs> Message_SelectionChanged;

        /// <summary>
        /// Occurs when the selected segment changed.
        /// </summary>
        event EventHandler<EventArgs> Segment_SelectionChanged;

        /// <summary>
        /// Occurs when user clicks on select all message button.
        /// </summary>
        event EventHandler<EventArgs> Message_SelectAllClicked;

        /// <summary>
        /// Occurs when user clicks on unselect all message button.
        /// </summary>
        event EventHandler<EventArgs> Message_UnselectAllClicked;

        /// <summary>
        /// Occurs when user clicks on select all segment button.
        /// </summary>
        event EventHandler<EventArgs> Segment_SelectAllClicked;

        /// <summary>
        /// Occurs when user clicks on unselect all segment button.
        /// </summary>
        event EventHandler<EventArgs> Segment_UnselectAllClicked;

        /// <summary>
        /// Occurs when the refresh button is clicked.
        /// </summary>
        event EventHandler<EventArgs> Refresh_Clicked;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets the model to be displayed with the view.
        /// </summary>
        LogFilterSelectionModel LogFilterSelection { get; set; }

        /// <summary>
        /// Gets or sets the message segment model to be displayed with the view.
        /// </summary>
        LogMessageSegmentFilterModel LogMessageSegmentFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the view is read-enabled.
        /// </summary>
        bool LogEnabled { set; }

        /// <summary>
        /// Gets or sets the files to be displayed with the view.
        /// </summary>
        FilesModel Files { get; set; }

        /// <summary>
        /// Gets or sets the messages (un-filtered) to be displayed with the view.
        /// </summary>
        Dictionary<string, List<Message>> Messages { get; set; }

        /// <summary>
        /// Gets or sets the selected messages to be displayed with the view.
        /// </summary>
        Dictionary<string, List<Message>> SelectedMessages { get; set; }

        /// <summary>
        /// Gets or sets the messages (un-filtered) to be displayed with the view.
        /// </summary>
        Dictionary<string, List<MessageSegmentPair>> Segments { get; set; }

        /// <summary>
        /// Gets or sets the selected segments to be displayed with the view.
        /// </summary>
        Dictionary<string, List<MessageSegmentPair>> SelectedSegments { get; set; }

        /// <summary>
        /// Gets or sets the messages (un-filtered) to be displayed with the view.
        /// </summary>
        Dictionary<string, List<MessagePointer>> MessagePointers { get; set; }

        /// <summary>
        /// Gets or sets the selected messages to be displayed with the view.
        /// </summary>
        Dictionary<string, List<MessagePointer>> SelectedMessagePointers { get; set; }

        /// <summary>
        /// Gets or sets the messages (un-filtered) to be displayed with the view.
        /// </summary>
        Dictionary<string, List<MessageSegmentPointerPair>> SegmentPointers { get; set; }

        /// <summary>
        /// Gets or sets the selected segments to be displayed with the view.
        /// </summary>
        Dictionary<string, List<MessageSegmentPointerPair>> SelectedSegmentPointers { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether if lower memory usage is enable.
        /// </summary>
        bool LowMemoryUsageModeEnabled { get; set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Selects all messages.
        /// </summary>
        void SelectAllMessages();

        /// <summary>
        /// Unselects all messages.
        /// </summary>
        void UnselectAllMessages();

        /// <summary>
        /// Selects all segments.
        /// </summary>
        void SelectAllSegments();

        /// <summary>
        /// Unselects all segments.
        /// </summary>
        void UnselectAllSegments();

        #endregion Method
    }
}
