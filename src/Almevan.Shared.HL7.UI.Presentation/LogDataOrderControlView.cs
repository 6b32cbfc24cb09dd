namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for log data order view.
    /// </summary>
    public interface ILogDataOrderControlView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when user drops a library document.
        /// </summary>
        event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

        /// <summary>
        /// Occurs when user changed the data in the data order view.
        /// </summary>
        event EventHandler<EventArgs> DataOrder_DataChanged;

        /// <summary>
        /// Occurs when a new cell was selected in the data order view grid.
        /// </summary>
        event EventHandler<RowSelectionChangedEventArgs> GridDataOrder_SelectionChanged;

        /// <summary>
        /// Occurs when user clicks on move up button.
        /// </summary>
        event EventHandler<EventArgs> GridDataOrder_MoveUp_Clicked;

        /// <summary>
        /// Occurs when user clicks on move down button.
        /// </summary>
        event EventHandler<EventArgs> GridDataOrder_MoveDown_Clicked;

        /// <summary>
        /// Occurs when user clicks on add order button.
        /// </summary>
        event EventHandler<EventArgs> AddOrder_Clicked;

        /// <summary>
        /// Occurs when user clicks on check all orders button.
        /// </summary>
        event EventHandler<CheckAllClickedEventArgs> CheckAllOrders_Clicked;

        /// <summary>
        /// Occurs when user clicks on delete all orders button.
        /// </summary>
        event EventHandler<EventArgs> DeleteAllOrders_Clicked;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets the log data order to display with the log data order view.
        /// </summary>
        LogDataOrderModel LogDataOrder { get; set; }

        /// <summary>
        /// Gets the currently selected data order.
        /// </summary>
        LogDataOrderEntryModel SelectedDataOrder { get; }

        /// <summary>
        /// Gets or sets the available string identifying the segment.
        /// </summary>
        List<string> SegmentList { get; set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Refreshes display of the orders.
        /// </summary>
        void UpdateDisplayedElement();

        /// <summary>
        /// Initializes the log data order view.
        /// </summary>
        void InitializeDisplay();

        #endregion Method
    }
}
