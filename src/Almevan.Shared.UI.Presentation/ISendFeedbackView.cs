/*
 * Feedback dialog. On send or cancel the presenter reads the get-only message and closes the
 * dialog.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface ISendFeedbackView : IBaseView
    {
        event EventHandler<EventArgs> Send_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        string Message { get; }

        void CloseSendFeedback();
    }
}
