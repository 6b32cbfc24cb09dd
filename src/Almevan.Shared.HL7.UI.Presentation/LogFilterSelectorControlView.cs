namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for log filter selector view.
    /// </summary>
    public interface ILogFilterSelectorControlView : IBaseView, IGenericDialogControlView
    {
        #region Event

        /// <summary>
        /// Occurs when user clicks on apply changes button.
        /// </summary>
        event EventHandler<EventArgs> ApplyChanges_Clicked;

        /// <summary>
        /// Occurs when user clicks on previous step.
        /// </summary>
        event EventHandler<EventArgs> Previous_Clicked;

        /// <summary>
        /// Occurs when user clicks on next step.
        /// </summary>
        event EventHandler<EventArgs> Next_Clicked;

        /// <summary>
        /// Occurs when user clicks on cancel button.
        /// </summary>
        event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Occurs when user clicks on basic filtering mode button.
        /// </summary>
        event EventHandler<EventArgs> BasicFilteringMode_Clicked;

        /// <summary>
        /// Occurs when user clicks on advanced filtering mode button.
        /// </summary>
        event EventHandler<EventArgs> AdvancedFilteringMode_Clicked;

        /// <summary>
        /// Occurs when user clicks on import search and filter rules button.
        /// </summary>
        event EventHandler<EventArgs> ImportSearchAndFilterRules_Clicked;

        /// <summary>
        /// Occurs when user clicks on export search and filter rules button.
        /// </summary>
        event EventHandler<EventArgs> ExportSearchAndFilterRules_Clicked;

        #endregion Event

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the sidebar caption navigation is enabled.
        /// </summary>
        bool NavigationEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the cancel button is visible.
        /// </summary>
        bool CancelVisible { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the previous button is visible.
        /// </summary>
        bool PreviousVisible { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the next button is visible.
        /// </summary>
        bool NextVisible { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the next button is enabled.
        /// </summary>
        bool NextEnabled { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the log order tab is enabled.
        /// </summary>
        bool LogOrderEnabled { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the apply changes button is enabled.
        /// </summary>
        bool ApplyChangesEnabled { set; }

        /// <summary>
        /// Gets or sets the selected log data tabs.
        /// </summary>
        TabLogData SelectedTabLogData { get; set; }

        /// <summary>
        /// Gets or sets the current log filter selection.
        /// </summary>
        LogFilterSelectionModel LogFilterSelection { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the data distribution.
        /// </summary>
        bool ShowDataDistribution { get; set; }

        /// <summary>
        /// Gets or sets the filter used for processing the filters.
        /// </summary>
        DataFilteringMode DataFilteringMode { get; set; }

        #endregion Properties

        #region Method

        /// <summary>
        /// Brings up the log message list control.
        /// </summary>
        /// <returns>Log message list control presenter.</returns>
        LogMessageListControlPresenter ShowLogMessageListControl();

        /// <summary>
        /// Brings up the log message segment filter control.
        /// </summary>
        /// <returns>Log message segment filter control presenter.</returns>
        LogMessageSegmentFilterControlPresenter ShowLogMessageSegmentFilterControl();

        /// <summary>
        /// Brings up the log data filter control.
        /// </summary>
        /// <returns>Log data filter control presenter.</returns>
        LogDataFilterControlPresenter ShowLogDataFilterControl();

        /// <summary>
        /// Brings up the log data order control.
        /// </summary>
        /// <returns>Log data order control presenter.</returns>
        LogDataOrderControlPresenter ShowLogDataOrderControl();

        /// <summary>
        /// Brings up the log data distribution control.
        /// </summary>
        /// <returns>Log data distribution control presenter.</returns>
        LogDataDistributionControlPresenter ShowLogDataDistribution();

        /// <summary>
        /// Updates the displayed selected message number.
        /// </summary>
        /// <param name="selected">Selected message count.</param>
        /// <param name="total">Total message count.</param>
        void UpdateSelectedMessageNumber(int selected, int total);

        /// <summary>
        /// Brings up the HL7 message editor.
        /// </summary>
        /// <param name="data">Data shared with the HL7 message editor.</param>
        /// <returns>HL7 message editor presenter.</returns>
        HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data);

        /// <summary>
        /// Brings up the data distribution fields control.
        /// </summary>
        /// <returns>Data distribution fields control presenter.</returns>
        DataDistributionFieldsControlPresenter ShowDataDistributionFieldsControl();

        /// <summary>
        /// Shows the message page tab of the control.
        /// </summary>
        void ShowTabMessagePage();

        #endregion Method
    }
}
