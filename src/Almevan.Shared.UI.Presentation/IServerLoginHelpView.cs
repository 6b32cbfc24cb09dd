/*
 * Help dialog with a single OK event, which the presenter answers by closing it.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IServerLoginHelpView : IBaseView
    {
        event EventHandler<EventArgs> Ok_Clicked;

        void CloseServerLoginHelp();
    }
}
