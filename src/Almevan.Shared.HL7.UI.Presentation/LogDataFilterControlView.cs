namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for log data filter control view.
    /// </summary>
    public interface ILogDataFilterControlView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when user drops a library document.
        /// </summary>
        event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

        /// <summary>
        /// Occurs when user changed the data in the data filter view.
        /// </summary>
        event EventHandler<EventArgs> DataFilter_DataChanged;

        /// <summary>
        /// Occurs when a new cell was selected in the data filter view grid.
        /// </summary>
        event EventHandler<RowSelectionChangedEventArgs> GridDataFilter_SelectionChanged;

        /// <summary>
        /// Occurs when user clicks on add filter button.
        /// </summary>
        event EventHandler<EventArgs> AddFilter_Clicked;

        /// <summary>
        /// Occurs when user clicks on check all filters button.
        /// </summary>
        event EventHandler<CheckAllClickedEventArgs> CheckAllFilters_Clicked;

        /// <summary>
        /// Occurs when user clicks on delete all filters button.
        /// </summary>
        event EventHandler<EventArgs> DeleteAllFilters_Clicked;

        /// <summary>
        /// Occurs when user clicks on edit criteria.
        /// </summary>
        event EventHandler<ObjectEventArgs> EditCriteria_Clicked;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets the filters to display with the log data filter view.
        /// </summary>
        LogDataFilterModel LogDataFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the log data filter view should be read-only.
        /// </summary>
        bool ReadOnly { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the view is in advanced mode.
        /// </summary>
        bool AdvancedMode { get; set; }

        /// <summary>
        /// Gets the list of selected <see cref="LogDataFilterEntryModel"/>.
        /// </summary>
        List<LogDataFilterEntryModel> SelectedDataFilters { get; }

        #endregion Property

        #region Method

        /// <summary>
        /// Updates the display of the log data filter view.
        /// </summary>
        void UpdateDisplayedElement();

        /// <summary>
        /// Initializes the log data filter view.
        /// </summary>
        void InitializeDisplay();

        #endregion Method
    }
}
