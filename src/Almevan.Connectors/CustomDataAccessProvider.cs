using System;
using System.Collections.Generic;
using System.Data.Common;
using Almevan.Connectors.Resources;
using Almevan.Connectors.Util;

namespace Almevan.Connectors
{
	public class CustomDataAccessProvider : BaseConnectorProvider, IDataAccessConnector, IConnector, IDataImporterConnector
	{
		private const string PARAMETER_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
		private const string PARAMETER_QUERY = "Query";
		bool _stopImportDataAsync;
		#region Event's methods

		public override event EventHandler<DataImporterResultEntryEventArgs> ImportDataAsync_EntryRead;

		public override event EventHandler<EventArgs> ImportDataAsync_Finished;
		#endregion

		#region IConnector Properties

		/// <summary>
		/// Gets the Version of the connector.
		/// </summary>
		public override string Version
		{
			get { return ConnectorContext.Instance.ConnectorVersion; }
		}

		/// <summary>
		/// Gets the Name of the connector.
		/// </summary>
		public override string Name
		{
			get { return ResourceUtil.GetResource(Resource.ResourceManager, "lblCustomDataAccessProvider_ConnectorName"); }
		}

		/// <summary>
		/// Gets the DisplayName of the connector.
		/// </summary>
		public override string DisplayName
		{
			get { return ResourceUtil.GetResource(Resource.ResourceManager, "lblCustomDataAccessProvider_ConnectorDisplayName"); }
		}

		#endregion

		#region IConnector Methods

		/// <summary>
		///  Get the supported connectors.
		/// </summary>
		public override List<System.Type> GetSupportedConnectors()
		{
			return new List<System.Type>
			{
				typeof (IDataAccessConnector),
                typeof (IDataImporterConnector)
			};
		}

		#endregion

		#region IDataAccessConnector Methods

		public override GetDataAccessConnectionResult GetDataAccessConnection(GetDataAccessConnectionParam param)
		{
			// Parameters can be null for this sample
			// Remove the parameters and arguments for this test
			// like we do not want a user to change those parameters.
			if (param != null)
			{
				if (param.DataAccessConnection != null)
				{
					param.DataAccessConnection.Parameters = null;
					param.DataAccessConnection.Arguments = null;
				}
			}
			return new GetDataAccessConnectionResult(param != null ? param.DataAccessConnection : null);
		}

		public override ShowDataAccessConnectionInformationResult ShowDataAccessConnectionInformation(ShowDataAccessConnectionInformationParam param)
		{            
			return new ShowDataAccessConnectionInformationResult();
		}

		public override GetDataAccessConnectionArgumentsResult GetDataAccessConnectionArguments(GetDataAccessConnectionArgumentsParam param)
		{
			// Arguments can be null for this sample
			if (param != null)
			{
				if (param.DataAccessConnection != null)
				{
					param.DataAccessConnection.Arguments = null;
				}
			}
			return new GetDataAccessConnectionArgumentsResult(param != null ? param.DataAccessConnection : null);
		}

		#endregion

		#region IDataImporterConnector Methods

        public override ShowDataImporterConfigurationResult ShowDataImporterConfiguration(ShowDataImporterConfigurationParam param)
		{            
            return new ShowDataImporterConfigurationResult();
		}

		public override void ImportDataAsync(GetDataParam param)
		{
            _stopImportDataAsync = false;
			if (param != null)
			{
				if (param.DataAccessConnection != null)
				{
					// Get parameters informations with the specific connection.
					string databaseConnectionName = param.DataAccessConnection.GetParameterValue(PARAMETER_DATABASE_CONNECTION_NAME);
					string query = param.DataAccessConnection.GetParameterValue(PARAMETER_QUERY);

					// When both parameters are set, we can execute the query.
					if (!string.IsNullOrEmpty(databaseConnectionName) && !string.IsNullOrEmpty(query))
					{
						try
						{
							// Get the data reader.
							DbDataReader dataReader = DatabaseUtil.ExecuteSelectQueryWithReader(databaseConnectionName, query);
						    if (dataReader != null)
						    {
						        using (dataReader)
						        {
						            while (!_stopImportDataAsync && dataReader.Read())
						            {
						                // Read entry and return it by the event.
						                if (dataReader.FieldCount > 0 && dataReader[0] != null)
						                {
						                    this.OnImportDataAsync_EntryRead(this,
						                        new DataImporterResultEntryEventArgs(dataReader[0].ToString()));
						                }
						            }
						        }
						    }
						}
						catch (Exception ex)
						{
							// Because of the synchronized query, we do not need to use the OnThreadFinished.
							// Just throw the exception.
							throw new ConnectorException(ex.Message, ex);
						}
						finally
						{
							// Close the connection.
							DatabaseUtil.CloseDbConnections();
						}

					}
				}
			}
			// Because of the synchronized query, we do not need to use the OnThreadFinished.
			// Just throw the event because we are finished with the import.
			this.OnImportDataAsync_Finished(this, EventArgs.Empty);
		}

		public override void StopImportDataAsync()
		{
		    _stopImportDataAsync = true;
		}

		#endregion

		#region Event Methods
		protected void OnImportDataAsync_EntryRead(object sender, DataImporterResultEntryEventArgs e)
		{
			if (ImportDataAsync_EntryRead != null)
			{
				ImportDataAsync_EntryRead(sender, e);
			}
		}

		protected void OnImportDataAsync_Finished(object sender, EventArgs e)
		{
			if (this.ImportDataAsync_Finished != null)
			{
				ImportDataAsync_Finished(sender, e);
			}
		}
		#endregion
	}
}
