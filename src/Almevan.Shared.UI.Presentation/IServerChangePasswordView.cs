/*
 * Password-change dialog. The presenter assigns and reads the model, handles OK and Cancel, and
 * closes it.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IServerChangePasswordView : IBaseView
    {
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        ServerChangePasswordModel ServerChangePasswordData { get; set; }
        void CloseServerChangePassword();
    }
}
