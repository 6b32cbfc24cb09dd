/*
 * Defines a view contract for web service configuration: four click events to subscribe to, a
 * read-write model property, and a method that closes the view.
 */
using System;
using System.Windows.Forms;

using Almevan.Shared.UI.Presentation;

using Resource = Almevan.Shared.HL7.UI.Presentation.Resources.Resource;

namespace Almevan.Shared.HL7.UI.Presentation
{

    public interface IConfigureWebServiceView : IBaseView
    {
        event EventHandler<EventArgs> Export_Clicked;
        event EventHandler<EventArgs> ResetToDefault_Clicked;
        event EventHandler<EventArgs> GetStatistics_Clicked;
        event EventHandler<EventArgs> ManageLicense_Clicked;
        /// <summary>
        /// The setter lets the whole configuration model be replaced at once.
        /// </summary>
        ConfigureWebServiceModel ConfigureWebServiceData { get; set; }
        void CloseConfigureWebService();
    }
}
