/*
 * Declares the message-validation view, which raises events for grid actions, error selection and
 * a change of ShowType, and holds the validation model and the current ShowType.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageValidationControlView : IBaseView
    {
        event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;
        event EventHandler<RowSelectionChangedEventArgs> Error_SelectionChanged;
        event EventHandler<EventArgs> ShowType_Changed;

        MessageValidationModel MessageValidation { get; set; }
        ShowType ShowType { get; set; }
    }
}
