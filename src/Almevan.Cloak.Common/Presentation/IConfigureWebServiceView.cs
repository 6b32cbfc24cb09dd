using System;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Cloak.Common.Presentation
{
    /// <summary>
    /// View of the dialog configuring the Cloak web service: its url, and the links to export the
    /// de-identification rules to it, reset it to default, clear its cache, get its statistics and manage its licence.
    /// </summary>
    public interface IConfigureWebServiceView : IBaseView
    {
        #region Events

        event EventHandler<EventArgs> Export_Clicked;
        event EventHandler<EventArgs> ResetToDefault_Clicked;
        event EventHandler<EventArgs> ClearCache_Clicked;
        event EventHandler<EventArgs> GetStatistics_Clicked;
        event EventHandler<EventArgs> ManageLicense_Clicked;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the configuration edited in the view.
        /// </summary>
        ConfigureWebServiceModel ConfigureWebServiceData { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Closes the view.
        /// </summary>
        void CloseConfigureWebService();

        #endregion
    }
}
