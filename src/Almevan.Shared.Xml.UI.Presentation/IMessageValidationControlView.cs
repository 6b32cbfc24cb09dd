using System;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Interface for a view that shows message validation results.
    /// </summary>
    public interface IMessageValidationControlView : IBaseView
    {
        /// <summary>
        /// Called when a message validation is selected in the view.
        /// </summary>
        event EventHandler<ObjectEventArgs> Validation_SelectionChanged;
        /// <summary>
        /// Gets/sets the message validation ot display.
        /// </summary>
        MessageValidationModel MessageValidation { get; set; }
        /// <summary>
        /// Clears any selection action in the view.
        /// </summary>
        void ClearMessageValidationSelection();
    }
}
