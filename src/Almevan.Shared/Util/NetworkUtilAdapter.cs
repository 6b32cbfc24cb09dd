/*
 * Wraps the static NetworkUtil.SendRestRequest behind the INetworkUtil interface, so callers can
 * hold an instance of it.
 */
using System.Collections.Generic;

namespace Almevan.Shared.Util
{
    public class NetworkUtilAdapter : INetworkUtil
    {
        public WebServiceRequestResult SendRestRequest(HttpMethodType method, string uri, List<WebServiceHeader> headers = null, string body = null, int timeout = 10, string clientCertificate = null)
        {
            // Forwards every argument unchanged, including this method's own default values.
            return NetworkUtil.SendRestRequest(method, uri, headers, body, timeout, clientCertificate); 
        }
    }
}
