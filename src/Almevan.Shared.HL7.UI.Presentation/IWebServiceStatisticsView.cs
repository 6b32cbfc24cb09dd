/*
 * Contract for a web service statistics window that shows its data and can be closed.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IWebServiceStatisticsView : IBaseView
    {
        event EventHandler<EventArgs> Close_Clicked;

        WebServiceStatisticsModel WebServiceStatisticsData { get; set; }
        void CloseWebServiceStatistics();
    }
}
