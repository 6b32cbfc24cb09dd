/*
 * A destination picker with OK and cancel clicks, a parent-form closing event whose
 * CancelEventArgs can stop the close, and the chosen destination, which is read-only.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IDestinationSelectorControlView : IBaseView
    {
        event EventHandler<EventArgs> OK_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<CancelEventArgs> ParentForm_Closing;

        DestinationType Destination { get; }
    }
}
