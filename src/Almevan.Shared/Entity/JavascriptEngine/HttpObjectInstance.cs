/*
 * Gives scripts a Jurassic object whose "create" and "createFromNetworkConnection" functions build
 * HTTP request objects, each handed the network helper passed in at construction. The second
 * function also joins a connection's URL with a path and copies that connection's certificate and
 * timeout onto the new request.
 */
using Almevan.Shared.Util;
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.Entity.JavascriptEngine
{
    public class HttpObjectInstance : ObjectInstance
    {
        private readonly INetworkUtil _networkUtil;

        /// <summary>
        /// PopulateFunctions registers the JSFunction-marked methods below as functions on this
        /// script object.
        /// </summary>
        protected HttpObjectInstance(ScriptEngine engine) : base(engine)
        {
            this.PopulateFunctions();
        }

        public HttpObjectInstance(ScriptEngine engine, INetworkUtil networkUtil) : this(engine)
        {
            this._networkUtil = networkUtil;
        }

        [JSFunctionAttribute(Name = "create")]
        public HttpRequestObjectInstance Create(string method, string url)
        {
            return new HttpRequestObjectInstance(this.Engine, this._networkUtil, method, url);
        }

        [JSFunctionAttribute(Name = "createFromNetworkConnection")]
        public HttpRequestObjectInstance CreateFromNetworkConnection(string method, NetworkConnectionObjectInstance networkConnection, string path)
        {
            // Plain concatenation with no separator added, so a path of "/items" is appended
            // directly after whatever GetUrl returns.
            string url = networkConnection.GetUrl() + path;
            HttpRequestObjectInstance httpRequest = new HttpRequestObjectInstance(this.Engine, this._networkUtil, method, url);
            httpRequest.SetCertificate(networkConnection.Certificate);
            // The connection timeout is a double and the cast truncates it, so 12.7 becomes 12.
            httpRequest.SetTimeout((int)networkConnection.Timeout);

            return httpRequest;
        }
    }
}
