/*
 * Defines a view contract for de-identification settings: a property-change event, a browse click
 * for the context persistence path, and a read-write configuration model.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Almevan.Shared.UI.Presentation;

using Resource = Almevan.Shared.HL7.UI.Presentation.Resources.Resource;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IDeIdentificationConfigurationControlView : IBaseView
    {
        /// <summary>
        /// The event args carry PropertyName, so a handler can tell which setting changed.
        /// </summary>
        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> DeIdentificationConfiguration_PropertyChanged;
        event EventHandler<EventArgs> BrowsePersistDeIdentificationContextPath_Clicked;

        DeIdentificationConfigurationModel DeIdentificationConfiguration { get; set; }
    }
}
