/*
 * Sends a REST request and returns its result; headers, body and client certificate default to
 * null and the timeout to 10.
 */
using System.Collections.Generic;

namespace Almevan.Shared.Util
{
    public interface INetworkUtil
    {
        WebServiceRequestResult SendRestRequest(HttpMethodType method, string uri, List<WebServiceHeader> headers = null,
          string body = null, int timeout = 10, string clientCertificate = null);
    }
}
