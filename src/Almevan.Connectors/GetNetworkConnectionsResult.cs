namespace Almevan.Connectors
{
    using System.Collections.Generic;
    
    public class GetNetworkConnectionsResult
    {
        List<BaseConnectorNetworkConnection> _networkConnections;

        public GetNetworkConnectionsResult()
        {
        }

        public GetNetworkConnectionsResult(List<BaseConnectorNetworkConnection> networkConnections)
        {
            this.NetworkConnections = networkConnections;
        }

        /// <summary>
        /// Gets or sets a collection of Network Connections.
        /// </summary>
        public List<BaseConnectorNetworkConnection> NetworkConnections
        {
            get
            {
                if (_networkConnections == null)
                {
                    _networkConnections = new List<BaseConnectorNetworkConnection>();
                }
                return _networkConnections;
            }
            set { _networkConnections = value; }
        }

        /// <summary>
        /// Gets a value indicating whether a NetworkConnections contains items in items collection.
        /// </summary>
        public bool ContainsNetworkConnection
        {
            get { return (_networkConnections != null && NetworkConnections.Count > 0); }
        }
    }
}
