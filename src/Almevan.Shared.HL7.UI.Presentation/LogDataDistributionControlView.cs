namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for the log data distribution view.
    /// </summary>
    public interface ILogDataDistributionControlView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when user clicks the "Show All" radio button.
        /// </summary>
        event EventHandler<EventArgs> ShowAll_Clicked;

        /// <summary>
        /// Occurs when user clicks the "Show Subset" radio button.
        /// </summary>
        event EventHandler<EventArgs> ShowSubset_Clicked;

        /// <summary>
        /// Occurs when user switch to the data distribution chart mode.
        /// </summary>
        event EventHandler<EventArgs> DataDistributionChartView_Clicked;

        /// <summary>
        /// Occurs when user switch to the data distribution table mode.
        /// </summary>
        event EventHandler<EventArgs> DataDistributionTableView_Clicked;

        /// <summary>
        /// Occurs when user switch to the data distribution report mode.
        /// </summary>
        event EventHandler<EventArgs> ReportView_Clicked;

        /// <summary>
        /// Occurs when user clicks on copy to clipboard.
        /// </summary>
        event EventHandler<EventArgs> CopyToClipboard_Clicked;

        /// <summary>
        /// Occurs when user add a new filter by clicking on filter button.
        /// </summary>
        event EventHandler<DataDistributionRetrieveSelectionFromPositionEventArgs> AddDataFilter_Clicked;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets the data override type.
        /// </summary>
        LogDataDistributionType DataDistributionType { get; set; }

        /// <summary>
        /// Gets or sets the current show type.
        /// </summary>
        ShowType ShowType { get; set; }

        /// <summary>
        /// Gets or sets the data distribution model.
        /// </summary>
        LogDataDistributionModel DataDistributionModel { get; set; }

        /// <summary>
        /// Gets or sets the list of <see cref="LogDataDistributionEntryModel"/>.
        /// </summary>
        List<LogDataDistributionEntryModel> DataDistributionEntries { get; set; }

        /// <summary>
        /// Gets or sets the entries of the report.
        /// </summary>
        List<DataDistributionEntry> ReportEntries { get; set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Copies the displayed chart to the clipboard.
        /// </summary>
        void CopyChartToClipboard();

        #endregion Method
    }
}
