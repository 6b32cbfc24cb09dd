/*
 * Declares two view interfaces. The de-identification control view reports user actions as events
 * and opens child dialogs through Show methods that each return a presenter. The option view
 * exposes a configuration model together with its property-change, quit and browse events.
 */
using Almevan.Cloak.Common.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Xml.UI.Presentation;
using System;
using System.ComponentModel;
using ManageWebServiceLicensePresenter = Almevan.Shared.HL7.UI.Presentation.ManageWebServiceLicensePresenter;
using WebServiceStatisticsModel = Almevan.Shared.HL7.UI.Presentation.WebServiceStatisticsModel;
using WebServiceStatisticsPresenter = Almevan.Shared.HL7.UI.Presentation.WebServiceStatisticsPresenter;

namespace Almevan.CloakXml.Shared.Presentation
{
    public interface IDeIdentificationControlView : IBaseView, IGenericDialogControlView
    {
        /// <summary>
        /// The Needed events let the view request its recent-item lists. The matching Clicked
        /// events carry the chosen item as an ObjectEventArgs.
        /// </summary>
        event EventHandler<RecentFilesNeededEventArgs> RecentMessages_Needed;
        event EventHandler<RecentFilesNeededEventArgs> RecentDeIdentificationSettings_Needed;

        event EventHandler<ObjectEventArgs> RecentMessage_Clicked;
        event EventHandler<ObjectEventArgs> RecentDeIdentificationSettings_Clicked;

        event EventHandler<EventArgs> New_Clicked;
        event EventHandler<EventArgs> OpenMessage_Clicked;
        event EventHandler<EventArgs> OpenDefaultDeIdentificationSettings_Clicked;
        event EventHandler<EventArgs> OpenDeIdentificationSettings_Clicked;
        event EventHandler<EventArgs> ImportDeIdentificationSettings_Clicked;
        event EventHandler<EventArgs> SaveDeIdentificationSettings_Clicked;
        event EventHandler<EventArgs> SaveAsDeIdentificationSettings_Clicked;

        event EventHandler<EventArgs> ConfigureWebService_Clicked;

        /// <summary>
        /// These properties are write-only, so the consumer pushes the web-service menu state into
        /// the view and cannot read it back.
        /// </summary>
        bool CloakWebServiceEnabled { set; }
        bool CloakWebServiceVisible { set; }

        DeIdentifierControlPresenter ShowDeIdentifier();

        /// <summary>
        /// The configure and license dialogs both take a ConfigureWebServiceModel, while the
        /// statistics dialog takes its own model.
        /// </summary>
        ConfigureWebServicePresenter ShowConfigureWebService(ConfigureWebServiceModel data);

        WebServiceStatisticsPresenter ShowWebServiceStatistics(WebServiceStatisticsModel data);

        ManageWebServiceLicensePresenter ShowManageWebServiceLicense(ConfigureWebServiceModel data);

        event EventHandler<EventArgs> DeIdentify_Clicked;

        event EventHandler<EventArgs> Option_Clicked;
        OptionPresenter ShowOption();
    }

    public interface IOptionView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> Config_PropertyChanged;
        event EventHandler<QuitClickedEventArgs> Quit_Clicked;
        event EventHandler<EventArgs> BrowsePersistDeIdentificationContextPath_Clicked;

        /// <summary>
        /// Config can be both read and replaced. Config_PropertyChanged reports edits to it as a
        /// standard PropertyChangedEventArgs.
        /// </summary>
        ConfigModel Config { get; set; }

        void CloseOption();
        ReferenceSpecificationConfigurationControlPresenter ShowReferenceSpecificationConfiguration();

    }
}
