using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the validation panel of the message editor: the validation errors of the messages and the ones shown.
    /// </summary>
    public class MessageValidationModel
    {
        #region Events

        /// <summary>
        /// Occurs when the errors shown change.
        /// </summary>
        public event EventHandler<ListChangedEventArgs> Errors_Changed;

        #endregion

        #region Constants

        /// <summary>
        /// Number of errors shown until the user asks for all of them.
        /// </summary>
        public const int PARTIAL_ERROR_COUNT = 100;

        #endregion

        #region Constructors

        public MessageValidationModel()
        {
            Errors = new List<HL7MessageValidationError>();
            DisplayedErrors = new BindingList<HL7MessageValidationError>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets all the validation errors.
        /// </summary>
        public List<HL7MessageValidationError> Errors { get; set; }

        /// <summary>
        /// Gets the errors shown.
        /// </summary>
        public BindingList<HL7MessageValidationError> DisplayedErrors { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Updates the errors shown: all of them, or only the first ones.
        /// </summary>
        /// <param name="showAll">True to show all the errors.</param>
        public void UpdateHL7MessageValidationErrors(bool showAll)
        {
            var errors = Errors ?? new List<HL7MessageValidationError>();
            DisplayedErrors.RaiseListChangedEvents = false;
            DisplayedErrors.Clear();
            foreach (var error in showAll ? errors : errors.Take(PARTIAL_ERROR_COUNT))
            {
                DisplayedErrors.Add(error);
            }
            DisplayedErrors.RaiseListChangedEvents = true;
            DisplayedErrors.ResetBindings();
            Errors_Changed?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        #endregion
    }
}
