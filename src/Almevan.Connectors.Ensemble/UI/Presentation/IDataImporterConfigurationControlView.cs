/*
 * Defines the view contract for import configuration: the view holds the configuration model and
 * the source and target definition models, and reports configuration property changes through one
 * event.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    public interface IDataImporterConfigurationControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> DataImporterConfiguration_PropertyChanged;

        DataImporterConfigurationModel DataImporterConfiguration { get; set; }

        SourceDefinitionModel SourceDefinitions { get; set; }
        TargetDefinitionModel TargetDefinitions { get; set; }

    }
}
