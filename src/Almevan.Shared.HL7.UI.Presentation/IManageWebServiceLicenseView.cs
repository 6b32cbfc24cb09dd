/*
 * Contract for a web service license window: it raises validate, close, renew, send and paste
 * clicks, holds the license model, and can close itself or show a renewal or register display.
 */
using System;
using Almevan.Shared.UI.Presentation;
namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IManageWebServiceLicenseView : IBaseView
    {
        event EventHandler<EventArgs> Validate_Clicked;
        event EventHandler<EventArgs> Close_Clicked;
        event EventHandler Renew_Clicked;
        event EventHandler Send_Clicked;
        event EventHandler Paste_Clicked;

        ManageWebServiceLicenseModel ServiceLicense { get; set; }
        void CloseManageWebServiceLicense();
        void ShowRenewal();
        void ShowRegister();
    }
}
