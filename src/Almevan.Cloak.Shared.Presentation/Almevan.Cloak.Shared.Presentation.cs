/*
 * Declares two view contracts: a main de-identification window and an options dialog. Each view
 * reports user actions as events and takes UI state through set-only properties, so whoever drives
 * it writes state but never reads it back. Show methods open a child view or dialog and return a
 * presenter for it, passing in a model where one is needed.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.ServerAdapter.HL7;
using Almevan.Cloak.Common.Presentation;
using ConfigureWebServicePresenter = Almevan.Cloak.Common.Presentation.ConfigureWebServicePresenter;

namespace Almevan.Cloak.Shared.Presentation
{
    /// <summary>
    /// Also inherits the members of IBaseView and IGenericDialogControlView, so an implementation
    /// must satisfy all three contracts.
    /// </summary>
    public interface IDeIdentificationControl : IBaseView, IGenericDialogControlView
    {
        event EventHandler<EventArgs> MenuFile_DropDownOpening;
        event EventHandler<EventArgs> New_Clicked;
        event EventHandler<EventArgs> OpenDefaultDeIdentificationSettings_Clicked;
        event EventHandler<EventArgs> OpenDeIdentificationSettings_Clicked;
        event EventHandler<EventArgs> ImportDeIdentificationSettings_Clicked;
        event EventHandler<EventArgs> SaveDeIdentificationSettings_Clicked;
        event EventHandler<EventArgs> SaveAsDeIdentificationSettings_Clicked;
        event EventHandler<EventArgs> OpenLog_Clicked;
        /// <summary>
        /// Unlike the plain EventArgs events, this one carries an ObjectEventArgs payload.
        /// </summary>
        event EventHandler<ObjectEventArgs> LogFileRecentFile_Clicked;
        event EventHandler<EventArgs> ConfigureWebService_Clicked;
        event EventHandler<EventArgs> DeIdentify_Clicked;
        /// <summary>
        /// Also carries an ObjectEventArgs payload rather than plain EventArgs.
        /// </summary>
        event EventHandler<ObjectEventArgs> DeIdentificationSettingsRecentFile_Clicked;
        event EventHandler<EventArgs> OpenOptions_Clicked;
        event EventHandler<EventArgs> OpenOnlineHelp_Clicked;
        event EventHandler<EventArgs> OpenSendFeedback_Clicked;
        event EventHandler<EventArgs> CheckForUpdate_Clicked;
        event EventHandler<EventArgs> OpenAboutBox_Clicked;
        event EventHandler<EventArgs> HL7ReferenceSelector_LoadingCancel_Clicked;

        /// <summary>
        /// These flags have setters only, so current enabled or visible state cannot be queried
        /// through this interface.
        /// </summary>
        bool CloakWebServiceEnabled { set; }
        bool CloakWebServiceVisible { set; }
        bool DeIdentifyVisible { set; }
        bool OpenEnabled { set; }
        bool OpenDeIdentificationSettingsEnabled { set; }
        bool DeIdentifyEnabled { set; }
        bool OpenToolsOptionsEnabled { set; }
        bool SaveDeIdentificationSettingsEnabled { set; }

        /// <summary>
        /// The only property here with a getter, so its model can be read back as well as replaced.
        /// </summary>
        LogDeIdentifierModel LogDeIdentifier { get; set; }
        /// <summary>
        /// Set-only as well, so the whole list is passed in each time it is assigned.
        /// </summary>
        List<string> DeIdentificationSettingsRecentFiles { set; }
        List<string> LogFileRecentFiles { set; }
        OptionPresenter ShowToolOptionDialog();
        void CloseCloak();
        LogDeIdentifierControlPresenter ShowLogDeIdentifierControl();
        HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data);
        /// <summary>
        /// Both this method and ShowManageWebServiceLicense take a ConfigureWebServiceModel, so one
        /// model type serves both dialogs.
        /// </summary>
        ConfigureWebServicePresenter ShowConfigureWebService(ConfigureWebServiceModel data);
        WebServiceStatisticsPresenter ShowWebServiceStatistics(WebServiceStatisticsModel data);
        ManageWebServiceLicensePresenter ShowManageWebServiceLicense(ConfigureWebServiceModel data);
    }

    /// <summary>
    /// Option interface
    /// </summary>
    public interface IOptionView : IBaseView
    {
        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> Config_PropertyChanged;
        /// <summary>
        /// Carries QuitClickedEventArgs rather than plain EventArgs, so the handler receives extra
        /// quit data.
        /// </summary>
        event EventHandler<QuitClickedEventArgs> Quit_Clicked;
        event EventHandler<EventArgs> ResetHiddenTips_Clicked;

        /// <summary>
        /// Readable and writable, unlike the set-only state on the main view.
        /// </summary>
        ConfigModel Config { get; set; }
        void CloseOption();
        ReferenceSpecificationConfigurationControlPresenter ShowReferenceSpecificationConfiguration();
        MessageDelimitersOptionControlPresenter ShowMessageDelimitersOption();
        DeIdentificationConfigurationControlPresenter ShowDeIdentificationConfiguration();
    }
}
