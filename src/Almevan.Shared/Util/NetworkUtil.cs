using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Network utility class: host information, sockets (raw and MLLP), HTTP/SOAP/REST requests and WCF client channels.
    /// </summary>
    public static class NetworkUtil
    {
        #region Constants

        private const int BUFFER_SIZE = 8192;
        private const int WAIT_BETWEEN_ATTEMPTS = 1000;
        private const string LOCALHOST = "localhost";

        #endregion

        #region Fields

        private static volatile bool _stopRequested;

        #endregion

        #region Host information

        /// <summary>
        /// Returns the name of this computer.
        /// </summary>
        public static string GetHostName()
        {
            return Dns.GetHostName();
        }

        /// <summary>
        /// Returns the first IPv4 address of this computer (the loopback address when there is none).
        /// </summary>
        public static string GetIpAddress()
        {
            IPAddress address = GetLocalAddresses().FirstOrDefault(p => p.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(p));
            return address != null ? address.ToString() : IPAddress.Loopback.ToString();
        }

        /// <summary>
        /// Returns the addresses of this computer.
        /// </summary>
        public static List<string> GetIpAddresses()
        {
            return GetLocalAddresses().Select(p => p.ToString()).ToList();
        }

        /// <summary>
        /// Indicates if the host is this computer (localhost, a loopback address or an address of this computer).
        /// </summary>
        public static bool IsLocalhostIpAddress(string host)
        {
            if (string.IsNullOrEmpty(host))
            {
                return false;
            }
            if (string.Equals(host, LOCALHOST, StringComparison.OrdinalIgnoreCase) || string.Equals(host, GetHostName(), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            IPAddress address;
            if (IPAddress.TryParse(host, out address))
            {
                return IPAddress.IsLoopback(address) || GetLocalAddresses().Any(p => p.Equals(address));
            }
            return false;
        }

        /// <summary>
        /// Indicates if a listener can be opened on the address and port; otherwise the error tells why.
        /// </summary>
        public static bool IsInboundPortAvailable(string address, int port, ref string error)
        {
            TcpListener listener = null;
            try
            {
                IPAddress ipAddress = string.IsNullOrEmpty(address) || string.Equals(address, LOCALHOST, StringComparison.OrdinalIgnoreCase)
                    ? IPAddress.Loopback : IPAddress.Parse(address);
                listener = new TcpListener(ipAddress, port);
                listener.Start();
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
            finally
            {
                if (listener != null)
                {
                    listener.Stop();
                }
            }
        }

        /// <summary>
        /// Indicates if the client is still connected to its remote end.
        /// </summary>
        public static bool CheckTcpClientConnectionState(TcpClient tcpClient)
        {
            try
            {
                if (tcpClient == null || tcpClient.Client == null || !tcpClient.Client.Connected)
                {
                    return false;
                }
                // Readable with nothing to read means the remote end closed the connection
                return !(tcpClient.Client.Poll(0, SelectMode.SelectRead) && tcpClient.Client.Available == 0);
            }
            catch (SocketException)
            {
                return false;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }

        #endregion

        #region Sockets

        /// <summary>
        /// Stops the sending in progress (pending connection attempts and waits for a response).
        /// </summary>
        public static void RequestStop()
        {
            _stopRequested = true;
        }

        /// <summary>
        /// Sends the message as it is to the host and returns the response (empty when none is awaited).
        /// </summary>
        /// <param name="timeout">Timeout in milliseconds.</param>
        public static string SendPacketToOpenSocket(string host, int port, string message, Encoding encoding, int timeout, int connectionAttempts, bool waitForResponse)
        {
            return SendToOpenSocket(host, port, new List<string> { message }, encoding, timeout, connectionAttempts, waitForResponse, false);
        }

        /// <summary>
        /// Sends each HL7 message (starting with an MSH segment) in an MLLP block to the host and returns the responses (acknowledgements), one per line.
        /// </summary>
        /// <param name="timeout">Timeout in milliseconds.</param>
        public static string SendHL7MessagesToOpenSocket(string host, int port, string messages, Encoding encoding, int timeout, int connectionAttempts, bool waitForResponse)
        {
            List<string> messageList = Regex.Split(messages ?? string.Empty, @"(?:\r\n|\r|\n)(?=MSH)")
                .Select(p => p.TrimEnd('\r', '\n'))
                .Where(p => p.Length > 0)
                .Select(p => p.Replace("\r\n", "\r").Replace("\n", "\r") + "\r")
                .ToList();
            return SendToOpenSocket(host, port, messageList, encoding, timeout, connectionAttempts, waitForResponse, true);
        }

        private static string SendToOpenSocket(string host, int port, List<string> messages, Encoding encoding, int timeout, int connectionAttempts, bool waitForResponse, bool useMLLP)
        {
            _stopRequested = false;
            encoding = encoding ?? Encoding.UTF8;
            StringBuilder responses = new StringBuilder();

            using (TcpClient tcpClient = Connect(host, port, timeout, connectionAttempts))
            {
                if (tcpClient == null)
                {
                    return null;
                }
                NetworkStream stream = tcpClient.GetStream();
                stream.ReadTimeout = timeout > 0 ? timeout : Timeout.Infinite;
                stream.WriteTimeout = timeout > 0 ? timeout : Timeout.Infinite;

                foreach (string message in messages)
                {
                    if (_stopRequested)
                    {
                        break;
                    }
                    byte[] data = encoding.GetBytes(useMLLP ? MLLPDelimiter.AddBlockDelimiters(message) : message);
                    stream.Write(data, 0, data.Length);
                    stream.Flush();

                    if (waitForResponse)
                    {
                        string response = ReadResponse(stream, encoding, useMLLP);
                        if (!string.IsNullOrEmpty(response))
                        {
                            if (responses.Length > 0)
                            {
                                responses.AppendLine();
                            }
                            responses.Append(useMLLP ? MLLPDelimiter.RemoveBlockDelimiters(response) : response);
                        }
                    }
                }
            }
            return responses.ToString();
        }

        private static TcpClient Connect(string host, int port, int timeout, int connectionAttempts)
        {
            int attempts = Math.Max(1, connectionAttempts);
            for (int attempt = 1; attempt <= attempts && !_stopRequested; attempt++)
            {
                TcpClient tcpClient = new TcpClient();
                try
                {
                    IAsyncResult result = tcpClient.BeginConnect(host, port, null, null);
                    if (result.AsyncWaitHandle.WaitOne(timeout > 0 ? timeout : Timeout.Infinite) && tcpClient.Connected)
                    {
                        tcpClient.EndConnect(result);
                        return tcpClient;
                    }
                    tcpClient.Close();
                    if (attempt == attempts)
                    {
                        throw new TimeoutException(string.Format("Unable to connect to {0}:{1}.", host, port));
                    }
                }
                catch (SocketException)
                {
                    tcpClient.Close();
                    if (attempt == attempts)
                    {
                        throw;
                    }
                }
                Thread.Sleep(WAIT_BETWEEN_ATTEMPTS);
            }
            return null;
        }

        private static string ReadResponse(NetworkStream stream, Encoding encoding, bool useMLLP)
        {
            StringBuilder response = new StringBuilder();
            byte[] buffer = new byte[BUFFER_SIZE];
            try
            {
                do
                {
                    int length = stream.Read(buffer, 0, buffer.Length);
                    if (length <= 0)
                    {
                        break;
                    }
                    response.Append(encoding.GetString(buffer, 0, length));
                }
                while (!_stopRequested && (useMLLP ? !MLLPDelimiter.EndsWithEndOfBlock(response) : stream.DataAvailable));
            }
            catch (IOException)
            {
                // Read timeout: keep what was received
            }
            return response.ToString();
        }

        #endregion

        #region Web requests

        /// <summary>
        /// Sends a REST request to scheme://authority + uri + query string and returns its result.
        /// </summary>
        /// <param name="timeout">Timeout in seconds.</param>
        public static WebServiceRequestResult SendRestRequest(HttpMethodType method, string schemeAndAuthority, string uri, List<WebServiceQueryParam> queryParams, List<WebServiceHeader> headers, string body, int timeout, string clientCertificate)
        {
            string url = (schemeAndAuthority ?? string.Empty).TrimEnd('/') + "/" + (uri ?? string.Empty).TrimStart('/') + queryParams.ToQueryString();
            return SendRestRequest(method, url, headers, body, timeout, clientCertificate);
        }

        /// <summary>
        /// Sends a REST request and returns its result (status code, headers and body).
        /// </summary>
        /// <param name="timeout">Timeout in seconds.</param>
        public static WebServiceRequestResult SendRestRequest(HttpMethodType method, string uri, List<WebServiceHeader> headers = null, string body = null, int timeout = 10, string clientCertificate = null)
        {
            HttpWebRequest request = CreateRequest(uri, method.ToString().ToUpperInvariant(), headers, timeout * 1000, clientCertificate);
            WebServiceRequestResult result = new WebServiceRequestResult
            {
                RequestUrl = uri,
                RequestMethod = request.Method
            };
            foreach (string name in request.Headers.AllKeys)
            {
                result.RequestHeaders.Add(new KeyValuePair<string, string>(name, request.Headers[name]));
            }

            using (HttpWebResponse response = GetResponse(request, method != HttpMethodType.Get ? body : null))
            {
                result.ResponseStatusCode = response.StatusCode;
                foreach (string name in response.Headers.AllKeys)
                {
                    result.ResponseHeaders.Add(new KeyValuePair<string, string>(name, response.Headers[name]));
                }
                result.ResponseBody = ReadBody(response);
            }
            return result;
        }

        /// <summary>
        /// Sends a SOAP request (the envelope in request) to http://ip:port/uri and returns the response body.
        /// </summary>
        /// <param name="timeout">Timeout in seconds.</param>
        public static string SendSoapRequest(string ip, int port, int timeout, string uri, string soapAction, string request, List<WebServiceHeader> headers, string clientCertificate)
        {
            HttpWebRequest webRequest = CreateRequest(GetUrl(ip, port, uri, clientCertificate), "POST", headers, timeout * 1000, clientCertificate);
            webRequest.ContentType = "text/xml; charset=utf-8";
            webRequest.Headers["SOAPAction"] = soapAction ?? string.Empty;
            using (HttpWebResponse response = GetResponse(webRequest, request))
            {
                return ReadBody(response);
            }
        }

        /// <summary>
        /// Sends an HTTP GET or POST request to http://ip:port/uri and returns the response body.
        /// </summary>
        /// <param name="timeout">Timeout in seconds.</param>
        public static string SendHttpRequest(string ip, int port, string uri, string request, List<WebServiceHeader> headers, string contentType, int timeout, string httpMethod, string clientCertificate)
        {
            bool isGet = string.Equals(httpMethod, "GET", StringComparison.OrdinalIgnoreCase);
            string url = GetUrl(ip, port, uri, clientCertificate);
            if (isGet && !string.IsNullOrEmpty(request))
            {
                url += (url.Contains("?") ? "&" : "?") + request;
            }
            HttpWebRequest webRequest = CreateRequest(url, isGet ? "GET" : "POST", headers, timeout * 1000, clientCertificate);
            if (!isGet)
            {
                webRequest.ContentType = contentType;
            }
            using (HttpWebResponse response = GetResponse(webRequest, isGet ? null : request))
            {
                return ReadBody(response);
            }
        }

        private static string GetUrl(string ip, int port, string uri, string clientCertificate)
        {
            string scheme = string.IsNullOrEmpty(clientCertificate) ? Uri.UriSchemeHttp : Uri.UriSchemeHttps;
            return string.Format("{0}://{1}:{2}/{3}", scheme, ip, port, (uri ?? string.Empty).TrimStart('/'));
        }

        private static HttpWebRequest CreateRequest(string url, string method, List<WebServiceHeader> headers, int timeout, string clientCertificate)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            if (timeout > 0)
            {
                request.Timeout = timeout;
                request.ReadWriteTimeout = timeout;
            }
            if (headers != null)
            {
                foreach (WebServiceHeader header in headers.Where(p => p.Enabled && !string.IsNullOrEmpty(p.Name)))
                {
                    if (string.Equals(header.Name, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        request.ContentType = header.Value;
                    }
                    else if (string.Equals(header.Name, "Accept", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Accept = header.Value;
                    }
                    else if (string.Equals(header.Name, "User-Agent", StringComparison.OrdinalIgnoreCase))
                    {
                        request.UserAgent = header.Value;
                    }
                    else
                    {
                        request.Headers[header.Name] = header.Value;
                    }
                }
            }
            X509Certificate2 certificate = FindCertificate(clientCertificate);
            if (certificate != null)
            {
                request.ClientCertificates.Add(certificate);
            }
            return request;
        }

        private static HttpWebResponse GetResponse(HttpWebRequest request, string body)
        {
            if (body != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(body);
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                // An HTTP error status is a result too
                return (HttpWebResponse)ex.Response;
            }
        }

        private static string ReadBody(HttpWebResponse response)
        {
            using (Stream stream = response.GetResponseStream())
            {
                if (stream == null)
                {
                    return string.Empty;
                }
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Finds a certificate by serial number in the personal store of the user, then of the machine.
        /// </summary>
        private static X509Certificate2 FindCertificate(string serialNumber)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                return null;
            }
            foreach (StoreLocation location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                X509Store store = new X509Store(StoreName.My, location);
                try
                {
                    store.Open(OpenFlags.ReadOnly);
                    X509Certificate2Collection certificates = store.Certificates.Find(X509FindType.FindBySerialNumber, serialNumber, false);
                    if (certificates.Count > 0)
                    {
                        return certificates[0];
                    }
                }
                finally
                {
                    store.Close();
                }
            }
            return null;
        }

        #endregion

        #region WCF

        /// <summary>
        /// Creates a client channel of the service contract for the URL: with the endpoint of the application
        /// configuration when there is one, else with a basic HTTP(S) binding; its calls are made without the thread's
        /// synchronization context (<see cref="ClientChannelProxy"/>).
        /// </summary>
        public static IClientChannel GetClientChannel<T>(string endpointConfigurationName, string url)
        {
            EndpointAddress address = new EndpointAddress(url);
            ChannelFactory<T> factory;
            try
            {
                factory = new ChannelFactory<T>(endpointConfigurationName, address);
            }
            catch (InvalidOperationException)
            {
                BasicHttpBinding binding = address.Uri.Scheme == Uri.UriSchemeHttps
                    ? new BasicHttpBinding(BasicHttpSecurityMode.Transport)
                    : new BasicHttpBinding(BasicHttpSecurityMode.None);
                binding.MaxReceivedMessageSize = int.MaxValue;
                binding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                factory = new ChannelFactory<T>(binding, address);
            }
            return new ClientChannelProxy(typeof(T), factory.CreateChannel()).GetTransparentProxy() as IClientChannel;
        }

        #endregion

        #region Private methods

        private static IEnumerable<IPAddress> GetLocalAddresses()
        {
            try
            {
                return Dns.GetHostAddresses(Dns.GetHostName());
            }
            catch (SocketException)
            {
                return new[] { IPAddress.Loopback };
            }
        }

        #endregion
    }
}
