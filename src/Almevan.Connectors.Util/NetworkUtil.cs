/*
 * Finds the network connection connector whose Name matches a data access connection's type, asks
 * it for that connection's network connections and converts each entry into a
 * ConnectorNetworkConnection. GetNetworkConnections first converts the DataAccessConnection, then
 * picks the connector through GetConnector and passes the caller form and the converted connection
 * in a GetNetworkConnectionsParam. The four converters copy Name, Ip, Port, Timeout and the nested
 * import information (DataAccessConnectionId, Uid) between the base and non-base types, one pair
 * for each direction. The class keeps no state and every method is static.
 */
using Almevan.Shared;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Almevan.Connectors.Util
{
	/// <summary>
	/// Network connection utility class.
	/// </summary>
	public class NetworkUtil
	{
		#region [GetNetworkConnectionConnectors API]
		/// <summary>
		/// Gets a list with the  <see cref="INetworkConnectionConnector"/> registered in the connector context.
		/// </summary>
		public static List<INetworkConnectionConnector> GetNetworkConnectionConnectors()
		{
			// Returns every registered connector of this interface, with no filtering by type,
			// unlike the private GetConnector below.
			return ConnectorUtil.GetConnectors<INetworkConnectionConnector>();
		}
		#endregion

		#region [GetNetworkConnections API]
		/// <summary>
		/// Gets all networks connections from data access connection.
		/// </summary>
		public static List<ConnectorNetworkConnection> GetNetworkConnections(Form callerForm, DataAccessConnection dataAccessConnection)
		{
			// Convert object
			BaseDataAccessConnection baseDataAccessConnection = DataAccessUtil.ConvertDataAccessConnection(dataAccessConnection);

			// Get connector
			INetworkConnectionConnector networkConnectionConnector = GetConnector(baseDataAccessConnection.Type);

			// When no connector's Name equals the connection type, control falls through to the
			// final null, so callers must treat null as "no connector or no result" rather than
			// expecting an empty list.
			if (networkConnectionConnector != null)
			{
				// Create parameters
				GetNetworkConnectionsParam getNetworkConnectionsParam = new GetNetworkConnectionsParam(callerForm, baseDataAccessConnection);

				// Get result
				GetNetworkConnectionsResult getNetworkConnectionsResult = networkConnectionConnector.GetNetworkConnections(getNetworkConnectionsParam);

				if (getNetworkConnectionsResult != null)
				{
					List<ConnectorNetworkConnection> networkConnections = new List<ConnectorNetworkConnection>();

					// Load the network connection entries
					foreach (BaseConnectorNetworkConnection baseConnectorNetworkConnection in getNetworkConnectionsResult.NetworkConnections)
					{
						// A null entry still yields a ConnectorNetworkConnection with default
						// fields, because the converter builds its output before checking its
						// input.
						networkConnections.Add(ConvertBaseConnectorNetworkConnection(baseConnectorNetworkConnection));
					}

					// Return
					return networkConnections;
				}
			}

			return null;
		}
		#endregion

		#region [Conversion API]
		/// <summary>
		/// Return an <see cref="ConnectorNetworkConnection"/> from a <see cref="BaseConnectorNetworkConnection"/>.
		/// </summary>
		public static ConnectorNetworkConnection ConvertBaseConnectorNetworkConnection(BaseConnectorNetworkConnection baseConnectorNetworkConnection)
		{
			// The output is created before the null check, so a null input returns a default
			// object and never null.
			ConnectorNetworkConnection connectorNetworkConnection = new ConnectorNetworkConnection();

			if (baseConnectorNetworkConnection != null)
			{
				connectorNetworkConnection.Name = baseConnectorNetworkConnection.Name;
				connectorNetworkConnection.Ip = baseConnectorNetworkConnection.Ip;
				connectorNetworkConnection.Port = baseConnectorNetworkConnection.Port;
				connectorNetworkConnection.Timeout = baseConnectorNetworkConnection.Timeout;

				// Without source import information, the target's ImportInformation keeps whatever
				// the new object starts with instead of getting an empty import object from the
				// converter.
				if (baseConnectorNetworkConnection.ImportInformation != null)
				{
					connectorNetworkConnection.ImportInformation = ConvertBaseNetworkConnectionImport(baseConnectorNetworkConnection.ImportInformation);
				}
			}

			return connectorNetworkConnection;
		}

		/// <summary>
		/// Return a <see cref="NetworkConnectionImport"/> from a <see cref="BaseNetworkConnectionImport"/>.
		/// </summary>
		public static NetworkConnectionImport ConvertBaseNetworkConnectionImport(BaseNetworkConnectionImport baseNetworkConnectionImport)
		{
			// Same rule as the other converters: a null input yields a new object with default
			// values.
			NetworkConnectionImport networkConnectionImport = new NetworkConnectionImport();

			if (baseNetworkConnectionImport != null)
			{
				networkConnectionImport.DataAccessConnectionId = baseNetworkConnectionImport.DataAccessConnectionId;
				networkConnectionImport.Uid = baseNetworkConnectionImport.Uid;
			}

			return networkConnectionImport;
		}

		/// <summary>
		/// Return a <see cref="BaseConnectorNetworkConnection"/> from a <see cref="ConnectorNetworkConnection"/>.
		/// </summary>
		public static BaseConnectorNetworkConnection ConvertConnectorNetworkConnection(ConnectorNetworkConnection connectorNetworkConnection)
		{
			// Reverse of ConvertBaseConnectorNetworkConnection, copying the same four fields and
			// the import information back to the base type.
			BaseConnectorNetworkConnection baseConnectorNetworkConnection = new BaseConnectorNetworkConnection();

			if (connectorNetworkConnection != null)
			{
				baseConnectorNetworkConnection.Name = connectorNetworkConnection.Name;
				baseConnectorNetworkConnection.Ip = connectorNetworkConnection.Ip;
				baseConnectorNetworkConnection.Port = connectorNetworkConnection.Port;
				baseConnectorNetworkConnection.Timeout = connectorNetworkConnection.Timeout;

				if (connectorNetworkConnection.ImportInformation != null)
				{
					baseConnectorNetworkConnection.ImportInformation = ConvertNetworkConnectionImport(connectorNetworkConnection.ImportInformation);
				}
			}

			return baseConnectorNetworkConnection;
		}

		/// <summary>
		/// Return a <see cref="BaseNetworkConnectionImport"/> from a <see cref="NetworkConnectionImport"/>.
		/// </summary>
		public static BaseNetworkConnectionImport ConvertNetworkConnectionImport(NetworkConnectionImport networkConnectionImport)
		{
			// Reverse of ConvertBaseNetworkConnectionImport, with the same null-in,
			// default-object-out behaviour.
			BaseNetworkConnectionImport baseNetworkConnectionImport = new BaseNetworkConnectionImport();

			if (networkConnectionImport != null)
			{
				baseNetworkConnectionImport.DataAccessConnectionId = networkConnectionImport.DataAccessConnectionId;
				baseNetworkConnectionImport.Uid = networkConnectionImport.Uid;
			}

			return baseNetworkConnectionImport;
		}
		#endregion

		#region [Private API]
		/// <summary>
		/// Gets the <see cref="INetworkConnectionConnector"/> from the given type. If one is registered than this <see cref="INetworkConnectionConnector"/> is returned. Null if not.
		/// </summary>
		private static INetworkConnectionConnector GetConnector(string type)
		{
			// Each registered connector type is instantiated in turn until one matches, so the
			// first match wins if several connectors share a Name.
			foreach (Type connectorType in ConnectorContext.Instance.GetConnectors(typeof(INetworkConnectionConnector)))
			{
				INetworkConnectionConnector networkConnectionConnector = ConnectorUtil.GetConnectorInstance<INetworkConnectionConnector>(connectorType);
				// The cast requires every network connection connector to also implement
				// IConnector, otherwise it throws InvalidCastException; the string comparison is
				// exact, so a type "Abc" does not match a connector named "abc". Instances that
				// could not be created (null) are skipped.
				if (networkConnectionConnector != null && ((IConnector)networkConnectionConnector).Name == type)
				{
					return networkConnectionConnector;
				}
			}

			return null;
		}
		#endregion
	}
}
