/*
 * View contract holding an importer configuration model and a publisher message model, with events
 * for property changes on the configuration and for changes to the selected publisher message.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.EGate.UI.Presentation {
    public interface IDataImporterConfigurationControlView : IBaseView {

        event EventHandler<PropertyChangedEventArgs> DataImporterConfiguration_PropertyChanged;        
        event EventHandler<EventArgs> PublisherMessage_SelectionChanged;

        DataImporterConfigurationModel DataImporterConfiguration {
            get;
            set;
        }

        PublisherMessageModel PublisherMessages {
            get;
            set;
        }

        /// <summary>
        /// Typed as a single entry, whereas PublisherMessages holds the whole model; it can be both
        /// set and read back.
        /// </summary>
        PublisherMessageEntryModel SelectedPublisherMessage {
            get;
            set;
        }

    }
}
