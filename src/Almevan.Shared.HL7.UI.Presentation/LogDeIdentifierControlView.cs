namespace Almevan.Shared.HL7.UI.Presentation
{
    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for log de-identifier presentation.
    /// </summary>
    public interface ILogDeIdentifierControlView : IBaseView
    {
        #region Property

        /// <summary>
        /// Gets or sets the log de-identifier model.
        /// </summary>
        LogDeIdentifierModel LogDeIdentifier { get; set; }

        #endregion Property

        #region Method
        /// <summary>
        /// Brings up the Log Message List Control for de-identified messages.
        /// </summary>
        /// <returns>Log Message List Control presenter.</returns>
        LogMessageListControlPresenter ShowLogMessageListControlAfter();

        /// <summary>
        /// Brings up the log message list control for before de-identification messages.
        /// </summary>
        /// <returns>Log message list control presenter.</returns>
        LogMessageListControlPresenter ShowLogMessageListControlBefore();

        /// <summary>
        /// Brings up the Log Data Element Control.
        /// </summary>
        /// <returns>Log Data Element Control presenter.</returns>
        LogDataElementControlPresenter ShowLogDataElementControl();

        /// <summary>
        /// Updates the displayed preview and total message number in the view.
        /// </summary>
        /// <param name="preview">The current message displayed by the preview, or if everything was previewed.</param>
        /// <param name="total">The total messages to be defined or if all decidentified</param>
        void UpdateSelectedMessageNumber(int preview, int total);

        /// <summary>
        /// Brings up the HL7 message editor.
        /// </summary>
        /// <param name="data">Data shared with the HL7 message editor.</param>
        /// <returns>HL7 message editor presenter.</returns>
        HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data);

        #endregion Method
    }
}
