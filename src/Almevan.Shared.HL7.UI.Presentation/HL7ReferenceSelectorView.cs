namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for HL7 reference selector view.
    /// </summary>
    public interface IHL7ReferenceSelectorView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when the container is closed.
        /// </summary>
        event EventHandler<EventArgs> Form_Closed;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets the view title.
        /// </summary>
        string Title { get; set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Closes the view.
        /// </summary>
        void CloseHL7ReferenceSelector();

        /// <summary>
        /// Brings up the log reference selector.
        /// </summary>
        /// <returns>Log reference selector presenter.</returns>
        LogReferenceSelectorControlPresenter ShowLogReferenceSelector();

        #endregion Method
    }
}
