using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Log selection of the log de-identifier: the loaded log and its de-identification settings.
    /// </summary>
    public class LogDeIdentifierModel : LogReferenceSelectionModel
    {
        #region Constructors

        public LogDeIdentifierModel()
        {
        }

        public LogDeIdentifierModel(LogReferenceSelectionType selectionType)
            : base(selectionType)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the de-identification settings applied to the log.
        /// </summary>
        public DeIdentificationSettingsModel DeIdentificationSettings { get; set; }

        /// <summary>
        /// Gets or sets the number of messages of the log.
        /// </summary>
        public int TotalMessageQuantity { get; set; }

        /// <summary>
        /// Gets or sets the number of messages loaded when only a preview of the log is loaded.
        /// </summary>
        public int LoadPreviewQuantity { get; set; }

        #endregion
    }
}
