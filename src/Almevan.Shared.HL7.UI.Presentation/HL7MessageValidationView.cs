namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for HL7 message validation view.
    /// </summary>
    public interface IHL7MessageValidationView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when the file menu is clicked.
        /// </summary>
        event EventHandler<RecentFilesNeededEventArgs> RecentFiles_Needed;

        /// <summary>
        /// Occurs when a recent file is clicked.
        /// </summary>
        event EventHandler<ObjectEventArgs> RecentFile_Clicked;

        /// <summary>
        /// Occurs when user clicks on new file menu.
        /// </summary>
        event EventHandler<EventArgs> New_Clicked;

        /// <summary>
        /// Occurs when user clicks on open existing file menu.
        /// </summary>
        event EventHandler<EventArgs> Open_Clicked;

        /// <summary>
        /// Occurs when user clicks on save results menu.
        /// </summary>
        event EventHandler<EventArgs> SaveResults_Clicked;

        /// <summary>
        /// Occurs when user clicks on quit menu.
        /// </summary>
        event EventHandler<EventArgs> Quit_Clicked;

        /// <summary>
        /// Occurs when user clicks on configure web service menu.
        /// </summary>
        event EventHandler<EventArgs> ConfigureWebService_Clicked;

        #endregion Event

        #region Method

        /// <summary>
        /// Closes the view.
        /// </summary>
        void CloseMessageValidation();

        /// <summary>
        /// Brings up the HL7 message validation control.
        /// </summary>
        /// <returns>HL7 message validation control presenter.</returns>
        HL7MessageValidationControlPresenter ShowHL7MessageValidationControl();

        /// <summary>
        /// Brings up the configure web service.
        /// </summary>
        /// <param name="data">Data shared with the configure web service.</param>
        /// <returns>Configure web service presenter.</returns>
        ConfigureWebServicePresenter ShowConfigureWebService(ConfigureWebServiceModel data);

        /// <summary>
        /// Brings up the web service statistics.
        /// </summary>
        /// <param name="data">Data shared with the web service statistics.</param>
        /// <returns>Web service statistics presenter.</returns>
        WebServiceStatisticsPresenter ShowWebServiceStatistics(WebServiceStatisticsModel data);

        /// <summary>
        /// Brings up the manage web service license.
        /// </summary>
        /// <param name="data">Data shared with the manage web service license.</param>
        /// <returns>Manage web form license presenter.</returns>
        ManageWebServiceLicensePresenter ShowManageWebServiceLicense(ConfigureWebServiceModel data);

        #endregion Method
    }
}
