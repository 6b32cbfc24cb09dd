/*
 * Registration and licence dialog. It raises data-change, enter-key, validate and activate events,
 * and the presenter toggles each section. It has two close calls, with CloseRegistrationOK
 * separate from CloseRegistration.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    #region IRegistrationView

    public interface IRegistrationView : IBaseView
    {
        event EventHandler<EventArgs> Registration_DataChanged;
        event EventHandler<EventArgs> EnterLicenseKey_Clicked;
        event EventHandler<EventArgs> Activate_Clicked;
        event EventHandler<EventArgs> ValidateKey_Clicked;

        /// <summary>
        /// Unlike the set-only flags of most views here, these can also be read back by the
        /// presenter.
        /// </summary>
        bool RegistrationEnabled { get;
            set; }

        bool EnterLicenseKeyEnabled { get;
            set; }

        bool ValidateKeyEnabled { get;
            set; }

        bool ActivateEnabled { get;
            set; }

        RegistrationModel RegistrationData { get; set; }
        void CloseRegistration();
        void CloseRegistrationOK();
    }
    #endregion
}
