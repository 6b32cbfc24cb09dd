namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for HL7 message player option view.
    /// </summary>
    public interface IHL7MessagePlayerOptionView : IBaseView
    {
        #region Property

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        HL7MessagePlayerOptionModel MessagePlayerOptionModel { get; set; }

        /// <summary>
        /// Gets or sets the type of HL7 message player option.
        /// </summary>
        HL7MessagePlayerOptionType HL7MessagePlayerOptionType { get; set; }

        #endregion Property

        #region Event

        /// <summary>
        /// Occurs when user clicks the Ok button.
        /// </summary>
        event EventHandler<EventArgs> Ok_Clicked;

        /// <summary>
        /// Occurs when user clicks the cancel button.
        /// </summary>
        event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Occurs when user clicks the browse button.
        /// </summary>
        event EventHandler<EventArgs> Browse_Clicked;

        /// <summary>
        /// Occurs when the option is modified.
        /// </summary>
        event EventHandler<HL7MessagePlayerOptionEventArgs> Option_Changed;

        #endregion Event

        #region Method

        /// <summary>
        /// Closes the player option window.
        /// </summary>
        void CloseHL7MessagePlayerOptionDialog();

        /// <summary>
        /// Resets the data bindings.
        /// </summary>
        void ResetAllBindings();

        #endregion Method
    }
}
