/*
 * A tip dialog with learn-more, OK and next clicks and a cancellable closing event. It holds the
 * shown entry and a hide flag that can be read and set, and has a close method.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IDidYouKnowView : IBaseView
    {
        event EventHandler<EventArgs> LearnMore_Clicked;
        event EventHandler<EventArgs> OK_Clicked;
        event EventHandler<EventArgs> Next_Clicked;
        event EventHandler<CancelEventArgs> Form_Closing;

        #region Properties
        
        DidYouKnowEntry DidYouKnowEntry { get; set; }
        bool HideDidYouKnow { get; set; }

        #endregion

        void CloseDidYouKnow();
    }
}
