/*
 * Server login dialog. The view raises events for data changes, login, library selection, refresh
 * and creation, registration, account recovery, user creation, password reset, help and cancel.
 * The presenter holds the model, title and available libraries, switches buttons and sections, and
 * can close the dialog or open a help dialog that returns its presenter.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public interface IServerLoginView : IBaseView
    {
        event EventHandler<EventArgs> ServerLogin_DataChanged;
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> SelectLibrary_Clicked;
        event EventHandler<EventArgs> RefreshAvailableLibraries_Clicked;
        event EventHandler<EventArgs> CreateLibrary_Clicked;
        event EventHandler<EventArgs> Register_Clicked;
        event EventHandler<EventArgs> CannotAccessAccount_Clicked;
        event EventHandler<EventArgs> CreateUser_Clicked;
        event EventHandler<EventArgs> ResetPassword_Clicked;
        event EventHandler<EventArgs> OnlineHelp_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Button flags are set-only, so the presenter decides and cannot read them back.
        /// </summary>
        bool LoginEnabled { set; }
        bool CreateLibraryEnabled { set; }
        bool CreateUserEnabled { set; }
        bool ResetPasswordEnabled { set; }
        bool UserInfoEnabled { set; }

        /// <summary>
        /// Section flags can be read and written, so the presenter can check which section is
        /// active.
        /// </summary>
        bool LoginSectionEnabled { get; set; }
        bool RegisterSectionEnabled { get; set; }
        bool CantAccessAccountSectionEnabled { get; set; }
        bool SelectLibrarySectionEnabled { get; set; }
        bool NewLibrarySectionEnabled { get; set; }

        string Title { get; set; }
        ServerLoginModel ServerLoginData { get; set; }
        List<LibraryInfo> AvailableLibraries { get; set; }

        void CloseServerLogin();
        ServerLoginHelpPresenter ShowServerLoginHelp();
    }
}
