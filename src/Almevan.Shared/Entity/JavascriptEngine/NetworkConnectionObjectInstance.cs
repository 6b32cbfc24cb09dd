/*
 * Exposes a NetworkConnection to scripts as read-only properties and a "getUrl" function. Each
 * getter reads the wrapped connection at the moment of access, so later changes to that connection
 * are visible to scripts. HttpObjectInstance uses "getUrl", "certificate" and "timeout" when it
 * builds a request from a connection.
 */
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.Entity.JavascriptEngine
{
    public class NetworkConnectionObjectInstance : ObjectInstance
    {
        private readonly NetworkConnection _connection;

        public NetworkConnectionObjectInstance(ScriptEngine engine) : base(engine)
        {
            this.PopulateFunctions();
        }

        /// <summary>
        /// The connection is only assigned here; the one-argument constructor leaves it unset.
        /// </summary>
        public NetworkConnectionObjectInstance(ScriptEngine engine, NetworkConnection connection) : this(engine)
        {
            this._connection = connection;
        }

        [JSPropertyAttribute(Name = "name")]
        public string Name
        {
            get
            {
                return this._connection.Name;
            }
        }
        
        [JSPropertyAttribute(Name = "host")]
        public string Host
        {
            get
            {
                // The script-facing name is "host", but the value comes from the connection's Ip
                // property.
                return this._connection.Ip;
            }
        }
        
        [JSPropertyAttribute(Name = "port")]
        public int Port
        {
            get
            {
                return this._connection.Port;
            }
        }
        
        [JSPropertyAttribute(Name = "timeout")]
        public double Timeout
        {
            get
            {
                // Returned as a double; HttpObjectInstance truncates it to int when it copies it
                // onto a request.
                return this._connection.Timeout;
            }
        }
        
        [JSPropertyAttribute(Name = "certificate")]
        public string Certificate
        {
            get
            {
                return this._connection.ClientCertificate;
            }
        }

        [JSFunctionAttribute(Name = "getUrl")]
        public string GetUrl()
        {
            // Returns the result of GetSchemeAndAuthority; request paths are appended to this
            // value.
            return this._connection.GetSchemeAndAuthority();
        }
    }
}
