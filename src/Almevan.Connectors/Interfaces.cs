using System;
using System.Collections.Generic;

using System.Windows.Forms;

namespace Almevan.Connectors
{
    /// <summary>
    /// Base Custom Control Value
    /// </summary>
    public interface IBaseCustomControlValue
    {
        /// <summary>
        /// Custom Control Name
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Custom Control Type
        /// </summary>
        BaseCustomControlType Type { get; }
        /// <summary>
        /// Value
        /// </summary>
        object Value { get; set; }
    }

    /// <summary>
    /// Base Connector
    /// </summary>
    public interface IConnector
    {
        /// <summary>
        /// Version
        /// </summary>
        string Version { get; }
        /// <summary>
        /// Technical name
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Displayed name
        /// </summary>
        string DisplayName { get; }
        /// <summary>
        /// Vendor
        /// </summary>
        string Vendor { get; }

        /// <summary>
        /// Get supported connectors to use with Workbench
        /// </summary>
        /// <returns></returns>
        List<Type> GetSupportedConnectors();
    }

    /// <summary>
    /// Interface Engine Conversion Workbench Presenter interface to use with Workbench to display results of Interface Engine Conversion
    /// </summary>
    public interface IConversionWorkbenchPresenter
    {
        /// <summary>
        /// Raises when Interface Engine Conversion Workbench Presnter has to be closed
        /// </summary>
        event EventHandler<EventArgs> Close;
    }

    /// <summary>
    /// Interface provided by Workbench to use with Data Access Connection Editor
    /// </summary>
    public interface IDataAccessConnectionEditor
    {
        /// <summary>
        /// Add connector connection control
        /// </summary>
        /// <param name="control"></param>
        void AddConnectionControl(Control control);
    }

    /// <summary>
    /// Interface for Data Access Connector
    /// </summary>
    public interface IDataAccessConnector : IConnector
    {
        /// <summary>
        /// Raises when the Connector connection information's has been changed
        /// </summary>
        event EventHandler<ShowDataAccessConnectionInformationEventArgs> ShowDataAccessConnectionInformation_DataChanged;

        /// <summary>
        /// Get Connector connection informations
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        GetDataAccessConnectionResult GetDataAccessConnection(GetDataAccessConnectionParam param);

        /// <summary>
        /// Get UI for Connector connection information's
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        ShowDataAccessConnectionInformationResult ShowDataAccessConnectionInformation(ShowDataAccessConnectionInformationParam param);
    }

    /// <summary>
    /// Interface provided by Workbench to use with Data Importer Configuration Editor
    /// </summary>
    public interface IDataImporterConfigurationEditor
    {
        /// <summary>
        /// Add connector configuration control
        /// </summary>
        /// <param name="control"></param>
        void AddConfigurationControl(Control control);
    }

    /// <summary>
    /// Interface for Data Importer Connector
    /// </summary>
    public interface IDataImporterConnector : IConnector
    {
        /// <summary>
        /// Raises when the Connector configuration has been changed
        /// </summary>
        event EventHandler<ShowDataImporterConfigurationEventArgs> ShowDataImporterConfiguration_DataChanged;
        /// <summary>
        /// Raises when the Connector reads a result item
        /// </summary>
        event EventHandler<DataImporterResultEntryEventArgs> ImportDataAsync_EntryRead;
        /// <summary>
        /// Raises when the Connector has finished to process a request
        /// </summary>
        event EventHandler<EventArgs> ImportDataAsync_Finished;

        /// <summary>
        /// Get Connector connection settings to use for the other steps
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        GetDataAccessConnectionArgumentsResult GetDataAccessConnectionArguments(GetDataAccessConnectionArgumentsParam param);
        /// <summary>
        /// Get UI to configure the Connector
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        ShowDataImporterConfigurationResult ShowDataImporterConfiguration(ShowDataImporterConfigurationParam param);
        /// <summary>
        /// Start the import process
        /// </summary>
        /// <param name="param"></param>
        void ImportDataAsync(GetDataParam param);
        /// <summary>
        /// Stop the current import process
        /// </summary>
        void StopImportDataAsync();
    }

    /// <summary>
    /// Interface for Diagram Exporter Connector
    /// </summary>
    public interface IDiagramExporterConnector : IConnector
    {
        /// <summary>
        /// Export data diagram content to another system
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        DiagramExporterResult SetDiagram(DiagramExporterParam param);
    }

    /// <summary>
    /// Interface for Diagram Importer Connector
    /// </summary>
    public interface IDiagramImporterConnector : IConnector
    {
        /// <summary>
        /// Import data to Workbench using Diagram
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        DiagramImporterResult GetDiagram(DiagramImporterParam param);
    }

    /// <summary>
    /// Interface for Interface Engine Converter Connector
    /// </summary>
    public interface IInterfaceEngineConverterConnector : IConnector
    {
        /// <summary>
        /// Source conversion type required by the Connector
        /// </summary>
        string SourceType { get; }
        /// <summary>
        /// Destination conversion type required by the Connector
        /// </summary>
        string DestinationType { get; }

        /// <summary>
        /// Show the Conversion Workbench
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        IConversionWorkbenchPresenter ShowConversionWorkbench(InterfaceEngineConverterParam param);
    }

    /// <summary>
    /// Interface for Network Connection Connector
    /// </summary>
    public interface INetworkConnectionConnector : IConnector
    {
        /// <summary>
        /// Get Network connections
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        GetNetworkConnectionsResult GetNetworkConnections(GetNetworkConnectionsParam param);
    }
}
