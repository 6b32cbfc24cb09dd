/*
 * Account dialog holding a UserEntryModel, with update, change-password and cancel events, and a
 * close call.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IServerUserAccountView : IBaseView
    {
        event EventHandler<EventArgs> Update_Clicked;
        event EventHandler<EventArgs> ChangePassword_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        UserEntryModel User { get; set; }
        void CloseServerUserAccount();
    }
}
