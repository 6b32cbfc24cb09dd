/*
 * Declares a server status control with five click events for login, user account, open library,
 * manage library and logout, plus a connection flag that can be read and set.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IAlmevanServerStatusControlView : IBaseView
    {
        event EventHandler<EventArgs> Login_Clicked;
        event EventHandler<EventArgs> UserAccount_Clicked;
        event EventHandler<EventArgs> OpenLibrary_Clicked;
        event EventHandler<EventArgs> ManageLibrary_Clicked;
        event EventHandler<EventArgs> Logout_Clicked;
        bool IsConnected { get; set; }
    }
}
