/*
 * View contract for importer configuration: it holds the configuration and the channel
 * definitions, and raises an event whose arguments name the changed property.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;


namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IDataImporterConfigurationControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> DataImporterConfiguration_PropertyChanged;

        DataImporterConfigurationModel  DataImporterConfiguration { get; set; }
        ChannelDefinitionModel ChannelDefinitions { get; set; }
    }
}
