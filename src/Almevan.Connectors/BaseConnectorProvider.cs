namespace Almevan.Connectors
{
	using System;
	using System.Collections.Generic;

	public abstract class BaseConnectorProvider :
		IConnector, 
		IDataAccessConnector, 
		IDiagramImporterConnector, 
		IDiagramExporterConnector, 
		IInterfaceEngineConverterConnector,
		INetworkConnectionConnector
	{
		#region Event's Methods

		public virtual event EventHandler<ShowDataAccessConnectionInformationEventArgs>
			ShowDataAccessConnectionInformation_DataChanged;

		public virtual event EventHandler<ShowDataImporterConfigurationEventArgs> ShowDataImporterConfiguration_DataChanged;

		public virtual event EventHandler<DataImporterResultEntryEventArgs> ImportDataAsync_EntryRead;

		public virtual event EventHandler<EventArgs> ImportDataAsync_Finished;

		#endregion

		#region IConnector Properties

		/// <summary>
		/// Gets the Version of the connector.
		/// </summary>
		public virtual string Version
		{
			get { return ConnectorContext.Instance.ConnectorVersion; }
		}

		/// <summary>
		/// Gets the Name of the connector.
		/// </summary>
		public virtual string Name
		{
			get { return GetType().ToString(); }
		}

		/// <summary>
		/// Gets the DisplayName of the connector.
		/// </summary>
		public virtual string DisplayName
		{
			get { return GetType().ToString(); }
		}

		/// <summary>
		/// Gets the Vendor of the connector.
		/// </summary>
		public virtual string Vendor
		{
			get { return GetType().ToString(); }
		}

		#endregion

		#region IInterfaceEngineConverter Properties

		/// <summary>
		/// Gets the type of the source.
		/// </summary>
		public virtual string SourceType
		{
			get { throw new ConnectorException(string.Format(NotImplementedError, "GetSourceType")); }
		}

		/// <summary>
		/// Gets the type of the destination.
		/// </summary>
		public virtual string DestinationType
		{
			get { throw new ConnectorException(string.Format(NotImplementedError, "GetDestinationType")); }
		}

		#endregion

		#region IConnector Methods

        /// <summary>
        /// Get the supported connectors.
        /// </summary>
        public virtual List<Type> GetSupportedConnectors()
		{
			// For backward compatibility - Default implementation : Non IConnector, empty collection.
			return new List<Type>();
		}

		#endregion

		#region IDataAccessConnector Methods

        /// <summary>
        /// Get the DataAccessConnection according to an implementation IDataAccessConnectionProvider.
        /// </summary>
        /// <param name="param">GetDataAccessConnectionParam</param>
        public virtual GetDataAccessConnectionResult GetDataAccessConnection(GetDataAccessConnectionParam param)
		{
            throw new ConnectorException(string.Format(NotImplementedError, "GetDataAccessConnection"));
		}

        /// <summary>
        /// Show a form that contains information about a specific DataAccessConnection.
        /// </summary>
        /// <param name="param">ShowDataAccessConnectionInformationParam</param>
        public virtual ShowDataAccessConnectionInformationResult ShowDataAccessConnectionInformation(
            ShowDataAccessConnectionInformationParam param)
		{
            throw new ConnectorException(string.Format(NotImplementedError, "ShowDataAccessConnectionInformation"));
		}

        /// <summary>
        /// Get a modifed DataAccessConnection with necessary informations like the ip and the port.
        /// </summary>
        /// <param name="param">GetDataAccessConnectionArgumentsParam</param>
        public virtual GetDataAccessConnectionArgumentsResult GetDataAccessConnectionArguments(
            GetDataAccessConnectionArgumentsParam param)
		{
            throw new ConnectorException(string.Format(NotImplementedError, "GetDataAccessConnectionArguments"));
		}

		#endregion
       
		#region IDataImporterConnector Methods
        
        /// <summary>
        /// Show a form where we can set different properties like the query or the column profil.
        /// </summary>
        /// <param name="param">ShowDataImporterConfigurationParam</param>
        public virtual ShowDataImporterConfigurationResult ShowDataImporterConfiguration(ShowDataImporterConfigurationParam param)
		{
            throw new ConnectorException(string.Format(NotImplementedError, "ShowDataImporterConfiguration"));
		}

        /// <summary>
        /// Import the data asynchronously.
        /// </summary>
        /// <param name="param">GetDataParam</param>
        public virtual void ImportDataAsync(GetDataParam param)
		{
            throw new ConnectorException(string.Format(NotImplementedError, "ImportDataAsync"));
		}

        /// <summary>
        /// Stops the import of the data asynchronously.
        /// </summary>
        public virtual void StopImportDataAsync()
        {
            throw new ConnectorException(string.Format(NotImplementedError, "StopImportDataAsync"));
        }

		#endregion

		#region IDiagramImporterConnector Methods

		/// <summary>
		/// Get Diagram with associated informations.
		/// </summary>
		/// <param name="param">DiagramExporterParam with parameters necessary to get a specific diagram</param>
		/// <returns>DiagramImporterResult that contains Diagram and a collection of inserted items created by the import.</returns>
		public virtual DiagramImporterResult GetDiagram(DiagramImporterParam param)
		{
			throw new ConnectorException(string.Format(NotImplementedError, "GetDiagram"));
		}
        
		#endregion

		#region IDiagramExporterConnector Methods

		/// <summary>
		/// Set Diagram by overwritting, erasing or creating a diagram.
		/// Export/overwritting, erasing or creating.
		/// </summary>
		/// <param name="param">DiagramExporterParam with parameters necessary to set a specific diagram</param>
		/// <returns>DiagramExporterResult with the diagram and its associated informations.</returns>
		public virtual DiagramExporterResult SetDiagram(DiagramExporterParam param)
		{
			throw new ConnectorException(string.Format(NotImplementedError, "SetDiagram"));
		}
        
		#endregion

		#region IInterfaceEngineConverter Methods

		/// <summary>
		/// Shows the conversion workbench.
		/// </summary>
		/// <param name="param">InterfaceEngineConverterParam with parameters necessary to get conversion workbench's form</param>
		/// <returns>ConversionWorkbenchPresenter with the created form and its controller.</returns>
		public virtual IConversionWorkbenchPresenter ShowConversionWorkbench(InterfaceEngineConverterParam param)
		{
			throw new ConnectorException(string.Format(NotImplementedError, "ShowConversionWorkbench"));
		}
        
		#endregion

        #region INetworkConnectionConnector Methods

        /// <summary>
        /// Get Network connections with associated informations.
        /// </summary>
        /// <param name="param">GetNetworkConnectionsParam with parameters necessary to get network connections.</param>
        /// <returns>GetNetworkConnectionsResult that contains network connections.</returns>
        public virtual GetNetworkConnectionsResult GetNetworkConnections(GetNetworkConnectionsParam param)
        {
            throw new ConnectorException(string.Format(NotImplementedError, "GetNetworkConnections"));
        }
        
        #endregion

		#region Properties

		string NotImplementedError
		{
			get { return Util.ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblNotImplementedError"); }
		}
		#endregion
	}
}
