/*
 * Builds an HTTP request from script calls and sends it through the network helper. Script code
 * sets the body, certificate, headers and timeout through the "set…" functions, then calls "send".
 * That call hands everything to SendRestRequest and wraps the returned body and status code in a
 * response object.
 */
using System.Collections.Generic;
using Almevan.Shared.Util;
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.Entity.JavascriptEngine
{
    public class HttpRequestObjectInstance : ObjectInstance
    {
        private readonly INetworkUtil _networkUtil;
        /// <summary>
        /// Used when the script never calls setTimeout; it is passed unchanged to SendRestRequest.
        /// </summary>
        public int Timeout { get; set; } = 30;
        
        /// <summary>
        /// setHeader only appends, so setting the same name twice keeps both entries.
        /// </summary>
        public List<WebServiceHeader> Headers { get; } = new List<WebServiceHeader>();

        public HttpRequestObjectInstance(ScriptEngine engine) : base(engine)
        {
            this.PopulateFunctions();
        }

        public HttpRequestObjectInstance(ScriptEngine engine, INetworkUtil networkUtil, string method, string uri) : this(engine)
        {
            this._networkUtil = networkUtil;
            this.Method = method;
            this.Uri = uri;
        }

        /// <summary>
        /// Stays null unless setBody is called, and is then passed as-is to SendRestRequest.
        /// </summary>
        public string Body { get; set; }
        public string ClientCertificate { get; set; }

        [JSPropertyAttribute(Name = "method")]
        public string Method { get; }
        
        [JSPropertyAttribute(Name = "uri")]
        public string Uri { get; }

        [JSFunctionAttribute(Name = "send")]
        public HttpResponseObjectInstance Send()
        {
            // The script's method string is parsed ignoring case, with Get passed as the fallback
            // value.
            HttpMethodType methodType = EnumUtil.TryParseIgnoreCase(Method, HttpMethodType.Get);
            WebServiceRequestResult response  = this._networkUtil.SendRestRequest(methodType, Uri, Headers, Body, Timeout, ClientCertificate);
            // The status code is cast to int so the script sees a plain number.
            return new HttpResponseObjectInstance(this.Engine, response.ResponseBody, (int)response.ResponseStatusCode);
        }

        [JSFunctionAttribute(Name = "setBody")]
        public void SetBody(string body)
        {
            this.Body = body;
        }

        [JSFunctionAttribute(Name = "setCertificate")]
        public void SetCertificate(string serialNumber)
        {
            this.ClientCertificate = serialNumber;
        }
        
        [JSFunctionAttribute(Name = "setHeader")]
        public void SetHeader(string header, string value)
        {
            Headers.Add(new WebServiceHeader
            {
                Enabled = true,
                Name = header,
                Value = value,
            });
        }
        
        [JSFunctionAttribute(Name = "setTimeout")]
        public void SetTimeout(int timeout)
        {
            this.Timeout = timeout;
        }
    }
}
