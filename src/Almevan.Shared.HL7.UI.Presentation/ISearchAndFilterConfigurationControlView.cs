/*
 * Contract for a search and filter configuration view that passes property changes of its model
 * out through one event.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface ISearchAndFilterConfigurationControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> SearchAndFilterConfiguration_PropertyChanged;

        SearchAndFilterConfigurationModel SearchAndFilterConfiguration { get; set; }
    }
}
