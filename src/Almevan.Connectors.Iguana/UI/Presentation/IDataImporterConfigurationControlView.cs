using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// View contract holding a DataImporterConfigurationModel, a ChannelDefinitionModel and the
    /// selected ChannelDefinitionEntryModel. It raises a PropertyChangedEventArgs event for the
    /// configuration and a plain event when the channel definition selection changes.
    /// </summary>
    public interface IDataImporterConfigurationControlView : IBaseView
    {
        DataImporterConfigurationModel DataImporterConfiguration { get; set; }

        ChannelDefinitionModel ChannelDefinitions { get; set; }
        ChannelDefinitionEntryModel SelectedChannelDefinition { get; set; }

        event EventHandler<PropertyChangedEventArgs> DataImporterConfiguration_PropertyChanged;
        event EventHandler<EventArgs> ChannelDefinition_SelectionChanged;
    }
}
