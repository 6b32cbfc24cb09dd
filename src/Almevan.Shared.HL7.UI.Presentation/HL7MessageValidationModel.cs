using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Log selection of the HL7 message validation: the loaded log and the validation errors of its messages.
    /// </summary>
    public class HL7MessageValidationModel : LogReferenceSelectionModel
    {
        #region Constructors

        public HL7MessageValidationModel(LogReferenceSelectionType selectionType)
            : base(selectionType)
        {
            ValidationErrors = new CxBindingList<HL7MessageValidationError>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the validation errors of the messages.
        /// </summary>
        public CxBindingList<HL7MessageValidationError> ValidationErrors { get; private set; }

        /// <summary>
        /// Gets or sets the number of messages validated.
        /// </summary>
        public int TotalMessageQuantity { get; set; }

        /// <summary>
        /// Gets the name of the reference specification document.
        /// </summary>
        public string ReferenceLibraryDocumentName
        {
            get { return ReferenceLibraryDocument != null ? ReferenceLibraryDocument.Name : string.Empty; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Forgets the log and its validation errors.
        /// </summary>
        public void Clear()
        {
            StopLoading();
            ResetMessagesAndMessagePointers();
            FileMessages = new System.Collections.Generic.Dictionary<OpenSaveEntry, System.Collections.Generic.List<string>>();
            MessageQuantityPerFile = new System.Collections.Generic.Dictionary<string, int>();
            TotalMessageQuantity = 0;
            ValidationErrors.Clear();
        }

        #endregion
    }
}
