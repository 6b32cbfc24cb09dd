namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for HL7 message validation control view.
    /// </summary>
    public interface IHL7MessageValidationControlView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when clicking on validate button.
        /// </summary>
        event EventHandler<EventArgs> MessageValidation_Validate_Clicked;

        /// <summary>
        /// Occurs when the show type changed.
        /// </summary>
        event EventHandler<EventArgs> ShowType_Clicked;

        /// <summary>
        /// Occurs when user cancels the loading operation.
        /// </summary>
        event EventHandler<EventArgs> LoadingCancel_Clicked;

        /// <summary>
        /// Occurs when user validate clicked.
        /// </summary>
        event EventHandler<EventArgs> Validator_Clicked;

        /// <summary>
        /// Occurs when more information is needed for the actions context menu.
        /// </summary>
        event EventHandler<GridViewActionsNeededEventArgs> Validator_Actions_Needed;

        /// <summary>
        /// Occurs when user browse for profiles
        /// </summary>
        event EventHandler<EventArgs> BrowseProfiles_Clicked;

        /// <summary>
        /// Occurs when user wants to export the conformance summary report.
        /// </summary>
        event EventHandler<EventArgs> ExportMessageConformanceSummaryReport_Clicked;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets the message validation model.
        /// </summary>
        HL7MessageValidationModel HL7MessageValidation { get; set; }

        /// <summary>
        /// Gets or sets the current show type.
        /// </summary>
        ShowType ShowType { get; set; }

        /// <summary>
        /// Gets the selected message validation error.
        /// </summary>
        HL7MessageValidationError SelectedValidationError { get; }

        /// <summary>
        /// Gets or sets the displayed number of warnings.
        /// </summary>
        int DisplayedWarningNumber { set; }

        /// <summary>
        /// Gets or sets a value indicating whether to enable the validate button.
        /// </summary>
        bool EnableValidateButton { set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Brings up the HL7 reference selector.
        /// </summary>
        /// <param name="data">Data shared with the HL7 reference selector.</param>
        /// <returns>Presenter of the HL7 reference selector.</returns>
        HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data);

        /// <summary>
        /// Brings up the log message list control.
        /// </summary>
        /// <returns>Presenter of log message list control.</returns>
        LogMessageListControlPresenter ShowLogMessageListControl();

        /// <summary>
        /// Brings up the HL7 message editor.
        /// </summary>
        /// <param name="data">Data shared with the HL7 message editor.</param>
        /// <returns>Presenter of the HL7 message editor.</returns>
        HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data);

        /// <summary>
        /// Updates the displayed message number.
        /// </summary>
        /// <param name="total">Total message count.</param>
        void UpdateSelectedMessageNumber(int total);

        /// <summary>
        /// Selects the specified message validation error.
        /// </summary>
        /// <param name="error">The message validation error to be selected., or <code>null</code> to select none.</param>
        void SetSelection(HL7MessageValidationError error);

        /// <summary>
        /// Brings up the message conformance summary control.
        /// </summary>
        /// <returns>Presenter of the message conformance summary control.</returns>
        MessageConformanceSummaryControlPresenter ShowMessageConformanceSummaryControl();

        /// <summary>
        /// Applies the specified filter to the FlatListBox.
        /// </summary>
        /// <param name="errorIds">The list of error IDs to filter by.</param>
        void FilterErrorDetails(IList<int> errorIds);

        #endregion Method
    }
}
