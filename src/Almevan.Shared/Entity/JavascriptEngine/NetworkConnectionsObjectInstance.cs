/*
 * Exposes the known network connections to Jurassic scripts as an object with lookup functions.
 * PopulateFunctions registers each JSFunction-attributed method, so scripts call getConnection or
 * one of the default getters. Each lookup searches _connections and wraps a match in a new
 * NetworkConnectionObjectInstance, or returns null when nothing matches. The default getters read
 * a connection Id from app settings through _appSettingsAdapter, which only the three-argument
 * constructor sets.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Adapters;
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.Entity.JavascriptEngine
{
    public class NetworkConnectionsObjectInstance : ObjectInstance
    {
        private readonly IAppSettingsAdapter _appSettingsAdapter;
        private IList<NetworkConnection> _connections;

        /// <summary>
        /// Leaves both the connection list and the settings adapter unset; WithNetworkConnections
        /// supplies only the list.
        /// </summary>
        public NetworkConnectionsObjectInstance(ScriptEngine engine)
            : base(engine)
        {
            this.PopulateFunctions();
        }

        public NetworkConnectionsObjectInstance(ScriptEngine engine, IList<NetworkConnection> connections, IAppSettingsAdapter appSettingsAdapter) : this(engine)
        {
            _appSettingsAdapter = appSettingsAdapter;
            _connections = connections;
        }

        /// <summary>
        /// Replaces the list in place and returns this, so it can be chained after construction.
        /// </summary>
        public NetworkConnectionsObjectInstance WithNetworkConnections(IList<NetworkConnection> connections)
        {
            _connections = connections;
            return this;
        }

        [JSFunction(Name = "getConnection")]
        public NetworkConnectionObjectInstance GetConnection(string name)
        {
            // Matches the name exactly and case-sensitively; if several connections share a name,
            // the first one wins.
            var connection = _connections.FirstOrDefault(x=>x.Name == name);
            return CreateNetworkConnectionObjectInstance(connection);
        }

        [JSFunction(Name = "getDefaultReceiveHL7Connection")]
        public NetworkConnectionObjectInstance GetDefaultReceiveHL7Connection()
        {
            return GetDefaultNetworkConnection(AppSettingType.DefaultInboundNetworkConnectionId);
        }

        [JSFunction(Name = "getDefaultSendHL7Connection")]
        public NetworkConnectionObjectInstance GetDefaultSendHL7Connection()
        {
            return GetDefaultNetworkConnection(AppSettingType.DefaultOutboundNetworkConnectionId);
        }

        [JSFunction(Name = "getDefaultWebServiceConnection")]
        public NetworkConnectionObjectInstance GetDefaultWebServiceConnection()
        {
            return GetDefaultNetworkConnection(AppSettingType.DefaultWebServiceNetworkConnectionId);
        }

        private NetworkConnectionObjectInstance GetDefaultNetworkConnection(AppSettingType appSettingType)
        {
            // The setting stores a connection Id, not a name, so the match below is on Id.
            var connectionId = _appSettingsAdapter.GetAppSettingsEntry<string>(appSettingType);
            var connection = _connections.FirstOrDefault(x => x.Id == connectionId);
            return CreateNetworkConnectionObjectInstance(connection);
        }

        private NetworkConnectionObjectInstance CreateNetworkConnectionObjectInstance(NetworkConnection connection)
        {
            // Missing connections come back to the script as null rather than an empty wrapper.
            if (connection == null) return null;

            return new NetworkConnectionObjectInstance(Engine, connection);
        }
    }
}
